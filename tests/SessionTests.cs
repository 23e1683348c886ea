/*
 * Drives whole game sessions through text commands on a Game and checks the save, scene roots and
 * written files: the load screen, the first-run name and prologue, the tutorial played or skipped,
 * saving every minute and on pause, the login bonus, the comeback payout and the startup notice.
 * Every test builds its Game in a using block, and cmd takes script lines (waits, taps, typed
 * text, sends to a named object, shows) and returns the printed lines the asserts search. Tests
 * that span restarts make a folder with Game.saved or Game.newDir and hand it on with keep_dir.
 * The opening and tapUntil helpers bring a new run to a known screen before the steps under test.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SessionTests
{
    [Fact]
    public void LoadingScreenActivatesMainAndWritesTheCharacter()
    {
        using (Game g = new Game())
        {
            // After 3 seconds the Load root is up and Main is not yet; after 3 more the order has
            // flipped and Main carries the BattleManager.
            g.cmd("wait 3");
            Assert.NotNull(g.root("Load"));
            Assert.Null(g.root("Main"));
            g.cmd("wait 3");
            Assert.Null(g.root("Load"));
            Assert.NotNull(g.root("Main").GetComponent<BattleManager>());
            // playerprefs.txt is read as one key, a tab and a value per line, so the character
            // number must be written as the exact line with value 0.
            Assert.Contains("KEY_LOAD_CHARA_NO\t0", File.ReadAllLines(Path.Combine(g.dir, "playerprefs.txt")));
            Assert.Empty(Host.Errors);
        }
    }

    /// <summary>
    /// Unix seconds in UTC, the unit the tests use for end_time, douga_time and the day passed to
    /// Util.getTimeDay.
    /// </summary>
    static long now() { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }


    // Taps (once a second) until done.
    static void tapUntil(Game g, Func<bool> done)
    {
        // At most 60 taps a second apart, at 0 100. If done never turns true the loop just ends,
        // and the asserts after it report the failure.
        for (int i = 0; i < 60 && !done(); i++) g.cmd("tap 0 100", "wait 1");
    }

    // The first run up to the tutorial offer: the name, the crawl, the prologue read through.
    static void opening(Game g)
    {
        // The first wait lets the name dialog appear. The closing 25 seconds match the prologue
        // test's timing of 2 seconds to the crawl, 18 more to the chapter title and 5 more to the
        // story text.
        g.cmd("wait 8", "type user_name(Clone)/Canvas/Image/InputField Alice", "send user_name(Clone) checkOk", "wait 25");
        tapUntil(g, () => g.root("tyutori_kakunin_def(Clone)") != null);
        g.cmd("wait 1");
    }

    [Fact]
    public void FirstRunNamesThePlayerShowsTheCrawlAndPrologueThenOffersTheTutorial()
    {
        using (Game g = new Game())
        {
            // The field keeps the first 12 letters ("※最大12文字").
            g.cmd("wait 8", "type user_name(Clone)/Canvas/Image/InputField AliceLiddellWonderla", "send user_name(Clone) checkOk", "wait 2");
            Assert.Equal("AliceLiddell", g.save.user_name);
            // The flag turns 1 once a name is accepted; the empty-name test expects it to stay 0.
            Assert.Equal(1, g.save.user_name_flg);
            Assert.Contains("フェアリア王国", string.Join("\n", g.cmd("show terop_def(Clone)/Canvas/Text")));
            Assert.Contains("text=\"第1章\"", string.Join("\n", g.cmd("wait 18", "show Main/story_obj/title")));
            Assert.Contains("大変です", string.Join("\n", g.cmd("wait 5", "show Main/story_obj/uiText")));
            tapUntil(g, () => g.root("tyutori_kakunin_def(Clone)") != null);
            Assert.Contains("チュートリアルをプレイしますか", string.Join("\n", g.cmd("wait 1", "show tyutori_kakunin_def(Clone)")));
            // The offer itself does not advance the tutorial, so the step is still 0 here.
            Assert.Equal(0, g.save.tyutori_no);
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void AnEmptyNameIsRefused()
    {
        using (Game g = new Game())
        {
            g.cmd("wait 8", "type user_name(Clone)/Canvas/Image/InputField", "send user_name(Clone) checkOk", "wait 2");
            // Index 1 is the second printed line of the show, the one carrying the label's text.
            Assert.Contains("ユーザー名を入力してください", g.cmd("show user_name(Clone)/Canvas/Image/Text3")[1]);
            Assert.Equal(0, g.save.user_name_flg);
            // The crawl text under terop_def stays inactive, so a refused name does not start the
            // crawl.
            Assert.False(g.root("terop_def(Clone)").transform.FindChild("Canvas").FindChild("Text").gameObject.activeSelf);
        }
    }

    [Fact]
    public void TheTutorialIsPlayedThroughToStep50()
    {
        using (Game g = new Game())
        {
            opening(g);
            // The tutorial waits for the player while its finger pointer, yubi, is active, so each
            // tapUntil(g, yubi) taps through dialogue up to the next prompt.
            Func<bool> yubi = () => g.root("tyutori_def(Clone)").transform.FindChild("Canvas").FindChild("yubi").gameObject.activeSelf;
            g.cmd("send tyutori_kakunin_def(Clone) okTap", "wait 2");
            tapUntil(g, yubi);
            g.cmd("tap 0 100", "wait 2");                   // attack
            tapUntil(g, yubi);
            // Taps take whole numbers, so the coin's position is cast to int. The step moves from
            // the attack prompt to 2 once the coin is picked up.
            Vector3 coin = g.bm.getFirstCoinPos();
            g.cmd("tap " + (int)coin.x + " " + (int)coin.y, "wait 2"); // pick up the coin
            Assert.Equal(2, g.save.tyutori_no);
            tapUntil(g, yubi);
            tapUntil(g, () => g.save.tyutori_no == 3);      // beat the first enemy
            g.cmd("wait 2");
            tapUntil(g, yubi);
            g.cmd("send Main showMenu 1", "wait 1");         // princess menu
            tapUntil(g, yubi);
            // Four level-ups with half a second between them take hime_lv[0] from 1 to the 5
            // checked below, and reach step 5.
            for (int i = 0; i < 4; i++) g.cmd("send Main/hime_menu_layer/hime_menu_def(Clone)/LvUpButton addLv", "wait 0.5");
            g.cmd("wait 2");
            Assert.Equal(5, g.save.tyutori_no);
            tapUntil(g, yubi);
            g.cmd("send Main showMenu 2", "wait 1");         // companions menu
            tapUntil(g, yubi);
            g.cmd("send Main/nakama_menu_layer/nakama_menu_def(Clone)/LvUpButton addLv", "wait 5");
            tapUntil(g, yubi);
            // Starting skill6 from the status bar and waiting 15 seconds is what moves the
            // tutorial to step 9.
            g.cmd("send Main showMenu 2", "wait 1", "send Main/statu_obj/skill6 startSkill", "wait 15");
            Assert.Equal(9, g.save.tyutori_no);
            tapUntil(g, yubi);
            g.cmd("send Main showMenu 2", "wait 1");
            tapUntil(g, yubi);
            g.cmd("send Main/nakama_menu_layer/nakama_menu_def(Clone) showNakamaStatus", "wait 1");
            tapUntil(g, () => g.save.tyutori_no == 50);
            Assert.Equal(50, g.save.tyutori_no);
            // Playing it through leaves 100 stones, the same as the skip gift checked in the next
            // test.
            Assert.Equal(100, g.save.daia);
            Assert.Equal(5, g.save.hime_lv[0]);
            Assert.Equal(1, g.save.nakama_lv[0]);
            Assert.Null(g.root("tyutori_def(Clone)"));
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void SkippingTheTutorialEndsItWithItsGifts()
    {
        using (Game g = new Game())
        {
            opening(g);
            g.cmd("send tyutori_kakunin_def(Clone) noTap", "wait 1");
            Assert.Contains("スキップしました", string.Join("\n", g.cmd("show tyutori_no_def(Clone)")));
            g.cmd("send tyutori_no_def(Clone) okTap", "wait 1");
            // Skipping jumps the step straight to 100 and pays 100 stones and 30 kakera.
            Assert.Equal(100, g.save.tyutori_no);
            Assert.Equal(100, g.save.daia);
            Assert.Equal(30, g.save.kakera);
            Assert.Null(g.root("tyutori_no_def(Clone)"));
        }
    }

    [Fact]
    public void TheLastTutorialStepComesAtTheThirdStagesBossAndEndsIt()
    {
        // A save already at step 50 on stage 3, battle 10, with HP 1; three seconds after the
        // first tap the asserts expect step 55 and boss_flg 2.
        using (Game g = new Game(Game.saved(s => { s.tyutori_no = 50; s.stage_no = 3; s.battle_no = 10; s.hp = "1"; s.hp_max = "1"; })))
        {
            g.cmd("wait 8", "tap 0 100", "wait 3");
            Assert.Equal(55, g.save.tyutori_no);
            Assert.Equal(2, g.save.boss_flg);
            tapUntil(g, () => g.save.tyutori_no == 100);
            Assert.Equal(100, g.save.tyutori_no);
            Assert.Null(g.root("tyutori_def(Clone)"));
        }
    }
    [Fact]
    public void ProgressIsSavedEveryMinuteAndOnPauseAndComesBackOnRestart()
    {
        // keep_dir is passed on every lifetime but the last, so the three Games share this folder.
        string dir = Game.saved(s => { s.coin = "100000"; });
        string lv_up = "send Main/hime_menu_layer/hime_menu_def(Clone)/LvUpButton addLv";
        using (Game g = new Game(dir, keep_dir: true))
        {
            // Waiting 65 seconds after a level-up crosses the one-minute save, so the next
            // lifetime reads level 2 without a pause.
            g.cmd("wait 8", "send Main showMenu 1", "wait 1", lv_up, "wait 65");
        }
        using (Game g = new Game(dir, keep_dir: true))
        {
            g.cmd("wait 8");
            Assert.Equal(2, g.save.hime_lv[0]);
            // The second level-up is only followed by pause, so level 3 on the third start shows
            // pause also saves.
            g.cmd("send Main showMenu 1", "wait 1", lv_up, "pause");
        }
        using (Game g = new Game(dir))
        {
            g.cmd("wait 8");
            Assert.Equal(3, g.save.hime_lv[0]);
            // The level-ups are paid from the 100000 coins, so the restored wallet must be
            // smaller.
            Assert.True(System.Numerics.BigInteger.Parse(g.save.coin) < 100000);
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void NothingIsSavedBeforeTheTutorialSoTheOpeningComesBack()
    {
        string dir = Game.newDir();
        using (Game g = new Game(dir, keep_dir: true))
        {
            // The name is accepted and pause sent, yet the restart shows the name dialog again
            // with the flag 0.
            g.cmd("wait 8", "type user_name(Clone)/Canvas/Image/InputField Alice", "send user_name(Clone) checkOk", "wait 2", "pause");
        }
        using (Game g = new Game(dir))
        {
            g.cmd("wait 8");
            Assert.Equal(0, g.save.user_name_flg);
            Assert.NotNull(g.root("user_name(Clone)"));
        }
    }

    [Fact]
    public void TheLoginBonusGivesStonesOnceADay()
    {
        // login_day 0 is a day long past, so the bonus is due; the count of 3 makes this the
        // fourth day.
        string dir = Game.saved(s => { s.login_day = 0; s.login_day_cnt = 3; s.daia = 10; });
        using (Game g = new Game(dir, keep_dir: true))
        {
            g.cmd("wait 8");
            Assert.Contains("ログイン4日ボーナス", string.Join("\n", g.cmd("show login_bonus_def(Clone)")));
            // The fourth-day bonus raises the 10 stones to 113, 103 added, and login_day becomes
            // today as Util.getTimeDay reckons it.
            Assert.Equal(113, g.save.daia);
            Assert.Equal(4, g.save.login_day_cnt);
            Assert.Equal(Util.getTimeDay(now()), g.save.login_day);
            g.cmd("wait 3", "send login_bonus_def(Clone) okTap", "wait 1", "pause");
            Assert.Null(g.root("login_bonus_def(Clone)"));
        }
        // The second start on the same day finds login_day already today, so no dialog and no
        // stones.
        using (Game g = new Game(dir))
        {
            g.cmd("wait 8");
            Assert.Null(g.root("login_bonus_def(Clone)"));
            Assert.Equal(113, g.save.daia);
        }
    }

    /// <summary>
    /// The comeback button lives under the top UI object's Canvas as fukki.
    /// </summary>
    static GameObject fukki(Game g) { return g.bm.ui_up_obj.transform.FindChild("Canvas").FindChild("fukki").gameObject; }

    [Fact]
    public void AfterTenMinutesAwayTheComebackButtonPaysCoins()
    {
        // end_time an hour back and no coins, so the payout is the only source of coins.
        using (Game g = new Game(Game.saved(s => { s.end_time = now() - 3600; s.coin = "0"; })))
        {
            g.cmd("wait 8");
            Assert.True(fukki(g).activeSelf);
            int keika = fukki(g).GetComponent<Fukki>().keika_time;
            // keika counts seconds since end_time; 3600 plus up to a minute allows for startup and
            // the 8-second wait.
            Assert.InRange(keika, 3600, 3660);
            g.cmd("send Main/ui_up_obj/Canvas/fukki fukkiTap", "wait 1");
            Assert.False(fukki(g).activeSelf);
            // The payout is getTaikiCoin multiplied by keika, written back as a decimal string.
            Assert.Equal(Util.byBigInteger(g.bm.getTaikiCoin(), keika).ToString(), g.save.coin);
            Assert.NotEqual("0", g.save.coin);
        }
    }

    [Fact]
    public void UnderTenMinutesAwayThereIsNoComebackButton()
    {
        // 300 seconds away is under ten minutes: no button, and the coins stay "0" even after
        // pause.
        using (Game g = new Game(Game.saved(s => { s.end_time = now() - 300; s.coin = "0"; })))
        {
            g.cmd("wait 8");
            Assert.False(fukki(g).activeSelf);
            g.cmd("pause");
            Assert.Equal("0", g.save.coin);
        }
    }

    static void notice(string dir, int no)
    {
        // Writes a server game_def row of kbn 20 whose kbn2 is the notice number that info_kbn is
        // compared with.
        File.WriteAllText(Path.Combine(dir, "ncmb.json"), "{\"game_def\": [{\"kbn\": \"20\", \"kbn2\": \"" + no + "\", \"kbn3\": \"0\", \"data\": \"Maintenance on Sunday\", \"data2\": \"https://game.example/info.html\", \"data3\": \"\", \"data4\": \"OK\"}]}");
    }

    [Fact]
    public void TheStartupNoticeFollowsTheLoginBonusOnce()
    {
        string dir = Game.saved(s => { s.login_day = 0; });
        notice(dir, 3);
        using (Game g = new Game(dir))
        {
            // The 11-second wait gives the login bonus time to appear; the notice comes only after
            // it is closed.
            g.cmd("wait 11", "send login_bonus_def(Clone) okTap", "wait 1");
            Assert.Contains("Maintenance on Sunday", string.Join("\n", g.cmd("show info_def(Clone)")));
            // Seeing the notice stores its number in info_kbn, which the next test uses to
            // suppress it.
            Assert.Equal(3, g.save.info_kbn);
            g.cmd("send info_def(Clone) okTap", "send info_def(Clone) closeTap", "wait 1");
            // The notice's link is printed to output once its buttons are pressed.
            Assert.Contains(g.output, l => l.Contains("https://game.example/info.html"));
            Assert.Null(g.root("info_def(Clone)"));
            // With both dialogs closed the battle is attacking again.
            Assert.True(g.bm.getAttackFlg());
        }
    }

    [Fact]
    public void AStartupNoticeAlreadySeenIsNotShownAgain()
    {
        // info_kbn already equals the notice number 3, so the same row is not shown a second time.
        string dir = Game.saved(s => { s.login_day = 0; s.info_kbn = 3; });
        notice(dir, 3);
        using (Game g = new Game(dir))
        {
            g.cmd("wait 11", "send login_bonus_def(Clone) okTap", "wait 1");
            Assert.Null(g.root("info_def(Clone)"));
            Assert.True(g.bm.getAttackFlg());
        }
    }
}
