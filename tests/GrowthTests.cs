/*
 * Drives the game through typed commands on prepared saves and checks how levels, companions,
 * summons, Princess Chance and reincarnation change the save and the objects on screen. Each test
 * builds its save through start, which reopens the login bonus and closes it so that play begins
 * on the battle screen. The helpers send messages to objects by path and wait game seconds. They
 * read results from the live SaveData through BattleManager, or from the text that the show
 * command prints. summon and openDoors work as a pair: summon records the rings a summon credits,
 * and openDoors reads the same total back from the door screen.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

// Growth: the princess's level and skills, companions, status panels, item summon, Princess Chance,
// items and reincarnation, as a player runs them from the menus.
public class GrowthTests
{
    /// <summary>
    /// A "#n" suffix on these paths, as in HIME + "#1" or HIME + "#7", addresses a later sibling
    /// row of the same name.
    /// </summary>
    const string HIME = "Main/hime_menu_layer/hime_menu_def(Clone)";
    const string NAKAMA = "Main/nakama_menu_layer/nakama_menu_def(Clone)";
    const string CHANCE = "gatya_chance_def(Clone)";

    // The game started on a prepared save (tutorial done, Japanese number grouping), the login bonus closed.
    static Game start(Action<SaveData> set)
    {
        // saved has already marked today's bonus as taken, so login_day is set back to 0 to make
        // the bonus dialog open again. set runs last, so a test can override either field.
        Game g = new Game(Game.saved(s => { s.login_day = 0; s.keta_kbn = 1; set(s); }));
        // Eight seconds let startup reach the bonus dialog before okTap closes it. Every test then
        // starts with no dialog open.
        g.cmd("wait 8", "send login_bonus_def(Clone) okTap", "wait 1");
        return g;
    }

    static string show(Game g, string path)
    {
        // All printed lines are joined, so assertions can match text on any object below the path,
        // such as a child row's cover.
        return string.Join("\n", g.cmd("show " + path));
    }

    static GameObject find(Game g, string path)
    {
        Transform t = null;
        foreach (string part in path.Split('/'))
        {
            // The first segment is looked up among the scene roots and each later one as a child
            // through Transform.Find. First throws if no root has that name.
            t = t == null ? Host.Roots.First(r => r.name == part).transform : t.Find(part);
        }
        return t.gameObject;
    }

    // Summons once from the item tab; returns the rings the summon credited from the Princess Chance list.
    static int summon(Game g)
    {
        int before = g.save.kakera;
        // The price is read before sending, because the price changes with what is owned and the
        // summon adds an item.
        int cost = g.bm.getHituyouKakeraCnt();
        g.cmd("send Main showMenu 3", "wait 1", "send Main/Gatya showItemGetKakunin", "wait 1", "send Main/Gatya/Canvas/kakunin_dialog/ok showGatyaMain", "wait 4");
        // Example: with 100 rings before, a price of 30 and 85 rings after, the result is 85 - 100
        // + 30 = 15 credited.
        return g.save.kakera - before + cost;
    }

    // Opens the doors one after another until the result shows; returns the total shown.
    static int openDoors(Game g)
    {
        // Each round presses the doors 13 times and waits 3 s. Rounds repeat, up to 60, until the
        // printout of Canvas2 names Kekka/4.
        for (int i = 0; i < 60 && !show(g, CHANCE + "/Canvas2").Contains("Kekka/4"); i++)
        {
            for (int t = 0; t < 13; t++) g.cmd("send " + CHANCE + " tobiraOpen");
            g.cmd("wait 3");
        }
        g.cmd("wait 4");
        // After 4 more seconds, the four digit texts are joined and parsed, so "0", "0", "1", "5"
        // gives 15.
        return int.Parse(string.Concat(new[] { "1", "2", "3", "4" }.Select(n => find(g, CHANCE + "/Canvas2/Kekka/" + n).GetComponent<TextMeshProUGUI>().text)));
    }

    [Fact]
    public void TapPowerLevelsUpForCoinsOneOrManyAtOnce()
    {
        using (Game g = start(s => s.coin = "100000"))
        {
            g.cmd("send Main showMenu 1", "wait 1", "send " + HIME + "/LvUpButton addLv", "send " + HIME + "/LvUpButton addLv", "wait 1");
            // From Lv 1, two single presses reach Lv 3 for 1236 coins (100000 - 98764), and tap
            // damage then shows 121.
            Assert.Equal(3, g.save.hime_lv[0]);
            Assert.Equal("98764", g.save.coin);
            Assert.Contains("text=\"121\"", show(g, "Main/statu_obj/tap_damage"));
            Assert.Contains("LvUpButton2/lv_up (0, 0) text=\"Lv+21\"", show(g, HIME));
            // The second button offers +21, taking Lv 3 to 24 for 90097 coins, and tap damage
            // becomes 871.
            g.cmd("send " + HIME + "/LvUpButton2 addLv2", "wait 1");
            Assert.Equal(24, g.save.hime_lv[0]);
            Assert.Equal("8667", g.save.coin);
            Assert.Contains("text=\"871\"", show(g, "Main/statu_obj/tap_damage"));
            g.cmd("send Main/ui_up_obj/Canvas/setting showSetting", "wait 1", "send Main/Setting/Canvas/setting dataTap", "wait 1");
            // Statistics row 6 then reads 24.
            Assert.Contains("text=\"24\"", show(g, "Main/Setting/Canvas/setting/data/bg/6/cnt"));
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void SkillRowUnlocksTheSkillButton()
    {
        using (Game g = start(s => { s.coin = "20000"; s.hime_lv[0] = 9; }))
        {
            // At Lv 9 the status bar's first skill slot still shows its skill_non cover.
            Assert.Contains("skill0/skill_non (0, 0)", show(g, "Main/statu_obj/skill0"));
            // Locked below Lv 10: the row's overlay takes the press; at Lv 10 it goes.
            Assert.Contains("is locked", string.Join("\n", g.cmd("send Main showMenu 1", "wait 1", "send " + HIME + "#1/LvUpButton addLv")));
            Assert.Equal(0, g.save.hime_lv[1]);
            // The first press lifts Lv 9 to 10, which unlocks row #1 for the second press. The two
            // presses cost 9914 coins together (20000 - 10086).
            g.cmd("send " + HIME + "/LvUpButton addLv", "send " + HIME + "#1/LvUpButton addLv", "wait 1");
            Assert.Equal(1, g.save.hime_lv[1]);
            Assert.Equal("10086", g.save.coin);
            Assert.Contains("skill0/skill_non hidden", show(g, "Main/statu_obj/skill0"));
            // Once that skill row has a level, the slot's cover hides and its SkillButton kbn
            // turns 1.
            Assert.Equal(1, find(g, "Main/statu_obj/skill0").GetComponent<SkillButton>().kbn);
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void FirstHireSpawnsTheCompanionAndOffersTheShareBonus()
    {
        using (Game g = start(s => s.coin = "100000"))
        {
            int daia = g.save.daia;
            // The first hire costs 500 coins (100000 to 99500) and puts a Meido object into the
            // companion layer.
            g.cmd("send Main showMenu 2", "wait 1", "send " + NAKAMA + "/LvUpButton addLv", "wait 2");
            Assert.Equal(1, g.save.nakama_lv[0]);
            Assert.Equal("99500", g.save.coin);
            Assert.Contains("[Meido]", show(g, "Main/nakama_layer"));
            Assert.Contains("text=\"仲間にする\"", show(g, NAKAMA + "#1"));
            // tweetTap on the share prompt prints a "share: " line and credits 50 daia.
            g.cmd("send bonus_tweet_def(Clone) tweetTap", "wait 2");
            Assert.Contains(g.output, l => l.StartsWith("share: "));
            Assert.Equal(daia + 50, g.save.daia);
            // Two single presses and the +21 button take the companion from Lv 1 to 24, and
            // nakama_lv_up_cnt follows the level.
            g.cmd("send " + NAKAMA + "/LvUpButton addLv", "send " + NAKAMA + "/LvUpButton addLv", "send " + NAKAMA + "/LvUpButton2 addLv2", "wait 1");
            Assert.Equal(24, g.save.nakama_lv[0]);
            Assert.Equal(24, g.save.nakama_lv_up_cnt[0]);
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void StatusPanelsShowStatsAndSellSkillsAndRanks()
    {
        using (Game g = start(s => { s.coin = "100000000000"; s.hime_lv[0] = 50; s.nakama_lv[0] = 10; s.daia = 1000; }))
        {
            g.cmd("send Main showMenu 1", "wait 1", "send " + HIME + " showHimeStatus", "wait 1");
            Assert.Contains("text=\"タップダメージ:1万334", show(g, "Main/hime_status_obj/status"));
            // The first princess skill costs 5399280 coins here (100000000000 - 99994600720). Tap
            // damage goes from 10334 to 20667.
            g.cmd("send Main/hime_status_obj skillTap 0", "wait 1");
            Assert.Equal(1, g.save.hime_skill[0]);
            Assert.Equal("99994600720", g.save.coin);
            Assert.Contains("text=\"2万667\"", show(g, "Main/statu_obj/tap_damage"));
            g.cmd("send Main hideHimeStatus", "wait 1", "send Main showMenu 2", "wait 1", "send " + NAKAMA + " showNakamaStatus", "wait 1");
            int daia = g.save.daia;
            // rankUpTap costs 100 daia and raises the companion to rank 2. skillTap then gives its
            // first skill level 1.
            g.cmd("send Main/nakama_status_obj rankUpTap", "wait 1", "send Main/nakama_status_obj skillTap 0", "wait 1");
            Assert.Equal(2, g.bm.getNakamaRank(0));
            Assert.Equal(daia - 100, g.save.daia);
            Assert.Equal(1, g.bm.getNakamaSkill(0, 0));
            Assert.Contains("text=\"ランク 2/5\"", show(g, "Main/nakama_status_obj/rank"));
            g.cmd("send Main hideNakamaStatus", "wait 1");
            Assert.Contains("nakama_status_obj hidden", show(g, "Main/nakama_status_obj"));
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void LevelUpsAreRefusedWithoutEnoughCoins()
    {
        using (Game g = start(s => { s.coin = "100"; s.hime_lv[0] = 10; }))
        {
            // With 100 coins, neither the Lv 10 press nor the row #1 unlock goes through. Levels
            // and coins stay unchanged and the button shows its non cover.
            g.cmd("send Main showMenu 1", "wait 1", "send " + HIME + "/LvUpButton addLv", "send " + HIME + "#1/LvUpButton addLv", "wait 1");
            Assert.Equal(10, g.save.hime_lv[0]);
            Assert.Equal(0, g.save.hime_lv[1]);
            Assert.Contains("LvUpButton/non (0, 0)", show(g, HIME));
            g.cmd("send Main showMenu 2", "wait 1", "send " + NAKAMA + "/LvUpButton addLv", "wait 1");
            Assert.Equal(0, g.save.nakama_lv[0]);
            // No companion is hired, so no share prompt appears.
            Assert.Null(g.root("bonus_tweet_def(Clone)"));
            Assert.Equal("100", g.save.coin);
        }
    }

    [Fact]
    public void TapPowerStopsAtLv1000UntilTheLastSkillIsLearnt()
    {
        // The coin total is an 81-digit decimal string, beyond long and decimal, which is why the
        // save holds coins as text. The press leaves the level at 1000 and spends nothing.
        string coin = "1" + new string('0', 80);
        using (Game g = start(s => { s.coin = coin; s.hime_lv[0] = 1000; }))
        {
            g.cmd("send Main showMenu 1", "wait 1", "send " + HIME + "/LvUpButton addLv", "wait 1");
            Assert.Contains("レベル最大", show(g, HIME + "/LvUpButton/lv_up"));
            Assert.Equal(1000, g.save.hime_lv[0]);
            Assert.Equal(coin, g.save.coin);
        }
    }

    [Fact]
    public void ACompanionSkillsTapBonusCountsItsWholePercent()
    {
        // Companion 1's seventh skill: every attacker +350%.
        using (Game g = start(s => s.nakama_skill[1, 6] = 1))
        {
            // 450 is the base 100 plus 350% of 100. The 100 is what tap damage shows with no bonus
            // in ItemListDismantleAndEffectTotals.
            Assert.Contains("text=\"450\"", show(g, "Main/statu_obj/tap_damage"));
        }
    }

    [Fact]
    public void ItemSummonSpendsRingsAndGivesAnItem()
    {
        using (Game g = start(s => s.kakera = 100))
        {
            int credited = summon(g);
            // The first summon costs 30 rings, so 100 becomes 70 plus whatever the summon
            // credited.
            Assert.Equal(100 - 30 + credited, g.save.kakera);
            Assert.Equal(1, g.save.item_get_cnt);
            Assert.Equal(1, g.save.item_lv.Sum());
            Assert.Contains("[ItemMenu]", show(g, "Main/item_menu_layer"));
            // daiaTap starts the summon. 15 s later the item info shows the new item at Lv 1, and
            // one more tap opens the Princess Chance screen with its GatyaTobira component.
            g.cmd("send Main/Gatya/GatyaMain/GatyaStart daiaTap", "wait 15");
            Assert.Contains("item_lv (0, 0) text=\"Lv:1\"", show(g, "Main/Gatya/GatyaMain/GatyaStart/Canvas/item_info"));
            g.cmd("tap 0 0", "wait 1");
            Assert.NotNull(g.root(CHANCE).GetComponent<GatyaTobira>());
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void SummonIsRefusedWithoutEnoughRings()
    {
        using (Game g = start(s => s.kakera = 20))
        {
            // 20 rings are below the price, so the dialog hides its ok button and shows the
            // shortage text. Sending to the hidden button prints that it is hidden.
            g.cmd("send Main showMenu 3", "wait 1", "send Main/Gatya showItemGetKakunin", "wait 1");
            string dialog = show(g, "Main/Gatya/Canvas/kakunin_dialog");
            Assert.Contains("kakunin_dialog/ok hidden", dialog);
            Assert.Contains("転生リングがたりません", dialog);
            Assert.Contains("is hidden", string.Join("\n", g.cmd("send Main/Gatya/Canvas/kakunin_dialog/ok showGatyaMain")));
            // Closing the dialog gives taps back to the battle with nothing spent.
            g.cmd("send Main/Gatya hideGatyaKakuninStart", "wait 1");
            Assert.Equal(20, g.save.kakera);
            Assert.Equal(0, g.save.item_lv.Sum());
            Assert.True(g.bm.getTapFlg());
        }
    }

    [Fact]
    public void FullSummonSpendsTheRingsOfEverySummonTheyPayFor()
    {
        using (Game g = start(s => { for (int i = 0; i < 29; i++) s.item_lv[i] = 1; s.kakera = 2000; }))
        {
            const string ZENRYOKU = "zenryoku_kakunin_def(Clone)/Canvas/obj";
            g.cmd("send Main showMenu 3", "wait 1", "send Main/Gatya showItemGetKakunin", "wait 1", "send Main/Gatya/Canvas/kakunin_dialog/ok2 tapZenryoku", "wait 1");
            // With 29 items owned, the confirm text offers 3 summons for 1890 rings out of 2000.
            Assert.Contains("転生リングを1890個使って\\nアイテムを3回召喚しますか？", show(g, ZENRYOKU + "/info"));
            // noTap closes the confirmation without spending rings or adding an item.
            g.cmd("send " + ZENRYOKU + "/no noTap", "wait 1");
            Assert.Null(g.root("zenryoku_kakunin_def(Clone)"));
            Assert.Equal(2000, g.save.kakera);
            Assert.Equal(29, g.save.item_lv.Sum());
            // 610 + 630 + 650 rings for three items, each shown with its new level; closed, the battle goes on.
            g.cmd("send Main/Gatya/Canvas/kakunin_dialog/ok2 tapZenryoku", "wait 1", "send " + ZENRYOKU + "/ok okTap");
            // 2000 - 1890 leaves 110 rings, and the item levels sum to 32. The info text holds one
            // "Lv:" per item summoned.
            Assert.Equal(110, g.save.kakera);
            Assert.Equal(32, g.save.item_lv.Sum());
            Assert.Equal(3, show(g, ZENRYOKU + "/info").Split("Lv:").Length - 1);
            Assert.Contains("kakunin_dialog hidden", show(g, "Main/Gatya/Canvas"));
            // The second okTap closes the result. Tap and attack resume and the item screen is
            // hidden.
            g.cmd("send " + ZENRYOKU + "/ok okTap", "wait 1");
            Assert.Null(g.root("zenryoku_kakunin_def(Clone)"));
            Assert.True(g.bm.getTapFlg() && g.bm.getAttackFlg());
            Assert.Contains("Main/Gatya hidden", show(g, "Main/Gatya"));
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void PrincessChanceShowsTheRingsCreditedAtTheSummon()
    {
        using (Game g = start(s => s.kakera = 100))
        {
            int credited = summon(g);
            g.cmd("send Main/Gatya/GatyaMain/GatyaStart daiaTap", "wait 15", "tap 0 0", "wait 1");
            Assert.Equal(credited, openDoors(g));
            // After okTap the screen closes. Rings read 100 - 30 + credited, taps are back on, and
            // the screen mode is 1.
            g.cmd("send " + CHANCE + " okTap", "wait 3");
            Assert.Null(g.root(CHANCE));
            Assert.Equal(70 + credited, g.save.kakera);
            Assert.True(g.bm.getTapFlg());
            Assert.Equal(1, g.bm.getGamenMode());
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void PrincessChanceRevivalShowsNoMoreThanCredited()
    {
        using (Game g = start(s => s.kakera = 100))
        {
            int credited = summon(g);
            // A revival door (-1) first, as setPrincessChanceList may make it; the rings credited stay the same.
            int n = 0;
            while (g.bm.getPrincessChanceList(n) != 0) n++;
            // Entries 0 to n move up one slot, copying from the top down so that none is
            // overwritten before it is copied. The zero lands at n + 1 and still ends the list.
            for (int i = n + 1; i > 0; i--) g.bm.setPrincessChanceList(i, g.bm.getPrincessChanceList(i - 1));
            g.bm.setPrincessChanceList(0, -1);
            // The -1 entry adds nothing to the total, so the doors must still show exactly the
            // credited rings.
            Assert.Equal(credited, g.bm.getPrincessChanceAddAll());
            g.cmd("send Main/Gatya/GatyaMain/GatyaStart daiaTap", "wait 15", "tap 0 0", "wait 1");
            Assert.Equal(credited, openDoors(g));
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void ItemListDismantleAndEffectTotals()
    {
        using (Game g = start(s => { s.item_lv[0] = 2; s.item_lv[10] = 1; }))
        {
            g.cmd("send Main showMenu 3", "wait 1", "send Main showItemKouka", "wait 1");
            // Two owned items give two menu rows. Item 0 at Lv 2 shows 200% in the effect totals.
            Assert.Equal(2, find(g, "Main/item_menu_layer").transform.childCount);
            Assert.Contains("text=\"200％\"", show(g, "Main/item_info/Canvas/info_bg/item_info_def(Clone)/cnt"));
            // Dismantling the first row offers 60 rings.
            g.cmd("send Main hideItemInfo", "wait 1", "send Main/item_menu_layer/item_menu_def(Clone) tapKaitai", "wait 1");
            Assert.Contains("転生リングを60個", show(g, "item_kaitai_def(Clone)"));
            g.cmd("send item_kaitai_def(Clone) okTap", "wait 1");
            // After okTap, item 0 is at Lv 0 and the rings read 60. One row is left, its total
            // shows 0%, and tap damage falls to 100.
            Assert.Equal(0, g.save.item_lv[0]);
            Assert.Equal(60, g.save.kakera);
            Assert.Equal(1, find(g, "Main/item_menu_layer").transform.childCount);
            Assert.Contains("text=\"0％\"", show(g, "Main/item_info/Canvas/info_bg/item_info_def(Clone)/cnt"));
            Assert.Contains("text=\"100\"", show(g, "Main/statu_obj/tap_damage"));
            Assert.Null(g.root("item_kaitai_def(Clone)"));
            Assert.Empty(Host.Errors);
        }
    }

    static void prepareTensei(SaveData s)
    {
        // Lv 600 opens the reincarnation row #7. The other levels, stage, coins and HP give the
        // reset something to clear.
        s.hime_lv[0] = 600; s.hime_lv[1] = 3; s.nakama_lv[0] = 50; s.nakama_lv[1] = 5;
        s.stage_no = 40; s.battle_no = 5; s.coin = "123456789"; s.kakera = 10; s.hp = s.hp_max = "1000000000000";
    }

    [Fact]
    public void ReincarnationResetsProgressAndGivesRingsAndItems()
    {
        using (Game g = start(prepareTensei))
        {
            // The ring reward is read beforehand so the rise in rings can be checked against it.
            int ring = g.bm.getTenseiGetRing();
            g.cmd("send Main showMenu 1", "wait 1", "send " + HIME + "#7/LvUpButton addLv", "wait 8");
            // After 8 s the princess is Lv 1 with every other row at 0, companions and coins are
            // cleared, and items 0 and 1 are at Lv 1. The stage is 1 of 30 and the companion layer
            // is empty.
            Assert.Equal(new[] { 1, 0, 0, 0, 0, 0, 0, 0 }, g.save.hime_lv);
            Assert.All(g.save.nakama_lv, lv => Assert.Equal(0, lv));
            Assert.Equal("0", g.save.coin);
            Assert.Equal(10 + ring, g.save.kakera);
            Assert.Equal(1, g.save.item_lv[0]);
            Assert.Equal(1, g.save.item_lv[1]);
            Assert.Equal(1, g.save.stage_no);
            Assert.Equal(1, g.save.tensei_cnt);
            Assert.Equal(0, find(g, "Main/nakama_layer").transform.childCount);
            Assert.Contains("text=\"1/30\"", show(g, "Main/stage_text"));
            Assert.True(g.bm.getTapFlg());
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void SecondReincarnationInOneSessionIsAccepted()
    {
        using (Game g = start(prepareTensei))
        {
            g.cmd("send Main showMenu 1", "wait 1", "send " + HIME + "#7/LvUpButton addLv", "wait 8");
            // Below Lv 600 the row is locked; at Lv 600 it opens again.
            Assert.Contains("is locked", string.Join("\n", g.cmd("send Main showMenu 1", "wait 1", "send " + HIME + "#7/LvUpButton addLv", "wait 8")));
            Assert.Equal(1, g.save.tensei_cnt);
            // Writing straight into the live save puts the princess one level short, with coins
            // for the press that lifts her to 600 and reopens row #7.
            g.save.hime_lv[0] = 599; g.save.coin = "1000000000000000000000000000000";
            g.cmd("send " + HIME + "/LvUpButton addLv", "send " + HIME + "#7/LvUpButton addLv", "wait 8");
            Assert.Equal(2, g.save.tensei_cnt);
            Assert.Equal(1, g.save.hime_lv[0]);
        }
    }
}
