/*
 * Runs the settings screen. Each control reads and writes its value through the BattleManager
 * singleton, then redraws its own child found by name under info_bg/obj. Most buttons use three
 * handlers: an OnClick handler enlarges the button on press, an UnClick handler shrinks it back,
 * and a Tap handler does the action. All three check BattleManager's tap flag, which also serves
 * as a global input lock: transitions clear it, and iTween completion callbacks, looked up by
 * method name, set it again. Sub-panels (data, alarm, credit) slide in from the right while
 * info_bg slides out to the left, and the reverse happens on close.
 */
using UnityEngine;
using System.Collections;
using TMPro;
using Area730.Notifications;
using Area730.Notifications.IOS;
using UnityEngine.UI;
using BigInteger = System.Numerics.BigInteger;

/// <summary>
/// Attached to the settings root object, and every FindChild path is relative to it. Renaming or
/// moving a child in the hierarchy makes the matching lookup return null, and the chained call
/// after it then throws.
/// </summary>
public class Setting : MonoBehaviour
{
	/// <summary>
	/// Two-state sprites indexed directly by the stored 0/1 values for notification, attack effect,
	/// damage and coin text. Those values must stay valid indexes into this array.
	/// </summary>
	public Sprite[] on_off;
	/// <summary>
	/// Sprites for the digit-display button, indexed by getKetaKbn(), so that value must be a valid
	/// index here.
	/// </summary>
	public Sprite[] keta;
	/// <summary>
	/// Set while one button on this screen is held down. Every OnClick handler refuses to start
	/// while it is set, so only one press animates at a time. The UnClick handlers clear it again.
	/// </summary>
	public bool tap_flg;
	/// <summary>
	/// One entry per volume slider: index 0 is BGM, 1 is SE and 2 is voice. A change handler
	/// follows the pointer only while its entry is true. The array needs at least three elements,
	/// because Start writes indexes 0 to 2.
	/// </summary>
	public bool[] tap_vol_flg;
	/// <summary>
	/// Prefab for the result dialog; the save paths fill in its Canvas/obj/info text.
	/// </summary>
	public GameObject db_kekka_def;
	/// <summary>
	/// Holds the most recently created result dialog; each save path overwrites it with the new
	/// instance.
	/// </summary>
	GameObject db_kekka;
	/// <summary>
	/// Prefab with a Bonus component, instantiated by bonusAppTap and configured through
	/// Bonus.setParam.
	/// </summary>
	public GameObject bonus_def;
	/// <summary>
	/// Prefab that saveTap instantiates.
	/// </summary>
	public GameObject save_load_def;
	/// <summary>
	/// Prefab that voiceListTap instantiates.
	/// </summary>
	public GameObject voice_def;
	/// <summary>
	/// Prefab that voiceSettingTap instantiates.
	/// </summary>
	public GameObject voice_setting_def;
	/// <summary>
	/// Prefab that creditTap instantiates.
	/// </summary>
	public GameObject etc_setting_def;
	/// <summary>
	/// Prefab that howToTap instantiates.
	/// </summary>
	public GameObject howto_def;

	// Use this for initialization
	void Start ()
	{
		// Clears the press state, so the screen starts with no button held and no slider following
		// the pointer.
		tap_flg = false;
		tap_vol_flg [0] = false;
		tap_vol_flg [1] = false;
		tap_vol_flg [2] = false;
	}

	/// <summary>
	/// Refreshes every control from BattleManager's current values. The three slider setters also
	/// clamp the stored volumes to 0..1 and write them back, so calling this corrects out-of-range
	/// saved volumes as a side effect. setBgmKbn and setNinzu likewise repair stored values below
	/// 1. showSetting calls this before the screen becomes visible.
	/// </summary>
	public void setParam ()
	{
		setUserName ();
		setBgm ();
		setSe ();
		setVoice ();
		setBgmKbn ();
		setTuti ();
		setKeta ();
		setEffect ();
		setDamage ();
		setCoinEffect ();
		setCoin ();
		setGengo ();
		setNinzu ();
		// The user id label is written here and again in setGengoStr.
		this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("user_id").GetComponent<Text> ().text = BattleManager.getInstance().getUserId ();
	}

	/// <summary>
	/// Opens the screen only when input is unlocked. It clears the tap flag so nothing else reacts
	/// during the slide-in, and it turns attacks off. showSettingEnd restores the tap flag when the
	/// slide ends, but attacks come back only in closeSettingEnd.
	/// </summary>
	public void showSetting ()
	{
		if (BattleManager.getInstance ().getTapFlg ()) {
			BattleManager.getInstance ().setTapFlg (false);
			BattleManager.getInstance ().setAttackFlg (false);
			setParam ();
			this.gameObject.SetActive (true);
			this.gameObject.transform.FindChild ("bg").gameObject.SetActive (true);
			// Starts fully transparent so the panel does not appear opaque before the first fade
			// update arrives.
			this.gameObject.transform.FindChild ("info_bg").gameObject.GetComponent<CanvasGroup> ().alpha = 0.0f;
			// Tweens a number from 0 to 1 over 0.2 s and passes each step to fade by name. The
			// slide below takes 0.3 s, so the fade finishes first.
			iTween.ValueTo (this.gameObject, iTween.Hash ("from", 0, "to", 1.0f, "time", 0.2f, "onupdate", "fade"));
			// Slides info_bg to y 40 with an overshooting ease. When it finishes, iTween calls
			// showSettingEnd on this object by name, so renaming that method silently breaks the
			// unlock.
			iTween.MoveTo (this.gameObject.transform.FindChild ("info_bg").gameObject, iTween.Hash ("time", 0.3f, "y", 40,
				"easeType", iTween.EaseType.easeOutBack, "oncomplete", "showSettingEnd", "oncompletetarget", this.gameObject));
			BattleManager.getInstance ().playSe (0);
			// Labels are rewritten on every open so they follow the current language setting.
			setGengoStr ();
		}
	}

	/// <summary>
	/// Target of the iTween onupdate callbacks. It receives the tweened value and applies it as the
	/// panel alpha, from 0 (transparent) to 1 (opaque).
	/// </summary>
	public void fade (float f)
	{
		this.gameObject.transform.FindChild ("info_bg").GetComponent<CanvasGroup> ().alpha = f;
	}

	/// <summary>
	/// Completion callback of the opening slide; it unlocks input once the panel has settled at y
	/// 40.
	/// </summary>
	public void showSettingEnd ()
	{
		BattleManager.getInstance ().setTapFlg (true);
	}

	/// <summary>
	/// Reverse of showSetting. It first releases any held button so none stays enlarged, then locks
	/// input. It fades 1 to 0 after a 0.1 s delay and slides info_bg to y 1040 with easeInBack.
	/// closeSettingEnd, called by name, finishes the close.
	/// </summary>
	public void closeSetting ()
	{
		if (BattleManager.getInstance ().getTapFlg ()) {
			closeSettingUnClick ();
			BattleManager.getInstance ().setTapFlg (false);
			iTween.ValueTo (this.gameObject, iTween.Hash ("delay", 0.1f, "from", 1.0f, "to", 0f, "time", 0.2f, "onupdate", "fade"));
			iTween.MoveTo (this.gameObject.transform.FindChild ("info_bg").gameObject, iTween.Hash ("time", 0.3f, "y", 1040,
				"easeType", iTween.EaseType.easeInBack, "oncomplete", "closeSettingEnd", "oncompletetarget", this.gameObject));
			BattleManager.getInstance ().playSe (0);
		}
	}

