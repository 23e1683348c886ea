/*
 * Runs the save confirmation dialog and talks to the server through BattleManager. setParam puts
 * the panel into a waiting state with both buttons hidden, animates it in with iTween and starts
 * serverLoad. serverLoad polls BattleManager's save-wait string until it is non-empty, and the
 * outcome decides whether only close or also ok is shown. Tapping ok runs saveTap, which resets
 * the save-wait flag, requests a backup and starts saveWait; that coroutine polls the flag for
 * success or failure, spawns a result dialog from db_kekka_def and destroys this one.
 * BattleManager's tap flag acts as the shared input lock that every handler checks first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SaveKakunin : MonoBehaviour {
	/// <summary>
	/// Set while close or ok is held down. Both buttons share this flag, so only one of them can be
	/// in the pressed state at a time.
	/// </summary>
	public bool tap_flg;
	int kbn;			//-1・・・エラー0・・・量終了
	public GameObject db_kekka_def;
	void Start () {
		
	}

	public void setParam(int wkbn,string str){
		// Starts at -1 so that the failure branch runs if the poll below times out.
		kbn = -1;
		
		// Input stays locked until serverLoad finishes. showEnd is empty in this class, so the end
		// of the opening slide does not unlock it.
		BattleManager.getInstance().setTapFlg(false);

		gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject.SetActive(false);
		gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject.SetActive(false);
		gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("zenkai").GetComponent<Text>().text = string.Empty;
		gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("info").GetComponent<Text>().text = "データを確認中です";
		iTween.ValueTo(gameObject, iTween.Hash("from",0,"to",1f,"time", 0.2f, "onupdate", "showStart"));
		iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("obj").gameObject, iTween.Hash("time", 0.3f, "y", 60, "easeType", iTween.EaseType.easeOutBack, "oncomplete", "showEnd", "oncompletetarget", gameObject));
		
		BattleManager.getInstance().playSe(0);

		StartCoroutine(serverLoad());
	}
	
	IEnumerator serverLoad(){
		//通信まち
		for(int i = 0; i < 50; i++){
			yield return new WaitForSeconds(0.1f);
			if(BattleManager.getInstance().getSaveWaitStr() != string.Empty){
				kbn = 0;
				break;
			}
		}
		
		// Unlocks input whichever way the wait ended, so close can be tapped even after a failure.
		BattleManager.getInstance().setTapFlg(true);
		if(kbn == -1){
			gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject.SetActive(true);
			gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("zenkai").gameObject.SetActive(false);
			gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("info").GetComponent<Text>().text = "通信に失敗しました\n通信環境を確認してから\nもう一度試してください。";
		}
		else if(kbn == 0){
			gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject.SetActive(true);
						gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject.SetActive(true);
			// A reply of "0" shows no previous save time. Any other reply is shown as it stands
			// under the previous-save heading.
			if(BattleManager.getInstance().getSaveWaitStr() == "0"){
				gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("zenkai").GetComponent<Text>().text = string.Empty;
			}
			else{
				gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("zenkai").GetComponent<Text>().text = ""+"前回の保存日時\n"+BattleManager.getInstance().getSaveWaitStr();
			}
			gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("info").GetComponent<Text>().text = ""+"現在のデータを\nサーバーに保存します";
		}
	}
	
	/// <summary>
	/// show
	/// </summary>
	public void showStart(float f){
		gameObject.transform.FindChild("Canvas").FindChild("obj").gameObject.GetComponent<CanvasGroup>().alpha = f;
	}
	public void showEnd(){}

	/// <summary>
	/// hide
	/// </summary>
	public void hideObj(){
		// Runs only while input is unlocked, so a second tap cannot start the hide animation
		// twice; hideEnd unlocks input again before destroying the object.
		if(BattleManager.getInstance().getTapFlg()){
			BattleManager.getInstance().setTapFlg(false);
			iTween.ValueTo(gameObject, iTween.Hash("delay",0.1f,"from",1.0,"to",0f,"time", 0.2f, "onupdate", "showStart"));
			iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("obj").gameObject, iTween.Hash("time", 0.3f, "y", 890, "easeType", iTween.EaseType.easeInBack, "oncomplete", "hideEnd", "oncompletetarget", gameObject));
			
			BattleManager.getInstance().playSe(0);
		}
	}
	public void hideEnd(){
		BattleManager.getInstance().setTapFlg(true);
		Destroy(gameObject);		//設定画面へ移動
	}

	/// <summary>
	/// close ボタン
	/// </summary>
	public void onClick(){
		if(BattleManager.getInstance().getTapFlg() && !tap_flg){
			tap_flg = true;
			// Stopping first cancels any scale tween still running on the button, so a press and a
			// release cannot animate against each other.
			iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject);
			iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject,iTween.Hash("time",0.2f,"x",1.1f,"y",1.1f,"easeType",iTween.EaseType.easeOutBack));
		}
	}
	public void unClick(){
		if(tap_flg){
			tap_flg = false;
			iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject);
			iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject,iTween.Hash("time",0.2f,"x",1f,"y",1f,"easeType",iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// ok ボタン
	/// </summary>
	public void onOkClick(){
		if(BattleManager.getInstance().getTapFlg() && !tap_flg){
			tap_flg = true;
			iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject);
			iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject,iTween.Hash("time",0.2f,"x",1.1f,"y",1.1f,"easeType",iTween.EaseType.easeOutBack));
		}
	}
	public void unOkClick(){
		if(tap_flg){
			tap_flg = false;
			iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject);
			iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject,iTween.Hash("time",0.2f,"x",1f,"y",1f,"easeType",iTween.EaseType.easeOutBack));
		}
	}
	public void saveTap(){
		if(BattleManager.getInstance().getTapFlg()){
			BattleManager.getInstance().playSe(0);

			// Resets the flag to 0 before requesting the backup, so saveWait leaves early only on
			// a 1 or -1 set after this point.
			BattleManager.getInstance().setSaveWaitFlg(0);
			BattleManager.getInstance().dataBackUp(1);
			StartCoroutine(saveWait());
		}
	}
	IEnumerator saveWait(){
		BattleManager.getInstance().setTapFlg(false);

		gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject.SetActive(false);
		gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("close").gameObject.SetActive(false);
		gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("zenkai").GetComponent<Text>().text = string.Empty;
		gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("info").GetComponent<Text>().text = "データを保存中です。\nアプリを終了しないで\nください。";


		bool ok = false;
		// Waits up to 100 × 0.1 s, about 10 seconds. A 1 ends the wait as success, and a -1 ends
		// it early as failure. A timeout also leaves ok false, so failure and timeout show the
		// same message.
		for(int i = 0; i < 100; i++){
			yield return new WaitForSeconds(0.1f);
			if(BattleManager.getInstance().getSaveWaitFlg() == 1){
				ok = true;
				break;
			}else if(BattleManager.getInstance().getSaveWaitFlg() == -1){
				break;
			}
		}
		
		GameObject db_kekka;
		if(ok == false){
			db_kekka= (GameObject)Instantiate(db_kekka_def);
			db_kekka.transform.FindChild("Canvas").FindChild("obj").FindChild("info").GetComponent<Text>().text = "通信に失敗しました\n通信環境を確認してから\nもう一度試してください。";
		}else{
			db_kekka= (GameObject)Instantiate(db_kekka_def);
			db_kekka.transform.FindChild("Canvas").FindChild("obj").FindChild("info").GetComponent<Text>().text = "セーブに成功しました。\n設定画面の\nロードボタンから\n現在のデータに戻すことができます。";
		}
		// This dialog is destroyed one 0.1 s wait after the result dialog has been created.
		yield return new WaitForSeconds(0.1f);

		Destroy(gameObject);		//設定画面へ移動
	}
}
