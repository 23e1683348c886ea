/*
 * Shows a ranking panel that fetches up to 100 other players from the NCMB "save_data" class for
 * one of four stats, sorted highest first, and builds one row per entry under the scroll view's
 * Content. getRank picks the column and labels from the mode, runs the query, and inserts the
 * player's own score before the first fetched entry it ties or beats. If the player is below every
 * fetched entry, getMyRank2 waits a second and searchMyRank counts the higher scores to place a
 * row at the player's true rank. The BattleManager tap flag is off and the close button hidden
 * while a query runs, and both come back when it ends; the tab and close buttons check that flag.
 * Rows are kept in the line array so delAll can destroy them before another mode is loaded.
 */
using BigInteger = System.Numerics.BigInteger;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using NCMB;

public class Ranking : MonoBehaviour
{
    //ボタンタップフラグ
    bool tap_flg = false;

    public string my_id;

    public class RankData
    {
        public string id; 
        public string name;
        public string cnt;
    }


    /// <summary>
    /// Sprite put on the player's own row so it stands out from the rows built from line_def.
    /// </summary>
    public Sprite my_line;
    /// <summary>
    /// Row prefab; it needs children named rank, name and cnt with Text components and an Image on
    /// its root, because setObj writes to all of them.
    /// </summary>
    public GameObject line_def;
    /// <summary>
    /// Rows on screen, indexed by display position; the 101 slots hold 100 fetched players plus the
    /// player's own row, and setObj clamps any later position into the last slot.
    /// </summary>
    GameObject[] line = new GameObject[101];

    /// <summary>
    /// Stat shown now: 1 tap count, 2 damage per second, 3 highest stage, 4 enemies defeated;
    /// setObj and searchMyRank read it to format values and pick the query column.
    /// </summary>
    int now_mode=1;
    /// <summary>
    /// Number of players with a strictly higher score, or -1 when the count query fails; set by
    /// searchMyRank.
    /// </summary>
    int score_rank = 0;

    // Use this for initialization
    void Start()
    {
        // Starts the slide-in animation and turns off tapping and attacking until the panel is
        // closed.
        showRanking();

        // The tap count ranking is the default tab.
        getRank(1);
        now_mode = 1;

        // Hidden until a query finishes; getRank also hides it and its callback shows it again.
        transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject.SetActive(false);

        //　言語設定
        if (BattleManager.getInstance().getSaveData().gengo_kbn == 1){
            transform.FindChild("Canvas").FindChild("obj").FindChild("title").FindChild("Text").GetComponent<Text>().text = "タップ回数ランキング";
            transform.FindChild("Canvas").FindChild("obj").FindChild("rank").GetComponent<Text>().text = "順位";
            transform.FindChild("Canvas").FindChild("obj").FindChild("name").GetComponent<Text>().text = "ユーザー名";
            transform.FindChild("Canvas").FindChild("obj").FindChild("info").GetComponent<Text>().text = "タップ回数";
            transform.FindChild("Canvas").FindChild("obj").FindChild("1").FindChild("Text").GetComponent<Text>().text = "タップ回数";
            transform.FindChild("Canvas").FindChild("obj").FindChild("2").FindChild("Text").GetComponent<Text>().text = "ダメージ(秒)";
            transform.FindChild("Canvas").FindChild("obj").FindChild("3").FindChild("Text").GetComponent<Text>().text = "ステージ";
            transform.FindChild("Canvas").FindChild("obj").FindChild("4").FindChild("Text").GetComponent<Text>().text = "撃破数";
        }
        else{
            transform.FindChild("Canvas").FindChild("obj").FindChild("title").FindChild("Text").GetComponent<Text>().text = "TapRanking";
            transform.FindChild("Canvas").FindChild("obj").FindChild("rank").GetComponent<Text>().text = "Rank";
            transform.FindChild("Canvas").FindChild("obj").FindChild("name").GetComponent<Text>().text = "UserName";
            transform.FindChild("Canvas").FindChild("obj").FindChild("info").GetComponent<Text>().text = "TapCount";
            transform.FindChild("Canvas").FindChild("obj").FindChild("1").FindChild("Text").GetComponent<Text>().text = "TapCount";
            transform.FindChild("Canvas").FindChild("obj").FindChild("2").FindChild("Text").GetComponent<Text>().text = "SecDamage";
            transform.FindChild("Canvas").FindChild("obj").FindChild("3").FindChild("Text").GetComponent<Text>().text = "Stage";
            transform.FindChild("Canvas").FindChild("obj").FindChild("4").FindChild("Text").GetComponent<Text>().text = "Killed";
        }

    }

