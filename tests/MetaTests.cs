/*
 * Drives trophies, rankings, story chapters, the ending, the review prompt, operator presents and
 * statistics through typed commands, then checks the live save and the printed state of named
 * objects. start writes a save with a fixed user id and name. When given one, it also writes an
 * ncmb.json into the data folder before the game starts, and the ranking and present data come
 * from that file. Other helpers build boss-stage saves, kill the boss, tap through stories and
 * build the ranking rows as JSON text.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Trophies, rankings, story chapters, ending, review prompt, presents and statistics.
public class MetaTests
{
    const string SETTING = "Main/Setting/Canvas/setting";
    const string LINES = "ranking_def(Clone)/Canvas/obj/ScrollView/Content/line_def(Clone)";
    /// <summary>
    /// The same id is written into the save and into one ranking row, so that row is the player's
    /// own backup.
    /// </summary>
    const string MY_ID = "111122223333";

    // A player past the tutorial (Japanese number grouping), today's login bonus taken; optionally the cloud store's file (ncmb.json).
    static Game start(Action<SaveData> edit = null, string ncmb = null, bool keep_dir = false)
    {
        string dir = Game.saved(s => { s.user_id = MY_ID; s.user_name = "Alice"; s.keta_kbn = 1; if (edit != null) edit(s); });
        // The file has to exist before the Game constructor starts the program.
        if (ncmb != null) File.WriteAllText(Path.Combine(dir, "ncmb.json"), ncmb);
        Game g = new Game(dir, keep_dir);
        g.cmd("wait 10");
        return g;
    }

    // The first line that `show PATH` prints.
    static string show(Game g, string path)
    {
        // Indexing [1] throws if the command printed fewer than two lines.
        return g.cmd("show " + path)[1];
    }

    // Kills the chapter boss of the saved stage; its chapter starts 14 s later.
    static void killBoss(Game g)
    {
        // The boss has 5 HP left. Two taps a second apart, then 20 s, which covers the 14 s before
        // the chapter starts.
        g.cmd("tap 0 100", "wait 1", "tap 0 100", "wait 20");
    }

    // Taps through the story until it closes.
    static void readStory(Game g)
    {
        // Taps up to 30 times, 2 s apart. The assertion fails if the story is still open after
        // them.
        for (int i = 0; i < 30 && g.bm.story_obj.activeSelf; i++) g.cmd("tap 0 100", "wait 2");
        Assert.False(g.bm.story_obj.activeSelf);
    }

    // A save standing before the chapter boss of a stage, with 5 HP left.
    static void boss(SaveData s, int stage, int story)
    {
        s.stage_no = stage;
        s.battle_no = 11;
        s.boss_flg = 2;
        s.hp = "5";
        s.story_no = story;
    }

    [Fact]
    public void TrophyRewardIsClaimedOnceAndMovesToTheNextTier()
    {
        using (Game g = start(s => s.tap_cnt = 150))
        {
            const string ROW = "Main/trophy_layer/trophy_def(Clone)";
            // 150 taps meet the first tier of 100, so the trophy badge shows.
            Assert.DoesNotContain("hidden", show(g, "Main/ui_up_obj/Canvas/trophy/Kyoutyou"));
            g.cmd("send Main showTrophy", "wait 1");
            Assert.Contains("text=\"150 / 100\"", show(g, ROW + "/cnt"));
            int daia = g.save.daia;
            // getTap is sent twice, yet only 20 daia arrive, because the next tier of 1000 is not
            // met.
            g.cmd("send " + ROW + " getTap", "wait 1", "send " + ROW + " getTap", "wait 1");
            Assert.Equal(daia + 20, g.save.daia);
            Assert.Equal(1, g.save.trophy_lv[0]);
            Assert.Contains("text=\"★1/5\"", show(g, ROW + "/lv"));
            Assert.Contains("text=\"150 / 1000\"", show(g, ROW + "/cnt"));
            // With nothing left to claim, the badge hides.
            Assert.Contains("hidden", show(g, "Main/ui_up_obj/Canvas/trophy/Kyoutyou"));
            g.cmd("send Main hideTrophy", "wait 1");
            Assert.Contains("hidden", show(g, "Main/trophy_obj"));
            Assert.Empty(Host.Errors);
        }
    }

    // Other players' auto backups (kbn 0), a manual save (kbn 1), a reset player (del 1) and the player's own backup.
    static string players()
    {
        // Cleo (kbn 1) and Dora (del 1) carry the highest scores, so a correct ranking must leave
        // them out. Alice's backup values also differ from her save.
        return "{\"save_data\": [" +
            row("100000000001", 0, 0, "Anna", 500, 40) + "," +
            row("100000000002", 0, 0, "Bert", 300, 80) + "," +
            row("100000000003", 1, 0, "Cleo", 900, 999) + "," +
            row("100000000004", 0, 1, "Dora", 1000, 999) + "," +
            row(MY_ID, 0, 0, "Alice", 150, 45) + "]}";
    }

    static string row(string id, int kbn, int del, string name, int tap_cnt, int max_stage)
    {
        // Every row gets the same del_enemy_cnt and max_dps2.
        return "{\"user_id\": \"" + id + "\", \"kbn\": " + kbn + ", \"del\": " + del + ", \"user_name\": \"" + name +
            "\", \"tap_cnt\": " + tap_cnt + ", \"max_stage\": " + max_stage + ", \"del_enemy_cnt\": 10, \"max_dps2\": 500000}";
    }

    static string line(Game g, int i, string part)
    {
        // i = 0 is the first line_def(Clone) and later lines take "#i". part = null addresses the
        // line object itself.
        return show(g, LINES + (i == 0 ? "" : "#" + i) + (part == null ? "" : "/" + part));
    }

    [Fact]
    public void RankingListsOtherPlayersWithThePlayersOwnRowInPlace()
    {
        using (Game g = start(s => { s.tap_cnt = 200; s.max_stage = 50; }, players()))
        {
            // setButtonTap 3 switches to the maximum-stage ranking.
            g.cmd("send Main showRanking", "wait 3", "send ranking_def(Clone) setButtonTap 3", "wait 3");
            Assert.Contains("text=\"最大ステージランキング\"", show(g, "ranking_def(Clone)/Canvas/obj/title/Text"));
            // Alice's 50 comes from her save, not her backup's 45. The 999 rows of Cleo and Dora
            // are absent, so a fourth line does not exist.
            string[] names = { "Bert", "Alice", "Anna" };
            string[] scores = { "80", "50", "40" };
            for (int i = 0; i < 3; i++)
            {
                Assert.Contains("text=\"" + (i + 1) + "\"", line(g, i, "rank"));
                Assert.Contains("text=\"" + names[i] + "\"", line(g, i, "name"));
                Assert.Contains("text=\"" + scores[i] + "\"", line(g, i, "cnt"));
            }
            Assert.Contains("image=my_line", line(g, 1, null));
            Assert.Contains("no object", line(g, 3, "rank"));
            g.cmd("send ranking_def(Clone) rankingClose", "wait 1");
            Assert.Null(g.root("ranking_def(Clone)"));
            Assert.True(g.bm.getTapFlg());
        }
    }

    [Fact]
    public void OwnRankBelowTheListCountsOnlyHigherAutoBackups()
    {
        using (Game g = start(s => s.tap_cnt = 200, players()))
        {
            // The opening list follows tap count. Anna's 500 and Bert's 300 put Alice's 200 third,
            // while Cleo's 900 and Dora's 1000 are not counted.
            g.cmd("send Main showRanking", "wait 3");
            Assert.Contains("text=\"Bert\"", line(g, 1, "name"));
            Assert.Contains("text=\"Alice\"", line(g, 2, "name"));
            Assert.Contains("text=\"3\"", line(g, 2, "rank"));
            Assert.DoesNotContain("hidden", show(g, "ranking_def(Clone)/Canvas/obj/close"));
        }
    }

    [Fact]
    public void OwnRankQueryFailingStillLetsTheRankingClose()
    {
        using (Game g = start(s => s.tap_cnt = 200, players()))
        {
            g.cmd("send Main showRanking", "wait 0.5");
            // Half a second after the ranking opens, the store file becomes unreadable. The later
            // query fails, yet no error is logged, the own line gets no rank, and closing still
            // gives taps back.
            File.WriteAllText(Path.Combine(g.dir, "ncmb.json"), "{ not json");
            g.cmd("wait 2");
            Assert.Empty(Host.Errors);
            Assert.Contains("no object", line(g, 2, "rank"));
            g.cmd("send ranking_def(Clone) rankingClose", "wait 1");
            Assert.Null(g.root("ranking_def(Clone)"));
            Assert.True(g.bm.getTapFlg());
        }
    }

    [Fact]
    public void ChapterAfterItsBossThenReplayFromTheStoryMenu()
    {
        using (Game g = start(s => boss(s, 3, 0)))
        {
            // The stage 3 boss with story 0 plays chapter 2. Afterwards the save is at story 1 and
            // stage 4, one new enemy stands, and no review prompt opens.
            killBoss(g);
            Assert.Contains("text=\"第2章\"", show(g, "Main/story_obj/title/Text"));
            Assert.Contains("城下町に魔物が", show(g, "Main/story_obj/uiText"));
            readStory(g);
            Assert.Equal(1, g.save.story_no);
            Assert.Equal(4, g.save.stage_no);
            Assert.Contains("text=\"第2章 城下町の戦い\"", show(g, "Main/story_menu_layer/story_menu_def(Clone)#1/name"));
            Assert.Equal(1, g.bm.enemy_layer.transform.childCount);
            Assert.Null(g.root("review_def(Clone)"));

            // The first story menu row replays chapter 1, and story_no does not move back.
            g.cmd("send Main/story_menu_layer/story_menu_def(Clone) onTap", "wait 7");
            Assert.Contains("text=\"第1章\"", show(g, "Main/story_obj/title/Text"));
            Assert.Contains("姫さま！", show(g, "Main/story_obj/uiText"));
            readStory(g);
            Assert.True(g.bm.getTapFlg());
            Assert.Equal(1, g.save.story_no);
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void LastChapterRollsTheCreditsThenTheEpilogue()
    {
        using (Game g = start(s => boss(s, 110, 11)))
        {
            // Stage 110 with story 11 plays the final chapter. The credits object follows with a
            // skip button, and 225 s later its next button appears.
            killBoss(g);
            Assert.Contains("text=\"終章\"", show(g, "Main/story_obj/title/Text"));
            readStory(g);
            Assert.NotNull(g.root("ending_def(Clone)"));
            Assert.DoesNotContain("hidden", show(g, "ending_def(Clone)/Canvas/skip"));
            g.cmd("wait 225");
            Assert.DoesNotContain("hidden", show(g, "ending_def(Clone)/Canvas/next"));
            // tapNext opens the epilogue. Once it is read, the credits are gone, story_no is 12
            // and the battle resumes with one enemy.
            g.cmd("send ending_def(Clone) tapNext", "wait 6");
            Assert.Contains("text=\"――……数ヶ月後。\"", show(g, "Main/story_obj/title/Text2"));
            readStory(g);
            Assert.Null(g.root("ending_def(Clone)"));
            Assert.Equal(12, g.save.story_no);
            Assert.Equal(1, g.bm.enemy_layer.transform.childCount);
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void ReviewPromptAfterAChapterAndTheRateButton()
    {
        using (Game g = start(s => boss(s, 10, 1)))
        {
            // After the chapter that follows the stage 10 boss, the review prompt opens.
            killBoss(g);
            readStory(g);
            g.cmd("wait 1");
            Assert.NotNull(g.root("review_def(Clone)"));
            // okTap prints an OpenURL line and sets hyouka_kbn to 5.
            Assert.Contains("OpenURL https://apps.example/url/review.html", g.cmd("send review_def(Clone) okTap", "wait 1"));
            Assert.Equal(5, g.save.hyouka_kbn);
            Assert.Null(g.root("review_def(Clone)"));
            Assert.True(g.bm.getTapFlg());

            // Reset so that the settings rate button can be seen setting it to 5 again.
            g.save.hyouka_kbn = 0;
            g.cmd("send Main/ui_up_obj/Canvas/setting showSetting", "wait 1");
            Assert.Contains("OpenURL https://apps.example/url/sdprincess.html", g.cmd("send " + SETTING + " hyoukaTap"));
            Assert.Equal(5, g.save.hyouka_kbn);
        }
    }

    [Fact]
    public void OperatorsPresentIsCreditedOnce()
    {
        // A single kbn 10 present worth 100, with its message in data2.
        string def = "{\"game_def\": [{\"kbn\": \"10\", \"kbn2\": \"1\", \"kbn3\": \"0\", \"data\": \"100\", \"data2\": \"Thank you for playing!\"}]}";
        // keep_dir leaves the folder in place after this Game is disposed, so a second Game can
        // reload it.
        Game g = start(s => s.daia = 5, def, keep_dir: true);
        using (g)
        {
            Assert.DoesNotContain("hidden", show(g, "Main/ui_up_obj/Canvas/setting/Kyoutyou"));
            g.cmd("send Main/ui_up_obj/Canvas/setting showSetting", "wait 1", "send " + SETTING + " bonusAppTap", "wait 1");
            Assert.Contains("text=\"Thank you for playing!\"", show(g, "bonus_def(Clone)/Canvas/info_bg/bg2/Text"));
            Assert.Contains("text=\"+100\"", show(g, "bonus_def(Clone)/Canvas/info_bg/bg2/Text2"));
            // The present is credited as the screen opens: 5 + 100 = 105.
            Assert.Equal(105, g.save.daia);
            g.cmd("send bonus_def(Clone) okTap", "wait 1");
            Assert.Contains("hidden", show(g, "Main/ui_up_obj/Canvas/setting/Kyoutyou"));
            // Opening it again shows the no-presents text and credits nothing.
            g.cmd("send " + SETTING + " bonusAppTap", "wait 1");
            Assert.Contains("text=\"プレゼントはありません\"", show(g, "bonus_def(Clone)/Canvas/info_bg/bg2/Text"));
            Assert.Equal(105, g.save.daia);
            g.cmd("pause");
        }
        // The second Game reads the same folder and still has 105 daia and no badge, so the claim
        // outlasts a restart. Its Dispose then deletes the folder.
        using (Game again = new Game(g.dir))
        {
            again.cmd("wait 10");
            Assert.Equal(105, again.save.daia);
            Assert.Contains("hidden", show(again, "Main/ui_up_obj/Canvas/setting/Kyoutyou"));
        }
    }

    [Fact]
    public void StatisticsScreenShowsTheLifetimeCounts()
    {
        using (Game g = start(s => { s.tap_cnt = 1234; s.del_enemy_cnt = 56; s.play_time = 3600; }))
        {
            const string DATA = SETTING + "/data";
            g.cmd("send Main/ui_up_obj/Canvas/setting showSetting", "wait 1", "send " + SETTING + " dataTap", "wait 1");
            Assert.Contains("text=\"タップ攻撃回数:\"", show(g, DATA + "/bg/0/str"));
            Assert.Contains("text=\"1234\"", show(g, DATA + "/bg/0/cnt"));
            Assert.Contains("text=\"56\"", show(g, DATA + "/bg/3/cnt"));
            string time = show(g, DATA + "/bg/16/cnt");
            // 3600 s of play time shows as "1:00:" followed by the seconds.
            Assert.Contains("text=\"1:00:", time);
            g.cmd("wait 3");
            // Three seconds later the text has changed, so the clock keeps counting while the
            // screen is open.
            Assert.NotEqual(time, show(g, DATA + "/bg/16/cnt"));
            g.cmd("send " + SETTING + " dataCloseTap", "wait 1");
            Assert.Contains("hidden", show(g, DATA));
            Assert.Empty(Host.Errors);
        }
    }
}
