/*
 * Holds small helpers of the battle manager. They read and set its shared fields, lock
 * okurimono_time for a fixed delay, roll and tally princess chance adds, and rebuild companions
 * and menus from save_data after a restore. They also handle the rewarded ad result and re-arm
 * voice alarms as local notifications. setLocalTutiIos and setLocalTutiAndroid each pass their
 * platform's cancel and schedule calls into the shared setLocalTuti, which also rewrites alarm
 * fields in save_data. himeAttackVoice and getAlermVoiceName both depend on
 * Util.getKyaraVoiceStartNo giving each character's first voice number.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Area730.Notifications;
using Area730.Notifications.IOS;
using BigInteger = System.Numerics.BigInteger;

public partial class BattleManager : MonoBehaviour
{
    public int getGamenMode()
    {
        return gamen_mode;
    }

    public void setGamenMode(int mode)
    {
        gamen_mode = mode;
    }

    public int getBossNo()
    {
        return boss_no;
    }

    public BigInteger getTakaraCoin()
    {
        return takara_coin;
    }

    public void setReviewFlg(bool flg)
    {
        review_flg = flg;
    }

    public bool getReviewFlg()
    {
        return review_flg;
    }

    //同じ行を続けて強化した回数を数える
    public void setLvUpKbn(int kbn)
    {
        // Example: calls with kbn 3, 3, 5 leave lv_up_cnt at 1, then 2, then 1 again with
        // lv_up_kbn set to 5.
        if (lv_up_kbn == kbn)
        {
            lv_up_cnt++;
        }
        else
        {
            lv_up_kbn = kbn;
            lv_up_cnt = 1;
        }
    }

    public int getLvUpKbn()
    {
        return lv_up_kbn;
    }

    public int getLvUpCnt()
    {
        return lv_up_cnt;
    }

    public bool getTenseiButtonFlg()
    {
        return tensei_button_flg;
    }

    public void setTenseiButtonFlg(bool flg)
    {
        tensei_button_flg = flg;
    }

    public bool getOkurimonoTime()
    {
        return okurimono_time;
    }

    //王からの贈り物は宝箱が出終わるまで使えない
    public void setOkurimonoTime()
    {
        // The flag is cleared at once, and okurimonoWait sets it back after 20 × 0.8 = 16 seconds.
        okurimono_time = false;
        StartCoroutine(okurimonoWait());
    }

    IEnumerator okurimonoWait()
    {
        yield return new WaitForSeconds(20 * 0.8f);
        okurimono_time = true;
    }

    public void setAlermSettingNo(int no)
    {
        alerm_setting_no = no;
    }

    public int getDougaType()
    {
        return douga_type;
    }

    public int getKidouInfoKbn()
    {
        return kidou_info_kbn;
    }

    public int getKidouInfoKbn2()
    {
        return kidou_info_kbn2;
    }

    public string getKidouInfoFileName()
    {
        return kidou_info_file_name;
    }

    //起動時お知らせ(0:kbn20, 1:kbn30)
    public string getKidouInfoStr(int kbn)
    {
        // Any kbn other than 1, including 0, selects the first set of fields, and the URL and
        // button text getters below follow the same rule.
        return kbn == 1 ? kidou_info_str2 : kidou_info_str;
    }

    public string getKidouInfoUrl(int kbn)
    {
        return kbn == 1 ? kidou_info_url2 : kidou_info_url;
    }

    public string getKidouInfoButtonStr(int kbn)
    {
        return kbn == 1 ? kidou_info_button_str2 : kidou_info_button_str;
    }

    public Sprite getDbSprite()
    {
        return db_sprite;
    }

    public int getAlermSettingNo()
    {
        return alerm_setting_no;
    }

    public int getPrincessAddOne()
    {
        return princess_add_one;
    }

    //メニューボタンを全部未選択にする
    public void setMenuNon()
    {
        // menu_button and menu_none are paired by index, so menu_none needs at least as many
        // entries as menu_button.
        for (int i = 0; i < menu_button.Length; i++)
        {
            menu_button[i].transform.GetComponent<Image>().sprite = menu_none[i];
        }
    }

    public void showIdKakunin()
    {
        Instantiate(id_kakunin_def);
    }

    //起動時情報の画像を取ってくる
    IEnumerator setDbSprite(string file_name)
    {
        WWW www = new WWW("https://game.example/" + file_name);
        // The coroutine resumes only after the download ends, so db_sprite keeps its earlier value
        // until then and getDbSprite can return that value in the meantime.
        yield return www;
        Texture2D tex = www.texture;
        // The sprite covers the whole downloaded texture, with its pivot at the centre.
        db_sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
    }

    //プリンセスチャンス１回分　-1は復活（次はkbn1で必ず開く）
    public int getPrincessChanceAdd(int add_one, int kbn)
    {
        // Only kbn 0 gets this 1 in 100 chance of -1 before the normal roll, and any other kbn
        // goes straight to the roll.
        if (kbn == 0 && UnityEngine.Random.Range(0, 100) < 1)
        {
            return -1;
        }
        // ran runs 0–99: 0–74 gives add_one (75%), 75–93 gives double (19%), 94–98 gives triple
        // (5%) and 99 gives ten times (1%). Example: add_one 4 with ran 96 returns 12.
        int ran = UnityEngine.Random.Range(0, 100);
        if (ran < 75)
        {
            return add_one;
        }
        else if (ran < 94)
        {
            return add_one * 2;
        }
        else if (ran < 99)
        {
            return add_one * 3;
        }
        return add_one * 10;
    }

    public int getPrincessChanceAddAll()
    {
        int all = 0;
        // The list is read only up to its first 0, and negative entries are skipped, so the sum
        // holds positive adds only. Example: {2, -1, 6, 0, 5} sums to 8.
        for (int i = 0; i < princess_chance_add_list.Length && princess_chance_add_list[i] != 0; i++)
        {
            if (princess_chance_add_list[i] > 0)
            {
                all += princess_chance_add_list[i];
            }
        }
        return all;
    }

    public int getPrincessChanceAddCnt()
    {
        int cnt = 0;
        // Uses the same stop and skip rules as getPrincessChanceAddAll, so {2, -1, 6, 0, 5} gives
        // a count of 2.
        for (int i = 0; i < princess_chance_add_list.Length && princess_chance_add_list[i] != 0; i++)
        {
            if (princess_chance_add_list[i] > 0)
            {
                cnt++;
            }
        }
        return cnt;
    }

    //最初に落ちているコインの位置（チュートリアルの指）
    public Vector3 getFirstCoinPos()
    {
        // Returns the first active coin in array order, or the zero vector when no coin is active.
        for (int i = 0; i < coin_obj.Length; i++)
        {
            if (coin_obj[i] != null && coin_obj[i].activeSelf)
            {
                return coin_obj[i].transform.position;
            }
        }
        return new Vector3();
    }

    //姫の攻撃ボイス（えい！やぁ！とぉ！それっ！たぁ！ほいっ！を順番に）
    public void himeAttackVoice()
    {
        // hime_attack_cnt cycles 0–5, so the voice number runs from the character-0 start number +
        // 4 to + 9 and then wraps. Each played number is also set to 1 in save_data.voice_kbn.
        int no = Util.getKyaraVoiceStartNo(0) + 4 + hime_attack_cnt;
        playVoice(0, 0, no, 1);
        save_data.voice_kbn[no] = 1;
        hime_attack_cnt = (hime_attack_cnt + 1) % 6;
    }

    //戦闘中の仲間をすべて消す（転生と復元）
    void delNakamaAll()
    {
        // Walks 30 companion kinds with up to 5 objects each, and nulls each slot after destroying
        // it so the array holds no destroyed objects.
        for (int i = 0; i < 30; i++)
        {
            for (int n = 0; n < 5; n++)
            {
                if (nakama[i, n] != null)
                {
                    //分身が存在したらけす
                    if (i == 5 && nakama[i, n].GetComponent<Ninja>().bunsin != null)
                    {
                        // Row 5 is the only row whose objects are read as Ninja, and their bunsin
                        // object is destroyed alongside them.
                        Destroy(nakama[i, n].GetComponent<Ninja>().bunsin);
                    }
                    Destroy(nakama[i, n]);
                    nakama[i, n] = null;
                }
            }
        }
    }

    //復元したデータを保存して画面に反映する
    public void dataFukugen()
    {
        // The save is written first, and then the scene is rebuilt from save_data. Companions at
        // level 1 or more are added again, and the effect parameters are recomputed before the
        // menus are refreshed.
        FileController.save(save_data);
        //前のデータの仲間を消して、復元した仲間を出す（Start と同じ）
        delNakamaAll();
        for (int i = 0; i < 30; i++)
        {
            if (save_data.nakama_lv[i] >= 1)
            {
                addNakama(i);
            }
        }
        setKoukaParam();
        setHimeMenuAll();
        setNakamaMenuAll();
        setItemMenuAll();
        // Adding zero leaves each amount unchanged while still running the rest of each add
        // method.
        addCoin(0);
        addDaia(0);
        addKakera(0);
    }

    public void ShowRewardedAd()
    {
        Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = HandleShowResult });
    }

    //報酬は先に渡しているので、動画の終了だけ記録する
    void HandleShowResult(ShowResult result)
    {
        // The result value is not read, so a finished, skipped or failed ad each just clears
        // douga_flg.
        douga_flg = false;
    }

    public bool getIosNotification()
    {
        // Platforms other than iPhone always report true.
        if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
            return true;
        }
        return IOSNotifications.isRegistered();
    }

    public void checkIosNotification()
    {
        // Registers only on iPhone, and only when not already registered.
        if (Application.platform == RuntimePlatform.IPhonePlayer && !IOSNotifications.isRegistered())
        {
            IOSNotifications.register();
        }
    }

    public void setLocalTutiIos()
    {
        setLocalTuti(IOSNotifications.cancelNotification, IOSNotifications.scheduleNotification);
    }

    public void setLocalTutiAndroid()
    {
        setLocalTuti(AndroidNotifications.cancelNotification, AndroidNotifications.scheduleNotification);
    }

    //ボイスアラームを次の設定時刻に入れ直す（毎日は1日ごとに繰り返し、1回は鳴る時刻を覚えて、過ぎたら終了）
    void setLocalTuti(Action<int> cancel, Action<int, DateTime, long, string, string, string> schedule)
    {
        long now = DateTimeOffset.Now.ToUnixTimeSeconds();
        for (int i = 0; i < Const.ALERM_CNT; i++)
        {
            // Each slot is cancelled first by its fixed ID (the base plus the index), so
            // scheduling again under the same ID replaces the slot rather than adding a second
            // notification.
            cancel(838860 + i);
            // A one-time alarm (kbn 0) whose stored fire time has passed is switched off (kbn -1)
            // and its time cleared, so it is not scheduled below.
            if (save_data.alerm_kbn[i] == 0 && save_data.alerm_time_one_time[i] != 0 && save_data.alerm_time_one_time[i] <= now)
            {
                save_data.alerm_kbn[i] = -1;
                save_data.alerm_time_one_time[i] = 0;
            }
            // Scheduling needs tuti_kbn 1 and a slot with kbn 0 or above, and otherwise the slot
            // stays cancelled.
            if (save_data.tuti_kbn == 1 && save_data.alerm_kbn[i] >= 0)
            {
                DateTime fire_time = DateTime.Today.AddHours(save_data.alerm_time_1[i]).AddMinutes(save_data.alerm_time_2[i]);
                if (fire_time <= DateTime.Now)
                {
                    // Example: an alarm saved for 7:30 and re-armed at 8:00 fires at 7:30
                    // tomorrow.
                    fire_time = fire_time.AddDays(1);
                }
                // Only one-time alarms store their fire time in Unix seconds, for the expiry check
                // above, and all other kinds store 0.
                save_data.alerm_time_one_time[i] = save_data.alerm_kbn[i] == 0 ? new DateTimeOffset(fire_time).ToUnixTimeSeconds() : 0;
                // kbn 1 repeats every 86400 seconds, and any other kind passes 0 as its repeat
                // interval.
                schedule(838860 + i, fire_time, save_data.alerm_kbn[i] == 1 ? 86400 : 0, Const.APP_NAME, save_data.alerm_str[i], getAlermVoiceName(save_data.alerm_alerm[i]));
            }
        }
    }

    //ボイス番号からボイスのファイル名　未設定なら空（デフォルトの音）
    string getAlermVoiceName(int no)
    {
        // A negative number means no voice is set and yields an empty name.
        if (no < 0)
        {
            return string.Empty;
        }
        AudioClip[][] w_voice = { voice_hime, voice_meido, voice_sensi, voice_mahou, voice_kakutou, voice_archer, voice_ninja,
            voice_kenshi, voice_makensi, voice_sinkan, voice_jujutu, voice_asasin, voice_renkin, voice_gunner, voice_madousi };
        int kyara = w_voice.Length - 1;
        // Steps down from the last character to the first whose start number is not above no,
        // stopping at character 0. Example: if character 2 starts at 40 and character 3 at 60, no
        // 45 maps to w_voice[2][5].
        while (kyara > 0 && Util.getKyaraVoiceStartNo(kyara) > no)
        {
            kyara--;
        }
        return w_voice[kyara][no - Util.getKyaraVoiceStartNo(kyara)].name;
    }
}