	/// <summary>
	/// Press feedback for the close button. It grows the button to 1.1 only when input is unlocked
	/// and no other button is held. iTween.Stop first cancels any scale tween still running on that
	/// button, so the press and an unfinished release do not fight over the scale.
	/// </summary>
	public void closeSettingOnClick ()
	{
		if (BattleManager.getInstance ().getTapFlg () && tap_flg == false) {
			tap_flg = true;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("close").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("close").gameObject, iTween.Hash ("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Release counterpart: if a press was recorded, it clears tap_flg and returns the close button
	/// to scale 1.0. Calling it with nothing held does nothing, which lets the Tap handlers call it
	/// unconditionally.
	/// </summary>
	public void closeSettingUnClick ()
	{
		if (tap_flg) {
			tap_flg = false;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("close").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("close").gameObject, iTween.Hash ("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Completion callback of the closing slide. It restores the tap and attack flags that
	/// showSetting cleared, re-enables bg for the next open, and then hides the whole screen.
	/// </summary>
	public void closeSettingEnd ()
	{
		BattleManager.getInstance ().setTapFlg (true);
		BattleManager.getInstance ().setAttackFlg (true);
		this.gameObject.transform.FindChild ("bg").gameObject.SetActive (true);
		this.gameObject.SetActive (false);
	}

	/// <summary>
	/// Copies the saved user name into the name button's label.
	/// </summary>
	public void setUserName ()
	{
		this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("name").FindChild ("bg").FindChild ("Text").GetComponent<Text> ().text = BattleManager.getInstance ().getSaveData ().user_name;
	}

	/// <summary>
	/// Press feedback for the name button. Unlike the other press handlers, it starts the scale
	/// tween without stopping one that is already running.
	/// </summary>
	public void onNameButtonClick ()
	{
		if (BattleManager.getInstance ().getTapFlg () && tap_flg == false) {
			tap_flg = true;
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("name").FindChild ("bg").gameObject, iTween.Hash ("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Clears tap_flg and scales the name button back to 1.0, again without stopping a running
	/// tween first.
	/// </summary>
	public void unNameButtonClick ()
	{
		if (tap_flg) {
			tap_flg = false;
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("name").FindChild ("bg").gameObject, iTween.Hash ("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Runs while the BGM slider is held, meaning bgmOnClick has set tap_vol_flg[0]. The pointer's
	/// world x is mapped from the track span -174..174 to 0..1; for example, x = 87 gives (87 +
	/// 174) / 348 = 0.75. Values outside the track are stored unchanged, and setBgm clamps them
	/// right after, so these two calls must stay in this order.
	/// </summary>
	public void changeBgm ()
	{
		if (BattleManager.getInstance ().getTapFlg () && tap_vol_flg [0]) {
			Vector3 mousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			float bgm_vol = (mousePos.x + 174) / (174 * 2);
			BattleManager.getInstance ().setBgmVol (bgm_vol);
			setBgm ();
		}
	}

	/// <summary>
	/// Clamps the stored BGM volume to 0..1, writes it back, and places the knob at x = -174 + 348
	/// × volume, the inverse of the mapping in changeBgm. For example, volume 0.25 puts the knob at
	/// x -87, and a stored 1.2 becomes 1.0 with the knob at 174.
	/// </summary>
	public void setBgm ()
	{
		if (BattleManager.getInstance ().getBgmVol () > 1.0f) {
			BattleManager.getInstance ().setBgmVol (1.0f);
		} else if (BattleManager.getInstance ().getBgmVol () < 0.0f) {
			BattleManager.getInstance ().setBgmVol (0.0f);
		}
		// The knob is placed in world coordinates; its current world y is kept, so only the
		// horizontal position changes.
		float tmp_pos = -174 + (174 * 2) * BattleManager.getInstance ().getBgmVol ();
		this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("bgm").FindChild ("Button").transform.position = new Vector2 (tmp_pos, this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("bgm").FindChild ("Button").transform.position.y);
		// The cast to int drops the fraction instead of rounding, so a volume of 0.999 reads 99%.
		this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("bgm").FindChild ("vol").GetComponent<Text> ().text = ((int)(BattleManager.getInstance ().getBgmVol () * 100)).ToString () + "%";
	}

	/// <summary>
	/// Pressing the BGM knob records a held press and also arms the slider, so changeBgm starts
	/// following the pointer from then on.
	/// </summary>
	public void bgmOnClick ()
	{
		if (BattleManager.getInstance().getTapFlg() && tap_flg == false) {
			tap_flg = true;
			tap_vol_flg [0] = true;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("bgm").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("bgm").FindChild ("vol").gameObject, iTween.Hash ("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Releasing disarms the BGM slider along with the press, so later pointer movement no longer
	/// changes the volume.
	/// </summary>
	public void bgmUnClick ()
	{
		if (tap_flg) {
			tap_flg = false;
			tap_vol_flg [0] = false;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("bgm").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("bgm").FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Same mapping as changeBgm, applied to the sound effect volume and gated on tap_vol_flg[1]. A
	/// pointer at x -174 or further left ends up as 0 once setSe clamps it.
	/// </summary>
	public void changeSe ()
	{
		if (BattleManager.getInstance ().getTapFlg () && tap_vol_flg [1]) {
			Vector3 mousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			float se_vol = (mousePos.x + 174) / (174 * 2);
			BattleManager.getInstance ().setSeVol (se_vol);
			setSe ();
		}
	}

	/// <summary>
	/// Clamps and displays the sound effect volume exactly as setBgm does for BGM. For example, a
	/// stored 1.3 becomes 1.0, the knob moves to x 174 and the label reads 100%.
	/// </summary>
	public void setSe ()
	{
		if (BattleManager.getInstance ().getSeVol () > 1.0f) {
			BattleManager.getInstance ().setSeVol (1.0f);
		} else if (BattleManager.getInstance ().getSeVol () < 0.0f) {
			BattleManager.getInstance ().setSeVol (0.0f);
		}
		float tmp_pos = -174 + (174 * 2) * BattleManager.getInstance ().getSeVol ();
		this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("se").FindChild ("Button").transform.position = new Vector2 (tmp_pos, this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("se").FindChild ("Button").transform.position.y);
		this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("se").FindChild ("vol").GetComponent<Text> ().text = ((int)(BattleManager.getInstance ().getSeVol () * 100)).ToString () + "%";
	}

	/// <summary>
	/// Arms the sound effect slider (index 1) and records the press while the knob is held.
	/// </summary>
	public void seOnClick ()
	{
		if (BattleManager.getInstance().getTapFlg() && tap_flg == false) {
			tap_flg = true;
			tap_vol_flg [1] = true;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("se").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("se").FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Disarms the sound effect slider, clears the press and shrinks the knob back.
	/// </summary>
	public void seUnClick ()
	{
		if (tap_flg) {
			tap_flg = false;
			tap_vol_flg [1] = false;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("se").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("se").FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Voice volume version of the slider handler, gated on tap_vol_flg[2]. For example, x = -87
	/// gives 87 / 348 = 0.25.
	/// </summary>
	public void changeVoice ()
	{
		if (BattleManager.getInstance ().getTapFlg () && tap_vol_flg [2]) {
			Vector3 mousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			float voice_vol = (mousePos.x + 174) / (174 * 2);
			BattleManager.getInstance ().setVoiceVol (voice_vol);
			setVoice ();
		}
	}

	/// <summary>
	/// Clamps and displays the voice volume with the same -174..174 track mapping as the other two
	/// sliders.
	/// </summary>
	public void setVoice ()
	{
		if (BattleManager.getInstance ().getVoiceVol () > 1.0f) {
			BattleManager.getInstance ().setVoiceVol (1.0f);
		} else if (BattleManager.getInstance ().getVoiceVol () < 0.0f) {
			BattleManager.getInstance ().setVoiceVol (0.0f);
		}
		float tmp_pos = -174 + (174 * 2) * BattleManager.getInstance ().getVoiceVol ();
		this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("voice").FindChild ("Button").transform.position = new Vector2 (tmp_pos, this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("voice").FindChild ("Button").transform.position.y);
		this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("voice").FindChild ("vol").GetComponent<Text> ().text = ((int)(BattleManager.getInstance ().getVoiceVol () * 100)).ToString () + "%";
	}

	/// <summary>
	/// Arms the voice slider (index 2) and records the press while held.
	/// </summary>
	public void voiceOnClick ()
	{
		if (BattleManager.getInstance().getTapFlg() && tap_flg == false) {
			tap_flg = true;
			tap_vol_flg [2] = true;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("voice").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("voice").FindChild ("vol").gameObject, iTween.Hash ("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Disarms the voice slider, clears the press and shrinks the knob back.
	/// </summary>
	public void voiceUnClick ()
	{
		if (tap_flg) {
			tap_flg = false;
			tap_vol_flg [2] = false;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("voice").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("voice").FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Advances the BGM choice through 1..7, wrapping 7 back to 1. It then redraws the label and
	/// asks BattleManager to play BGM with the new value. The held button is released before any of
	/// this, so the choice label is not left enlarged.
	/// </summary>
	public void bgmKbnTap ()
	{
		if (BattleManager.getInstance ().getTapFlg ()) {
			bgmKbnUnClick ();
			int bgm_kbn = BattleManager.getInstance ().getBgmKbn ();
			bgm_kbn++;
			if (bgm_kbn > 7) {
				bgm_kbn = 1;
			}
			BattleManager.getInstance ().setBgmKbn (bgm_kbn);
			setBgmKbn ();
			BattleManager.getInstance ().playBgm ();
			BattleManager.getInstance ().playSe (0);
		}
	}

	/// <summary>
	/// Shows the BGM choice. A stored value below 1 is forced to 1 and saved back. Values 1 and 2
	/// show the two named modes, and 3 to 7 show track numbers 1 to 5 (value minus 2). A value
	/// above 7 matches no branch and leaves the previous label in place.
	/// </summary>
	public void setBgmKbn ()
	{
		int bgm_kbn = BattleManager.getInstance ().getBgmKbn ();
		if (bgm_kbn < 1) {
			bgm_kbn = 1;
			BattleManager.getInstance ().setBgmKbn (bgm_kbn);
		}
		string bgm_str = "BGM:";
		if (bgm_kbn == 1) {
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("bgm_kbn").FindChild ("Text").GetComponent<Text> ().text = bgm_str + "おまかせ";
		} else if (bgm_kbn == 2) {
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("bgm_kbn").FindChild ("Text").GetComponent<Text> ().text = bgm_str + "ランダム";
		} else if (bgm_kbn == 3) {
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("bgm_kbn").FindChild ("Text").GetComponent<Text> ().text = bgm_str + "1";
		} else if (bgm_kbn == 4) {
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("bgm_kbn").FindChild ("Text").GetComponent<Text> ().text = bgm_str + "2";
		} else if (bgm_kbn == 5) {
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("bgm_kbn").FindChild ("Text").GetComponent<Text> ().text = bgm_str + "3";
		} else if (bgm_kbn == 6) {
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("bgm_kbn").FindChild ("Text").GetComponent<Text> ().text = bgm_str + "4";
		} else if (bgm_kbn == 7) {
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("bgm_kbn").FindChild ("Text").GetComponent<Text> ().text = bgm_str + "5";
		}
	}

	/// <summary>
	/// Press feedback for the BGM choice button, which scales the bgm_kbn row itself rather than a
	/// child Button.
	/// </summary>
	public void bgmKbnOnClick ()
	{
		if (BattleManager.getInstance().getTapFlg() && tap_flg == false) {
			tap_flg = true;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("bgm_kbn").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("bgm_kbn").gameObject, iTween.Hash ("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Release feedback for the BGM choice row; bgmKbnTap calls it before changing the value.
	/// </summary>
	public void bgmKbnUnClick ()
	{
		if (tap_flg) {
			tap_flg = false;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("bgm_kbn").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("bgm_kbn").gameObject, iTween.Hash ("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Yields 120 times with a 0.5 s wait each time, so one run lasts about 60 seconds. changeTuti
	/// starts and stops it by name, which is what allows the stop-by-name call to find it.
	/// </summary>
	IEnumerator checkTuti ()
	{
		for (int i = 0; i < 120; i++) {
			yield return new WaitForSeconds (0.5f);
		}
	}

	/// <summary>
	/// Steps the notification setting with nextTuti and then branches. If the new value is 1 and
	/// the iOS notification flag is false, it asks BattleManager to check iOS notifications,
	/// restarts checkTuti and skips the rest, so the button sprite is not updated on this path.
	/// Otherwise it refreshes the sprite, and when the saved value is 0 it cancels scheduled
	/// notifications on the running platform.
	/// </summary>
	public void changeTuti ()
	{
		if (BattleManager.getInstance().getTapFlg()) {
			BattleManager.getInstance().nextTuti();
			bool setTutiFlg = true;
			if( BattleManager.getInstance().getTuti() == 1 && BattleManager.getInstance().getIosNotification() == false ) {
				BattleManager.getInstance().checkIosNotification();
				setTutiFlg = false;
				// Stopping by name before starting keeps at most one checkTuti run active after
				// repeated taps.
				StopCoroutine("checkTuti");
				StartCoroutine("checkTuti");
			}
			// The button is released and the tap sound played on both branches.
			tutiUnClick();
			BattleManager.getInstance().playSe(0);
			if( setTutiFlg ) {
				setTuti ();
				// Reads tuti_kbn from the save data rather than calling getTuti. A value of 0
				// cancels the notifications already scheduled.
				if (BattleManager.getInstance ().getSaveData ().tuti_kbn == 0) {
					// Only iPhone builds take the iOS branch; every other platform, including the
					// editor, uses the Android calls. Five fixed notification ids are cancelled
					// first, then one id per alarm slot.
					if (Application.platform == RuntimePlatform.IPhonePlayer) {
						//iOS のローカル通知
						IOSNotifications.cancelNotification (1838869);
						IOSNotifications.cancelNotification (2838869);
						IOSNotifications.cancelNotification (3838869);
						IOSNotifications.cancelNotification (4838869);
						IOSNotifications.cancelNotification (5838869);
						// Alarm slot i uses id 838860 + i, so slots 0 to 3 map to 838860..838863.
						// A toast appears for each slot whose alerm_kbn is 0 or more, so one tap
						// can show up to four toasts. The alarm values in the save data are not
						// changed here.
						for (int i = 0; i < 4; i++) {
							IOSNotifications.cancelNotification (838860 + i);
							if (BattleManager.getInstance ().getSaveData ().alerm_kbn [i] >= 0) {
								// gengo_kbn 1 selects the Japanese message; any other value
								// selects the English one.
								if (BattleManager.getInstance ().getSaveData ().gengo_kbn == 1) {
									IOSNotifications.showToast ("通知がOFFに設定されたためボイスアラームを無効にしました。\n再設定する場合は通知をONにしてからアラームを再度設定し直してください。");
								} else {
									IOSNotifications.showToast ("Voice alarm was disabled because notification was set to OFF.If you want to reconfigure, turn on the notification and reset the alarm again.");
								}
							}
						}
					} else {
						// Cancels the same set of ids as the iOS branch, through the Android
						// notification API.
						AndroidNotifications.cancelNotification (1838869);
						AndroidNotifications.cancelNotification (2838869);
						AndroidNotifications.cancelNotification (3838869);
						AndroidNotifications.cancelNotification (4838869);
						AndroidNotifications.cancelNotification (5838869);
						// Uses the same per-slot id scheme and toast rule as the iOS loop above.
						for (int i = 0; i < 4; i++) {
							AndroidNotifications.cancelNotification (838860 + i);
							if (BattleManager.getInstance ().getSaveData ().alerm_kbn [i] >= 0) {
								if (BattleManager.getInstance ().getSaveData ().gengo_kbn == 1) {
									AndroidNotifications.showToast ("通知がOFFに設定されたためボイスアラームを無効にしました。\n再設定する場合は通知をONにしてからアラームを再度設定し直してください。");
								} else {
									AndroidNotifications.showToast ("Voice alarm was disabled because notification was set to OFF. If you want to reconfigure, turn on the notification and reset the alarm again.");
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Shows the notification state using on_off, so getTuti must return a valid index into that
	/// array.
	/// </summary>
	public void setTuti ()
	{
		this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("tuti").FindChild ("Button").GetComponent<Image> ().sprite = on_off [BattleManager.getInstance ().getTuti ()];
	}

	/// <summary>
	/// Press feedback for the notification button.
	/// </summary>
	public void tutiOnClick ()
	{
		if (BattleManager.getInstance().getTapFlg() && tap_flg == false) {
			tap_flg = true;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("tuti").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("tuti").FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Release feedback for the notification button; changeTuti calls it on both of its branches.
	/// </summary>
	public void tutiUnClick ()
	{
		if (tap_flg) {
			tap_flg = false;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("tuti").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("tuti").FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Cycles the party size (ninzu) through 1..5, wrapping 5 to 1, and then rebuilds the
	/// companions. delNakama runs first. Each of the 30 companion slots at level 1 or more then
	/// gets min(rank, size) - 1 addNakamaOne calls, followed by setNakamaDamage. For example, size
	/// 3 with rank 5 gives two calls, rank 2 gives one, and rank 1 gives none.
	/// </summary>
	public void ninzuTap ()
	{
		if (BattleManager.getInstance ().getTapFlg ()) {
			ninzuUnClick ();
			int ninzu_cnt = BattleManager.getInstance ().getNinzuCnt ();
			ninzu_cnt++;
			if (ninzu_cnt > 5) {
				ninzu_cnt = 1;
			}
			BattleManager.getInstance ().setNinzuCnt (ninzu_cnt);
			// The size is read back from BattleManager, so the loop uses the value exactly as
			// stored.
			int max_nakama_ninzu = BattleManager.getInstance ().getNinzuCnt ();
			BattleManager.getInstance ().delNakama ();
			for (int i = 0; i < 30; i++) {
				if (BattleManager.getInstance ().getNakamaLv (i) >= 1) {
					int lv_up_cnt = max_nakama_ninzu;
					if (BattleManager.getInstance ().getNakamaRank (i) < max_nakama_ninzu) {
						lv_up_cnt = BattleManager.getInstance ().getNakamaRank (i);
					}
					// The loop starts at 1, so it makes one fewer call than lv_up_cnt.
					for (int j = 1; j < lv_up_cnt; j++) {
						BattleManager.getInstance ().addNakamaOne (i);
					}
					BattleManager.getInstance ().setNakamaDamage (i);
				}
			}
			setNinzu ();
			BattleManager.getInstance ().playSe (0);
		}
	}

	/// <summary>
	/// A stored count below 1 is replaced by 5, not 1, before the label shows the count followed by
	/// the 人 suffix.
	/// </summary>
	public void setNinzu ()
	{
		if (BattleManager.getInstance ().getNinzuCnt () < 1) {
			BattleManager.getInstance ().setNinzuCnt (5);
		}
		this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("ninzu").FindChild ("Button").FindChild ("Text").GetComponent<Text> ().text = BattleManager.getInstance ().getNinzuCnt () + "人";
	}

	/// <summary>
	/// Press feedback for the party size button.
	/// </summary>
	public void ninzuOnClick ()
	{
		if (BattleManager.getInstance().getTapFlg() && tap_flg == false) {
			tap_flg = true;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("ninzu").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("ninzu").FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Release feedback for the party size button; ninzuTap calls it before changing the size.
	/// </summary>
	public void ninzuUnClick ()
	{
		if (tap_flg) {
			tap_flg = false;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("ninzu").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("ninzu").FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Stores 5 in hyouka_kbn before opening an external page with Application.OpenURL, so the save
	/// data changes whether or not the page opens.
	/// </summary>
	public void hyoukaTap ()
	{
		if (BattleManager.getInstance ().getTapFlg ()) {
			BattleManager.getInstance().getSaveData ().hyouka_kbn = 5;
			BattleManager.getInstance().playSe(0);
			hyoukaUnClick ();
			Application.OpenURL ("https://apps.example/url/sdprincess.html");
		}
	}

	/// <summary>
	/// Press feedback for the review button.
	/// </summary>
	public void hyoukaOnClick ()
	{
		if (BattleManager.getInstance().getTapFlg() && tap_flg == false) {
			tap_flg = true;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("hyouka").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("hyouka").FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Release feedback for the review button.
	/// </summary>
	public void hyoukaUnClick ()
	{
		if (tap_flg) {
			tap_flg = false;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("hyouka").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("hyouka").FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Plays the tap sound, releases the button and opens an external page through
	/// Application.OpenURL.
	/// </summary>
	public void otherAppTap ()
	{
		if (BattleManager.getInstance ().getTapFlg ()) {
			BattleManager.getInstance().playSe(0);
			otherAppUnClick();
			Application.OpenURL ("https://apps.example/app/");
		}
	}

	/// <summary>
	/// Press feedback for the other-apps button.
	/// </summary>
	public void otherAppOnClick ()
	{
		if (BattleManager.getInstance().getTapFlg() && tap_flg == false) {
			tap_flg = true;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("other").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("other").FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Release feedback for the other-apps button.
	/// </summary>
	public void otherAppUnClick ()
	{
		if (tap_flg) {
			tap_flg = false;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("other").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("other").FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Opens a store page chosen by platform: iPhone builds get one address and every other
	/// platform gets the other.
	/// </summary>
	public void yurudoraTap ()
	{
		if (BattleManager.getInstance ().getTapFlg ()) {
			BattleManager.getInstance ().playSe (0);
			yurudoraUnClick();
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				Application.OpenURL ("https://itunes.apple.com/jp/app/id794156760?mt=8");
			} else {
				Application.OpenURL ("https://play.google.com/store/apps/details?id=jp.brirenia.yurudora&hl=ja");
			}
		}
	}

	/// <summary>
	/// Press feedback for the yurudora button.
	/// </summary>
	public void yurudoraOnClick ()
	{
		if (BattleManager.getInstance().getTapFlg() && tap_flg == false) {
			tap_flg = true;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("yurudora").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("yurudora").FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Release feedback for the yurudora button.
	/// </summary>
	public void yurudoraUnClick ()
	{
		if (tap_flg) {
			tap_flg = false;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("yurudora").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("yurudora").FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Locks input, then scans the first 200 bonus_kbn entries for the first positive value. A
	/// positive entry packs two numbers: kbn / 10 is passed to Bonus as the user id and kbn % 10 as
	/// the flag, so 12345 gives user 1234 and flag 5. That slot is then set to -1 so later scans
	/// skip it. With no positive entry, a Bonus is still created with zeros and an empty string.
	/// This method does not unlock input again.
	/// </summary>
	public void bonusAppTap ()
	{
		if (BattleManager.getInstance ().getTapFlg ()) {
			BattleManager.getInstance().setTapFlg(false);
			bonusAppUnClick ();
			BattleManager.getInstance().playSe(0);
			int kbn = 0;
			int k = 0;
			// After the break, k keeps the index of the hit. If nothing is found, kbn is left
			// holding entry 199's value, which is not positive, so the else branch runs.
			for (k = 0; k < 200; k++) {
				kbn = BattleManager.getInstance ().getSaveData ().bonus_kbn [k];
				if (kbn > 0) {
					break;
				}
			}
			if (kbn > 0) {
				int user_id = kbn / 10;
				int ok_flg = kbn % 10;
				// The bonus text is taken from the same index k that the packed value came from.
				string bonus_str = BattleManager.getInstance ().getBonusStr (k);
				GameObject bonus_obj = Instantiate (bonus_def) as GameObject;
				bonus_obj.GetComponent<Bonus> ().setParam (ok_flg, user_id, bonus_str);
				BattleManager.getInstance ().getSaveData ().bonus_kbn [k] = -1;
			} else {
				GameObject bonus_obj = Instantiate (bonus_def) as GameObject;
				bonus_obj.GetComponent<Bonus> ().setParam (0, 0, "");
			}
		}
	}

	/// <summary>
	/// Press feedback for the bonus button.
	/// </summary>
	public void bonusAppOnClick ()
	{
		if (BattleManager.getInstance().getTapFlg() && tap_flg == false) {
			tap_flg = true;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("bonus").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("bonus").FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Release feedback for the bonus button; bonusAppTap calls it after locking input.
	/// </summary>
	public void bonusAppUnClick ()
	{
		if (tap_flg) {
			tap_flg = false;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("bonus").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("bonus").FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Toggles the digit display: 1 becomes 0 and any other value becomes 1. It then updates the
	/// button and calls showTapDamage, addCoin(0) and setNakamaMenuAll. These run after the new
	/// value is stored, so whatever they draw uses it. addCoin receives zero, so no coins are
	/// added.
	/// </summary>
	public void changeKeta ()
	{
		if (BattleManager.getInstance ().getTapFlg ()) {
			if (BattleManager.getInstance ().getKetaKbn () == 1) {
				BattleManager.getInstance ().setKetaKbn (0);
			} else {
				BattleManager.getInstance ().setKetaKbn (1);
			}
			BattleManager.getInstance ().playSe (0);
			ketaUnClick ();
			setKeta ();
			BattleManager.getInstance ().showTapDamage ();
			BattleManager.getInstance ().addCoin (0);
			BattleManager.getInstance().setNakamaMenuAll();
		}
	}

	/// <summary>
	/// Picks the keta sprite by the digit display value; that value must be a valid index into
	/// keta.
	/// </summary>
	public void setKeta ()
	{
		this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("damage").FindChild ("Button").GetComponent<Image> ().sprite = keta [BattleManager.getInstance ().getKetaKbn ()];
	}

	/// <summary>
	/// Press feedback for the digit display button, which lives under the damage child.
	/// </summary>
	public void ketaOnClick ()
	{
		if (BattleManager.getInstance().getTapFlg() && tap_flg == false) {
			tap_flg = true;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("damage").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("damage").FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Release feedback for the digit display button.
	/// </summary>
	public void ketaUnClick ()
	{
		if (tap_flg) {
			tap_flg = false;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("damage").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("damage").FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Same 1-to-0, anything-else-to-1 toggle, applied to the attack effect setting; only its own
	/// button is redrawn.
	/// </summary>
	public void changeEffect ()
	{
		if (BattleManager.getInstance ().getTapFlg ()) {
			if (BattleManager.getInstance ().getEffectKbn () == 1) {
				BattleManager.getInstance ().setEffectKbn (0);
			} else {
				BattleManager.getInstance ().setEffectKbn (1);
			}
			BattleManager.getInstance ().playSe (0);
			effectUnClick ();
			setEffect ();
		}
	}

	/// <summary>
	/// Attack effect on/off sprite from on_off, indexed by getEffectKbn.
	/// </summary>
	public void setEffect ()
	{
		this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("effect").FindChild ("Button").GetComponent<Image> ().sprite = on_off [BattleManager.getInstance ().getEffectKbn ()];
	}

	/// <summary>
	/// Press feedback for the attack effect button.
	/// </summary>
	public void effectOnClick ()
	{
		if (BattleManager.getInstance().getTapFlg() && tap_flg == false) {
			tap_flg = true;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("effect").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("effect").FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Release feedback for the attack effect button.
	/// </summary>
	public void effectUnClick ()
	{
		if (tap_flg) {
			tap_flg = false;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("effect").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("effect").FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Same toggle for the damage display setting, whose row is the damage2 child.
	/// </summary>
	public void changeDamage ()
	{
		if (BattleManager.getInstance ().getTapFlg ()) {
			if (BattleManager.getInstance ().getDamageKbn () == 1) {
				BattleManager.getInstance ().setDamageKbn (0);
			} else {
				BattleManager.getInstance ().setDamageKbn (1);
			}
			BattleManager.getInstance ().playSe (0);
			damageUnClick ();
			setDamage ();
		}
	}

	/// <summary>
	/// The damage display button is under damage2; the damage child holds the digit button.
	/// </summary>
	public void setDamage ()
	{
		this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("damage2").FindChild ("Button").GetComponent<Image> ().sprite = on_off [BattleManager.getInstance ().getDamageKbn ()];
	}

	/// <summary>
	/// Press feedback for the damage2 button.
	/// </summary>
	public void damageOnClick ()
	{
		if (BattleManager.getInstance().getTapFlg() && tap_flg == false) {
			tap_flg = true;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("damage2").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("damage2").FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Release feedback for the damage2 button.
	/// </summary>
	public void damageUnClick ()
	{
		if (tap_flg) {
			tap_flg = false;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("damage2").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("damage2").FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Same toggle for the coin effect setting.
	/// </summary>
	public void changeCoinEffect ()
	{
		if (BattleManager.getInstance ().getTapFlg ()) {
			if (BattleManager.getInstance ().getCoinEffectKbn () == 1) {
				BattleManager.getInstance ().setCoinEffectKbn (0);
			} else {
				BattleManager.getInstance ().setCoinEffectKbn (1);
			}
			BattleManager.getInstance ().playSe (0);
			coinEffectUnClick ();
			setCoinEffect ();
		}
	}

	/// <summary>
	/// Coin effect on/off sprite from on_off, indexed by getCoinEffectKbn.
	/// </summary>
	public void setCoinEffect ()
	{
		this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("coin_effect").FindChild ("Button").GetComponent<Image> ().sprite = on_off [BattleManager.getInstance ().getCoinEffectKbn ()];
	}

	/// <summary>
	/// Press feedback for the coin effect button.
	/// </summary>
	public void coinEffectOnClick ()
	{
		if (BattleManager.getInstance().getTapFlg() && tap_flg == false) {
			tap_flg = true;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("coin_effect").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("coin_effect").FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Release feedback for the coin effect button.
	/// </summary>
	public void coinEffectUnClick ()
	{
		if (tap_flg) {
			tap_flg = false;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("coin_effect").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("coin_effect").FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Same toggle for the coin text setting.
	/// </summary>
	public void changeCoin ()
	{
		if (BattleManager.getInstance ().getTapFlg ()) {
			if (BattleManager.getInstance().getCoinKbn() == 1) {
				BattleManager.getInstance ().setCoinKbn (0);
			} else {
				BattleManager.getInstance ().setCoinKbn (1);
			}
			BattleManager.getInstance ().playSe (0);
			coinUnClick ();
			setCoin ();
		}
	}

	/// <summary>
	/// Coin text on/off sprite from on_off, indexed by getCoinKbn.
	/// </summary>
	public void setCoin ()
	{
		this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("coin").FindChild ("Button").GetComponent<Image> ().sprite = on_off [BattleManager.getInstance ().getCoinKbn ()];
	}

	/// <summary>
	/// Press feedback for the coin text button.
	/// </summary>
	public void coinOnClick ()
	{
		if (BattleManager.getInstance().getTapFlg() && tap_flg == false) {
			tap_flg = true;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("coin").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("coin").FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Release feedback for the coin text button.
	/// </summary>
	public void coinUnClick ()
	{
		if (tap_flg) {
			tap_flg = false;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("coin").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("coin").FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Releases the data button, plays the tap sound and slides the data panel in.
	/// </summary>
	public void dataTap ()
	{
		if (BattleManager.getInstance ().getTapFlg ()) {
			dataUnClick();
			BattleManager.getInstance ().playSe (0);
			showData ();
		}
	}

	/// <summary>
	/// Press feedback for the data button.
	/// </summary>
	public void dataOnClick ()
	{
		if (BattleManager.getInstance().getTapFlg() && tap_flg == false) {
			tap_flg = true;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("data").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("data").FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Release feedback for the data button.
	/// </summary>
	public void dataUnClick ()
	{
		if (tap_flg) {
			tap_flg = false;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("data").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("data").FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Locks input, activates the data panel, fills it through setDataParam and aligns its y with
	/// info_bg. It then slides the panel to x 0 while info_bg slides to x -640, both over 0.5 s.
	/// showDataEnd, called by name when the data panel arrives, unlocks input and sets
	/// data_show_flg.
	/// </summary>
	public void showData ()
	{
		BattleManager.getInstance ().setTapFlg (false);
		this.gameObject.transform.FindChild ("data").gameObject.SetActive (true);
		BattleManager.getInstance ().setDataParam ();
		// Copying info_bg's y first makes the panel move only horizontally, whatever height
		// info_bg currently has.
		this.gameObject.transform.FindChild ("data").position = new Vector2 (this.gameObject.transform.FindChild ("data").position.x, this.gameObject.transform.FindChild ("info_bg").position.y);
		iTween.MoveTo (this.gameObject.transform.FindChild ("data").gameObject, iTween.Hash ("time", 0.5f, "x", 0,
			"easeType", iTween.EaseType.easeOutBack, "oncomplete", "showDataEnd", "oncompletetarget", this.gameObject));
		iTween.MoveTo (this.gameObject.transform.FindChild ("info_bg").gameObject, iTween.Hash ("time", 0.5f, "x", -640,
			"easeType", iTween.EaseType.easeOutBack));
	}

	/// <summary>
	/// Completion callback of the data slide-in; data_show_flg stays set until closeData clears it.
	/// </summary>
	public void showDataEnd ()
	{
		BattleManager.getInstance ().setTapFlg (true);
		BattleManager.getInstance ().data_show_flg = true;
	}

	/// <summary>
	/// Press feedback for the close button inside the data panel, found under data/bg.
	/// </summary>
	public void dataCloseOnClick ()
	{
		if (BattleManager.getInstance().getTapFlg() && tap_flg == false) {
			tap_flg = true;
			iTween.Stop (this.gameObject.transform.FindChild ("data").FindChild ("bg").FindChild ("close").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("data").FindChild ("bg").FindChild ("close").gameObject, iTween.Hash ("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Release feedback for the data panel's close button.
	/// </summary>
	public void dataCloseUnClick ()
	{
		if (tap_flg) {
			tap_flg = false;
			iTween.Stop (this.gameObject.transform.FindChild ("data").FindChild ("bg").FindChild ("close").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("data").FindChild ("bg").FindChild ("close").gameObject, iTween.Hash ("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Plays the tap sound, releases the close button and slides the data panel out.
	/// </summary>
	public void dataCloseTap ()
	{
		if (BattleManager.getInstance ().getTapFlg ()) {
			BattleManager.getInstance().playSe(0);
			dataCloseUnClick ();
			closeData ();
		}
	}

	/// <summary>
	/// Clears data_show_flg immediately, locks input and reverses showData: the data panel goes to
	/// x 640 and info_bg returns to x 0. closeDataEnd hides the panel and unlocks input when the
	/// data slide finishes.
	/// </summary>
	public void closeData ()
	{
		BattleManager.getInstance ().data_show_flg = false;
		BattleManager.getInstance ().setTapFlg (false);
		iTween.MoveTo (this.gameObject.transform.FindChild ("data").gameObject, iTween.Hash ("time", 0.5f, "x", 640,
			"easeType", iTween.EaseType.easeOutBack, "oncomplete", "closeDataEnd", "oncompletetarget", this.gameObject));
		iTween.MoveTo (this.gameObject.transform.FindChild ("info_bg").gameObject, iTween.Hash ("time", 0.5f, "x", 0,
			"easeType", iTween.EaseType.easeOutBack));
	}

	/// <summary>
	/// Hides the data panel only after it has moved off screen, then unlocks input.
	/// </summary>
	public void closeDataEnd ()
	{
		this.gameObject.transform.FindChild ("data").gameObject.SetActive (false);
		BattleManager.getInstance ().setTapFlg (true);
	}

	/// <summary>
	/// Plays the tap sound and instantiates voice_setting_def; the new object is not kept in a
	/// field.
	/// </summary>
	public void voiceSettingTap ()
	{
		if (BattleManager.getInstance ().getTapFlg ()) {
			BattleManager.getInstance().playSe(0);
			Instantiate (voice_setting_def);
		}
	}

	/// <summary>
	/// Press feedback for the voice setting row, which scales the voice1 object itself.
	/// </summary>
	public void voiceSettingOnClick ()
	{
		if (BattleManager.getInstance().getTapFlg() && tap_flg == false) {
			tap_flg = true;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("voice1").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("voice1").gameObject, iTween.Hash ("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Release feedback for the voice1 row.
	/// </summary>
	public void voiceSettingUnClick ()
	{
		if (tap_flg) {
			tap_flg = false;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("voice1").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("voice1").gameObject, iTween.Hash ("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Plays the tap sound and instantiates voice_def; the new object is not kept in a field.
	/// </summary>
	public void voiceListTap ()
	{
		if (BattleManager.getInstance ().getTapFlg ()) {
			BattleManager.getInstance().playSe(0);
			Instantiate (voice_def);
		}
	}

	/// <summary>
	/// Press feedback for the voice list row (voice2).
	/// </summary>
	public void voiceListOnClick ()
	{
		if (BattleManager.getInstance().getTapFlg() && tap_flg == false) {
			tap_flg = true;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("voice2").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("voice2").gameObject, iTween.Hash ("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Release feedback for the voice2 row.
	/// </summary>
	public void voiceListUnClick ()
	{
		if (tap_flg) {
			tap_flg = false;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("voice2").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("voice2").gameObject, iTween.Hash ("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Releases the button and opens the alarm panel. When os_kbn is 1, it then asks BattleManager
	/// to check iOS notifications, after the slide has started.
	/// </summary>
	public void alermTap ()
	{
		if (BattleManager.getInstance ().getTapFlg ()) {
			alermUnClick ();
			BattleManager.getInstance ().playSe (0);
			showAlerm ();
			if (BattleManager.getInstance ().getSaveData ().os_kbn == 1) {
				BattleManager.getInstance ().checkIosNotification ();
			}
		}
	}

	/// <summary>
	/// Press feedback for the alarm row.
	/// </summary>
	public void alermOnClick ()
	{
		if (BattleManager.getInstance().getTapFlg() && tap_flg == false) {
			tap_flg = true;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("alerm").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("alerm").gameObject, iTween.Hash ("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Release feedback for the alarm row.
	/// </summary>
	public void alermUnClick ()
	{
		if (tap_flg) {
			tap_flg = false;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("alerm").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("alerm").gameObject, iTween.Hash ("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Locks input and writes the title and notes in the chosen language (gengo_kbn 1 for Japanese,
	/// anything else for English). It then slides the alarm panel in the same way showData does and
	/// fills the four alarm rows. setAlermParam runs in the same frame the slide starts.
	/// </summary>
	public void showAlerm ()
	{
		BattleManager.getInstance ().setTapFlg (false);
		if (BattleManager.getInstance ().getSaveData ().gengo_kbn == 1) {
			this.gameObject.transform.FindChild ("alerm").FindChild ("bg").FindChild ("title").FindChild ("Text").GetComponent<Text> ().text = "ボイスアラーム設定";
			this.gameObject.transform.FindChild ("alerm").FindChild ("bg").FindChild ("Text").GetComponent<Text> ().text = "※この画面を閉じた時点で設定されます。\nボイスが設定されていない場合は\nデフォルトのアラーム音が再生されます。\nローカル通知を使用するので、本体設定の\n通知をONに設定してください。";
		} else {
			this.gameObject.transform.FindChild ("alerm").FindChild ("bg").FindChild ("title").FindChild ("Text").GetComponent<Text> ().text = "Voice alarm setting";
			this.gameObject.transform.FindChild ("alerm").FindChild ("bg").FindChild ("Text").GetComponent<Text> ().text = "※It is set when this screen is closed.\nIf the voice is not set\nThe default alarm tone is played.\nSince we use local notifications,\nPlease set the notification to ON.";
		}
		this.gameObject.transform.FindChild ("alerm").gameObject.SetActive (true);
		this.gameObject.transform.FindChild ("alerm").position = new Vector2 (this.gameObject.transform.FindChild ("alerm").position.x, this.gameObject.transform.FindChild ("info_bg").position.y);
		iTween.MoveTo (this.gameObject.transform.FindChild ("alerm").gameObject, iTween.Hash ("time", 0.5f, "x", 0,
			"easeType", iTween.EaseType.easeOutBack, "oncomplete", "showAlermEnd", "oncompletetarget", this.gameObject));
		iTween.MoveTo (this.gameObject.transform.FindChild ("info_bg").gameObject, iTween.Hash ("time", 0.5f, "x", -640,
			"easeType", iTween.EaseType.easeOutBack));
		setAlermParam ();
	}

	/// <summary>
	/// Children alerm1 to alerm4 correspond to slot indexes 0 to 3, and each row's Alerm component
	/// loads its own slot.
	/// </summary>
	public void setAlermParam ()
	{
		for (int i = 0; i < 4; i++) {
			this.gameObject.transform.FindChild ("alerm").FindChild ("bg").FindChild ("alerm" + (i + 1)).GetComponent<Alerm> ().setParam (i);
		}
	}

	/// <summary>
	/// Like showDataEnd: it unlocks input and sets data_show_flg while the alarm panel is up.
	/// </summary>
	public void showAlermEnd ()
	{
		BattleManager.getInstance ().setTapFlg (true);
		BattleManager.getInstance ().data_show_flg = true;
	}

	/// <summary>
	/// Unlike most press handlers, this one plays the tap sound on press; alermCloseTap plays none.
	/// </summary>
	public void alermCloseOnClick ()
	{
		if (BattleManager.getInstance().getTapFlg() && tap_flg == false) {
			tap_flg = true;
			iTween.Stop (this.gameObject.transform.FindChild ("alerm").FindChild ("bg").FindChild ("close").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("alerm").FindChild ("bg").FindChild ("close").gameObject, iTween.Hash ("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
			BattleManager.getInstance ().playSe (0);
		}
	}

	/// <summary>
	/// Release feedback for the alarm panel's close button.
	/// </summary>
	public void alermCloseUnClick ()
	{
		if (tap_flg) {
			tap_flg = false;
			iTween.Stop (this.gameObject.transform.FindChild ("alerm").FindChild ("bg").FindChild ("close").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("alerm").FindChild ("bg").FindChild ("close").gameObject, iTween.Hash ("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Releases the close button and then runs closeAlerm.
	/// </summary>
	public void alermCloseTap ()
	{
		if (BattleManager.getInstance ().getTapFlg ()) {
			alermCloseUnClick ();
			closeAlerm ();
		}
	}

	/// <summary>
	/// Slides the alarm panel out and copies the four rows back into the save data. Only slots
	/// whose alerm_kbn is 0 or more are copied: Dropdown3 becomes alerm_kbn, Dropdown1 and
	/// Dropdown2 become the two time parts, and Body/Text becomes the message. Local notifications
	/// are then rescheduled, through the iOS path when os_kbn is 1 and the Android path otherwise.
	/// </summary>
	public void closeAlerm ()
	{
		BattleManager.getInstance ().data_show_flg = false;
		BattleManager.getInstance ().setTapFlg (false);
		iTween.MoveTo (this.gameObject.transform.FindChild ("alerm").gameObject, iTween.Hash ("time", 0.5f, "x", 640,
			"easeType", iTween.EaseType.easeOutBack, "oncomplete", "closeAlermEnd", "oncompletetarget", this.gameObject));
		iTween.MoveTo (this.gameObject.transform.FindChild ("info_bg").gameObject, iTween.Hash ("time", 0.5f, "x", 0,
			"easeType", iTween.EaseType.easeOutBack));
		for (int i = 0; i < 4; i++) {
			// A slot whose alerm_kbn is negative is skipped entirely, so edits made in its row are
			// not saved.
			if (BattleManager.getInstance ().getSaveData ().alerm_kbn [i] >= 0) {
				BattleManager.getInstance ().getSaveData ().alerm_kbn [i] = this.transform.FindChild ("alerm").FindChild ("bg").FindChild ("alerm" + (i + 1)).FindChild ("Dropdown3").GetComponent<Dropdown> ().value;
				BattleManager.getInstance ().getSaveData ().alerm_time_1 [i] = this.transform.FindChild ("alerm").FindChild ("bg").FindChild ("alerm" + (i + 1)).FindChild ("Dropdown1").GetComponent<Dropdown> ().value;
				BattleManager.getInstance ().getSaveData ().alerm_time_2 [i] = this.transform.FindChild ("alerm").FindChild ("bg").FindChild ("alerm" + (i + 1)).FindChild ("Dropdown2").GetComponent<Dropdown> ().value;
				BattleManager.getInstance ().getSaveData ().alerm_str [i] = this.transform.FindChild ("alerm").FindChild ("bg").FindChild ("alerm" + (i + 1)).FindChild ("Body").FindChild ("Text").GetComponent<Text> ().text;
			}
		}

		// Scheduling comes after the copy loop so it works from the values just read from the
		// rows.
		if (BattleManager.getInstance ().getSaveData ().os_kbn == 1) {
			BattleManager.getInstance ().setLocalTutiIos ();
		} else {
			BattleManager.getInstance ().setLocalTutiAndroid ();
		}
	}

	/// <summary>
	/// Hides the alarm panel after it leaves the screen, then unlocks input.
	/// </summary>
	public void closeAlermEnd ()
	{
		this.gameObject.transform.FindChild ("alerm").gameObject.SetActive (false);
		BattleManager.getInstance ().setTapFlg (true);
	}

	/// <summary>
	/// Releases the button, plays the tap sound and instantiates howto_def.
	/// </summary>
	public void howToTap ()
	{
		if (BattleManager.getInstance ().getTapFlg ()) {
			howToUnClick ();
			BattleManager.getInstance ().playSe (0);
			Instantiate (howto_def);
		}
	}

	/// <summary>
	/// Press feedback for the how-to button.
	/// </summary>
	public void howToOnClick ()
	{
		if (BattleManager.getInstance().getTapFlg() && tap_flg == false) {
			tap_flg = true;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("howto").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("howto").FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Release feedback for the how-to button.
	/// </summary>
	public void howToUnClick ()
	{
		if (tap_flg) {
			tap_flg = false;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("howto").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("howto").FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Releases the save button and instantiates save_load_def; unlike the other tap handlers, it
	/// plays no sound here.
	/// </summary>
	public void saveTap ()
	{
		if (BattleManager.getInstance ().getTapFlg ()) {
			saveUnClick ();
			Instantiate (save_load_def);
		}
	}

	/// <summary>
	/// Polls getSaveWaitFlg once per second for up to 10 seconds while input is locked. A value of
	/// 1 shows the success dialog and stops; -1 stops early; any other value keeps waiting. If
	/// success was not seen, the failure dialog is shown instead.
	/// </summary>
	IEnumerator saveWait ()
	{
		BattleManager.getInstance ().setTapFlg (false);
		bool ok = false;
		for (int i = 0; i < 10; i++) {
			yield return new WaitForSeconds (1);
			if (BattleManager.getInstance ().getSaveWaitFlg () == 1) {
				ok = true;
				db_kekka = Instantiate (db_kekka_def) as GameObject;
				db_kekka.transform.FindChild ("Canvas").FindChild ("obj").FindChild ("info").GetComponent<Text> ().text = "セーブに成功しました。\n設定画面の\nロードボタンから\n読み込むことができます。";
				break;
			} else if (BattleManager.getInstance ().getSaveWaitFlg () == -1) {
				break;
			}
		}
		// ok stays false both when the flag is -1 and when all 10 polls pass, so both cases end
		// here.
		if (ok == false) {
			db_kekka = Instantiate (db_kekka_def) as GameObject;
			db_kekka.transform.FindChild ("Canvas").FindChild ("obj").FindChild ("info").GetComponent<Text> ().text = "セーブに失敗しました。\n通信環境の良い場所で\n再度試してください。";
		}
		yield return null;
	}

	/// <summary>
	/// Press feedback for the save button.
	/// </summary>
	public void saveOnClick ()
	{
		if (BattleManager.getInstance().getTapFlg() && tap_flg == false) {
			tap_flg = true;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("save").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("save").FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Release feedback for the save button; saveTap calls it before instantiating the prefab.
	/// </summary>
	public void saveUnClick ()
	{
		if (tap_flg) {
			tap_flg = false;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("save").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("save").FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Releases the load button and plays the tap sound; this handler does nothing else.
	/// </summary>
	public void loadTap ()
	{
		if (BattleManager.getInstance ().getTapFlg ()) {
			loadUnClick ();
			BattleManager.getInstance ().playSe (0);
		}
	}

	/// <summary>
	/// Press feedback for the load button.
	/// </summary>
	public void loadOnClick ()
	{
		if (BattleManager.getInstance().getTapFlg() && tap_flg == false) {
			tap_flg = true;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("load").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("load").FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Release feedback for the load button.
	/// </summary>
	public void loadUnClick ()
	{
		if (tap_flg) {
			tap_flg = false;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("load").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("load").FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Toggles the language between 1 and 9; any value other than 1 becomes 1. setGengoStr runs
	/// before setGengo, so the screen labels are rewritten first and the language button's own text
	/// last.
	/// </summary>
	public void changeGengo ()
	{
		if (BattleManager.getInstance ().getTapFlg ()) {
			if (BattleManager.getInstance ().getGengoKbn () == 1) {
				BattleManager.getInstance ().setGengoKbn (9);
			} else {
				BattleManager.getInstance ().setGengoKbn (1);
			}
			setGengoStr ();
			BattleManager.getInstance ().playSe (0);
			gengoUnClick ();
			setGengo ();
		}
	}

	/// <summary>
	/// Language 1 shows 日本語 on the button; every other value shows English.
	/// </summary>
	public void setGengo ()
	{
		if (BattleManager.getInstance ().getGengoKbn () == 1) {
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("gengo").FindChild ("Button").FindChild ("Text").GetComponent<Text> ().text = "日本語";
		} else {
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("gengo").FindChild ("Button").FindChild ("Text").GetComponent<Text> ().text = "English";
		}
	}

	/// <summary>
	/// Press feedback for the language button.
	/// </summary>
	public void gengoOnClick ()
	{
		if (BattleManager.getInstance().getTapFlg() && tap_flg == false) {
			tap_flg = true;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("gengo").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("gengo").FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Release feedback for the language button.
	/// </summary>
	public void gengoUnClick ()
	{
		if (tap_flg) {
			tap_flg = false;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("gengo").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("gengo").FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Releases the button, plays the tap sound and instantiates etc_setting_def.
	/// </summary>
	public void creditTap ()
	{
		if (BattleManager.getInstance ().getTapFlg ()) {
			creditUnClick();
			BattleManager.getInstance().playSe(0);
			Instantiate (etc_setting_def);
		}
	}

	/// <summary>
	/// Press feedback for the credit button.
	/// </summary>
	public void creditOnClick ()
	{
		if (BattleManager.getInstance().getTapFlg() && tap_flg == false) {
			tap_flg = true;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("credit").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("credit").FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Release feedback for the credit button.
	/// </summary>
	public void creditUnClick ()
	{
		if (tap_flg) {
			tap_flg = false;
			iTween.Stop (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("credit").FindChild ("Button").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("credit").FindChild ("Button").gameObject, iTween.Hash ("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Same slide-in as showData, applied to the credit panel and without a parameter fill.
	/// showCreditEnd unlocks input but does not touch data_show_flg.
	/// </summary>
	public void showCredit ()
	{
		BattleManager.getInstance ().setTapFlg (false);
		this.gameObject.transform.FindChild ("credit").gameObject.SetActive (true);
		this.gameObject.transform.FindChild ("credit").position = new Vector2 (this.gameObject.transform.FindChild ("credit").position.x, this.gameObject.transform.FindChild ("info_bg").position.y);
		iTween.MoveTo (this.gameObject.transform.FindChild ("credit").gameObject, iTween.Hash ("time", 0.5f, "x", 0,
			"easeType", iTween.EaseType.easeOutBack, "oncomplete", "showCreditEnd", "oncompletetarget", this.gameObject));
		iTween.MoveTo (this.gameObject.transform.FindChild ("info_bg").gameObject, iTween.Hash ("time", 0.5f, "x", -640,
			"easeType", iTween.EaseType.easeOutBack));
	}

	/// <summary>
	/// Completion callback of the credit slide-in; it only unlocks input.
	/// </summary>
	public void showCreditEnd ()
	{
		BattleManager.getInstance ().setTapFlg (true);
	}

	/// <summary>
	/// Plays the tap sound on press, as alermCloseOnClick does, while creditCloseTap plays none.
	/// </summary>
	public void creditCloseOnClick ()
	{
		if (BattleManager.getInstance().getTapFlg() && tap_flg == false) {
			tap_flg = true;
			iTween.Stop (this.gameObject.transform.FindChild ("credit").FindChild ("bg").FindChild ("close").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("credit").FindChild ("bg").FindChild ("close").gameObject, iTween.Hash ("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
			BattleManager.getInstance().playSe(0);
		}
	}

	/// <summary>
	/// Release feedback for the credit panel's close button.
	/// </summary>
	public void creditCloseUnClick ()
	{
		if (tap_flg) {
			tap_flg = false;
			iTween.Stop (this.gameObject.transform.FindChild ("credit").FindChild ("bg").FindChild ("close").gameObject);
			iTween.ScaleTo (this.gameObject.transform.FindChild ("credit").FindChild ("bg").FindChild ("close").gameObject, iTween.Hash ("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Releases the close button and then slides the credit panel out.
	/// </summary>
	public void creditCloseTap ()
	{
		if (BattleManager.getInstance ().getTapFlg ()) {
			creditCloseUnClick ();
			closeCredit ();
		}
	}

	/// <summary>
	/// Locks input, sends the credit panel to x 640 and returns info_bg to x 0. closeCreditEnd
	/// hides the panel and unlocks input.
	/// </summary>
	public void closeCredit ()
	{
		BattleManager.getInstance ().setTapFlg (false);
		iTween.MoveTo (this.gameObject.transform.FindChild ("credit").gameObject, iTween.Hash ("time", 0.5f, "x", 640,
			"easeType", iTween.EaseType.easeOutBack, "oncomplete", "closeCreditEnd", "oncompletetarget", this.gameObject));
		iTween.MoveTo (this.gameObject.transform.FindChild ("info_bg").gameObject, iTween.Hash ("time", 0.5f, "x", 0,
			"easeType", iTween.EaseType.easeOutBack));
	}

	/// <summary>
	/// Hides the credit panel after it leaves the screen, then unlocks input.
	/// </summary>
	public void closeCreditEnd ()
	{
		this.gameObject.transform.FindChild ("credit").gameObject.SetActive (false);
		BattleManager.getInstance ().setTapFlg (true);
	}

	/// <summary>
	/// Runs saveData2 as a coroutine on this component, so deactivating this object stops it.
	/// </summary>
	public void saveData ()
	{
		StartCoroutine (saveData2 ());
	}

	/// <summary>
	/// Flattens the save data into WWWForm fields. Scalars use ToString, and arrays become
	/// comma-joined strings in index order; for example, hime_lv values 3, 0, 5 give "3,0,5". After
	/// the fields are added, it creates the result dialog with the save message.
	/// </summary>
	IEnumerator saveData2 ()
	{
		WWWForm form = new WWWForm ();
		SaveData save_data = BattleManager.getInstance ().getSaveData ();
		form.AddField ("coin", save_data.coin.ToString());
		form.AddField ("daia", save_data.daia.ToString());
		form.AddField ("kakera", save_data.kakera.ToString());
		string hime_lv_str = string.Empty;
		// The loops read 8 hime_lv entries, 6 skill_param_cnt entries, 30 companion entries, 30
		// item_lv entries and 16 trophy_lv entries, so each of those arrays must be at least that
		// long.
		for (int j = 0; j < 8; j++) {
			if (j != 0) {
				hime_lv_str += ",";
			}
			hime_lv_str += save_data.hime_lv [j];
		}
		form.AddField ("hime_lv", hime_lv_str);
		string skill_param_cnt_str = string.Empty;
		for (int j = 0; j < 6; j++) {
			if (j != 0) {
				skill_param_cnt_str += ",";
			}
			skill_param_cnt_str += save_data.skill_param_cnt [j];
		}
		form.AddField ("skill_param_cnt", skill_param_cnt_str);
		string nakama_lv_str = string.Empty;
		string nakama_rank_str = string.Empty;
		string nakama_deadly_pt_str = string.Empty;
		string nakama_skill_str = string.Empty;
		// The four companion strings are built in one loop, so their entries stay aligned by
		// companion index.
		for (int j = 0; j < 30; j++) {
			if (j != 0) {
				nakama_lv_str += ",";
				nakama_rank_str += ",";
				nakama_deadly_pt_str += ",";
				nakama_skill_str += ",";
			}
			nakama_lv_str += save_data.nakama_lv [j];
			nakama_rank_str += save_data.nakama_rank [j];
			nakama_deadly_pt_str += save_data.nakama_deadly_pt [j];
			// A companion's 10 skill values are joined with no separator, and commas appear only
			// between companions. When every value is a single digit, each companion's group is 10
			// characters long.
			for (int k = 0; k < 10; k++) {
				nakama_skill_str += save_data.nakama_skill [j, k];
			}
		}
		form.AddField ("nakama_lv", nakama_lv_str);
		form.AddField ("nakama_rank", nakama_rank_str);
		form.AddField ("nakama_deadly_pt", nakama_deadly_pt_str);
		form.AddField ("nakama_skill", nakama_skill_str);
		string item_lv_str = string.Empty;
		for (int j = 0; j < 30; j++) {
			if (j != 0) {
				item_lv_str += ",";
			}
			item_lv_str += save_data.item_lv [j];
		}
		form.AddField ("item_lv", item_lv_str);
		string trophy_lv_str = string.Empty;
		for (int j = 0; j < 16; j++) {
			if (j != 0) {
				trophy_lv_str += ",";
			}
			trophy_lv_str += save_data.trophy_lv [j];
		}
		form.AddField ("trophy_lv", trophy_lv_str);
		form.AddField ("bgm_vol", save_data.bgm_vol.ToString());
		form.AddField ("se_vol", save_data.se_vol.ToString());
		form.AddField ("voice_vol", save_data.voice_vol.ToString());
		form.AddField ("bgm_kbn", save_data.bgm_kbn.ToString());
		form.AddField ("tuti_kbn", save_data.tuti_kbn.ToString());
		form.AddField ("hyouka_kbn", save_data.hyouka_kbn.ToString());
		form.AddField ("gengo_kbn", save_data.gengo_kbn.ToString());
		form.AddField ("keta_kbn", save_data.keta_kbn.ToString());
		form.AddField ("effect_kbn", save_data.effect_kbn.ToString());
		form.AddField ("damage_kbn", save_data.damage_kbn.ToString());
		form.AddField ("coin_kbn", save_data.coin_kbn.ToString());
		form.AddField ("ninzu_cnt", save_data.ninzu_cnt.ToString());
		form.AddField ("story_no", save_data.story_no.ToString());
		form.AddField ("stage_no", save_data.stage_no.ToString());
		form.AddField ("battle_no", save_data.battle_no.ToString());
		form.AddField ("boss_flg", save_data.boss_flg.ToString());
		form.AddField ("enemy_kbn", save_data.enemy_kbn.ToString());
		form.AddField ("hp", save_data.hp.ToString());
		form.AddField ("hp_max", save_data.hp_max.ToString());
		form.AddField ("end_time", save_data.end_time.ToString());
		form.AddField ("douga_time", save_data.douga_time.ToString());
		form.AddField ("douga_kbn", save_data.douga_kbn.ToString());
		form.AddField ("kakusei_time", save_data.kakusei_time.ToString());
		form.AddField ("auto_tap_time", save_data.auto_tap_time.ToString());
		form.AddField ("bai_coin_time", save_data.bai_coin_time.ToString());
		form.AddField ("syosinsya_kakin", save_data.syosinsya_kakin.ToString());
		form.AddField ("syosinsya_date", save_data.syosinsya_date.ToString());
		form.AddField ("banner_kbn", save_data.banner_kbn.ToString());
		form.AddField ("tap_cnt", save_data.tap_cnt.ToString());
		form.AddField ("coin_total", save_data.coin_total.ToString());
		form.AddField ("coin_max", save_data.coin_max.ToString());
		form.AddField ("del_enemy_cnt", save_data.del_enemy_cnt.ToString());
		form.AddField ("critical_cnt", save_data.critical_cnt.ToString());
		form.AddField ("takara_cnt", save_data.tap_cnt.ToString());
		form.AddField ("max_hime_lv", save_data.max_hime_lv.ToString());
		form.AddField ("max_nakama_lv", save_data.max_nakama_lv.ToString());
		form.AddField ("tensei_cnt", save_data.tensei_cnt.ToString());
		form.AddField ("item_get_cnt", save_data.item_get_cnt.ToString());
		form.AddField ("play_time", save_data.play_time.ToString());
		form.AddField ("total_daia_cnt", save_data.total_daia_cnt.ToString());
		form.AddField ("total_kakera_cnt", save_data.total_kakera_cnt.ToString());
		form.AddField ("total_damage", save_data.total_damage.ToString());
		form.AddField ("max_damage", save_data.max_damage.ToString());
		form.AddField ("max_dps", save_data.max_dps.ToString());
		form.AddField ("skill_cnt", save_data.skill_cnt.ToString());
		form.AddField ("deadly_cnt", save_data.deadly_cnt.ToString());
		form.AddField ("hime_lv_up_cnt", save_data.hime_lv_up_cnt.ToString());
		form.AddField ("nakama_lv_up_cnt", save_data.nakama_lv_up_cnt.ToString());
		form.AddField ("user_id", save_data.user_id.ToString());
		form.AddField ("keyword", "KEYWORD_PLACEHOLDER");
		form.AddField ("mode", "1");
		// The dialog replaces whatever db_kekka referenced before.
		db_kekka = Instantiate (db_kekka_def) as GameObject;
		db_kekka.transform.FindChild ("Canvas").FindChild ("obj").FindChild ("info").GetComponent<Text> ().text = "セーブに成功しました。\n設定画面の\nロードボタンから\n読み込むことができます。";
		yield return null;
	}

	/// <summary>
	/// Rewrites every label on the main panel for the saved language: gengo_kbn 1 gives Japanese
	/// and any other value gives English. It reads gengo_kbn from the save data directly, so it
	/// must run after the new value is stored, as changeGengo arranges. Both branches also refresh
	/// the user id label. Afterwards, setUpStatusGengo lets BattleManager update its own texts for
	/// the same language.
	/// </summary>
	public void setGengoStr ()
	{
		if (BattleManager.getInstance ().getSaveData ().gengo_kbn == 1) {
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("bgm").FindChild ("text").GetComponent<Text> ().text = "BGM";
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("se").FindChild ("text").GetComponent<Text> ().text = "効果音";
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("voice").FindChild ("text").GetComponent<Text> ().text = "ボイス";
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("voice1").FindChild ("Text").GetComponent<Text> ().text = "ボイス設定";
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("voice2").FindChild ("Text").GetComponent<Text> ().text = "ボイス一覧";
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("alerm").FindChild ("Text").GetComponent<Text> ().text = "ボイスアラーム";
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("damage").FindChild ("text").GetComponent<Text> ().text = "桁表示";
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("effect").FindChild ("text").GetComponent<Text> ().text = "攻撃エフェクト";
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("damage2").FindChild ("text").GetComponent<Text> ().text = "ダメージ";
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("coin_effect").FindChild ("text").GetComponent<Text> ().text = "コインエフェクト";
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("coin").FindChild ("text").GetComponent<Text> ().text = "コイン文字";
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("hyouka").FindChild ("Button").FindChild ("Text").GetComponent<Text> ().text = "評価";
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("data").FindChild ("Button").FindChild ("Text").GetComponent<Text> ().text = "データ";
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("howto").FindChild ("Button").FindChild ("Text").GetComponent<Text> ().text = "遊び方";
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("other").FindChild ("Button").FindChild ("Text").GetComponent<Text> ().text = "作者の他のアプリ";
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("bonus").FindChild ("Button").FindChild ("Text").GetComponent<Text> ().text = "プレゼント";
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("credit").FindChild ("Button").FindChild ("Text").GetComponent<Text> ().text = "その他";
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("user_id").GetComponent<Text> ().text = BattleManager.getInstance ().getUserId ();
		} else {
			// English labels; the BGM label is identical in both branches.
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("bgm").FindChild ("text").GetComponent<Text> ().text = "BGM";
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("se").FindChild ("text").GetComponent<Text> ().text = "SE";
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("voice").FindChild ("text").GetComponent<Text> ().text = "VOICE";
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("voice1").FindChild ("Text").GetComponent<Text> ().text = "VoiceSetting";
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("voice2").FindChild ("Text").GetComponent<Text> ().text = "VoiceList";
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("alerm").FindChild ("Text").GetComponent<Text> ().text = "VoiceAlerm";
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("damage").FindChild ("text").GetComponent<Text> ().text = "DigitDisplay";
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("effect").FindChild ("text").GetComponent<Text> ().text = "AttackEffect";
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("damage2").FindChild ("text").GetComponent<Text> ().text = "Damage";
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("coin_effect").FindChild ("text").GetComponent<Text> ().text = "CoinEffect";
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("coin").FindChild ("text").GetComponent<Text> ().text = "CoinText";
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("hyouka").FindChild ("Button").FindChild ("Text").GetComponent<Text> ().text = "Review";
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("data").FindChild ("Button").FindChild ("Text").GetComponent<Text> ().text = "Data";
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("howto").FindChild ("Button").FindChild ("Text").GetComponent<Text> ().text = "HowTo";
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("other").FindChild ("Button").FindChild ("Text").GetComponent<Text> ().text = "Other App";
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("bonus").FindChild ("Button").FindChild ("Text").GetComponent<Text> ().text = "Present";
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("credit").FindChild ("Button").FindChild ("Text").GetComponent<Text> ().text = "Other";
			this.gameObject.transform.FindChild ("info_bg").FindChild ("obj").FindChild ("user_id").GetComponent<Text> ().text = BattleManager.getInstance ().getUserId ();
		}

		// Runs for either language, after all labels on this screen are set.
		BattleManager.getInstance().setUpStatusGengo();
	}
}
