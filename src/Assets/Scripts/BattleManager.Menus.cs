/*
 * Builds and refreshes the battle screen's menu panels, and applies the level-ups, costs and timed
 * skills those panels trigger. Panels are GameObjects cloned from template prefabs into fixed-size
 * arrays. Most setters create a slot once and afterwards only call setParam on it, while
 * setItemInfo and setStoryMenuAll destroy and rebuild their rows. Level costs are BigInteger
 * values grown by repeated multiplication through Util.byBigInteger and then reduced by
 * item_buy_nebiki percent. The tap_ok_flg field gates menu input: showMenu and hideMenu clear it
 * while an iTween slide runs, and the callbacks showMenuEnd and hideMenuEnd set it again. Several
 * methods also move save_data.tyutori_no forward at fixed steps and start the matching tutorial
 * coroutine.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using BigInteger = System.Numerics.BigInteger;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Purchasing;

public partial class BattleManager : MonoBehaviour
{

    #region item info

    /// <summary>
    /// Rebuilds every row of the item-effect panel from scratch. Old rows are destroyed first. Then
    /// one row per item_info_obj slot is cloned from item_info_def under info_bg, labelled from
    /// Util.ITEM_INFO_STR_JP by index, and filled with the matching item_* total.
    /// </summary>
    public void setItemInfo()
    {
        //消す
        for (int i = 0; i < item_info_obj.Length; i++)
        {
            if (item_info_obj[i] != null)
            {
                Destroy(item_info_obj[i]);
                // Destroy only takes effect at the end of the frame, so the slot is cleared at
                // once and no later code sees the dying object.
                item_info_obj[i] = null;
            }
        }

        string str = string.Empty;
        bool is_per = false;


        for (int i = 0; i < item_info_obj.Length; i++)
        {
            item_info_obj[i] = Instantiate(item_info_def);
            item_info_obj[i].transform.SetParent(item_info.transform.Find("Canvas").Find("info_bg").transform, false);
            // Each row sits 40 units below the previous one, starting 340 above info_bg's y. For
            // example, row 2 is placed at info_bg.y + 260.
            item_info_obj[i].transform.position = new Vector2(0f, item_info.transform.Find("Canvas").Find("info_bg").transform.position.y - (40 * i) + 340f);
            item_info_obj[i].transform.Find("kouka").GetComponent<Text>().text = Util.ITEM_INFO_STR_JP[i];

            // max_num stays 0 for rows without a cap, which later blanks their max_cnt text. The
            // percent suffix is the default for every row.
            int num = 0;
            int max_num = 0;
            is_per = false;
            str = "％";

            if (i == 0)
            {
                //プレイヤータップダメージ
                num = item_tap_power;
            }else if (i == 1)
            {
                //プレイヤークリティカル発生率
                num = item_tap_clt;
                max_num = 29;
            }
            else if (i == 2)
            {
                //プレイヤークリティカルダメージ
                num = item_tap_clt_power;
            }
            else if (i == 3)
            {
                //プレイヤーコイン増加効果
                num = item_tap_coin;
            }
            else if (i == 4)
            {
                //仲間ダメージ
                num = item_nakama_power;
            }
            else if (i == 5)
            {
                //仲間会心の一撃発生率
                num = item_nakama_clt;
                max_num = 29;
            }
            else if (i == 6)
            {
                //仲間会心の一撃ダメージ
                num = item_nakama_clt_power;
            }
            else if (i == 7)
            {
                //仲間コイン増加
                num = item_nakama_coin;
            }
            else if (i == 8)
            {
                //宝箱からとれるコイン増加
                num = item_takara_coin;
            }
            else if (i == 9)
            {
                //宝箱からとれるダイヤ確率
                num = item_takara_daia_pasent;
                max_num = 50;
            }
            else if (i == 10)
            {
                //宝箱からとれるダイヤ増加数
                num = item_takara_daia_cnt;
                max_num = 15;
                // This row replaces the percent suffix with a different unit suffix. The new
                // suffix is used in both the cnt and max_cnt texts.
                str = "個";
            }
            else if (i == 11)
            {
                //宝箱からとれるPOP増加
                num = item_takara_pop;
                max_num = 300;
            }
            else if (i == 12)
            {
                //敵からとれるコイン増加
                num = item_enemy_coin;
            }
            else if (i == 13)
            {
                //姫スキル持続時間増加
                num = item_hime_skill_time;
                max_num = 1800;
            }
            else if (i == 14)
            {
                //仲間スキル持続時間増加
                num = item_nakama_skill_time;
                max_num = 1000;
            }
            else if (i == 15)
            {
                //転生後成長速度
                num = item_nakama_speed;
                max_num = 400;
            }
            else if (i == 16)
            {
                //復活時間
                num = item_tensei_cnt;
                max_num = 300;
            }else if (i == 17)
            {
                //レベル購入値引率
                num = item_buy_nebiki;
                max_num = 50;
            }else if (i == 18)
            {
                //ログアウトコイン増加量
                num = item_game_out_coin;
            }

            item_info_obj[i].transform.Find("cnt").GetComponent<Text>().text = num + str;
            item_info_obj[i].transform.Find("max").GetComponent<Text>().text = string.Empty;
            // Capped rows show the cap in parentheses. A value at or above the cap is displayed as
            // the cap, with both texts in red. For example, item_tap_clt 35 against cap 29 shows
            // "29％" and "(29％)" in red.
            if (max_num > 0)
            {
                item_info_obj[i].transform.Find("max_cnt").GetComponent<Text>().text = "(" + max_num + str + ")";

                if (num >= max_num)
                {
                    item_info_obj[i].transform.Find("cnt").GetComponent<Text>().text = max_num + str;
                    item_info_obj[i].transform.Find("cnt").GetComponent<Text>().color = new Color(1f, 0f, 0f, 1f);
                    item_info_obj[i].transform.Find("max_cnt").GetComponent<Text>().color = new Color(1f, 0f, 0f, 1f);
                }
                else
                {
                    item_info_obj[i].transform.Find("cnt").GetComponent<Text>().color = new Color(1f, 1f, 1f, 1f);
                    item_info_obj[i].transform.Find("max_cnt").GetComponent<Text>().color = new Color(1f, 1f, 1f, 1f);
                }
            }
            else
            {
                // Uncapped rows get an empty cap text, and their colors are left as the template
                // sets them.
                item_info_obj[i].transform.Find("max_cnt").GetComponent<Text>().text = string.Empty;
            }

        }
    }

    /// <summary>
    /// Removes the item_menu entry at wno if it exists, and nulls the slot so the next check treats
    /// it as empty.
    /// </summary>
    public void delItemMenu(int wno)
    {
        if (item_menu[wno] != null)
        {
            Destroy(item_menu[wno]);
            item_menu[wno] = null;
        }
    }

    #endregion

    #region ショップ


    /// <summary>
    /// Makes sure 15 shop entries exist under shop_menu_layer, creating any missing ones from
    /// shop_menu_def. It then calls setParam on all of them so each reflects current state.
    /// </summary>
    private void setShopMenuAll()
    {
        for (int i = 0; i < 15; i++)
        {
            if (shop_menu[i] == null)
            {
                shop_menu[i] = Instantiate(shop_menu_def);
                shop_menu[i].transform.SetParent(shop_menu_layer.transform, false);
                // The index is assigned before setParam runs, so the entry is set up with its own
                // number.
                shop_menu[i].GetComponent<ShopMenu>().no = i;
                shop_menu[i].GetComponent<ShopMenu>().setParam();
            }
            else
            {
                shop_menu[i].GetComponent<ShopMenu>().setParam();
            }
        }
    }

    #endregion

    #region ストーリーメニュー


    /// <summary>
    /// Destroys all 16 story entries, then recreates those whose index is at most
    /// save_data.story_no. For example, story_no 3 yields entries 0 to 3. Because every slot was
    /// just cleared, setStoryMenu always takes its create branch here.
    /// </summary>
    private void setStoryMenuAll()
    {
        for (int i = 0; i < 16; i++)
        {
            if (story_menu[i] != null)
            {
                Destroy(story_menu[i]);
                story_menu[i] = null;
            }
        }
        for (int i = 0; i < 16; i++)
        {
            if (save_data.story_no >= i)
            {
                this.setStoryMenu(i);
            }
        }
    }

    private void setStoryMenu(int cnt)
    {
        if (story_menu[cnt] == null)
        {
            story_menu[cnt] = Instantiate(story_menu_def);
            story_menu[cnt].transform.SetParent(story_menu_layer.transform, false);
            story_menu[cnt].GetComponent<StoryMenu>().no = cnt;
            story_menu[cnt].GetComponent<StoryMenu>().setParam();
        }
        else
        {
            story_menu[cnt].GetComponent<StoryMenu>().setParam();
        }
    }

    

    #endregion

    #region ステージ

    /// <summary>
    /// Writes the stage label and a progress counter. A nonzero boss_flg replaces the counter with
    /// "BOSS/total", and boss_flg 2 also turns the text red.
    /// </summary>
    private void setStage()
    {
        stage_text.GetComponent<Text>().text = "Stage." + save_data.stage_no;
        stage_text.GetComponent<Text>().color = new Color(1f,1f,1f);

        if(save_data.boss_flg != 0)
        {
            if (save_data.stage_no <= 3)
            {
                stage_text.GetComponent<Text>().text = "BOSS/30";
            }
            else if (save_data.stage_no <= 10)
            {
                stage_text.GetComponent<Text>().text = "BOSS/100";
            }
            else
            {
                // Above stage 10, the total is the tens group of the stage times 100, plus 100,
                // using integer division. Stage 11 gives 10/10*100+100 = 200, and stage 25 gives
                // 24/10*100+100 = 300.
                stage_text.GetComponent<Text>().text = "BOSS/" + (((save_data.stage_no - 1) / 10 * 100) + 100).ToString();
            }

            if (save_data.boss_flg == 2)
            {
                stage_text.GetComponent<Text>().color = new Color(1f, 0f, 0f);
            }
        }
        else
        {

            if (save_data.stage_no <= 3)
            {
                // The counter counts 10 battles per finished stage plus the current battle. For
                // example, stage 2 battle 3 shows "13/30".
                stage_text.GetComponent<Text>().text = ((save_data.stage_no - 1) * 10) + save_data.battle_no + "/30";
            }
            else if (save_data.stage_no <= 10)
            {
                stage_text.GetComponent<Text>().text = ((save_data.stage_no - 1) * 10) + save_data.battle_no + "/100";
            }
            else
            {
                stage_text.GetComponent<Text>().text = ((save_data.stage_no - 1) * 10) + save_data.battle_no + "/" + (((save_data.stage_no - 1) / 10 * 100) + 100);
            }
        }

        // The background is swapped on the first battle of stage 4 and of stages 11, 21, 31 and so
        // on. These are exactly where the progress total moves from 30 to 100 and then to each
        // next hundred.
        if(save_data.battle_no == 1)
        {

            if(save_data.stage_no == 4)
            {
                setBg();
            }
            else if (save_data.stage_no != 1 && (save_data.stage_no % 10) == 1)
            {
                setBg();
            }
        }
    }
    #endregion


    #region 姫

    /// <summary>
    /// Creates the hime menu entry for cnt from hime_menu_def on first use, or just refreshes it
    /// with setParam.
    /// </summary>
    public void setHimeMenu(int cnt)
    {
        if (hime_menu[cnt] == null)
        {
            hime_menu[cnt] = Instantiate(hime_menu_def);
            hime_menu[cnt].transform.SetParent(hime_menu_layer.transform, false);
            hime_menu[cnt].GetComponent<HimeMenu>().no = cnt;
            hime_menu[cnt].GetComponent<HimeMenu>().setParam();
        }
        else
        {
            hime_menu[cnt].GetComponent<HimeMenu>().setParam();
        }
    }

    /// <summary>
    /// Computes the next-level cost for hime entry no. Entry 0 follows the tap cost curve at its
    /// current level. Other entries start from the tap curve at their unlock level plus 10, and
    /// multiply by 30 for each level already owned.
    /// </summary>
    public void setHimeAddCoin(int no)
    {
        if (no == 0)
        {
            hime_add_coin[no] = this.getHimeAddCoinTap(save_data.hime_lv[0]);
        }
        else
        {
            BigInteger bit = this.getHimeAddCoinTap(Util.HIME_SKILL_UN_LOCK_LV[no] + 10); //初期値

            for (int i = 0; i < save_data.hime_lv[no]; i++)
            {
                bit = Util.byBigInteger(bit, 30f);
            }

            hime_add_coin[no] = bit;
        }
        // Applies the item discount. For example, item_buy_nebiki 20 gives per 0.8, so the cost is
        // multiplied by 0.8.
        float per = 100 - item_buy_nebiki;
        per = per / 100;
        hime_add_coin[no] = Util.byBigInteger(hime_add_coin[no], per);

    }

    /// <summary>
    /// Returns 500 multiplied by 1.15 once per level, so lv 0 gives 500 and lv 1 gives about 575.
    /// The loop runs lv times, so cost grows with the level.
    /// </summary>
    public BigInteger getHimeAddCoinTap(int lv)
    {
        BigInteger bit = 500;
        for (int i = 0; i < lv; i++)
        {
            //1レベル上がるごとに1.15倍
            bit = Util.byBigInteger(bit, 1.15f);
        }
        return bit;
    }

    /// <summary>
    /// Works out how many consecutive levels of entry 0 the saved coins can buy, at most 100.
    /// Results go into add_100_coin and add_100_cnt. The first level is counted at the discounted
    /// cost hime_add_coin[0] without an affordability check. Each further level costs 1.15 times
    /// the previous one, so the discount carries through.
    /// </summary>
    public void setHimeAddLv100()
    {
        BigInteger bit = hime_add_coin[0]; //初期値
        add_100_coin = bit;
        add_100_cnt = 1;


        BigInteger temp = BigInteger.Parse(save_data.coin);

        for (int i = 1; i < 100; i++)
        {
                   

            //1レベル上がるごとに1.15倍
            bit = Util.byBigInteger(bit, 1.15f);
            // Stops as soon as the running total plus the next level's cost fails
            // Util.checkDelCoin against the parsed coin balance.
            if (Util.checkDelCoin(temp, add_100_coin + bit) == false) break;
            add_100_coin += bit;
            add_100_cnt++;


            // The target level is capped at 1000 while hime_skill[9] is 0, and at 6000 once it is
            // set.
            if (save_data.hime_lv[0] + add_100_cnt >= 1000)
            {
                if (save_data.hime_skill[9] == 0) break;
                else if (save_data.hime_lv[0] + add_100_cnt >= 6000) break;
            }
           
        }
    }

    /// <summary>
    /// Returns the count from the latest setHimeAddLv100 or setNakamaAddLv100 call, since both
    /// write the same field. Read it right after the matching call.
    /// </summary>
    public int getAdd100Cnt()
    {
        return add_100_cnt;
    }

    public BigInteger getAdd100Coin()
    {
        return add_100_coin;
    }

    #endregion

    #region 仲間
    /// <summary>
    /// Stores the discounted next-level cost for nakama entry no, computed the same way as for the
    /// hime entries.
    /// </summary>
    public void setNakamaAddCoin(int no)
    {
        nakama_add_coin[no] = this.getNakamaAddCoin(no, save_data.nakama_lv[no]);
        float per = 100 - item_buy_nebiki;
        per = per / 100;
        nakama_add_coin[no] = Util.byBigInteger(nakama_add_coin[no], per);
    }
    /// <summary>
    /// Gives the level-0 cost of nakama entry no: table element 0 multiplied by 800 once per index.
    /// Entry 2, for example, is 640000 times that base. Only element 0 of
    /// Util.NAKAMA_ADD_COIN_KIHON is read.
    /// </summary>
    public BigInteger getKihonNakamaAddCoin(int no)
    {
        BigInteger bit = Util.NAKAMA_ADD_COIN_KIHON[0];
        for (int i = 0; i < no; i++)
        {
            bit = Util.byBigInteger(bit, 800f);
        }
        return bit;
    }
    public BigInteger getNakamaAddCoin(int no, int lv)
    {
        BigInteger bit = this.getKihonNakamaAddCoin(no);
        for (int i = 0; i < lv; i++)
        {
            //1レベル上がるごとに1.15倍
            bit = Util.byBigInteger(bit, 1.15f);
        }
        return bit;
    }

    /// <summary>
    /// Same bulk-level count as setHimeAddLv100, but for nakama entry no. It has a single cap at
    /// level 1000 that applies while nakama_skill[no, 9] is 0.
    /// </summary>
    public void setNakamaAddLv100(int no)
    {
        BigInteger bit = nakama_add_coin[no]; //初期値
        add_100_coin = bit;
        add_100_cnt = 1;

        BigInteger temp = BigInteger.Parse(save_data.coin);

        for (int i = 1; i < 100; i++)
        {
            //1レベル上がるごとに1.15倍
            bit = Util.byBigInteger(bit, 1.15f);
            if (Util.checkDelCoin(temp, add_100_coin + bit) == false) break;
            add_100_coin += bit;
            add_100_cnt++;

            if (save_data.nakama_lv[no] + add_100_cnt >= 1000 && save_data.nakama_skill[no, 9] == 0) break;
        }
    }

    #endregion

    #region メニュー

    /// <summary>
    /// Handles taps on menu tabs 1 to 4. Every inter_cnt opens, it calls showInter and restarts the
    /// count. Tapping the open tab closes it. Tapping another tab starts the old panel's close
    /// slide, then refreshes and slides in the new one from y -600 to -360.
    /// </summary>
    public void showMenu(int no)
    {
        if (tap_ok_flg == false) return;
        menu_cnt++;
        if (menu_cnt >= save_data.inter_cnt)
        {
            menu_cnt = 0;
            showInter();
        }
        for (int i = 0; i < menu_button.Length; i++)
        {
            menu_button[i].transform.GetComponent<Image>().sprite = menu_none[i];
        }

        // hideMenu returns early unless tap_ok_flg is true, which is why the flag is set right
        // before each call.
        if (menu_button_no != 0)
        {
            if (menu_button_no == no)
            {
                tap_ok_flg = true;
                hideMenu(menu_button_no);
                playSe(2);

                if (save_data.tyutori_no == 7)
                {
                    save_data.tyutori_no = 8;
                    StartCoroutine(this.startTyutori2(0.1f));
                }

                return;
            }
            else
            {
                tap_ok_flg = true;
                hideMenu(menu_button_no);
            }
        }

        menu_button_no = no;


        //メニュー表示
        menu_bg[no - 1].SetActive(true);
        // Index 2 puts the opening panel above a closing one, which hideMenu moves to index 1.
        menu_bg[no - 1].transform.SetSiblingIndex(2);
        if (no == 1)
        {
            for (int i = 0; i < hime_menu.Length; i++)
            {
                if (hime_menu[i] != null)
                {
                    this.setHimeMenu(i);
                }
            }
            this.addCoin(0);
        }
        else if (no == 2)
        {
            setNakamaMenuAll2();
            this.addCoin(0);
        }
        else if (no == 3)
        {
            this.setHituyouKakeraCnt();
            this.addKakera(0);
        }
        else if (no == 4)
        {
            this.addDaia(0);
            this.setShopMenuAll();
        }


        menu_button[no - 1].transform.GetComponent<Image>().sprite = menu_select[no - 1];
        menu_bg[no - 1].transform.position = new Vector2(menu_bg[no - 1].transform.position.x, -600f);
        iTween.MoveTo(menu_bg[no - 1], iTween.Hash("time", 0.4f, "y", -360, "easeType", iTween.EaseType.easeOutQuint, "oncomplete", "showMenuEnd", "oncompletetarget", this.gameObject));

        // Input stays blocked during the slide. showMenuEnd sets the flag again when the tween
        // completes.
        tap_ok_flg = false;
        playSe(2);

        // Opening a menu moves the tutorial from step 3, 5 or 9 to the next step.
        if (save_data.tyutori_no == 3)
        {
            save_data.tyutori_no = 4;
            StartCoroutine(this.startTyutori2(0.1f));
        }
        else if (save_data.tyutori_no == 5)
        {
            save_data.tyutori_no = 6;
            StartCoroutine(this.startTyutori2(0.1f));
        }
        else if (save_data.tyutori_no == 9)
        {
            save_data.tyutori_no = 10;
            StartCoroutine(this.startTyutori2(0.1f));
        }
    }

    /// <summary>
    /// Sets the summon button label and the effect caption of menu 3 in Japanese when gengo_kbn is
    /// 1, and in English otherwise. It also writes the value of getHituyouKakeraCnt into ring_cnt.
    /// </summary>
    public void setHituyouKakeraCnt()
    {
        if (save_data.gengo_kbn == 1)
        {
            menu_bg[2].transform.Find("ScrollView").Find("Content").Find("item_buy_gatya").Find("button").Find("Text").GetComponent<Text>().text = "アイテム召喚";
            menu_bg[2].transform.Find("kouka").Find("Text").GetComponent<Text>().text = "アイテム効果\n合計値";
        }
        else
        {
            menu_bg[2].transform.Find("ScrollView").Find("Content").Find("item_buy_gatya").Find("button").Find("Text").GetComponent<Text>().text = "Item Summon";
            menu_bg[2].transform.Find("kouka").Find("Text").GetComponent<Text>().text = "Item effect\ntotal";
        }

        menu_bg[2].transform.Find("ScrollView").Find("Content").Find("item_buy_gatya").Find("button").Find("ring_cnt").GetComponent<Text>().text = string.Empty + this.getHituyouKakeraCnt();
    }



    public void hideMenu(int no)
    {
        if (tap_ok_flg == false) return;
        menu_bg[no - 1].transform.SetSiblingIndex(1);
        // The panel number travels as a string through oncompleteparams and is parsed back in
        // hideMenuEnd.
        iTween.MoveTo(menu_bg[no - 1], iTween.Hash("time", 0.4f, "y", -700, "easeType", iTween.EaseType.easeOutQuint, "oncomplete", "hideMenuEnd", "oncompletetarget", this.gameObject, "oncompleteparams", no.ToString()));
    }

    private void showMenuEnd()
    {
        tap_ok_flg = true;
    }

    /// <summary>
    /// Deactivates the panel. menu_button_no is cleared and taps are re-enabled only if the closed
    /// panel is still the current one. When tabs are switched, showMenu has already stored the new
    /// tab, so this branch is skipped and showMenuEnd restores input instead.
    /// </summary>
    private void hideMenuEnd(string wno)
    {
        int no = int.Parse(wno);
        menu_bg[no - 1].SetActive(false);

        if (no == menu_button_no)
        {
            tap_ok_flg = true;
            menu_button_no = 0;
        }
    }

    #endregion

    #region アイテム効果

    /// <summary>
    /// Opens the item-effect panel with input and attacks blocked. It fades in from alpha 0 to 1
    /// over 0.2s through showItemInfoStart while easing to y 60. showItemInfoEnd then allows taps
    /// again.
    /// </summary>
    public void showItemKouka()
    {
        if (tap_ok_flg == true)
        {
            this.setTapFlg(false);
            this.setAttackFlg(false);
            playSe(0);

            item_info.SetActive(true);
            item_info.transform.Find("Canvas").Find("info_bg").GetComponent<CanvasGroup>().alpha = 0f;
            iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", 1f, "time", 0.2f, "onupdate", "showItemInfoStart"));
            iTween.MoveTo(item_info.transform.Find("Canvas").Find("info_bg").gameObject, iTween.Hash("time", 0.3f, "y", 60, "easeType", iTween.EaseType.easeOutBack, "oncomplete", "showItemInfoEnd", "oncompletetarget", this.gameObject));
        }
    }

    /// <summary>
    /// Called on each iTween update with the current interpolated value, which becomes the panel's
    /// alpha.
    /// </summary>
    public void showItemInfoStart(float f)
    {
        item_info.transform.Find("Canvas").Find("info_bg").GetComponent<CanvasGroup>().alpha = f;
    }

    public void showItemInfoEnd()
    {
        this.setTapFlg(true);
    }

    /// <summary>
    /// Reverses the opening: a fade-out after a 0.1s delay while the panel moves up to y 890.
    /// hideItemInfoEnd then restores taps and attacks and deactivates the panel.
    /// </summary>
    public void hideItemInfo()
    {
        if (tap_ok_flg == true)
        {
            this.setTapFlg(false);
            playSe(0);
            iTween.ValueTo(this.gameObject, iTween.Hash("delay", 0.1f, "from", 1d, "to", 0f, "time", 0.2f, "onupdate", "showItemInfoStart"));
            iTween.MoveTo(item_info.transform.Find("Canvas").Find("info_bg").gameObject, iTween.Hash("time", 0.3f, "y", 890, "easeType", iTween.EaseType.easeInBack, "oncomplete", "hideItemInfoEnd", "oncompletetarget", this.gameObject));
        }
    }

    public void hideItemInfoEnd()
    {
        this.setTapFlg(true);
        this.setAttackFlg(true);
        item_info.SetActive(false);
    }

    /// <summary>
    /// Gives press feedback by scaling the effect button to 1.1. item_kouka_tap_flg blocks repeat
    /// scaling until unItemKoukaButtonClick sets it back to 1. The close button shares the same
    /// flag.
    /// </summary>
    public void onItemKoukaButtonClick()
    {
        if (getInstance().getTapFlg() == true && item_kouka_tap_flg == false)
        {
            item_kouka_tap_flg = true;
            iTween.ScaleTo(menu_bg[2].transform.Find("kouka").gameObject, iTween.Hash("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
        }
    }

    public void unItemKoukaButtonClick()
    {
        if (item_kouka_tap_flg == true)
        {
            item_kouka_tap_flg = false;
            iTween.ScaleTo(menu_bg[2].transform.Find("kouka").gameObject, iTween.Hash("time", 0.2f, "x", 1f, "y", 1f, "easeType", iTween.EaseType.easeOutBack));
        }
    }
    public void onItemKoukaCloseButtonClick()
    {
        if (getInstance().getTapFlg() == true && item_kouka_tap_flg == false)
        {
            item_kouka_tap_flg = true;
            iTween.ScaleTo(item_info.transform.Find("Canvas").Find("info_bg").Find("close").gameObject, iTween.Hash("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
        }
    }

    public void unItemKoukaCloseButtonClick()
    {
        if (item_kouka_tap_flg == true)
        {
            item_kouka_tap_flg = false;
            iTween.ScaleTo(item_info.transform.Find("Canvas").Find("info_bg").Find("close").gameObject, iTween.Hash("time", 0.2f, "x", 1f, "y", 1f, "easeType", iTween.EaseType.easeOutBack));
        }
    }

    #endregion

    #region 姫レベル上げ

    /// <summary>
    /// Adds one level to hime entry no. Entry 0 recomputes stats, refreshes the menus and tap
    /// damage, and moves tutorial step 4 forward at level 5. Other entries recompute their cost,
    /// and on their first level reveal the next entry (below 8) and enable the skill.
    /// </summary>
    public void himeAddLv(int no)
    {
        if (no == 0)
        {
            save_data.hime_lv[no]++;

            this.setKoukaParam();

            for (int i = 0; i < hime_menu.Length; i++)
            {
                if (hime_menu[i] != null)
                {
                    this.setHimeMenu(i);
                }
            }

            this.showTapDamage();

            
            if (save_data.hime_lv[0] == 5 && save_data.tyutori_no == 4)
            {
                save_data.tyutori_no = 5;
                StartCoroutine(this.startTyutori2(1f));
            }
        }
        else
        {
            save_data.hime_lv[no]++;
            this.setHimeAddCoin(no);

            if (save_data.hime_lv[no] == 1)
            {

                if (no < 8)
                {
                    //次のを表示する
                    this.setHimeMenu(no + 1);
                }

                //スキルを使えるようにする
                DateTime dt = DateTime.Now;
                // setSkill receives a time 4000 minutes in the past rather than now.
                dt = dt.AddMinutes(-4000);
                this.setSkill(no - 1, dt);
            }

            for (int i = 0; i < hime_menu.Length; i++)
            {
                if (hime_menu[i] != null)
                {
                    this.setHimeMenu(i);
                }
            }
        }

        //セーブ用
        if (save_data.hime_lv[no] > save_data.max_hime_lv)
        {
            save_data.max_hime_lv = save_data.hime_lv[no];
        }


    }

    /// <summary>
    /// Adds no levels at once to hime entry 0, for example the count from getAdd100Cnt. It does not
    /// run the tutorial check that himeAddLv does.
    /// </summary>
    public void himeAddLv2(int no)
    {
        save_data.hime_lv[0]+= no;

        //セーブ用
        if (save_data.hime_lv[0] > save_data.max_hime_lv)
        {
            save_data.max_hime_lv = save_data.hime_lv[0];
        }

        this.setKoukaParam();

        for (int i = 0; i < hime_menu.Length; i++)
        {
            if (hime_menu[i] != null)
            {
                this.setHimeMenu(i);
            }
        }

        this.showTapDamage();

    }

    #endregion

    #region 仲間レベル上げ


    /// <summary>
    /// Adds one level to nakama entry no. On the entry's first level it also advances the tutorial
    /// from step 6, sets gamen_mode 5, shows the bonus tweet, blocks input, spawns a unit and
    /// unlocks three voice entries.
    /// </summary>
    public void nakamaAddLv(int no)
    {
        save_data.nakama_lv[no]++;
        save_data.nakama_lv_up_cnt[no]++;
        this.setKoukaParam();

        this.setNakamaMenu(no);

 
        if (save_data.nakama_lv[no] == 1)
        {
            if (getSaveData().tyutori_no == 6)
            {
                getSaveData().tyutori_no = 7;
                this.startTyutori3(3.7f);
            }



            gamen_mode = 5;

            //ボーナスツイート表示
            GameObject go = Instantiate(bonus_tweet_def);
            go.GetComponent<BonusTweet>().startBonusTweet(no);

            this.setAttackFlg(false);
            this.setTapFlg(false);
            this.addNakamaOne(no);

            save_data.voice_kbn[Util.getKyaraVoiceStartNo(no + 1)] = 1;
            save_data.voice_kbn[Util.getKyaraVoiceStartNo(no + 1)+6] = 1;
            save_data.voice_kbn[Util.getKyaraVoiceStartNo(no + 1)+7] = 1;


            //一番最後に成長させたキャラ
            for (int i = 13; i >= 0; i--)
            {
                if (save_data.nakama_lv_up_cnt[i] > 0)
                {
                    PlayerPrefs.SetInt("KEY_LOAD_CHARA_SHOW_CNT", i+1);
                    PlayerPrefs.Save();
                    break;
                }
            }
        }

        this.showSecDamage();
    }

    /// <summary>
    /// Bulk version of nakamaAddLv that adds cnt levels, without any first-level side effects.
    /// </summary>
    public void nakamaAddLv2(int no,int cnt)
    {
        save_data.nakama_lv[no] += cnt;
        save_data.nakama_lv_up_cnt[no] += cnt;
        this.setKoukaParam();

        this.setNakamaMenu(no);

        this.showSecDamage();
    }

    /// <summary>
    /// Places a new unit in the first empty of the five slots for no. If all five slots are filled,
    /// nothing spawns. It then reveals the next nakama entry, up to index 13.
    /// </summary>
    public void addNakamaOne(int no)
    {
        for(int i = 0; i < 5; i ++)
        {
            if (nakama[no,i] == null)
            {
                nakama[no,i] = Instantiate(nakama_def[no]);
                nakama[no,i].transform.SetParent(nakama_layer.transform, false);
                nakama[no,i].GetComponent<Nakama>().setStartPos(no);
                nakama[no,i].GetComponent<Nakama>().startAttack();
                break;
            }
        }

        if(no < 13)
        {
            this.setNakamaMenu(no + 1);
        }
    }

    #endregion

    #region ボーナスツイート
    /// <summary>
    /// Parses the saved coin string on every call and checks it against bint with
    /// Util.checkDelCoin.
    /// </summary>
    public bool checkBuy(BigInteger bint)
    {
        BigInteger temp = BigInteger.Parse(save_data.coin);
        return Util.checkDelCoin(temp, bint);
    }

    public void showBonusTweetKekka()
    {
        GameObject go = Instantiate(bonus_tweet_kekka_def);
        go.GetComponent<BonusTweetKekka>().startKekka(1);
    }

    #endregion

    #region 各ページ遷移

    public void showSns()
    {
        getInstance().playSe(0);
        this.startSns();
    }

    public void showRanking()
    {
        if (tap_ok_flg == true)
        {
            getInstance().playSe(0);
            Instantiate(ranking_def);
        }
    }

    public bool checkTapOk()
    {
        return tap_ok_flg;
    }

    #endregion

    #region プレイヤースキル

    /// <summary>
    /// Plays a scripted finishing strike. The hime switches to sprite 4 and moves to (-200, -40),
    /// then the coroutine runs its steps on fixed delays for about 3 seconds in total.
    /// </summary>
    public void shopItigeki()
    {
        nakama_layer.transform.Find("Hime").GetComponent<SpriteRenderer>().sprite = nakama_layer.transform.Find("Hime").GetComponent<Hime>().hime_sp[4];
        nakama_layer.transform.Find("Hime").transform.localPosition = new Vector2(-200f,-40f);

        StartCoroutine(shopItigekiAnm());
    }

    private IEnumerator shopItigekiAnm()
    {
        yield return new WaitForSeconds(0.5f);
        getInstance().playVoice(2, 0, Util.getKyaraVoiceStartNo(0) + 23,2);
        getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(0) + 23] = 1;

        yield return new WaitForSeconds(1.5f);
        if (enemy != null)
        {
            gamen_mode = 1;
            getInstance().enemy_taosenai_flg = false;

            // Adding 100 to the enemy's current hp makes the damage exceed what remains.
            BigInteger dmg = enemy.GetComponent<Enemy>().hp + 100;
            this.showDamage4(dmg, 0, new Vector2(-180f, 300f));
        }

        yield return new WaitForSeconds(0.5f);
        nakama_layer.transform.Find("Hime").GetComponent<SpriteRenderer>().sprite = nakama_layer.transform.Find("Hime").GetComponent<Hime>().hime_sp[0];
        iTween.MoveTo(nakama_layer.transform.Find("Hime").gameObject, iTween.Hash("time", 0.1f, "x", 20, "y", -40));

        yield return new WaitForSeconds(0.5f);

        // Restores the shop backdrop color, then hides the shop and returns input and attacks.
        shop_info.transform.Find("Canvas").Find("bg").GetComponent<Image>().color = new Color(0f,0f,0f,0.2509804f);

        shop_info.SetActive(false);
        this.setTapFlg(true);
        this.setAttackFlg(true);
        yield return null;
    }

    public void shopItigeki2()
    {
        if (enemy != null)
        {
            BigInteger dmg = enemy.GetComponent<Enemy>().hp + 100;
            this.showDamage4(dmg, 0, new Vector2(-180f, 300f));
        }
    }


    /// <summary>
    /// UnityEngine.Random.Range with ints excludes its maximum. This gives x from -240 to 99 and y
    /// from -120 to 319.
    /// </summary>
    public void startMeteo()
    {
        GameObject go = Instantiate(meteo_def);
        go.GetComponent<Meteo>().startAnm(new Vector2(-180 + UnityEngine.Random.Range(-60, 280), 100 + UnityEngine.Random.Range(-220, 220)));
    }

    public void startBunsin()
    {
        skill_bunsin_flg = true;
        StartCoroutine(startBunsin2());
    }

    public void endBunsin()
    {
        skill_bunsin_flg = false;
    }

    /// <summary>
    /// Spawns a meteor every 0.3s while an enemy exists. endBunsin ends the loop after the current
    /// wait.
    /// </summary>
    private IEnumerator startBunsin2()
    {
        while (skill_bunsin_flg == true)
        {
            if (enemy != null)
            {
                startMeteo();
            }
            yield return new WaitForSeconds(0.3f);
        }
    }

    public void startItigeki()
    {
        StartCoroutine(this.itigekiDamage());
    }

    private IEnumerator itigekiDamage()
    {
        yield return new WaitForSeconds(0.5f);

       
        playSe(8,0);
        playSe(8, 0);
        playSe(8, 0);
        GameObject go = Instantiate(skill_itigeki_obj);
        go.transform.localPosition = new Vector2(-100, 200);

        yield return new WaitForSeconds(0.2f);
        if (enemy != null)
        {
            // per grows by 10 for each level above 1: level 1 gives 100 and level 3 gives 120.
            // Dividing by 100f keeps the result a float.
            float per = (((save_data.hime_lv[1] - 1) * 1000) + 10000) / 100f;

            BigInteger d = Util.byBigInteger(hime_clt_damage, per);
            BigInteger c = Util.byBigInteger(hime_clt_coin, per);
            this.showDamage3(d, c, new Vector2(-180f, 228f));
        }
    }

    /// <summary>
    /// Stores the timer value. Only a non-negative t doubles anm_speed and tints the background
    /// blue. endKakusei stores -1, which marks the effect as off.
    /// </summary>
    public void startKakusei(int t)
    {
        save_data.kakusei_time = t;
        if (t >= 0)
        {
            anm_speed = 2f; //倍速
            bg.GetComponent<SpriteRenderer>().color = new Color(0.5f, 0.5f, 1f, 1f); ;
        }
    }

    public void endKakusei()
    {
        anm_speed = 1f; //戻す
        save_data.kakusei_time = -1;
        bg.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f); ;
    }

    public int getKakuseiTime()
    {
        return save_data.kakusei_time;
    }

    public void startCrtUp()
    {
        skill_crt_flg = true;
    }
    public void endCrtUp()
    {
        skill_crt_flg = false;
    }

    /// <summary>
    /// Any existing effect is destroyed first, so at most one instance hangs under the hime.
    /// skill_param_cnt[4] marks the skill as active.
    /// </summary>
    public void startNakamaCrtUp()
    {
        if (nakama_clt_up != null)
        {
            Destroy(nakama_clt_up);
        }

        nakama_clt_up = Instantiate(nakama_clt_up_def, this.nakama_layer.transform.Find("Hime").transform);
        nakama_clt_up.transform.localPosition = new Vector3(12,78);

        save_data.skill_param_cnt[4] = 1;
    }

    public void endNakamaCrtUp()
    {
        if (nakama_clt_up != null)
        {
            Destroy(nakama_clt_up);
        }
        save_data.skill_param_cnt[4] = 0;
    }

    /// <summary>
    /// Attaches the coin effect under the hime, stretched to 1.5 times its height, and marks
    /// skill_param_cnt[5] as active. endTapCoin clears both.
    /// </summary>
    public void startTapCoin()
    {
        coin_bai_effect = Instantiate(coin_bai_def, this.nakama_layer.transform.Find("Hime").transform);
        coin_bai_effect.transform.localScale = new Vector2(1f,1.5f);
        coin_bai_effect.transform.localPosition = new Vector3(18, 75);

        save_data.skill_param_cnt[5] = 1;
    }

    public void endTapCoin()
    {
        save_data.skill_param_cnt[5] = 0;
        if (coin_bai_effect != null)
        {
            Destroy(coin_bai_effect);
            coin_bai_effect = null;
        }
    }


    /// <summary>
    /// Parses the lifetime coin total stored as a string into a BigInteger.
    /// </summary>
    public BigInteger getTotalCoin()
    {
        return BigInteger.Parse(save_data.coin_total);
    }


    #endregion

}
