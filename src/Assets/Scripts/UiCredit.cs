/*
 * Shows the credit panel. It hides PolicyMenuBg, fills in a store address line for the current
 * platform and a heading in the right language, then fades the panel in while sliding it to y 50.
 * BattleManager's shared tap flag stays closed until startEnd runs at the end of that slide, so
 * the close button only works once the panel is in place. A tap closes the flag again, fades the
 * panel out and slides it to y 1040, and closeEnd then reopens the flag and destroys this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiCredit : MonoBehaviour {

    /// <summary>
    /// Set between the press and release of close, so a second press does not restart the grow
    /// tween.
    /// </summary>
    private bool tap_flg;
    
	void Start () {
        transform.FindChild("Canvas").FindChild("PolicyMenuBg").GetComponent<CanvasGroup>().alpha = 0;
		// On iPhone the Text8_3_2 line shows the App Store page at font size 17; on every other
		// platform it shows the Google Play page at size 14.
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			transform.FindChild ("Canvas").FindChild ("PolicyMenuBg").FindChild ("ScrollView").FindChild ("Content").FindChild ("Text8_3_2").GetComponent<Text> ().text = "https://itunes.apple.com/jp/app/idYOUR_APP_ID?mt=8";
			transform.FindChild ("Canvas").FindChild ("PolicyMenuBg").FindChild ("ScrollView").FindChild ("Content").FindChild ("Text8_3_2").GetComponent<Text> ().fontSize = 17;
		} else {
			transform.FindChild ("Canvas").FindChild ("PolicyMenuBg").FindChild ("ScrollView").FindChild ("Content").FindChild ("Text8_3_2").GetComponent<Text> ().text = "https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME&hl=ja";
			transform.FindChild ("Canvas").FindChild ("PolicyMenuBg").FindChild ("ScrollView").FindChild ("Content").FindChild ("Text8_3_2").GetComponent<Text> ().fontSize = 14;
		}
       

		BattleManager.getInstance ().setTapFlg(false);
        // Runs alongside the 0.4 s move, so the alpha reaches 1 after 0.2 s while the panel is
        // still sliding.
        iTween.ValueTo(gameObject,iTween.Hash("from",0f,"to",1f,"time",0.2f,"onupdate","fade"));
        iTween.MoveTo(transform.FindChild("Canvas").FindChild("PolicyMenuBg").gameObject,iTween.Hash("time",0.4f,"y",50,"easeType",iTween.EaseType.easeOutBack,"oncomplete","startEnd","oncompletetarget",gameObject));

		// A gengo_kbn of 1 picks the Japanese heading; any other value picks the English one.
		if (BattleManager.getInstance ().getSaveData().gengo_kbn == 1) {
			transform.FindChild ("Canvas").FindChild ("PolicyMenuBg").FindChild ("Text").GetComponent<Text> ().text = "クレジット";
		}else{
			transform.FindChild ("Canvas").FindChild ("PolicyMenuBg").FindChild ("Text").GetComponent<Text> ().text = "Credit";
		}
	}
	
	public void okOnClick(){
        if (BattleManager.getInstance().getTapFlg() && !tap_flg) {
            tap_flg = true;
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("PolicyMenuBg").FindChild("close").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("PolicyMenuBg").FindChild("close").gameObject, iTween.Hash("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
        }
    }
	
	public void okUnClick(){
        if (tap_flg) {
            tap_flg = false;
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("PolicyMenuBg").FindChild("close").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("PolicyMenuBg").FindChild("close").gameObject, iTween.Hash("time", 0.2f, "x", 1f, "y", 1f, "easeType", iTween.EaseType.easeOutBack));
        }
    }
	
	public void okTap(){
        if (BattleManager.getInstance().getTapFlg()) {
            // The sound plays only for an accepted tap, not on press.
            BattleManager.getInstance().playSe(0);
            BattleManager.getInstance().setTapFlg(false);
            iTween.ValueTo(gameObject, iTween.Hash("delay", 0.1f, "from", 1f, "to", 0f, "time", 0.2f, "onupdate", "fade"));
            // The 0.1 s delay plus the 0.2 s fade ends at 0.3 s, the same moment the slide ends
            // and closeEnd fires.
            iTween.MoveTo(transform.FindChild("Canvas").FindChild("PolicyMenuBg").gameObject, iTween.Hash("time", 0.3f, "y", 1040, "easeType", iTween.EaseType.easeInBack, "oncomplete", "closeEnd", "oncompletetarget", gameObject));
        }
    }

    public void fade(float f)
    {
        transform.FindChild("Canvas").FindChild("PolicyMenuBg").GetComponent<CanvasGroup>().alpha = f;
    }
	
	public void startEnd(){
		BattleManager.getInstance ().setTapFlg(true);
	}
    
    public void closeEnd()
    {
		BattleManager.getInstance ().setTapFlg(true);
        Destroy(gameObject);
    }
}
