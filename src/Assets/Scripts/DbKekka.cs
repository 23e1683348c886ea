/*
 * Shows a result panel that fades and slides in with a sound. On hideKekka it fades and slides
 * away, then destroys itself. BattleManager's tap flag is off during each slide and back on in
 * showEnd and hideEnd. tap_flg only drives the close button's grow-on-press and shrink-on-release
 * feedback.
 */
using UnityEngine;

/// <summary>
/// Db kekka.
/// </summary>
public class DbKekka : MonoBehaviour {

    /// <summary>
    /// Tap flag.
    /// </summary>
    bool tap_flg;

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start() {

        // Blocks taps until showEnd runs at the end of the 0.3 s slide to y 60.
        BattleManager.getInstance().setTapFlg(false);

        // 背景透過0.2秒はっかりー
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1.0F, "time", 0.2f, "onupdate", "showStart"));

        // 0.3秒で移動
        iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("obj").gameObject, iTween.Hash("time", 0.3f, "y", 60, "easeType", iTween.EaseType.easeOutBack, "oncomplete", "showEnd", "oncompletetarget", this.gameObject));

        BattleManager.getInstance().playSe(0);
    }
    /// <summary>
    /// Shows the start.
    /// </summary>
    /// <param name="f">The floating point number.</param>
    public void showStart(float f) {
        // Panel alpha, from 0 to 1 on show and from 1 to 0 on hide.
        gameObject.transform.FindChild("Canvas").FindChild("obj").gameObject.GetComponent<CanvasGroup>().alpha = f;
    }

    /// <summary>
    /// Shows the end.
    /// </summary>
    public void showEnd() {
        BattleManager.getInstance().setTapFlg(true);
    }

    /// <summary>
    /// Hides the kekka.
    /// </summary>
    public void hideKekka() {

        // Ignored while a slide is running, so the exit starts only once.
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
    /// Hides the end.
    /// </summary>
    public void hideEnd() {
        // Restores the shared tap flag before destroying, so taps elsewhere work again.
        BattleManager.getInstance().setTapFlg(true);
        Destroy(gameObject);
    }

    /// <summary>
    /// バツボタンが押された時.
    /// </summary>
    public void onClick() {

        if (BattleManager.getInstance().getTapFlg()) {
            // A held press is not counted twice; unClick clears it and shrinks the button back.
            if(!tap_flg) {
                tap_flg = true;
                iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject);
                iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject, iTween.Hash("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
            }
        }
    }

    /// <summary>
    /// バツボタン離す.
    /// </summary>
    public void unClick() {
        if (tap_flg) {
            tap_flg = false;
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject, iTween.Hash("time", 0.2f, "x", 1.0F, "y", 1.0F, "easeType", iTween.EaseType.easeOutBack));
        }
    }
}
