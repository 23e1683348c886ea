/*
 * Plays the ending credits. After a one-second pause it stacks the numbered caption children of
 * terop below the screen, starts a non-looping music track and fades the black flash overlay out,
 * then scrolls the captions up for 217 seconds. When the scroll ends, next replaces skip, and
 * either button leads to skipTap, which fades to black, hides the credits, calls
 * showStory(1000,false) and fades back in before destroying this object. iTween value tweens drive
 * every fade through changeBg, and each tween's oncomplete name calls the next stage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class Ending : MonoBehaviour {

	/// <summary>
	/// True while the skip button is held, so onSkipClick and unSkipClick each run their scale
	/// tween only once per press or release.
	/// </summary>
	private bool tap_flg;
	/// <summary>
	/// Set only when the scroll has finished, so tapNext ignores taps until then; skipTap clears it
	/// again.
	/// </summary>
	private bool end_ok_flg;
	/// <summary>
	/// Latches on the first skipTap, so the fade to black and endEnding run only once.
	/// </summary>
	private bool end_syori;
	/// <summary>
	/// Number of caption children under terop, named "0" to "19"; it also sets the scroll distance
	/// in startEnding.
	/// </summary>
	private int cnt = 20;

	// Use this for initialization
	void Start () {
		BattleManager.getInstance().setAttackFlg(false);
		BattleManager.getInstance().setTapFlg(false);
		StartCoroutine(startAnm());
	}

	private IEnumerator startAnm() {
		yield return new WaitForSeconds(1.0f);
		// The flags are cleared again after each wait, which overrides anything that set them
		// during the pause.
		BattleManager.getInstance().setAttackFlg(false);
		BattleManager.getInstance().setTapFlg(false);
		for(int a=0;a<cnt;a++) {
			// Child a goes to y = -300a - 500, so child 0 sits at -500 and child 19 at -6200.
			transform.FindChild("Canvas").FindChild("terop").FindChild(a.ToString()).localPosition = new Vector2(0,-300*a-500);
		}
		BattleManager.getInstance().getBgmAudio().loop = false;
		BattleManager.getInstance().playBgm(8);
		// Tweens the overlay alpha from 1 to 0 over 3.2 s through changeBg, then calls
		// startEnding.
		iTween.ValueTo(this.gameObject, iTween.Hash("time", 3.2f, "from", 1.0f,"to", 0.0f, "onupdate", "changeBg","oncomplete","startEnding"));
		yield return new WaitForSeconds(1.0f);
		BattleManager.getInstance().setAttackFlg(false);
		BattleManager.getInstance().setTapFlg(false);
		BattleManager.getInstance().enemy_taosenai_flg = true;
	}
	public void changeBg(float f) {
		this.transform.FindChild("Canvas").FindChild("flash").GetComponent<UnityEngine.UI.Image>().color = new Color(0f,0f,0f,f);
	}

	public void startEnding() {
		this.transform.FindChild("Canvas").FindChild("skip").gameObject.SetActive(true);
		this.transform.FindChild("Canvas").FindChild("flash").gameObject.SetActive(false);
		// Moves terop up by 1136 + 300*20 - 850 = 6286 units at constant speed, so child 19 (at
		// -6200) ends 86 units above terop's starting origin. oncompletetarget sends moveEnd back
		// to this object, because the tween runs on terop.
		iTween.MoveBy(this.transform.FindChild("Canvas").FindChild("terop").gameObject, iTween.Hash("time", 217, "y", 1136+300*cnt-850,"easeType", iTween.EaseType.linear,"oncompletetarget",this.gameObject,"oncomplete","moveEnd"));
	}
	public void moveEnd() {
		end_ok_flg = true;
		this.transform.FindChild("Canvas").FindChild("next").gameObject.SetActive(true);
		this.transform.FindChild("Canvas").FindChild("skip").gameObject.SetActive(false);
	}
	
	public void onSkipClick() {
		if(!tap_flg) { 
			tap_flg = true;
			// Any running scale tween on the button is stopped first, so the press and release
			// animations never stack.
			iTween.Stop(transform.FindChild("Canvas").FindChild("skip").gameObject);
			iTween.ScaleTo(transform.FindChild("Canvas").FindChild("skip").gameObject, iTween.Hash("time",0.2f,
								"x", 1.1f,
								"y", 1.1f,"easeType", iTween.EaseType.easeOutBack));
		}
	}
	
	public void unSkipClick() {
		if(tap_flg) { 
			tap_flg = false;
			iTween.Stop(transform.FindChild("Canvas").FindChild("skip").gameObject);
			iTween.ScaleTo(transform.FindChild("Canvas").FindChild("skip").gameObject, iTween.Hash("time",0.2f,
								"x", 1f,
								"y", 1f,"easeType", iTween.EaseType.easeOutBack));
		}
	}

	public void skipTap() {
		if(!end_syori) {
			BattleManager.getInstance().playSe(0,4);
			end_ok_flg = false;
			end_syori = true;
			transform.FindChild("Canvas").FindChild("flash").gameObject.SetActive(true);
			transform.FindChild("Canvas").FindChild("skip").gameObject.SetActive(false);
			transform.FindChild("Canvas").FindChild("next").gameObject.SetActive(false);
			// Fades the overlay from 0 to 1 over 3 s, then endEnding runs while the screen is
			// black.
			iTween.ValueTo(this.gameObject, iTween.Hash("time", 3.0f, "from", 0.0f,"to", 1.0f, "onupdate", "changeBg","oncomplete","endEnding"));
		}
	}
	
	public void endEnding() {
		transform.FindChild("Canvas").FindChild("next").gameObject.SetActive(false);
		transform.FindChild("Canvas").FindChild("skip").gameObject.SetActive(false);
		transform.FindChild("Canvas").FindChild("right").gameObject.SetActive(false);
		transform.FindChild("Canvas").FindChild("left").gameObject.SetActive(false);
		transform.FindChild("Canvas").FindChild("terop").gameObject.SetActive(false);
		BattleManager.getInstance().showStory(1000,false);
		// Waits 1.5 s, fades the overlay out over 1.5 s, then endEnding2 destroys this object.
		iTween.ValueTo(this.gameObject, iTween.Hash("delay", 1.5f,"time", 1.5f, "from", 1.0f,"to", 0.0f, "onupdate", "changeBg","oncomplete","endEnding2"));
	}

	public void endEnding2() {
		Destroy(this.gameObject);
	}

	/// <summary>
	/// Sends the next button to the same exit as skip, but only after moveEnd has run.
	/// </summary>
	public void tapNext() {
		if(end_ok_flg) {
			skipTap();
		}
	}
}