    //ランキング取得
    public void getRank(int mode)
    {

        // The close button stays hidden while the request is pending, so it can't be pressed until
        // the callback has run.
        transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject.SetActive(false);

        //ランキング取得中は、押せないように

        BattleManager.getInstance().setTapFlg(false);

        // Stored before the async query because setObj, which runs from the callback, formats
        // values according to this mode.
        now_mode = mode; 

        NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("save_data");
           
        int my_score = 0;
        string my_score2 = string.Empty;
        string target_str = string.Empty;

        // Each mode picks the server column to sort on, the player's own value for that column,
        // and the title and header text.
        if (mode == 1)
        {
            target_str = "tap_cnt";
            my_score = BattleManager.getInstance().getSaveData().tap_cnt;
            my_score2 = my_score.ToString();
            if (BattleManager.getInstance().getSaveData().gengo_kbn == 1){ 
                transform.FindChild("Canvas").FindChild("obj").FindChild("title").FindChild("Text").GetComponent<Text>().text = "タップ回数ランキング";
                transform.FindChild("Canvas").transform.FindChild("obj").FindChild("info").GetComponent<Text>().text = "タップ回数";
            }
            else{ 
                transform.FindChild("Canvas").FindChild("obj").FindChild("title").FindChild("Text").GetComponent<Text>().text = "TapRanking";
                transform.FindChild("Canvas").transform.FindChild("obj").FindChild("info").GetComponent<Text>().text = "TapCount";
            }
        }
        else if (mode == 2)
        {
            target_str = "max_dps2";
            // The damage ranking sorts on max_dps2, an int derived from the saved max_dps by
            // Util.getMaxDps2, so the player's value is converted the same way before comparing.
            my_score = Util.getMaxDps2(BattleManager.getInstance().getSaveData().max_dps);
            my_score2 = BattleManager.getInstance().getSaveData().max_dps;
            if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
            {
                transform.FindChild("Canvas").FindChild("obj").FindChild("title").FindChild("Text").GetComponent<Text>().text = "ダメージ(秒)ランキング";
                transform.FindChild("Canvas").transform.FindChild("obj").FindChild("info").GetComponent<Text>().text = "ダメージ(秒)";
            }
            else
            {
                transform.FindChild("Canvas").FindChild("obj").FindChild("title").FindChild("Text").GetComponent<Text>().text = "SecDamageRanking";
                transform.FindChild("Canvas").transform.FindChild("obj").FindChild("info").GetComponent<Text>().text = "SecDamage";
            }
        }
        else if (mode == 3)
        {
            target_str = "max_stage";
            my_score = BattleManager.getInstance().getSaveData().max_stage;
            my_score2 = my_score.ToString();
            if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
            {
                transform.FindChild("Canvas").FindChild("obj").FindChild("title").FindChild("Text").GetComponent<Text>().text = "最大ステージランキング";
                transform.FindChild("Canvas").transform.FindChild("obj").FindChild("info").GetComponent<Text>().text = "最大ステージ";
            }
            else
            {
                transform.FindChild("Canvas").FindChild("obj").FindChild("title").FindChild("Text").GetComponent<Text>().text = "MaxStageRanking";
                transform.FindChild("Canvas").transform.FindChild("obj").FindChild("info").GetComponent<Text>().text = "Stage";
            }
        }
        else if (mode == 4)
        {
            target_str = "del_enemy_cnt";
            my_score = BattleManager.getInstance().getSaveData().del_enemy_cnt;
            my_score2 = my_score.ToString();
            if (BattleManager.getInstance().getSaveData().gengo_kbn == 1){ 
                transform.FindChild("Canvas").FindChild("obj").FindChild("title").FindChild("Text").GetComponent<Text>().text = "モンスター討伐数ランキング";
                transform.FindChild("Canvas").transform.FindChild("obj").FindChild("info").GetComponent<Text>().text = "討伐数";
            }
            else{ 
                transform.FindChild("Canvas").FindChild("obj").FindChild("title").FindChild("Text").GetComponent<Text>().text = "MonsterKillRanking";
                transform.FindChild("Canvas").transform.FindChild("obj").FindChild("info").GetComponent<Text>().text = "Killed";
            }
        }

        //ランキング算出
        query.OrderByDescending(target_str); //score順（降順）
        // Only rows with kbn 0 are counted as players.
        query.WhereEqualTo("kbn", 0); //プレイヤー
        // Rows flagged del = 1 are left out.
        query.WhereNotEqualTo("del", 1);//リセット
        // The player's own server row is excluded; the callback inserts the current local score
        // into the list instead.
        query.WhereNotEqualTo("user_id", BattleManager.getInstance().getSaveData().user_id); //自分以外のランキング100位を出したあと差し込む
        // The server returns at most 100 entries, already sorted.
        query.Limit = 100; 

        // i is the next display position; my_flg records whether the player's row has already been
        // inserted.
        int i = 0;
        bool my_flg = false;

        // The callback runs when the request completes, after getRank has returned.
        query.FindAsync((List<NCMBObject> objList, NCMBException e) =>
        {
            // On error no rows are built, but tapping and the close button are restored so the
            // panel can still be closed.
            if (e != null)
            {
                BattleManager.getInstance().setTapFlg(true);
                transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject.SetActive(true);
            }
            else
            {
                foreach (NCMBObject obj in objList)
                {
                    // The stat is read from the column named by target_str and parsed as an int
                    // for comparison with my_score.
                    int objScore = int.Parse(obj[target_str].ToString());

                    //自分のスコアより上(数値が高い)なら
                    if (my_flg == false)
                    {
                        //自分のスコアセット
                        if (my_score >= objScore)
                        {
                            //順位生成
                            setObj(i, BattleManager.getInstance().getSaveData().user_name, my_score.ToString(), 1);
                            // Entries arrive in descending order, so the first one the player ties
                            // or beats marks the player's place; a tie puts the player above.
                            // Example: fetched 900, 500, 300 and my_score 500 give rows 900,
                            // player, 500, 300 at ranks 1 to 4.
                            my_flg = true;
                            i++;
                            // If the player's row took position 100, the loop ends before adding
                            // the entry that would be 101st.
                            if (i >= 100)
                            {
                                break;
                            }
                        }
                    }

                    //順位生成
                    setObj(i, obj["user_name"].ToString(), objScore.ToString(), 0);
                    i++;
                }
             
                // The player is below every fetched entry, or nothing came back, so the absolute
                // rank is found by a separate count query.
                if (my_flg == false)
                {
                    //自分のスコアで検索かける
                    StartCoroutine(getMyRank2(my_score));
                }
                else
                {
                    //押下可能に変更
                    BattleManager.getInstance().setTapFlg(true);
                    // The list is complete, so the close button and the tabs can be used again.
                    transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject.SetActive(true);
                }
            }
        });


    }

