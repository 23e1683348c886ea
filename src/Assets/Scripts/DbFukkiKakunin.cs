/*
 * Runs a data-recovery dialog. It fades and slides its panel in, lets the user press and release
 * its close, OK and no buttons, and then either submits an ID and password or slides away and
 * destroys itself. BattleManager's shared tap flag is switched off for each slide and back on in
 * showEnd or hideEnd, so taps are ignored while the panel moves. The local tap_flg drives the
 * button press look: a button grows to 1.1 on press and returns to 1.0 on release. saveTap reads
 * the two input fields, opens the result dialog from db_kekka_def with them, and then starts the
 * check in BattleManager.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Db fukki kakunin.
/// </summary>
public class DbFukkiKakunin : MonoBehaviour {

    /// <summary>
    /// Tap flag.
    /// </summary>
    bool tap_flg;

    /// <summary>
    /// Db kekka def.
    /// </summary>
    public GameObject db_kekka_def;

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start() {
        // For any language setting other than 1, replaces both button labels and the info text
        // with English; with 1 the scene's own texts stay.
        if (BattleManager.getInstance().getSaveData().gengo_kbn != 1) {
            gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("ok").FindChild("Button").FindChild("Text").
                GetComponent<Text>().text = "Recovery";
            gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("no").FindChild("Button").FindChild("Text").
                GetComponent<Text>().text = "Cancel";
			gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("info").
                GetComponent<Text>().text = "If you can not continue due to data corruption etc, please inquire from user ID, other details as much as possible please contact us.\nWe will respond in 1 to 5 business days.\nPlease be able to receive mail from info@support-desk.example.\nIf restoration is possible, we will contact you via e-mail.\nPlease enter the ID and password stated in the mail and press the Recovery button.";
        }

        // Blocks taps until showEnd runs at the end of the 0.3 s slide to y 60.
        BattleManager.getInstance().setTapFlg(false);

        // 背景透過0.2秒はっかりー
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1.0F, "time", 0.2f, "onupdate", "showStart"));

        // 0.3秒で移動
        iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("obj").gameObject, iTween.Hash("time", 0.3f, "y", 60, "easeType", iTween.EaseType.easeOutBack, "oncomplete", "showEnd", "oncompletetarget", this.gameObject));
    }
    /// <summary>
    /// Shows the start.
    /// </summary>
    /// <param name="f">The floating point number.</param>
    public void showStart(float f) {
        // Alpha of the panel's CanvasGroup, driven from 0 to 1 on show and from 1 to 0 on hide.
        gameObject.transform.FindChild("Canvas").FindChild("obj").gameObject.GetComponent<CanvasGroup>().alpha = f;
    }

    /// <summary>
    /// Shows the end.
    /// </summary>
    public void showEnd() {
        BattleManager.getInstance().setTapFlg(true);
    }

    /// <summary>
    /// Hides the object.
    /// </summary>
    public void hideObj() {

        // Does nothing while a slide is running, so a double tap cannot start two exit animations.
        if (BattleManager.getInstance().getTapFlg()) {
            BattleManager.getInstance().setTapFlg(false);

            // 背景透過0.2秒はっかりー
            iTween.ValueTo(gameObject, iTween.Hash("delay", 0.1F, "from", 1.0, "to", 0F, "time", 0.2f, "onupdate", "showStart"));

            // 0.3秒で移動
            iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("obj").gameObject, iTween.Hash("time", 0.3f, "y", 890, "easeType", iTween.EaseType.easeInBack, "oncomplete", "hideEnd", "oncompletetarget", this.gameObject));

            BattleManager.getInstance().playSe(0);
        }
    }
    /// <summary>
    /// 隠す終了
    /// </summary>
    public void hideEnd() {
        // Turns taps back on before destroying. The flag lives in BattleManager and would
        // otherwise stay off after the dialog is gone.
        BattleManager.getInstance().setTapFlg(true);
        Destroy(gameObject);
    }

    /// <summary>
    /// 閉じるボタンが押された時.
    /// </summary>
    public void onCloseClick() {

        if (BattleManager.getInstance().getTapFlg()) {
            // Only a first press counts; the growth is undone by a release method.
            if (!tap_flg) {
                tap_flg = true;
                // Stops any running scale tween so the new one starts from the button's current
                // size.
                iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject);
                iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject, iTween.Hash("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
            }
        }
    }

    /// <summary>
    /// 閉じるボタン離す.
    /// </summary>
    public void unCloseClick() {
        // Acts only after a counted press, so a release with no press before it changes nothing.
        if (tap_flg) {
            tap_flg = false;
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject, iTween.Hash("time", 0.2f, "x", 1.0F, "y", 1.0F, "easeType", iTween.EaseType.easeOutBack));
        }
    }

    /// <summary>
    /// Ons the ok click.
    /// </summary>
    public void onOkClick() {
        if (BattleManager.getInstance().getTapFlg()) {
            if (!tap_flg) {
                tap_flg = true;
                iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject);
                iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject, iTween.Hash("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
            }
        }
    }

    /// <summary>
    /// OKボタン離す.
    /// </summary>
    public void unOkClick() {
        if (tap_flg) {
            tap_flg = false;
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject, iTween.Hash("time", 0.2f, "x", 1.0F, "y", 1.0F, "easeType", iTween.EaseType.easeOutBack));
        }
    }

    /// <summary>
    /// 復帰タップ.
    /// </summary>
    public void saveTap() {
        // Unlike the hide paths, this leaves the tap flag on.
        if (BattleManager.getInstance().getTapFlg()) {
            BattleManager.getInstance().playSe(0);

            // Clears BattleManager's save-wait state before the new check begins.
            BattleManager.getInstance().setSaveWaitFlg(0);
            BattleManager.getInstance().setSaveWaitStr(string.Empty);

            // 復帰完了TAP
            string id_str = gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("id").GetComponent<InputField>().text;
            string pass_str = gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("pass").GetComponent<InputField>().text;

            // The result dialog gets the ID and password before checkSaveData is called.
            GameObject obj = Instantiate(db_kekka_def);
            obj.GetComponent<FukkiKekka>().setParam(id_str, pass_str);

            BattleManager.getInstance().checkSaveData(id_str, pass_str);
        }
    }

    /// <summary>
    /// NOボタンが押された時.
    /// </summary>
    public void onNoClick() {
        if (BattleManager.getInstance().getTapFlg()) {
            if (!tap_flg) {
                tap_flg = true;
                iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("no").gameObject);
                iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("no").gameObject, iTween.Hash("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
            }
        }
    }

    /// <summary>
    /// NOボタン離す.
    /// </summary>
    public void unNoClick() {
        if (tap_flg) {
            tap_flg = false;
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("no").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("no").gameObject, iTween.Hash("time", 0.2f, "x", 1.0F, "y", 1.0F, "easeType", iTween.EaseType.easeOutBack));
        }
    }

    /// <summary>
    /// いやよタップ.
    /// </summary>
    public void noTap() {

        // Same exit as hideObj: the fade starts after 0.1 s, the panel slides to y 890, then
        // hideEnd runs.
        if (BattleManager.getInstance().getTapFlg()) {
            BattleManager.getInstance().setTapFlg(false);

            // 背景透過0.2秒
            iTween.ValueTo(gameObject, iTween.Hash("delay", 0.1F, "from", 1.0, "to", 0F, "time", 0.2f, "onupdate", "showStart"));

            // 0.3秒で移動
            iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("obj").gameObject, iTween.Hash("time", 0.3f, "y", 890, "easeType", iTween.EaseType.easeInBack, "oncomplete", "hideEnd", "oncompletetarget", this.gameObject));

            BattleManager.getInstance().playSe(0);
        }
    }
}
