/*
 * Shows a modal panel asking the player for a review over the running game. Start saves
 * BattleManager's tap, attack and enemy_taosenai flags, blocks tapping and attacking, sets
 * enemy_taosenai_flg, and slides the info_bg panel in; tapping is allowed again once the slide
 * ends. No and the close button animate the panel out, while OK records hyouka_kbn = 5 and opens
 * an external page without the exit animation. Both paths end in hideReviewEnd, which puts the
 * saved flags back and destroys the panel. The press and release handlers scale the Close, Ok and
 * No buttons and share one tap_flg, so only one can look pressed at a time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class Review : MonoBehaviour {

    /// <summary>
    /// These hold the BattleManager state from before the panel opened so hideReviewEnd can restore
    /// it as it was rather than forcing it on.
    /// </summary>
    public bool w_tap_flg =false;
    public bool w_attack_flg = false;
    public bool w_taosenai_flg = false;
    //ボタンタップフラグ
    public bool tap_flg = false;

	// Use this for initialization
	void Start () {

        //制御フラグ保持
        w_tap_flg = BattleManager.getInstance().getTapFlg();
        w_attack_flg = BattleManager.getInstance().getAttackFlg();
        w_taosenai_flg = BattleManager.getInstance().enemy_taosenai_flg;


        // Tapping stays blocked while the panel slides in; showReviewEnd turns it back on.
        BattleManager.getInstance().setTapFlg(false);
        BattleManager.getInstance().setAttackFlg(false);
        // Held at true while the panel is open and restored to the saved value on close.
        BattleManager.getInstance().enemy_taosenai_flg = true;

        // The panel starts transparent; ValueTo drives showReviewStart from 0 to 1 over 0.2
        // seconds.
        gameObject.transform.FindChild("Canvas").FindChild("info_bg").GetComponent<CanvasGroup>().alpha = 0;

        iTween.ValueTo(this.gameObject, iTween.Hash(
                "from", 0,
             "to", 1f,
            "time", 0.2f,
            "onupdate", "showReviewStart"
        ));

        // Slides the panel to y = 60 with an overshoot, and enables taps only when the slide ends.
        iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("info_bg").gameObject, iTween.Hash(
         "time", 0.3f,
         "y", 60,
         "easeType", iTween.EaseType.easeOutBack,
         "oncomplete", "showReviewEnd",
         "oncompletetarget", this.gameObject
       ));
        BattleManager.getInstance().playSe(0);

    }

    public void showReviewStart(float f)
    {
        gameObject.transform.FindChild("Canvas").FindChild("info_bg").GetComponent<CanvasGroup>().alpha = f;
    }

    public void showReviewEnd()
    {
        BattleManager.getInstance().setTapFlg(true);
    }


    //メッセージ消す時

    public void tapClose()
    {
        // Accepted only when tapping is allowed; the flag is turned off at once so a second tap
        // can't start a second close.
        if (BattleManager.getInstance().getTapFlg() == true)
        {
            BattleManager.getInstance().setTapFlg(false);

            iTween.ValueTo(this.gameObject, iTween.Hash(
                "delay", 0.1f,
                "from", 1.0,
                "to", 0f,
                "time", 0.2f,
                "onupdate", "showReviewStart"
            ));

            // Slides out to y = 980 while fading after a 0.1 second delay; hideReviewEnd runs when
            // the move ends.
            iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("info_bg").gameObject, iTween.Hash(
             "time", 0.3f,
             "y", 980,
             "easeType", iTween.EaseType.easeInBack,
             "oncomplete", "hideReviewEnd",
             "oncompletetarget", this.gameObject
           ));

            BattleManager.getInstance().playSe(0);
        }
    }

    //×ボタンタップ時アイテム拡大

    public void onCloseClick()
    {
        if (BattleManager.getInstance().getTapFlg() == true && tap_flg == false)
        {
            tap_flg = true;
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("close").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("close").gameObject, iTween.Hash(
            "time", 0.2f,
                  "x", 1.1f,
                  "y", 1.1f,
            "easeType", iTween.EaseType.easeOutBack));
        }
    }
    //×ボタンタッチ離した時アイテム縮小
    public void unCloseClick()
    {
        if (tap_flg == true)
        {
            tap_flg = false;
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("close").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("close").gameObject, iTween.Hash(
            "time", 0.2f,
                  "x", 1f,
                  "y", 1f,
            "easeType", iTween.EaseType.easeOutBack));
        }
    }

    public void hideReviewEnd()
    {
        // Restores the saved values exactly, so if tapping was off before the panel opened it
        // stays off.
        BattleManager.getInstance().setTapFlg(w_tap_flg);
        BattleManager.getInstance().setAttackFlg(w_attack_flg);
        BattleManager.getInstance().enemy_taosenai_flg = w_taosenai_flg;

        Destroy(this.gameObject);

    }


    //OKボタンタップ時
    public void okTap()
    {
        if (BattleManager.getInstance().getTapFlg() == true)
        {
            // Records 5 in the save data's hyouka_kbn before closing.
            BattleManager.getInstance().getSaveData().hyouka_kbn = 5;
            // Closes at once without the exit animation; Destroy takes effect at the end of the
            // frame, so the sound and the link below still run.
            hideReviewEnd();
            BattleManager.getInstance().playSe(0); 

            //遷移
            Application.OpenURL("https://apps.example/url/review.html");

        }
    }

    //OKボタンタップ時アイテム拡大

    public void onOkClick()
    {
        if (BattleManager.getInstance().getTapFlg() == true && tap_flg == false)
        {
            tap_flg = true;
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("Ok").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("Ok").gameObject, iTween.Hash(
            "time", 0.2f,
                  "x", 1.1f,
                  "y", 1.1f,
            "easeType", iTween.EaseType.easeOutBack));
        }
    }
    //OKボタンタッチ離した時アイテム縮小
    public void unOkClick()
    {
        if (tap_flg == true)
        {
            tap_flg = false;
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("Ok").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("Ok").gameObject, iTween.Hash(
            "time", 0.2f,
                  "x", 1f,
                  "y", 1f,
            "easeType", iTween.EaseType.easeOutBack));
        }
    }

    //Noボタンタップ時↓
    public void noTap()
    {
        if (BattleManager.getInstance().getTapFlg() == true)
        {
            // tapClose checks the tap flag again and runs the animated close.
            tapClose();
        }
    }

    //NOボタンタップ時アイテム拡大

    public void onNoClick()
    {
        if (BattleManager.getInstance().getTapFlg() == true && tap_flg == false)
        {
            tap_flg = true;
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("No").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("No").gameObject, iTween.Hash(
            "time", 0.2f,
                  "x", 1.1f,
                  "y", 1.1f,
            "easeType", iTween.EaseType.easeOutBack));
        }
    }
    //NOタッチ離した時アイテム縮小
    public void unNoClick()
    {
        if (tap_flg == true)
        {
            tap_flg = false;
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("No").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("No").gameObject, iTween.Hash(
            "time", 0.2f,
                  "x", 1f,
                  "y", 1f,
            "easeType", iTween.EaseType.easeOutBack));
        }
    }

}
