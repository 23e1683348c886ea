/*
 * Shows a completion dialog for the item chosen by kbn, with Japanese or English text chosen by
 * the save data's gengo_kbn, using the same open and close animation on info_bg as KakinInfo.
 * setParam builds one string for the Image/text label and sets the title, then fades the panel in
 * through showStart and slides it to y 60; showEnd then allows taps again. noTap closes through
 * tapClose, which slides to y 980 and ends in hideEnd, restoring taps and attacks and destroying
 * the object.
 */
using UnityEngine;

public class KakinOk : MonoBehaviour
{
    /// <summary>
    /// Item number from setParam: 0 selects the fixed pack text, and 1 to 6 read the Util arrays at
    /// index kbn - 1.
    /// </summary>
    private int no;
    /// <summary>
    /// Press state used by onNoClick and unNoClick so the scale-up runs once per press and the
    /// scale-down only after a press.
    /// </summary>
    private bool tap_flg;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Start is empty, so this is the call that shows the dialog. A kbn outside 0..6 matches no
    /// branch and leaves str empty, which clears the text label while the title is still set.
    /// </summary>
    public void setParam(int kbn)
    {
        string str = string.Empty;
        no = kbn;
        if (no == 0)
        {
            if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
            {
                str = "プリンセスストーン1000個\n（500+500プレゼント）\n転生リング300個プレゼント\nエクスカリバー１個プレゼント";

            }
            else
            {

                str = "Princess Stone: 1000\n(500 and 500 Present!)\nReinforcing ring: 300 Present\nExcalibur: 1 Present";


            }
        }
        else if (no == 1)
        {
            if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
            {
                // Index kbn - 1, so kbn 1 reads element 0; the parenthesized sum adds the two
                // counts as numbers before they are joined to the text.
                str = "プリンセスストーン"+(Util.kakin_daiya1[0] + Util.kakin_daiya2[0]) + "個";
            }
            else
            {

                str = "Princess Stone" +(Util.kakin_daiya1[0] + Util.kakin_daiya2[0]) +"" ;


            }
        }
        else if (no == 2)
        {
            if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
            {
                // kbn 2 to 4 add the two parts after the total: with kakin_daiya1[1] = 300 and
                // kakin_daiya2[1] = 30, the text shows 330 and then "(300+30".
                str = "プリンセスストーン" + (Util.kakin_daiya1[1] + Util.kakin_daiya2[1]) + "個\n（" + Util.kakin_daiya1[1] + "+" + Util.kakin_daiya2[1] + "プレゼント）\n広告削除(ボーナス動画広告以外)";
            }
            else
            {

                str = "Princess Stone" + (Util.kakin_daiya1[1] + Util.kakin_daiya2[1]) + "\n（" + Util.kakin_daiya1[1] + "+" + Util.kakin_daiya2[1] + "Present）\nDelete ad (other video bonus ad)";


            }
        }
        else if (no == 3)
        {
            if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
            {
                str = "プリンセスストーン" + (Util.kakin_daiya1[2] + Util.kakin_daiya2[2]) + "個\n（" + Util.kakin_daiya1[2] + "+" + Util.kakin_daiya2[2] + "プレゼント）\n広告削除(ボーナス動画広告以外)";
            }
            else
            {

                str = "Princess Stone" + (Util.kakin_daiya1[2] + Util.kakin_daiya2[2]) + "\n（" + Util.kakin_daiya1[2] + "+" + Util.kakin_daiya2[2] + "Present）\nDelete ad (other video bonus ad)";


            }
        }
        else if (no == 4)
        {
            if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
            {
                str = "プリンセスストーン" + (Util.kakin_daiya1[3] + Util.kakin_daiya2[3]) + "個\n（" + Util.kakin_daiya1[3] + "+" + Util.kakin_daiya2[3] + "プレゼント）\n広告削除(ボーナス動画広告以外)";
            }
            else
            {

                str = "Princess Stone" + (Util.kakin_daiya1[3] + Util.kakin_daiya2[3]) + "\n（" + Util.kakin_daiya1[3] + "+" + Util.kakin_daiya2[3] + "Present）\nDelete ad (other video bonus ad)";


            }
        }
        else if (no == 5)
        {
            if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
            {
                // kbn 5 and 6 differ from 2 to 4 only in the ad note at the end.
                str = "プリンセスストーン" + (Util.kakin_daiya1[4] + Util.kakin_daiya2[4]) + "個\n（" + Util.kakin_daiya1[4] + "+" + Util.kakin_daiya2[4] + "プレゼント）\n広告削除(動画広告スキップ)";
            }
            else
            {

                str = "Princess Stone" + (Util.kakin_daiya1[4] + Util.kakin_daiya2[4]) + "\n（" + Util.kakin_daiya1[4] + "+" + Util.kakin_daiya2[4] + "Present）\nDelete ad (video ad skip)";


            }
        }
        else if (no == 6)
        {
            if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
            {
                str = "プリンセスストーン" + (Util.kakin_daiya1[5] + Util.kakin_daiya2[5]) + "個\n（" + Util.kakin_daiya1[5] + "+" + Util.kakin_daiya2[5] + "プレゼント）\n広告削除(動画広告スキップ)";
            }
            else
            {

                str = "Princess Stone" + (Util.kakin_daiya1[5] + Util.kakin_daiya2[5]) + "\n（" + Util.kakin_daiya1[5] + "+" + Util.kakin_daiya2[5] + "Present）\nDelete ad (video ad skip)";


            }


        }

        // The title depends only on the language, never on kbn.
        if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
        {
            transform.FindChild("Canvas").FindChild("info_bg").FindChild("title").GetComponent<UnityEngine.UI.Text>().text = "購入完了";
        }
        else
        {

            transform.FindChild("Canvas").FindChild("info_bg").FindChild("title").GetComponent<UnityEngine.UI.Text>().text = "Complete";


        }
        // One label carries the whole item text, with lines separated by the \n inside str.
        transform.FindChild("Canvas").FindChild("info_bg").FindChild("Image")
            .FindChild("text").GetComponent<UnityEngine.UI.Text>().text = str;

        no = kbn;
        // Alpha goes to 0 before the fade, as in KakinInfo, so the panel does not show at its
        // prefab opacity before the first update.
        gameObject.transform.FindChild("Canvas").FindChild("info_bg").GetComponent<CanvasGroup>().alpha = 0;

        // Only the tap flag is cleared here; hideEnd still sets the attack flag to true when the
        // dialog closes.
        BattleManager.getInstance().setTapFlg(false);
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1f, "time", 0.2f, "onupdate", "showStart"));
        iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("info_bg").gameObject, iTween.Hash("time", 0.3f, "y", 60, "easeType", iTween.EaseType.easeOutBack, "oncomplete", "showEnd", "oncompletetarget", gameObject));
    }

    /// <summary>
    /// iTween update callback: the tweened value, 0 to 1 on open and 1 to 0 on close, becomes
    /// info_bg's alpha.
    /// </summary>
    public void showStart(float f)
    {
        gameObject.transform.FindChild("Canvas").FindChild("info_bg").GetComponent<CanvasGroup>().alpha = f;
    }

    /// <summary>
    /// Runs when the 0.3 s slide-in ends, so taps stay blocked for the whole opening.
    /// </summary>
    public void showEnd()
    {
        BattleManager.getInstance().setTapFlg(true);
    }

    /// <summary>
    /// Clears the tap flag before animating so repeated taps during the slide-out are ignored; the
    /// delayed 0.2 s fade ends together with the 0.3 s slide.
    /// </summary>
    public void tapClose()
    {
        if (BattleManager.getInstance().getTapFlg())
        {
            BattleManager.getInstance().setTapFlg(false);
            iTween.ValueTo(gameObject, iTween.Hash("delay", 0.1f, "from", 1d, "to", 0f, "time", 0.2f, "onupdate", "showStart"));
            iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("info_bg").gameObject, iTween.Hash("time", 0.3f, "y", 980, "easeType", iTween.EaseType.easeInBack, "oncomplete", "hideEnd", "oncompletetarget", gameObject));
            BattleManager.getInstance().playSe(0);
        }
    }

    /// <summary>
    /// Acts only while taps are allowed and then closes through tapClose.
    /// </summary>
    public void noTap()
    {
        if (BattleManager.getInstance().getTapFlg())
        {
            tapClose();
        }
    }

    /// <summary>
    /// Ignored while taps are blocked or a press is already recorded; iTween.Stop cancels any
    /// running scale tween before the new one starts.
    /// </summary>
    public void onNoClick()
    {
        if (BattleManager.getInstance().getTapFlg() && !tap_flg)
        {
            tap_flg = true;
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("info_bg").transform.FindChild("ok").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("info_bg").transform.FindChild("ok").gameObject, iTween.Hash("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
        }
    }

    /// <summary>
    /// Depends only on tap_flg, so a recorded press is undone even while the panel is closing.
    /// </summary>
    public void unNoClick()
    {
        if (tap_flg)
        {
            tap_flg = false;
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("info_bg").transform.FindChild("ok").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("info_bg").transform.FindChild("ok").gameObject, iTween.Hash("time", 0.2f, "x", 1f, "y", 1f, "easeType", iTween.EaseType.easeOutBack));
        }
    }

    /// <summary>
    /// Restores taps and attacks and destroys the dialog, so it cannot be reused after closing.
    /// </summary>
    public void hideEnd()
    {
        BattleManager.getInstance().setTapFlg(true);
        BattleManager.getInstance().setAttackFlg(true);
        Destroy(gameObject);
    }
}
