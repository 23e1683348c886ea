/*
 * Checks the shop and the other stone sources on a save past the tutorial: buying each good,
 * refusals when stones run short, the video ad reward and its cooldown, paid packs through
 * StandInStore, ads by banner_kbn, and the share bonus. start builds the save and optional server
 * rows, shopTab toggles the shop, buy presses a row and confirms, and offered reads a row's
 * availability from its non overlay. The rows used here run from 0 to 13.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// Shop, video ads, purchases, passive ads and sharing.
public class ShopTests
{
    const string SHOP = "Main/shop_menu_layer/shop_menu_def(Clone)";

    static string row(int no)
    {
        // Row 0 uses the shop path as it is; any other row appends '#' and its number.
        return no == 0 ? SHOP : SHOP + "#" + no;
    }

    static long now()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    // A player past the tutorial with 1000 stones, today's login bonus taken; game_def rows as JSON (or none).
    static Game start(Action<SaveData> edit = null, string game_def = null, bool keep_dir = false)
    {
        // The 1000 stones are set before edit runs, so a test can lower them, as the refusal test
        // does with 40.
        string dir = Game.saved(s => { s.daia = 1000; if (edit != null) edit(s); });
        // Server rows replace ncmb.json with a game_def array built from the given JSON objects.
        if (game_def != null) File.WriteAllText(Path.Combine(dir, "ncmb.json"), "{\"game_def\": [" + game_def + "]}");
        Game g = new Game(dir, keep_dir);
        g.cmd("wait 10");
        return g;
    }

    static string def(int kbn, int kbn2, string data)
    {
        // Builds one game_def row with kbn3 and the last three data fields empty.
        return "{\"kbn\": \"" + kbn + "\", \"kbn2\": \"" + kbn2 + "\", \"kbn3\": \"0\", \"data\": \"" + data + "\", \"data2\": \"\", \"data3\": \"\", \"data4\": \"\"}";
    }

    // The shop tab opens the shop, or closes it when it is open.
    static void shopTab(Game g)
    {
        g.cmd("send Main showMenu 4", "wait 1");
    }

    // Presses a row's button and OK in the shop's confirmation.
    static void buy(Game g, int no)
    {
        shopTab(g);
        g.cmd("send " + row(no) + "/LvUpButton buy", "wait 1", "send Main/shop_info hideInfo", "wait 2");
    }

    static bool offered(Game g, int no)
    {
        // A row is offered when its non overlay is hidden, which shows as " hidden" on the last
        // printed line.
        return g.cmd("show " + row(no) + "/LvUpButton/non").Last().Contains(" hidden");
    }

    static string shown(Game g, string path)
    {
        return string.Join("\n", g.cmd("show " + path));
    }

    [Fact]
    public void EachGoodDoesItsEffectAndCostsItsStones()
    {
        // A second princess, a skill fired now and a companion make rows 4 and 5 available, as the
        // next tests show.
        using (Game g = start(s => { s.hime_lv[1] = 1; s.hime_skill_hatudou[0] = DateTime.Now; s.nakama_lv[0] = 1; }))
        {
            int daia = g.save.daia;
            System.Numerics.BigInteger coin = System.Numerics.BigInteger.Parse(g.save.coin);
            buy(g, 0);
            // Opening the shop again finds row 0 no longer offered; it is then closed for 20
            // seconds while coins rise.
            shopTab(g);
            Assert.False(offered(g, 0));
            shopTab(g);
            g.cmd("wait 20");
            Assert.True(System.Numerics.BigInteger.Parse(g.save.coin) > coin);
            int battle_no = g.save.battle_no;
            buy(g, 1);
            g.cmd("wait 6");
            // Row 1 moves the battle on by one, checked after a 6-second wait.
            Assert.Equal(battle_no + 1, g.save.battle_no);
            buy(g, 2);
            Assert.True(g.save.auto_tap_time > 3500);
            buy(g, 3);
            Assert.True(g.save.bai_coin_time > 3500);
            // Row 3 leaves skill0 in mode 3 and row 4 returns it to mode 1.
            Assert.Equal(3, g.bm.statu_obj.transform.FindChild("skill0").GetComponent<SkillButton>().getMode());
            buy(g, 4);
            Assert.Equal(1, g.bm.statu_obj.transform.FindChild("skill0").GetComponent<SkillButton>().getMode());
            buy(g, 5);
            Assert.True(g.save.nakama_deadly_pt[0] >= 30000);
            // The six goods cost 150, 50, 100, 100, 50 and 50, 500 in all, leaving 500 of the
            // 1000.
            Assert.Equal(daia - 150 - 50 - 100 - 100 - 50 - 50, g.save.daia);
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void GoodsAreRefusedWithoutEnoughStones()
    {
        using (Game g = start(s => { s.daia = 40; s.hime_lv[1] = 1; s.hime_skill_hatudou[0] = DateTime.Now; s.nakama_lv[0] = 1; }))
        {
            shopTab(g);
            for (int no = 0; no <= 5; no++)
            {
                Assert.False(offered(g, no));
                g.cmd("send " + row(no) + "/LvUpButton buy", "wait 1");
                // A refused buy keeps shop_info hidden, and the 40 stones are untouched.
                Assert.Contains(" hidden", g.cmd("show Main/shop_info").Last());
            }
            Assert.Equal(40, g.save.daia);
        }
    }

    [Fact]
    public void ReverseWatchIsNotOfferedWhenOnlyTheCompanionGaugeCools()
    {
        using (Game g = start(s => { s.nakama_lv[0] = 1; }))
        {
            shopTab(g);
            // Without a princess skill cooling, row 4 is closed while row 5 stays open.
            Assert.False(offered(g, 4));
            Assert.True(offered(g, 5));
        }
    }

    [Fact]
    public void VideoAdGivesStonesThenCoolsDown()
    {
        using (Game g = start())
        {
            int daia = g.save.daia;
            shopTab(g);
            g.cmd("send " + row(7) + "/LvUpButton buy", "wait 1");
            Assert.Contains("動画広告を見て", shown(g, "dougaKakunin_def(Clone)"));
            Assert.Contains("ad: Unity Ads video \"rewardedVideo\" would show", g.cmd("send dougaKakunin_def(Clone) okTap", "wait 2"));
            int add = g.save.daia - daia;
            // The reward lies from 30 to 79 stones, and the bonus dialog shows the same number.
            Assert.InRange(add, 30, 79);
            Assert.Contains("text=\"+" + add + "\"", shown(g, "movie_bonus_def(Clone)"));
            Assert.InRange(g.save.douga_time, g.bm.now_time - 5, g.bm.now_time);
            g.cmd("send movie_bonus_def(Clone) okTap", "wait 1");
            Assert.False(offered(g, 7));
            // After a watch, row 7 closes and the top-bar counter reads 20 minutes left.
            Assert.Contains("text=\"あと20分\"", shown(g, "Main/ui_up_obj/Canvas/douga/Text"));
            // Asking again during the cooldown opens no dialog and pays nothing.
            g.cmd("send " + row(7) + "/LvUpButton buy", "send Main dougaKakunin 1", "wait 1");
            Assert.Null(g.root("dougaKakunin_def(Clone)"));
            Assert.Equal(daia + add, g.save.daia);
        }
    }

    [Fact]
    public void VideoRowFollowsTheServerCooldown()
    {
        // Last watch 700 seconds ago against a server cooldown of 600, so both row 7 and the
        // top-bar button are available.
        using (Game g = start(s => { s.douga_time = now() - 700; }, def(5, 0, "600")))
        {
            shopTab(g);
            Assert.True(offered(g, 7));
            Assert.Contains(" hidden", g.cmd("show Main/ui_up_obj/Canvas/douga/non").Last());
        }
    }

    [Fact]
    public void PaidStonePackIsCredited()
    {
        using (Game g = start())
        {
            int daia = g.save.daia;
            // Without this the store declines, as the next test shows.
            StandInStore.PayNextPurchase();
            shopTab(g);
            Assert.Contains("store: purchase of kakin_daiya5 paid (test)", g.cmd("send " + row(13) + "/LvUpButton buy", "wait 1"));
            // The pack adds 4800 stones while both purchase counters record 4000, and banner_kbn
            // becomes 2.
            Assert.Equal(daia + 4800, g.save.daia);
            Assert.Equal(4000, g.save.kakin_cnt);
            Assert.Equal(4000, g.save.kakin_total_cnt);
            Assert.Equal(2, g.save.banner_kbn);
            Assert.Contains("購入完了", shown(g, "kakin_ok_def(Clone)"));
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void DeclinedPurchaseShowsAnErrorAndCreditsNothing()
    {
        using (Game g = start())
        {
            shopTab(g);
            Assert.Contains("store: purchase of kakin_syosinsya declined (unpaid)", g.cmd("send " + row(8) + "/LvUpButton buy", "wait 1"));
            Assert.Contains("購入できませんでした。", shown(g, "kakin_error_def(Clone)"));
            Assert.Equal(1000, g.save.daia);
            // The five counters summed to 0 show none of them moved.
            Assert.Equal(0, g.save.kakin_cnt + g.save.kakin_total_cnt + g.save.syosinsya_kakin + g.save.banner_kbn + g.save.kakera);
            Assert.Null(g.root("kakin_ok_def(Clone)"));
        }
    }

    [Fact]
    public void BeginnerPackIsCreditedOnceThenClosed()
    {
        string dir;
        using (Game g = start(keep_dir: true))
        {
            dir = g.dir;
            StandInStore.PayNextPurchase();
            shopTab(g);
            Assert.True(offered(g, 8));
            g.cmd("send " + row(8) + "/LvUpButton buy", "wait 1");
            // The beginner pack doubles the 1000 stones and adds 300 kakera, item 27 and the
            // once-only flag.
            Assert.Equal(2000, g.save.daia);
            Assert.Equal(500, g.save.kakin_cnt);
            Assert.Equal(300, g.save.kakera);
            Assert.Equal(1, g.save.item_lv[27]);
            Assert.Equal(1, g.save.syosinsya_kakin);
            g.cmd("wait 1");
            Assert.False(offered(g, 8));
            g.cmd("quit");
        }
        // After quit the restart still has the 2000 stones and the closed row.
        using (Game g = new Game(dir))
        {
            g.cmd("wait 10");
            shopTab(g);
            Assert.False(offered(g, 8));
            Assert.Equal(2000, g.save.daia);
        }
    }

    [Fact]
    public void AdsForAPlayerWhoHasNotPaidOnly()
    {
        // Two server rows that the ad checks run with.
        string rows = def(1, 0, "100") + "," + def(2, 1, "3");
        foreach (int banner_kbn in new int[] { 0, 1 })
        {
            using (Game g = start(s => { s.banner_kbn = banner_kbn; }, rows))
            {
                string menus = string.Join("\n", g.cmd("send Main showMenu 1", "wait 1", "send Main showMenu 2", "wait 1", "send Main showMenu 3", "wait 1"));
                bool banner = g.output.Contains("ad: AdMob banner SmartBanner would show at Bottom");
                bool inter = menus.Contains("ad: AdMob interstitial would show");
                // Both the banner and the interstitial show only when banner_kbn is 0.
                Assert.Equal(banner_kbn == 0, banner);
                Assert.Equal(banner_kbn == 0, inter);
            }
        }
    }

    [Fact]
    public void ShareGivesTheBonusOncePer24Hours()
    {
        using (Game g = start())
        {
            int daia = g.save.daia;
            // The first share prints its text, pays 50 stones and stamps twtter_time.
            Assert.Contains(g.cmd("send Main showSns", "wait 3"), l => l.StartsWith("share: \"1秒間に"));
            Assert.Equal(daia + 50, g.save.daia);
            Assert.Contains("text=\"+50\"", shown(g, "bonus_tweet_kekka_def(Clone)"));
            Assert.InRange(g.save.twtter_time, g.bm.now_time - 5, g.bm.now_time);
            g.cmd("send bonus_tweet_kekka_def(Clone) okTap", "wait 1");
            // A second share within 24 hours still prints, but pays nothing and opens no dialog.
            Assert.Contains(g.cmd("send Main showSns", "wait 3"), l => l.StartsWith("share: "));
            Assert.Equal(daia + 50, g.save.daia);
            Assert.Null(g.root("bonus_tweet_kekka_def(Clone)"));
        }
    }
}
