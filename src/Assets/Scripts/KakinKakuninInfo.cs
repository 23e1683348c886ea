/*
 * Shows a simple dialog that opens itself from Start, with no setup call, and closes through
 * hideKakunin. Taps stay blocked on BattleManager from Start until showEnd, after obj slides to y
 * 60, and again from hideKakunin until hideEnd, after obj slides to y 890 and the object is
 * destroyed. The attack flag is never changed here. The close button scales to 1.1 while held and
 * back to 1 on release, tracked by tap_flg.
 */
using UnityEngine;

public class KakinKakuninInfo : MonoBehaviour
{
    private bool tap_flg;

    // Use this for initialization
    void Start()
    {
        // Runs as soon as the object is instantiated, so the dialog opens and plays sound effect 0
        // without any call from the creator.
        BattleManager.getInstance().setTapFlg(false);
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1f, "time", 0.2f, "onupdate", "showStart"));
        iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("obj").gameObject, iTween.Hash("time", 0.3f, "y", 60, "easeType", iTween.EaseType.easeOutBack, "oncomplete", "showEnd", "oncompletetarget", gameObject));

        BattleManager.getInstance().playSe(0);
    }

    public void showStart(float f)
    {
        gameObject.transform.FindChild("Canvas").FindChild("obj").gameObject.GetComponent<CanvasGroup>().alpha = f;
    }

    /// <summary>
    /// Ignored while the panel is still opening or already closing, because both of those states
    /// keep the tap flag false.
    /// </summary>
    public void hideKakunin()
    {
        if (BattleManager.getInstance().getTapFlg())
        {
            BattleManager.getInstance().setTapFlg(false);
            iTween.ValueTo(gameObject, iTween.Hash("delay", 0.1f, "from", 1d, "to", 0f, "time", 0.2f, "onupdate", "showStart"));
            iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("obj").gameObject, iTween.Hash("time", 0.3f, "y", 890, "easeType", iTween.EaseType.easeInBack, "oncomplete", "hideEnd", "oncompletetarget", gameObject));
            BattleManager.getInstance().playSe(0);
        }
    }

    public void onCloseClick()
    {
        if (BattleManager.getInstance().getTapFlg() && !tap_flg)
        {
            tap_flg = true;
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("obj").transform.FindChild("close").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").transform.FindChild("close").gameObject, iTween.Hash("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
        }
    }

    public void unCloseClick()
    {
        if (tap_flg)
        {
            tap_flg = false;
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("obj").transform.FindChild("close").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").transform.FindChild("close").gameObject, iTween.Hash("time", 0.2f, "x", 1f, "y", 1f, "easeType", iTween.EaseType.easeOutBack));
        }
    }


    public void hideEnd()
    {
        BattleManager.getInstance().setTapFlg(true);
        Destroy(gameObject);
    }

    public void showEnd()
    {
        BattleManager.getInstance().setTapFlg(true);
    }
}
