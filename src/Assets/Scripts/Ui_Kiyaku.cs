/*
 * Shows a popup whose title is set in Japanese or English by gengo_kbn, using the same sequence as
 * the other PolicyMenuBg popup. The shared tap flag on BattleManager is false while the panel
 * fades in and slides to y 50, and startEnd turns it on. A tap fades the panel out after a 0.1
 * second delay while it slides to y 1040, and closeEnd then turns the flag back on and destroys
 * the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ui_Kiyaku : MonoBehaviour {

	/// <summary>
	/// Pairs each release of the close button with an accepted press, so only a press that grew the
	/// button can shrink it.
	/// </summary>
	private bool tap_flg;

	void Start () {

		((CanvasGroup)transform.FindChild("Canvas").FindChild("PolicyMenuBg").GetComponent<CanvasGroup>() ).alpha = 0f;
		BattleManager.getInstance().setTapFlg(false);
		iTween.ValueTo(this.gameObject,iTween.Hash("from", 0f ,"to",1f, "time",0.2f,"onupdate", "fade"));
		// oncompletetarget sends the callback to this object, where startEnd lives; finishing this
		// slide is what re-enables input after opening.
		iTween.MoveTo(transform.FindChild("Canvas").FindChild("PolicyMenuBg").gameObject,iTween.Hash("time", 0.4f, "y",50, "easeType", iTween.EaseType.easeOutBack,"oncomplete","startEnd","oncompletetarget",this.gameObject));

		if( BattleManager.getInstance().getSaveData().gengo_kbn==1)
		{
			transform.FindChild("Canvas").FindChild("PolicyMenuBg").FindChild("Text").GetComponent<Text>().text = "利用規約";
		}
		else
		{
			transform.FindChild("Canvas").FindChild("PolicyMenuBg").FindChild("Text").GetComponent<Text>().text = "Terms of Use";
		}

	}
	
	public void okOnClick()
	{
		if (BattleManager.getInstance ().getTapFlg () && !tap_flg) {
			tap_flg = true;
			iTween.Stop (gameObject.transform.FindChild ("Canvas").FindChild ("PolicyMenuBg").FindChild("close").gameObject);
			iTween.ScaleTo (gameObject.transform.FindChild ("Canvas").FindChild ("PolicyMenuBg").FindChild("close").gameObject, iTween.Hash ("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}
	public void okUnClick()
	{
		if (tap_flg) {
			tap_flg = false;
			iTween.Stop (gameObject.transform.FindChild ("Canvas").FindChild ("PolicyMenuBg").FindChild ("close").gameObject);
			iTween.ScaleTo (gameObject.transform.FindChild ("Canvas").FindChild ("PolicyMenuBg").FindChild ("close").gameObject, iTween.Hash ("time", 0.2f, "x", 1f, "y", 1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}
	public void okTap()
	{
		if (BattleManager.getInstance ().getTapFlg ()) {
			BattleManager.getInstance().playSe(0);
			// Clearing the flag makes repeated taps during the closing animation do nothing, so
			// only one close runs.
			BattleManager.getInstance ().setTapFlg (false);
			
			iTween.ValueTo(gameObject,iTween.Hash("delay", 0.1f, "from", 1f,"to",0f, "time",0.2f,"onupdate", "fade"));
			iTween.MoveTo(transform.FindChild("Canvas").FindChild("PolicyMenuBg").gameObject,iTween.Hash("time", 0.3f, "y",1040, "easeType", iTween.EaseType.easeInBack,"oncomplete","closeEnd","oncompletetarget",this.gameObject));
		}
	}
	public void fade(float f)
	{
		((CanvasGroup)transform.FindChild("Canvas").FindChild("PolicyMenuBg").GetComponent<CanvasGroup>() ).alpha = f;
	}
	public void startEnd()
	{
		BattleManager.getInstance().setTapFlg(true);
	}
	public void closeEnd()
	{
		// Restoring the flag before destruction keeps the rest of the UI from staying locked.
		BattleManager.getInstance().setTapFlg(true);
		
		Destroy(this.gameObject);
	}
}
