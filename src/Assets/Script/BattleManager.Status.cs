/*
 * Backs the battle screen's status side: getters and setters over save_data and the cached battle
 * stats, the statistics panel text, and the open/close animations for the trophy, companion,
 * princess and shop panels. It also computes ring costs, launches cut-in and special-attack
 * effects, and sets the red alert badges on menu buttons. The panels share two flags, tap_ok_flg
 * and attack_ok_flg. Each show method clears the tap flag (and usually the attack flag) before
 * tweening, and the iTween completion callbacks set them back, so a tap during an animation is
 * ignored. Large saved counters such as coin_total are stored as strings and parsed to BigInteger
 * on each read.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using BigInteger = System.Numerics.BigInteger;
using UnityEngine.UI;

//バトル画面を管理するスクリプト
//シーンにセットする
public partial class BattleManager : MonoBehaviour
{
    //データの表示
    public void setDataParam()
    {
        // Skips the whole refresh until the DataObj component reports it has been initialized, so
        // nothing is written before the panel is ready.
        if (data_obj.GetComponent<DataObj>().init_flg == false)
        {
            return;
        }
        // Each row sits under "bg" as a child named by its index "0" to "16", holding a "str"
        // label and a "cnt" value. Renaming or removing one of these children makes FindChild
        // return null and the chained call throws a NullReferenceException.
        data_obj.transform.FindChild("bg").FindChild("0").FindChild("str").GetComponent<Text>().text = "タップ攻撃回数:";
        data_obj.transform.FindChild("bg").FindChild("0").FindChild("cnt").GetComponent<Text>().text = getNumber(save_data.tap_cnt);
        data_obj.transform.FindChild("bg").FindChild("1").FindChild("str").GetComponent<Text>().text = "合計コイン:";
        // coin_total is saved as text and parsed here; BigInteger.Parse throws a FormatException
        // if the saved string is not a valid integer. The same holds for the other parsed fields
        // below.
        data_obj.transform.FindChild("bg").FindChild("1").FindChild("cnt").GetComponent<Text>().text = getNumber(BigInteger.Parse(save_data.coin_total));
        data_obj.transform.FindChild("bg").FindChild("2").FindChild("str").GetComponent<Text>().text = "最大コイン:";
        data_obj.transform.FindChild("bg").FindChild("2").FindChild("cnt").GetComponent<Text>().text = getNumber(BigInteger.Parse(save_data.coin_max));
        data_obj.transform.FindChild("bg").FindChild("3").FindChild("str").GetComponent<Text>().text = "倒したモンスター:";
        data_obj.transform.FindChild("bg").FindChild("3").FindChild("cnt").GetComponent<Text>().text = getNumber(save_data.del_enemy_cnt);
        data_obj.transform.FindChild("bg").FindChild("4").FindChild("str").GetComponent<Text>().text = "タップバースト数:";
        data_obj.transform.FindChild("bg").FindChild("4").FindChild("cnt").GetComponent<Text>().text = getNumber(save_data.critical_cnt);
        data_obj.transform.FindChild("bg").FindChild("5").FindChild("str").GetComponent<Text>().text = "宝箱GET数:";
        data_obj.transform.FindChild("bg").FindChild("5").FindChild("cnt").GetComponent<Text>().text = getNumber(save_data.takara_cnt);
        data_obj.transform.FindChild("bg").FindChild("6").FindChild("str").GetComponent<Text>().text = "姫最大レベル:";
        data_obj.transform.FindChild("bg").FindChild("6").FindChild("cnt").GetComponent<Text>().text = getNumber(save_data.max_hime_lv);
        data_obj.transform.FindChild("bg").FindChild("7").FindChild("str").GetComponent<Text>().text = "転生回数:";
        data_obj.transform.FindChild("bg").FindChild("7").FindChild("cnt").GetComponent<Text>().text = getNumber(save_data.tensei_cnt);
        data_obj.transform.FindChild("bg").FindChild("8").FindChild("str").GetComponent<Text>().text = "合計プリンセスストーン数:";
        data_obj.transform.FindChild("bg").FindChild("8").FindChild("cnt").GetComponent<Text>().text = getNumber(save_data.total_daia_cnt);
        data_obj.transform.FindChild("bg").FindChild("9").FindChild("str").GetComponent<Text>().text = "合計転生リング数:";
        data_obj.transform.FindChild("bg").FindChild("9").FindChild("cnt").GetComponent<Text>().text = getNumber(save_data.total_kakera_cnt);
        data_obj.transform.FindChild("bg").FindChild("10").FindChild("str").GetComponent<Text>().text = "合計ダメージ:";
        data_obj.transform.FindChild("bg").FindChild("10").FindChild("cnt").GetComponent<Text>().text = getNumber(BigInteger.Parse(save_data.total_damage));
        data_obj.transform.FindChild("bg").FindChild("11").FindChild("str").GetComponent<Text>().text = "最大ダメージ:";
        data_obj.transform.FindChild("bg").FindChild("11").FindChild("cnt").GetComponent<Text>().text = getNumber(BigInteger.Parse(save_data.max_damage));
        data_obj.transform.FindChild("bg").FindChild("12").FindChild("str").GetComponent<Text>().text = "最大ダメージ(秒):";
        data_obj.transform.FindChild("bg").FindChild("12").FindChild("cnt").GetComponent<Text>().text = getNumber(BigInteger.Parse(save_data.max_dps));
        data_obj.transform.FindChild("bg").FindChild("13").FindChild("str").GetComponent<Text>().text = "アイテム召喚回数:";
        data_obj.transform.FindChild("bg").FindChild("13").FindChild("cnt").GetComponent<Text>().text = getNumber(save_data.item_get_cnt);
        data_obj.transform.FindChild("bg").FindChild("14").FindChild("str").GetComponent<Text>().text = "姫の必殺使用回数:";
        data_obj.transform.FindChild("bg").FindChild("14").FindChild("cnt").GetComponent<Text>().text = getNumber(save_data.skill_cnt);
        data_obj.transform.FindChild("bg").FindChild("15").FindChild("str").GetComponent<Text>().text = "仲間の必殺技使用回数:";
        // The companion special count is not stored as one value; getDeadlyCnt sums it from the
        // per-slot deadly_cnt array.
        data_obj.transform.FindChild("bg").FindChild("15").FindChild("cnt").GetComponent<Text>().text = getNumber(getDeadlyCnt());
        data_obj.transform.FindChild("bg").FindChild("16").FindChild("str").GetComponent<Text>().text = "プレイ時間:";
        // Play time goes through Util.getTime instead of getNumber, so it is shown in that time
        // format rather than as a plain count.
        data_obj.transform.FindChild("bg").FindChild("16").FindChild("cnt").GetComponent<Text>().text = Util.getTime(save_data.play_time);
    }

    //姫レベル取得
    public int getHimeLv(int no)
    {
        // No range check is made; an index outside hime_lv throws IndexOutOfRangeException. The
        // same applies to the other indexed getters and setters below.
        return save_data.hime_lv[no];
    }

    //ダメージ取得(姫)
    public BigInteger getHimeDamage()
    {
        return hime_damage;
    }

    //クリティカルダメージ取得（姫)
    public BigInteger getHimeCltDamage()
    {
        return hime_clt_damage;
    }

    //クリティカル発生確率(姫)
    public int getHimeClt()
    {
        return hime_clt_kakuritu;
    }

    //コイン増加値(姫)
    public BigInteger getHimeDamageCoin()
    {
        return hime_damage_coin;
    }

    //コイン増加率(姫)
    public BigInteger getHimeAddCoin(int no)
    {
        return hime_add_coin[no];
    }

    //仲間レベル取得
    public int getNakamaLv(int no)
    {
        return save_data.nakama_lv[no];
    }

    //ランク取得
    public int getNakamaRank(int no)
    {
        return save_data.nakama_rank[no];
    }

    //ランクセット
    public void setNakamaRank(int no, int cnt)
    {
        save_data.nakama_rank[no] = cnt;
    }

    //仲間ダメージ取得
    public BigInteger getNakamaDamage(int no)
    {
        return nakama_damage[no];
    }

    //仲間ダメージ取得（1レベルのみ)
    public BigInteger getNakamaDamageOne(int no)
    {
        return nakama_damage_one[no];
    }

    //仲間コイン増加値取得
    public BigInteger getNakamaCoin(int no)
    {
        return nakama_damage_coin[no];
    }

    //仲間クリティカルダメージ取得
    public BigInteger getNakamaCltDamage(int no)
    {
        return nakama_clt_damage[no];
    }

    //仲間クリティカル確率
    public int getNakamaCltKakuritu(int no)
    {
        return nakama_clt_kakuritu[no];
    }

    //仲間コイン増加値(%)取得
    public BigInteger getNakamaAddCoin(int no)
    {
        return nakama_add_coin[no];
    }

    //仲間の攻撃間隔取得
    public float getNakamaWait(int no)
    {
        // This getter also writes: any stored interval below 0.2 is raised to 0.2 in nakama_speed
        // itself. For example, 0.15 is returned as 0.2 and stays 0.2 afterwards.
        if (nakama_speed[no] < 0.2f)
        {
            nakama_speed[no] = 0.2f;
        }
        return nakama_speed[no];
    }

    //転生回数取得
    public int getTenseiCnt()
    {
        return save_data.tensei_cnt;
      
    }

    //タップ回数取得
    public int getTapAttackCnt()
    {
        return save_data.tap_cnt;
    }

    //討伐数回数取得
    public int getDelEnemyCnt()
    {
        return save_data.del_enemy_cnt;
    }

    //アイテムレベル取得
    public int getItemLv(int no)
    {
        return save_data.item_lv[no];
    }

    //スキル回数取得
    public int getSkillCnt()
    {
        return save_data.skill_cnt;
    }

    //スキル回数加算
    public void addSkillCnt()
    {
        save_data.skill_cnt += 1;
    }

    //必殺演出回数取得
    public int getDeadlyCnt()
    {
        int result = 0;
        // Only the first 14 entries of deadly_cnt are summed. A kbn of 14 or more passed to
        // addDeadlyAcnt never appears in this total.
        for (int i = 0; i < 14; i++)
        {
            result += save_data.deadly_cnt[i];
        }
        return result;
    }

    //必殺演出回数加算
    public void addDeadlyAcnt(int kbn)
    {
        // kbn indexes deadly_cnt directly; it must be within the array.
        save_data.deadly_cnt[kbn] += 1;
    }

    //仲間のLvupcnt
    public int getNakamaLvUpCnt()
    {
        int result = 0;
        // Like getDeadlyCnt, this totals only slots 0 to 13 of nakama_lv_up_cnt.
        for (int i = 0; i < 14; i++)
        {
            result += save_data.nakama_lv_up_cnt[i];
        }
        return result;
    }

    //仲間のLvupcnt加算
    public void addNakamaLvUpCnt(int no,int cnt)
    {
        // Adds cnt rather than one, so a single call can record several level-ups for slot no.
        save_data.nakama_lv_up_cnt[no] += cnt;
    }

    //最大ダメージ
    public BigInteger getMaxTapDamage()
    {
        // The record is parsed from its saved string on every call, so callers that use it
        // repeatedly pay for a parse each time.
        return BigInteger.Parse(save_data.max_damage);
    }

    //最大秒間ダメージ
    public BigInteger getMaxDps()
    {
        return BigInteger.Parse(save_data.max_dps);
    }

    //仲間数
    public int getNakamaCnt()
    {
        int cnt = 0;
        // A companion counts as owned when its level is above zero; slots 0 to 29 are checked, so
        // nakama_lv needs at least 30 entries.
        for (int i = 0; i < 30; i++)
        {
            if (save_data.nakama_lv[i] > 0)
            {
                cnt += 1;
            }
        }
        return cnt;
    }

    //プリンセスストーン数
    public int getTotalDaia()
    {
        return save_data.total_daia_cnt;
    }

    //転生リング数
    public int getTotalKakera()
    {
        return save_data.total_kakera_cnt;
    }

    //クリティカル回数
    public int getCriticalCnt()
    {
        return save_data.critical_cnt;
    }

    //プレイ時間
    public int getPlayTime()
    {
        return save_data.play_time;
    }

    //獲得のスキル情報
    public int getNakamaSkill(int kbn, int cnt)
    {
        // nakama_skill is a two-dimensional array indexed by kbn first and cnt second.
        return save_data.nakama_skill[kbn, cnt];
    }

    //スキル情報の設定
    public void setNakamaSkill(int kbn, int cnt, int number)
    {
        save_data.nakama_skill[kbn, cnt] = number;
    }

    //トロフィー情報を取得
    public int getTrophyLv(int no)
    {
        return save_data.trophy_lv[no];
    }

    //トロフィー情報をセット
    public void setTrophyLv(int no, int cnt)
    {
        save_data.trophy_lv[no] = cnt;
    }

    //トロフィー表示
    public void showTrophy()
    {
        // Does nothing while another panel animation holds input. The tap flag is cleared at once,
        // so a second tap before showTrophyEnd runs is ignored.
        if (tap_ok_flg == true)
        {
            setTapFlg(false);
            setAttackFlg(false);
            // Every trophy entry refreshes its own display before the panel becomes visible.
            for (int i = 0; i < trophy_menu.Length; i++)
            {
                trophy_menu[i].GetComponent<Trophy>().setParam();
            }
            trophy_obj.SetActive(true);
            trophy_obj.transform.FindChild("bg").GetComponent<CanvasGroup>().alpha = 1f;
            // iTween calls showTrophyStart by name each frame with a value from 0 to 1 over 0.2s.
            // That value drives the bg alpha, so renaming that method breaks the fade without a
            // compile error.
            iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1f, "time", 0.2f, "onupdate", "showTrophyStart"));
            // Slides bg to y 60 with an overshoot ease over 0.3s. oncompletetarget points the
            // callback at this manager, because the tween itself runs on the bg object.
            iTween.MoveTo(trophy_obj.transform.FindChild("bg").gameObject, iTween.Hash("time", 0.3f, "y", 60, "easeType", iTween.EaseType.easeOutBack, "oncomplete", "showTrophyEnd", "oncompletetarget", gameObject));
            playSe(0);
        }
    }

    //トロフィー表示開始
    public void showTrophyStart(float f)
    {
        trophy_obj.transform.FindChild("bg").GetComponent<CanvasGroup>().alpha = f;
    }

    //トロフィー表示終了
    public void showTrophyEnd()
    {
        // Only tapping is re-enabled; attacks stay off while the trophy panel is open and come
        // back in hideTrophyEnd.
        setTapFlg(true);
    }

    //トロフィー非表示
    public void hideTrophy()
    {
        if (tap_ok_flg == true)
        {
            setTapFlg(false);
            // The fade-out starts 0.1s after the slide begins and reuses showTrophyStart to take
            // alpha from 1 to 0.
            iTween.ValueTo(gameObject, iTween.Hash("delay", 0.1f, "from", 1d, "to", 0f, "time", 0.2f, "onupdate", "showTrophyStart"));
            // Moves bg to y 890 with easeInBack; the panel is deactivated only when hideTrophyEnd
            // runs at the end of this tween.
            iTween.MoveTo(trophy_obj.transform.FindChild("bg").gameObject, iTween.Hash("time", 0.3f, "y", 890, "easeType", iTween.EaseType.easeInBack, "oncomplete", "hideTrophyEnd", "oncompletetarget", gameObject));
            playSe(0);
        }
    }

    //トロフィー非表示終了
    public void hideTrophyEnd()
    {
        setTapFlg(true);
        setAttackFlg(true);
        // The object is deactivated after the flags are restored, and only once the slide-out has
        // finished.
        trophy_obj.SetActive(false);
    }

    //仲間詳細表示
    public void showNakamaStatus(int no)
    {
        if (tap_ok_flg == false)
        {
            return;
        }
        setTapFlg(false);
        setAttackFlg(false);
        info_bg.SetActive(true);
        nakama_status_obj.SetActive(true);
        // The panel is filled with companion no's data before its fade-in starts.
        nakama_status_obj.GetComponent<NakamaInfo>().setParam(no);
        getInstance().playSe(0);
        iTween.ValueTo(gameObject, iTween.Hash("from", 0d, "to", 1f, "time", 0.2f, "onupdate", "showNakamaStatusStart"));
        iTween.MoveTo(nakama_status_obj, iTween.Hash("time", 0.3f, "y", 50, "easeType", iTween.EaseType.easeOutBack, "oncomplete", "showNakamaStatusEnd", "oncompletetarget", gameObject));
        // Opening a companion panel while the tutorial is at step 10 advances it to step 11 and
        // starts the startTyutori2 coroutine with 0.1f. This happens only once, because the step
        // changes here.
        if (save_data.tyutori_no == 10)
        {
            save_data.tyutori_no = 11;
            StartCoroutine(startTyutori2(0.1f));
        }
    }

    //仲間詳細表示開始
    public void showNakamaStatusStart(float f)
    {
        nakama_status_obj.transform.GetComponent<CanvasGroup>().alpha = f;
    }

    //仲間詳細完了
    public void showNakamaStatusEnd()
    {
        setTapFlg(true);
    }

    //仲間詳細非表示
    public void hideNakamaStatus()
    {
        if (tap_ok_flg == false)
        {
            return;
        }
        // When the companion panel is not active, the call is passed to hideHimeStatus instead, so
        // one close action serves both detail panels.
        if (nakama_status_obj.activeSelf == false)
        {
            hideHimeStatus();
            return;
        }
        setTapFlg(false);
        getInstance().playSe(0);
        // Same fade-out pattern as hideTrophy: after a 0.1s delay the alpha goes from 1 to 0
        // through showNakamaStatusStart.
        iTween.ValueTo(gameObject, iTween.Hash("delay", 0.1f, "from", 1d, "to", 0f, "time", 0.2f, "onupdate", "showNakamaStatusStart"));
        iTween.MoveTo(nakama_status_obj, iTween.Hash("time", 0.3f, "y", 1000, "easeType", iTween.EaseType.easeInBack, "oncomplete", "endHideNakamaStatus", "oncompletetarget", gameObject));
    }

    //仲間詳細非表示完了
    public void endHideNakamaStatus()
    {
        setTapFlg(true);
        setAttackFlg(true);
        // info_bg is shared with the princess panel; both end handlers turn it off.
        info_bg.SetActive(false);
        nakama_status_obj.SetActive(false);
    }

    //姫詳細表示
    public void showHimeStatus()
    {
        if (tap_ok_flg == false)
        {
            return;
        }
        setTapFlg(false);
        setAttackFlg(false);
        info_bg.SetActive(true);
        hime_status_obj.SetActive(true);
        hime_status_obj.GetComponent<HimeInfo>().setParam();
        getInstance().playSe(0);
        // Alpha is zeroed before the tween starts, so the panel does not flash at full opacity
        // during the first frame.
        hime_status_obj.transform.GetComponent<CanvasGroup>().alpha = 0f;
        iTween.ValueTo(gameObject, iTween.Hash("from", 0d, "to", 1f, "time", 0.2f, "onupdate", "showHimeStatusStart"));
        iTween.MoveTo(hime_status_obj, iTween.Hash("time", 0.3f, "y", 50, "easeType", iTween.EaseType.easeOutBack, "oncomplete", "showHimeStatusEnd", "oncompletetarget", gameObject));
    }

    //姫詳細表示開始
    public void showHimeStatusStart(float f)
    {
        hime_status_obj.transform.GetComponent<CanvasGroup>().alpha = f;
    }

    //姫詳細表示完了
    public void showHimeStatusEnd()
    {
        setTapFlg(true);
    }

    //姫詳細非表示
    public void hideHimeStatus()
    {
        if (tap_ok_flg == false)
        {
            return;
        }
        playSe(0);
        setTapFlg(false);
        iTween.ValueTo(gameObject, iTween.Hash("delay", 0.1f, "from", 1d, "to", 0f, "time", 0.2f, "onupdate", "showHimeStatusStart"));
        iTween.MoveTo(hime_status_obj, iTween.Hash("time", 0.3f, "y", 1000, "easeType", iTween.EaseType.easeInBack, "oncomplete", "endHideHimeStatus", "oncompletetarget", gameObject));
    }

    //姫詳細非表示完了
    public void endHideHimeStatus()
    {
        setTapFlg(true);
        setAttackFlg(true);
        info_bg.SetActive(false);
        hime_status_obj.SetActive(false);
    }

    //SHOP情報表示
    public void showShopInfo(int no)
    {
        if (tap_ok_flg == false)
        {
            return;
        }
        setTapFlg(false);
        // Assigns the field directly, which has the same effect as setAttackFlg(false).
        attack_ok_flg = false;
        shop_info.SetActive(true);
        // ShopInfo is filled for entry no before the animation; hideShopInfoEnd later reads its no
        // and hatudou fields.
        shop_info.GetComponent<ShopInfo>().setParam(no);
        iTween.ValueTo(gameObject, iTween.Hash("from", 0d, "to", 1f, "time", 0.2f, "onupdate", "showShopInfoStart"));
        // The tween moves the nested Canvas/info_bg object, not shop_info itself, so the root
        // stays in place while the card slides in.
        iTween.MoveTo(shop_info.transform.FindChild("Canvas").FindChild("info_bg").gameObject, iTween.Hash("time", 0.3f, "y", 50, "easeType", iTween.EaseType.easeOutBack, "oncomplete", "showShopInfoEnd", "oncompletetarget", gameObject));
    }

    //SHOP情報表示開始
    public void showShopInfoStart(float f)
    {
        shop_info.transform.FindChild("Canvas").FindChild("info_bg").GetComponent<CanvasGroup>().alpha = f;
    }

    //SHOP情報表示終了
    public void showShopInfoEnd()
    {
        setTapFlg(true);
    }

    //SHOP情報非表示
    public void hideShopInfo()
    {
        if (tap_ok_flg == false)
        {
            return;
        }
        setTapFlg(false);
        iTween.ValueTo(gameObject, iTween.Hash("delay", 0.1f, "from", 1d, "to", 0f, "time", 0.2f, "onupdate", "showShopInfoStart"));
        iTween.MoveTo(shop_info.transform.FindChild("Canvas").FindChild("info_bg").gameObject, iTween.Hash("time", 0.3f, "y", 1000, "easeType", iTween.EaseType.easeInBack, "oncomplete", "hideShopInfoEnd", "oncompletetarget", gameObject));

    }

    //SHOP情報非表示終了
    public void hideShopInfoEnd()
    {
        // When ShopInfo reports no 1 and hatudou 1, shop_info is left active with taps and attacks
        // still disabled, and its bg image is made fully transparent. In every other case input is
        // restored and the shop object is deactivated.
        if (shop_info.GetComponent<ShopInfo>().no == 1 && shop_info.GetComponent<ShopInfo>().hatudou == 1)
        {
            setTapFlg(false);
            setAttackFlg(false);
            shop_info.transform.FindChild("Canvas").FindChild("bg").GetComponent<Image>().color = new Color(0, 0, 0, 0);
        }
        else
        {
            setTapFlg(true);
            setAttackFlg(true);
            shop_info.SetActive(false);
        }
    }

    //仲間の攻撃間隔（スキル演出用）
    public float getNakamaAttackTime(int no)
    {
        // Returns 10 for every no; the argument is not read.
        return 10f;
    }

    //SE起動判定設定
    public void setSeFlg(bool flg)
    {
        se_flg = flg;
    }

    //タップ判定ステータス設定
    public void setTapFlg(bool flg)
    {
        // tap_ok_flg is the gate every show and hide method checks first; leaving it false blocks
        // all of those panels.
        tap_ok_flg = flg;
    }

    //攻撃判定ステータス設定
    public void setAttackFlg(bool flg)
    {
        attack_ok_flg = flg;
    }

    //タップ判定ステータス取得
    public bool getTapFlg()
    {
        return tap_ok_flg;
    }

    //攻撃判定ステータス取得
    public bool getAttackFlg()
    {
        return attack_ok_flg;
    }


    //自分のID取得
    public string getMyId()
    {
        return save_data.user_id;
    }

    //必要なかけらカウント
    public int getHituyouKakeraCnt()
    {
        // The cost for the next ring uses the total of all item levels, minus one when
        // syosinsya_kakin is non-zero.
        int item = 0;
        for (int i = 0; i < save_data.item_lv.Length; i++)
        {
            item += save_data.item_lv[i];
        }
        if (save_data.syosinsya_kakin != 0)
        {
            item--;
        }
        // The cost is 30 + (items − 2 × rebirths) × 20. For example, an item total of 5 with 1
        // rebirth gives 30 + 3 × 20 = 90. Only the upper end is capped at 999.
        int cnt = 30 + (item - save_data.tensei_cnt * 2) * 20;
        if (cnt > 999)
        {
            cnt = 999;
        }
        if (save_data.hime_skill[6] == 1)
        {
            // Princess skill slot 6 applies a 20% reduction, truncated to an int: 90 becomes 72,
            // and the 999 cap becomes 799.
            cnt = (int)(cnt * 0.8f);
        }
        return cnt;
    }

    //手に入る転生リング数
    public int getHituyouKakeraCnt2()
    {
        // Simulates buying rings one at a time from save_data.kakera without changing it. After
        // each purchase the item total goes up by one, so the next cost rises by 20 (or 16 with
        // the skill discount).
        int item = 0;
        for (int i = 0; i < save_data.item_lv.Length; i++)
        {
            item += save_data.item_lv[i];
        }
        if (save_data.syosinsya_kakin != 0)
        {
            item--;
        }
        int result = 0;
        int my_kakera = save_data.kakera;
        while (true)
        {
            //必要なかけらｽﾄｰﾝ数
            int cnt = 30 + (item - save_data.tensei_cnt * 2) * 20;
            if (cnt > 999)
            {
                cnt = 999;
            }
            if (save_data.hime_skill[6] == 1)
            {
                cnt = (int)(cnt * 0.8f);
            }
            // Example: with 200 kakera and a first cost of 90, the first purchase leaves 110, the
            // next costs 110 and leaves 0, and the third at 130 cannot be paid, so the result is
            // 2.
            if (my_kakera >= cnt)
            {
                result += 1;
                item += 1;
                my_kakera -= cnt;
            }
            else
            {
                break;
            }
        }
        return result;
    }

    //使用するかけら数
    public int getHituyouKakeraCnt3()
    {
        // Runs the same purchase simulation as getHituyouKakeraCnt2 but returns the total kakera
        // spent instead of the number of rings.
        int item = 0;
        for (int i = 0; i < save_data.item_lv.Length; i++)
        {
            item += save_data.item_lv[i];
        }
        if (save_data.syosinsya_kakin != 0)
        {
            item--;
        }
        int result = 0;
        int my_kakera = save_data.kakera;
        int use_kakera = 0;
        while (true)
        {
            //必要なかけらｽﾄｰﾝ数
            int cnt = 30 + (item - save_data.tensei_cnt * 2) * 20;
            if (cnt > 999)
            {
                cnt = 999;
            }
            if (save_data.hime_skill[6] == 1)
            {
                cnt = (int)(cnt * 0.8f);
            }
            if (my_kakera >= cnt)
            {
                result += 1;
                item += 1;
                my_kakera -= cnt;
                // In the 200-kakera example the total spent is 90 + 110 = 200, which matches the
                // two rings counted by getHituyouKakeraCnt2.
                use_kakera += cnt;
            }
            else
            {
                break;
            }
        }
        return use_kakera;
    }

    //敵コイン倍率取得
    public int getEnemyCoin()
    {
        return enemy_coin_bai;
    }

    //コイン増加
    public void coinAddAnm()
    {
        coin_image.GetComponent<CoinImage>().coinAddAnm();
    }

    //必殺演出終了
    public void endDeadly(BigInteger d_damage,bool orver_kill)
    {
        // The flag is cleared first, whichever damage branch runs.
        enemy_taosenai_flg = false;
        if (orver_kill == true)
        {
            //オーバーキルの場合
            showDamage3(d_damage, Util.byBigInteger(d_damage, 2f), new Vector2(-180, 100));
            //オーバーキル演出
            Instantiate(orver_kill_obj);
        }
        else
        {
            showDamage3(d_damage, d_damage, new Vector2(-180, 100));
        }
    }

    //カットインアニメーション開始
    public void startCutIn(int cnt,int no ,int mode)
    {
        // Each cut-in is a new instance of cut_in_def placed under cut_in_layer. Passing false
        // keeps its local layout instead of its world position.
        GameObject obj =  Instantiate(cut_in_def);
        obj.transform.SetParent(cut_in_layer.transform, false);
        //開始確認(0から、キャラクターの番号、0から、1人(必須)、SE鳴らす。)
        obj.GetComponent<CutInAnm>().startAnm(cnt, no - 1, cnt, 1, true);
    }

    //必殺用カットインアニメ
    public void startNakamaCutIn(int no,int no2,int no3,int no4)
    {
        // Counts the participants: no is always counted, and each of no2, no3 and no4 is counted
        // when it is zero or more.
        int cnt = 1;
        if (no2 >= 0)
        {
            cnt += 1;
        }
        if (no3 >= 0)
        {
            cnt += 1;
        }
        if (no4 >= 0)
        {
            cnt += 1;
        }

        // The loop takes only the first cnt entries of temp, so valid ids must come before any
        // negative ones. For example, (3, -1, 5, -1) gives cnt 2 and launches ids 3 and -1.
        int[] temp = { no, no2, no3, no4 };
        for (int i = 0; i < cnt; i++)
        {
            // Cut-in i waits i seconds before it appears, so the four possible cut-ins are
            // staggered by one second each.
            StartCoroutine(startCutInHanyou(temp[i], i, cnt));
        }
    }

    //必殺用カットインアニメ(汎用)
    IEnumerator startCutInHanyou(int no,int cnt,int max)
    {
        yield return new WaitForSeconds(1 * cnt);
        GameObject cutin = Instantiate(cut_in_def);
        cutin.transform.SetParent(cut_in_layer.transform, false);
        //開始確認(0から、キャラクターの番号、0から、1人(必須)、SE鳴らす。)
        if (cnt == max - 1)
        {
            // Only the last cut-in in the sequence (cnt equal to max − 1) passes true as the final
            // argument; the earlier ones pass false.
            cutin.GetComponent<CutInAnm>().startAnm(cnt, no, cnt, max, true);
        }
        else
        {
            cutin.GetComponent<CutInAnm>().startAnm(cnt, no, cnt, max, false);
        }
    }

    //必殺用カットインアニメ
    IEnumerator startCutIn2()
    {
        // Fixed second slot of a four-person sequence, shown after 1s; startCutIn3 and startCutIn4
        // fill slots 2 and 3 after 2s and 3s.
        yield return new WaitForSeconds(1);
        GameObject cutin = Instantiate(cut_in_def);
        cutin.transform.SetParent(cut_in_layer.transform, false);
        //開始確認(0から、キャラクターの番号、0から、1人(必須)、SE鳴らす。)
        cutin.GetComponent<CutInAnm>().startAnm(1, 1, 1, 4, false);
    }

    /// <summary>
    /// Unlike the other cut-in starters, this one parents with worldPositionStays true, so the
    /// instance keeps its world position rather than the layer's local layout.
    /// </summary>
    IEnumerator startCutIn3()
    {
        yield return new WaitForSeconds(2);
        GameObject cutin = Instantiate(cut_in_def);
        cutin.transform.SetParent(cut_in_layer.transform, true);
        //開始確認(0から、キャラクターの番号、0から、1人(必須))
        cutin.GetComponent<CutInAnm>().startAnm(2, 2, 2, 4, false);
    }

    IEnumerator startCutIn4()
    {
        yield return new WaitForSeconds(3);
        GameObject cutin = Instantiate(cut_in_def);
        cutin.transform.SetParent(cut_in_layer.transform, false);
        //開始確認(0から、キャラクターの番号、0から、1人(必須))
        cutin.GetComponent<CutInAnm>().startAnm(3, 3, 3, 4, true);
    }


    /// <summary>
    /// Chooses the special-attack staging mode from the story number taken modulo 12.
    /// </summary>
    public void startDeadly()
    {
        int stage_no = Util.getStoryNo(save_data.stage_no);
        int mode = 0;
        // Mapping: 1→0, 2–3→1, 4–5→2, 6–7→3, 8→4, 9→5, 10→6, 11 or 0→7. For example, story number
        // 14 gives 14 % 12 = 2, so mode 1. A negative remainder matches no branch and keeps mode
        // 0.
        stage_no = stage_no % 12;
        if (stage_no == 1)
        {
            mode = 0;
        }
        else if (stage_no == 2 || stage_no == 3)
        {
            mode = 1;
        }
        else if (stage_no == 4 || stage_no == 5)
        {
            mode = 2;
        }
        else if (stage_no == 6 || stage_no == 7)
        {
            mode = 3;
        }
        else if (stage_no == 8)
        {
            mode = 4;
        }
        else if (stage_no == 9)
        {
            mode = 5;
        }
        else if (stage_no == 10)
        {
            mode = 6;
        }
        else if (stage_no == 11 || stage_no == 0)
        {
            mode = 7;
        }
        GameObject obj = Instantiate(deadly_obj);
        // Passes deadly_kbn slots 0 to 3, with a literal 0 between the first and second, plus the
        // current enemy's SP. setDeadlyKbn must fill those slots before this runs.
        obj.GetComponent<Deadly>().startDeadly(mode, deadly_kbn[0], 0, deadly_kbn[1], deadly_kbn[2], deadly_kbn[3], enemy.GetComponent<Enemy>().getEnemySp());
    }

    //必殺演出用演出場所指定
    public void setDeadlyKbn(int no, int cnt)
    {
        deadly_kbn[no] = cnt;
    }

    public int getDeadlyKbn(int no)
    {
        return deadly_kbn[no];
    }

    //姫をアップデートしてないか
    public bool checkHimeAlert()
    {
        bool flg = false;
        // The badge is turned off first, so it stays off unless a check below turns it back on.
        menu_button[0].transform.FindChild("Kyoutyou").gameObject.SetActive(false);
        int unlock_no = 0;
        //レベルが0の姫
        for (int i = 1; i < 8; i++)
        {
            if (save_data.hime_lv[i] == 0)
            {
                unlock_no = i;
                break;
            }
        }
        //開放済み
        if (save_data.hime_lv[0] >= Util.HIME_SKILL_UN_LOCK_LV[unlock_no])
        {
            //リリンは別枠
            if (unlock_no != 7)
            {
                // For slots other than 7, the badge depends on whether checkBuy accepts that
                // slot's cost from getHimeAddCoin.
                if (checkBuy(getHimeAddCoin(unlock_no)))
                {
                    flg = true;
                }
            }
            else
            {
                // Slot 7 ignores cost: it is flagged once unlocked, but only while tensei_cnt is
                // 0.
                flg = true;
                if (save_data.tensei_cnt > 0 && unlock_no == 7)
                {
                    flg = false;
                }
            }
        }
        if (flg)
        {
            menu_button[0].transform.FindChild("Kyoutyou").gameObject.SetActive(true);
        }
        return flg;
    }

    //仲間をアップデートしてないか
    public bool checkNakamaAlert()
    {
        bool flg = false;
        menu_button[1].transform.FindChild("Kyoutyou").gameObject.SetActive(false);
        // -1 means every companion slot from 0 to 13 already has a level, and then no badge is
        // shown.
        int unlock_no = -1;
        //レベルが0の仲間
        for (int i = 0; i < 14; i++)
        {
            if (save_data.nakama_lv[i] == 0)
            {
                unlock_no = i;
                break;
            }
        }
        //開放済み
        if (unlock_no == -1)
        {
            flg = false;
        }
        else if (checkBuy(getNakamaAddCoin(unlock_no)))
        {
            // The badge depends on whether checkBuy accepts the next locked companion's cost from
            // getNakamaAddCoin.
            flg = true;
        }
        if (flg)
        {
            menu_button[1].transform.FindChild("Kyoutyou").gameObject.SetActive(true);
        }
        return flg;
    }

    //かけらを作成できるか
    public bool checkItemAlert()
    {
        bool flg = false;
        menu_button[2].transform.FindChild("Kyoutyou").gameObject.SetActive(false);
        // Shows the item-menu badge when the kakera held covers the current single-ring cost from
        // getHituyouKakeraCnt.
        if (save_data.kakera >= getHituyouKakeraCnt())
        {
            flg = true;
        }
        if (flg)
        {
            menu_button[2].transform.FindChild("Kyoutyou").gameObject.SetActive(true);
        }
        return flg;
    }

    //トロフィーをアップデートしてないか
    public bool checkTrophyAlert()
    {
        bool flg = false;
        ui_up_obj.transform.FindChild("Canvas").FindChild("trophy").FindChild("Kyoutyou").gameObject.SetActive(false);
        // Checks the first 16 trophy_menu entries and skips null ones, so trophy_menu must have at
        // least 16 elements.
        for (int i = 0; i < 16; i++)
        {
            if (trophy_menu[i] != null)
            {
                float pasent = trophy_menu[i].GetComponent<Trophy>().getPasent();
                if (save_data.trophy_lv[i] >= 5)
                {
                    // A trophy at level 5 or higher is treated as complete, so its progress is
                    // ignored.
                    pasent = 0;
                }
                // The first trophy whose progress reaches 1 or more turns the badge on and ends
                // the scan, returning true.
                if (pasent >= 1)
                {
                    flg = true;
                    ui_up_obj.transform.FindChild("Canvas").FindChild("trophy").FindChild("Kyoutyou").gameObject.SetActive(true);
                    return flg;
                }
            }
        }
        return flg;
    }

    //設定タブに赤いアニメを表示して良いか
    public bool checkSettingAlert()
    {
        bool flg = false;
        ui_up_obj.transform.FindChild("Canvas").FindChild("setting").FindChild("Kyoutyou").gameObject.SetActive(false);
        setting_obj.transform.FindChild("info_bg").FindChild("obj").FindChild("bonus").FindChild("Kyoutyou").gameObject.SetActive(false);
        // Any bonus_kbn entry above zero lights both the settings tab badge and the bonus badge
        // inside the settings panel.
        for (int i = 0; i < save_data.bonus_kbn.Length; i++)
        {
            if (save_data.bonus_kbn[i] > 0)
            {
                ui_up_obj.transform.FindChild("Canvas").FindChild("setting").FindChild("Kyoutyou").gameObject.SetActive(true);
                setting_obj.transform.FindChild("info_bg").FindChild("obj").FindChild("bonus").FindChild("Kyoutyou").gameObject.SetActive(true);
                // flg is never set to true in this method, so it returns false on both paths; the
                // badges themselves are the only visible result.
                return flg;
            }
        }
        return flg;
    }

    //敵のHPを返す
    public BigInteger getEnemyMaxHp()
    {
        return enemy.GetComponent<Enemy>().getMaxHp();
    }

    //クールタイム中のスキル数
    public int getCoolSkillCnt()
    {
        int cnt = 0;
        for (int i = 0; i < 6; i++)
        {
            // Reads buttons named "skill0" to "skill5" under statu_obj; mode 3 is counted as
            // cooling down.
            int mode = statu_obj.transform.FindChild("skill" + i).GetComponent<SkillButton>().getMode();
            if (mode == 3)
            {
                cnt += 1;
            }
        }
        return cnt;
    }

    //全スキル回復
    public void skillAllKaihuku()
    {
        StartCoroutine(skillAllKaihukuStart());
    }

    IEnumerator skillAllKaihukuStart()
    {
        // The 0.2s wait comes before any button changes, so the effects start after a short pause.
        yield return new WaitForSeconds(0.2f);
        for (int j = 0; j < 6; j++)
        {
            int mode = statu_obj.transform.FindChild("skill" + j).GetComponent<SkillButton>().getMode();
            // Buttons in mode 0 are skipped. Each other button gets the "UI_Up" effect and a
            // sound, and its setSkill time is recorded as 4000 minutes before now.
            if (mode != 0)
            {
                showEffect(statu_obj.transform.FindChild("skill" + j).position, 4f, "UI_Up");
                playSe(3);
                // DateTime.Now is local time, so the recorded time follows the device clock.
                System.DateTime now = System.DateTime.Now;
                now = now.AddMinutes(-4000);
                setSkill(j, now);
                statu_obj.transform.FindChild("skill" + j).GetComponent<SkillButton>().setMode(1);
                // The 0.1s wait after each restored button staggers the effects one after another.
                yield return new WaitForSeconds(0.1f);
            }
        }
    }

    //姫スキル速度取得
    public int getHimeSkillSpeed()
    {
        return hime_skill_speed;
    }

    //全仲間の必殺クールタイム中
    public int getDeadlyCoolCnt()
    {
        int cnt = 0;
        for (int i = 0; i < 30; i++)
        {
            // Counts owned companions (level 1 or more) in slots 0 to 29 whose nakama_deadly_pt is
            // still below 30000.
            if (save_data.nakama_lv[i] >= 1 && save_data.nakama_deadly_pt[i] < 30000)
            {
                cnt += 1;
            }
        }
        return cnt;
    }

    //全仲間の必殺技クールタイム解除
    public void deadlyAllKaihuku()
    {
        // The work is done in the deadlyAllKaihukuStart coroutine, so this call returns at once.
        StartCoroutine(deadlyAllKaihukuStart());
    }
}
