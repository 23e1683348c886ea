/*
 * Gives six buttons under Canvas (trophy, sns, rank, setting, fukki, douga) a press and release
 * effect: a press grows the button to 1.1 scale and a release returns it to 1, each over 0.2
 * seconds with an overshooting ease. A press counts only while BattleManager's shared tap flag is
 * true, so popups that clear the flag during their animations suppress it. Each button has its own
 * flag, so a release only undoes its own accepted press. These handlers do nothing beyond scaling.
 */
using UnityEngine;

public class UpMenuButton : MonoBehaviour {

	/// <summary>
	/// One flag per button, set by its accepted press and cleared by its release; trophy_flg serves
	/// the trophy button the way the *_tap_flg fields serve the others.
	/// </summary>
	private bool trophy_flg;
	private bool sns_tap_flg;
	private bool rank_tap_flg;
	private bool setting_tap_flg;
	private bool douga_tap_flg;
	private bool fukki_tap_flg;

	// Use this for initialization
	void Start () {
	
	}

	//--------------------trophy------------------------

	public void trophyOnClick()
	{
		// The shared flag is checked only on press; release has no such check, so a button grown
		// before a popup cleared the flag can still shrink back.
		if (BattleManager.getInstance ().getTapFlg () && !trophy_flg) {
			trophy_flg = true;
			// Stopping the running tween first lets a quick press after a release start growing
			// from the current size rather than fighting the shrink.
			iTween.Stop (gameObject.transform.FindChild ("Canvas").FindChild ("trophy").gameObject);
			iTween.ScaleTo (gameObject.transform.FindChild ("Canvas").FindChild ("trophy").gameObject, iTween.Hash ("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}
	public void trophyUnClick()
	{
		// Without an accepted press the flag is false, so a stray release leaves the scale
		// untouched.
		if (trophy_flg) {
			trophy_flg = false;
			iTween.Stop (gameObject.transform.FindChild ("Canvas").FindChild ("trophy").gameObject);
			iTween.ScaleTo (gameObject.transform.FindChild ("Canvas").FindChild ("trophy").gameObject, iTween.Hash ("time", 0.2f, "x", 1f, "y", 1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	//--------------------sns------------------------

	public void snsOnClick()
	{
		// Same rule as trophy: ignored while the shared flag is off or while this button is
		// already pressed.
		if (BattleManager.getInstance ().getTapFlg () && !sns_tap_flg) {
			sns_tap_flg = true;
			iTween.Stop (gameObject.transform.FindChild ("Canvas").FindChild ("sns").gameObject);
			iTween.ScaleTo (gameObject.transform.FindChild ("Canvas").FindChild ("sns").gameObject, iTween.Hash ("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}
	public void snsUnClick()
	{
		if (sns_tap_flg) {
			sns_tap_flg = false;
			iTween.Stop (gameObject.transform.FindChild ("Canvas").FindChild ("sns").gameObject);
			iTween.ScaleTo (gameObject.transform.FindChild ("Canvas").FindChild ("sns").gameObject, iTween.Hash ("time", 0.2f, "x", 1f, "y", 1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	//--------------------rank------------------------

	public void rankOnClick()
	{
		// Same press rule as the other buttons, tracked by rank_tap_flg.
		if (BattleManager.getInstance ().getTapFlg () && !rank_tap_flg) {
			rank_tap_flg = true;
			iTween.Stop (gameObject.transform.FindChild ("Canvas").FindChild ("rank").gameObject);
			iTween.ScaleTo (gameObject.transform.FindChild ("Canvas").FindChild ("rank").gameObject, iTween.Hash ("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}
	public void rankUnClick()
	{
		if (rank_tap_flg) {
			rank_tap_flg = false;
			iTween.Stop (gameObject.transform.FindChild ("Canvas").FindChild ("rank").gameObject);
			iTween.ScaleTo (gameObject.transform.FindChild ("Canvas").FindChild ("rank").gameObject, iTween.Hash ("time", 0.2f, "x", 1f, "y", 1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}
	//--------------------setting------------------------
	
	public void settingOnClick()
	{
		// Same press rule, tracked by setting_tap_flg.
		if (BattleManager.getInstance ().getTapFlg () && !setting_tap_flg) {
			setting_tap_flg = true;
			iTween.Stop (gameObject.transform.FindChild ("Canvas").FindChild ("setting").gameObject);
			iTween.ScaleTo (gameObject.transform.FindChild ("Canvas").FindChild ("setting").gameObject, iTween.Hash ("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}
	public void settingUnClick()
	{
		if (setting_tap_flg) {
			setting_tap_flg = false;
			iTween.Stop (gameObject.transform.FindChild ("Canvas").FindChild ("setting").gameObject);
			iTween.ScaleTo (gameObject.transform.FindChild ("Canvas").FindChild ("setting").gameObject, iTween.Hash ("time", 0.2f, "x", 1f, "y", 1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}


	//--------------------fukki------------------------
	
	public void fukkiOnClick()
	{
		// fukki also needs its CanvasGroup alpha at 0.98 or more, so while it is faded out or
		// partway through a fade, such as at alpha 0.5, the press is ignored and no scale starts.
		if (BattleManager.getInstance ().getTapFlg () && !fukki_tap_flg && gameObject.transform.FindChild ("Canvas").FindChild ("fukki").GetComponent<CanvasGroup>().alpha>=(0.98f)) {
			fukki_tap_flg = true;
			iTween.Stop (gameObject.transform.FindChild ("Canvas").FindChild ("fukki").gameObject);
			iTween.ScaleTo (gameObject.transform.FindChild ("Canvas").FindChild ("fukki").gameObject, iTween.Hash ("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}
	public void fukkiUnClick()
	{
		// Release is not gated by alpha, so a press accepted while visible still shrinks back even
		// if the button has started fading.
		if (fukki_tap_flg) {
			fukki_tap_flg = false;
			iTween.Stop (gameObject.transform.FindChild ("Canvas").FindChild ("fukki").gameObject);
			iTween.ScaleTo (gameObject.transform.FindChild ("Canvas").FindChild ("fukki").gameObject, iTween.Hash ("time", 0.2f, "x", 1f, "y", 1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	//--------------------douga------------------------
	
	public void dougaOnClick()
	{
		// Same press rule, tracked by douga_tap_flg.
		if (BattleManager.getInstance ().getTapFlg () && !douga_tap_flg) {
			douga_tap_flg = true;
			iTween.Stop (gameObject.transform.FindChild ("Canvas").FindChild ("douga").gameObject);
			iTween.ScaleTo (gameObject.transform.FindChild ("Canvas").FindChild ("douga").gameObject, iTween.Hash ("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}
	public void dougaUnClick()
	{
		if (douga_tap_flg) {
			douga_tap_flg = false;
			iTween.Stop (gameObject.transform.FindChild ("Canvas").FindChild ("douga").gameObject);
			// Returns to scale 1 with the same 0.2 second overshooting ease as every other
			// release.
			iTween.ScaleTo (gameObject.transform.FindChild ("Canvas").FindChild ("douga").gameObject, iTween.Hash ("time", 0.2f, "x", 1f, "y", 1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}
}