    /// <summary>
    /// Waits one second and then calls searchMyRank; the tap flag stays off and the close button
    /// hidden until that count finishes.
    /// </summary>
    IEnumerator getMyRank2(int m)
    {
        yield return new WaitForSeconds(1); // 1秒停止

        //自分のスコアで検索かける
        searchMyRank(m);

    }


    //ランキング表示※mode = 1 my_data
    public void setObj(int no, string name, string score, int mode)
    {
        // a keeps the true position for the player's rank label, while no is clamped so the row
        // fits in the array.
        int a = no; 

        // Only the player's row from searchMyRank can be past position 99; it goes into the last
        // slot and gets its real rank below.
        if (no >= 100)
        {
            no = 100;
        }

        //Image表示
        line[no] = (GameObject)GameObject.Instantiate(
            line_def
        );

        // Each row is added as a new child of the scroll view's Content; passing false keeps the
        // prefab's local layout values instead of its world position.
        line[no].transform.SetParent(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("ScrollView").FindChild("Content").transform, false);

        // Rank shown is position plus one.
        line[no].transform.FindChild("rank").GetComponent<Text>().text = (no + 1).ToString();
        line[no].transform.FindChild("name").GetComponent<Text>().text = name;

        //　ダメージの場合
        if (now_mode == 2)
        {
            // Damage scores are encoded: the characters before the last five give a digit count
            // and the last five are the leading digits. Example: "1212345" gives licount 12 and
            // digits 12345.
            int m_score = int.Parse(score); //数値に変更

            //で単位外した数値
            int licount = int.Parse(score.Substring(0, score.Length - 5));
            // ten is the number of characters licount takes, so the substring below skips exactly
            // that prefix; with licount 12, ten is 2 and the digits are "12345".
            int ten = 1;

            if (licount >= 1000)
            {
                ten = 4;
            }
            else if (licount >= 100)
            {
                ten = 3;
            }
            else if (licount >= 10)
            {
                ten = 2;
            }
            else
            {
                ten = 1;
            }

            //　考慮した小数桁数
            string tyousei = score.Substring(ten, 5);

            //　加算
            if (m_score >= 10000)
            {
                // For encoded values longer than five characters this branch applies. licount
                // becomes the number of zeros to add so the result has licount digits: 12 - 5 = 7
                // zeros gives "123450000000", which is passed to BattleManager.getNumber as a
                // BigInteger for display.
                licount = licount - 5;
            }
            else if (m_score >= 1000)
            {
                licount = licount - 4;
            }
            else if (m_score >= 100)
            {
                licount = licount - 3;
            }
            else if (m_score >= 10)
            {
                licount = licount - 2;
            }
            else
            {
                licount = licount - 1;
            }

            for (int i = 0; i < licount; i++)
            {
                tyousei = tyousei + "0";
            }

            line[no].transform.FindChild("cnt").GetComponent<Text>().text = BattleManager.getInstance().getNumber(BigInteger.Parse(tyousei));
        }
        else
        {
            // The other modes show the number as it is.
            line[no].transform.FindChild("cnt").GetComponent<Text>().text = score;
        }

        //自分の場合
        if (mode == 1)
        {
            // The player's row shows the unclamped rank, black text and the my_line sprite, e.g.
            // rank 251 in the last slot.
            line[no].transform.FindChild("rank").GetComponent<Text>().text = (a + 1).ToString(); ;
            line[no].transform.FindChild("rank").GetComponent<Text>().color = new UnityEngine.Color(0, 0, 0);
            line[no].transform.FindChild("name").GetComponent<Text>().color = new UnityEngine.Color(0, 0, 0);
            line[no].transform.FindChild("cnt").GetComponent<Text>().color = new UnityEngine.Color(0, 0, 0);
            line[no].GetComponent<UnityEngine.UI.Image>().sprite = my_line;
        }






    }



