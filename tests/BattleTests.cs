/*
 * Drives a whole Game through text commands: tap at a point, wait some seconds, send a method name
 * to an object, show an object's subtree, and quit. The tests then check save fields, values read
 * through g.bm, and the texts that show prints. Each test builds its save through start, except
 * the restart test, which reopens the folder the first Game kept. pos and text parse show's
 * output, so taps land where a player would see an object. Most tests end by asserting that
 * Host.Errors is empty, so any entry there fails the test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using BigInteger = System.Numerics.BigInteger;

// The battle: tap attacks, drops, stages and bosses, the free and the video treasure chests.
public class BattleTests
{
    // A player past the tutorial who already had today's login bonus, Iris at level lv; Main is up.
    static Game start(int lv = 1, bool keep = false)
    {
        // keep goes straight to Game; the restart test passes true and opens g.dir again after the
        // first Game is disposed.
        Game g = new Game(Game.saved(s => s.hime_lv[0] = lv), keep);
        g.cmd("wait 8");
        return g;
    }

    // "x y" of the first shown object under path whose line holds what (as a player reads it off `show`).
    static string pos(Game g, string path, string what)
    {
        // Lines marked hidden are skipped; if no line qualifies, First throws and the test fails
        // there.
        string line = g.cmd("show " + path).First(l => l.Contains(what) && !l.Contains(" hidden "));
        // Takes the first parenthesised pair, as the stub's vectors print it: a line holding
        // (12.5, -3) gives "12.5 -3", ready to follow "tap ".
        Match m = Regex.Match(line, @"\((-?[\d.]+), (-?[\d.]+)\)");
        return m.Groups[1].Value + " " + m.Groups[2].Value;
    }

    static string text(Game g, string path)
    {
        // Reads the second line of the output and its quoted text= value; when nothing matches,
        // the group's Value is empty, so the result is "".
        return Regex.Match(g.cmd("show " + path)[1], "text=\"([^\"]*)\"").Groups[1].Value;
    }

    [Fact]
    public void EachTapHurtsTheEnemyAndRaisesTheCombo()
    {
        using (Game g = start())
        {
            // The save keeps hp as a decimal string, so it is parsed to BigInteger to compare
            // sizes.
            BigInteger hp = BigInteger.Parse(g.save.hp);
            for (int i = 1; i <= 3; i++)
            {
                g.cmd("tap 0 100");
                BigInteger now = BigInteger.Parse(g.save.hp);
                Assert.True(now < hp);
                Assert.Equal(g.bm.getNumber(now), text(g, "Main/hp/hp_bar/hp"));
                hp = now;
            }
            Assert.Equal("3", text(g, "Main/combo_obj"));
            Assert.Equal(3, g.save.tap_cnt);
            g.cmd("wait 6");
            Assert.Equal("", text(g, "Main/combo_obj"));
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void TappingADroppedCoinPutsItInTheWallet()
    {
        using (Game g = start())
        {
            g.cmd("tap 0 100", "tap 0 100", "wait 2");
            // Before any pickup the coin text shows the formatted 3000, so the later check that
            // the wallet is above 3000 proves the tapped coin was added.
            Assert.Equal(g.bm.getNumber(3000), text(g, "Main/coin_text"));
            g.cmd("tap " + pos(g, "Main/coin_layer", "[Coin]"), "wait 1");
            Assert.True(g.bm.getCoin() > 3000);
            Assert.Equal(g.bm.getNumber(g.bm.getCoin()), text(g, "Main/coin_text"));
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void TenFightsThenABossThenTheNextStage()
    {
        using (Game g = start(60))
        {
            for (int i = 1; i <= 10; i++)
            {
                Assert.Equal(i + "/30", text(g, "Main/stage_text"));
                g.cmd("tap 0 100", "wait 0.5");
            }
            // After ten beaten enemies the counter reads BOSS instead of a number, and boss_flg is
            // set.
            Assert.Equal("BOSS/30", text(g, "Main/stage_text"));
            Assert.Equal(1, g.save.boss_flg);
            Assert.True(g.root("Main").transform.FindChild("boss_alert").gameObject.activeSelf);
            Assert.Equal("12965", g.save.hp_max);
            g.cmd("tap 0 100", "wait 5");
            Assert.Equal("11/30", text(g, "Main/stage_text"));
            Assert.Equal(1, g.save.kakera);
            Assert.Equal(11, g.save.del_enemy_cnt);
            BigInteger coin = g.bm.getCoin();
            g.cmd("tap " + pos(g, "takara_def(Clone)", "[Takara]"), "wait 12");
            Assert.Equal(1, g.save.takara_cnt);
            // The chest pays at least twenty times getTakaraCoin on top of the coins held before
            // the tap.
            Assert.True(g.bm.getCoin() >= coin + 20 * g.bm.getTakaraCoin());
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void TheTravellersChestPaysCoinsAndStones()
    {
        using (Game g = start())
        {
            g.cmd("wait 123");
            BigInteger coin = g.bm.getCoin();
            // Fixing the seed right before the tap makes the chest's random draws, and so the
            // asserted prize, repeat on every run.
            UnityEngine.Random.InitState(424242);
            g.cmd("tap " + pos(g, "takara_tujo_def(Clone)", "[TakaraTujo]"), "wait 13");
            Assert.Null(g.root("takara_tujo_def(Clone)"));
            Assert.Equal(1, g.save.takara_cnt);
            Assert.True(g.bm.getCoin() >= coin + 20 * g.bm.getTakaraCoin());
            Assert.Equal(5, g.save.daia);
            Assert.Equal("5", text(g, "Main/daia_text"));
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void TheVideoChestPaysThePrizeAfterTheAd()
    {
        using (Game g = start())
        {
            g.cmd("wait 243");
            UnityEngine.Random.InitState(3);
            g.cmd("tap " + pos(g, "takara_tujo_def(Clone)", "[TakaraTujo]"), "wait 1");
            Assert.Equal("プリンセスストーン+50", text(g, "takara_kakunin_def(Clone)/Canvas/info_bg/Image/text2"));
            List<string> shown = g.cmd("send takara_kakunin_def(Clone) okTap", "wait 1.5");
            Assert.Contains(shown, l => l.StartsWith("ad: ") && l.Contains("rewardedVideo"));
            Assert.Equal(50, g.save.daia);
            Assert.Equal("プリンセスストーン+50", text(g, "ok_def(Clone)/Canvas/info_bg/Image/text2"));
            g.cmd("send ok_def(Clone) tapClose", "wait 1");
            Assert.Null(g.root("ok_def(Clone)"));
            Assert.True(g.bm.getAttackFlg());
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void TheVideoChestsAutoTapPrizeIsKept()
    {
        using (Game g = start())
        {
            g.cmd("wait 243");
            UnityEngine.Random.InitState(4);
            g.cmd("tap " + pos(g, "takara_tujo_def(Clone)", "[TakaraTujo]"), "wait 1");
            Assert.Contains("オートタップ攻撃", text(g, "takara_kakunin_def(Clone)/Canvas/info_bg/Image/text2"));
            g.cmd("send takara_kakunin_def(Clone) okTap", "wait 1.5");
            Assert.InRange(g.save.auto_tap_time, 1790, 1800);
        }
    }

    [Fact]
    public void AnEnemyIsNotHurtWhileAppearingNorBeatenWhileItMustNotBe()
    {
        using (Game g = start(60))
        {
            // The second tap lands while the next enemy is appearing: the stage moves to 2/30 but
            // the new enemy's hp stays full and tap_cnt stays 1.
            g.cmd("tap 0 100", "tap 0 100");
            Assert.Equal("2/30", text(g, "Main/stage_text"));
            Assert.Equal(g.save.hp_max, g.save.hp);
            Assert.Equal(1, g.save.tap_cnt);
            g.cmd("wait 0.5");
            // With this flag set, a hit that would beat the enemy leaves it at 1 hp and the stage
            // unchanged.
            g.bm.enemy_taosenai_flg = true;
            g.cmd("tap 0 100", "wait 0.5");
            Assert.Equal("1", g.save.hp);
            Assert.Equal("2/30", text(g, "Main/stage_text"));
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void TheEnemysHpIsKeptAcrossARestart()
    {
        string dir, hp;
        using (Game g = start(1, true))
        {
            dir = g.dir;
            // hp is taken after quit and compared with what the second Game, opened on the same
            // folder, loads.
            g.cmd("tap 0 100", "tap 0 100", "quit");
            hp = g.save.hp;
        }
        using (Game g = new Game(dir))
        {
            g.cmd("wait 8");
            Assert.Equal(hp, g.save.hp);
            g.cmd("tap 0 100");
            Assert.True(BigInteger.Parse(g.save.hp) < BigInteger.Parse(hp));
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void ClosingTheVideoChestPaysNothing()
    {
        using (Game g = start())
        {
            g.cmd("wait 243");
            g.cmd("tap " + pos(g, "takara_tujo_def(Clone)", "[TakaraTujo]"), "wait 1");
            // Declining with noTap must show no ad line, close the prompt without an ok dialog and
            // leave daia at 0.
            List<string> shown = g.cmd("send takara_kakunin_def(Clone) noTap", "wait 2");
            Assert.DoesNotContain(shown, l => l.StartsWith("ad: "));
            Assert.Null(g.root("takara_kakunin_def(Clone)"));
            Assert.Null(g.root("ok_def(Clone)"));
            Assert.Equal(0, g.save.daia);
            Assert.True(g.bm.getAttackFlg());
            Assert.Empty(Host.Errors);
        }
    }
}
