/*
 * Runs a modal panel under Canvas/PolicyMenuBg that offers a video ad, with OK, No and close
 * buttons. When the video type is 1, Start fills in Japanese or English labels; it then fades the
 * panel in and slides it to y 50 while BattleManager's global tap flag is off. Each button has a
 * press handler that plays a sound and enlarges it, a release handler that shrinks it back, and a
 * tap handler that acts. OK calls showMovie_ and destroys the panel, while close and No slide it
 * out and destroy it in closeEnd.
 */
using UnityEngine;
using UnityEngine.UI;

public class DougaKakunin : MonoBehaviour {
    /// <summary>
    /// Local press flag shared by all three buttons: while one is held down, presses on the others
    /// are ignored until its release handler clears the flag.
    /// </summary>
    bool tap_flg = false;

    void Start () {
        // For any other video type, the labels keep the text the panel already has.
        if(BattleManager.getInstance().getDougaType() == 1)
        {
            // gengo_kbn 1 selects the Japanese texts; any other value uses English.
            if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
            {
                transform.FindChild("Canvas").FindChild("PolicyMenuBg").FindChild("text").GetComponent<Text>().text = "動画広告を見て\nプリンセスストーンを\n30～80個GET！！\n\n※スマホの本体設定に応じたボリュームの音声が流れます。\n音を出さない場合は本体のボリュームを変更してください。";
                transform.FindChild("Canvas").FindChild("PolicyMenuBg").FindChild("ok").FindChild("Text").GetComponent<Text>().text = "広告を見る";
                transform.FindChild("Canvas").FindChild("PolicyMenuBg").FindChild("no").FindChild("Text").GetComponent<Text>().text = "閉じる";
            }
            else
            {
                transform.FindChild("Canvas").FindChild("PolicyMenuBg").FindChild("text").GetComponent<Text>().text = "Watch video ads \nand 30 to 80 \nPrincess Stones GET!\n※Sound flows";
                transform.FindChild("Canvas").FindChild("PolicyMenuBg").FindChild("ok").FindChild("Text").GetComponent<Text>().text = "Watch ad";
                transform.FindChild("Canvas").FindChild("PolicyMenuBg").FindChild("no").FindChild("Text").GetComponent<Text>().text = "Close";
            }
        }


        // Alpha starts at 0 so that the fade-in tween below begins from an invisible panel.
        transform.FindChild("Canvas").FindChild("PolicyMenuBg").GetComponent<CanvasGroup>().alpha = 0;

        // Taps stay blocked until the slide-in finishes and startEnd sets the flag again, so no
        // button can act on a panel that is still moving.
        BattleManager.getInstance().setTapFlg(false);
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.2f, "onupdate", "fade"));
        iTween.MoveTo(transform.FindChild("Canvas").FindChild("PolicyMenuBg").gameObject, iTween.Hash("time", 0.4f, "y", 50, "easeType", iTween.EaseType.easeOutBack, "oncomplete", "startEnd", "oncompletetarget", gameObject));



    }

    //閉じるボタン　タップ
    public void closeOnClick()
    {
        // A press counts only when global taps are enabled and no button of this panel is already
        // held.
        if (BattleManager.getInstance().getTapFlg())
        {
            if (!tap_flg)
            {
                tap_flg = true;
                BattleManager.getInstance().playSe(0);

                iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("PolicyMenuBg").FindChild("close").gameObject);
                iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("PolicyMenuBg").FindChild("close").gameObject, iTween.Hash("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
            }
        }
    }

    //閉じるボタン　タップはずし
    public void closeUnClick()
    {
        // A release only undoes a press that was registered, so a release without a press does not
        // rescale the button.
        if (tap_flg)
        {
            tap_flg = false;

            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("PolicyMenuBg").FindChild("close").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("PolicyMenuBg").FindChild("close").gameObject, iTween.Hash("time", 0.2f, "x", 1f, "y", 1f, "easeType", iTween.EaseType.easeOutBack));
        }
    }

    //閉じるボタン　動作終了
    public void closeTap()
    {
        if (BattleManager.getInstance().getTapFlg())
        {
            // Turning the global flag off first means further taps are ignored during the
            // 0.3-second slide-out; closeEnd turns it back on.
            BattleManager.getInstance().setTapFlg(false);
            iTween.ValueTo(gameObject, iTween.Hash("delay", 0.1f, "from", 1f, "to", 0f, "time", 0.2f, "onupdate", "fade"));
            // The panel leaves toward y 1040 with easeInBack while its alpha fades between 0.1 and
            // 0.3 seconds. The end of the move calls closeEnd on this object.
            iTween.MoveTo(transform.FindChild("Canvas").FindChild("PolicyMenuBg").gameObject, iTween.Hash("time", 0.3f, "y", 1040, "easeType", iTween.EaseType.easeInBack, "oncomplete", "closeEnd", "oncompletetarget", gameObject));
        }


    }

    //はいボタン　はじめを押した時の効果音
    public void okOnClick()
    {
        if (BattleManager.getInstance().getTapFlg())
        {
            if (!tap_flg)
            {
                tap_flg = true;
                BattleManager.getInstance().playSe(0);

                iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("PolicyMenuBg").FindChild("ok").gameObject);
                iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("PolicyMenuBg").FindChild("ok").gameObject, iTween.Hash("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
            }
        }
    }

    //はいボタン　タップはずし
    public void okUnClick()
    {
        if (tap_flg)
        {
            tap_flg = false;

            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("PolicyMenuBg").FindChild("ok").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("PolicyMenuBg").FindChild("ok").gameObject, iTween.Hash("time", 0.2f, "x", 1f, "y", 1f, "easeType", iTween.EaseType.easeOutBack));
        }
    }

    //はいボタン　タップ
    public void okTap()
    {
        if (BattleManager.getInstance().getTapFlg())
        {
            // Unlike the close paths, this destroys the panel at once and leaves the global tap
            // flag on, as it was when the check passed.
            BattleManager.getInstance().showMovie_();
            Destroy(gameObject);
        }
    }

    //いいえボタン　閉じるを押した時の効果音
    public void noOnClick()
    {
        if (BattleManager.getInstance().getTapFlg())
        {
            if (!tap_flg)
            {
                tap_flg = true;
                BattleManager.getInstance().playSe(0);

                iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("PolicyMenuBg").FindChild("no").gameObject);
                iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("PolicyMenuBg").FindChild("no").gameObject, iTween.Hash("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
            }
        }
    }

    //いいえボタン　タップはずし
    public void noUnClick()
    {
        if (tap_flg)
        {
            tap_flg = false;

            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("PolicyMenuBg").FindChild("no").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("PolicyMenuBg").FindChild("no").gameObject, iTween.Hash("time", 0.2f, "x", 1f, "y", 1f, "easeType", iTween.EaseType.easeOutBack));
        }
    }

    //いいえボタン　動作終了
    public void noTap()
    {
        if (BattleManager.getInstance().getTapFlg())
        {
            // Same exit as closeTap: block taps, fade and slide out, then finish in closeEnd.
            BattleManager.getInstance().setTapFlg(false);
            iTween.ValueTo(gameObject, iTween.Hash("delay", 0.1f, "from", 1f, "to", 0f, "time", 0.2f, "onupdate", "fade"));
            iTween.MoveTo(transform.FindChild("Canvas").FindChild("PolicyMenuBg").gameObject, iTween.Hash("time", 0.3f, "y", 1040, "easeType", iTween.EaseType.easeInBack, "oncomplete", "closeEnd", "oncompletetarget", gameObject));
        }
    }

    /// <summary>
    /// Callback for the fade tweens; f runs from 0 to 1 on open and from 1 to 0 on close.
    /// </summary>
    public void fade(float f)
    {
        transform.FindChild("Canvas").FindChild("PolicyMenuBg").GetComponent<CanvasGroup>().alpha = f;
    }

    public void startEnd()
    {
        BattleManager.getInstance().setTapFlg(true);
    }

    /// <summary>
    /// Taps are re-enabled before Destroy so input returns to the rest of the scene once the panel
    /// is gone.
    /// </summary>
    public void closeEnd()
    {
        BattleManager.getInstance().setTapFlg(true);
        Destroy(gameObject);
    }

}
