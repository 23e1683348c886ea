/*
 * Shows a two-button prompt asking whether to play the tutorial, labelled in Japanese when the
 * save data's gengo_kbn is 1 and in English for any other value. The panel fades in and slides to
 * y 50, and only when that slide ends does startEnd reopen BattleManager's shared tap flag, so
 * taps during the entrance do nothing. The OnClick/UnClick pairs grow a button to 1.1 and shrink
 * it back to 1. okTap or noTap closes the shared flag, fades the panel out and slides it to y
 * 1040, then closeEnd or closeEnd2 reopens the flag and destroys this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class TyutoriKakunin : MonoBehaviour {

	/// <summary>
	/// Local press guard shared by both buttons: while one button is held, the other's OnClick is
	/// ignored until an UnClick clears it.
	/// </summary>
	private bool tap_flg;

	/// <summary>
	/// Prefab that closeEnd2 spawns after the player declines.
	/// </summary>
	public GameObject tyutori_no_def;

	void Start () {
		if (BattleManager.getInstance ().getSaveData ().gengo_kbn == 1) {
			transform.FindChild ("Canvas").FindChild ("obj").FindChild ("info").GetComponent<Text> ().text = "チュートリアルをプレイしますか？"; 
			transform.FindChild ("Canvas").FindChild ("obj").FindChild ("ok").FindChild ("Text").GetComponent<Text> ().text = "プレイする";
			transform.FindChild ("Canvas").FindChild ("obj").FindChild ("no").FindChild ("Text").GetComponent<Text> ().text = "プレイしない";		
		} else {												
			transform.FindChild ("Canvas").FindChild ("obj").FindChild ("info").GetComponent<Text> ().text = "Do you play tutorials?"; 
			transform.FindChild ("Canvas").FindChild ("obj").FindChild ("ok").FindChild ("Text").GetComponent<Text> ().text = "Yes";
			transform.FindChild ("Canvas").FindChild ("obj").FindChild ("no").FindChild ("Text").GetComponent<Text> ().text = "No";		
		}

		BattleManager.getInstance ().playSe (0);
		// The tap flag and the attack flag are both turned off here, so other input stays blocked
		// until startEnd runs at the end of the slide-in.
		BattleManager.getInstance ().setTapFlg (false);

		BattleManager.getInstance ().setAttackFlg (false);

                transform.FindChild("Canvas").FindChild("obj").GetComponent<CanvasGroup>().alpha = 0;
                // iTween calls fade by name on this object on each update, passing values from 0
                // to 1, so renaming fade stops the fade-in.
                iTween.ValueTo(gameObject,iTween.Hash("from",0f,"to",1f,"time",0.2f,"onupdate","fade"));
                // oncompletetarget sends startEnd to this object instead of to the child obj,
                // which is the one being moved.
                iTween.MoveTo(transform.FindChild("Canvas").FindChild("obj").gameObject,iTween.Hash("time",0.3f,"y",50,"easeType",iTween.EaseType.easeOutBack,"oncomplete","startEnd","oncompletetarget",gameObject));
	}

	public void okOnClick(){
		// Needs the shared flag open and no button already held.
		if (BattleManager.getInstance ().getTapFlg () && !tap_flg) {
			tap_flg = true;
			BattleManager.getInstance ().playSe (0);
			// Stopping any running tween first keeps a quick press and release from leaving two
			// scale tweens acting on the same button.
			iTween.Stop (gameObject.transform.FindChild ("Canvas").FindChild ("obj").FindChild ("ok").gameObject);
                        iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject, iTween.Hash("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	public void okUnClick(){
		if (tap_flg) {
			tap_flg = false;
			iTween.Stop (gameObject.transform.FindChild ("Canvas").FindChild ("obj").FindChild ("ok").gameObject);
                        iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject, iTween.Hash("time", 0.2f, "x", 1f, "y", 1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

    public void okTap()
    {
		if (BattleManager.getInstance ().getTapFlg ()) {
			// Closing the flag at once makes a second tap during the 0.3 s exit do nothing.
			BattleManager.getInstance ().setTapFlg (false);
                        iTween.ValueTo(gameObject, iTween.Hash("delay", 0.1f, "from", 1f, "to", 0f, "time", 0.2f, "onupdate", "fade"));
                        iTween.MoveTo(transform.FindChild("Canvas").FindChild("obj").gameObject, iTween.Hash("time", 0.3f, "y", 1040, "easeType", iTween.EaseType.easeInBack, "oncomplete", "closeEnd", "oncompletetarget", gameObject));
			// The tutorial is started right away, while the panel is still leaving, not after
			// closeEnd.
			BattleManager.getInstance ().startTyutori ();
			BattleManager.getInstance ().startTyutori3 (0.5f);
		}
	}


	public void noOnClick(){
		if (BattleManager.getInstance ().getTapFlg () && !tap_flg) {
			tap_flg = true;
			BattleManager.getInstance ().playSe (0);
			iTween.Stop (gameObject.transform.FindChild ("Canvas").FindChild ("obj").FindChild ("no").gameObject);
                        iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("no").gameObject, iTween.Hash("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}
	
	public void noUnClick(){
		if (tap_flg) {
			tap_flg = false;
			iTween.Stop (gameObject.transform.FindChild ("Canvas").FindChild ("obj").FindChild ("no").gameObject);
                        iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("no").gameObject, iTween.Hash("time", 0.2f, "x", 1f, "y", 1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}
	
	public void noTap(){
		if (BattleManager.getInstance ().getTapFlg ()) {
			BattleManager.getInstance ().setTapFlg (false);            
                        iTween.ValueTo(gameObject, iTween.Hash("delay", 0.1f, "from", 1f, "to", 0f, "time", 0.2f, "onupdate", "fade"));
                        // Ends in closeEnd2 instead of closeEnd, so declining spawns
                        // tyutori_no_def.
                        iTween.MoveTo(transform.FindChild("Canvas").FindChild("obj").gameObject, iTween.Hash("time", 0.3f, "y", 1040, "easeType", iTween.EaseType.easeInBack, "oncomplete", "closeEnd2", "oncompletetarget", gameObject));
		}
	}

    /// <summary>
    /// Sets the panel's CanvasGroup alpha: 0 hides it and 1 shows it fully.
    /// </summary>
    public void fade(float f)
    {
        transform.FindChild("Canvas").FindChild("obj").GetComponent<CanvasGroup>().alpha = f;
    }

	public void startEnd(){
		BattleManager.getInstance ().setTapFlg(true);
	}

    public void closeEnd()
    {
		BattleManager.getInstance ().setTapFlg(true);
        Destroy(gameObject);
    }

	public void closeEnd2()
    {
        BattleManager.getInstance ().setTapFlg(true);
        // The prefab is spawned before Destroy, so the follow-up appears as this prompt goes away.
        Instantiate(tyutori_no_def);
        Destroy(gameObject);
    }
}
