/*
 * Runs the user-name dialog. Start blocks taps and attacks and fills the field with the saved
 * name. show fades and slides the panel in and re-enables taps when the move ends. checkOk
 * validates the input and, on success, saves it and animates the panel out. hideEnd then restores
 * taps and the earlier attack flag, notifies BattleManager and destroys the dialog.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using NCMB;

public class Name : MonoBehaviour {
	/// <summary>
	/// Guards the OK button's press animation so grow and shrink stay paired.
	/// </summary>
	private bool tap_flg;
	/// <summary>
	/// Attack flag that was in force before the dialog opened; hideEnd restores it.
	/// </summary>
	private bool mae_attack_flg;
	/// <summary>
	/// Substrings rejected anywhere in the name; IndexOf matching is case-sensitive, so each casing
	/// must be listed on its own.
	/// </summary>
	private string[] ng_string=new string[]{ "%","&","\\", "*", ",", "ちんこ", "ちんちん", "まんこ", "おめこ", "SEX", "sex", "セックス" };

	void Start () {
		BattleManager.getInstance().setTapFlg(false);
		mae_attack_flg = BattleManager.getInstance ().getAttackFlg ();
		BattleManager.getInstance ().setAttackFlg (false);
		transform.FindChild ("Canvas").FindChild ("Image").FindChild ("InputField").GetComponent<InputField> ().text = BattleManager.getInstance().getSaveData().user_name;
		if (BattleManager.getInstance().getSaveData().gengo_kbn == 1) {
			transform.FindChild ("Canvas").FindChild ("Image").FindChild ("Text").GetComponent<Text> ().text = "ユーザー名を入力してください";
			transform.FindChild ("Canvas").FindChild ("Image").FindChild ("Text2").GetComponent<Text> ().text = "※最大12文字\n※ユーザー名は後から変更できます";
		} else {
			transform.FindChild ("Canvas").FindChild ("Image").FindChild ("Text").GetComponent<Text> ().text = "Please enter user name";
			transform.FindChild ("Canvas").FindChild ("Image").FindChild ("Text2").GetComponent<Text> ().text = "* Maximum 12 characters\n* User name can be changed later";
		}
	}

	public void show(){
		// Alpha starts at 0 so the fade driven through showValue begins invisible.
		transform.FindChild ("Canvas").FindChild ("Image").GetComponent<CanvasGroup> ().alpha = 0;
		iTween.ValueTo (this.gameObject, iTween.Hash ("from", 0, "to", 1.0f, "time", 0.2f, "onupdate", "showValue"));
		// Taps stay off until this move finishes and showEnd runs.
		iTween.MoveTo(transform.FindChild ("Canvas").FindChild ("Image").gameObject, iTween.Hash("time", 0.3f, "y", 100, "easeType", iTween.EaseType.easeOutBack, "oncomplete", "showEnd", "oncompletetarget", gameObject));
	}

	public void showValue(float f){
		transform.FindChild ("Canvas").FindChild ("Image").GetComponent<CanvasGroup> ().alpha = f;
	}

	public void showEnd(){
		BattleManager.getInstance().setTapFlg(true);
	}

	public void checkOk(){
		// The sound plays even when taps are disabled and nothing else happens.
		BattleManager.getInstance().playSe(0);
		Text outText = transform.FindChild ("Canvas").FindChild ("Image").FindChild ("Text3").GetComponent<Text> ();
		outText.text = string.Empty;
		// ngFlg stays true only if the name passes every check; the first check that fails sets
		// the message.
		bool ngFlg = true;
		if (BattleManager.getInstance().getTapFlg()){
			string strName = transform.FindChild ("Canvas").FindChild ("Image").FindChild ("InputField").GetComponent<InputField> ().text;
			if (strName.Length == 0) {
				if (BattleManager.getInstance().getSaveData().gengo_kbn == 1) {
					outText.text = "ユーザー名を入力してください";
				} else {
					outText.text = "Please enter user name";
				}
				ngFlg = false;
			}else if (strName.IndexOf (" ") >= 0 || strName.IndexOf ("　") >= 0) {
				if (BattleManager.getInstance().getSaveData().gengo_kbn == 1) {
					outText.text = "空白は使用できません";
				} else {
					outText.text = "Whitespace can not be used";
				}
				ngFlg = false;
			} else {
				// Reached only for a non-empty name without spaces; the loop stops at the first
				// blocked substring found.
				for (int i = 0; i < ng_string.Length; i++) {
					if (strName.IndexOf (ng_string [i]) >= 0) {
						if (BattleManager.getInstance().getSaveData().gengo_kbn == 1) {
							outText.text = "使用できない文字が含まれています";
						} else {
							outText.text = "Characters that can not\nbe used are included";
						}
						ngFlg = false;
						break;
					}
				}
			}
			if (ngFlg) {
				// Taps are turned off so OK cannot fire again while the panel leaves.
				BattleManager.getInstance().setTapFlg(false);
				BattleManager.getInstance().getSaveData().user_name = transform.FindChild ("Canvas").FindChild ("Image").FindChild ("InputField").GetComponent<InputField> ().text;
				// Marks that a user name has been set.
				BattleManager.getInstance().getSaveData().user_name_flg = 1;
				iTween.ValueTo (this.gameObject, iTween.Hash ("delay", .1f, "from", 1.0, "to", 0f, "time", 0.2f, "onupdate", "showValue"));
				iTween.MoveTo (transform.FindChild("Canvas").FindChild("Image").gameObject, iTween.Hash ("time", 0.3f, "y", 780, "easeType", iTween.EaseType.easeInBack, "oncomplete", "hideEnd", "oncompletetarget", gameObject));
			}
		}
	}

	public void onButtonClick(){
		if (BattleManager.getInstance().getTapFlg() && !tap_flg){
			tap_flg = true;
			iTween.ScaleTo(transform.FindChild ("Canvas").FindChild ("Image").FindChild ("Button").gameObject, iTween.Hash("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}	

	public void unButtonClick(){
		if(tap_flg){
			tap_flg = false;
			iTween.ScaleTo(transform.FindChild ("Canvas").FindChild ("Image").FindChild ("Button").gameObject, iTween.Hash("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	public void hideEnd(){
		BattleManager.getInstance().setTapFlg(true);
		BattleManager.getInstance ().setAttackFlg (mae_attack_flg);
		BattleManager.getInstance().endUserName();
		// startTerop runs only when tyutori_no is 0.
		if (BattleManager.getInstance ().getSaveData ().tyutori_no == 0) {
			BattleManager.getInstance().startTerop();
		}
		Destroy(gameObject);
	}
}