    //ランキング表示
    public void showRanking()
    {
        // Both flags stay off while the panel is open; hideRankingEnd turns them back on.
        BattleManager.getInstance().setTapFlg(false);
        BattleManager.getInstance().setAttackFlg(false);

        transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject.SetActive(false);

        // The panel starts transparent; ValueTo feeds 0 to 1 into showRankingStart over 0.2
        // seconds.
        gameObject.transform.FindChild("Canvas").FindChild("obj").GetComponent<CanvasGroup>().alpha = 0;

        iTween.ValueTo(this.gameObject, iTween.Hash(
                 "from", 0,
              "to", 1f,
             "time", 0.2f,
             "onupdate", "showRankingStart"
         ));

        // Slides the panel to y = 20 with an overshoot; showRankingEnd, which runs at the end,
        // does nothing.
        iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("obj").gameObject, iTween.Hash(
          "time", 0.3f,
          "y", 20,
          "easeType", iTween.EaseType.easeOutBack,
          "oncomplete", "showRankingEnd",
          "oncompletetarget", this.gameObject
        ));

    }
    /// <summary>
    /// Closes only when tapping is allowed, which getRank and searchMyRank turn back on only after
    /// their query ends.
    /// </summary>
    public void rankingClose()
    {
        if (BattleManager.getInstance().getTapFlg() == true)
        {
            // Resets the close button's press state and scale first.
            unCloseClick();

            // Turned off at once so a second tap can't start another close during the exit
            // animation.
            BattleManager.getInstance().setTapFlg(false);

            // Fades out after a 0.1 second delay while the panel slides to y = 1060;
            // hideRankingEnd runs when the move finishes.
            iTween.ValueTo(this.gameObject, iTween.Hash(
                 "delay", 0.1f,
                 "from", 1.0,
                 "to", 0f,
                 "time", 0.2f,
                 "onupdate", "showRankingStart"
             ));

            iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("obj").gameObject, iTween.Hash(
              "time", 0.3f,
              "y", 1060,
              "easeType", iTween.EaseType.easeInBack,
              "oncomplete", "hideRankingEnd",
              "oncompletetarget", this.gameObject
            ));
            // Plays sound effect 0.
            BattleManager.getInstance().playSe(0); 
        }
    }

    /// <summary>
    /// Applies the tweened value as panel alpha; used for both the fade in and the fade out.
    /// </summary>
    public void showRankingStart(float f)
    {
        gameObject.transform.FindChild("Canvas").FindChild("obj").GetComponent<CanvasGroup>().alpha = f;
    }

    public void showRankingEnd()
    {
    }

    public void hideRankingEnd()
    {
        // Restores tapping and attacking, then destroys the whole ranking object together with its
        // rows.
        BattleManager.getInstance().setTapFlg(true);
        BattleManager.getInstance().setAttackFlg(true);

        Destroy(this.gameObject);

    }

    //ボタンタップ時アイテム拡大

    public void onCloseClick()
    {
        if (BattleManager.getInstance().getTapFlg() == true && tap_flg == false)
        {
            tap_flg = true;
            // iTween.Stop cancels any scale tween still running on the button so the new one
            // doesn't compete with it.
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject, iTween.Hash(
            "time", 0.2f,
                  "x", 1.1f,
                  "y", 1.1f,
            "easeType", iTween.EaseType.easeOutBack));
        }
    }
    //ボタンタッチ離した時アイテム縮小
    public void unCloseClick()
    {
        if (tap_flg == true)
        {
            tap_flg = false;
            // Returns the button to normal scale and clears the shared press state.
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject, iTween.Hash(
            "time", 0.2f,
                  "x", 1f,
                  "y", 1f,
            "easeType", iTween.EaseType.easeOutBack));
        }
    }

    //ボタンタップ時アイテム拡大

    public void setButtonOnClick(int no)
    {
        if (BattleManager.getInstance().getTapFlg() == true && tap_flg == false)
        {
            tap_flg = true;
            BattleManager.getInstance().playSe(0);
            // The tab buttons are children named "1" to "4", the same numbers getRank takes as its
            // mode.
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild(no.ToString()).gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild(no.ToString()).gameObject, iTween.Hash(
            "time", 0.2f,
                  "x", 1.1f,
                  "y", 1.1f,
            "easeType", iTween.EaseType.easeOutBack));
        }
    }
    //ボタンタッチ離した時アイテム縮小
    public void setButtonUnClick(int no)
    {
        if (tap_flg == true)
        {
            tap_flg = false;
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild(no.ToString()).gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild(no.ToString()).gameObject, iTween.Hash(
            "time", 0.2f,
                  "x", 1f,
                  "y", 1f,
            "easeType", iTween.EaseType.easeOutBack));
        }
    }

    public void setButtonTap(int no)
    {
        //一応タップフラグチェック
        if (BattleManager.getInstance().getTapFlg() == true && now_mode != no)
        {
            delAll();
            getRank(no);
        }
    }
    public void delAll()
    {

        //line
        for (int i = 0; i < 101; i++)
        {
            // Each row is destroyed and its slot cleared so the array can be filled again from
            // position 0.
            if (line[i] != null)
            {
                Destroy(line[i]);
                line[i] = null;
            }
        }


    }
 
    /// <summary>
    /// 全量から何位か調べます
    /// </summary>
    /// <param name="m"></param>
    public void searchMyRank(int m)
    {
        // Counts every player with a strictly greater value in the current mode's column, with no
        // limit of 100; that count is the player's zero-based position. Example: 250 higher gives
        // setObj(250, ...) and rank 251.
        NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("save_data");
        score_rank = 0;

        if (now_mode == 1)
        {
            query.WhereGreaterThan("tap_cnt", m);
        }
        else if (now_mode == 2)
        {
            query.WhereGreaterThan("max_dps2", m);
        }
        else if (now_mode == 3)
        {
            query.WhereGreaterThan("max_stage", m);
        }
        else
        {
            // Any mode other than 1 to 3 counts on del_enemy_cnt.
            query.WhereGreaterThan("del_enemy_cnt", m);
        }

        // Same kbn and del filters as the ranking query, but without excluding the player's
        // user_id.
        query.WhereEqualTo("kbn", 0);
        query.WhereNotEqualTo("del", 1);

        score_rank = 0;

        query.CountAsync((int count, NCMBException e) =>

        {
            if (e != null)
            {
                // On failure no row is added, but tapping and the close button are still restored
                // below.
                score_rank = -1;
            }
            else
            {
                score_rank = count;
            }


            //順位生成
            if (score_rank >= 0)
                setObj(score_rank, BattleManager.getInstance().getSaveData().user_name, m.ToString(), 1);

            //順位取得完了

            //押下可能に変更
            BattleManager.getInstance().setTapFlg(true);
            transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject.SetActive(true);


        });
    }
}
