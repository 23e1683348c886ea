/*
 * Runs a modal dialog that waits for a shared save-wait string on BattleManager, then offers to
 * load server data and reports the result. Start hides the buttons, fades and slides the panel in,
 * and starts serverLoad, which polls the string; its value picks the failure, no-data or confirm
 * layout. BattleManager's tap flag gates input: the dialog clears it while animating or waiting
 * and sets it again when taps are allowed, while the local tap_flg lets only one button be held at
 * a time. Confirming runs saveTap then saveWait, which spawn a db_kekka_def result dialog and
 * destroy this one; closing or declining slides the panel out through hideEnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadKakunin : MonoBehaviour {

    /// <summary>
    /// True while one of the ok, no or close buttons is held down; each press handler refuses a
    /// second press until the matching release clears it.
    /// </summary>
    public bool tap_flg;
    /// <summary>
    /// Outcome of serverLoad: stays -1 if no reply arrives within the wait, becomes 0 once the
    /// save-wait string turns non-empty.
    /// </summary>
    private int kbn;
    /// <summary>
    /// Prefab instantiated by saveWait to show the load result; the Text at Canvas/obj/info on the
    /// copy is overwritten with the message.
    /// </summary>
    public GameObject db_kekka_def;

    // Use this for initialization
    void Start() {
        // Starts in the failure case so a timeout in serverLoad needs no extra assignment.
        kbn = -1;
        //ボタン、テキストを非表示＆テキスト初期化
        BattleManager.getInstance().setTapFlg(false);
        gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject.SetActive(false);
        gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("no").gameObject.SetActive(false);
        gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject.SetActive(false);
        gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("zenkai").GetComponent<Text>().text = "";
        gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("info").GetComponent<Text>().text = "データを確認中です";

        //ダイアログ表示
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", 1f, "time", 0.2f, "onupdate", "showStart"));
        // Slides the panel to y 60 with an overshoot, while the 0.2 s ValueTo above drives
        // showStart to fade alpha from 0 to 1.
        iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("obj").gameObject, iTween.Hash("time", 0.3f, "y", 60, "easeType", iTween.EaseType.easeOutBack, "oncomplete", "showEnd", "oncompletetarget", this.gameObject));

        //se
        BattleManager.getInstance().playSe(0);

        StartCoroutine(serverLoad());
    }

    IEnumerator serverLoad() {
        //5秒待つ
        int cnt = 0;
        // 50 checks at 0.1 s each bound the wait to about 5 seconds; any non-empty value ends it
        // early.
        while (cnt < 5 * 10) {
            yield return new WaitForSeconds(0.1f);
            if (BattleManager.getInstance().getSaveWaitStr() != string.Empty) {
                kbn = 0;
                break;
            }
            cnt++;
        }
        // Re-enabled whether or not a reply came, so the close button shown in either layout can
        // be tapped.
        BattleManager.getInstance().setTapFlg(true);
        if (kbn == -1) {
            //通信失敗表示
            gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject.SetActive(true);
            gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("zenkai").gameObject.SetActive(false);
            gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("info").GetComponent<Text>().text = "通信に失敗しました\n通信環境を確認してから\nもう一度試してください。";
        } else if (kbn == 0) {
            //閉じるボタン表示
            gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject.SetActive(true);
            // A value of "0" means nothing is stored; any other non-empty value is printed as the
            // previous save time under the heading.
            if (BattleManager.getInstance().getSaveWaitStr() == "0") {
                //何もデータがないとき
                gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("zenkai").GetComponent<Text>().text = "";
                gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("info").GetComponent<Text>().text = "サーバーに保存されている\nデータはありません。";
            } else {
                //クラウドデータロード確認
                gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject.SetActive(true);
                gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("zenkai").GetComponent<Text>().text = "前回の保存日時\n" + BattleManager.getInstance().getSaveWaitStr();
                gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("info").GetComponent<Text>().text = "サーバーからデータを\nロードしますか？";
                // ok and no appear only in this confirm layout; the failure and no-data layouts
                // offer close alone.
                gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("no").gameObject.SetActive(true);
            }
        }
    }

    public void showStart(float f) {
        // iTween onupdate callback: f runs from 0 to 1 on open and from 1 to 0 on close and is
        // applied as the panel's CanvasGroup alpha.
        gameObject.transform.FindChild("Canvas").FindChild("obj").gameObject.GetComponent<CanvasGroup>().alpha = f;
    }
    public void showEnd() {
    }

    public void hideObj() {
        //明るさを戻す
        if (BattleManager.getInstance().getTapFlg()) {
            BattleManager.getInstance().setTapFlg(false);
            iTween.ValueTo(this.gameObject, iTween.Hash("delay", 0.1f, "from", 1d, "to", 0f, "time", 0.2f, "onupdate", "showStart"));
            // Slides the panel off to y 890; hideEnd runs when the move completes.
            iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("obj").gameObject, iTween.Hash("time", 0.3f, "y", 890, "easeType", iTween.EaseType.easeInBack, "oncomplete", "hideEnd", "oncompletetarget", this.gameObject));
            BattleManager.getInstance().playSe(0);
        }
    }
    public void hideEnd() {
        // Input is re-enabled before the dialog is destroyed so the screen underneath accepts taps
        // again.
        BattleManager.getInstance().setTapFlg(true);
        //自分自身を削除する
        GameObject.Destroy(gameObject);
    }

    public void onClick() {
        if (BattleManager.getInstance().getTapFlg() && tap_flg == false) {
            tap_flg = true;
            // Stopping any running tween on the button first keeps an unfinished shrink from
            // fighting this 1.1x grow.
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject, iTween.Hash("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
        }
    }
    public void unClick() {
        // No global flag check, so a release always returns the button to scale 1 even if input
        // was disabled mid-press.
        if (tap_flg == true) {
            tap_flg = false;
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject, iTween.Hash("time", 0.2f, "x", 1f, "y", 1f, "easeType", iTween.EaseType.easeOutBack));
        }
    }

    public void onOkClick() {
        if (BattleManager.getInstance().getTapFlg() && tap_flg == false) {
            tap_flg = true;
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject, iTween.Hash("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
        }
    }
    public void unOkClick() {
        if (tap_flg == true) {
            tap_flg = false;
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject, iTween.Hash("time", 0.2f, "x", 1f, "y", 1f, "easeType", iTween.EaseType.easeOutBack));
        }
    }
    public void saveTap() {
        if (BattleManager.getInstance().getTapFlg()) {
            BattleManager.getInstance().playSe(0);

            // Cleared first so saveWait cannot mistake the earlier reply, such as the save time
            // string, for the load result.
            BattleManager.getInstance().setSaveWaitStr(string.Empty);
            // Called with the saved user_id, an empty string and 1; saveWait then watches the
            // shared string for the outcome.
            BattleManager.getInstance().fukkiData(BattleManager.getInstance().getSaveData().user_id, string.Empty, 1);

            StartCoroutine(saveWait());
        }
    }
    IEnumerator saveWait() {
        // Blocks taps while the load is pending.
        BattleManager.getInstance().setTapFlg(false);
        //ボタン、テキストを非表示＆テキスト初期化
        gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject.SetActive(false);
        gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject.SetActive(false);
        gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("zenkai").GetComponent<Text>().text = "";
        gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("info").GetComponent<Text>().text = "データを読み込み中です。\nアプリを終了しないで\nください。";

        bool ok = false;

        //最大10秒待つ
        int cnt = 0;
        // Up to 100 checks at 0.1 s, about 10 seconds. "1" ends with success, "0" ends early as
        // failure, and any other value, empty included, keeps waiting until the timeout.
        while (cnt < 10 * 10) {
            yield return new WaitForSeconds(0.1f);
            if (BattleManager.getInstance().getSaveWaitStr() == "1") {
                ok = true;
                break;
            }
            if (BattleManager.getInstance().getSaveWaitStr() == "0") {
                break;
            }
            cnt++;
        }

        GameObject db_kekka;
        // Timeout and "0" both land here and show the same communication-failure message.
        if (ok == false) {
            db_kekka = GameObject.Instantiate(db_kekka_def);
            db_kekka.transform.FindChild("Canvas").FindChild("obj").FindChild("info").GetComponent<Text>().text = "通信に失敗しました\n通信環境を確認してから\nもう一度試してください。";
        } else {
            // dataFukugen runs only on success, before the result dialog is created.
            BattleManager.getInstance().dataFukugen();
            db_kekka = GameObject.Instantiate(db_kekka_def);
            db_kekka.transform.FindChild("Canvas").FindChild("obj").FindChild("info").GetComponent<Text>().text = "ロードに成功しました。";
        }
        // The result dialog is a separate object and stays after this one is destroyed.
        yield return new WaitForSeconds(0.1f);
        //自分自身を削除する
        Destroy(this.gameObject);
    }

    public void onNoClick() {
        if (BattleManager.getInstance().getTapFlg() && tap_flg == false) {
            tap_flg = true;
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("no").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("no").gameObject, iTween.Hash("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
        }
    }
    public void unNoClick() {
        if (tap_flg == true) {
            tap_flg = false;
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("no").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("no").gameObject, iTween.Hash("time", 0.2f, "x", 1f, "y", 1f, "easeType", iTween.EaseType.easeOutBack));
        }
    }
    /// <summary>
    /// Same close path as hideObj: clear the tap flag, fade and slide out, then hideEnd restores
    /// input and destroys the dialog.
    /// </summary>
    public void noTap() {
        if (BattleManager.getInstance().getTapFlg()) {
            BattleManager.getInstance().setTapFlg(false);
            iTween.ValueTo(this.gameObject, iTween.Hash("delay", 0.1f, "from", 1d, "to", 0f, "time", 0.2f, "onupdate", "showStart"));
            iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("obj").gameObject, iTween.Hash("time", 0.3f, "y", 890, "easeType", iTween.EaseType.easeInBack, "oncomplete", "hideEnd", "oncompletetarget", this.gameObject));
            BattleManager.getInstance().playSe(0);
        }
    }
}
