/*
 * Opens the in-battle setting panel on a save past the tutorial and checks each control against
 * the save, audio sources, label texts, player prefs and the ncmb.json file the cloud calls read
 * and write. open prepares a save and opens the panel, text and coin read labels by scene path,
 * and rows reads the save_data records so a test can see what cloud save, backup and restore
 * wrote. The restore tests rely on restoreRecord planting a record with a known ID and password
 * before enterRestore types them into the restore dialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The Setting screen (top bar's setting button) and its dialogs.
public class SettingTests
{
    /// <summary>
    /// Scene path of the setting panel; the tests build their paths by appending to it.
    /// </summary>
    const string S = "Main/Setting/Canvas/setting";

    // The battle after the tutorial (a prepared save unless the folder has one), with the settings opened.
    static Game open(Game g, bool prepare = true)
    {
        // tyutori_no 100 puts the prepared save past the tutorial; prepare false keeps the
        // folder's own save, as the restart and restore tests need.
        if (prepare) FileController.save(new SaveData { tyutori_no = 100, user_name = "Tester" });
        g.cmd("wait 8", "send Main/ui_up_obj/Canvas/setting showSetting", "wait 1");
        return g;
    }

    static string text(Game g, string path)
    {
        // The part before the first '/' names a root and the rest is found under it, so the path
        // must contain '/'; without one IndexOf gives -1 and Substring throws.
        int cut = path.IndexOf('/');
        return g.root(path.Substring(0, cut)).transform.FindChild(path.Substring(cut + 1)).GetComponent<Text>().text;
    }

    static string coin(Game g)
    {
        // The wallet label is a TextMeshPro text, unlike the UI Text read by text().
        return g.root("Main").transform.FindChild("coin_text").GetComponent<TMPro.TextMeshProUGUI>().text;
    }

    static JArray rows(Game g)
    {
        // The save_data array holds one object per stored record, with user_id, pass, kbn and the
        // save's fields such as coin.
        return (JArray)JObject.Parse(File.ReadAllText(Path.Combine(g.dir, "ncmb.json")))["save_data"];
    }

    [Fact]
    public void SoundSettingsSetTheVolumesAndPlayTheChosenBgm()
    {
        using (Game g = open(new Game()))
        {
            // Each slider is opened, tapped at a position and closed: BGM at 100 40, SE at -174
            // 40, voice at 174 40; BGM kind is then switched three times.
            g.cmd("send " + S + " bgmOnClick", "tap 100 40", "send " + S + " changeBgm", "send " + S + " bgmUnClick",
                "send " + S + " seOnClick", "tap -174 40", "send " + S + " changeSe", "send " + S + " seUnClick",
                "send " + S + " voiceOnClick", "tap 174 40", "send " + S + " changeVoice", "send " + S + " voiceUnClick",
                "send " + S + " bgmKbnTap", "send " + S + " bgmKbnTap", "send " + S + " bgmKbnTap");
            Assert.Equal(0.787, g.save.bgm_vol, 3);
            Assert.Equal(0.787, g.bm.bgm.volume, 3);
            // The label shows 78% for 0.787, cut down rather than rounded.
            Assert.Equal("78%", text(g, S + "/info_bg/obj/bgm/vol"));
            Assert.Equal(0f, g.bm.se.volume);
            Assert.Equal(1f, g.bm.voice.volume);
            // The label counts from 1 while the played clip index counts from 0: "BGM:2" plays
            // bgms[1].
            Assert.Equal("BGM:2", text(g, S + "/info_bg/obj/bgm_kbn/Text"));
            Assert.Contains("clip=bgms[1]", g.cmd("show Main/bgm")[1]);
            g.cmd("pause");
            // Pause writes the player prefs, where the voice volume set to 1 must appear.
            Assert.Contains("KEY_LOAD_VOICE_VOL\t1", File.ReadAllLines(Path.Combine(g.dir, "playerprefs.txt")));
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void DisplayAndLanguageSettingsAreKeptAfterARestart()
    {
        string dir = Game.newDir();
        using (Game g = open(new Game(dir, keep_dir: true)))
        {
            // The fresh save's 3000 coins, which the cloud-load test reads back, plus 12342678
            // make 12345678, shown as "12,345K".
            g.bm.addCoin(12342678);
            Assert.Equal("12,345K", coin(g));
            g.cmd("send " + S + " changeKeta", "send " + S + " changeEffect", "send " + S + " changeDamage",
                "send " + S + " changeCoinEffect", "send " + S + " changeCoin", "send " + S + " ninzuTap", "send " + S + " changeGengo");
            // After changeKeta the same 12345678 is grouped by 万 instead.
            Assert.Equal("1234万5678", coin(g));
            Assert.Equal("SE", text(g, S + "/info_bg/obj/se/text"));
            // quit ends this lifetime so the restart below reads what it wrote.
            g.cmd("quit");
        }
        using (Game g = open(new Game(dir), prepare: false))
        {
            Assert.Equal("English", text(g, S + "/info_bg/obj/gengo/Button/Text"));
            Assert.Equal("SE", text(g, S + "/info_bg/obj/se/text"));
            Assert.Equal("2人", text(g, S + "/info_bg/obj/ninzu/Button/Text"));
            SaveData s = g.save;
            // keta_kbn reads 1 and the four effect and coin kinds read 0 after one toggle each.
            Assert.Equal(new[] { 1, 0, 0, 0, 0 }, new[] { s.keta_kbn, s.effect_kbn, s.damage_kbn, s.coin_effect_kbn, s.coin_kbn });
        }
    }

    [Fact]
    public void VoiceSettingSwitchesACategoryOffAndTheGalleryPlaysAnUnlockedVoice()
    {
        using (Game g = open(new Game()))
        {
            // Marks voice 5 as unlocked so the gallery will play it.
            g.save.voice_kbn[5] = 1;
            g.cmd("send " + S + " voiceSettingTap", "wait 1", "send voice_setting_def(Clone) settingTap 2");
            // Category 2 is switched off both in the save and on its label.
            Assert.Equal(0, g.save.voice_setting[2]);
            Assert.Equal("タップ:OFF", text(g, "voice_setting_def(Clone)/Canvas/bg/setting2/Text"));
            g.cmd("send voice_setting_def(Clone) closeTap", "wait 1", "send " + S + " voiceListTap", "wait 1", "send voice_def(Clone) voiceTap 5");
            Assert.Contains("clip=voice_hime[5]", g.cmd("show Main/voice")[1]);
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void AVoiceAlarmIsScheduledDeletedAndCancelledWhenNotificationsGoOff()
    {
        using (Game g = open(new Game()))
        {
            // The first alarm slot inside the alarm panel.
            const string A = S + "/alerm/bg/alerm1";
            g.save.voice_kbn[2] = 1;
            // Hour 7, minute 30, kind 1 and voice 2, unlocked just above, with "wake" as the body
            // text.
            g.cmd("send " + S + " alermTap", "wait 1", "send " + A + " buttonTap", "send " + A + "/Dropdown1 OnValueChanged 7",
                "send " + A + "/Dropdown2 OnValueChanged 30", "send " + A + "/Dropdown3 OnValueChanged 1", "send " + A + " voiceTap", "wait 1",
                "send voice_all_def(Clone) voiceTap 2", "wait 1", "type " + A + "/Body wake");
            string set = string.Join("\n", g.cmd("send " + S + " alermCloseTap", "wait 1"));
            Assert.Contains("#838860 at ", set);
            Assert.Contains("07:30:00 repeating every 86400 s \"超ダメージ姫さま\" \"wake\" sound voice_hime[2]", set);
            // The four save arrays hold this slot's values at index 0 in the order they were
            // chosen.
            Assert.Equal(new[] { 7, 30, 1, 2 }, new[] { g.save.alerm_time_1[0], g.save.alerm_time_2[0], g.save.alerm_kbn[0], g.save.alerm_alerm[0] });

            // Turning notifications off sets tuti_kbn 0 and cancels the first slot's scheduled
            // notification.
            g.cmd("send " + S + " changeTuti");
            Assert.Equal(0, g.save.tuti_kbn);
            Assert.Contains("notification: Android #838860 cancelled", g.output);

            // After turning them back on, buttonTap on the set slot deletes it: kbn becomes -2 and
            // closing schedules nothing.
            g.cmd("send " + S + " changeTuti", "send " + S + " alermTap", "wait 1", "send " + A + " buttonTap");
            Assert.DoesNotContain(g.cmd("send " + S + " alermCloseTap", "wait 1"), l => l.Contains(" at "));
            Assert.Equal(-2, g.save.alerm_kbn[0]);

            // A 1回 alarm rings once; when its time has passed it reads 終了 and is not scheduled again.
            const string B = S + "/alerm/bg/alerm2";
            // Only the hour is chosen for the second slot, and it is scheduled as a one-time alarm
            // at 06:00.
            string once = string.Join("\n", g.cmd("send " + S + " alermTap", "wait 1", "send " + B + " buttonTap", "send " + B + "/Dropdown1 OnValueChanged 6", "send " + S + " alermCloseTap", "wait 1"));
            Assert.Contains("#838861 at ", once);
            Assert.Contains("06:00:00 once", once);
            // Deleted and set again once it has rung, it rings once more.
            g.save.alerm_time_one_time[1] = DateTimeOffset.Now.ToUnixTimeSeconds() - 60;
            Assert.Contains(g.cmd("send " + S + " alermTap", "wait 1", "send " + B + " buttonTap", "send " + B + " buttonTap", "send " + S + " alermCloseTap", "wait 1"), l => l.Contains("#838861 at "));
            // Past again, but closing without touching the slot leaves it unscheduled, and its
            // kind label reads 終了.
            g.save.alerm_time_one_time[1] = DateTimeOffset.Now.ToUnixTimeSeconds() - 60;
            Assert.DoesNotContain(g.cmd("send " + S + " alermTap", "wait 1", "send " + S + " alermCloseTap", "wait 1"), l => l.Contains("#838861 at "));
            g.cmd("send " + S + " alermTap", "wait 1");
            Assert.Equal("終了", text(g, B + "/Dropdown3/Label"));
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void RenameShowsTheNewNameBesideTheUserId()
    {
        using (Game g = open(new Game()))
        {
            // The rename dialog is opened from Main, not from the setting panel, yet the panel's
            // name label follows the change.
            g.cmd("send Main showUserName", "wait 1", "type user_name(Clone)/Canvas/Image/InputField Alice", "send user_name(Clone) checkOk", "wait 1");
            Assert.Equal("Alice", g.save.user_name);
            Assert.Equal("Alice", text(g, S + "/info_bg/obj/name/bg/Text"));
            Assert.Null(g.root("user_name(Clone)"));
            Assert.Matches(@"^ユーザーID:\d{4}-\d{4}-\d{4}$", text(g, S + "/info_bg/obj/user_id"));
            // The first 7 characters are the "ユーザーID:" prefix; with the dashes removed, the 12
            // digits equal the stored user_id.
            Assert.Equal(g.save.user_id, text(g, S + "/info_bg/obj/user_id").Substring(7).Replace("-", ""));
        }
    }

    [Fact]
    public void ManualCloudSaveKeepsItsRecordTheLoadBringsItBackAndPauseBacksUp()
    {
        using (Game g = open(new Game()))
        {
            // One full save through the dialog: save, confirm, close the result.
            string[] save = { "send save_load_def(Clone) saveTap", "wait 1", "send save_kakunin(Clone) saveTap", "wait 2",
                "send db_kekka_def(Clone) hideKekka", "wait 1" };
            g.cmd("send " + S + " saveTap", "wait 1");
            g.cmd(save);
            // A second save stops at the confirmation, which now shows the previous save time, and
            // is then finished.
            g.cmd(save.Take(2).ToArray());
            Assert.StartsWith("前回の保存日時", text(g, "save_kakunin(Clone)/Canvas/obj/zenkai"));
            g.cmd(save.Skip(2).ToArray());
            // Two manual saves leave one kbn 1 record for this user beside one kbn 0 record.
            Assert.Equal(new[] { 0, 1 }, rows(g).Where(r => (string)r["user_id"] == g.save.user_id).Select(r => (int)r["kbn"]).OrderBy(k => k));

            g.save.coin = "5000";
            // The 5000 set before loading is replaced by the 3000 of the saved record, on the
            // label too.
            g.cmd("send save_load_def(Clone) loadTap", "wait 1", "send load_kakunin(Clone) saveTap", "wait 2");
            Assert.Equal("ロードに成功しました。", text(g, "db_kekka_def(Clone)/Canvas/obj/info"));
            Assert.Equal("3000", g.save.coin);
            Assert.Equal("3,000", coin(g));

            g.save.coin = "7000";
            // Pause backs up to the kbn 0 record, which now holds the 7000.
            g.cmd("pause", "wait 1");
            Assert.Equal("7000", (string)rows(g).Single(r => (int)r["kbn"] == 0)["coin"]);
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void CloudSaveAndLoadDialogsCloseWhenTheServerGivesNoReply()
    {
        using (Game g = open(new Game()))
        {
            g.cmd("send " + S + " saveTap", "wait 1");
            // Invalid JSON in ncmb.json makes both cloud calls fail.
            File.WriteAllText(Path.Combine(g.dir, "ncmb.json"), "{ not json");
            foreach (string tap in new[] { "save", "load" })
            {
                // Each dialog gets 6 seconds before its failure message is checked, then is closed
                // by its close button.
                g.cmd("send save_load_def(Clone) " + tap + "Tap", "wait 6");
                Assert.StartsWith("通信に失敗しました", text(g, tap + "_kakunin(Clone)/Canvas/obj/info"));
                g.cmd("send " + tap + "_kakunin(Clone)/Canvas/obj/close hideObj", "wait 1");
                Assert.Null(g.root(tap + "_kakunin(Clone)"));
            }
            // With both dialogs gone, taps are accepted again.
            Assert.True(g.bm.getTapFlg());
        }
    }

    // A restore record for ID 111122223333 and password "secret", as the operator enters it: this save's backup with
    // 987654 coins (and the untouched end_time of a save never paused).
    static void restoreRecord(Game g)
    {
        g.save.coin = "987654";
        // Writes a kbn 2 backup holding the 987654 coins; the wallet then goes back to 3000 so a
        // restore is visible.
        g.bm.dataBackUp2(2, string.Empty);
        g.save.coin = "3000";
        g.cmd("wait 1");
        string path = Path.Combine(g.dir, "ncmb.json");
        JObject db = JObject.Parse(File.ReadAllText(path));
        // Single requires exactly one kbn 2 record; its ID and password are replaced and the file
        // rewritten.
        JToken row = db["save_data"].Single(r => (int)r["kbn"] == 2);
        row["user_id"] = "111122223333";
        row["pass"] = "secret";
        File.WriteAllText(path, db.ToString());
    }

    static void enterRestore(Game g, string pass)
    {
        // Item 7 of the other-settings list opens the restore dialog, where the ID and password
        // are typed and sent.
        g.cmd("send " + S + " creditTap", "wait 1", "send etc_setting_def(Clone) setEtcTap 7", "wait 1",
            "type db_fukki_def(Clone)/Canvas/obj/id 111122223333", "type db_fukki_def(Clone)/Canvas/obj/pass " + pass,
            "send db_fukki_def(Clone) saveTap", "wait 1");
    }

    [Fact]
    public void RestoreWithIdAndPasswordReplacesTheSaveAndMarksTheRecordUsed()
    {
        // On the field Meido and the ninja (with her double); the record holds Meido and Sensi. The enemy outlasts the test.
        using (Game g = open(new Game(Game.saved(s => { s.nakama_lv[0] = 1; s.nakama_lv[5] = 1; s.hp = s.hp_max = "1000000000000"; })), false))
        {
            // The companions are swapped only around the backup, so the record holds slots 0 and 1
            // while the field keeps 0 and 5.
            g.save.nakama_lv[5] = 0; g.save.nakama_lv[1] = 1;
            restoreRecord(g);
            g.save.nakama_lv[5] = 1; g.save.nakama_lv[1] = 0;
            enterRestore(g, "secret");
            Assert.EndsWith("のデータが\n見つかりました。\n復元しますか？", text(g, "db_kekka_def(Clone)/Canvas/obj/info"));
            // Confirming the found record and waiting 6 seconds completes the restore.
            g.cmd("send db_kekka_def(Clone) okTap", "wait 6");
            Assert.Equal("データを復元しました。", text(g, "db_kekka_def(Clone)/Canvas/obj/info"));
            Assert.Equal("111122223333", g.save.user_id);
            // The restored save is written to disk, not just held in memory.
            Assert.Equal("987654", FileController.load().coin);
            // A coin the old companions dropped before the restore may still fly in: the display shows the restored wallet.
            Assert.InRange(g.bm.getCoin(), 987654, 990000);
            Assert.Equal(g.bm.getNumber(g.bm.getCoin()), coin(g));
            // The fourth word of each companion clone line names it; only the record's pair
            // remains.
            Assert.Equal(new[] { "[Meido]", "[Sensi]" }, g.cmd("show Main/nakama_layer").Where(l => l.Contains("(Clone) (")).Select(l => l.Split(' ')[3]));
            // A used record's kbn moves from 2 to 3.
            Assert.Equal(3, (int)rows(g).Single(r => (string)r["pass"] == "secret")["kbn"]);
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void WrongRestorePasswordFindsNothingAndChangesNothing()
    {
        using (Game g = open(new Game()))
        {
            restoreRecord(g);
            string id = g.save.user_id;
            enterRestore(g, "wrong");
            Assert.StartsWith("復元可能なデータが見つかりませんでした。", text(g, "db_kekka_def(Clone)/Canvas/obj/info"));
            // With nothing found the OK button is hidden, and the record stays at kbn 2 with the
            // save untouched.
            Assert.False(g.root("db_kekka_def(Clone)").transform.FindChild("Canvas/obj/ok").gameObject.activeSelf);
            Assert.Equal(id, g.save.user_id);
            Assert.Equal("3000", g.save.coin);
            Assert.Equal(2, (int)rows(g).Single(r => (string)r["pass"] == "secret")["kbn"]);
        }
    }

    [Fact]
    public void HelpLegalAndInfoPagesOpenAndPrintTheirAddresses()
    {
        using (Game g = open(new Game()))
        {
            // 100 stones with 20 bought should read as 20 paid and 80 free, 100 minus 20, on the
            // commerce-law page.
            g.save.daia = 100;
            g.save.kakin_cnt = 20;
            const string E = "send etc_setting_def(Clone) setEtcTap ";
            // Items 1 to 5 open credit, links, policy and the commerce-law page in turn, closing
            // dialogs with okTap between them.
            List<string> printed = g.cmd("send " + S + " creditTap", "wait 1", E + "1", "wait 1", "send credit_def(Clone) okTap", "wait 1",
                E + "2", E + "3", "wait 1", "send policy_def(Clone) okTap", "wait 1", E + "4", E + "5", "wait 1");
            Assert.Equal("20個", text(g, "tokutei_def(Clone)/Canvas/PolicyMenuBg/1/cnt"));
            Assert.Equal("80個", text(g, "tokutei_def(Clone)/Canvas/PolicyMenuBg/2/cnt"));
            // Items 6 and 8 follow; the terms page shows its own title.
            printed.AddRange(g.cmd("send tokutei_def(Clone) okTap", "wait 1", E + "6", E + "8", "wait 1"));
            Assert.Equal("利用規約", text(g, "kiyaku_def(Clone)/Canvas/PolicyMenuBg/Text"));
            printed.AddRange(g.cmd("send kiyaku_def(Clone) okTap", "wait 1", "send etc_setting_def(Clone) okTap", "wait 1",
                "send " + S + " otherAppTap", "send " + S + " howToTap"));
            Assert.Null(g.root("credit_def(Clone)"));
            Assert.Null(g.root("etc_setting_def(Clone)"));
            Assert.NotNull(g.root("howto_def(Clone)"));
            // Each link must appear as an OpenURL line among everything printed on the way.
            foreach (string url in new[] { "https://studio.example", "https://studio.example/tokusyo/", "https://studio.example/contact/", "https://apps.example/app/" })
            {
                Assert.Contains("OpenURL " + url, printed);
            }
            Assert.Empty(Host.Errors);
        }
    }
}
