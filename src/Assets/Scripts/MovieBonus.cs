/*
 * Shows a bonus dialog whose texts setParam fills in Japanese when gengo_kbn is 1 and in English
 * otherwise, with cnt shown as "+cnt". okTap disables taps and attacks, then fades and slides the
 * info_bg panel out; hideReviewEnd re-enables both before destroying the dialog. onOkClick and
 * unOkClick only grow and shrink the Ok button.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MovieBonus : MonoBehaviour {

    /// <summary>
    /// Set on press and cleared on release so the Ok button grows once per touch.
    /// </summary>
    private bool tap_flg;

    void Start() {
    }

    public void setParam(int cnt) {
        Debug.Log(cnt);
        // Any gengo_kbn other than 1 gets the English texts.
        if (BattleManager.getInstance().getSaveData().gengo_kbn == 1) {
            gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("title").FindChild("Text").GetComponent<TextMeshProUGUI>().text = "広告視聴ボーナス";
            gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("bg2").FindChild("Text").GetComponent<Text>().text = "プリンセスストーンゲット！！";
            gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("bg2").FindChild("Text2").GetComponent<Text>().text = "+" + cnt;
        } else {
            gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("title").FindChild("Text").GetComponent<TextMeshProUGUI>().text = "Ad watch bonus";
            gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("bg2").FindChild("Text").GetComponent<Text>().text = "Princess Stone Get!";
            gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("bg2").FindChild("Text2").GetComponent<Text>().text = "+" + cnt;
        }
    }


    public void okTap() {
        // Both flags stay false until hideReviewEnd, so taps and attacks are blocked during the
        // exit animation.
        BattleManager.getInstance().setTapFlg(false);
        BattleManager.getInstance().setAttackFlg(false);
        // After 0.1 s, fades the panel alpha from 1 to 0 over 0.2 s through showReviewStart.
        iTween.ValueTo(this.gameObject, iTween.Hash("delay", 0.1f, "from", 1d, "to", 0f, "time", 0.2f, "onupdate", "showReviewStart"));
        iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("info_bg").gameObject, iTween.Hash("time", 0.3f, "y", 980, "easeType", iTween.EaseType.easeInBack, "oncomplete", "hideReviewEnd", "oncompletetarget", this.gameObject));
        BattleManager.getInstance().playSe(0);
    }


    public void showReviewStart(float f) {
        gameObject.transform.FindChild("Canvas").FindChild("info_bg").GetComponent<CanvasGroup>().alpha = f;
    }

    public void hideReviewEnd() {
        // Both flags are restored before the dialog is destroyed.
        BattleManager.getInstance().setTapFlg(true);
        BattleManager.getInstance().setAttackFlg(true);
        //自分自身を削除する
        GameObject.Destroy(gameObject);
    }


    public void onOkClick() {
        // Grows the button only while taps are enabled and nothing is held; unOkClick undoes it
        // without checking the global flag.
        if (BattleManager.getInstance().getTapFlg() && tap_flg == false) {
            tap_flg = true;
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("info_bg").transform.FindChild("Ok").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("info_bg").transform.FindChild("Ok").gameObject, iTween.Hash("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
        }
    }
    public void unOkClick() {
        if (tap_flg == true) {
            tap_flg = false;
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("info_bg").transform.FindChild("Ok").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("info_bg").transform.FindChild("Ok").gameObject, iTween.Hash("time", 0.2f, "x", 1f, "y", 1f, "easeType", iTween.EaseType.easeOutBack));
        }
    }
}
