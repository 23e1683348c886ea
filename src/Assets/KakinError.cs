/*
 * Shows a message popup that the player can dismiss. Start blocks BattleManager taps and fades the
 * info_bg panel in while sliding it to y 60; taps come back when the slide ends. tapClose, also
 * reached through noTap, blocks taps again, fades the panel and slides it to y 980, and plays a
 * sound; hideEnd then restores taps and destroys the popup. onNoClick and unNoClick scale the no
 * button up and back, with tap_flg pairing each press with one release.
 */
using UnityEngine;
using UnityEngine.UI;

public class KakinError : MonoBehaviour {

	private int no;
	/// <summary>
	/// True while the no button is scaled up, so a release with no matching press does nothing.
	/// </summary>
	private bool tap_flg = false;

	// Use this for initialization
	void Start () {
		// Alpha starts at zero so the fade in showStart begins from invisible.
		gameObject.transform.FindChild("Canvas").FindChild("info_bg").GetComponent<CanvasGroup>().alpha = 0; 
		BattleManager.getInstance().setTapFlg(false);	
		iTween.ValueTo(gameObject, 
			iTween.Hash("from",0,
				"to",1.0f,
				"time",0.2f,
				"onupdate","showStart"
				));
		
		iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("info_bg").gameObject,iTween.Hash(
			"time",0.3f,
			"y",60,
			"easeType",iTween.EaseType.easeOutBack,
			"oncomplete","showEnd",
			"oncompletetarget",gameObject
			));
	}

	public void setStr(string str){
		transform.FindChild("Canvas").FindChild("info_bg").FindChild("tyui").GetComponent<Text>().text = str;

	}

	public void showStart(float f){
		gameObject.transform.FindChild("Canvas").FindChild("info_bg").GetComponent<CanvasGroup>().alpha = f; 
	}
	public void showEnd(){
		// Taps come back only once the panel has arrived, so a tapClose call made during the
		// slide-in is ignored.
		BattleManager.getInstance().setTapFlg(true);
	}

	public void tapClose(){
		// Clearing the flag at once means a second tap during the closing animation is ignored.
		if(BattleManager.getInstance().getTapFlg()){
		BattleManager.getInstance().setTapFlg(false);	
		iTween.ValueTo(gameObject, 
			iTween.Hash("delay",0.1f,"from",1.0,
				"to",0.0f,
				"time",0.2f,
				"onupdate","showStart"
				));

		iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("info_bg").gameObject,iTween.Hash(
			"time",0.3f,
			"y",980,
			"easeType",iTween.EaseType.easeInBack,
			"oncomplete","hideEnd",
			"oncompletetarget",gameObject
			));
	BattleManager.getInstance().playSe(0);
		}
	}
		public void noTap(){
		if(BattleManager.getInstance().getTapFlg()){
		tapClose();
	}
	}

	    public void onNoClick()
    {
        if (BattleManager.getInstance().getTapFlg() && !(tap_flg))
        {
            tap_flg = true;
			
			// Stops any running tween on the button first, so the old and new scale tweens don't
			// act on it at once.
			iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("info_bg").transform.FindChild("no").gameObject);


			iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("info_bg").transform.FindChild("no").gameObject,
					iTween.Hash(
						"time", 0.2f,
						"x", 1.1f,
						"y", 1.1f,
						"easeType", iTween.EaseType.easeOutBack
					)
				);
        }
    }

    public void unNoClick()
    {
        if (tap_flg)
        {
            tap_flg = false;

			iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("info_bg").transform.FindChild("no").gameObject);

			iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("info_bg").transform.FindChild("no").gameObject,
					iTween.Hash(
						"time", 0.2f,
						"x", 1.0f,
						"y", 1.0f,
						"easeType", iTween.EaseType.easeOutBack
					)
				);
        }
    }
	public void hideEnd(){
	// Restores the global tap flag that this popup cleared; without it, input elsewhere stays
	// blocked after the popup is gone.
	BattleManager.getInstance().setTapFlg(true);
		Destroy(gameObject);
	}
}
