/*
 * Runs a timed, tap-driven door sequence on top of the BattleManager singleton, then a results
 * screen, and finally destroys its own GameObject. Start snaps the door halves in and launches
 * startChance, whose intro ends in startTaiki0, which arms a round. Each tap goes to tobiraOpen,
 * which jitters the doors until the tap count reaches tap_cnt2 and then either opens them to show
 * getPrincessChanceList(no) as digits or calls princessEnd; an opening loops back to startTaiki0
 * through tobiraClose0, tobiraClose1 and tobiraClose. After princessEnd the next tap reaches
 * checkGoKekka, which either shows the totals (Ok and Tweet, then okTap, endChance1, endChance2)
 * or plays a cut-in and reopens the doors. The tap_ok_flg fields gate which taps count at each
 * stage, and most steps are chained through iTween oncomplete callbacks and coroutine waits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Every method finds child objects by name through FindChild each time it needs them, so renaming
/// a child such as tobira, Canvas, Canvas2, bg or Kekka in the prefab breaks every lookup of it.
/// </summary>
public class GatyaTobira : MonoBehaviour {

	public GameObject[]	title;
	/// <summary>
	/// Press state shared by the Skip, Ok and Tweet buttons: a press on any one sets it, which
	/// blocks the others' press-scale until a release handler clears it; checkGoKekka also clears
	/// it.
	/// </summary>
	private bool	tap_flg;
	/// <summary>
	/// Prefab instantiated when the doors open and again when the results appear; the live instance
	/// is kept in kirakira.
	/// </summary>
	public GameObject kirakira_def;
	/// <summary>
	/// Current instance of kirakira_def; tobiraClose1 and endChance1 destroy it and set this back
	/// to null.
	/// </summary>
	private GameObject	kirakira;
	/// <summary>
	/// True while a round accepts door taps; set last in startTaiki and cleared when the threshold
	/// tap is reached, and in checkGoKekka.
	/// </summary>
	private bool tap_ok_flg;
	/// <summary>
	/// Set by goKekkaFadeEnd once the prompt shown after princessEnd has faded in; while set, the
	/// next tobiraOpen call goes to checkGoKekka(0) instead of counting a tap.
	/// </summary>
	private bool tap_ok_flg2;
	/// <summary>
	/// Enables okTap and the Ok press-scale; set by okFadeEnd, cleared by okTap and checkGoKekka.
	/// </summary>
	private bool tap_ok_flg3;
	/// <summary>
	/// Enables tweetTap and the Tweet press-scale; set by okFadeEnd and cleared once tweetTap's
	/// dougaCheck passes.
	/// </summary>
	private bool tap_ok_flg4;
	/// <summary>
	/// Index into BattleManager's princess chance list for the current round; incremented after
	/// each opening, and cutInFukki shifts later entries down onto it.
	/// </summary>
	private int no;
	/// <summary>
	/// Rounds started, incremented in startTaiki and shown in game_cnt; it is 0 at Start, so the
	/// first round shows 1.
	/// </summary>
	private int game_cnt;
	/// <summary>
	/// Running sum of the values revealed by each opening, shown in total_cnt.
	/// </summary>
	private int add_cnt;
	/// <summary>
	/// Taps counted in the current round; startTaiki resets it to 0.
	/// </summary>
	private int tap_cnt;
	/// <summary>
	/// Tap number on which the doors open this round; after startTaiki's clamp it lies between 5
	/// and 13.
	/// </summary>
	private int tap_cnt2;
	/// <summary>
	/// Lets endBgFade play its sound only on the fade's first update; princessEnd resets it before
	/// each fade.
	/// </summary>
	private bool fade_start_flg;

	/// <summary>
	/// The four digits rollNumber currently shows in Kekka slots 1 to 4; 100 marks a slot that
	/// stopRoll has fixed, and rollNumber then leaves that slot alone.
	/// </summary>
	private int[] number_zenkai = new int[4];
	/// <summary>
	/// Digit count of the last opening (1 to 3); tobiraClose reads it to choose which digit objects
	/// to shrink back.
	/// </summary>
	private int keta = 1;

	// Use this for initialization
	void Start () {
		// Seeds each rolling slot with 0 to 9 so getNextNumber has a previous digit to differ from
		// on the first roll.
		for (int i = 0; i < 4; i++) {
			number_zenkai [i] = UnityEngine.Random.Range (0, 10);
		}
		// Hides Skip and the counters; startTaiki shows them once the intro has finished.
		transform.FindChild ("Canvas2").FindChild ("Skip").gameObject.SetActive (false);
		transform.FindChild ("Canvas2").FindChild ("game_cnt").gameObject.SetActive (false);
		transform.FindChild ("Canvas2").FindChild ("game").gameObject.SetActive (false);
		transform.FindChild ("Canvas2").FindChild ("total_cnt").gameObject.SetActive (false);
		transform.FindChild ("Canvas2").FindChild ("total").gameObject.SetActive (false);
		// The door group starts enlarged at 1.5 with the halves at ±510, then tweens down to 0.92
		// and the halves in to ±189 over about 0.2 seconds; ±189 is the closed position later
		// tweens return to.
		transform.FindChild ("tobira").localScale = new Vector2 (1.5f, 1.5f);
		transform.FindChild ("tobira").FindChild ("left").transform.localPosition = new Vector2 (-510, 0);
		transform.FindChild ("tobira").FindChild ("right").transform.localPosition = new Vector2 (510, 0);

		iTween.ScaleTo (
			transform.FindChild ("tobira").gameObject,
			iTween.Hash (
				"time", 0.2f,
				"x", 0.92f,
				"y", 0.92f,
				"easeType", iTween.EaseType.linear
			)
		);
		iTween.MoveTo (			
			transform.FindChild ("tobira").FindChild ("left").gameObject,
			iTween.Hash (
				"time", 0.22f,
				"x", -189,
				"islocal", true,
				"easeType", iTween.EaseType.linear
			)
		);

		iTween.MoveTo (			
			transform.FindChild ("tobira").FindChild ("right").gameObject,
			iTween.Hash (
				"time", 0.22f,
				"x", 189,
				"islocal", true,
				"easeType", iTween.EaseType.linear
			)
		);

		// Both counters are still 0 here.
		transform.FindChild ("Canvas2").FindChild ("game_cnt").gameObject.GetComponent<Text> ().text = game_cnt.ToString ();
		transform.FindChild ("Canvas2").FindChild ("total_cnt").gameObject.GetComponent<Text> ().text = add_cnt.ToString ();
		// kirakiraBgAnm runs for the object's whole lifetime, while startChance plays the intro
		// and hands over to the first round.
		StartCoroutine (startChance ());
		StartCoroutine (kirakiraBgAnm ());

	}

	/// <summary>
	/// Intro: after the first sounds and a 1-second wait, moji1 and then moji2 shrink from scale 4
	/// to 1, 0.2 seconds apart, mojiFlash runs when moji2 lands, and after another second both fade
	/// out through mojiFlash3 before playBgm(14) and startTaiki0.
	/// </summary>
	IEnumerator startChance(){
		BattleManager.getInstance ().stopBgm ();
		BattleManager.getInstance ().playSe (52,3);
		yield return new WaitForSeconds (1.0f);
		BattleManager.getInstance ().playVoice (4,0,43,3);
		// Sets entry 43 of the save data's voice_kbn to 1 right after that voice call; every
		// playVoice in this class is followed by the same kind of write for its own index.
		BattleManager.getInstance ().getSaveData ().voice_kbn [43] = 1;
		yield return new WaitForSeconds (0.1f);
		// The scale is set to 4 before activation, so each word first appears enlarged and then
		// shrinks to 1.
		this.gameObject.transform.FindChild ("moji1").localScale = new Vector2 (4, 4);
		this.gameObject.transform.FindChild ("moji2").localScale = new Vector2 (4, 4);
		this.gameObject.transform.FindChild ("moji1").gameObject.SetActive (true);
		tyakuti ();
		iTween.ScaleTo ( 
			this.gameObject.transform.FindChild ("moji1").gameObject,
			iTween.Hash(
				"time", 0.2f,
				"x", 1.0f,
				"y", 1.0f
			)
		);

		// Spaces the second word's landing 0.2 seconds after the first, matching the first scale
		// tween's length.
		yield return new WaitForSeconds (0.2f);
		tyakuti ();
		this.gameObject.transform.FindChild ("moji2").gameObject.SetActive (true);
		// Only moji2's tween carries an oncomplete, so mojiFlash runs once, after both words have
		// landed.
		iTween.ScaleTo ( 
			this.gameObject.transform.FindChild ("moji2").gameObject,
			iTween.Hash(
				"time", 0.2f,
				"x", 1.0f,
				"y", 1.0f,
				"oncomplete", "mojiFlash",
				"oncompletetarget", this.gameObject
		    )
		);
		yield return new WaitForSeconds (1.0f);

		BattleManager.getInstance ().playSe (5,3);
		// mojiFlash3 receives alpha from 1 to 0; the words stay active but fully transparent
		// afterwards.
		iTween.ValueTo(
			this.gameObject,
			iTween.Hash(
				"from", 1.0f,
				"to", 0.0f,
				"time", 0.2f,
				"onupdate", "mojiFlash3"
			)
		);
		BattleManager.getInstance ().playBgm(14);
		startTaiki0 ();
	}

	/// <summary>
	/// Called at each word landing in startChance; it makes a single playSe call.
	/// </summary>
	public void tyakuti(){
		BattleManager.getInstance ().playSe (15,3);
	}

	/// <summary>
	/// Shows the copies moji1_2 and moji2_2 and runs two 0.2-second tweens on them together:
	/// mojiFlash1 grows them from 1 to 4 while mojiFlash2 takes their alpha from 1 to 0.
	/// </summary>
	public void mojiFlash(){
		this.gameObject.transform.FindChild ("moji1_2").gameObject.SetActive (true);
		this.gameObject.transform.FindChild ("moji2_2").gameObject.SetActive (true);
		iTween.ValueTo(
			this.gameObject, 
			iTween.Hash (
				"from", 1.0f,
				"to", 4.0f,
				"time", 0.2f,
				"onupdate", "mojiFlash1"
		    )
		);
		iTween.ValueTo(
			this.gameObject,
			iTween.Hash(
				"from", 1.0f,
				"to", 0.0f,
				"time", 0.2f,
				"onupdate", "mojiFlash2"
			)
		);
	}

	/// <summary>
	/// onupdate target of the growth tween; f is the uniform scale.
	/// </summary>
	public void mojiFlash1(float f){
		this.gameObject.transform.FindChild ("moji1_2").transform.localScale = new Vector2 (f, f);
		this.gameObject.transform.FindChild ("moji2_2").transform.localScale = new Vector2 (f, f);
	}
	/// <summary>
	/// onupdate target of the fade tween; f is the alpha of a white tint.
	/// </summary>
	public void mojiFlash2(float f){
		this.gameObject.transform.FindChild ("moji1_2").GetComponent<SpriteRenderer> ().color = new Color (1.0f, 1.0f, 1.0f, f);
		this.gameObject.transform.FindChild ("moji2_2").GetComponent<SpriteRenderer> ().color = new Color (1.0f, 1.0f, 1.0f, f);
	}
	/// <summary>
	/// Same alpha fade as mojiFlash2, applied to moji1 and moji2 themselves.
	/// </summary>
	public void mojiFlash3(float f){
		this.gameObject.transform.FindChild ("moji1").GetComponent<SpriteRenderer> ().color = new Color (1.0f, 1.0f, 1.0f, f);
		this.gameObject.transform.FindChild ("moji2").GetComponent<SpriteRenderer> ().color = new Color (1.0f, 1.0f, 1.0f, f);
	}

	/// <summary>
	/// Entry point of a round, reached from the end of startChance and as the oncomplete of
	/// tobiraClose; startTaiki1 waits 0.3 seconds before calling startTaiki.
	/// </summary>
	public void startTaiki0(){
		StartCoroutine (startTaiki1 ());
	}

	IEnumerator startTaiki1(){
		yield return new WaitForSeconds (0.3f);
		startTaiki ();
	}

	/// <summary>
	/// Arms a new round: resets the tap count, shows the counters, picks the opening threshold,
	/// resets the door decorations and the localized labels, and sets tap_ok_flg last so taps are
	/// honoured only once everything is in place.
	/// </summary>
	public void startTaiki(){
		tap_cnt = 0;
		transform.FindChild ("Canvas2").FindChild ("game_cnt").gameObject.SetActive (true);
		transform.FindChild ("Canvas2").FindChild ("game").gameObject.SetActive (true);
		transform.FindChild ("Canvas2").FindChild ("total_cnt").gameObject.SetActive (true);
		transform.FindChild ("Canvas2").FindChild ("total").gameObject.SetActive (true);
		// Threshold example: with a positive entry at no, Random.Range(5, 17) yields 5 to 16 and
		// the clamp below turns 14 to 16 into 13, so 13 is four times as likely as any other
		// value; with a zero or negative entry the round always takes 13 taps.
		if(BattleManager.getInstance ().getPrincessChanceList (no) > 0){
			tap_cnt2 = UnityEngine.Random.Range (5, 17);
		}else{
			tap_cnt2 = 13;
		}

		if(tap_cnt2 > 13){
			tap_cnt2 = 13;
		}

		transform.FindChild ("Canvas2").FindChild ("Skip").gameObject.SetActive (true);
		// Stops any tween still running on the door halves before the round starts.
		iTween.Stop (transform.FindChild ("tobira").FindChild ("left").gameObject);
		iTween.Stop (transform.FindChild ("tobira").FindChild ("right").gameObject);
		for(var i=1;i<=4;i++){
			transform.FindChild ("tobira").FindChild ("flash_b_"+i).gameObject.SetActive (true);
		}
		// Hides the three digit objects from the previous opening; tobiraOpen reactivates only the
		// ones it needs, and mojiShake's activeSelf checks depend on that.
		for (var i = 1; i <= 3; i++) {
			transform.FindChild ("Canvas").FindChild (i.ToString()).gameObject.SetActive (false);
		}
		// Resets the flash to hidden, low and narrow; each jitter tap shows and rescales it.
		transform.FindChild ("tobira").FindChild ("flash").gameObject.SetActive (false);
		transform.FindChild ("tobira").FindChild ("flash").transform.localPosition = new Vector2 (0.0f, -100.0f);
		transform.FindChild ("tobira").FindChild ("flash").transform.localScale = new Vector2 (1.4f, 5.5f);
		game_cnt++;
		transform.FindChild ("Canvas2").FindChild ("game_cnt").gameObject.GetComponent<Text> ().text = game_cnt.ToString ();
		// gengo_kbn 1 selects the Japanese strings and any other value the English ones;
		// princessEnd, endBgFadeEnd2 and checkGoKekka repeat the same switch.
		if(BattleManager.getInstance ().getSaveData ().gengo_kbn == 1){
			transform.FindChild ("Canvas2").FindChild ("GoKekka").GetComponent<Text> ().text = "画面タップで扉を開け！！\n扉が開けば転生リングゲット！！";
			transform.FindChild ("Canvas2").FindChild ("Skip").FindChild("Text").GetComponent<Text> ().text = "スキップ";
			transform.FindChild ("Canvas2").FindChild ("game").GetComponent<Text> ().text = "ゲーム数:";
			transform.FindChild ("Canvas2").FindChild ("total").GetComponent<Text> ().text = "トータル:";
		}else{
			transform.FindChild ("Canvas2").FindChild ("GoKekka").GetComponent<Text> ().text = "Open doors with screen hits!\nIf the door opens\nit will ring get!";
			transform.FindChild ("Canvas2").FindChild ("Skip").FindChild("Text").GetComponent<Text> ().text = "Skip";
			transform.FindChild ("Canvas2").FindChild ("game").GetComponent<Text> ().text = "Game:";
			transform.FindChild ("Canvas2").FindChild ("total").GetComponent<Text> ().text = "Total:";
		}
		transform.FindChild ("Canvas2").FindChild ("GoKekka").gameObject.SetActive (true);
		tap_ok_flg = true;
	}

	/// <summary>
	/// Tap handler for the door area. It first handles the prompt shown after princessEnd, then
	/// ignores taps outside a round, and otherwise counts the tap: below tap_cnt2 the doors jitter,
	/// and on reaching it they either open to show getPrincessChanceList(no) or, when that is zero
	/// or less, princessEnd runs.
	/// </summary>
	public void tobiraOpen(){
		// Checked before tap_ok_flg because tap_ok_flg is already false while the prompt is up;
		// clearing both flags first makes a second tap do nothing.
		if (tap_ok_flg2) {
			tap_ok_flg2 = false;
			tap_ok_flg = false;
			checkGoKekka (0);
			return;
		}
		if (!tap_ok_flg) {
			return;
		}
		// Example with tap_cnt2 = 5: taps 1 to 4 take the jitter branch and the fifth tap reaches
		// the opening branch.
		tap_cnt++;
		if(tap_cnt < tap_cnt2){
			BattleManager.getInstance ().playSe (13,3);
			// Earlier tweens on the halves and the flash are stopped so each tap starts a fresh
			// 0.05-second tween.
			iTween.Stop (transform.FindChild ("tobira").FindChild ("left").gameObject);
			iTween.Stop (transform.FindChild ("tobira").FindChild ("right").gameObject);
			iTween.Stop (transform.FindChild ("tobira").FindChild ("flash").gameObject);
			transform.FindChild ("tobira").FindChild ("flash").gameObject.SetActive (true);
			// r from 0 to 10 sets the jitter strength: the flash widens from 0.1 to 1.8*(10+r)/20,
			// that is 0.9 at r = 0 and 1.8 at r = 10, and the halves move out to ±(199+r), 10 to
			// 20 units past the closed ±189.
			int r = UnityEngine.Random.Range (0, 11);
			transform.FindChild ("tobira").FindChild ("flash").transform.localScale = new Vector2 (0.1f, 5.5f);
			iTween.ScaleTo (
				transform.FindChild ("tobira").FindChild ("flash").gameObject,
				iTween.Hash (
					"time", 0.05f, "x",  1.8f*((10.0f+r)/20.0f), 	"easeType", iTween.EaseType.linear
				)
			);

			// Only the left half's tween calls back; tobiraOpenEnd then pulls both halves and the
			// flash back.
			iTween.MoveTo (
				transform.FindChild ("tobira").FindChild ("left").gameObject,
				iTween.Hash (
					"time", 0.05f, "x",  - 199 - r, 	"islocal", true, "easeType", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "tobiraOpenEnd"
				)
			);
			iTween.MoveTo (
				transform.FindChild ("tobira").FindChild ("right").gameObject,
				iTween.Hash (
					"time", 0.05f, "x", 199 + r, 	"islocal", true, "easeType", iTween.EaseType.linear
				)
			);
			return;
		}else{
			// Threshold reached: the round ends here whether or not the doors open, so tap_ok_flg,
			// the prompt and Skip are turned off first.
			iTween.Stop (transform.FindChild ("tobira").FindChild ("left").gameObject);
			iTween.Stop (transform.FindChild ("tobira").FindChild ("right").gameObject);
			tap_ok_flg = false; 
			transform.FindChild ("Canvas2").FindChild ("GoKekka").gameObject.SetActive (false);
			transform.FindChild ("Canvas2").FindChild ("Skip").gameObject.SetActive (false);
			// Zero or negative means no further opening; princessEnd closes the doors and starts
			// the end fade.
			if (BattleManager.getInstance ().getPrincessChanceList (no) <= 0) {
				princessEnd ();
				return;
			}
			StartCoroutine (mojiSe ());
			// The value is added to add_cnt unclamped, while the digits below show at most 999.
			add_cnt += BattleManager.getInstance ().getPrincessChanceList (no);
			transform.FindChild ("Canvas2").FindChild ("total_cnt").gameObject.GetComponent<Text> ().text = add_cnt.ToString ();
			transform.FindChild ("tobira").FindChild ("kirakira_bg").gameObject.SetActive (true);

			iTween.Stop (transform.FindChild ("tobira").FindChild ("flash").gameObject);
			for(var i=1;i<=4;i++){
				transform.FindChild ("tobira").FindChild ("flash_b_"+i).gameObject.SetActive (false);
			}
			iTween.Stop (transform.FindChild ("tobira").FindChild ("flash").gameObject);
			// The flash widens to 5.5 over 0.1 seconds and openFlashEnd hides it when done.
			iTween.ScaleTo (
				transform.FindChild ("tobira").FindChild ("flash").gameObject,
				iTween.Hash (
					"time", 0.1f, "x", 5.5f, 	"easeType", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "openFlashEnd"
				)
			);
			// The halves slide out to ±510 over 0.1 seconds; the left half's completion calls
			// tobiraClose0, which holds the open doors for 2 seconds before closing.
			iTween.MoveTo (
				transform.FindChild ("tobira").FindChild ("left").gameObject,
				iTween.Hash (
					"time", 0.1f, "x", - 510, 	"islocal", true, "easeType", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "tobiraClose0"
				)
			);
			iTween.MoveTo (
				transform.FindChild ("tobira").FindChild ("right").gameObject,
				iTween.Hash (
					"time", 0.1f, "x", 510, 	"islocal", true, "easeType", iTween.EaseType.linear
				)
			);

			// One instance per opening, destroyed in tobiraClose1.
			kirakira = Instantiate (kirakira_def);

			transform.FindChild ("Canvas").FindChild ("1").gameObject.SetActive (true);
			transform.FindChild ("Canvas").FindChild ("1").transform.localPosition = new Vector2 (0.0f, 60.0f);
			transform.FindChild ("Canvas").FindChild ("1").localScale = new Vector2 (1.0f, 1.0f);
			// Splits the value into up to three digits, most significant first, and records the
			// count in keta. Examples: 5 gives [5] with keta 1, 42 gives [4, 2] with keta 2, 347
			// gives [3, 4, 7] with keta 3, and 1000 or more is clamped to 999. d is positive here
			// because the zero-or-negative case returned above.
			int[] r = new int[3];
			keta = 1;
			int d = BattleManager.getInstance ().getPrincessChanceList (no);
			if (d >= 1000) {
				d = 999;
				r [0] = 9;
				r [1] = 9;
				r [2] = 9;
				keta = 3;
			} else if (d >= 100) {
				r [0] = d / 100;
				r [1] = (d % 100) / 10;
				r [2] = (d % 10);
				keta = 3;
			} else if(d >= 10){
				r [0] = (d / 10);
				r [1] = (d % 10);
				keta = 2;
			}else{
				r [0] = d;
				keta = 1;
			}
			// All three digit objects start at 0.2 and grow to 1; only those activated in the
			// chosen branch are seen.
			transform.FindChild ("Canvas").FindChild ("1").transform.localScale = new Vector2 (0.2f, 0.2f);
			transform.FindChild ("Canvas").FindChild ("2").transform.localScale = new Vector2 (0.2f, 0.2f);
			transform.FindChild ("Canvas").FindChild ("3").transform.localScale = new Vector2 (0.2f, 0.2f);
			// One digit stays centred; two digits spread from ±40 to ±170; three spread from -80,
			// 0, 80 at height 60 to -340, 0, 340 at height 0. Each branch also tweens this object
			// to (0, 0) over 0.18 seconds and uses that tween's oncomplete to call mojiShake.
			if (keta == 1) {
				transform.FindChild ("Canvas").FindChild ("1").GetComponent<TextMeshProUGUI> ().text = r [0].ToString ();
				transform.FindChild ("Canvas").FindChild ("1").transform.localPosition = new Vector2 (0.0f, 0.0f);
				iTween.ScaleTo ( 
					transform.FindChild ("Canvas").FindChild ("1").gameObject,
					iTween.Hash(
						"time", 0.2f,
						"x", 1.0f,
						"y", 1.0f,
						"easeType", iTween.EaseType.linear
					)
				);
				// This tween moves the component's own object in world space, as islocal is not
				// set; its completion is what starts mojiShake.
				iTween.MoveTo (
					this.gameObject,
					iTween.Hash (
						"time", 0.18f,
						"x", 0.0f,
						"y", 0.0f,
						"easeType", iTween.EaseType.linear,
						"oncompletetarget", this.gameObject,
						"oncomplete", "mojiShake"
					)
				);
			} else if (keta == 2) {
				// Both digits start close together at ±40, the same spots tobiraClose later
				// shrinks them back to.
				transform.FindChild ("Canvas").FindChild ("1").transform.localPosition = new Vector2 (-40.0f, 0.0f);
				transform.FindChild ("Canvas").FindChild ("2").transform.localPosition = new Vector2 (40.0f, 0.0f);
				transform.FindChild ("Canvas").FindChild ("2").gameObject.SetActive (true);
				transform.FindChild ("Canvas").FindChild ("1").GetComponent<TextMeshProUGUI> ().text = r [0].ToString ();
				transform.FindChild ("Canvas").FindChild ("2").GetComponent<TextMeshProUGUI> ().text = r [1].ToString ();
				iTween.MoveTo ( 
					transform.FindChild ("Canvas").FindChild ("1").gameObject,
					iTween.Hash(
						"time", 0.2f,
						"x", -170, "y", 0, "islocal", true,
						"easeType", iTween.EaseType.linear
					)
				);
				iTween.ScaleTo ( 
					transform.FindChild ("Canvas").FindChild ("1").gameObject,
					iTween.Hash(
						"time", 0.2f,
						"x", 1.0f,
						"y", 1.0f,
						"easeType", iTween.EaseType.linear
					)
				);

				iTween.MoveTo ( 
					transform.FindChild ("Canvas").FindChild ("2").gameObject,
					iTween.Hash(
						"time", 0.2f,
						"x", 170, "y", 0, "islocal", true,
						"easeType", iTween.EaseType.linear
					)
				);
				iTween.ScaleTo ( 
					transform.FindChild ("Canvas").FindChild ("2").gameObject,
					iTween.Hash(
						"time", 0.2f,
						"x", 1.0f,
						"y", 1.0f,
						"easeType", iTween.EaseType.linear
					)
				);
				iTween.MoveTo (
					this.gameObject,
					iTween.Hash (
						"time", 0.18f,
						"x", 0.0f,
						"y", 0.0f,
						"easeType", iTween.EaseType.linear,
						"oncompletetarget", this.gameObject,
						"oncomplete", "mojiShake"
					)
				);
			}else{
				// Three digits start at -80, 0, 80; tobiraClose returns them to those x positions
				// at height 0.
				transform.FindChild ("Canvas").FindChild ("1").transform.localPosition = new Vector2 (-80.0f, 60.0f);
				transform.FindChild ("Canvas").FindChild ("2").transform.localPosition = new Vector2 (0.0f, 60.0f);
				transform.FindChild ("Canvas").FindChild ("3").transform.localPosition = new Vector2 (80.0f, 60.0f);
				transform.FindChild ("Canvas").FindChild ("2").gameObject.SetActive (true);
				transform.FindChild ("Canvas").FindChild ("3").gameObject.SetActive (true);
				transform.FindChild ("Canvas").FindChild ("1").GetComponent<TextMeshProUGUI> ().text = r [0].ToString ();
				transform.FindChild ("Canvas").FindChild ("2").GetComponent<TextMeshProUGUI> ().text = r [1].ToString ();
				transform.FindChild ("Canvas").FindChild ("3").GetComponent<TextMeshProUGUI> ().text = r [2].ToString ();
				iTween.MoveTo ( 
					transform.FindChild ("Canvas").FindChild ("1").gameObject,
					iTween.Hash(
						"time", 0.2f,
						"x", -340, "y", 0, "islocal", true,
						"easeType", iTween.EaseType.linear
					)
				);
				iTween.ScaleTo ( 
					transform.FindChild ("Canvas").FindChild ("1").gameObject,
					iTween.Hash(
						"time", 0.2f,
						"x", 1.0f,
						"y", 1.0f,
						"easeType", iTween.EaseType.linear
					)
				);

				iTween.MoveTo ( 
					transform.FindChild ("Canvas").FindChild ("2").gameObject,
					iTween.Hash(
						"time", 0.2f,
						"x", 0, "y", 0, "islocal", true,
						"easeType", iTween.EaseType.linear
					)
				);
				iTween.ScaleTo ( 
					transform.FindChild ("Canvas").FindChild ("2").gameObject,
					iTween.Hash(
						"time", 0.2f,
						"x", 1.0f,
						"y", 1.0f,
						"easeType", iTween.EaseType.linear
					)
				);

				iTween.MoveTo ( 
					transform.FindChild ("Canvas").FindChild ("3").gameObject,
					iTween.Hash(
						"time", 0.2f,
						"x", 340, "y", 0, "islocal", true,
						"easeType", iTween.EaseType.linear
					)
				);
				iTween.ScaleTo ( 
					transform.FindChild ("Canvas").FindChild ("3").gameObject,
					iTween.Hash(
						"time", 0.2f,
						"x", 1.0f,
						"y", 1.0f,
						"easeType", iTween.EaseType.linear
					)
				);
				iTween.MoveTo (
					this.gameObject,
					iTween.Hash (
						"time", 0.18f,
						"x", 0.0f,
						"y", 0.0f,
						"easeType", iTween.EaseType.linear,
						"oncompletetarget", this.gameObject,
						"oncomplete", "mojiShake"
					)
				);
			}
			// Advanced after the value has been read, so the next startTaiki and the next opening
			// use the following entry.
			no++;
			// Raises the digit canvas while the numbers are shown; tobiraClose sets it back to
			// 2006.
			transform.FindChild ("Canvas").GetComponent<Canvas> ().sortingOrder = 2013;
		}
	}

	/// <summary>
	/// Repeats a pair of playSe calls four times at 0.1-second spacing, about 0.4 seconds in all.
	/// </summary>
	IEnumerator mojiSe(){
		for (int i = 0; i < 4; i++) {
			BattleManager.getInstance ().playSe (12, 3);
			BattleManager.getInstance ().playSe (5, 3);
			yield return new WaitForSeconds (0.1f);
		}
	}

	/// <summary>
	/// oncomplete of a jitter tap: returns the halves to the closed ±189 and narrows the flash back
	/// to 0.1 over 0.05 seconds.
	/// </summary>
	public void tobiraOpenEnd(){
		iTween.Stop (transform.FindChild ("tobira").FindChild ("left").gameObject);
		iTween.Stop (transform.FindChild ("tobira").FindChild ("right").gameObject);
		iTween.MoveTo (
			transform.FindChild ("tobira").FindChild ("left").gameObject,
			iTween.Hash (
				"time", 0.05f,
				"x",  - 189,
				"islocal", true,
				"easeType", iTween.EaseType.linear
			)
		);
		iTween.MoveTo (
			transform.FindChild ("tobira").FindChild ("right").gameObject,
			iTween.Hash (
				"time", 0.05f,
				"x", 189,
				"islocal", true,
				"easeType", iTween.EaseType.linear
			)
		);
		iTween.Stop (transform.FindChild ("tobira").FindChild ("flash").gameObject);
		iTween.ScaleTo (
			transform.FindChild ("tobira").FindChild ("flash").gameObject,
			iTween.Hash (
				"time", 0.05f,
				"x", 0.1f, 	"easeType", iTween.EaseType.linear
			)
		);
	}

	/// <summary>
	/// Shakes each visible digit for 1 second with an amplitude of 60 on both axes; digits 2 and 3
	/// shake only if this opening activated them.
	/// </summary>
	public void mojiShake(){
		iTween.ShakePosition (
			transform.FindChild ("Canvas").FindChild ("1").gameObject,
			iTween.Hash (
				"time", 1.0f,
				"x", 60.0f,
				"y", 60.0f,
				"islocal", true
			)
		);
		if(transform.FindChild ("Canvas").FindChild ("2").gameObject.activeSelf){
			iTween.ShakePosition (
				transform.FindChild ("Canvas").FindChild ("2").gameObject,
				iTween.Hash (
					"time", 1.0f,
					"x", 60.0f,
					"y", 60.0f,
					"islocal", true
				)
			);
		}
		if(transform.FindChild ("Canvas").FindChild ("3").gameObject.activeSelf){
			iTween.ShakePosition (
				transform.FindChild ("Canvas").FindChild ("3").gameObject,
				iTween.Hash (
					"time", 1.0f,
					"x", 60.0f,
					"y", 60.0f,
					"islocal", true
				)
			);
		}
	}

	/// <summary>
	/// oncomplete of the opening flash.
	/// </summary>
	public void openFlashEnd(){
		transform.FindChild ("tobira").FindChild ("flash").gameObject.SetActive (false);
	}
	/// <summary>
	/// oncomplete of the opening slide; starts the 2-second hold in tobiraClose1.
	/// </summary>
	public void tobiraClose0(){
		StartCoroutine (tobiraClose1 ());
	}
	/// <summary>
	/// After the hold, removes the current kirakira instance and begins closing.
	/// </summary>
	IEnumerator tobiraClose1(){
		yield return new WaitForSeconds (2.0f);
		Destroy (kirakira);
		kirakira = null;
		tobiraClose ();
	}

	/// <summary>
	/// Closes the halves to ±189 over 0.2 seconds; the left half's completion calls startTaiki0 and
	/// so starts the next round. Meanwhile the digits shrink back to 0.2 at x positions chosen by
	/// keta, and the canvas drops back to 2006.
	/// </summary>
	public void tobiraClose(){
		iTween.MoveTo (
			transform.FindChild ("tobira").FindChild ("left").gameObject,
			iTween.Hash (
				"time", 0.2f,
				"x", - 189,
				"islocal", true,
				"easeType", iTween.EaseType.linear,
				"oncompletetarget", this.gameObject,
				"oncomplete", "startTaiki0"
			)
		);
		iTween.MoveTo (
			transform.FindChild ("tobira").FindChild ("right").gameObject,
			iTween.Hash (
				"time", 0.2f,
				"x", 189,
				"islocal", true, "easeType", iTween.EaseType.linear
			)
		);
		BattleManager.getInstance ().playSe (52,3);
		transform.FindChild ("Canvas").GetComponent<Canvas> ().sortingOrder = 2006;
		if (keta == 1) {
			iTween.MoveTo (
				transform.FindChild ("Canvas").FindChild ("1").gameObject,
				iTween.Hash (
					"time", 0.5f,
					"x", 0.0f,
					"y", 0.0f,
					"islocal", true
				)
			);
			iTween.ScaleTo (
				transform.FindChild ("Canvas").FindChild ("1").gameObject,
				iTween.Hash (
					"time", 0.5f,
					"x", 0.2f,
					"y", 0.2f
				)
			);
		} else if (keta == 2) {
			iTween.MoveTo (
				transform.FindChild ("Canvas").FindChild ("1").gameObject,
				iTween.Hash (
					"time", 0.5f,
					"x", - 40.0f,
					"y", 0.0f,
					"islocal", true
				)
			);
			iTween.ScaleTo (
				transform.FindChild ("Canvas").FindChild ("1").gameObject,
				iTween.Hash (
					"time", 0.5f,
					"x", 0.2f,
					"y", 0.2f
				)
			);
			iTween.MoveTo (
				transform.FindChild ("Canvas").FindChild ("2").gameObject,
				iTween.Hash (
					"time", 0.5f,
					"x", 40.0f,
					"y", 0.0f,
					"islocal", true
			     )
			);
			iTween.ScaleTo (
				transform.FindChild ("Canvas").FindChild ("2").gameObject,
				iTween.Hash (
					"time", 0.5f,
					"x", 0.2f,
					"y", 0.2f
				)
			);
		}else{
			iTween.MoveTo (
				transform.FindChild ("Canvas").FindChild ("1").gameObject,
				iTween.Hash (
					"time", 0.5f,
					"x", - 80.0f,
					"y", 0.0f,
					"islocal", true
				)
			);
			iTween.ScaleTo (
				transform.FindChild ("Canvas").FindChild ("1").gameObject,
				iTween.Hash (
					"time", 0.5f,
					"x", 0.2f,
					"y", 0.2f
				)
			);
			iTween.MoveTo (
				transform.FindChild ("Canvas").FindChild ("2").gameObject,
				iTween.Hash (
					"time", 0.5f,
					"x", 0.0f,
					"y", 0.0f,
					"islocal", true
				)
			);
			iTween.ScaleTo (
				transform.FindChild ("Canvas").FindChild ("2").gameObject,
				iTween.Hash (
					"time", 0.5f,
					"x", 0.2f,
					"y", 0.2f
				)
			);
			iTween.MoveTo (
				transform.FindChild ("Canvas").FindChild ("3").gameObject,
				iTween.Hash (
					"time", 0.5f,
					"x", 80.0f,
					"y", 0.0f,
					"islocal", true
				)
			);
			iTween.ScaleTo (
				transform.FindChild ("Canvas").FindChild ("3").gameObject,
				iTween.Hash (
					"time", 0.5f,
					"x", 0.2f,
					"y", 0.2f
				)
			);
		}
	}
	/// <summary>
	/// Endless loop cycling kirakira_bg through four flip states, one every 0.05 seconds, a full
	/// cycle every 0.2 seconds; it ends only when the object is destroyed, as Unity stops a
	/// MonoBehaviour's coroutines then.
	/// </summary>
	IEnumerator kirakiraBgAnm(){
		while (true) {
			transform.FindChild ("tobira").FindChild ("kirakira_bg").GetComponent<SpriteRenderer> ().flipX = false;
			transform.FindChild ("tobira").FindChild ("kirakira_bg").GetComponent<SpriteRenderer> ().flipY = false;
			yield return new WaitForSeconds (0.05f);
			transform.FindChild ("tobira").FindChild ("kirakira_bg").GetComponent<SpriteRenderer> ().flipX = true;
			transform.FindChild ("tobira").FindChild ("kirakira_bg").GetComponent<SpriteRenderer> ().flipY = false;
			yield return new WaitForSeconds (0.05f);
			transform.FindChild ("tobira").FindChild ("kirakira_bg").GetComponent<SpriteRenderer> ().flipX = false;
			transform.FindChild ("tobira").FindChild ("kirakira_bg").GetComponent<SpriteRenderer> ().flipY = true;
			yield return new WaitForSeconds (0.05f);
			transform.FindChild ("tobira").FindChild ("kirakira_bg").GetComponent<SpriteRenderer> ().flipX = true;
			transform.FindChild ("tobira").FindChild ("kirakira_bg").GetComponent<SpriteRenderer> ().flipY = true;
			yield return new WaitForSeconds (0.05f);
		}
	}
	/// <summary>
	/// Reached when the threshold tap finds an entry of zero or less: closes the halves over 0.1
	/// seconds, hides digit 1 and the flash, stops the music and starts two timed fades. bg goes
	/// from transparent black to half-black after a 0.5-second delay and leads on to the results
	/// prompt, while end_text fades in after 0.8 seconds.
	/// </summary>
	public void princessEnd(){
		iTween.Stop (transform.FindChild ("tobira").FindChild ("flash").gameObject);
		BattleManager.getInstance ().playSe (52,3);
		transform.FindChild ("Canvas").FindChild ("1").gameObject.SetActive (false);
		transform.FindChild ("tobira").FindChild ("flash").gameObject.SetActive (false);
		iTween.MoveTo (transform.FindChild ("tobira").FindChild ("left").gameObject, iTween.Hash ("time", 0.1f, "x", - 189, "islocal", true, "easeType", iTween.EaseType.linear));
		iTween.MoveTo (transform.FindChild ("tobira").FindChild ("right").gameObject,iTween.Hash ("time", 0.1f, "x", 189,"islocal", true, "easeType", iTween.EaseType.linear));
		BattleManager.getInstance ().stopBgm ();
		if(BattleManager.getInstance().getSaveData().gengo_kbn == 1){
			transform.FindChild ("Canvas2").FindChild ("end_text").GetComponent<Text> ().text = "終 了";
		}else{
			transform.FindChild ("Canvas2").FindChild ("end_text").GetComponent<Text> ().text = "END";
		}
		// Reset before the fade so endBgFade plays its sound once, on the first update.
		fade_start_flg = false;
		transform.FindChild ("bg").GetComponent<SpriteRenderer> ().color = new Color (0.0f, 0.0f, 0.0f, 0.0f);
		transform.FindChild ("bg").gameObject.SetActive (true);
		iTween.ValueTo (
			this.gameObject,
			iTween.Hash (
				"delay", 0.5f,
				"time", 0.5f,
				"from", 0.0f,
				"to", 0.5f,
				"onupdate", "endBgFade",
				"oncompletetarget", this.gameObject,
				"oncomplete", "endBgFadeEnd"
			)
		);
		transform.FindChild ("Canvas2").FindChild ("end_text").gameObject.SetActive (true);
		transform.FindChild ("Canvas2").FindChild ("end_text").GetComponent<Text> ().color = new Color (1.0f, 1.0f, 1.0f, 0f);
		transform.FindChild ("Canvas2").FindChild ("end_text").GetComponent<Text> ().transform.localPosition = new Vector2 (0.0f, 180.0f);
		// endTextFade slides the label down 40 units as it appears.
		iTween.ValueTo (
			this.gameObject,
			iTween.Hash (
				"delay", 0.8f,
				"time", 0.3f,
				"from", 0.0f,
				"to", 1.0f,
				"onupdate", "endTextFade"
			)
		);
	}
	/// <summary>
	/// onupdate of the bg fade; f runs from 0 to 0.5, so the backdrop ends half-opaque.
	/// </summary>
	public void endBgFade(float f){
		if (!fade_start_flg) {
			fade_start_flg = true;
			BattleManager.getInstance ().playSe (14,3);
		}
		transform.FindChild ("bg").GetComponent<SpriteRenderer> ().color = new Color (0.0f, 0.0f, 0.0f, f);
	}
	/// <summary>
	/// Waits 0.5 seconds through endBgFadeEnd2, then fades in the GoKekka prompt with new text;
	/// goKekkaFadeEnd runs once it is fully visible.
	/// </summary>
	public void endBgFadeEnd(){
		StartCoroutine (endBgFadeEnd2 ());

	}
	IEnumerator endBgFadeEnd2(){
		yield return new WaitForSeconds (0.5f);
		if(BattleManager.getInstance().getSaveData().gengo_kbn == 1){
			transform.FindChild ("Canvas2").FindChild ("GoKekka").GetComponent<Text> ().text = "画面タップで結果画面へ";
		}else{
			transform.FindChild ("Canvas2").FindChild ("GoKekka").GetComponent<Text> ().text = "Tap to result";
		}
		transform.FindChild ("Canvas2").FindChild ("GoKekka").gameObject.SetActive (true);
		transform.FindChild ("Canvas2").FindChild ("GoKekka").GetComponent<Text> ().color = new Color (1.0f, 1.0f, 1.0f, 0f);
		iTween.ValueTo (
			this.gameObject,
			iTween.Hash (
				"time", 0.5f,
				"from", 0.0f,
				"to", 1.0f,
				"onupdate", "goKekkaFade",
				"oncompletetarget", this.gameObject,
				"oncomplete", "goKekkaFadeEnd"
			)
		);
	}
	/// <summary>
	/// As f goes from 0 to 1, alpha rises to 1 and y moves from 180 to 140.
	/// </summary>
	public void endTextFade(float f){
		transform.FindChild ("Canvas2").FindChild ("end_text").GetComponent<Text> ().color = new Color (1.0f, 1.0f, 1.0f, f);
		transform.FindChild ("Canvas2").FindChild ("end_text").GetComponent<Text> ().transform.localPosition = new Vector2 (0.0f, 180.0f - 40.0f*f);
	}
	public void goKekkaFade(float f){
		transform.FindChild ("Canvas2").FindChild ("GoKekka").GetComponent<Text> ().color = new Color (1.0f, 1.0f, 1.0f, f);
	}
	/// <summary>
	/// Only from here on does a tap go through tobiraOpen to checkGoKekka, so taps during the end
	/// fade are ignored.
	/// </summary>
	public void goKekkaFadeEnd(){
		tap_ok_flg2 = true;
	}
	/// <summary>
	/// Called with kbn 0 from the tap on the end prompt and with kbn 9 from skipTap. It either
	/// builds the results screen or starts a cut-in whose coroutine reopens the doors.
	/// </summary>
	public void checkGoKekka(int kbn){
		// Only an entry of exactly 0 at no, or kbn 9, takes the results branch; any other value
		// goes to the cut-in branch.
		if (BattleManager.getInstance ().getPrincessChanceList (no) == 0 || kbn == 9) {
			// All input flags are cleared, so no door, Ok, Tweet or press tap is honoured until
			// the results have faded in.
			BattleManager.getInstance ().stopBgm ();
			tap_ok_flg = false;
			tap_ok_flg2 = false;
			tap_ok_flg3 = false;
			tap_ok_flg4 = false;
			tap_flg = false;
			transform.FindChild ("Canvas2").FindChild ("end_text").gameObject.SetActive (false);
			transform.FindChild ("Canvas2").FindChild ("Skip").gameObject.SetActive (false);
			startFlash ();
			transform.FindChild ("Canvas2").FindChild ("GoKekka").gameObject.SetActive (false);
			transform.FindChild ("bg").gameObject.SetActive (false);
			transform.FindChild ("tobira").FindChild ("kirakira_bg").gameObject.SetActive (true);
			// kirakira_bg is reused as the backdrop behind the results, enlarged to 1.8 and
			// centred.
			transform.FindChild ("tobira").FindChild ("kirakira_bg").GetComponent<SpriteRenderer> ().sortingOrder = 2011;
			transform.FindChild ("tobira").FindChild ("kirakira_bg").transform.localScale = new Vector2 (1.8f, 1.8f);
			transform.FindChild ("tobira").FindChild ("kirakira_bg").transform.localPosition = new Vector2 (0.0f, 0.0f);
			transform.FindChild ("Canvas2").FindChild ("game").gameObject.SetActive (false);
			transform.FindChild ("Canvas2").FindChild ("game_cnt").gameObject.SetActive (false);
			transform.FindChild ("Canvas2").FindChild ("total").gameObject.SetActive (false);
			transform.FindChild ("Canvas2").FindChild ("total_cnt").gameObject.SetActive (false);
			transform.FindChild ("Canvas2").FindChild ("KekkaGame").gameObject.SetActive (true);

			// Every results element starts fully transparent; kekkaFade1 and kekkaFade3 bring them
			// in.
			transform.FindChild ("Canvas2").FindChild ("KekkaGame").FindChild("Text").GetComponent<Text> ().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
			transform.FindChild ("Canvas2").FindChild ("KekkaGame").FindChild("Text2").GetComponent<Text> ().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);

			// The game figure comes from getPrincessChanceAddCnt, not from this class's game_cnt.
			transform.FindChild ("Canvas2").FindChild ("KekkaGame").FindChild ("Text2").GetComponent<Text> ().text = BattleManager.getInstance ().getPrincessChanceAddCnt ().ToString ();
			transform.FindChild ("Canvas2").FindChild ("KekkaGame").FindChild ("Text").gameObject.SetActive (true);
			if(BattleManager.getInstance().getSaveData().gengo_kbn == 1){
				transform.FindChild ("Canvas2").FindChild ("KekkaGame").FindChild ("Text").GetComponent<Text> ().text = "ゲーム";
				transform.FindChild ("Canvas2").FindChild ("Kekka").FindChild ("Text").GetComponent<Text> ().text = "累計獲得";
				transform.FindChild ("Canvas2").FindChild ("Kekka").FindChild ("Text2").GetComponent<Text> ().text = "個";
			}else{
				transform.FindChild ("Canvas2").FindChild ("KekkaGame").FindChild ("Text").GetComponent<Text> ().text = "Game";
				transform.FindChild ("Canvas2").FindChild ("Kekka").FindChild ("Text").GetComponent<Text> ().text = "Total";
				transform.FindChild ("Canvas2").FindChild ("Kekka").FindChild ("Text2").GetComponent<Text> ().text = string.Empty;
			}
			transform.FindChild ("Canvas2").FindChild ("Kekka").gameObject.SetActive (true);

			transform.FindChild ("Canvas2").FindChild ("Kekka").FindChild ("Text").GetComponent<Text> ().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
			transform.FindChild ("Canvas2").FindChild ("Kekka").FindChild ("Text2").GetComponent<Text> ().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
			transform.FindChild ("Canvas2").FindChild ("Kekka").FindChild ("Image").GetComponent<Image> ().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
			transform.FindChild ("Canvas2").FindChild ("Kekka").FindChild ("1").GetComponent<TextMeshProUGUI> ().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
			transform.FindChild ("Canvas2").FindChild ("Kekka").FindChild ("2").GetComponent<TextMeshProUGUI> ().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
			transform.FindChild ("Canvas2").FindChild ("Kekka").FindChild ("3").GetComponent<TextMeshProUGUI> ().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
			transform.FindChild ("Canvas2").FindChild ("Kekka").FindChild ("4").GetComponent<TextMeshProUGUI> ().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
			transform.FindChild ("Canvas2").FindChild ("Kekka").FindChild ("Text").gameObject.SetActive (true);
			transform.FindChild ("Canvas2").FindChild ("Kekka").FindChild ("Text2").gameObject.SetActive (true);
			transform.FindChild ("Canvas2").FindChild ("Kekka").FindChild ("Image").gameObject.SetActive (true);
			// Labels and image fade in over 0.5 seconds, then kekkaFade2 starts the digit roll.
			StartCoroutine (kekkaSe ());
			iTween.ValueTo (
				this.gameObject,
				iTween.Hash (
					"time", 0.5f,
					"from", 0.0f,
					"to", 1.0f,
					"onupdate", "kekkaFade1",
					"oncompletetartget", this.gameObject,
					"oncomplete", "kekkaFade2"
			     )
			);
			// A fresh instance for the results screen; endChance1 destroys it.
			kirakira = Instantiate (kirakira_def);
		} else {
			// Cut-in branch: hides the end overlay, makes several BattleManager calls, and after
			// 2.5 seconds cutInFukki shifts the list and forces the doors open.
			tap_ok_flg = false;
			transform.FindChild ("bg").gameObject.SetActive (false);
			transform.FindChild ("Canvas2").FindChild ("GoKekka").gameObject.SetActive (false);
			transform.FindChild ("Canvas2").FindChild ("end_text").gameObject.SetActive (false);
			BattleManager.getInstance ().setDeadlyKbn (0, -1);
			BattleManager.getInstance ().startCutIn (UnityEngine.Random.Range (0, 4),0,0);
			StartCoroutine (cutInFukki ());
			BattleManager.getInstance ().setGamenMode (3);
			// Random.Range(0, 100) < 50 picks voice 29 or voice 30 with equal chance, each
			// followed by its own voice_kbn write.
			if (UnityEngine.Random.Range (0, 100) < 50) {
				BattleManager.getInstance ().playVoice (4, 0, 29, 3);
				BattleManager.getInstance ().getSaveData ().voice_kbn[29] = 1;
			} else {
				BattleManager.getInstance ().playVoice (4, 0, 30, 3);
				BattleManager.getInstance ().getSaveData ().voice_kbn[30] = 1;
			}
		}
	}


	/// <summary>
	/// After the cut-in, copies each later list entry one place down starting at no, stopping once
	/// a 0 has been copied. Example: entries [-1, 7, 0] from no become [7, 0, 0]. With tap_cnt set
	/// to tap_cnt2 and tap_ok_flg true, the tobiraOpen call counts one more tap, which is no longer
	/// below the threshold, so the doors open at once on the new entry.
	/// </summary>
	IEnumerator cutInFukki(){
		yield return new WaitForSeconds (2.5f);

		// The bound of 99 keeps i+1 at most 99, so indices up to 99 are touched.
		for (int i = no; i < 99; i++) {
			BattleManager.getInstance ().setPrincessChanceList (i, BattleManager.getInstance ().getPrincessChanceList (i+1));
			if (BattleManager.getInstance ().getPrincessChanceList (i+1) == 0) {
				break;
			}
		}
			
		tap_ok_flg = true;
		tap_ok_flg2 = false;
		tap_cnt = tap_cnt2;
		tobiraOpen ();
		BattleManager.getInstance ().playBgm (14);
	}
	/// <summary>
	/// onupdate of the first results fade; the digits and the game value stay hidden.
	/// </summary>
	public void kekkaFade1(float f){
		transform.FindChild ("Canvas2").FindChild ("KekkaGame").FindChild ("Text").GetComponent<Text> ().color = new Color (1.0f, 1.0f, 1.0f, f);
		transform.FindChild ("Canvas2").FindChild ("Kekka").FindChild ("Text2").GetComponent<Text> ().color = new Color (1.0f, 1.0f, 1.0f, f);
		transform.FindChild ("Canvas2").FindChild ("Kekka").FindChild ("Text").GetComponent<Text> ().color = new Color (1.0f, 1.0f, 1.0f, f);
		transform.FindChild ("Canvas2").FindChild ("Kekka").FindChild ("Image").GetComponent<Image> ().color = new Color (1.0f, 1.0f, 1.0f, f);
	}
	/// <summary>
	/// One playSe call, then four more at 0.1-second spacing.
	/// </summary>
	IEnumerator kekkaSe(){
		BattleManager.getInstance ().playSe (54,3);
		for (int i = 0; i < 4; i++) {
			BattleManager.getInstance ().playSe (12,3);
			yield return new WaitForSeconds (0.1f);
		}
	}

	/// <summary>
	/// Keeps the digits and the game value transparent, starts both roll coroutines together and
	/// fades them in after 0.5 seconds through kekkaFade3, so the digits appear while still
	/// rolling.
	/// </summary>
	public void kekkaFade2(){
		transform.FindChild ("Canvas2").FindChild ("KekkaGame").FindChild ("Text2").GetComponent<Text> ().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
		transform.FindChild ("Canvas2").FindChild ("Kekka").FindChild ("1").GetComponent<TextMeshProUGUI> ().color = new Color (1.0f, 1.0f, 1.0f, 0f);
		transform.FindChild ("Canvas2").FindChild ("Kekka").FindChild ("2").GetComponent<TextMeshProUGUI> ().color = new Color (1.0f, 1.0f, 1.0f, 0f);
		transform.FindChild ("Canvas2").FindChild ("Kekka").FindChild ("3").GetComponent<TextMeshProUGUI> ().color = new Color (1.0f, 1.0f, 1.0f, 0f);
		transform.FindChild ("Canvas2").FindChild ("Kekka").FindChild ("4").GetComponent<TextMeshProUGUI> ().color = new Color (1.0f, 1.0f, 1.0f, 0f);
		StartCoroutine (rollNumber ());
		StartCoroutine (stopRoll ());
		iTween.ValueTo (
			this.gameObject,
			iTween.Hash (
				"delay", 0.5f,
				"time", 0.5f,
				"from", 0.0f,
				"to", 1.0f,
				"onupdate", "kekkaFade3"
			)
		);
	}

	/// <summary>
	/// Every 0.02 seconds replaces each unfixed slot with a different random digit; it never
	/// returns, and once stopRoll has fixed all four slots it only waits.
	/// </summary>
	IEnumerator rollNumber(){
		while (true) {
			for (int i = 0; i < 4; i++) {
				if (number_zenkai [i] != 100) {
					number_zenkai [i] = getNextNumber (number_zenkai [i]);
					transform.FindChild ("Canvas2").FindChild ("Kekka").FindChild (((i + 1).ToString ())).GetComponent<TextMeshProUGUI> ().text = number_zenkai [i].ToString ();
				}
			}
			yield return new WaitForSeconds (0.02f);
		}
	}

	/// <summary>
	/// After 1.5 seconds of rolling, fixes the four slots left to right at 0.3-second spacing, then
	/// shows Ok and, when allowed, Tweet. The total is shown by its last four digits: cnt = 12345
	/// shows 2, 3, 4, 5, and cnt = 42 shows 0, 0, 4, 2.
	/// </summary>
	IEnumerator stopRoll(){
		// Read once before the wait, so the digits show the total as it stood when the roll began.
		int cnt = BattleManager.getInstance ().getPrincessChanceAddAll ();
		yield return new WaitForSeconds (1.5f);
		for (int i = 0; i < 4; i++) {
			// 100 marks the slot fixed, so rollNumber skips it from now on and the digit written
			// below stays.
			number_zenkai [i] = 100;
			if (i == 0) {
				transform.FindChild ("Canvas2").FindChild ("Kekka").FindChild (((i + 1).ToString ())).GetComponent<TextMeshProUGUI> ().text = ((cnt / 1000) % 10).ToString ();
			} else if (i == 1) {
				transform.FindChild ("Canvas2").FindChild ("Kekka").FindChild (((i + 1).ToString ())).GetComponent<TextMeshProUGUI> ().text = ((cnt / 100) % 10).ToString ();
			} else if (i == 2) {
				transform.FindChild ("Canvas2").FindChild ("Kekka").FindChild (((i + 1).ToString ())).GetComponent<TextMeshProUGUI> ().text = ((cnt / 10) % 10).ToString ();
			} else if (i == 3) {
				transform.FindChild ("Canvas2").FindChild ("Kekka").FindChild (((i + 1).ToString ())).GetComponent<TextMeshProUGUI> ().text = (cnt  % 10).ToString ();
			}
			// The last slot also calls setGamenMode(3) and voice 31.
			if(i == 3){
				BattleManager.getInstance ().setGamenMode (3);
				BattleManager.getInstance ().playVoice (4, 0, 31, 3);
				BattleManager.getInstance ().getSaveData ().voice_kbn[31] = 1;
			}
			yield return new WaitForSeconds (0.3f);
		}

		yield return new WaitForSeconds (0.1f);
		transform.FindChild ("Canvas2").FindChild ("Ok").gameObject.SetActive (true);
		transform.FindChild ("Canvas2").FindChild ("Ok").GetComponent<CanvasGroup> ().alpha = 0.0f;
		// Sums item_lv over indices 0 to 29; an even sum together with dougaCheck() shows the
		// Tweet button.
		int item_cnt = 0;
		for (int i = 0; i < 30; i++) {
			item_cnt += BattleManager.getInstance ().getSaveData ().item_lv [i];
		}
		if (BattleManager.getInstance ().dougaCheck () && item_cnt % 2 == 0) {
			transform.FindChild ("Canvas2").FindChild ("Tweet").GetComponent<CanvasGroup> ().alpha = 0.0f;
			transform.FindChild ("Canvas2").FindChild ("Tweet").gameObject.SetActive (true);
			transform.FindChild ("Canvas2").FindChild ("Tweet").FindChild ("Text").GetComponent<Text> ().text = "約30秒の動画広告視聴でさらに+"+BattleManager.getInstance().getPrincessAddOne()*2+"個";
		} else {
			// Without Tweet, Ok is moved to x 0, keeping its y.
			transform.FindChild ("Canvas2").FindChild ("Ok").transform.localPosition = new Vector2 (0.0f, transform.FindChild ("Canvas2").FindChild ("Ok").transform.localPosition.y);
		}
		// okFade raises both buttons' CanvasGroup alpha to 1; okFadeEnd then enables them.
		iTween.ValueTo (
			this.gameObject,
			iTween.Hash (
				"time", 0.5f,
				"from", 0.0f,
				"to", 1.0f,
				"onupdate", "okFade",
				"oncompletetarget", this.gameObject,
				"oncomplete", "okFadeEnd"
		     )
		);
	}

	/// <summary>
	/// Tweet's alpha is set even when Tweet stays inactive.
	/// </summary>
	public void okFade(float f){
		transform.FindChild ("Canvas2").FindChild ("Ok").GetComponent<CanvasGroup> ().alpha = f;
		transform.FindChild ("Canvas2").FindChild ("Tweet").GetComponent<CanvasGroup> ().alpha = f;
	}
	public void okFadeEnd(){
		tap_ok_flg3 = true;
		tap_ok_flg4 = true;
	}
	/// <summary>
	/// Fades in the game value and the four digits while they roll.
	/// </summary>
	public void kekkaFade3(float f){
		transform.FindChild ("Canvas2").FindChild ("KekkaGame").FindChild ("Text2").GetComponent<Text> ().color = new Color (1.0f, 1.0f, 1.0f, f);
		transform.FindChild ("Canvas2").FindChild ("Kekka").FindChild ("1").GetComponent<TextMeshProUGUI> ().color = new Color (1.0f, 1.0f, 1.0f, f);
		transform.FindChild ("Canvas2").FindChild ("Kekka").FindChild ("2").GetComponent<TextMeshProUGUI> ().color = new Color (1.0f, 1.0f, 1.0f, f);
		transform.FindChild ("Canvas2").FindChild ("Kekka").FindChild ("3").GetComponent<TextMeshProUGUI> ().color = new Color (1.0f, 1.0f, 1.0f, f);
		transform.FindChild ("Canvas2").FindChild ("Kekka").FindChild ("4").GetComponent<TextMeshProUGUI> ().color = new Color (1.0f, 1.0f, 1.0f, f);
	}

	/// <summary>
	/// Shrinks the flash from 8 to 0.1 over 0.5 seconds at sorting order 2030, above the results.
	/// </summary>
	public void startFlash(){
		transform.FindChild ("tobira").FindChild ("flash").GetComponent<SpriteRenderer> ().sortingOrder = 2030;
		transform.FindChild ("tobira").FindChild ("flash").gameObject.SetActive (true);
		transform.FindChild ("tobira").FindChild ("flash").transform.localScale = new Vector2 (8f, 8f);
		iTween.ScaleTo (
			transform.FindChild ("tobira").FindChild ("flash").gameObject,
			iTween.Hash (
				"time", 0.5f,
				"x", 0.1f,
				"y", 0.1f
			)
		);
	}

	/// <summary>
	/// Press feedback for Skip: sets tap_flg and grows the button to 1.1; skipTap carries the
	/// action.
	/// </summary>
	public void onSkipClick(){
		if (!tap_flg) {
			tap_flg = true;
			iTween.Stop (this.gameObject.transform.FindChild ("Canvas2").FindChild ("Skip").gameObject);
			iTween.ScaleTo (
				this.gameObject.transform.FindChild ("Canvas2").FindChild ("Skip").gameObject,
				iTween.Hash (
					"time", 0.2f,
					"x", 1.1f,
					"y", 1.1f,
					"easeType", iTween.EaseType.easeOutBack
				)
			);
		}
	}
	/// <summary>
	/// Release: clears tap_flg and returns Skip to scale 1; it runs whenever tap_flg is set,
	/// whichever button set it.
	/// </summary>
	public void unSkipClick(){
		if (tap_flg) {
			tap_flg = false;
			iTween.Stop (this.gameObject.transform.FindChild ("Canvas2").FindChild ("Skip").gameObject);
			iTween.ScaleTo (
				this.gameObject.transform.FindChild ("Canvas2").FindChild ("Skip").gameObject,
				iTween.Hash (
					"time", 0.2f,
					"x", 1.0f,
					"y", 1.0f,
					"easeType", iTween.EaseType.easeOutBack
				)
			);
		}
	}
	/// <summary>
	/// Sets tap_cnt to the threshold and forces the results branch with kbn 9, whatever the current
	/// list entry.
	/// </summary>
	public void skipTap(){
		BattleManager.getInstance ().playSe (0);
		// Ensures any door tap arriving after the skip finds the count already at the threshold.
		tap_cnt = tap_cnt2;
		checkGoKekka (9);
	}
	/// <summary>
	/// Returns a random 0 to 9 that differs from wno, redrawing on a match; each draw matches with
	/// chance 1 in 10, and a wno outside 0 to 9, such as 100, never matches.
	/// </summary>
	public int getNextNumber(int wno){
		int ret = 0;
		while (true) {
			ret = UnityEngine.Random.Range (0, 10);
			if (ret != wno) {
				break;
			}
		}
		return ret;
	}

	/// <summary>
	/// Ok press feedback, allowed only after okFadeEnd and while no other button is pressed.
	/// </summary>
	public void onOkClick(){
		if (tap_ok_flg3 && !tap_flg) {
			tap_flg = true;
			iTween.Stop (this.gameObject.transform.FindChild ("Canvas2").FindChild ("Ok").gameObject);
			iTween.ScaleTo (
				this.gameObject.transform.FindChild ("Canvas2").FindChild ("Ok").gameObject,
				iTween.Hash (
					"time", 0.2f,
					"x", 1.1f,
					"y", 1.1f,
					"easeType", iTween.EaseType.easeOutBack
				)
			);
		}
	}
	/// <summary>
	/// Release for Ok, mirroring unSkipClick.
	/// </summary>
	public void unOkClick(){
		if (tap_flg) {
			tap_flg = false;
			iTween.Stop (this.gameObject.transform.FindChild ("Canvas2").FindChild ("Ok").gameObject);
			iTween.ScaleTo (
				this.gameObject.transform.FindChild ("Canvas2").FindChild ("Ok").gameObject,
				iTween.Hash (
					"time", 0.2f,
					"x", 1.0f,
					"y", 1.0f,
					"easeType", iTween.EaseType.easeOutBack
				)
			);
		}
	}
	/// <summary>
	/// Clears tap_ok_flg3 so the action runs once, then fades a white bg at sorting order 2033 from
	/// transparent to opaque; endChance1 runs once it is fully white.
	/// </summary>
	public void okTap(){
		if (tap_ok_flg3) {
			BattleManager.getInstance ().playSe (0);
			tap_ok_flg3 = false;
			// 2033 places bg above the flash at 2030 and the results, so the fade covers
			// everything.
			transform.FindChild ("bg").GetComponent<SpriteRenderer> ().sortingOrder = 2033;
			transform.FindChild ("bg").GetComponent<SpriteRenderer> ().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
			transform.FindChild ("bg").gameObject.SetActive (true);
			iTween.ValueTo (
				this.gameObject,
				iTween.Hash (
					"time", 0.5f,
					"from", 0.0f,
					"to", 1.0f,
					"onupdate", "endFade1",
					"oncompletetarget", this.gameObject,
					"oncomplete", "endChance1"
				)
			);
		}
	}

	public void endFade1(float f){
		transform.FindChild ("bg").GetComponent<SpriteRenderer> ().color = new Color (1.0f, 1.0f, 1.0f, f);
	}

	/// <summary>
	/// Behind the white screen: hides the door, digit and UI groups, destroys kirakira and calls
	/// playBattleBgm, then fades the white bg back out through the same endFade1 handler, with
	/// endChance2 at the end.
	/// </summary>
	public void endChance1(){
		transform.FindChild ("tobira").gameObject.SetActive (false);
		transform.FindChild ("Canvas").gameObject.SetActive (false);
		transform.FindChild ("Canvas2").gameObject.SetActive (false);
		Destroy (kirakira);
		kirakira = null;
		BattleManager.getInstance ().playBattleBgm ();
		iTween.ValueTo (
			this.gameObject,
			iTween.Hash (
				"time", 0.5f,
				"from", 1.0f,
				"to", 0.0f,
				"onupdate", "endFade1",
				"oncompletetarget", this.gameObject,
				"oncomplete", "endChance2"
			)
		);
	}
	/// <summary>
	/// Final step: re-enables the BattleManager tap and attack flags, clears enemy_taosenai_flg,
	/// calls showReview when getReviewFlg() holds and tyutori_no is 100 or more, sets mode 1 and
	/// destroys this object, which also stops rollNumber and kirakiraBgAnm.
	/// </summary>
	public void endChance2(){
		BattleManager.getInstance ().setTapFlg (true);
		BattleManager.getInstance ().setAttackFlg (true);
		BattleManager.getInstance ().enemy_taosenai_flg = false;
		if (BattleManager.getInstance ().getReviewFlg () && BattleManager.getInstance ().getSaveData ().tyutori_no >= 100) {
			BattleManager.getInstance ().showReview ();
		}
			
		BattleManager.getInstance ().setGamenMode (1);
		Destroy (this.gameObject);
	}

	/// <summary>
	/// Tweet press feedback, gated by tap_ok_flg4 and the shared tap_flg.
	/// </summary>
	public void onTweetClick(){
		if (tap_ok_flg4 && !tap_flg) {
			tap_flg = true;
			iTween.Stop (this.gameObject.transform.FindChild ("Canvas2").FindChild ("Tweet").gameObject);
			iTween.ScaleTo (
				this.gameObject.transform.FindChild ("Canvas2").FindChild ("Tweet").gameObject,
				iTween.Hash (
					"time", 0.2f,
					"x", 1.1f,
					"y", 1.1f,
					"easeType", iTween.EaseType.easeOutBack
				)
			);
		}
	}
	/// <summary>
	/// Release for Tweet, mirroring unSkipClick.
	/// </summary>
	public void unTweetClick(){
		if (tap_flg) {
			tap_flg = false;
			iTween.Stop (this.gameObject.transform.FindChild ("Canvas2").FindChild ("Tweet").gameObject);
			iTween.ScaleTo (
				this.gameObject.transform.FindChild ("Canvas2").FindChild ("Tweet").gameObject,
				iTween.Hash (
					"time", 0.2f,
					"x", 1.0f,
					"y", 1.0f,
					"easeType", iTween.EaseType.easeOutBack
				)
			);
		}
	}
	/// <summary>
	/// Acts only while tap_ok_flg4 is set and dougaCheck() holds at the tap; it then calls
	/// showMovie2 and addKakera with getPrincessAddOne()*2, hides Tweet and clears the flag, so
	/// these calls happen at most once.
	/// </summary>
	public void tweetTap(){
		if (tap_ok_flg4) {
			BattleManager.getInstance ().playSe (0);
			// If dougaCheck() fails, the button stays visible and enabled and can be tapped again.
			if (BattleManager.getInstance ().dougaCheck ()) {
				BattleManager.getInstance ().showMovie2 ();
				BattleManager.getInstance ().addKakera (BattleManager.getInstance ().getPrincessAddOne () * 2);
				transform.FindChild ("Canvas2").FindChild ("Tweet").gameObject.SetActive (false);
				tap_ok_flg4 = false;
			}
		}
	}
}
