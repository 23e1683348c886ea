/*
 * Plays a scripted dialogue scene from a comma-separated text asset. showStory resets the screen,
 * loads the rows from Resources and starts startBg, which shows a title card, picks the music and
 * then calls SetNextLine for row 0. Update reveals the current row's text over time; a click with
 * world y below 400 either finishes the reveal or advances to the next row through SetNextLine.
 * SetNextLine repositions and dims the four character slots, then applies the row's character,
 * face, entrance effect and numbered special function; many of these start iTween or coroutine
 * callbacks that set skip_no while they play and clear it when done. A row whose text column is
 * "@" calls endStory, which fades out and hands control back to BattleManager, with story 12 first
 * going through the ending animation. Per-slot state such as kyara_show_flg, kyara_kbn, offset_x
 * and fade_flg carries from row to row, so each row builds on the stage the previous row left.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// ストーリー画面
/// </summary>
public class Story : MonoBehaviour
{

	/// <summary>
	/// Seconds per character of the reveal; 0.05 gives 20 characters a second, so a 30-character
	/// row takes 1.5 seconds to appear in full.
	/// </summary>
	private float intervalForCharacterDisplay = 0.05f;    // 1文字の表示にかかる時間
	/// <summary>
	/// Time.time at which the current row's reveal started; SetNextLine sets it, and both Update
	/// and IsCompleteDisplayText measure the reveal from it.
	/// </summary>
	private float timeElapsed = 1f;                        // 文字列の表示を開始した時間
	/// <summary>
	/// Character count last written to uiText. Update rewrites the text only when the count
	/// changes, and SetNextLine resets this to -1 so the first frame of a new row always redraws,
	/// even when zero characters are due yet.
	/// </summary>
	private int	lastUpdateCharacter = -1;   					// 表示中の文字数

	public UnityEngine.UI.Text uiText; // UI Textへの参照
	/// <summary>
	/// Gates all of Update: false while showStory and the title card run, set true when row 0 is
	/// shown, and cleared again by endStory and by special function 21 for its two-second pause.
	/// </summary>
	private bool tap_flg;
	/// <summary>
	/// Pairs onSkipClick with unSkipClick so the skip button scales up once per press and back down
	/// once per release, however many times either is called.
	/// </summary>
	private bool button_tap_flg;
	/// <summary>
	/// One string array per script row, split on commas; SetNextLine reads column 0 as the
	/// character number, 1 as the slot, 2 as the text, 3 as the face, 4 as the entrance effect and
	/// 6 as the special function.
	/// </summary>
	private List<string[]> csvDatas = new List<string[]>();
	/// <summary>
	/// Index of the next row to show. SetNextLine increments it last, so serihu, playSE2 and the
	/// row checks inside SetNextLine see the index of the row being shown, while later callbacks
	/// such as def65_2 see the index after it.
	/// </summary>
	private int currentLine;
	/// <summary>
	/// Background sprites chosen by story number in showStory and swapped by special functions 37,
	/// 58 and 59 and by def65_2.
	/// </summary>
	public Sprite[] bg = new Sprite[10];
	/// <summary>
	/// Length in seconds of the current row's reveal; a click during the reveal sets it to 0 so the
	/// whole row appears at once.
	/// </summary>
	private float timeUntilDisplay;
	private int[] kyara_no=new int[2];
	/// <summary>
	/// Per-slot visibility that SetNextLine re-applies to chara0 to chara3 at the start of every
	/// row, so a character stays on stage across rows only while its flag is true.
	/// </summary>
	private bool[] kyara_show_flg = new bool[4];
	/// <summary>
	/// Per-slot x override in position space; 0 means use the x computed from kyara_pos_x, and any
	/// other value pins that slot there on every following row until it is reset to 0.
	/// </summary>
	private float[] offset_x = new float[4];
	/// <summary>
	/// While true, Update returns at once; set during showStory's setup and when the "@" row ends
	/// the story.
	/// </summary>
	private bool end_flg;
	private TextAsset csvFile;
	/// <summary>
	/// Full-body sprites indexed by the character number from column 0 of each row.
	/// </summary>
	public Sprite[] kyara = new Sprite[30];
	/// <summary>
	/// Face overlays for one character; SetNextLine treats face column n as index n-1, while
	/// getFaceSp takes the index directly.
	/// </summary>
	public Sprite[] hime_face = new Sprite[4];
	public Sprite[] meid_face = new Sprite[4];
	public Sprite[] ninja_face = new Sprite[4];
	public Sprite[] sinkan_face = new Sprite[4];
	public Sprite[] pet_face = new Sprite[4];
	public Sprite[] boss_face = new Sprite[6];
	/// <summary>
	/// Story number passed to showStory; 0 to 12 get chapter titles, 19 and above get the
	/// side-story label, and 1000 gets its own title text, music and script file 1001.
	/// </summary>
	private int no;
	/// <summary>
	/// Decides whether the skip button is shown when startBg closes the title card.
	/// </summary>
	private bool skip_flg;
	/// <summary>
	/// While true, Update types a fixed line into Text1 with the same character count as the main
	/// text, so both reveal in step.
	/// </summary>
	private bool event_message_flg;
	/// <summary>
	/// 0 for normal play; 1 after a row with special function 999, which makes Update start the
	/// ending as soon as that row's reveal completes; 2 once startEnding1 has run, so the next
	/// endStory takes the ordinary fade-out path.
	/// </summary>
	private int ending_flg;
	/// <summary>
	/// Prefab that startEndingAnm instantiates one second into the ending fade.
	/// </summary>
	public GameObject ending_def;
	/// <summary>
	/// Names for the name box, indexed by column 0; index 0 is empty, so a row with character 0
	/// shows a blank name unless a special function overrides it.
	/// </summary>
	private string[] kyara_name = {string.Empty,
		//1
		"イーリス","クレーヴェル","トラヴァー","カエデ","リーリヤ","ゼルノー","グラナート",
		"？？？？","？？？？","？？？？","？？？？",
		//12
		"ミイヤ","グリシア","リザン","アルテシア","ラヴル","リヴァリス","フィアル"
	};
	/// <summary>
	/// Base x per character number. Slot 1 uses the value, slot 2 its negative, slot 3 the value
	/// minus 128 and slot 4 the negative of that; for character 1 the value 270 gives 270, -270,
	/// 142 and -142.
	/// </summary>
	private int[] kyara_pos_x = new int[]{
		200,270,180,250,200,140,200,200,200,140,
		200,200,200,200,370,280,200,200,200,200
	};
	/// <summary>
	/// Character number last placed in each slot, so the repositioning loop at the top of
	/// SetNextLine can put the slot back at that character's x.
	/// </summary>
	private int[] kyara_kbn = new int[4];
	/// <summary>
	/// Slot index kept in front of any newly shown character, -1 for none; special function 33 sets
	/// it to 0, 34 sets it to 2, and slot codes 11 to 14 reset it.
	/// </summary>
	private int itibantemae = -1;
	/// <summary>
	/// Frames counted after a row has fully appeared; at 4 the next-row marker is shown, and
	/// SetNextLine resets it to 0.
	/// </summary>
	private int next_cnt;
	private float chara_y;
	private Sprite face_sp;
	/// <summary>
	/// Overlay state restored at the start of every row: 0 hides the fade image, 1 makes it opaque
	/// black and 2 half-transparent black.
	/// </summary>
	private int fade_flg;
	/// <summary>
	/// Base scale of the slot images; even slots use +0.8 on x and odd slots -0.8, which mirrors
	/// the odd-numbered slots.
	/// </summary>
	private float chara_scale = 0.8f;
	/// <summary>
	/// While true, Update hides the next-row marker and ignores clicks, so rows cannot advance
	/// while a timed effect plays; each such effect clears it from its completion callback or
	/// coroutine.
	/// </summary>
	private bool skip_no;

	void Start ()
	{
	}

	void Update() {
		// end_flg stops all row handling once the "@" row has been reached.
		if (end_flg) {
			return;
		}
		// tap_flg is false until row 0 is shown and again after endStory, so clicks during the
		// title card and the fade-out do nothing.
		if (!tap_flg) {
			return;
		}
		// 文章の再生が完了しているか
		// ストーリースキップフラグがたっていない
		if (skip_no == true) {
			// A timed effect is running: keep the marker hidden and ignore clicks, but the text
			// reveal below still advances.
			GameObject.Find ("message_bg").transform.FindChild ("next").FindChild ("kage").GetComponent<Image> ().enabled = false;
			GameObject.Find ("message_bg").transform.FindChild ("next").FindChild ("next").GetComponent<Image> ().enabled = false;
		} else if (IsCompleteDisplayText) {
			// With ending_flg 1 the ending starts as soon as the reveal finishes, without waiting
			// for a click; skip_no is set first so later frames take the branch above.
			if (ending_flg == 1) {
				skip_no = true;

				//エンディングアニメ開始
				startEnding1 ();
			} else {
				//表示できるようになったら、クリックした時に次の行を表示するようにする
				next_cnt++;
				// The marker appears on the fourth frame after the reveal completes, and stays on
				// until SetNextLine hides it for the next row.
				if (next_cnt >= 4) {
					GameObject.Find ("message_bg").transform.FindChild ("next").FindChild ("kage").GetComponent<Image> ().enabled = true;
					GameObject.Find ("message_bg").transform.FindChild ("next").FindChild ("next").GetComponent<Image> ().enabled = true;
				}
				// Rows past the end are never read here; a script normally stops earlier on its
				// "@" row, which SetNextLine turns into endStory.
				if (currentLine < csvDatas.Count) {
					if (tapMessage ()) {
						// The click sound plays before SetNextLine, so any sound or voice the new
						// row triggers starts after it.
						BattleManager.getInstance ().playSe (0, 4);
						SetNextLine ();
					}
				}
			}
		} else {
			if (tapMessage ()) {
				// With a zero length, a positive elapsed time divided by zero gives infinity in
				// float arithmetic, which Clamp01 turns into 1, so the next line of Update shows
				// the whole row; IsCompleteDisplayText also becomes true once Time.time passes the
				// start time.
				timeUntilDisplay = 0;
			}
		}
		// Fraction of the reveal elapsed times the text length: a 20-character row with 1.0 second
		// of reveal shows 10 characters after 0.5 seconds and all 20 from 1.0 seconds on.
		int displayCharacterCount = (int)(Mathf.Clamp01((Time.time - timeElapsed) / timeUntilDisplay) * currentText.Length);
		if (displayCharacterCount != lastUpdateCharacter) {
			// The prefix is cut from the raw text, so a marker letter counts as one character of
			// the reveal before it is turned into a line break.
			uiText.text = currentText.Substring(0, displayCharacterCount);

			if (event_message_flg == true) {
				string event_text = "ノーブルスラッシュ！！！！！";
				// Mathf.Min keeps the cut within the fixed line when the main text is longer than
				// it.
				GameObject.Find ("message_bg").transform.FindChild ("Text1").GetComponent<Text> ().text = event_text.Substring(0, Mathf.Min(displayCharacterCount, event_text.Length));
			}
			// Every lowercase n in the shown text becomes a line break, so script text cannot show
			// that letter literally.
			uiText.text =uiText.text.Replace ("n", "\r\n");
			lastUpdateCharacter = displayCharacterCount;
		}

	}
	/// <summary>
	/// Full text of the current row; Update cuts growing prefixes from it.
	/// </summary>
	private string currentText = string.Empty;
	/// <summary>
	/// Title-card sequence started by showStory: darkens the screen over 0.5 seconds, waits 1
	/// second, widens the title bar, waits 2.5 seconds, starts the music, fades the darkening and
	/// title out, and 1.5 seconds later hides the card and shows row 0 through SetNextLine.
	/// </summary>
	IEnumerator startBg() {
		gameObject.transform.FindChild ("flash").GetComponent<Image> ().color = new Color (0, 0, 0, 0);
		gameObject.transform.FindChild ("flash").gameObject.SetActive (true);

		fadeBg (0);
		yield return new WaitForSeconds (1);

		gameObject.transform.FindChild ("title").GetComponent<CanvasGroup> ().alpha = 1;
		gameObject.transform.FindChild ("title").gameObject.SetActive (true);
		// The bar starts 1 unit wide; the titleFade tween below widens it to 640 over one second.
		gameObject.transform.FindChild ("title").GetComponent<RectTransform> ().sizeDelta = new Vector2 (1, 600);
		gameObject.transform.FindChild ("title").FindChild ("bg").gameObject.SetActive (true);
		if (no == 1000) {
			gameObject.transform.FindChild ("title").FindChild ("bg").gameObject.SetActive (false);
			gameObject.transform.FindChild ("title").FindChild ("Text").GetComponent<Text> ().text = string.Empty;
			gameObject.transform.FindChild ("title").FindChild ("Text2").GetComponent<Text> ().text = "――……数ヶ月後。";
		} else if (no >= 19) {
			gameObject.transform.FindChild ("title").FindChild ("Text").GetComponent<Text> ().text = "外伝";
			// Side stories read the title table six below their number, so story 19 reads entry
			// 13.
			gameObject.transform.FindChild ("title").FindChild ("Text2").GetComponent<Text> ().text = Util.story_title_jp [no-6];
		} else {
			if (no == 12) {
				gameObject.transform.FindChild ("title").FindChild ("Text").GetComponent<Text> ().text = "終章";
			} else {
				// Chapter numbers shown are 1-based: story 0 shows chapter 1.
				gameObject.transform.FindChild ("title").FindChild ("Text").GetComponent<Text> ().text = "第" + (no + 1) + "章";
			}
			gameObject.transform.FindChild ("title").FindChild ("Text2").GetComponent<Text> ().text = Util.story_title_jp [no];
		}

		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 640f, "time", 1, "onupdate", "titleFade"));
		gameObject.transform.FindChild ("bg").gameObject.SetActive (true);
		yield return new WaitForSeconds (2.5f);
		// Looping is set before any track is chosen so the story music repeats until endStory2
		// stops it.
		BattleManager.getInstance ().getBgmAudio().loop = true;
		// Stories 11 and 12 use track 11, story 1000 track 12, and every other story track 9.
		if (no == 11 || no == 12) {
			BattleManager.getInstance ().playBgm (11);
		} else if (no == 1000) {
			BattleManager.getInstance ().playBgm (12);
		} else {
			BattleManager.getInstance ().playBgm (9);
		}
		fadeBg (1);
		// The darkening fades out over 0.5 seconds while the title's alpha falls from 1 to 0 over
		// one second.
		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 1, "onupdate", "titleFade2"));

		yield return new WaitForSeconds (1.5f);
		gameObject.transform.FindChild ("title").gameObject.SetActive (false);
		gameObject.transform.FindChild ("flash").gameObject.SetActive (false);
		// All four slots are hidden so the scene opens empty; row 0 decides who appears.
		gameObject.transform.FindChild ("chara0").gameObject.SetActive (false);
		gameObject.transform.FindChild ("chara1").gameObject.SetActive (false);
		gameObject.transform.FindChild ("chara2").gameObject.SetActive (false);
		gameObject.transform.FindChild ("chara3").gameObject.SetActive (false);

		// skip_flg was set in showStory; the button stays hidden during the title card.
		gameObject.transform.FindChild ("skip").gameObject.SetActive (skip_flg);
		gameObject.transform.FindChild ("message_bg").gameObject.SetActive (true);

		// SetNextLine on row 0 sets tap_flg, which is what finally lets Update process the story.
		end_flg = false;
		SetNextLine();
	}


	/// <summary>
	/// iTween onupdate callback for the title bar width, called with values from 1 to 640.
	/// </summary>
	public void titleFade(float f) {
		gameObject.transform.FindChild ("title").GetComponent<RectTransform> ().sizeDelta = new Vector2 (f, 600);
	}

	/// <summary>
	/// iTween onupdate callback for the title's alpha, called with values from 1 down to 0.
	/// </summary>
	public void titleFade2(float f) {
		gameObject.transform.FindChild ("title").GetComponent<CanvasGroup> ().alpha = f;
	}


	/// <summary>
	/// ストーリーを読み込む
	/// </summary>
	public void showStory (int wno, bool wmode)
	{
		// Screen mode 4 is set and the battle music stopped before startBg starts the story's own
		// track.
		BattleManager.getInstance ().setGamenMode (4);
		BattleManager.getInstance ().stopBgm ();

		// Update stays idle until row 0 is shown, so input during the loading and title card is
		// ignored.
		tap_flg = false;
		event_message_flg = false;
		gameObject.transform.FindChild ("message_bg").FindChild ("Text1").gameObject.SetActive (false);
		gameObject.transform.FindChild ("message_bg").FindChild ("Text1").GetComponent<Text> ().text = string.Empty;
		no = wno;
		// Held true during setup and set false again once the rows are loaded.
		end_flg = true;
		gameObject.SetActive(true);

		// wmode is assigned true before it is copied, so skip_flg ends up true whatever the caller
		// passes.
		wmode = true;
		skip_flg = wmode;
		ending_flg = 0;
		itibantemae = -1;
		// Stops any running slide from a previous story and restores each slot's base scale,
		// mirroring the odd slots, before hiding it and clearing its flag and x override.
		for (int i = 0; i < 4; i++) {
			iTween.Stop (gameObject.transform.FindChild ("chara" + i).gameObject);
			if (i % 2 == 0) {
				gameObject.transform.FindChild ("chara" + i).transform.localScale = new Vector2 (chara_scale, chara_scale);
			} else {
				gameObject.transform.FindChild ("chara" + i).transform.localScale = new Vector2 (-chara_scale, chara_scale);
			}
			gameObject.transform.FindChild ("chara" + i).gameObject.SetActive (false);
			kyara_show_flg [i] = false;
			offset_x [i] = 0f;
		}

		// The tint is reset first because story 21 tints the background red and def65_2 can tint
		// it blue.
		transform.FindChild ("bg").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
		//BG
		if (no == 0) {
			transform.FindChild ("bg").GetComponent<Image> ().sprite = bg [0];
		} else if (no == 1 || no == 2) {
			transform.FindChild ("bg").GetComponent<Image> ().sprite = bg [1];
		} else if (no == 3 || no == 4) {
			transform.FindChild ("bg").GetComponent<Image> ().sprite = bg [2];
		} else if (no == 5 || no == 6) {
			transform.FindChild ("bg").GetComponent<Image> ().sprite = bg [3];
		} else if (no == 7) {
			transform.FindChild ("bg").GetComponent<Image> ().sprite = bg [4];
		} else if (no == 8) {
			transform.FindChild ("bg").GetComponent<Image> ().sprite = bg [5];
		} else if (no == 9) {
			transform.FindChild ("bg").GetComponent<Image> ().sprite = bg [6];
		} else if (no == 10 || no == 11 || no == 12) {
			transform.FindChild ("bg").GetComponent<Image> ().sprite = bg [7];
		} else if (no == 1000) {
			transform.FindChild ("bg").GetComponent<Image> ().sprite = bg [0];
		} else if (no == 19) {
			transform.FindChild ("bg").GetComponent<Image> ().sprite = bg [0];
		} else if (no == 20) {
			transform.FindChild ("bg").GetComponent<Image> ().sprite = bg [1];
		} else if (no == 21) {
			transform.FindChild ("bg").GetComponent<Image> ().sprite = bg [2];
			transform.FindChild ("bg").GetComponent<Image> ().color = new Color (1f, 0f, 0f, 1f);
		}


		// StartCoroutine runs startBg up to its first wait right away, so the darkening starts
		// before the script is loaded below; the rest of startBg runs one second later, after this
		// method has returned.
		StartCoroutine (startBg());

		// A fresh list so rows from a previous story never mix with this one.
		csvDatas = new List<string[]>();
		iTween.Stop (gameObject.transform.FindChild ("skip").gameObject);
		gameObject.transform.FindChild ("skip").transform.localScale = new Vector2 (1, 1);
		gameObject.transform.FindChild ("message_bg").FindChild ("next").FindChild ("kage").GetComponent<Image> ().enabled = false;
		gameObject.transform.FindChild ("message_bg").FindChild ("next").FindChild ("next").GetComponent<Image> ().enabled = false;
		//スプレッドシートのDLしたCSVファイルをResouces下に置く必要があります
		csvFile = Resources.Load ("story/" + (no + 1)) as TextAsset;
		StringReader reader = new StringReader (csvFile.text);
		int idx = 0;
		// Peek returns -1 at the end of the text, so every line, including an empty one, becomes a
		// row.
		while (reader.Peek () > -1) {
			string line = reader.ReadLine ();
			// The split is a plain comma split with no quoting, so a row's text column cannot
			// contain a comma without shifting the later columns.
			csvDatas.Add (line.Split (','));
			++idx;
		}
		end_flg = false;
		gameObject.transform.FindChild ("chara0").gameObject.SetActive (false);
		gameObject.transform.FindChild ("chara1").gameObject.SetActive (false);
		gameObject.transform.FindChild ("message_bg").FindChild ("Text0").GetComponent<Text> ().text = string.Empty;
		// The background is hidden here and shown again by startBg once the title bar starts to
		// widen.
		gameObject.transform.FindChild ("bg").gameObject.SetActive (false);
		gameObject.transform.FindChild ("chara0").gameObject.SetActive (false);
		gameObject.transform.FindChild ("chara1").gameObject.SetActive (false);

		gameObject.transform.FindChild ("skip").gameObject.SetActive (false);
		gameObject.transform.FindChild ("message_bg").gameObject.SetActive (false);
		// Row 0 is shown by startBg when the title card closes, not by this method.
		currentLine = 0;
	}

	/// <summary>
	/// Shows the row at currentLine: ends the story on an "@" row, otherwise restores every slot
	/// from the state left by earlier rows, applies this row's columns and special function, and
	/// starts the text reveal.
	/// </summary>
	private void SetNextLine ()
	{
		// The "@" marker in the text column ends the story; the rest of the row is not parsed.
		if(csvDatas[currentLine][2]=="@"){
			end_flg = true;
			//ストーリー終了
			endStory();
		}else{
			// Row 0 is where Update starts accepting input and where skip_no is cleared from any
			// earlier story.
			if (currentLine == 0) {
				tap_flg = true;
				skip_no = false;
			}

			// Voices are chosen by story number and currentLine before the increment, so they
			// match this row.
			serihu ();
			//セリフごとに再生
			int offset = 0;
			// Each slot goes back to its pinned x from offset_x, or to the x of the character last
			// placed there; slots 2 and 3 sit 128 nearer the centre and odd slots are mirrored to
			// negative x, all at y 20.
			for (int i = 0; i < 4; i++) {
				iTween.Stop (gameObject.transform.FindChild("chara"+i).gameObject);
				if (i >= 2) {
					offset = -128;
				}
				// For slot index 2 holding character 5, whose base x is 140, this gives x 12; slot
				// index 3 with the same character gives -12.
				if (i % 2 == 0) {
					if (offset_x [i] != 0) {
						gameObject.transform.FindChild("chara"+i).transform.position = new Vector2 (offset_x [i], 20);
					} else {
						gameObject.transform.FindChild("chara"+i).transform.position = new Vector2 (kyara_pos_x [kyara_kbn [i]]+offset, 20);
					}
				} else {
					if (offset_x [i] != 0) {
						gameObject.transform.FindChild ("chara" + i).transform.position = new Vector2 (offset_x [i], 20);
					} else {
						gameObject.transform.FindChild ("chara" + i).transform.position = new Vector2 (-(kyara_pos_x [kyara_kbn [i]]+offset), 20);
					}
				}
				// Characters already on screen are dimmed to half brightness; whoever this row
				// shows or effects is set back to full colour further down.
				if (gameObject.transform.FindChild ("chara" + i).gameObject.activeSelf) {
					gameObject.transform.FindChild ("chara" + i).GetComponent<Image> ().color = new Color (0.5f, 0.5f, 0.5f,1);
					gameObject.transform.FindChild ("chara" + i).FindChild("face").GetComponent<Image> ().color = new Color (0.5f, 0.5f, 0.5f,1);
				}
				gameObject.transform.FindChild ("chara0").gameObject.transform.localScale = new Vector3 (chara_scale, chara_scale);
				gameObject.transform.FindChild ("chara2").gameObject.transform.localScale = new Vector3 (chara_scale, chara_scale);
				gameObject.transform.FindChild ("chara1").gameObject.transform.localScale = new Vector3 (-chara_scale, chara_scale);
				gameObject.transform.FindChild ("chara3").gameObject.transform.localScale = new Vector3 (-chara_scale, chara_scale);
				iTween.Stop (gameObject.transform.FindChild ("fade").gameObject);
				// The overlay from fade_flg is restored every row, so a black or half-black screen
				// set by an earlier special function persists until one sets fade_flg back to 0.
				if (fade_flg == 0) {
					gameObject.transform.FindChild ("fade").gameObject.SetActive (false);
				} else if (fade_flg == 1) {
					gameObject.transform.FindChild ("fade").gameObject.SetActive (true);
					gameObject.transform.FindChild ("fade").gameObject.GetComponent<Image> ().color = new Color (0f, 0f, 0f, 1f);
				} else if (fade_flg == 2) {
					gameObject.transform.FindChild ("fade").gameObject.SetActive (true);
					gameObject.transform.FindChild ("fade").gameObject.GetComponent<Image> ().color = new Color (0f, 0f, 0f, 0.5f);
				}
				// Visibility comes from the per-slot flags, undoing any hiding or showing done by
				// the previous row's effects.
				if (kyara_show_flg [i]) {
					gameObject.transform.FindChild ("chara" + i).gameObject.SetActive (true);
				} else {
					gameObject.transform.FindChild ("chara" + i).gameObject.SetActive (false);
				}
			}
			// This local no shadows the story number field for the rest of the method, so from
			// here no is the row's character number; serihu and playSE2 still read the field.
			int no = int.Parse (csvDatas [currentLine] [0]);
			int slot = int.Parse (csvDatas [currentLine] [1]);
			string text = csvDatas [currentLine] [2];
			int face_no = int.Parse (csvDatas [currentLine] [3]);
			int effect_flg = int.Parse (csvDatas [currentLine] [4]);
			int job_no = int.Parse (csvDatas [currentLine] [5]);
			int sp_fnc = int.Parse (csvDatas [currentLine] [6]);
			// Slot codes 11 to 14 first clear the stage, every slot's x override and the front
			// slot, then 10 is removed, so 13 means slot 3 on an empty stage.
			if (slot >= 10) {
				//最初からいる事
				if (slot == 11 || slot == 12 || slot == 13 || slot == 14) {
					for (int i = 0; i < 4; i++) {
						offset_x [i] = 0;
						itibantemae = -1;
					}
					gameObject.transform.FindChild ("chara0").gameObject.SetActive (false);
					gameObject.transform.FindChild ("chara1").gameObject.SetActive (false);
					gameObject.transform.FindChild ("chara2").gameObject.SetActive (false);
					gameObject.transform.FindChild ("chara3").gameObject.SetActive (false);
					kyara_show_flg [0] = false;
					kyara_show_flg [1] = false;
					kyara_show_flg [2] = false;
					kyara_show_flg [3] = false;
				}
				slot -= 10;
			}
			next_cnt = 0;
			gameObject.transform.FindChild ("message_bg").FindChild ("next").FindChild ("kage").GetComponent<Image> ().enabled = false;
			gameObject.transform.FindChild ("message_bg").FindChild ("next").FindChild ("next").GetComponent<Image> ().enabled = false;
			// The name comes from column 0; several special functions below overwrite it.
			gameObject.transform.FindChild ("message_bg").FindChild ("name_bg").FindChild("name").GetComponent<Text> ().text = kyara_name [int.Parse (csvDatas [currentLine] [0])];
			// Special function 0 is a plain appearance: the slot gets the row's character at full
			// colour in front, at its base x unless an x override is set.
			if (sp_fnc == 0) {
				//表示
				gameObject.transform.FindChild ("chara" + (slot - 1)).gameObject.SetActive (true);
				// Sibling index 4 draws this slot over the others; the front slot from itibantemae
				// is then moved to index 4 after it so it stays on top.
				gameObject.transform.FindChild ("chara" + (slot - 1)).transform.SetSiblingIndex (4);
				gameObject.transform.FindChild ("chara" + (slot - 1)).GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
				gameObject.transform.FindChild ("chara" + (slot - 1)).GetComponent<Image> ().sprite = kyara [no];


				if (itibantemae >= 0) {
					gameObject.transform.FindChild ("chara" + itibantemae).transform.SetSiblingIndex (4);
				}
				// Slot positions follow kyara_pos_x: character 1 in slot 2 goes to x -270, in slot
				// 3 to x 142.
				if (slot == 1) {
					if (offset_x [0] != 0) {
						gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position = new Vector2 (offset_x [0], 20);
					} else {
						gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position = new Vector2 (kyara_pos_x [no], 20);
					}
				} else if (slot == 2) {
					if (offset_x [1] != 0) {
						gameObject.transform.FindChild ("chara" + (slot - 1)).transform.localPosition = new Vector2 (offset_x [1], 20);
					} else {
						gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position = new Vector2 (-kyara_pos_x [no], 20);
					}
				} else if (slot == 3) {
					gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position = new Vector2 (kyara_pos_x [no]-128, 20);
				} else if (slot == 4) {
					gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position = new Vector2 (-(kyara_pos_x [no]-128), 20);
				}
				kyara_kbn [slot - 1] = no;
				// A face column of 0 hides the face; n shows entry n-1 of that character's face
				// set. Characters not listed keep whatever face sprite the slot already had.
				if (face_no > 0) {
					face_no--;
					gameObject.transform.FindChild ("chara" + (slot - 1)).FindChild ("face").gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara" + (slot - 1)).FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
					if (no == 1) {
						gameObject.transform.FindChild ("chara" + (slot - 1)).FindChild ("face").GetComponent<Image> ().sprite = hime_face [face_no];
					} else if (no == 2) {
						gameObject.transform.FindChild ("chara" + (slot - 1)).FindChild ("face").GetComponent<Image> ().sprite = meid_face [face_no];
					} else if (no == 3) {
						gameObject.transform.FindChild ("chara" + (slot - 1)).FindChild ("face").GetComponent<Image> ().sprite = pet_face [face_no];
					} else if (no == 4) {
						gameObject.transform.FindChild ("chara" + (slot - 1)).FindChild ("face").GetComponent<Image> ().sprite = ninja_face [face_no];
					} else if (no == 5) {
						gameObject.transform.FindChild ("chara" + (slot - 1)).FindChild ("face").GetComponent<Image> ().sprite = sinkan_face [face_no];
					} else if (no == 7) {
						gameObject.transform.FindChild ("chara" + (slot - 1)).FindChild ("face").GetComponent<Image> ().sprite = boss_face [face_no];
					}
				} else {
					gameObject.transform.FindChild ("chara" + (slot - 1)).FindChild ("face").gameObject.SetActive (false);
				}

				// Only effect 1 sets the slot's visibility flag here; with any other effect the
				// next row's loop shows or hides the slot according to its earlier flag.
				if (effect_flg != 0) {
					if (effect_flg == 1) {
						gameObject.transform.FindChild ("chara" + (slot - 1)).GetComponent<Image> ().color = new Color (1f, 1f, 1f,0);
						gameObject.transform.FindChild ("chara" + (slot - 1)).FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f,0);
						if (slot % 2 != 0) {
							gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position = new Vector2 (gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position.x + 128, gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position.y);
							iTween.MoveBy (gameObject.transform.FindChild ("chara" + (slot - 1)).gameObject, iTween.Hash ("time", 0.5f, "x", -128));
						} else {
							gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position = new Vector2 (gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position.x - 128, gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position.y);
							iTween.MoveBy (gameObject.transform.FindChild ("chara" + (slot - 1)).gameObject, iTween.Hash ("time", 0.5f, "x", 128));
						}
						// The callback name is built from the slot number, so slot 2 calls
						// changeFade2, which fades chara1; the character starts 128 further out
						// and slides in over 0.5 seconds while it fades in over 0.3.
						iTween.ValueTo(gameObject, iTween.Hash("time",0.3f,"from", 0f,"to", 1.0f,"onupdate","changeFade"+slot));
						kyara_show_flg [slot - 1] = true;
					} else if (effect_flg == 3) {
						Hashtable wparam = new Hashtable ();
						wparam.Add ("kbn", "50");
						wparam.Add ("0", slot.ToString ());
						wparam.Add ("1", "2");
						iTween.MoveBy (transform.FindChild ("chara" + (slot - 1)).gameObject, iTween.Hash ("time", 0.12f, "y", 64, "oncompletetarget", this.gameObject, "oncomplete", "kyaraAct", "oncompleteparams", wparam));
					} else if (effect_flg == 4) {
						// Effect 4 slides the character 200 to the right over 0.5 seconds; effect
						// 5 starts 200 to the right and slides back.
						iTween.MoveBy (gameObject.transform.FindChild ("chara" + (slot - 1)).gameObject, iTween.Hash ("time", 0.5f, "x",200));
					} else if (effect_flg == 5) {
						gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position = new Vector2 (gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position.x + 200, gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position.y);
						iTween.MoveBy (gameObject.transform.FindChild ("chara" + (slot - 1)).gameObject, iTween.Hash ("time", 0.5f, "x",-200));
					} else if (effect_flg == 6) {
						// Effect 6 clears the third slot whatever the row's slot is, and parks it
						// at x 72, the x that special functions 37 and 58 also use.
						gameObject.transform.FindChild ("chara2").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
						gameObject.transform.FindChild ("chara2").FindChild ("face").gameObject.SetActive (false);
						gameObject.transform.FindChild ("chara2").gameObject.SetActive (false);
						kyara_show_flg [2] = false;
						gameObject.transform.FindChild ("chara2").transform.position = new Vector2 (72, 20);
					}

				}

				// playSE2 runs for every row, before or after the special function's own sounds.
				playSE2 ();
			} else {
				playSE2 ();
				// Special function 1 shows two fixed characters in the first and fourth slots at
				// scale 1.5 and shakes them for a second; the next row's loop puts both back at y
				// 20 and scale 0.8.
				if (sp_fnc == 1) {
					BattleManager.getInstance ().playSe (21, 4);
					gameObject.transform.FindChild ("message_bg").FindChild ("name_bg").FindChild("name").GetComponent<Text> ().text = "２人";
					gameObject.transform.FindChild ("chara0").gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara0").transform.SetSiblingIndex (4);
					gameObject.transform.FindChild ("chara0").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
					gameObject.transform.FindChild ("chara0").GetComponent<Image> ().sprite = kyara [1];

					gameObject.transform.FindChild ("chara3").gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara3").transform.SetSiblingIndex (3);
					gameObject.transform.FindChild ("chara3").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
					gameObject.transform.FindChild ("chara3").GetComponent<Image> ().sprite = kyara [3];

					gameObject.transform.FindChild ("chara0").gameObject.transform.localScale = new Vector2 (1.5f, 1.5f);
					gameObject.transform.FindChild ("chara3").gameObject.transform.localScale = new Vector3 (-1.5f, 1.5f);

					// Offsets are relative to where the loop just placed the slots: the fourth
					// slot moves 100 left and 400 up, the first 40 right.
					gameObject.transform.FindChild ("chara3").transform.position = new Vector2 (gameObject.transform.FindChild ("chara3").transform.position.x - 100, gameObject.transform.FindChild ("chara3").transform.position.y + 400);
					gameObject.transform.FindChild ("chara0").transform.position = new Vector2 (gameObject.transform.FindChild ("chara0").transform.position.x + 40, gameObject.transform.FindChild ("chara0").transform.position.y);
					gameObject.transform.FindChild ("chara1").gameObject.SetActive (false);
					gameObject.transform.FindChild ("chara0").FindChild ("face").GetComponent<Image> ().sprite = hime_face [2];
					gameObject.transform.FindChild ("chara3").FindChild ("face").GetComponent<Image> ().sprite = pet_face [2];
					gameObject.transform.FindChild ("chara0").FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
					gameObject.transform.FindChild ("chara3").FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
					gameObject.transform.FindChild ("chara0").transform.SetSiblingIndex (3);
					gameObject.transform.FindChild ("chara3").transform.SetSiblingIndex (4);
					iTween.ShakePosition (transform.FindChild ("chara0").gameObject, iTween.Hash ("time", 1.0f, "x", 24, "y", 24, "easeType", iTween.EaseType.linear));
					iTween.ShakePosition (transform.FindChild ("chara3").gameObject, iTween.Hash ("time", 1.0f, "x", 24, "y", 24, "easeType", iTween.EaseType.linear));
				} else if (sp_fnc == 2) {
					gameObject.transform.FindChild ("message_bg").FindChild ("name_bg").FindChild("name").GetComponent<Text> ().text = "２人";
					gameObject.transform.FindChild ("chara0").gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara0").transform.SetSiblingIndex (4);
					gameObject.transform.FindChild ("chara0").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
					gameObject.transform.FindChild ("chara0").GetComponent<Image> ().sprite = kyara [1];
					gameObject.transform.FindChild ("chara3").gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara3").transform.SetSiblingIndex (3);
					gameObject.transform.FindChild ("chara3").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
					gameObject.transform.FindChild ("chara3").GetComponent<Image> ().sprite = kyara [3];
					gameObject.transform.FindChild ("chara0").FindChild ("face").GetComponent<Image> ().sprite = hime_face [2];
					gameObject.transform.FindChild ("chara0").FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
					gameObject.transform.FindChild ("chara3").FindChild ("face").GetComponent<Image> ().sprite = pet_face [2];
					gameObject.transform.FindChild ("chara3").FindChild ("face").gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara3").FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
				} else if (sp_fnc == 3) {
					// Special function 3 hides all four slots without clearing their flags, so the
					// next row's loop brings flagged slots back.
					gameObject.transform.FindChild ("chara0").gameObject.SetActive (false);
					gameObject.transform.FindChild ("chara1").gameObject.SetActive (false);
					gameObject.transform.FindChild ("chara2").gameObject.SetActive (false);
					gameObject.transform.FindChild ("chara3").gameObject.SetActive (false);
				} else if (sp_fnc == 4) {
					gameObject.transform.FindChild ("message_bg").FindChild ("name_bg").FindChild("name").GetComponent<Text> ().text = "２人";
					gameObject.transform.FindChild ("chara0").gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara0").transform.SetSiblingIndex (4);
					gameObject.transform.FindChild ("chara0").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
					gameObject.transform.FindChild ("chara0").GetComponent<Image> ().sprite = kyara [1];
					gameObject.transform.FindChild ("chara3").gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara3").transform.SetSiblingIndex (3);
					gameObject.transform.FindChild ("chara3").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
					gameObject.transform.FindChild ("chara3").GetComponent<Image> ().sprite = kyara [3];

					gameObject.transform.FindChild ("chara1").GetComponent<Image> ().color = new Color (0.5f, 0.5f, 0.5f,1);
					gameObject.transform.FindChild ("chara1").gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara0").FindChild ("face").GetComponent<Image> ().sprite = hime_face [2];
					gameObject.transform.FindChild ("chara0").FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
					gameObject.transform.FindChild ("chara3").FindChild ("face").GetComponent<Image> ().sprite = pet_face [2];
					gameObject.transform.FindChild ("chara3").FindChild ("face").gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara3").FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
				} else if (sp_fnc == 6) {
					gameObject.transform.FindChild ("message_bg").FindChild ("name_bg").FindChild("name").GetComponent<Text> ().text = "イーリス";
					gameObject.transform.FindChild ("chara0").gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara0").transform.SetSiblingIndex (4);
					gameObject.transform.FindChild ("chara0").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
					gameObject.transform.FindChild ("chara0").GetComponent<Image> ().sprite = kyara [1];
					gameObject.transform.FindChild ("chara3").gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara1").gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara0").FindChild ("face").GetComponent<Image> ().sprite = hime_face [2];
					gameObject.transform.FindChild ("chara0").FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
				} else if (sp_fnc == 7) {
					gameObject.transform.FindChild ("message_bg").FindChild ("name_bg").FindChild("name").GetComponent<Text> ().text = "イーリス";
					gameObject.transform.FindChild ("chara0").gameObject.SetActive (false);
					kyara_show_flg [0] = false;

				} else if (sp_fnc == 8) {
					// Special function 8 fades the overlay to black over 0.2 seconds and sets
					// fade_flg 1 so later rows stay black until it is reset.
					gameObject.transform.FindChild ("fade").gameObject.GetComponent<Image> ().color = new Color (0f, 0f, 0f, 0f);
					gameObject.transform.FindChild ("fade").gameObject.SetActive (true);
					iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.2f, "onupdate", "fadeValue2"));
					fade_flg = 1;
				} else if (sp_fnc == 9) {
					//色が戻る
					gameObject.transform.FindChild ("fade").gameObject.GetComponent<Image> ().color = new Color (0f, 0f, 0f, 1f);
					// Special function 9 fades the black back out, sets fade_flg 0 and shows the
					// row's character like a plain appearance, this time setting its flag.
					iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.2f, "onupdate", "fadeValue2"));
					fade_flg = 0;
					gameObject.transform.FindChild ("chara" + (slot - 1)).gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara" + (slot - 1)).transform.SetSiblingIndex (4);
					gameObject.transform.FindChild ("chara" + (slot - 1)).GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
					gameObject.transform.FindChild ("chara" + (slot - 1)).GetComponent<Image> ().sprite = kyara [no];
					if (slot == 1) {
						gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position = new Vector2 (kyara_pos_x [no], 20);
					} else if (slot == 2) {
						gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position = new Vector2 (-kyara_pos_x [no], 20);
					} else if (slot == 3) {
						gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position = new Vector2 (kyara_pos_x [no]-128, 20);
					} else if (slot == 4) {
						gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position = new Vector2 (-(kyara_pos_x [no]-128), 20);
					}
					kyara_kbn [slot - 1] = no;
					if (face_no > 0) {
						face_no--;
						gameObject.transform.FindChild ("chara" + (slot - 1)).FindChild ("face").gameObject.SetActive (true);
						gameObject.transform.FindChild ("chara" + (slot - 1)).FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
						if (no == 1) {
							gameObject.transform.FindChild ("chara" + (slot - 1)).FindChild ("face").GetComponent<Image> ().sprite = hime_face [face_no];
						} else if (no == 2) {
							gameObject.transform.FindChild ("chara" + (slot - 1)).FindChild ("face").GetComponent<Image> ().sprite = meid_face [face_no];
						} else if (no == 3) {
							gameObject.transform.FindChild ("chara" + (slot - 1)).FindChild ("face").GetComponent<Image> ().sprite = pet_face [face_no];
						}
					} else {
						gameObject.transform.FindChild ("chara" + (slot - 1)).FindChild ("face").gameObject.SetActive (false);
					}
					kyara_show_flg [slot - 1] = true;
				} else if (sp_fnc == 10) {
					//イーリス退場
					gameObject.transform.FindChild ("message_bg").FindChild ("name_bg").FindChild("name").GetComponent<Text> ().text = "イーリス";
					// Special function 10 slides the first slot 400 to the right over 1.5 seconds
					// and clears the flag of the row's slot, so the next row hides that slot.
					iTween.MoveBy (gameObject.transform.FindChild ("chara" + (0)).gameObject,iTween.Hash("time",1.5f,"x",400));
					kyara_show_flg [slot - 1] = false;
				} else if (sp_fnc == 11) {
					// Special function 11 fades to black, calls def11 when the fade-in ends to
					// clear the stage, and asks for a second tween, delayed 0.5 seconds, that
					// fades back out; fade_flg is left as it was.
					gameObject.transform.FindChild ("fade").gameObject.GetComponent<Image> ().color = new Color (0f, 0f, 0f, 0f);
					gameObject.transform.FindChild ("fade").gameObject.SetActive (true);
					iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.2f, "onupdate", "fadeValue2","oncomplete","def11","oncompletetarget",gameObject));
					iTween.ValueTo(gameObject, iTween.Hash("delay",0.5f,"from", 1f, "to", 0f, "time", 0.2f, "onupdate", "fadeValue2"));
				} else if (sp_fnc == 12) {
					gameObject.transform.FindChild ("message_bg").FindChild ("name_bg").FindChild("name").GetComponent<Text> ().text = "？？？？";
					gameObject.transform.FindChild ("chara0").gameObject.SetActive (false);
					kyara_show_flg [0] = false;
				} else if (sp_fnc == 13) {
					gameObject.transform.FindChild ("message_bg").FindChild ("name_bg").FindChild("name").GetComponent<Text> ().text = "２人";
					gameObject.transform.FindChild ("chara0").gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara0").transform.SetSiblingIndex (3);
					gameObject.transform.FindChild ("chara1").transform.SetSiblingIndex (4);
					gameObject.transform.FindChild ("chara0").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
					gameObject.transform.FindChild ("chara1").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
					gameObject.transform.FindChild ("chara0").GetComponent<Image> ().sprite = kyara [2];
					gameObject.transform.FindChild ("chara1").GetComponent<Image> ().sprite = kyara [1];
					gameObject.transform.FindChild ("chara1").gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara0").FindChild ("face").GetComponent<Image> ().sprite = meid_face [2];
					gameObject.transform.FindChild ("chara0").FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
					gameObject.transform.FindChild ("chara1").FindChild ("face").GetComponent<Image> ().sprite = hime_face [2];
					gameObject.transform.FindChild ("chara1").FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
				} else if (sp_fnc == 14) {
					gameObject.transform.FindChild ("message_bg").FindChild ("name_bg").FindChild("name").GetComponent<Text> ().text = "２人";
					gameObject.transform.FindChild ("chara2").gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara2").transform.SetSiblingIndex (4);
					gameObject.transform.FindChild ("chara1").transform.SetSiblingIndex (4);
					gameObject.transform.FindChild ("chara2").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
					gameObject.transform.FindChild ("chara1").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
					gameObject.transform.FindChild ("chara2").GetComponent<Image> ().sprite = kyara [2];
					gameObject.transform.FindChild ("chara1").GetComponent<Image> ().sprite = kyara [1];
					gameObject.transform.FindChild ("chara1").gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara1").FindChild ("face").gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara2").FindChild ("face").gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara2").FindChild ("face").GetComponent<Image> ().sprite = meid_face [2];
					gameObject.transform.FindChild ("chara2").FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
					gameObject.transform.FindChild ("chara1").FindChild ("face").GetComponent<Image> ().sprite = hime_face [2];
					gameObject.transform.FindChild ("chara1").FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
				} else if (sp_fnc == 15) {
					gameObject.transform.FindChild ("message_bg").FindChild ("name_bg").FindChild("name").GetComponent<Text> ().text = "３人";
					gameObject.transform.FindChild ("chara2").gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara2").transform.SetSiblingIndex (4);
					gameObject.transform.FindChild ("chara1").transform.SetSiblingIndex (4);
					gameObject.transform.FindChild ("chara3").transform.SetSiblingIndex (4);
					gameObject.transform.FindChild ("chara2").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
					gameObject.transform.FindChild ("chara1").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
					gameObject.transform.FindChild ("chara3").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
					gameObject.transform.FindChild ("chara2").GetComponent<Image> ().sprite = kyara [2];
					gameObject.transform.FindChild ("chara1").GetComponent<Image> ().sprite = kyara [1];
					gameObject.transform.FindChild ("chara3").GetComponent<Image> ().sprite = kyara [3];
					gameObject.transform.FindChild ("chara1").gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara2").FindChild ("face").gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara3").FindChild ("face").gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara1").FindChild ("face").gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara2").FindChild ("face").GetComponent<Image> ().sprite = meid_face [2];
					gameObject.transform.FindChild ("chara2").FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
					gameObject.transform.FindChild ("chara1").FindChild ("face").GetComponent<Image> ().sprite = hime_face [2];
					gameObject.transform.FindChild ("chara1").FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
					gameObject.transform.FindChild ("chara3").FindChild ("face").GetComponent<Image> ().sprite = pet_face [2];
					gameObject.transform.FindChild ("chara3").FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
				} else if (sp_fnc == 16) {
					//時が消える＋クレーヴェル
					//BGMをスロに替える
					BattleManager.getInstance ().stopBgm ();
					// Special function 16 switches to track 10, clears the stage, sets the
					// half-black overlay and slides the row's character in with a fade; fade_flg 2
					// keeps the overlay on later rows.
					BattleManager.getInstance ().playBgm (10);

					for (int i = 0; i < 4; i++) {
						gameObject.transform.FindChild ("chara" + i).gameObject.SetActive (false);
						gameObject.transform.FindChild ("chara" + i).FindChild ("face").gameObject.SetActive (false);
						kyara_show_flg [i] = false;
					}

					gameObject.transform.FindChild ("fade").gameObject.GetComponent<Image> ().color = new Color (0f, 0f, 0f, 0.5f);
					gameObject.transform.FindChild ("fade").gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara" + (slot - 1)).gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara" + (slot - 1)).transform.SetSiblingIndex (4);
					gameObject.transform.FindChild ("chara" + (slot - 1)).GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
					gameObject.transform.FindChild ("chara" + (slot - 1)).GetComponent<Image> ().sprite = kyara [no];
					if (slot == 1) {
						gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position = new Vector2 (kyara_pos_x [no], 20);
					} else if (slot == 2) {
						gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position = new Vector2 (-kyara_pos_x [no], 20);
					} else if (slot == 3) {
						gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position = new Vector2 (kyara_pos_x [no]-128, 20);
					} else if (slot == 4) {
						gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position = new Vector2 (-(kyara_pos_x [no]-128), 20);
					}
					kyara_kbn [slot - 1] = no;
					gameObject.transform.FindChild ("chara" + (slot - 1)).GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0f);
					gameObject.transform.FindChild ("chara" + (slot - 1)).FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f,0);
					if (slot % 2 != 0) {
						gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position = new Vector2 (gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position.x + 128, gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position.y);
						iTween.MoveBy (gameObject.transform.FindChild ("chara" + (slot - 1)).gameObject, iTween.Hash ("time", 0.5f, "x", -128));
					} else {
						gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position = new Vector2 (gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position.x - 128, gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position.y);
						iTween.MoveBy (gameObject.transform.FindChild ("chara" + (slot - 1)).gameObject, iTween.Hash ("time", 0.5f, "x", 128));
					}
					iTween.ValueTo(gameObject, iTween.Hash("time",0.3f,"from", 0f,"to", 1f,"onupdate","changeFade"+slot));
					kyara_show_flg [slot - 1] = true;

					fade_flg = 2;
				} else if (sp_fnc == 17) {
					//クレーヴェルじゃない
					for (int i = 0; i < 4; i++) {
						gameObject.transform.FindChild ("chara" + i).gameObject.SetActive (false);
						gameObject.transform.FindChild ("chara" + i).FindChild ("face").gameObject.SetActive (false);
						kyara_show_flg [i] = false;
					}
					// Special function 17 clears the stage and the overlay and slides the row's
					// character in with a fixed face; fade_flg 0 keeps the overlay off.
					gameObject.transform.FindChild ("fade").gameObject.GetComponent<Image> ().color = new Color (0f, 0f, 0f, 0f);
					gameObject.transform.FindChild ("fade").gameObject.SetActive (false);
					gameObject.transform.FindChild ("chara" + (slot - 1)).gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara" + (slot - 1)).transform.SetSiblingIndex (4);
					gameObject.transform.FindChild ("chara" + (slot - 1)).GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
					gameObject.transform.FindChild ("chara" + (slot - 1)).GetComponent<Image> ().sprite = kyara [no];
					if (slot == 1) {
						gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position = new Vector2 (kyara_pos_x [no], 20);
					} else if (slot == 2) {
						gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position = new Vector2 (-kyara_pos_x [no], 20);
					} else if (slot == 3) {
						gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position = new Vector2 (kyara_pos_x [no]-128, 20);
					} else if (slot == 4) {
						gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position = new Vector2 (-(kyara_pos_x [no]-128), 20);
					}
					kyara_kbn [slot - 1] = no;
					gameObject.transform.FindChild ("chara" + (slot - 1)).GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0f);
					gameObject.transform.FindChild ("chara" + (slot - 1)).FindChild ("face").gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara" + (slot - 1)).FindChild ("face").GetComponent<Image> ().sprite = sinkan_face [1];
					gameObject.transform.FindChild ("chara" + (slot - 1)).FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0f);
					if (slot % 2 != 0) {
						gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position = new Vector2 (gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position.x + 128, gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position.y);
						iTween.MoveBy (gameObject.transform.FindChild ("chara" + (slot - 1)).gameObject, iTween.Hash ("time", 0.5f, "x", -128));
					} else {
						gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position = new Vector2 (gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position.x - 128, gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position.y);
						iTween.MoveBy (gameObject.transform.FindChild ("chara" + (slot - 1)).gameObject, iTween.Hash ("time", 0.5f, "x", 128));
					}
					iTween.ValueTo(gameObject, iTween.Hash("time",0.3f,"from", 0f,"to", 1f,"onupdate","changeFade"+slot));
					kyara_show_flg [slot - 1] = true;
					fade_flg = 0;
				} else if (sp_fnc == 18) {
					for (int i = 0; i < 4; i++) {
						gameObject.transform.FindChild ("chara" + i).gameObject.SetActive (false);
						gameObject.transform.FindChild ("chara" + i).FindChild ("face").gameObject.SetActive (false);
						kyara_show_flg [i] = false;
					}

					//登場シーン
					gameObject.transform.FindChild ("message_bg").FindChild ("name_bg").FindChild("name").GetComponent<Text> ().text = "イーリス";


					// Special function 18 flashes the screen white, up over 0.1 seconds and back
					// down after a 0.2-second delay, while the row's character appears at full
					// colour with a fixed face.
					gameObject.transform.FindChild ("fade").gameObject.GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0f);
					gameObject.transform.FindChild ("fade").gameObject.SetActive (true);
					iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.1f, "onupdate", "fadeValue3"));
					iTween.ValueTo(gameObject, iTween.Hash("delay",0.2f,"from", 1f, "to", 0f, "time", 0.1f, "onupdate", "fadeValue3"));

					gameObject.transform.FindChild ("chara" + (slot - 1)).gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara" + (slot - 1)).transform.SetSiblingIndex (4);
					gameObject.transform.FindChild ("chara" + (slot - 1)).GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
					gameObject.transform.FindChild ("chara" + (slot - 1)).GetComponent<Image> ().sprite = kyara [no];
					if (slot == 1) {
						gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position = new Vector2 (kyara_pos_x [no], 20);
					} else if (slot == 2) {
						gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position = new Vector2 (-kyara_pos_x [no], 20);
					} else if (slot == 3) {
						gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position = new Vector2 (kyara_pos_x [no]-128, 20);
					} else if (slot == 4) {
						gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position = new Vector2 (-(kyara_pos_x [no]-128), 20);
					}
					kyara_kbn [slot - 1] = no;
					gameObject.transform.FindChild ("chara" + (slot - 1)).GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
					gameObject.transform.FindChild ("chara" + (slot - 1)).FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
					gameObject.transform.FindChild ("chara" + (slot - 1)).FindChild ("face").gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara" + (slot - 1)).FindChild ("face").GetComponent<Image> ().sprite = hime_face [1];
					kyara_show_flg [slot - 1] = true;
					fade_flg = 0;
				} else if (sp_fnc == 19) {
					for (int i = 0; i < 4; i++) {
						gameObject.transform.FindChild ("chara" + i).gameObject.SetActive (false);
						gameObject.transform.FindChild ("chara" + i).FindChild ("face").gameObject.SetActive (false);
						kyara_show_flg [i] = false;
					}
				} else if (sp_fnc == 20) {
					gameObject.transform.FindChild ("message_bg").FindChild ("name_bg").FindChild("name").GetComponent<Text> ().text = "トラヴァー";
					gameObject.transform.FindChild ("chara3").gameObject.SetActive (false);
					kyara_show_flg [3] = false;
				} else if (sp_fnc == 21) {
					for (int i = 0; i < 4; i++) {
						gameObject.transform.FindChild ("chara" + i).gameObject.SetActive (false);
						gameObject.transform.FindChild ("chara" + i).FindChild ("face").gameObject.SetActive (false);
						kyara_show_flg [i] = false;
					}
					gameObject.transform.FindChild ("message_bg").FindChild ("name_bg").FindChild("name").GetComponent<Text> ().text = "";
					gameObject.transform.FindChild ("fade").gameObject.GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0f);
					gameObject.transform.FindChild ("fade").gameObject.SetActive (true);
					iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.5f, "onupdate", "fadeValue3"));
					iTween.ValueTo(gameObject, iTween.Hash("delay",1f,"from", 1f, "to", 0f, "time", 0.5f, "onupdate", "fadeValue3"));
					// Special function 21 fades to white over 0.5 seconds and back after 1 second,
					// blocking all input for two seconds through tap_flg until def21 restores it.
					tap_flg = false;
					fade_flg = 0;
					StartCoroutine (def21());
				} else if (sp_fnc == 22) {
					for (int i = 0; i < 4; i++) {
						gameObject.transform.FindChild ("chara" + i).gameObject.SetActive (false);
						gameObject.transform.FindChild ("chara" + i).FindChild ("face").gameObject.SetActive (false);
						kyara_show_flg [i] = false;
					}
				} else if (sp_fnc == 23) {
					for (int i = 0; i < 4; i++) {
						gameObject.transform.FindChild ("chara" + i).gameObject.SetActive (false);
						gameObject.transform.FindChild ("chara" + i).FindChild ("face").gameObject.SetActive (false);
						kyara_show_flg [i] = false;
					}
					gameObject.transform.FindChild ("message_bg").FindChild ("name_bg").FindChild("name").GetComponent<Text> ().text = "３人";
					// 3人
					gameObject.transform.FindChild ("chara2").gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara2").transform.SetSiblingIndex (4);
					gameObject.transform.FindChild ("chara2").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
					gameObject.transform.FindChild ("chara2").GetComponent<Image> ().sprite = kyara [5];
					gameObject.transform.FindChild ("chara2").transform.position = new Vector2 (kyara_pos_x [5]-128, 20);
					gameObject.transform.FindChild ("chara0").gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara0").transform.SetSiblingIndex (4);
					gameObject.transform.FindChild ("chara0").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
					gameObject.transform.FindChild ("chara0").GetComponent<Image> ().sprite = kyara [4];
					gameObject.transform.FindChild ("chara0").transform.position = new Vector2 (kyara_pos_x [4], 20);
					gameObject.transform.FindChild ("chara1").gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara1").transform.SetSiblingIndex (4);
					gameObject.transform.FindChild ("chara1").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
					gameObject.transform.FindChild ("chara1").GetComponent<Image> ().sprite = kyara [2];
					gameObject.transform.FindChild ("chara1").transform.position = new Vector2 (-kyara_pos_x [2], 20);
					// Three characters are placed directly, so their slots' character numbers are
					// stored for the next row's repositioning; character 5 in slot 3 sits at x 12.
					kyara_kbn [0] = 4;
					kyara_kbn [1] = 2;
					kyara_kbn [2] = 5;
					kyara_show_flg [0] = true;
					kyara_show_flg [1] = true;
					kyara_show_flg [2] = true;
				} else if (sp_fnc == 24) {
					gameObject.transform.FindChild ("message_bg").FindChild ("name_bg").FindChild("name").GetComponent<Text> ().text = "２人";
					gameObject.transform.FindChild ("chara1").gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara1").transform.SetSiblingIndex (4);
					gameObject.transform.FindChild ("chara1").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
					gameObject.transform.FindChild ("chara1").GetComponent<Image> ().sprite = kyara [7];
					gameObject.transform.FindChild ("chara1").transform.position = new Vector2 (-kyara_pos_x [7], 20);
					gameObject.transform.FindChild ("chara0").gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara0").transform.SetSiblingIndex (4);
					gameObject.transform.FindChild ("chara0").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
					gameObject.transform.FindChild ("chara0").GetComponent<Image> ().sprite = kyara [1];
					gameObject.transform.FindChild ("chara0").transform.position = new Vector2 (kyara_pos_x [1], 20);
					gameObject.transform.FindChild ("chara0").FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
					gameObject.transform.FindChild ("chara0").FindChild ("face").gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara1").FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
					gameObject.transform.FindChild ("chara1").FindChild ("face").gameObject.SetActive (true);
					kyara_kbn [0] = 1;
					kyara_kbn [1] = 7;
					kyara_show_flg [0] = true;
					kyara_show_flg [1] = true;

					// Special function 24 shows two characters, starts the Text1 line typing with
					// the main text and blocks advancing until def24 has faded to white.
					gameObject.transform.FindChild ("message_bg").transform.FindChild ("Text1").gameObject.SetActive (true);
					event_message_flg = true;
					skip_no = true;
					StartCoroutine (def24());
				} else if (sp_fnc == 30) {
					skip_no = true;
					gameObject.transform.FindChild ("chara0").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
					gameObject.transform.FindChild ("chara0").FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
					gameObject.transform.FindChild ("chara1").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
					gameObject.transform.FindChild ("chara1").FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
					// Special function 30 lunges the first slot 230 left over 0.5 seconds with a
					// short white flash; def30 brings it back and def30_2 then allows advancing
					// again.
					iTween.MoveBy (gameObject.transform.FindChild ("chara0").gameObject, iTween.Hash ("time", 0.5f, "x", -230, "oncompletetarget", this.gameObject, "oncomplete", "def30"));
					gameObject.transform.FindChild ("fade").gameObject.GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0f);
					gameObject.transform.FindChild ("fade").gameObject.SetActive (true);
					iTween.ValueTo (gameObject, iTween.Hash ("delay",0.1f, "from", 0f, "to", 1f, "time", 0.1f, "onupdate", "fadeValue3"));
					iTween.ValueTo (gameObject, iTween.Hash ("delay",0.3f, "from", 1f, "to", 0f, "time", 0.1f, "onupdate", "fadeValue3"));
				} else if (sp_fnc == 31) {
					//1人消える
					skip_no = true;
					gameObject.transform.FindChild ("chara1").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
					gameObject.transform.FindChild ("chara1").FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
					// Special function 31 fades the second slot out over two seconds through
					// def31; def31_2 allows advancing when it ends.
					iTween.ValueTo(gameObject, iTween.Hash("time",2.0f,"from", 1f,"to", 0f,"onupdate","def31","oncomplete","def31_2"));
				} else if (sp_fnc == 32) {
					//1人だけに
					kyara_show_flg [2] = false;
					gameObject.transform.FindChild ("chara0").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
					gameObject.transform.FindChild ("chara0").FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
					gameObject.transform.FindChild ("chara0").GetComponent<Image> ().sprite = kyara [3];
					gameObject.transform.FindChild ("chara0").FindChild ("face").GetComponent<Image> ().sprite = pet_face[3];
					gameObject.transform.FindChild ("chara2").gameObject.SetActive (false);
				} else if (sp_fnc == 33) {
					gameObject.transform.FindChild ("chara0").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
					gameObject.transform.FindChild ("chara0").FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
					gameObject.transform.FindChild ("chara1").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
					gameObject.transform.FindChild ("chara1").FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
					skip_no = true;
					// Special function 33 pins the first slot at x -50 and keeps it frontmost;
					// because offset_x is non-zero, later rows keep it there until function 34
					// resets it.
					offset_x [0] = -50;
					itibantemae = 0;
					iTween.MoveTo (gameObject.transform.FindChild ("chara0").gameObject, iTween.Hash ("time", 0.5f, "x", -50, "oncompletetarget", this.gameObject, "oncomplete", "def33"));
				} else if (sp_fnc == 34) {
					//一人目帰る
					offset_x [0] = 0;
					// Special function 34 removes the first slot's pin and hides it, and keeps the
					// third slot frontmost instead.
					itibantemae = 2;
					kyara_show_flg [0] = false;
					gameObject.transform.FindChild ("chara0").gameObject.SetActive (false);
					gameObject.transform.FindChild ("chara1").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
					gameObject.transform.FindChild ("chara1").FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
				} else if (sp_fnc == 35) {
					skip_no = true;
					gameObject.transform.FindChild ("chara1").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
					gameObject.transform.FindChild ("chara1").FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);

					gameObject.transform.FindChild ("chara1").FindChild ("face").GetComponent<Image> ().sprite = hime_face [0];
					gameObject.transform.FindChild ("chara1").FindChild ("face").gameObject.SetActive (true);

					gameObject.transform.FindChild ("chara0").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
					gameObject.transform.FindChild ("chara0").FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);

					// Special function 35 pins the second slot at x -110; the loop uses offset_x
					// unmirrored, so later rows place it at -110 as well.
					offset_x [1] = -110;
					iTween.MoveTo (gameObject.transform.FindChild ("chara1").gameObject, iTween.Hash ("time", 0.5f, "x", offset_x[1], "oncompletetarget", this.gameObject, "oncomplete", "def35"));
				} else if (sp_fnc == 36) {
					gameObject.transform.FindChild ("message_bg").FindChild ("name_bg").FindChild("name").GetComponent<Text> ().text = "";
					gameObject.transform.FindChild ("fade").gameObject.GetComponent<Image> ().color = new Color (0f, 0f, 0f, 0f);
					gameObject.transform.FindChild ("fade").gameObject.SetActive (true);
					// Special function 36 fades to black, keeps black on later rows through
					// fade_flg 1, and clears the flags of every slot but the third.
					iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.2f, "onupdate", "fadeValue2"));
					fade_flg = 1;
					kyara_show_flg [0] = false;
					kyara_show_flg [1] = false;
					kyara_show_flg [3] = false;
				} else if (sp_fnc == 37) {
					// Special function 37 switches the background, fades the black out and shows
					// character 5 in the row's slot; slots 1 and 3 go to x 72, and the third
					// slot's flag is set whatever the row's slot is.
					transform.FindChild ("bg").GetComponent<Image> ().sprite = bg [1];

					gameObject.transform.FindChild ("fade").gameObject.GetComponent<Image> ().color = new Color (0f, 0f, 0f, 1f);
					iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.2f, "onupdate", "fadeValue2"));
					fade_flg = 0;
					gameObject.transform.FindChild ("chara" + (slot - 1)).gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara" + (slot - 1)).transform.SetSiblingIndex (4);
					gameObject.transform.FindChild ("chara" + (slot - 1)).GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
					gameObject.transform.FindChild ("chara" + (slot - 1)).GetComponent<Image> ().sprite = kyara [5];
					if (slot == 1) {
						gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position = new Vector2 (72, 20);
					} else if (slot == 2) {
						gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position = new Vector2 (-kyara_pos_x [5], 20);
					} else if (slot == 3) {
						gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position = new Vector2 (72, 20);
					} else if (slot == 4) {
						gameObject.transform.FindChild ("chara" + (slot - 1)).transform.position = new Vector2 (-(kyara_pos_x [5]-128), 20);
					}
					kyara_show_flg [2] = true;
				} else if (sp_fnc == 38) {
					skip_no = true;
					gameObject.transform.FindChild ("chara0").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
					gameObject.transform.FindChild ("chara0").FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);

					gameObject.transform.FindChild ("chara" + (slot - 1)).FindChild ("face").GetComponent<Image> ().sprite = hime_face [0];
					gameObject.transform.FindChild ("chara" + (slot - 1)).FindChild ("face").gameObject.SetActive (true);
					// Special function 38 slides the first slot 400 right after a 0.5-second
					// delay; def38 then clears its flag and allows advancing again.
					iTween.MoveBy (gameObject.transform.FindChild ("chara0").gameObject, iTween.Hash ("delay",0.5f,"time", 1.0f, "x", 400, "oncompletetarget", this.gameObject, "oncomplete", "def38"));
				} else if (sp_fnc == 39) {
					gameObject.transform.FindChild ("chara1").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
					gameObject.transform.FindChild ("chara1").FindChild ("face").gameObject.SetActive (false);
					gameObject.transform.FindChild ("chara1").gameObject.SetActive (false);
					kyara_show_flg [2] = false;
				} else if (sp_fnc == 40) {
					skip_no = true;
					gameObject.transform.FindChild ("chara1").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
					gameObject.transform.FindChild ("chara1").FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
					gameObject.transform.FindChild ("chara1").FindChild ("face").GetComponent<Image> ().sprite = boss_face [0];
					gameObject.transform.FindChild ("chara1").FindChild ("face").gameObject.SetActive (true);
					// Special functions 40 and 41 change a face and block advancing for six
					// seconds through def40 or def41.
					StartCoroutine (def40());
				} else if (sp_fnc == 41) {
					skip_no = true;
					gameObject.transform.FindChild ("chara0").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
					gameObject.transform.FindChild ("chara0").FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
					gameObject.transform.FindChild ("chara0").FindChild ("face").GetComponent<Image> ().sprite = hime_face [1];
					gameObject.transform.FindChild ("chara0").FindChild ("face").gameObject.SetActive (true);
					StartCoroutine (def41());
				} else if (sp_fnc == 999) {
					//エンディング
					ending_flg = 1;
				} else if (sp_fnc == 50) {
					// Special function 50 fades the black out and shows only the third slot as a
					// small black silhouette at local position (100, -100) and scale 0.6;
					// functions 51 and 52 redo the same silhouette with a different name, 52 at
					// half alpha.
					gameObject.transform.FindChild ("fade").gameObject.GetComponent<Image> ().color = new Color (0f, 0f, 0f,1);
					iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.2f, "onupdate", "fadeValue2"));
					fade_flg = 0;
					gameObject.transform.FindChild ("chara0").gameObject.SetActive (false);
					gameObject.transform.FindChild ("chara1").gameObject.SetActive (false);
					gameObject.transform.FindChild ("chara2").gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara3").gameObject.SetActive (false);
					gameObject.transform.FindChild ("message_bg").FindChild ("name_bg").FindChild("name").GetComponent<Text> ().text = "幼クレーヴェル";
					gameObject.transform.FindChild ("chara2").GetComponent<Image> ().sprite = kyara [2];
					gameObject.transform.FindChild ("chara2").GetComponent<Image> ().color = new Color (0, 0, 0, 1f);
					gameObject.transform.FindChild ("chara2").GetComponent<RectTransform> ().localScale = new Vector2 (0.6f,0.6f);
					gameObject.transform.FindChild ("chara2").transform.localPosition = new Vector2 (100,-100);
				} else if (sp_fnc == 51) {
					gameObject.transform.FindChild ("message_bg").FindChild ("name_bg").FindChild("name").GetComponent<Text> ().text = "幼クレーヴェル";
					gameObject.transform.FindChild ("chara2").GetComponent<Image> ().sprite = kyara [2];
					gameObject.transform.FindChild ("chara2").GetComponent<Image> ().color = new Color (0, 0, 0, 1);
					gameObject.transform.FindChild ("chara2").GetComponent<RectTransform> ().localScale = new Vector2 (0.6f,0.6f);
					gameObject.transform.FindChild ("chara2").transform.localPosition = new Vector2 (100,-100);
				} else if (sp_fnc == 52) {
					gameObject.transform.FindChild ("message_bg").FindChild ("name_bg").FindChild("name").GetComponent<Text> ().text = "姫さま専属メイド";
					gameObject.transform.FindChild ("chara2").GetComponent<Image> ().sprite = kyara [2];
					gameObject.transform.FindChild ("chara2").GetComponent<Image> ().color = new Color (0, 0, 0,0.5f);
					gameObject.transform.FindChild ("chara2").GetComponent<RectTransform> ().localScale = new Vector2 (0.6f,0.6f);
					gameObject.transform.FindChild ("chara2").transform.localPosition = new Vector2 (100,-100);
				} else if (sp_fnc == 53) {
					// Special function 53 places character 3 in the fourth slot at local x -122
					// and stores its character number and flag so later rows keep it.
					kyara_show_flg [3] = true;
					kyara_kbn [3] = 3;
					gameObject.transform.FindChild ("fade").gameObject.GetComponent<Image> ().color = new Color (0f, 0f, 0f,1);
					iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.2f, "onupdate", "fadeValue2"));
					fade_flg = 0;
					gameObject.transform.FindChild ("chara3").gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara3").GetComponent<Image> ().sprite = kyara [3];
					gameObject.transform.FindChild ("chara3").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
					gameObject.transform.FindChild ("chara3").transform.localPosition = new Vector2 (-122, 20);
					gameObject.transform.FindChild ("chara3").FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
				} else if (sp_fnc == 54) {
					// Special function 54 places character 1 in the first slot at local x 270 with
					// a fixed face and keeps it through its flag and character number.
					kyara_show_flg [0] = true;
					kyara_kbn [0] = 1;
					gameObject.transform.FindChild ("fade").gameObject.GetComponent<Image> ().color = new Color (0f, 0f, 0f,1);
					iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.2f, "onupdate", "fadeValue2"));
					fade_flg = 0;
					gameObject.transform.FindChild ("chara0").gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara0").GetComponent<Image> ().sprite = kyara [1];
					gameObject.transform.FindChild ("chara0").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
					gameObject.transform.FindChild ("chara0").transform.localPosition = new Vector2 (270, 20);
					gameObject.transform.FindChild ("chara0").FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
					gameObject.transform.FindChild ("chara0").FindChild ("face").GetComponent<Image> ().sprite = hime_face [2];
					gameObject.transform.FindChild ("chara0").FindChild ("face").gameObject.SetActive (true);
				} else if (sp_fnc == 55) {
					// Special functions 55 and 56 hide the first two slots and play a sound
					// through def55 or def56, which allow advancing once the sound's wait is over.
					skip_no = true;
					gameObject.transform.FindChild ("chara0").gameObject.SetActive (false);
					gameObject.transform.FindChild ("chara1").gameObject.SetActive (false);
					StartCoroutine (def55());
				} else if (sp_fnc == 56) {
					skip_no = true;
					gameObject.transform.FindChild ("chara0").gameObject.SetActive (false);
					gameObject.transform.FindChild ("chara1").gameObject.SetActive (false);
					StartCoroutine (def56());
				} else if (sp_fnc == 58) {
					// Special functions 58 and 59 switch to background 7 and show character 11 in
					// the third slot at local x 72; 58 keeps it on later rows and drops the first
					// slot, 59 shows it dimmed for this row only.
					transform.FindChild ("bg").GetComponent<Image> ().sprite = bg [7];

					gameObject.transform.FindChild ("fade").gameObject.GetComponent<Image> ().color = new Color (0f, 0f, 0f, 1f);
					iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.2f, "onupdate", "fadeValue2"));
					fade_flg = 0;
					gameObject.transform.FindChild ("chara2").FindChild ("face").gameObject.SetActive (false);
					gameObject.transform.FindChild ("chara2").gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara2").transform.SetSiblingIndex (4);
					gameObject.transform.FindChild ("chara2").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
					gameObject.transform.FindChild ("chara2").GetComponent<Image> ().sprite = kyara [11];
					gameObject.transform.FindChild ("chara2").transform.localPosition = new Vector2 (72, 20);
					kyara_show_flg [2] = true;
					kyara_show_flg [0] = false;
				} else if (sp_fnc == 59) {
					transform.FindChild ("bg").GetComponent<Image> ().sprite = bg [7];

					gameObject.transform.FindChild ("fade").gameObject.GetComponent<Image> ().color = new Color (0f, 0f, 0f, 1f);
					iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.2f, "onupdate", "fadeValue2"));
					fade_flg = 0;
					gameObject.transform.FindChild ("chara2").gameObject.SetActive (true);
					gameObject.transform.FindChild ("chara2").transform.SetSiblingIndex (4);
					gameObject.transform.FindChild ("chara2").GetComponent<Image> ().color = new Color (0.5f, 0.5f, 0.5f,1);
					gameObject.transform.FindChild ("chara2").GetComponent<Image> ().sprite = kyara [11];
					gameObject.transform.FindChild ("chara2").transform.localPosition = new Vector2 (72, 20);
				} else if (sp_fnc == 60) {
					// Special functions 60 to 63 set a fixed name, or none, and drop the first
					// slot from the following rows.
					gameObject.transform.FindChild ("message_bg").FindChild ("name_bg").FindChild("name").GetComponent<Text> ().text = "騎士団長";
					kyara_show_flg [0] = false;
				} else if (sp_fnc == 61) {
					gameObject.transform.FindChild ("message_bg").FindChild ("name_bg").FindChild("name").GetComponent<Text> ().text = "呪術師";
					kyara_show_flg [0] = false;
				} else if (sp_fnc == 62) {
					gameObject.transform.FindChild ("message_bg").FindChild ("name_bg").FindChild("name").GetComponent<Text> ().text = "騎士団員";
					kyara_show_flg [0] = false;
				} else if (sp_fnc == 63) {
					gameObject.transform.FindChild ("message_bg").FindChild ("name_bg").FindChild("name").GetComponent<Text> ().text = string.Empty;
					kyara_show_flg [0] = false;
				} else if (sp_fnc == 64) {
					// Special function 64 fades a white flash in over 0.2 seconds; def64_2 fades
					// it out and def64_3 hides it and allows advancing.
					gameObject.transform.FindChild ("fade").gameObject.SetActive (true);
					gameObject.transform.FindChild ("fade").gameObject.GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0f);
					iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.2f, "onupdate", "fadeValue3","oncomplete","def64_2"));

					// currentLine is still this row's index here, so this compares against row 86
					// itself.
					if (currentLine != 86) {
						gameObject.transform.FindChild ("chara0").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
						gameObject.transform.FindChild ("chara2").GetComponent<Image> ().color = new Color (1f, 1f, 1f,1);
					} else {
						gameObject.transform.FindChild ("message_bg").FindChild ("name_bg").FindChild("name").GetComponent<Text> ().text = string.Empty;
					}
					skip_no = true;
				} else if (sp_fnc == 65) {
					// Special function 65 fades to black over two seconds; def65_2 then clears the
					// stage, may retint the background, and fades back over two more seconds
					// before def65_3 allows advancing.
					gameObject.transform.FindChild ("fade").gameObject.SetActive (true);
					gameObject.transform.FindChild ("fade").gameObject.GetComponent<Image> ().color = new Color (0f, 0f, 0f, 0f);
					iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 2f, "onupdate", "fadeValue2","oncomplete","def65_2"));
					skip_no = true;
				} else if (sp_fnc == 66) {
					// Special function 66 uses the same white flash chain as 64 and brightens the
					// second slot, or the first slot on row 98.
					gameObject.transform.FindChild ("fade").gameObject.SetActive (true);
					gameObject.transform.FindChild ("fade").gameObject.GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0f);
					iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.2f, "onupdate", "fadeValue3","oncomplete","def64_2"));
					if (currentLine != 98) {
						gameObject.transform.FindChild ("chara1").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1);
					} else {
						gameObject.transform.FindChild ("chara0").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1);
					}
					skip_no = true;
					StartCoroutine (def66());
				} else if (sp_fnc == 67) {
					gameObject.transform.FindChild ("message_bg").FindChild ("name_bg").FindChild("name").GetComponent<Text> ().text = string.Empty;
				} 
			}
			//テキストがセットされたらすぐ表示
			currentText = csvDatas [currentLine] [2];
			// Reveal length is length times 0.05: a 40-character row takes 2 seconds.
			timeUntilDisplay = currentText.Length * intervalForCharacterDisplay;
			timeElapsed = Time.time;
			// The increment comes last so everything above saw this row's index.
			currentLine++;
			// Forces Update to redraw on the next frame even if the new count equals the old one.
			lastUpdateCharacter = -1;
		}
	}
	/// <summary>
	/// ストーリー再生が完了したか
	/// </summary>
	public bool IsCompleteDisplayText {
		// Strictly greater, so with a zero length the row counts as complete only once Time.time
		// has moved past its start.
		get { return Time.time > timeElapsed + timeUntilDisplay; }
	}

	public void endStory(){
		
		// Input stops at once, so clicks during the fade-out cannot show more rows.
		tap_flg = false;
		// Story 12 reaching its end with no ending yet started goes through startEnding1, which
		// calls back into this method with ending_flg 2 so the second pass falls through to the
		// fade.
		if (ending_flg == 0) {
			if (no == 12) {
				startEnding1 ();
				return;
			}
		}
		
		// The black flash fades in over 0.5 seconds while endStory2 waits one second before
		// tearing the scene down.
		gameObject.transform.FindChild ("flash").gameObject.SetActive (true);
		fadeBg (0);
		StartCoroutine (endStory2());
	}

	IEnumerator endStory2 (){
		// Runs while the screen is dark; story 12 keeps its music playing.
		yield return new WaitForSeconds (1);
		if (no != 12) {
			BattleManager.getInstance ().stopBgm ();
		}

		transform.FindChild ("bg").gameObject.SetActive (false);
		transform.FindChild ("chara0").gameObject.SetActive (false);
		transform.FindChild ("chara1").gameObject.SetActive (false);
		transform.FindChild ("chara2").gameObject.SetActive (false);
		transform.FindChild ("chara3").gameObject.SetActive (false);
		transform.FindChild ("skip").gameObject.SetActive (false);
		transform.FindChild ("message_bg").gameObject.SetActive (false);
		// The battle background is only reset when BattleManager's go-story flag is set and the
		// story is not 12.
		if(BattleManager.getInstance ().getGoStoryFlg()&&no!=12)
			BattleManager.getInstance ().setBg();
		gameObject.transform.FindChild ("fade").gameObject.SetActive(false);
		fadeBg (1);
		yield return new WaitForSeconds (1);
		// The remaining steps run in the same frame as this call, with no further wait.
		transform.gameObject.SetActive (false);

		// Story 12 does not return to battle mode; every other story clears enemy_taosenai_flg,
		// sets screen mode 1 and, without the go-story flag, restarts the battle music.
		if (no != 12) {
			BattleManager.getInstance ().enemy_taosenai_flg = false;

			BattleManager.getInstance ().setGamenMode (1);
			if (!BattleManager.getInstance ().getGoStoryFlg ()) {
				BattleManager.getInstance ().playBattleBgm ();
			}
		}

		// A tutorial number of 0 hands over to the tutorial check; otherwise battle input is
		// re-enabled and, after a go-story story other than 12, the flag is cleared, the review
		// shown for stories above 1, and the enemy shown.
		if (BattleManager.getInstance().getSaveData().tyutori_no == 0) {
			BattleManager.getInstance ().tyutoriKakinin ();
		} else {
			BattleManager.getInstance ().setTapFlg (true);
			BattleManager.getInstance ().setAttackFlg(true);
			if (BattleManager.getInstance ().getGoStoryFlg () && no != 12) {
				BattleManager.getInstance ().setGoStoryFlg (false);
				if (no > 1) {
					BattleManager.getInstance ().showReview ();
				}
				BattleManager.getInstance ().showEnemy ();
			}
		}
	}

	public bool tapMessage() {
		// GetMouseButtonDown is true only on the frame the button goes down, and only presses with
		// a world y below 400 count.
		if (Input.GetMouseButtonDown (0)) {
			if (Camera.main.ScreenToWorldPoint (Input.mousePosition).y < 400) {
				return true;
			}
		}
		return false;
	}
	//ボタンクリック
	public void onSkipClick() {
		// The flag makes repeated press events run the sound and the 1.1 scale-up only once until
		// unSkipClick resets it.
		if (button_tap_flg == false) {
			button_tap_flg = true;
			BattleManager.getInstance().playSe (0,4);

			iTween.ScaleTo(gameObject.transform.FindChild("skip").gameObject, iTween.Hash("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}
	//ボタンクリック終了
	public void unSkipClick() {
		// Only a button that is currently pressed scales back to 1.0.
		if (button_tap_flg == true) {
			button_tap_flg = false;
			iTween.ScaleTo(gameObject.transform.FindChild("skip").gameObject, iTween.Hash("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}
	}


	public void fadeBg(int kbn){
		// 0 darkens the flash image from transparent to opaque black over 0.5 seconds; any other
		// value fades it back.
		if (kbn == 0) {
			iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.5f, "onupdate", "fadeValue"));
		} else {
			iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.5f, "onupdate", "fadeValue"));
		}
	}

	/// <summary>
	/// onupdate callback for the black flash image used by fadeBg.
	/// </summary>
	public void fadeValue(float f){
		gameObject.transform.FindChild ("flash").GetComponent<Image> ().color = new Color (0, 0, 0, f);
	}

	/// <summary>
	/// onupdate callback for the black overlay used by special functions and fade_flg.
	/// </summary>
	public void fadeValue2(float f){
		gameObject.transform.FindChild ("fade").GetComponent<Image> ().color = new Color (0, 0, 0, f);
	}

	/// <summary>
	/// onupdate callback that turns the same overlay image white for flashes.
	/// </summary>
	public void fadeValue3(float f){
		gameObject.transform.FindChild ("fade").GetComponent<Image> ().color = new Color (1f,1f,1f, f);
	}

	public Sprite getFaceSp(int k_no,int face_no){
		// Unlike SetNextLine, face_no is used as the index itself, so it must already be 0-based;
		// character numbers other than 1 to 5 return null.
		if (k_no == 1) {
			return hime_face [face_no];
		} else if (k_no == 2) {
			return meid_face [face_no];
		} else if (k_no == 3) {
			return pet_face [face_no];
		} else if (k_no == 4) {
			return ninja_face [face_no];
		} else if (k_no == 5) {
			return sinkan_face [face_no];
		}
		return null;
	}


	public void kyaraAct(Hashtable wparam){
		// Hop chain: a kbn 1 step lowers the count and, while it stays above 0, moves up 64 with
		// kbn 50; a kbn 50 step moves down 64 with kbn 1 and the same count. Starting from count 2
		// gives two hops and ends when the count reaches 0.
		if (int.Parse(wparam ["kbn"].ToString ()) == 1) {
			int num = int.Parse (wparam ["1"].ToString ());
			num--;
			if (num > 0) {
				Hashtable wparam2 = new Hashtable ();
				wparam2.Add ("kbn", "50");
				wparam2.Add ("0", wparam ["0"].ToString ());
				wparam2.Add ("1", num.ToString ());
				iTween.MoveBy (transform.FindChild ("chara" + (int.Parse(wparam ["0"].ToString ())-1)).gameObject, iTween.Hash ("time", 0.12f, "y", 64, "oncompletetarget", this.gameObject, "oncomplete", "kyaraAct", "oncompleteparams", wparam2));
			}
		} else if (int.Parse(wparam ["kbn"].ToString ()) == 50) {
			Hashtable wparam2 = new Hashtable ();
			wparam2.Add ("kbn", "1");
			wparam2.Add ("0", wparam ["0"].ToString ());
			wparam2.Add ("1", wparam ["1"]);
			iTween.MoveBy (transform.FindChild ("chara" + (int.Parse(wparam ["0"].ToString ())-1)).gameObject, iTween.Hash ("time", 0.12f, "y", -64, "oncompletetarget", this.gameObject, "oncomplete", "kyaraAct", "oncompleteparams", wparam2));
		}
	}


	/// <summary>
	/// iTween onupdate targets named by slot number: changeFade1 sets the alpha of chara0 and its
	/// face, up to changeFade4 for chara3.
	/// </summary>
	public void changeFade1(float f) {
		gameObject.transform.FindChild ("chara0").GetComponent<Image> ().color = new Color (1f, 1f, 1f, f);
		gameObject.transform.FindChild ("chara0").FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f, f);
	}
	public void changeFade2(float f) {
		gameObject.transform.FindChild ("chara1").GetComponent<Image> ().color = new Color (1f, 1f, 1f, f);
		gameObject.transform.FindChild ("chara1").FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f, f);
	}
	public void changeFade3(float f) {
		gameObject.transform.FindChild ("chara2").GetComponent<Image> ().color = new Color (1f, 1f, 1f, f);
		gameObject.transform.FindChild ("chara2").FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f, f);
	}
	public void changeFade4(float f) {
		gameObject.transform.FindChild ("chara3").GetComponent<Image> ().color = new Color (1f, 1f, 1f, f);
		gameObject.transform.FindChild ("chara3").FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f, f);
	}

	//消えたプレイヤー判別
	public void def11(){
		// Runs when special function 11's fade to black completes, clearing the stage and every
		// flag while the screen is dark.
		transform.FindChild ("chara0").gameObject.SetActive (false);
		transform.FindChild ("chara1").gameObject.SetActive (false);
		transform.FindChild ("chara2").gameObject.SetActive (false);
		transform.FindChild ("chara3").gameObject.SetActive (false);
		kyara_show_flg [0] = false;
		kyara_show_flg [1] = false;
		kyara_show_flg [2] = false;
		kyara_show_flg [3] = false;
	}

	public void def16(){

	}

	IEnumerator def21(){
		// Restores input two seconds after special function 21 started its white fade.
		yield return new WaitForSeconds (2);
		tap_flg = true;
	}
	public void def30(){
		// Second half of special function 30: after 0.5 seconds the first slot slides 230 back
		// over one second, then def30_2 allows advancing.
		iTween.MoveBy (gameObject.transform.FindChild ("chara0").gameObject, iTween.Hash ("delay",0.5f,"time", 1.0f, "x", 230, "oncompletetarget", this.gameObject, "oncomplete", "def30_2"));
	}
	public void def30_2(){
		skip_no = false;
	}
	///1人消えるとき
	public void def31(float f){
		// Called every tween step with alpha from 1 to 0; clearing the flag keeps the second slot
		// hidden on later rows.
		kyara_show_flg [1] = false;
		gameObject.transform.FindChild ("chara1").GetComponent<Image> ().color = new Color (1f, 1f, 1f,f);
		gameObject.transform.FindChild ("chara1").FindChild ("face").GetComponent<Image> ().color = new Color (1f, 1f, 1f, f);
	}
	///1人消えるとき
	public void def31_2(){
		kyara_show_flg [1] = false;
		skip_no = false;
	}
	/// <summary>
	/// Completion callbacks for the moves of special functions 33 and 35; they only allow advancing
	/// again.
	/// </summary>
	public void def33(){
		skip_no = false;
	}
	public void def35(){
		skip_no = false;
	}
	public void def38(){
		// Runs after the first slot has slid off, so later rows keep it hidden.
		kyara_show_flg[0] = false;
		skip_no = false;
	}
	IEnumerator def40(){
		// Six-second block on advancing for special functions 40 and 41.
		yield return new WaitForSeconds (6);
		skip_no = false;
	}
	IEnumerator def41(){
		yield return new WaitForSeconds (6);
		skip_no = false;
	}
	IEnumerator def55(){
		// Plays the sound twice half a second apart, then allows advancing.
		BattleManager.getInstance ().playSe (55);
		yield return new WaitForSeconds (0.5f);
		BattleManager.getInstance ().playSe (55);
		yield return new WaitForSeconds (0.5f);
		skip_no = false;
	}
	IEnumerator def56(){
		// One sound and a half-second block for special function 56.
		BattleManager.getInstance ().playSe (22);
		yield return new WaitForSeconds (0.5f);
		skip_no = false;
	}
	public void def64_2(){
		// Second step of the white flash: fades the overlay from white back to transparent over
		// 0.2 seconds, then calls def64_3.
		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.2f, "onupdate", "fadeValue3","oncomplete","def64_3"));
	}
	public void def64_3(){
		// Final step: hides the overlay and allows advancing.
		gameObject.transform.FindChild ("fade").gameObject.SetActive (false);
		skip_no = false;
	}
	public void def65_2(){
		// Runs two seconds after special function 65 started, when the screen is fully black, so
		// the stage change and retint happen out of sight before the fade back.
		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 2f, "onupdate", "fadeValue2","oncomplete","def65_3"));
		gameObject.transform.FindChild ("chara2").gameObject.SetActive (false);
		kyara_show_flg [2] = false;
		kyara_show_flg [0] = false;
		kyara_show_flg [1] = false;
		gameObject.transform.FindChild ("chara0").gameObject.SetActive (false);
		gameObject.transform.FindChild ("chara1").gameObject.SetActive (false);
		gameObject.transform.FindChild ("chara2").gameObject.SetActive (false);

		// currentLine has already moved past the row that used function 65, and skip_no stops it
		// moving further, so 63 refers to row 62 and 125 to row 124.
		if (currentLine == 63) {
			transform.FindChild ("bg").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
		} else if (currentLine == 125) {
			transform.FindChild ("bg").GetComponent<Image> ().color = new Color (0.5f, 0.5f, 1f, 1f);
		}

		if (currentLine == 125) {
			transform.FindChild ("bg").GetComponent<Image> ().sprite = bg [5];
		}
	}
	public void def65_3(){
		// Ends special function 65 by hiding the overlay and allowing advancing.
		gameObject.transform.FindChild ("fade").gameObject.SetActive (false);
		skip_no = false;
	}
	IEnumerator def66(){
		yield return new WaitForSeconds (2);
	}
	IEnumerator def24(){
		yield return new WaitForSeconds (1.5f);
		// After 1.5 seconds the overlay fades to white over one second, and advancing is allowed
		// once it is fully white.
		gameObject.transform.FindChild ("fade").gameObject.GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0f);
		gameObject.transform.FindChild ("fade").gameObject.SetActive (true);
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 1f, "onupdate", "fadeValue3"));
		yield return new WaitForSeconds (1f);
		skip_no = false;
	}


	public void startEnding1(){
		// ending_flg is 0 while startEndingAnm starts and 2 right after; the coroutine's later
		// endStory call therefore sees 2 and takes the fade-out path instead of starting the
		// ending again.
		skip_no = true;
		ending_flg = 0;
		//////シークレットエンディング1
		StartCoroutine (startEndingAnm());
		ending_flg = 2;
	}

	IEnumerator startEndingAnm(){
		// Darkens the screen, spawns the ending prefab after one second, and 0.1 seconds later
		// runs endStory.
		transform.FindChild ("flash").GetComponent<Image> ().color = new Color (0, 0, 0, 0);
		transform.FindChild ("flash").gameObject.SetActive (true);

		fadeBg (0);
		yield return new WaitForSeconds (1);
		GameObject clone = Instantiate(ending_def);
		yield return new WaitForSeconds (0.1f);
		// ending_flg is 2 by now, so endStory goes straight to the fade-out and battle hand-back.
		endStory ();
	}
	public void serihu(){
		// Per-story voice cues keyed by the index of the row being shown; most cues also set the
		// matching voice_kbn entry in the save data to 1.
		if (no == 0) {
			if (currentLine == 1) {
				BattleManager.getInstance ().playVoice (5, 1, 8, 4);
				// Voice entries for character 1 start at Util.getKyaraVoiceStartNo(1); clips with
				// character argument 0 use their clip number directly as the entry.
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (1) + 8] = 1;
			} else if (currentLine == 25) {
				BattleManager.getInstance ().playVoice (5, 1, 9, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (1) + 9] = 1;
			} else if (currentLine == 41) {
				BattleManager.getInstance ().playVoice (5, 0, 47, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [47] = 1;
			}
		} else if (no == 1) {
			if (currentLine == 4) {
				BattleManager.getInstance ().playVoice (5, 1, 9, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (1) + 9] = 1;
			} else if (currentLine == 23) {
				BattleManager.getInstance ().playVoice (5, 0, 44, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [44] = 1;
			} else if (currentLine == 36) {
				BattleManager.getInstance ().playVoice (5, 0, 46, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [46] = 1;
			} else if (currentLine == 45) {
				BattleManager.getInstance ().playVoice (5, 1, 0, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (1) + 0] = 1;
			}
		} else if (no == 2) {
			if (currentLine == 7) {
				BattleManager.getInstance ().playVoice (5, 0, 46, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [46] = 1;
			} else if (currentLine == 16) {
				BattleManager.getInstance ().playVoice (5, 1, 10, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (1) + 10] = 1;
			} else if (currentLine == 31) {
				BattleManager.getInstance ().playVoice (5, 0, 45, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [45] = 1;
			} else if (currentLine == 50) {
				BattleManager.getInstance ().playVoice (5, 1, 9, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (1) + 9] = 1;
			}
		} else if (no == 3) {
			if (currentLine == 46) {
				BattleManager.getInstance ().playVoice (5, 6, 3, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (6) + 3] = 1;
			}
		} else if (no == 4) {
			if (currentLine == 15) {
				BattleManager.getInstance ().playVoice (5, 6, 8, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (6) + 8] = 1;
			} else if (currentLine == 40) {
				BattleManager.getInstance ().playVoice (5, 1, 8, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (1) + 8] = 1;
			} else if (currentLine == 41) {
				BattleManager.getInstance ().playVoice (5, 0, 47, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [47] = 1;
			} else if (currentLine == 54) {
				BattleManager.getInstance ().playVoice (5, 6, 10, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (6) + 10] = 1;
			}
		} else if (no == 5) {
			if (currentLine == 10) {
				BattleManager.getInstance ().playVoice (5, 6, 8, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (6) + 8] = 1;
			} else if (currentLine == 13) {
				BattleManager.getInstance ().playVoice (5, 6, 9, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (6) + 9] = 1;
			} else if (currentLine == 31) {
				BattleManager.getInstance ().playVoice (5, 0, 46, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [46] = 1;
			} else if (currentLine == 43) {
				BattleManager.getInstance ().playVoice (5, 0, 45, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [45] = 1;
			} else if (currentLine == 51) {
				BattleManager.getInstance ().playVoice (5, 1, 10, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (1) + 10] = 1;
			} else if (currentLine == 60) {
				BattleManager.getInstance ().playVoice (5, 9, 8, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (9) + 8] = 1;
			} else if (currentLine == 66) {
				BattleManager.getInstance ().playVoice (5, 9, 3, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (9) + 3] = 1;
			}
		} else if (no == 6) {
			if (currentLine == 5) {
				BattleManager.getInstance ().playVoice (5, 9, 8, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (9) + 8] = 1;
			} else if (currentLine == 13) {
				BattleManager.getInstance ().playVoice (5, 9, 8, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (9) + 8] = 1;
			} else if (currentLine == 23) {
				BattleManager.getInstance ().playVoice (5, 9, 9, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (9) + 9] = 1;
			} else if (currentLine == 37) {
				BattleManager.getInstance ().playVoice (5, 9, 8, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (9) + 8] = 1;
			} else if (currentLine == 41) {
				BattleManager.getInstance ().playVoice (5, 6, 9, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (6) + 9] = 1;
			} else if (currentLine == 49) {
				BattleManager.getInstance ().playVoice (5, 6, 8, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (6) + 8] = 1;
			} else if (currentLine == 59) {
				BattleManager.getInstance ().playVoice (5, 6, 10, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (6) + 10] = 1;
			}
		} else if (no == 7) {
			if (currentLine == 10) {
				BattleManager.getInstance ().playVoice (5, 9, 1, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (9) + 1] = 1;
			} else if (currentLine == 14) {
				BattleManager.getInstance ().playVoice (5, 1, 10, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (1) + 10] = 1;
			} else if (currentLine == 26) {
				BattleManager.getInstance ().playVoice (5, 6, 10, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (6) + 10] = 1;
			} else if (currentLine == 30) {
				BattleManager.getInstance ().playVoice (5, 1, 8, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (1) + 8] = 1;
			} else if (currentLine == 38) {
				BattleManager.getInstance ().playVoice (5, 0, 19, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [19] = 1;
			}
		} else if (no == 8) {
			if (currentLine == 7) {
				BattleManager.getInstance ().playVoice (5, 0, 45, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [45] = 1;
			} else if (currentLine == 12) {
				BattleManager.getInstance ().playVoice (5, 1, 8, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (1) + 8] = 1;
			} else if (currentLine == 26) {
				BattleManager.getInstance ().playVoice (5, 6, 10, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (6) + 10] = 1;
			} else if (currentLine == 29) {
				BattleManager.getInstance ().playVoice (5, 9, 1, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (9) + 1] = 1;
			} else if (currentLine == 36) {
				BattleManager.getInstance ().playVoice (5, 6, 8, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (6) + 8] = 1;
			} else if (currentLine == 48) {
				BattleManager.getInstance ().playVoice (5, 6, 10, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (6) + 10] = 1;
			} else if (currentLine == 49) {
				BattleManager.getInstance ().playVoice (5, 9, 1, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (9) + 1] = 1;
			} else if (currentLine == 52) {
				BattleManager.getInstance ().playVoice (5, 1, 8, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (1) + 8] = 1;
			}
		} else if (no == 9) {
			if (currentLine == 17) {
				BattleManager.getInstance ().playVoice (5, 6, 10, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (6) + 10] = 1;
			} else if (currentLine == 21) {
				BattleManager.getInstance ().playVoice (5, 1, 10, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (1) + 10] = 1;
			} else if (currentLine == 32) {
				BattleManager.getInstance ().playVoice (5, 6, 10, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (6) + 10] = 1;
			} else if (currentLine == 39) {
				BattleManager.getInstance ().playVoice (5, 6, 10, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (6) + 10] = 1;
			} else if (currentLine == 42) {
				BattleManager.getInstance ().playVoice (5, 6, 8, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (6) + 8] = 1;
			} else if (currentLine == 44) {
				BattleManager.getInstance ().playVoice (5, 0, 4, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [4] = 1;
			}
		} else if (no == 10) {
			if (currentLine == 19) {
				// Separate check from the voice cues, so row 19 of story 10 switches to track 10
				// and can still take a voice cue below.
				BattleManager.getInstance ().stopBgm ();
				BattleManager.getInstance ().playBgm (10);
			}
			if (currentLine == 26) {
				BattleManager.getInstance ().playVoice (5, 1, 10, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (1) + 10] = 1;
			} else if (currentLine == 49) {
				BattleManager.getInstance ().playVoice (5, 0, 13, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [13] = 1;
			} else if (currentLine == 61) {
				BattleManager.getInstance ().playVoice (5, 0, 19, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [19] = 1;
			}
		} else if (no == 11) {
			if (currentLine == 1) {
				// Clips with character argument 99 are played without setting any voice_kbn entry.
				BattleManager.getInstance ().playVoice (5, 99, 0, 4);
			} else if (currentLine == 35) {
				BattleManager.getInstance ().playVoice (5, 99, 0, 4);
			} else if (currentLine == 39) {
				BattleManager.getInstance ().playVoice (5, 99, 1, 4);
				// A follow-up clip plays three seconds after this one through maouVoice1.
				StartCoroutine (maouVoice1());
			} else if (currentLine == 40) {
				BattleManager.getInstance ().playVoice (5, 0, 28, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [28] = 1;
			} else if (currentLine == 41) {
				BattleManager.getInstance ().playVoice (5, 99, 3, 4);
				BattleManager.getInstance ().playVoice (5, 0, 16, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [16] = 1;
			}
		} else if (no == 12) {
			if (currentLine == 17) {
				// Row 17 of story 12 switches to track 12.
				BattleManager.getInstance ().stopBgm ();
				BattleManager.getInstance ().playBgm (12);
			}
		} else if (no == 1000) {
			if (currentLine == 10) {
				BattleManager.getInstance ().playVoice (5, 1, 9, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (1) + 9] = 1;
			} else if (currentLine == 11) {
				BattleManager.getInstance ().playVoice (5, 1, 8, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (1) + 8] = 1;
			} else if (currentLine == 27) {
				BattleManager.getInstance ().playVoice (5, 0, 47, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [47] = 1;
			} else if (currentLine == 34) {
				BattleManager.getInstance ().playVoice (5, 6, 10, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (6) + 10] = 1;
			} else if (currentLine == 35) {
				BattleManager.getInstance ().playVoice (5, 9, 8, 4);
				BattleManager.getInstance ().getSaveData ().voice_kbn [Util.getKyaraVoiceStartNo (9) + 8] = 1;
			} 
		}
	}
	IEnumerator maouVoice1(){
		// Plays the second clip of the row 39 cue three seconds after the first.
		yield return new WaitForSeconds (3);
		BattleManager.getInstance ().playVoice (5, 99, 2, 4);
	}

	public void playSE2(){
		// Per-story sound cues keyed by the index of the row being shown, called for every row
		// from SetNextLine.
		if (no == 1) {
			if (currentLine == 30) {
				BattleManager.getInstance ().playSe (41, 4);
			} else if (currentLine == 43) {
				BattleManager.getInstance ().playSe (36, 4);
			} 
		} else if (no == 3) {
			if (currentLine == 24) {
				BattleManager.getInstance ().playSe (43, 4);
			} else if (currentLine == 32) {
				BattleManager.getInstance ().playSe (43, 4);
			} else if (currentLine == 34) {
				BattleManager.getInstance ().playSe (36, 4);
			} else if (currentLine == 37) {
				BattleManager.getInstance ().playSe (44, 4);
			} else if (currentLine == 38) {
				BattleManager.getInstance ().playSe (26, 4);
			} 
		} else if (no == 5) {
			if (currentLine == 34) {
				BattleManager.getInstance ().playSe (44, 4);
			}
		} else if (no == 7) {
			if (currentLine == 28) {
				BattleManager.getInstance ().playSe (45, 4);
			}
		} else if (no == 8) { 
			if (currentLine == 32) {
				BattleManager.getInstance ().playSe (46, 4);
			} else if (currentLine == 33) {
				BattleManager.getInstance ().playSe (23, 4);
			} else if (currentLine == 43) {
				BattleManager.getInstance ().playSe (46, 4);
			} else if (currentLine == 44) {
				BattleManager.getInstance ().playSe (47, 4);
			}
		} else if (no == 9) {
			if (currentLine == 11) {
				BattleManager.getInstance ().playSe (44, 4);
			}
		} else if (no == 10) {
			if (currentLine == 50) {
				BattleManager.getInstance ().playSe (48, 4);
			} else if (currentLine == 51) {
				BattleManager.getInstance ().playSe (47, 4);
			}
		} else if (no == 12) {
			if (currentLine == 9) {
				BattleManager.getInstance ().playSe (8, 4);
			} else if (currentLine == 14) {
				BattleManager.getInstance ().playSe (39, 4);
			}
		} else if (no == 21) {
			if (currentLine == 5) {
				BattleManager.getInstance ().playSe (27, 4);
			} else if (currentLine == 13) {
				BattleManager.getInstance ().playSe (36, 4);
			} else if (currentLine == 59) {
				BattleManager.getInstance ().playSe (56, 4);
			} else if (currentLine == 83) {
				BattleManager.getInstance ().playSe (43, 4);
			} else if (currentLine == 85) {
				BattleManager.getInstance ().playSe (7, 4);
			} else if (currentLine == 94) {
				BattleManager.getInstance ().playSe (43, 4);
			} else if (currentLine == 95) {
				BattleManager.getInstance ().playSe (27, 4);
			} else if (currentLine == 98) {
				// Rows 98 and 99 of story 21 play voice clips here instead of sound effects, and
				// set no voice_kbn entry.
				BattleManager.getInstance ().playVoice (5,7,3,4);
			} else if (currentLine == 99) {
				BattleManager.getInstance ().playVoice (5,10,3,4);
			}

		}
	}
}
