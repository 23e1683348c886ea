/*
 * Shows the save and load menu panel and hands each choice off to a confirmation dialog. Start
 * locks input through BattleManager's tap flag and fades and slides the panel in with iTween;
 * showEnd unlocks input once the slide finishes. saveTap and loadTap each lock input, clear
 * BattleManager's save-wait string, call checkSaveData and instantiate their dialog prefab. The
 * save dialog then polls that string, so clearing it before the check is what lets a new reply be
 * detected. hideObj and hideEnd slide the panel out and destroy it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SaveLoad : MonoBehaviour {
	/// <summary>
	/// One pressed flag is shared by the close, save and load buttons, so only one of them shows
	/// the enlarged press state at a time.
	/// </summary>
	bool tap_flg;
	
	public GameObject save_kakunin;
	public GameObject load_kakunin;
	void Start () {
		// Input stays locked until showEnd, so taps during the opening animation are ignored.
		BattleManager.getInstance().setTapFlg(false);
		iTween.ValueTo(gameObject, iTween.Hash("from",0,"to",1f,"time", 0.2f, "onupdate", "showStart"));
		iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("obj").gameObject, iTween.Hash("time", 0.3f, "y", 60, "easeType", iTween.EaseType.easeOutBack, "oncomplete", "showEnd", "oncompletetarget", gameObject));
		
		BattleManager.getInstance().playSe(0);
	}


	/// <summary>
	/// show
	/// </summary>
	public void showStart(float f){
		gameObject.transform.FindChild("Canvas").FindChild("obj").gameObject.GetComponent<CanvasGroup>().alpha = f;
	}
	public void showEnd(){
		BattleManager.getInstance().setTapFlg(true);
	}

	/// <summary>
	/// hide
	/// </summary>
	public void hideObj(){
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
			// Stopping first cancels a scale tween still running on the button before the 1.1
			// press scale starts.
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
	/// セーブ
	/// </summary>
	public void saveTap(){
		if(BattleManager.getInstance().getTapFlg()){
			BattleManager.getInstance().setTapFlg(false);
			// This must be cleared before checkSaveData. SaveKakunin treats any non-empty value as
			// the server's reply, so a leftover string would look like an instant answer.
			BattleManager.getInstance().setSaveWaitStr(string.Empty);
			// Input stays locked after this; the save dialog's serverLoad unlocks it when its wait
			// ends.
			BattleManager.getInstance().checkSaveData();
			GameObject sv  = (GameObject)Instantiate(save_kakunin);
			// Calling setParam right after Instantiate puts the new dialog into its waiting state
			// and starts its polling coroutine.
			sv.GetComponent<SaveKakunin>().setParam(0,string.Empty);
		}
	}
	IEnumerator checkSave(){
		GameObject sv  = (GameObject)Instantiate(save_kakunin);
		sv.GetComponent<SaveKakunin>().setParam(0,string.Empty);
		yield return new WaitForSeconds(0.1f);
	}
	public void onSaveClick(){
		if(BattleManager.getInstance().getTapFlg() && !tap_flg){
			tap_flg = true;
			iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("save").gameObject);
			iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("save").gameObject,iTween.Hash("time",0.2f,"x",1.1f,"y",1.1f,"easeType",iTween.EaseType.easeOutBack));
		}
	}
	public void unSaveClick(){
		if(tap_flg){
			tap_flg = false;
			iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("save").gameObject);
			iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("save").gameObject,iTween.Hash("time",0.2f,"x",1f,"y",1f,"easeType",iTween.EaseType.easeOutBack));
		}
	}
	/// <summary>
	/// ロード
	/// </summary>
	public void loadTap(){
		if(BattleManager.getInstance().getTapFlg()){
			BattleManager.getInstance().setTapFlg(false);
			// Uses the same clear-then-check order as saving, so the load dialog also starts from
			// an empty reply.
			BattleManager.getInstance().setSaveWaitStr(string.Empty);
			BattleManager.getInstance().checkSaveData();
			GameObject lo  = (GameObject)Instantiate(load_kakunin);
			lo.GetComponent<LoadKakunin>();
		}
	}
	public void onLoadClick(){
		if(BattleManager.getInstance().getTapFlg() && !tap_flg){
			tap_flg = true;
			iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("load").gameObject);
			iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("load").gameObject,iTween.Hash("time",0.2f,"x",1.1f,"y",1.1f,"easeType",iTween.EaseType.easeOutBack));
		}
	}
	public void unLoadClick(){
		if(tap_flg){
			tap_flg = false;
			iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("load").gameObject);
			iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("load").gameObject,iTween.Hash("time",0.2f,"x",1f,"y",1f,"easeType",iTween.EaseType.easeOutBack));
		}
	}
}
