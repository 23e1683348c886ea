/*
 * Opens a menu of eight numbered entries, the children "1" to "8" of VoiceMenuBg, with button
 * labels in Japanese when gengo_kbn is 1 and in English otherwise. Each entry either spawns a
 * sub-panel prefab or opens a web page, and the menu stays open either way. Only the close button
 * runs the fade-out and the slide to y 1040 that ends in closeEnd. The shared tap flag is closed
 * in Start and reopened by startEnd when the 0.4 s slide-in ends, so neither the entries nor close
 * respond before then. tap_flg is a single guard for close and all the entries, so only one of
 * them can be held pressed at a time.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiEtc : MonoBehaviour {

    private bool tap_flg;

	/// <summary>
	/// Prefabs spawned by setEtcTap: credit_def for entry 1, policy_def for 3, tokutei_def for 5,
	/// db_fukki_def for 7 and kiyaku_def for 8.
	/// </summary>
	public GameObject policy_def;
	public GameObject tokutei_def;
	public GameObject credit_def;
	public GameObject db_fukki_def;
	public GameObject kiyaku_def;
    
	void Start () {
		transform.FindChild ("Canvas").FindChild ("VoiceMenuBg").GetComponent<CanvasGroup> ().alpha = 0;
        
		BattleManager.getInstance ().setTapFlg (false);
        iTween.ValueTo(gameObject,iTween.Hash("from",0f,"to",1f,"time",0.2f,"onupdate","fade"));
        iTween.MoveTo(transform.FindChild("Canvas").FindChild("VoiceMenuBg").gameObject,iTween.Hash("time",0.4f,"y",50,"easeType",iTween.EaseType.easeOutBack,"oncomplete","startEnd","oncompletetarget",gameObject));

        // Held in a local so the sixteen label lookups below start from the menu background.
        GameObject obj = transform.FindChild("Canvas").FindChild("VoiceMenuBg").gameObject;
		if (BattleManager.getInstance ().getSaveData().gengo_kbn == 1) {
			obj.transform.FindChild ("1").FindChild ("Button").FindChild ("Text").GetComponent<Text> ().text = "クレジット";
			obj.transform.FindChild ("2").FindChild ("Button").FindChild ("Text").GetComponent<Text> ().text = "作者のサイト";
			obj.transform.FindChild ("3").FindChild ("Button").FindChild ("Text").GetComponent<Text> ().text = "プライバシーポリシー";
			// The newline splits this label onto two lines inside the button.
			obj.transform.FindChild ("4").FindChild ("Button").FindChild ("Text").GetComponent<Text> ().text = "特定商取引に\n関する表記";
			obj.transform.FindChild ("5").FindChild ("Button").FindChild ("Text").GetComponent<Text> ().text = "プリンセスストーン";
			obj.transform.FindChild ("6").FindChild ("Button").FindChild ("Text").GetComponent<Text> ().text = "お問い合わせ";
			obj.transform.FindChild ("7").FindChild ("Button").FindChild ("Text").GetComponent<Text> ().text = "データ復元";
			obj.transform.FindChild ("8").FindChild ("Button").FindChild ("Text").GetComponent<Text> ().text = "利用規約";
		}else{
			obj.transform.FindChild ("1").FindChild ("Button").FindChild ("Text").GetComponent<Text> ().text = "Credit";
			obj.transform.FindChild ("2").FindChild ("Button").FindChild ("Text").GetComponent<Text> ().text = "AuthorSite";
			obj.transform.FindChild ("3").FindChild ("Button").FindChild ("Text").GetComponent<Text> ().text = "PrivacyPolicy";
			obj.transform.FindChild ("4").FindChild ("Button").FindChild ("Text").GetComponent<Text> ().text = "ActOnSpecified\nCommercialTransactions";
			obj.transform.FindChild ("5").FindChild ("Button").FindChild ("Text").GetComponent<Text> ().text = "PrincessStone";
			obj.transform.FindChild ("6").FindChild ("Button").FindChild ("Text").GetComponent<Text> ().text = "Contact";
			obj.transform.FindChild ("7").FindChild ("Button").FindChild ("Text").GetComponent<Text> ().text = "DataRecovery";
			obj.transform.FindChild ("8").FindChild ("Button").FindChild ("Text").GetComponent<Text> ().text = "TermsOfUse";
		}

	}
	
	public void okOnClick(){
        if (BattleManager.getInstance().getTapFlg() && !tap_flg) {
            tap_flg = true;
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("VoiceMenuBg").FindChild("close").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("VoiceMenuBg").FindChild("close").gameObject, iTween.Hash("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
        }
    }
	
	public void okUnClick(){
        if (tap_flg) {
            tap_flg = false;
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("VoiceMenuBg").FindChild("close").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("VoiceMenuBg").FindChild("close").gameObject, iTween.Hash("time", 0.2f, "x", 1f, "y", 1f, "easeType", iTween.EaseType.easeOutBack));
        }
    }
	
	/// <summary>
	/// Closes the shared flag first, so a tap during the exit slide cannot reach an entry or close
	/// again.
	/// </summary>
	public void okTap(){
        if (BattleManager.getInstance().getTapFlg()) {
            BattleManager.getInstance().playSe(0);
            BattleManager.getInstance().setTapFlg(false);
            iTween.ValueTo(gameObject, iTween.Hash("delay", 0.1f, "from", 1f, "to", 0f, "time", 0.2f, "onupdate", "fade"));
            // The 0.1 s delay plus the 0.2 s fade ends at 0.3 s, together with the slide that
            // triggers closeEnd.
            iTween.MoveTo(transform.FindChild("Canvas").FindChild("VoiceMenuBg").gameObject, iTween.Hash("time", 0.3f, "y", 1040, "easeType", iTween.EaseType.easeInBack, "oncomplete", "closeEnd", "oncompletetarget", gameObject));
        }
    }

    public void fade(float f)
    {
        transform.FindChild("Canvas").FindChild("VoiceMenuBg").GetComponent<CanvasGroup>().alpha = f;
    }
	
	public void startEnd(){
		BattleManager.getInstance ().setTapFlg(true);
	}
    
    /// <summary>
    /// Reopens the flag that okTap closed; without this, the shared tap flag would stay false after
    /// the menu is gone.
    /// </summary>
    public void closeEnd()
    {
		BattleManager.getInstance ().setTapFlg(true);
        Destroy(gameObject);
    }
		
	/// <summary>
	/// no picks the child by name through no.ToString(), so 3 finds "3"; a number with no such
	/// child makes FindChild return null, and the chained call then throws.
	/// </summary>
	public void setEtcOnClick(int no){
		if (BattleManager.getInstance ().getTapFlg () && !tap_flg) {
			tap_flg = true;
			iTween.Stop (gameObject.transform.FindChild ("Canvas").FindChild ("VoiceMenuBg").FindChild (no.ToString ()).FindChild ("Button").gameObject);
			iTween.ScaleTo (gameObject.transform.FindChild ("Canvas").FindChild ("VoiceMenuBg").FindChild (no.ToString ()).FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	public void setEtcUnClick(int no){
		if (tap_flg) {
			tap_flg = false;
			iTween.Stop (gameObject.transform.FindChild ("Canvas").FindChild ("VoiceMenuBg").FindChild (no.ToString ()).FindChild ("Button").gameObject);
			iTween.ScaleTo (gameObject.transform.FindChild ("Canvas").FindChild ("VoiceMenuBg").FindChild (no.ToString ()).FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1f, "y", 1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Unlike okTap, this leaves the shared flag open and the menu in place. Entries 2, 4 and 6
	/// open a web page through Application.OpenURL, and any no outside 1 to 8 only plays the sound.
	/// </summary>
	public void setEtcTap(int no){
		if (BattleManager.getInstance ().getTapFlg ()) {		
			BattleManager.getInstance ().playSe (0);

			if (no == 1) {
				Instantiate(credit_def);
			}else
				if (no == 2) {
					Application.OpenURL("https://studio.example");
				}else
					if (no == 3) {
						Instantiate(policy_def);
					}else
						if (no == 4) {
							Application.OpenURL("https://studio.example/tokusyo/");
						}else
							if (no == 5) {
								Instantiate(tokutei_def);
							}else
								if (no == 6) {
									Application.OpenURL("https://studio.example/contact/");
								}else
									if (no == 7) {
										Instantiate(db_fukki_def);
									}else
										if (no == 8) {
											Instantiate(kiyaku_def);
										}
		}
	}			
}
