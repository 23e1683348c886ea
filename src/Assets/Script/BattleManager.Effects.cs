/*
 * Turns saved item levels and skill unlocks into bonus fields, runs the coroutines that spawn
 * treasure and count down timed buffs, drives the combo display, and wraps many save_data values
 * in getters and setters. setItemKouka and setSkillKouka both zero their fields before summing, so
 * they can be called again after any level or unlock change without double counting. The timed
 * buffs keep their remaining seconds in save_data and use one countdown coroutine each, started by
 * name so that a later call can stop the old one first. All status labels are found by child name
 * under statu_obj on every call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using System;
using BigInteger = System.Numerics.BigInteger;
using TMPro;

public partial class BattleManager : MonoBehaviour
{
    /// <summary>
    /// Gives each of the seven buttons skill0 to skill6 its index before setSkill runs, so setParam
    /// already sees the right index when it reads the activation time.
    /// </summary>
    public void setSkillAll()
    {
        for (int i = 0; i < 7; i++)
        {
            statu_obj.transform.FindChild("skill" + i).GetComponent<SkillButton>().no = i;
            // Every button gets the same current local time as its activation time.
            setSkill(i,DateTime.Now);

        }
    }
    /// <summary>
    /// Stores the activation time first and then calls setParam, so the button refreshes from the
    /// new time; swapping the two lines would refresh from the old time.
    /// </summary>
    public void setSkill(int no, DateTime date)
    {
        statu_obj.transform.FindChild("skill" + no).GetComponent<SkillButton>().hatudou_time = date;
        statu_obj.transform.FindChild("skill" + no).GetComponent<SkillButton>().setParam();
    }
    public void setUpStatusGengo()
    {
        // Only gengo_kbn 1 selects the Japanese labels; every other value, including 0, falls
        // through to English.
        if (save_data.gengo_kbn== 1)
        {
            statu_obj.transform.FindChild("tap_damage_text").GetComponent<Text>().text= "タップダメージ(1回):";
            statu_obj.transform.FindChild("total_damage_text").GetComponent<Text>().text= "合計のダメージ(1秒):";

        }
        else
        {
            statu_obj.transform.FindChild("tap_damage_text").GetComponent<Text>().text = "OneTapDamge : ";
            statu_obj.transform.FindChild("total_damage_text").GetComponent<Text>().text = "AllSecDamage : ";

        }

    }
    public void showTapDamage()
    {
        // Writes hime_damage as text in the format that getNumber produces; showSecDamage does the
        // same for sec_damage.
        statu_obj.transform.FindChild("tap_damage").GetComponent<Text>().text = getNumber(hime_damage);
    }
    public void showSecDamage()
    {

         statu_obj.transform.FindChild("total_damage").GetComponent<Text>().text = getNumber(sec_damage);
    }

    public void showSecNakamaDamage()
    {

    }
    public void popTakara()
    {
        // Mode 0 chest whose coin amount comes from getTakaraCoin; popTakaraKakin uses the
        // overload below with mode 1.
        GameObject t = (GameObject)Instantiate(takara_def);
        t.GetComponent<Takara>().setParam(0, getTakaraCoin());
    }
    /// <summary>
    /// 外から発生したのをタップした時の判定
    /// </summary>
    public void popTakaraTujo(int kbn)
    {
        // Below tutorial step 50 this call does nothing, so the two timer coroutines below spawn
        // no chests until then.
        if (save_data.tyutori_no >= 50)
        {
            GameObject t = (GameObject)Instantiate(traver_def);
            t.GetComponent<PetTakara>().setParam(kbn);
        }
    }
    /// <summary>
    /// Runs forever and spawns a mode 0 chest after each wait. The first wait is a fixed 120 s.
    /// Later waits draw 240 to 419 s (the int Range leaves out its upper bound), subtract
    /// takara_pop, and are floored at 120 s. Example: a roll of 300 with takara_pop 250 gives 50,
    /// which is raised to 120.
    /// </summary>
    IEnumerator popTakaraCheck()
    {
        int first_flg = 0;
        while (true)
        {
            int t = UnityEngine.Random.Range(240, 420);
            t -= takara_pop;
            if (t <= 120)
            {
                t = 120;
            }
            if (first_flg == 0)
            {
                first_flg = 1;
                t = 120;
            }
                
            yield return new WaitForSeconds(t);
            popTakaraTujo(0);
        }
    }

    /// <summary>
    /// The first wait is 240 s and later waits are 360 to 479 s, with no reduction from takara_pop.
    /// The wait passes on every cycle, but a mode 1 chest appears only when dougaCheck returns
    /// true.
    /// </summary>
    IEnumerator popTakaraCheck2()
    {
        int first_flg = 0;
        while (true)
        {
            int t = UnityEngine.Random.Range(360, 480);
            if (first_flg == 0)
            {
                first_flg = 1;
                t = 240;
            }
            yield return new WaitForSeconds(t);
            if (dougaCheck())
            {
                popTakaraTujo(1);
            }
        }
    }

    public void popTakaraKakinStart()
    {
        // The voice index is the character's voice start number plus 22. The same index is then
        // marked 1 in voice_kbn.
        getInstance().playVoice(2, 0, Util.getKyaraVoiceStartNo(0) + 22, 1);
        getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(0) + 22] = 1;
        StartCoroutine(popTakaraKakin());
    }
    public void popTakara(int mode,BigInteger t_coin)
    {
        GameObject t = (GameObject)Instantiate(takara_def);
        t.GetComponent<Takara>().setParam(mode, t_coin);
    }
    IEnumerator popTakaraKakin()
    {
        // Starts from the princess coin value and keeps the largest coin value among the 14
        // companions that have a level above 0, so companions at level 0 are never counted.
        BigInteger add_coin = getInstance().getHimeAddCoin(0);
        for(int i = 0; i < 14; i++)
        {
            if(getInstance().getNakamaLv(i) > 0 && add_coin < getInstance().getNakamaAddCoin(i))
            {
                add_coin = getInstance().getNakamaAddCoin(i);
            }
        }
        // The chosen maximum goes through Util.byBigInteger with 50f before the loop, and each
        // chest then scales that result again by 0.00205f.
        add_coin = Util.byBigInteger(add_coin, 50f);

        // Spawns 20 mode 1 chests 0.8 s apart. The coroutine also waits once after the last chest
        // before it ends.
        for (int i = 0; i < 20; i++)
        {
            popTakara(1,Util.byBigInteger(add_coin,0.00205f));
            yield return new WaitForSeconds(0.8f);
        }
    }

    public void setItemKouka()
    {
        // Every field is zeroed first, so calling this again rebuilds all values from save_data
        // instead of adding to the old totals.
        item_tap_power = 0;
        item_tap_clt = 0;
        item_tap_clt_power = 0;
        item_nakama_power = 0;
        item_nakama_clt = 0;
        item_nakama_clt_power = 0;
        item_takara_coin = 0;
        item_takara_daia_pasent = 0;
        item_takara_daia_cnt = 0;
        item_takara_pop = 0;
        item_enemy_coin = 0;
        item_hime_skill_time = 0;
        item_nakama_skill_time = 0;
        item_tensei_cnt = 0;
        item_nakama_speed = 0;
        item_buy_nebiki = 0;
        item_tap_coin = 0;
        item_nakama_coin = 0;
        item_game_out_coin = 0;

        // Each bonus is the item level times the per-level value in column 3 of the Japanese
        // table, whatever the language is set to. int.Parse throws if that cell is not integer
        // text. Item 27 feeds both tap and companion power, and item 28 feeds both treasure coin
        // and offline coin.
        item_tap_power += save_data.item_lv[0] * int.Parse(Util.ITEM_INFO_JP[0, 3]);
        item_tap_power += save_data.item_lv[18] * int.Parse(Util.ITEM_INFO_JP[18, 3]);
        item_tap_power += save_data.item_lv[25] * int.Parse(Util.ITEM_INFO_JP[25, 3]);
        item_tap_power += save_data.item_lv[27] * int.Parse(Util.ITEM_INFO_JP[27, 3]);
        item_tap_clt += save_data.item_lv[13] * int.Parse(Util.ITEM_INFO_JP[13, 3]);
        item_tap_clt_power += save_data.item_lv[3] * int.Parse(Util.ITEM_INFO_JP[3, 3]);
        item_nakama_power += save_data.item_lv[1] * int.Parse(Util.ITEM_INFO_JP[1, 3]);
        item_nakama_power += save_data.item_lv[19] * int.Parse(Util.ITEM_INFO_JP[19, 3]);
        item_nakama_power += save_data.item_lv[26] * int.Parse(Util.ITEM_INFO_JP[26, 3]);
        item_nakama_power += save_data.item_lv[27] * int.Parse(Util.ITEM_INFO_JP[27, 3]);
        item_nakama_clt += save_data.item_lv[14] * int.Parse(Util.ITEM_INFO_JP[14, 3]);

        item_nakama_clt_power += save_data.item_lv[4] * int.Parse(Util.ITEM_INFO_JP[4, 3]);
        item_takara_coin += save_data.item_lv[5] * int.Parse(Util.ITEM_INFO_JP[5, 3]);
        item_takara_coin += save_data.item_lv[20] * int.Parse(Util.ITEM_INFO_JP[20, 3]);
        item_takara_coin += save_data.item_lv[28] * int.Parse(Util.ITEM_INFO_JP[28, 3]);
        item_takara_daia_pasent += save_data.item_lv[7] * int.Parse(Util.ITEM_INFO_JP[7, 3]);
        item_takara_daia_cnt += save_data.item_lv[15] * int.Parse(Util.ITEM_INFO_JP[15, 3]);
        item_takara_pop += save_data.item_lv[8] * int.Parse(Util.ITEM_INFO_JP[8, 3]);
        item_enemy_coin += save_data.item_lv[2] * int.Parse(Util.ITEM_INFO_JP[2, 3]);
        item_enemy_coin += save_data.item_lv[22] * int.Parse(Util.ITEM_INFO_JP[22, 3]);
        item_enemy_coin += save_data.item_lv[29] * int.Parse(Util.ITEM_INFO_JP[29, 3]);
        item_hime_skill_time += save_data.item_lv[10] * int.Parse(Util.ITEM_INFO_JP[10, 3]);
        item_nakama_skill_time += save_data.item_lv[11] * int.Parse(Util.ITEM_INFO_JP[11, 3]);

        item_tensei_cnt += save_data.item_lv[12] * int.Parse(Util.ITEM_INFO_JP[12, 3]);
        item_tensei_cnt += save_data.item_lv[23] * int.Parse(Util.ITEM_INFO_JP[23, 3]);
        item_nakama_speed += save_data.item_lv[9] * int.Parse(Util.ITEM_INFO_JP[9, 3]);
        item_buy_nebiki += save_data.item_lv[24] * int.Parse(Util.ITEM_INFO_JP[24, 3]);
        item_tap_coin += save_data.item_lv[17] * int.Parse(Util.ITEM_INFO_JP[17, 3]);
        item_nakama_coin += save_data.item_lv[16] * int.Parse(Util.ITEM_INFO_JP[16, 3]);
        item_game_out_coin += save_data.item_lv[6] * int.Parse(Util.ITEM_INFO_JP[6, 3]);
        item_game_out_coin += save_data.item_lv[21] * int.Parse(Util.ITEM_INFO_JP[21, 3]);
        item_game_out_coin += save_data.item_lv[28] * int.Parse(Util.ITEM_INFO_JP[28, 3]);
        // setItemInfo runs before the caps below, so it sees the uncapped sums.
        setItemInfo();
        // Caps apply only to the fields listed here. Example: level 12 at 3 per level gives 36
        // critical, which is cut to 29. Tap power, companion power, both critical-power fields,
        // treasure coin, enemy coin, tap coin, companion coin and offline coin have no cap.
        if (item_tap_clt > 29)
        {
            item_tap_clt = 29;
        }
        if (item_nakama_clt > 29)
        {
            item_nakama_clt = 29;
        }
        if (item_takara_daia_pasent > 50)
        {
            item_takara_daia_pasent = 50;
        }
        if (item_takara_daia_cnt > 15)
        {
            item_takara_daia_cnt = 15;
        }
        if (item_takara_pop > 300)
        {
            item_takara_pop = 300;
        }
        if (item_hime_skill_time > 1800)
        {
            item_hime_skill_time = 1800;
        }
        if (item_nakama_skill_time > 1000)
        {
            item_nakama_skill_time = 1000;
        }
        if (item_nakama_speed > 400)
        {
            item_nakama_speed = 400;
        }
        if (item_tensei_cnt > 300)
        {
            item_tensei_cnt = 300;
        }
        if (item_buy_nebiki > 50)
        {
            item_buy_nebiki = 50;
        }

    }
    public void setSkillKouka()
    {
        // Zeroes the tap fields and all 30 slots of every per-companion array before rebuilding,
        // so skills that were removed stop applying.
        skill_tap_power = 0;
        skill_tap_clt = 0;
        skill_tap_clt_power = 0;
        skill_tap_coin = 0;
        skill_tap_boss = 0;
        for(int i = 0; i < 30; i++)
        {
            skill_nakama_power[i] = 0;
            skill_nakama_clt[i] = 0;
            skill_nakama_clt_power[i] = 0;
            skill_nakama_coin[i] = 0;
            skill_nakama_speed[i] = 0;
            skill_nakama_boss[i] = 0;
        }
        skill_takara_coin = 0;
        skill_takara_daia_pasent = 0;
        skill_takara_daia_cnt = 0;
        skill_takara_pop = 0;
        skill_enemy_coin = 0;
        skill_game_out_coin = 0;

        // Each princess skill flag counts only when it is exactly 1. The companion bonuses from
        // these flags reach only slots 0 to 13.
        if(save_data.hime_skill[0] == 1)
        {
            skill_tap_power += 100;
        }
        if (save_data.hime_skill[1] == 1)
        {
            for (int i = 0; i < 14; i++)
            {
                skill_nakama_power[i] += 100;
            }
        }
        if (save_data.hime_skill[2] == 1)
        {
            for (int i = 0; i < 14; i++)
            {
                skill_nakama_speed[i] += 50;
            }
        }
        if (save_data.hime_skill[3] == 1)
        {
            skill_tap_power += 1000;
        }
        if (save_data.hime_skill[4] == 1)
        {
            for (int i = 0; i < 14; i++)
            {
                skill_nakama_power[i] += 1000;
            }
        }
        if (save_data.hime_skill[5] == 1)
        {
            for (int i = 0; i < 14; i++)
            {
                skill_nakama_speed[i] += 50;
            }
        }
        if (save_data.hime_skill[7] == 1)
        {
            skill_tap_power += 10000;
        }
        if (save_data.hime_skill[8] == 1)
        {
            for (int i = 0; i < 14; i++)
            {
                skill_nakama_power[i] += 10000;
            }
        }
        //仲間のスキル取得しすの時
        for (int j = 0; j < 30; j++)
        {
            for (int i = 0; i < 10; i++)
            {
                // Any positive value in the skill slot counts, and the bonus does not grow with
                // that value. Ten slots are checked for each of the 30 companions.
                if (save_data.nakama_skill[j, i] > 0)
                {
                    // The kind comes from the table cell for this companion and slot. The strength
                    // is looked up by kind and slot, not by companion, and is cut to an int before
                    // it is added.
                    int kbn = Util.skill_info_kbn[j, i];
                    float pow = Util.skill_info_pasent[kbn, i];
                    // Kinds 0 to 5 change only companion j's own slot. Kinds 6, 7 and 9 change tap
                    // or enemy values. Kind 8 and any kind above 18 add nothing.
                    if (kbn == 0)
                    {
                        skill_nakama_power[j] += (int)pow;
                    }
                    else if (kbn == 1)
                    {
                        skill_nakama_speed[j] += (int)pow;
                    }
                    else if (kbn == 2)
                    {
                        skill_nakama_clt_power[j] += (int)pow;
                    }
                    else if (kbn == 3)
                    {
                        skill_nakama_clt[j] += (int)pow;
                    }
                    else if (kbn == 4)
                    {
                        skill_nakama_boss[j] += (int)pow;
                    }
                    else if (kbn == 5)
                    {
                        skill_nakama_coin[j] += (int)pow;
                    }
                    else if (kbn == 6)
                    {
                        skill_tap_power += (int)pow;
                    }
                    else if (kbn == 7)
                    {
                        skill_tap_boss += (int)pow;
                    }
                    //8は高確率がなし
                    else if (kbn == 9)
                    {
                        skill_enemy_coin += (int)pow;
                    }
                    else if (kbn == 10)
                    {
                        // Kinds 10 to 12 raise all 30 companion slots, while kinds 13 and 14 below
                        // raise only slots 0 to 13; all of them also raise the matching tap value.
                        for (int b = 0; b < 30; b++)
                        {
                            skill_nakama_power[b] += (int)pow;
                        }
                        skill_tap_power += (int)pow;
                    }
                    else if (kbn == 11)
                    {
                        for (int b = 0; b < 30; b++)
                        {
                            skill_nakama_speed[b] += (int)pow;
                        }
                    }
                    else if (kbn == 12)
                    {
                        for (int b = 0; b < 30; b++)
                        {
                            skill_nakama_clt_power[b] += (int)pow;
                        }
                        skill_tap_clt_power += (int)pow;
                    }
                    else if (kbn == 13)
                    {
                        for (int b = 0; b < 14; b++)
                        {
                            skill_nakama_clt[b] += (int)pow;
                        }
                        skill_tap_clt += (int)pow;
                    }
                    else if (kbn == 14)
                    {
                        for (int b = 0; b < 14; b++)
                        {
                            skill_nakama_coin[b] += (int)pow;
                        }
                        skill_tap_coin += (int)pow;
                    }
                    else if (kbn == 15)
                    {
                        for (int b = 0; b < 14; b++)
                        {
                            // Kinds 15 and 16 skip the owner's own slot. Example: kind 15 with
                            // strength 20 on j = 2 adds 20 to slots 0, 1 and 3 to 13 and to tap
                            // power, and leaves slot 2 unchanged.
                            if(b!= j)
                            {
                                skill_nakama_power[b] += (int)pow;
                            }
                        }
                        skill_tap_power += (int)pow;
                    }
                    else if (kbn == 16)
                    {
                        for (int b = 0; b < 14; b++)
                        {
                            if (b != j)
                            {
                                skill_nakama_clt[b] += (int)pow;
                            }
                        }
                        skill_tap_clt += (int)pow;
                    }
                    else if (kbn == 17)
                    {
                        // Kinds 17 and 18 add to the treasure coin total and the offline coin
                        // total, the same totals the item bonuses use.
                        skill_takara_coin += (int)pow;
                    }
                    else if (kbn == 18)
                    {
                        skill_game_out_coin += (int)pow;
                    }
                }
            }
        }

    }

    /// <summary>
    /// Builds the label text as column 1, then level times the column 3 number, then the column 5
    /// suffix, using the table for the current language. Example: level 4 with "5" in column 3 puts
    /// 20 between the two strings.
    /// </summary>
    public string getItemInfo(int no)
    {
        if (save_data.gengo_kbn == 1)
        {
            return Util.ITEM_INFO_JP[no, 1] + (save_data.item_lv[no] * int.Parse(Util.ITEM_INFO_JP[no, 3])) + Util.ITEM_INFO_JP[no, 5];
        }
        else
        {
            return Util.ITEM_INFO_ENG[no, 1] + (save_data.item_lv[no] * int.Parse(Util.ITEM_INFO_ENG[no, 3])) + Util.ITEM_INFO_ENG[no, 5];

        }

    }
    /// <summary>
    /// Same pattern as getItemInfo, but uses the column 2 label and the column 4 per-level number.
    /// </summary>
    public string getItemInfo2(int no)
    {
        if (save_data.gengo_kbn == 1)
        {
            return Util.ITEM_INFO_JP[no, 2] + (save_data.item_lv[no] * int.Parse(Util.ITEM_INFO_JP[no, 4])) + Util.ITEM_INFO_JP[no, 5];
        }
        else
        {
            return Util.ITEM_INFO_ENG[no, 2] + (save_data.item_lv[no] * int.Parse(Util.ITEM_INFO_ENG[no, 4])) + Util.ITEM_INFO_ENG[no, 5];

        }

    }

    /// <summary>
    /// Combines tap damage scaled by 0.1 with each leveled companion's damage scaled by 0.1 divided
    /// by its wait from getNakamaWait. The sum is then scaled by 1 plus the item percentage and
    /// again by 1 plus the skill percentage. Example: item 50 and skill 20 give factors 1.5 and
    /// 1.2.
    /// </summary>
    public BigInteger getTaikiCoin()
    {
        BigInteger t_coin = hime_damage;
        t_coin = Util.byBigInteger(t_coin, 0.1f);

        for (int i = 0; i < 14; i++)
        {
            if (save_data.nakama_lv[i] > 0)
            {
                t_coin += Util.byBigInteger(nakama_damage[i], (1f / getNakamaWait(i) * 0.1f));
            }
        }
        BigInteger t_coin2 = Util.byBigInteger(t_coin, 1f + item_game_out_coin / 100f);
        t_coin2 = Util.byBigInteger(t_coin2, 1f + skill_game_out_coin / 100f);
        return t_coin2;
    }


    public DateTime getNowTime()
    {
        return DateTime.Now; // 現在時刻を取得

    }

    /// <summary>
    /// Whole seconds since w_time, rounded down (2.9 s gives 2), using 10,000,000 ticks per second.
    /// If w_time is later than the current time, the result is 0 instead of negative.
    /// </summary>
    public int getKeikaTime(DateTime w_time)
    {
        TimeSpan diff = getNowTime() - w_time;
        long tt = diff.Ticks;
        if (tt < 0)
        {
            tt = 0;
        }
        return (int)(tt / 10000000);
    }
    public string getMinSec(int sec)
    {

        // Minutes are not wrapped at 60, so 3725 gives "62:05".
        return (sec / 60).ToString("00") + ":" + (sec % 60).ToString("00");
    }
    public string getHourMinSec(int sec)
    {
        // 3725 gives hour 1, minutes (3725 - 3600) / 60 = 2 and seconds 5, which is "01:02:05".
        int hour = sec / 3600;

        int min = (sec - hour * 60 * 60) / 60;
        int sec2 = sec % 60;

        return hour.ToString("00") + ":" + min.ToString("00") + ":" + sec2.ToString("00");
    }
    /// <summary>
    /// セーブ時のもの（iosバックグラウンド時の対応）
    /// </summary>
    public long getNowTime2()
    {


        // Returns the stored now_time field, not a fresh clock reading, so the value is whatever
        // was last assigned to that field.
        return now_time;

    }
    /// <summary>
    /// セーブ時のt時刻からどれだけ時間がたっているか
    /// </summary>
    public long getKeikaTime2(long t)
    {
        // Uses the same units as now_time, and a t later than now_time gives 0.
        long tt = now_time - t;
        if (tt < 0)
        {
            tt = 0;
        }
        return tt;
    }

    public void setCombo(int no)
    {
        // Above 300 the count is stored as 300 and the text shows MAX. The "Text" child is not
        // changed in this branch. No other branch writes combo_cnt, so callers keep the count for
        // values up to 300.
        if (no > 300)
        {
            no = 300;
            combo_cnt = no;
             combo_obj.GetComponent<TextMeshProUGUI>().text ="MAX";
        }
        else if (no > 1)
        {
            combo_obj.GetComponent<TextMeshProUGUI>().text = no.ToString(); ;
            combo_obj.transform.FindChild("Text").GetComponent<TextMeshProUGUI>().text = "COMBO";
            // Counts from 2 to 300 show the number and "COMBO" and spawn a flash whose size
            // matches the combo text. Counts of 1 or less clear both texts.
            Instantiate(combo_flash_def).GetComponent<TextFlash>().startAnm(no.ToString(), (int)combo_obj.GetComponent<TextMeshProUGUI>().fontSize, 160, new Vector2(0, 0), combo_obj.transform, "Hit");

        }
        else
        {
            combo_obj.GetComponent<TextMeshProUGUI>().text = string.Empty; ;
            combo_obj.transform.FindChild("Text").GetComponent<TextMeshProUGUI>().text = string.Empty;
        }
        // Stopping by name works only because the coroutine is also started by name. Each call
        // restarts the five-second idle timer.
        StopCoroutine("showCombo");
        StartCoroutine("showCombo");
    }
    /// <summary>
    /// After five seconds without another setCombo, the count resets to 0. Because setCombo(0)
    /// restarts this timer, the clear repeats every five seconds until something else calls
    /// setCombo.
    /// </summary>
    IEnumerator showCombo()
    {
        yield return new WaitForSeconds(5f);
        combo_cnt = 0;
        setCombo(combo_cnt);
    }

    public void setAutoTapTime(int t)
    {
        save_data.auto_tap_time = t;
        // The auto_tap_flg check starts autoTap only when the flag is not already set, so calls
        // while the effect is running add no second tap loop.
        if(save_data.auto_tap_time > 0)
        {
            if(!auto_tap_flg)
            {
                auto_tap_flg = true;
                StartCoroutine(autoTap());
            }

            statu_obj.transform.FindChild("auto_tap_time").gameObject.SetActive(true);
            if(save_data.gengo_kbn == 1)
            {
                statu_obj.transform.FindChild("auto_tap_time").GetComponent<Text>().text = "オートタップ:" + Util.getTime(save_data.auto_tap_time);
            }
            else
            {
                statu_obj.transform.FindChild("auto_tap_time").GetComponent<Text>().text = "AutoTap:" + Util.getTime(save_data.auto_tap_time);
            }
            // Restarting by name keeps a single countdown running, which then counts down from the
            // new t.
            StopCoroutine("delAutoTapTime");
            StartCoroutine("delAutoTapTime");

        }
        else
        {
            // A value of zero or less clears the flag and hides the label.
            auto_tap_flg = false;
            statu_obj.transform.FindChild("auto_tap_time").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Waits first and then decrements, so the label always shows the seconds left. Example: t = 3
    /// reaches 0 after three ticks, and then the flag is cleared, the label hidden, and the
    /// coroutine ended.
    /// </summary>
    IEnumerator delAutoTapTime()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            save_data.auto_tap_time--;
            if (save_data.auto_tap_time > 0)
            {
                statu_obj.transform.FindChild("auto_tap_time").gameObject.SetActive(true);
                if (save_data.gengo_kbn == 1)
                {
                    statu_obj.transform.FindChild("auto_tap_time").GetComponent<Text>().text = "オートタップ:" + Util.getTime(save_data.auto_tap_time);
                }
                else
                {
                    statu_obj.transform.FindChild("auto_tap_time").GetComponent<Text>().text = "AutoTap:" + Util.getTime(save_data.auto_tap_time);
                }

            }
            else
            {
                auto_tap_flg = false;
                statu_obj.transform.FindChild("auto_tap_time").gameObject.SetActive(false);
                yield break;
            }
        }
    }
    public int getAutoTapTime()
    {
        return save_data.auto_tap_time;
    }
    /// <summary>
    /// Follows the same pattern as setAutoTapTime, but no coroutine or flag is tied to it here.
    /// Only the label and its countdown are managed.
    /// </summary>
    public void setBaiCoinTime(int t)
    {
        save_data.bai_coin_time = t;
        if (save_data.bai_coin_time > 0)
        {
            statu_obj.transform.FindChild("bai_coin_time").gameObject.SetActive(true);
            if (save_data.gengo_kbn == 1)
            {
                statu_obj.transform.FindChild("bai_coin_time").GetComponent<Text>().text = "コイン２倍　:" + Util.getTime(save_data.bai_coin_time);
            }
            else
            {
                statu_obj.transform.FindChild("bai_coin_time").GetComponent<Text>().text = "Coin X ２　:" + Util.getTime(save_data.bai_coin_time);
            }
            StopCoroutine("delBaiCoinTime");
            StartCoroutine("delBaiCoinTime");

        }
        else
        {
            statu_obj.transform.FindChild("bai_coin_time").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Takes one second off the saved time per tick and hides the label and stops once the time
    /// reaches 0.
    /// </summary>
    IEnumerator delBaiCoinTime()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            save_data.bai_coin_time--;
            if (save_data.bai_coin_time > 0)
            {
                statu_obj.transform.FindChild("bai_coin_time").gameObject.SetActive(true);
                if (save_data.gengo_kbn == 1)
                {
                    statu_obj.transform.FindChild("bai_coin_time").GetComponent<Text>().text = "コイン２倍　:" + Util.getTime(save_data.bai_coin_time);
                }
                else
                {
                    statu_obj.transform.FindChild("bai_coin_time").GetComponent<Text>().text = "Coin X 2　:" + Util.getTime(save_data.bai_coin_time);
                }

            }
            else
            {
                statu_obj.transform.FindChild("bai_coin_time").gameObject.SetActive(false);
                yield break;
            }
        }
    }
    public int getBaiCoinTime()
    {
        return save_data.bai_coin_time;
    }
    public int getDougaKbn()
    {
        return save_data.douga_kbn;
    }
    public int getNakamaDeadlyPt(int no)
    {
        return save_data.nakama_deadly_pt[no];
    }
    /// <summary>
    /// Stores pt, then raises anything at or above 1,000,000 to exactly 1,000,000. Values below
    /// -100,000 are also set to 1,000,000. Values from -100,000 to 999,999 are kept as given.
    /// </summary>
    public void setNakamaDeadlyPt(int no,int pt)
    {
        save_data.nakama_deadly_pt[no] = pt;
        if (save_data.nakama_deadly_pt[no] >= 1000000)
        {
            save_data.nakama_deadly_pt[no] = 1000000;
        }
        else if (save_data.nakama_deadly_pt[no] < -100000 )
        {
            save_data.nakama_deadly_pt[no] = 1000000;
        }

    }
    /// <summary>
    /// Looks at all 30 slots. Because t starts at 0, the result is 0 when no slot is positive.
    /// </summary>
    public int getMaxNakamaDeadlyPt()
    {
        int t = 0;
        for(int i = 0; i < 30; i++)
        {
            if(save_data.nakama_deadly_pt[i] > t)
            {
                t = save_data.nakama_deadly_pt[i];
            }
        }
        return t;
    }
    public void addNakamaDeadlyPt(int no)
    {
        // Each call adds 100 times the companion's rank plus the companion skill-time item bonus,
        // which setItemKouka caps at 1000. Example: rank 3 with bonus 200 adds 500.
        int add_pt = item_nakama_skill_time;
        int add_pt2 = 100;
        add_pt2 *=  save_data.nakama_rank[no];
        setNakamaDeadlyPt(no, getNakamaDeadlyPt(no) + add_pt2 + add_pt);

        // The skill6 button is refreshed here because its display depends on these points.
        statu_obj.transform.FindChild("skill6").GetComponent<SkillButton>().setParam();
    }
    public void addNakamaDeadlyPt(int no,int cnt)
    {
        // Adds cnt without the rank or item bonus, then applies the same limits through
        // setNakamaDeadlyPt.
        setNakamaDeadlyPt(no, getNakamaDeadlyPt(no) + cnt);

        statu_obj.transform.FindChild("skill6").GetComponent<SkillButton>().setParam();
    }
    public void setEnemyHp( BigInteger b_int)
    {
        // HP is saved as a decimal string so that values larger than the built-in integer types
        // still fit.
        save_data.hp = b_int.ToString();
    }
    public void setEnemyMaxHp( BigInteger b_int)
    {
        save_data.hp_max = b_int.ToString();

    }

    public void setBgmVol(float f)
    {
        // Values under 0.01 become exactly 0. The same value is saved and applied to the source at
        // once; setSeVol and setVoiceVol below do the same.
        if(f < 0.01f)
        {
            f = 0;
        }
        save_data.bgm_vol = f;
        bgm.volume = f;
    }
    public float getBgmVol()
    {
        return save_data.bgm_vol;
    }
    public void setSeVol(float f)
    {
        if (f < 0.01f)
        {
            f = 0;
        }
        save_data.se_vol = f;
        se.volume = f;
    }
    public float getSeVol()
    {
        return save_data.se_vol;
    }
    public void setVoiceVol(float f)
    {
        if (f < 0.01f)
        {
            f = 0;
        }
        save_data.voice_vol = f;
        voice.volume = f;
    }
    public float getVoiceVol()
    {
        return save_data.voice_vol;
    }
    public int getNinzuCnt()
    {
        return save_data.ninzu_cnt;
    }
    public void setNinzuCnt(int cnt)
    {
        save_data.ninzu_cnt = cnt;
    }
    public int getBgmKbn()
    {
        return save_data.bgm_kbn;
    }

    public void setBgmKbn(int kbn)
    {
        save_data.bgm_kbn = kbn;
    }

    public void nextTuti()
    {
        save_data.tuti_kbn = Util.getNextNum(save_data.tuti_kbn, 2);
    }
    public int getTuti()
    {
        return save_data.tuti_kbn;
    }
    public int getHyouka()
    {
        return save_data.hyouka_kbn;
    }
    public void setHyouka(int kbn)
    {
        save_data.hyouka_kbn = kbn;
    }
    public int getGengoKbn()
    {
        return save_data.gengo_kbn;
    }
    public void setGengoKbn(int kbn)
    {
        save_data.gengo_kbn = kbn;
    }
    public int getKetaKbn()
    {
        return save_data.keta_kbn;
    }
    public void setKetaKbn(int kbn)
    {
        save_data.keta_kbn = kbn;
    }
    public int getEffectKbn()
    {
        return save_data.effect_kbn;
    }
    public void setEffectKbn(int kbn)
    {
        save_data.effect_kbn = kbn;
    }
    public int getCoinEffectKbn()
    {
        return save_data.coin_effect_kbn;
    }
    public void setCoinEffectKbn(int kbn)
    {
        save_data.coin_effect_kbn = kbn;
    }
    public int getCoinKbn()
    {
        return save_data.coin_kbn;
    }
    public void setCoinKbn(int kbn)
    {
        save_data.coin_kbn = kbn;
    }
    public int getDamageKbn()
    {
        return save_data.damage_kbn;
    }
    public void setDamageKbn(int kbn)
    {
        save_data.damage_kbn = kbn;
    }
    public int getTakaraCnt()
    {
        return save_data.takara_cnt;
    }
    public void setTakaraCnt(int cnt)
    {
        save_data.takara_cnt = cnt;
    }
    /// <summary>
    /// These two read the takara_daia fields on this class, not save_data and not the
    /// item_takara_daia bonuses calculated in setItemKouka.
    /// </summary>
    public int getTakaraDaiaCnt()
    {
        return takara_daia_cnt;
    }
    public int getTakaraDaiaPasent()
    {
        return takara_daia_pasent;
    }

}
