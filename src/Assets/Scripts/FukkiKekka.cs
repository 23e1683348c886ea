/*
 * A popup that looks up a player's save data on a server with an id and password and, if the
 * player agrees, restores it. setParam hides the buttons, shows a checking message, animates the
 * panel in and starts serverLoad, which polls BattleManager's save-wait string: empty means no
 * reply yet, "0" means nothing was found, and any other value means data was found, so the ok and
 * no buttons appear. okTap clears that string, sends the restore request and polls again in
 * serverLoad2; on success fukkiOk runs the backup, server delete and save commit in timed steps.
 * BattleManager's tap flag gates input while the dialog is busy.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class FukkiKekka : MonoBehaviour
{
    /// <summary>
    /// True between a button's press handler and its release handler. It is shared by close, ok and
    /// no, so while one is held down the others ignore presses.
    /// </summary>
    private bool tap_flg;
    /// <summary>
    /// Kept from setParam so that okTap can pass the same credentials to fukkiData.
    /// </summary>
    private string id;
    private string pass;
    /// <summary>
    /// Polling result: -1 means no reply arrived within the wait, and 0 means a reply arrived.
    /// </summary>
    private int kbn = -1;

    // Use this for initialization
    void Start()
    {

    }

    //set
    public void setParam(string wid, string wpass)
    {
        // Blocks tap-gated actions while the dialog opens; showEnd turns taps back on when the
        // slide-in completes, and serverLoad does so again once polling ends.
        BattleManager.getInstance().setTapFlg(false);

        id = wid;
        pass = wpass;

        if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
        {

        }
        else
        {
            // For gengo_kbn 1 the button labels keep the text they already have; any other
            // language value gets English labels.
            gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("ok").FindChild("Button").FindChild("Text").GetComponent<Text>().text = "Recovery";
            gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("no").FindChild("Button").FindChild("Text").GetComponent<Text>().text = "Cancel";
        }
        // All three buttons start hidden, and serverLoad shows only the ones that fit the server's
        // answer.
        gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject.SetActive(false);
        gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject.SetActive(false);
        gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("no").gameObject.SetActive(false);

        if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
        {
            gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("info").GetComponent<Text>().text = "復元データを確認中です";
        }
        else
        {
            gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("info").GetComponent<Text>().text = "Checking recovery data";
        }

        // Fades the CanvasGroup alpha from 0 to 1 over 0.2 s through showStart while the panel
        // slides to y 60 over 0.3 s.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1.0f, "time", 0.2f, "onupdate", "showStart"));
        iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("obj").gameObject, iTween.Hash("time", 0.3f, "y", 60, "easeType", iTween.EaseType.easeOutExpo, "oncomplete", "showEnd", "oncompletetarget", gameObject));

        // Polling starts at once and runs alongside the open animation.
        StartCoroutine(serverLoad());
    }

    //サーバーからの結果を待つ
    private IEnumerator serverLoad()
    {
        // Up to 50 checks, 0.1 s apart, give the server about 5 s. Any non-empty string counts as
        // a reply; on timeout kbn stays -1.
        for (int a = 0; a < 50; a++)
        {
            yield return new WaitForSeconds(0.1f);
            if (BattleManager.getInstance().getSaveWaitStr() != string.Empty)
            {
                kbn = 0;
                break;
            }
        }

        // Taps are re-enabled whatever the outcome, so the close button shown below can respond.
        BattleManager.getInstance().setTapFlg(true);

        // Timeout: only close is offered, with a message to check the connection.
        if (kbn == -1)
        {
            gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject.SetActive(true);
            gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject.SetActive(false);
            gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("no").gameObject.SetActive(false);

            if(BattleManager.getInstance().getSaveData().gengo_kbn == 1)
            {
                gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("info").GetComponent<Text>().text = "通信に失敗しました\n通信環境を確認してから\nもう一度試してください。";
            }
            else
            {
                gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("info").GetComponent<Text>().text = "Communication failed.\nPlease check the communication\nenvironment and try again.";
            }
        }
        else if (kbn == 0)
        {
            gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject.SetActive(true);

            // A reply of "0" means no data was found, so again only close is offered.
            if (BattleManager.getInstance().getSaveWaitStr() == "0")
            {
                //ダメだった
                gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject.SetActive(false);
                gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("no").gameObject.SetActive(false);


                if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
                {
                    gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("info").GetComponent<Text>().text = "復元可能なデータが見つかりませんでした。\nユーザーID、パスワードをもう一度確認してください。\nどちらも間違いない場合はお手数ですが、お問い合わせから連絡してください。";
                }
                else
                {
                    gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("info").GetComponent<Text>().text = "No recovery data was found.\nPlease check user ID and\npassword again.\nSorry to trouble you both\nif you do not mistake,\nplease contact us from inquiries.";
                }
            }
            else
            {
                // Any other reply is treated as found data, and the reply text itself is placed in
                // front of the confirmation message.
                gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject.SetActive(true);
                gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("no").gameObject.SetActive(true);

                if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
                {
                    gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("info").GetComponent<Text>().text = BattleManager.getInstance().getSaveWaitStr() + "のデータが\n見つかりました。\n復元しますか？";
                }
                else
                {
                    gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("info").GetComponent<Text>().text = BattleManager.getInstance().getSaveWaitStr() + "Data found.\nDo you want to recovery it?";
                }
            }
        }
    }


    //アニメーション
    public void showStart(float f)
    {
        // iTween calls this every frame with the current tween value; the same method drives the
        // fade in (0 to 1) and the fade out (1 to 0).
        gameObject.transform.FindChild("Canvas").FindChild("obj").gameObject.GetComponent<CanvasGroup>().alpha = f;
    }
    //アニメーション終わり
    public void showEnd()
    {
        // Called when the slide-in move completes.
        BattleManager.getInstance().setTapFlg(true);
    }
    //アニメーション
    public void hideKekka()
    {
        // Acts only while taps are enabled, and disables them at once so a repeated call cannot
        // start a second hide. After 0.1 s the panel fades out and slides to y 890, then hideEnd
        // runs.
        if (BattleManager.getInstance().getTapFlg())
        {
            BattleManager.getInstance().setTapFlg(false);

            iTween.ValueTo(gameObject, iTween.Hash("delay", 0.1f, "from", 1.0, "to", 0f, "time", 0.2f, "onupdate", "showStart"));
            iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("obj").gameObject, iTween.Hash("time", 0.3f, "y", 890, "easeType", iTween.EaseType.easeInExpo, "oncomplete", "hideEnd", "oncompletetarget", gameObject));

            BattleManager.getInstance().playSe(0);
        }
    }
    //アニメーション
    public void hideEnd()
    {
        // The tap flag lives on BattleManager and outlives this object, so it must be set back to
        // true before Destroy or input elsewhere would stay blocked.
        BattleManager.getInstance().setTapFlg(true);
        Destroy(gameObject);
    }

    //ボタン処理
    public void onCloseClick()
    {
        // Press feedback only: the close button grows to 1.1 scale. The dialog itself is closed
        // elsewhere, for example by hideKekka.
        if (BattleManager.getInstance().getTapFlg() && !tap_flg)
        {
            tap_flg = true;
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject, iTween.Hash("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutExpo));
        }
    }
    public void unCloseClick()
    {
        // Returns the button to scale 1 only if a matching press was recorded.
        if (tap_flg)
        {
            tap_flg = false;
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject, iTween.Hash("time", 0.2f, "x", 1f, "y", 1f, "easeType", iTween.EaseType.easeOutExpo));
        }
    }

    //復元が可能
    public void okTap()
    {
        // Runs the restore. The tap flag stays false until serverLoad2 or fukkiOk sets it back, so
        // the user cannot act during the restore.
        if (BattleManager.getInstance().getTapFlg())
        {
            BattleManager.getInstance().setTapFlg(false);

            BattleManager.getInstance().playSe(0);

            //一回ダメだった時をリセットする
            BattleManager.getInstance().setSaveWaitStr(string.Empty);

            // All buttons are hidden while restoring, so only the status text is visible.
            gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject.SetActive(false);
            gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject.SetActive(false);
            gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("no").gameObject.SetActive(false);


            if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
            {
                gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("info").GetComponent<Text>().text = "データ復元中です。\nアプリを終了しないでください。";
            }
            else
            {
                gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("info").GetComponent<Text>().text = "Data is being recovery.\nPlease do not close the\napplication.";
            }

            // The background becomes fully opaque black during the restore; fukkiOk lowers its
            // alpha to 64/255 afterwards.
            transform.FindChild("Canvas").FindChild("bg").GetComponent<Image>().color = new Color(0, 0, 0, 1);

            // Sends the restore request; its result comes back through the save-wait string that
            // serverLoad2 polls.
            BattleManager.getInstance().fukkiData(id, pass);

            // serverLoad left kbn at 0 when its reply arrived, so it must be reset here or a
            // timeout in serverLoad2 would be read as a reply.
            kbn = -1;

            StartCoroutine(serverLoad2());
        }
    }
    //サーバーからの結果を待つ
    private IEnumerator serverLoad2()
    {
        // Same 50 × 0.1 s polling as serverLoad.
        for (int a = 0; a < 50; a++)
        {
            yield return new WaitForSeconds(0.1f);
            if (BattleManager.getInstance().getSaveWaitStr() != string.Empty)
            {
                kbn = 0;
                break;
            }
        }

        if (kbn == -1)
        {
            gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject.SetActive(true);
            gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject.SetActive(false);
            gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("no").gameObject.SetActive(false);

            if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
            {
                gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("info").GetComponent<Text>().text = "通信に失敗しました\n通信環境を確認してから\nもう一度試してください。";
            }
            else
            {
                gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("info").GetComponent<Text>().text = "Communication failed.\nPlease check the communication\nenvironment and try again.";
            }
            BattleManager.getInstance().setTapFlg(true);
        }
        else if (kbn == 0)
        {
            // After a restore request, "0" is treated as an error, and close lets the user leave.
            if (BattleManager.getInstance().getSaveWaitStr() == "0")
            {
                //完了してるけど０　エラー
                gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject.SetActive(true);
                gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject.SetActive(false);
                gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("no").gameObject.SetActive(false);

                if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
                {
                    gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("info").GetComponent<Text>().text = "エラーが発生しました。\n再度実行してください。";
                }
                else
                {
                    gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("info").GetComponent<Text>().text = "An error occurred.\nPlease re-execute.";
                }
                BattleManager.getInstance().setTapFlg(true);
            }
            else
            {
                // Success: ok and no stay hidden, and taps stay disabled until fukkiOk finishes.
                gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject.SetActive(false);
                gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("no").gameObject.SetActive(false);

                //現在のデータを復元データに置き換える
                BattleManager.getInstance().dataFukugen();
                
                // The remaining steps run on fixed timers rather than waiting for replies.
                StartCoroutine(fukkiOk());
            }
        }
    }

    /// <summary>
    /// Waits 2 s, backs up the restored data, waits 1 s, deletes the server copy, and waits 1 s
    /// more before showing the result. Backup comes before deletion so it can still authenticate
    /// with the same id and password. No result from either call is checked.
    /// </summary>
    private IEnumerator fukkiOk()
    {
        yield return new WaitForSeconds(2.0f);

        BattleManager.getInstance().dataBackUpAuto();//dataFukugenで作ったデータのバックアップ（この時はserverファイルは消してないので、同じidとpassで認証してるはず）

        yield return new WaitForSeconds(1.0f);

        BattleManager.getInstance().dataFukkiDel();//serverのデータは消しておく

        yield return new WaitForSeconds(1.0f);

        // Close appears only after both server steps have been issued.
        gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject.SetActive(true);


        if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
        {
            gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("info").GetComponent<Text>().text = "データを復元しました。";
        }
        else
        {
            gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("info").GetComponent<Text>().text = "Recoveryed the data.";
        }
        // The final message uses font size 36 and is moved to world position (0, 60).
        gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("info").GetComponent<Text>().fontSize = 36;
        gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("info").transform.position = new Vector2(0.0f, 60.0f);

        // The background returns to semi-transparent now that the restore is done.
        transform.FindChild("Canvas").FindChild("bg").GetComponent<Image>().color = new Color(0, 0, 0, 64f / 255f);


        BattleManager.getInstance().saveComit();//これセーブ作られる

        //追加分への対応
        //最新のナカマガ足りなかったら
        for (int a = 13; a >= 0;a-- ){
            if (BattleManager.getInstance().getSaveData().nakama_lv_up_cnt[a] > 0)
            {
                PlayerPrefs.SetInt("KEY_LOAD_CHARA_SHOW_CNT", (a+1));
                PlayerPrefs.Save();
                break;
            }
        }

        // A short pause, then taps are re-enabled so close can be pressed.
        yield return new WaitForSeconds(0.2f);
        BattleManager.getInstance().setTapFlg(true);
    }

    /// <summary>
    /// Press feedback for ok, following the same pattern as close; the restore itself is started by
    /// okTap.
    /// </summary>
    public void onOkClick()
    {
        if (BattleManager.getInstance().getTapFlg() && !tap_flg)
        {
            tap_flg = true;
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject, iTween.Hash("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutExpo));
        }
    }
    /// <summary>
    /// Undoes the ok press scale, but only if the press was recorded.
    /// </summary>
    public void unOkClick()
    {
        if (tap_flg)
        {
            tap_flg = false;
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject, iTween.Hash("time", 0.2f, "x", 1f, "y", 1f, "easeType", iTween.EaseType.easeOutExpo));
        }
    }
    /// <summary>
    /// Press feedback for no, following the same pattern and sharing the same tap_flg.
    /// </summary>
    public void onNoClick()
    {
        if (BattleManager.getInstance().getTapFlg() && !tap_flg)
        {
            tap_flg = true;
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("no").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("no").gameObject, iTween.Hash("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutExpo));
        }
    }
    /// <summary>
    /// Undoes the no press scale, but only if the press was recorded.
    /// </summary>
    public void unNoClick()
    {
        if (tap_flg)
        {
            tap_flg = false;
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("no").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("no").gameObject, iTween.Hash("time", 0.2f, "x", 1f, "y", 1f, "easeType", iTween.EaseType.easeOutExpo));
        }
    }
}
