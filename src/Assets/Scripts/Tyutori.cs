/*
 * Runs a numbered tutorial overlay. startTyutori picks a step, clears BattleManager's tap and
 * attack flags, switches the Canvas child overlays and passes a slice of the message tables to
 * showStory. showStory copies that slice into scenarios, in Japanese when the save data's
 * gengo_kbn is 1 and in English otherwise, adds an "@" end marker and loads the first line through
 * SetNextLine. Update then reveals the current line one character at a time, and a tap either
 * finishes the line at once or moves to the next one. When SetNextLine reaches the marker it runs
 * the step's closing action; steps 11, 51, 52 and 55 destroy the object there, and the other steps
 * wait for the next startTyutori call.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Tyutori : MonoBehaviour
{

	/// <summary>
	/// Assigned in the Inspector, but the code always reaches the pointer object through
	/// transform.FindChild("Canvas").FindChild("yubi") and never through this field.
	/// </summary>
	public GameObject yubi;
	/// <summary>
	/// Shown only while a line is fully displayed and the code is waiting for a tap. Update,
	/// showStory and SetNextLine hide it again whenever a new line starts revealing.
	/// </summary>
	public GameObject mojiokuri;
	public Text uiText;
	/// <summary>
	/// Holds the lines for the current step, ending with an "@" marker, and is rebuilt by each
	/// showStory call. The fixed size of 100 means a step can use at most 99 messages. Slots left
	/// over from a longer earlier step are never read, because reading stops at the first "@".
	/// </summary>
	private string[] scenarios = new string[100];
	private int currentLine = 0;
	/// <summary>
	/// Seconds per revealed character. For example, a 20-character line takes 20 * 0.05 = 1.0 s to
	/// appear in full.
	/// </summary>
	private float intervalForCharacterDisplay = 0.05f;
	private string currentText = string.Empty;
	/// <summary>
	/// The Time.time at which the current line started revealing, set in SetNextLine. The 1.0 start
	/// value is never used for display, because Update returns early until showMessage runs.
	/// </summary>
	private float timeElapsed = 1.0f;
	/// <summary>
	/// Total reveal time for the current line. Update sets it to 0 when the player taps during the
	/// reveal, which makes the line complete at once.
	/// </summary>
	private float timeUntilDisplay = 0;
	/// <summary>
	/// The character count last written to uiText. The value -1 forces a redraw on the first Update
	/// after a new line is loaded, even when that count is 0.
	/// </summary>
	private int lastUpdateCharacter = -1;
	/// <summary>
	/// While this is true, Update does nothing. Start sets it, and SetNextLine sets it again when
	/// it reaches the "@" marker. Only showMessage clears it.
	/// </summary>
	private bool text_end_flg;

	/// <summary>
	/// The current tutorial step. SetNextLine reads it to choose the closing action when the marker
	/// is reached.
	/// </summary>
	private int no;

	/// <summary>
	/// Japanese lines, indexed in step with message_eng. showStory reads the same index range from
	/// whichever table it uses, so both tables must keep the same length and order.
	/// </summary>
	string[] message = {
		"姫さま。城内までモンスターが侵入\nしています。\nモンスターを倒して進みましょう。",
		"画面をタップすると攻撃して\nダメージを与えることが\nできます。\nさあ姫さま。攻撃してください。",
		"さすが姫さま。\n見事な剣さばきです。",
		"モンスターを攻撃すると\n与えたダメージ分のコインが\n飛び出します。",
		"地面に落ちたコインは時間がたつと\n自動的に回収できますが\nタップかスワイプすると\nすぐに回収できます。",
		"今回はコインをタップして\n回収してみましょう。",
		"これでコインが増えましたわ。",
		"このまま続けて攻撃して\nモンスターを倒してください。",
		"モンスターを倒すと\n体力分のコインを落としますわ。",
		"短時間に連続で攻撃すると\nコンボボーナスが発生します。",
		"コンボが続くと姫さまの\n攻撃力が最大で3倍までアップ\nするので活用してください。",
		"また別のモンスターが現れて\nしまいましたわ。\nしかも先程よりも強そうです。",
		"姫さま。こちらもレベルを上げて\n迎え撃ちましょう。",
		"レベルアップするにはコインが\n必要です。\n手持ちのコインを使って\nレベルをアップしましょう。",
		"画面左下のメニューボタンから\n王冠マークのボタンをタップして\n姫さまメニューを表示してください。",
		"レベルアップボタンを押すと\nコインを消費して\nレベルが上がります。",
		"今回はレベルを5まで\n上げてください。",
		"ボタンを押し続けると連続で\nレベルアップします。",
		"たくさんレベルアップするときに\n使ってみてください。",
		"これで攻撃力が上がって\nモンスターを倒しやすくなりました。",
		"さて、姫さまだけに戦わせる\nわけには行きませんわ。\n私も戦闘に参加いたします。",
		"メニューボタンの\n剣と盾マークのボタンをタップして\n仲間メニューを表示してください。",
		"仲間にするボタンを押して\n戦闘に参加させてください。",
		"姫様以外は自動で攻撃します。\nレベルを上げると姫さまと同じ様に\n攻撃力が上昇しますわ。",
		"仲間のレベルを上げることで\n少しですが姫様の攻撃力も\n上がります。",
		"仲間は攻撃するたびに\n必殺ゲージが上昇します。",
		"必殺ゲージが最大になると\n強力な必殺技が使えますわ。",
		"今回は最初から\n最大値になっているので\n使ってみましょう。",
		"もう一度剣と盾のボタンを押すと\nメニューが閉じますので、\n一度閉じてください。",
		"右下のボタンを押すと必殺技が\n使えます。",
		"仲間が複数いる場合で\nそれぞれ必殺ゲージが最大に\nなっている場合は４人まで\nダメージが上乗せされます。",
		"攻撃するのは１人ですが\nダメージは４人分与えることが\nできます。",
		"姫さまや仲間はそれぞれ専用の\nスキルを覚えることができます。",
		"もう一度仲間メニューを\n開いてください。",
		"姫さまメニューか仲間メニューで\n顔のアイコンを押すと\nスキル取得画面が表示されます。",
		"ここではスキルの取得や\nランクアップが出来ます。",
		"スキルを取得するには必要な\nレベルがありますがとても強力です。",
		"ランクアップをすると攻撃力と\n必殺ゲージの上昇率がランク分\n上昇します。\n(ランク2で2倍、ランク3で3倍)",
		"スキルの取得やランクアップには\nプリンセスストーンが必要です。",
		"プリンセスストーンは宝箱からや\nログインボーナス、\n動画広告を見ることなどで\n手に入ります。",
		"最初に私から100個プレゼント\nしますので後で使ってみてください。",
		"これで一通りの説明は終わりです。\nスキル取得画面は右上の\n☓マークをタップで閉じることが\nできます。",
		"細かい説明は右上の設定メニューの\n中に遊び方の説明があるので\nそこで確認してください。",
		"設定メニューには他にも\n音量設定やアラーム設定もあります。",
		"次回起動時からゲーム開始時に\nボイスが流れるので気になる場合は\n設定メニューのボイス設定から\nOFFに設定してください。",
		"それでは姫さま。\n冒険に出発しましょう。",
		"モンスターを10体倒すごとに\n強力なボスモンスターが現れます。\n通常モンスターよりも体力が\n高いですが頑張りましょう。",
		"モンスターを倒すと\n転生リングを落とすことがあります。",
		"転生リングは他にも姫さまが\nLV300以上になるとできる\n強くてニューゲームを行うことで\n大量に手に入ります。",
		"転生リングを使うことで\n強力なアイテムを召喚する事が\nできます。",
		"今回は私から転生リングを30個\nプレゼントしておきます。",
		"メニューボタンの指輪マークの\nボタンをタップしてアイテムメニュー\nを開くとアイテム召喚が出来るので\n試してくださいね。",
		"ステージの最後には\nステージボスが現れます。",
		"ボスモンスターよりも更に\n体力が高いです。\n長期戦になりますが焦らずに\n戦いましょう。",
	};
	/// <summary>
	/// English lines, used when gengo_kbn is anything other than 1. Index i here must match index i
	/// in message.
	/// </summary>
	string[] message_eng = {
		"Monsters are intruding into the\ncastle.\nLet's defeat the monster.",
		"Tap the screen to attack.\nIt deals damage.\nCome on now.",
		"As expected.\nGreat attack.",
		"When attacking a monster,\nthe amount of coin for\ndamage given will pop out.",
		"Coins that fell to the ground are\nautomatically collected over\ntime.It can be collected\nimmediately with tap or swipe.",
		"Try collecting coins this time.",
		"This increased the number\nof coins.",
		"Continue attacking and beat\nthe monster.",
		"When you defeat a monster\nyou will drop a coin\nfor your physical strength.",
		"Combon bonus will occur\nif attacking in a short\ntime in succession.",
		"When the combo continues,\nthe principal attack power\nincreases up to 300.",
		"Another monster appeared.\nIt seems to be stronger than\nbefore.",
		"Let's raise the level here\nas well.",
		"You need coins to level up.\nLet's raise the level with\nour coins.",
		"Tap the crown mark button\nfrom the menu button on the\nbottom left of the screen.\nDisplay the princess' s menu.",
		"When you press the\nlevel up button,\nthe coin is consumed and\nthe level rises.",
		"Increase the level to 5",
		"Continue to level up by\nholding down the button.",
		"Use it when you\nlevel up a lot.",
		"The attack power has\nincreased and it is easy\nto defeat the monster.",
		"I can not let the princess\nalone fight.\nI also participate in battle.",
		"Please tap the button of\nthe sword and the mark of\nthe menu to display the\nfellow menu.",
		"Please press the button to\nJoin a group and let me\njoin the battle.",
		"Other than princess,it attacks\nautomatically.Increasing the\nlevel increases attack power\njust like a princess.",
		"Raising the level of a fellow\nincreases the attack power\nof the princess though\nit is a little.",
		"Each time a fellow attacks\nit will deadly gauge.",
		"When the gauge becomes the\nmaximum, you can use\npowerful deathblow technique.",
		"Let's use it since it has\nbecome the maximum value\nfrom the beginning this time.",
		"Press the sword and shield\nbutton again to close the menu.\nPlease close once.",
		"If you press the button\non the bottom right,\nyou can use it.",
		"If two or more buddies are\npresent and each killer gauge\nis maximized, up to four\npeople are added with damage.",
		"There is only one person\nto attack but give damage\nfor the number of people.",
		"Princesses and fellow\ncan each learn their skills.",
		"Open the fellow menu again.",
		"When you press the face icon\nwith the princess menu or fellow\nmenu, you get the skill\nacquisition screen.",
		"Here you can acquire skills\nand rank up.",
		"There is a necessary level to\nacquire skills,\nbut it is very strong.",
		"When ranking up, the attack\npower and the rise rate of the\ndeathball gauge rise by the rank.\n(x2 in rank 2, x3 in rank 3)",
		"Princess stone is necessary\nfor skill acquisition and\nrank up.",
		"Princesses Stone is available\nfrom treasure boxes,\nlogin bonuses,\nwatching movie ads.",
		"First 100 gifts.\nPlease try using it later.",
		"This is the end of explanation.\nTap X mark on the upper right\nto close the skill acquisition\nscreen.",
		"Explanation is confirmed there\nbecause there is how to play\nin the setting menu in the\nupper right.",
		"There are other volume setting\nand alarm setting in the\nsetting menu.",
		"Voice flows at the beginning\nof the game from the next start.\nIt can be set to OFF from the\nvoice setting.",
		"Let's leave for adventure.",
		"Every time you kill 10 monsters,\na powerful boss monster appears.\nIt is more physical than\nnormal monsters.",
		"When you defeat a monster,\nyou may drop\na reincarnation ring.",
		"The ring is also available in\nlarge quantities in a new game\nwhere the princess is stronger\nthan LV 300.",
		"You can summon powerful items\nby using a reincarnation ring.",
		"This time 30 gifts of\nreincarnation rings are given.",
		"Tap on the menu button's\nring mark button to \nsummon items,\nso try it.",
		"The stage boss appears at the\nend of the stage.",
		"It is more physical than\nboss monster.\nDo not be impatient as it\nwill be a long-term battle.",
	};

	/// <summary>
	/// Starts with the pointer, the wait marker and the dialog hidden, and with typing stopped,
	/// until startTyutori is called.
	/// </summary>
	private void Start()
	{
		transform.FindChild("Canvas").FindChild("yubi").gameObject.SetActive(false);
		mojiokuri.SetActive(false);
		text_end_flg = true;
		hideMessage();
	}

	/// <summary>
	/// Any wno that matches no branch still clears both flags but shows nothing. Step 8 shows no
	/// message and no story: it only places the pointer, enables taps, shows the bgHissatu overlay
	/// and adds to a companion's gauge, and no closing action runs for it.
	/// </summary>
	public void startTyutori(int wno)
	{
		this.no = wno;
		// Both flags are cleared before the dialog appears. Most closing branches in SetNextLine
		// set them again once the step's text has been read.
		BattleManager.getInstance().setTapFlg(false);
		BattleManager.getInstance().setAttackFlg(false);

		// Each showStory(s, e) call shows messages s through s+e-1. For example, step 2 calls
		// showStory(6, 5) and shows indices 6 to 10. The ranges cover 0 to 45 for steps 0 to 11
		// and 46 to 53 for steps 51, 52 and 55.
		if (this.no == 0)
		{
			showMessage();
			showStory(0, 2);
		}
		else if (this.no == 1)
		{
			showMessage();
			showStory(2, 4);
		}
		else if (this.no == 2)
		{
			showMessage();
			showStory(6, 5);
		}
		else if (this.no == 3)
		{
			showMessage();
			showStory(11, 4);
		}
		else if (this.no == 4)
		{
			showMessage();
			// The previous step's closing action showed a task overlay and hid bg. Each later step
			// reverses that swap before it talks.
			gameObject.transform.FindChild("Canvas").FindChild("bgMenuHime").gameObject.SetActive(false);
			gameObject.transform.FindChild("Canvas").FindChild("bg").gameObject.SetActive(true);
			showStory(15, 4);
		}
		else if (this.no == 5)
		{
			// Set here and in step 9, and cleared only by the closing actions of steps 11, 51, 52
			// and 55.
			BattleManager.getInstance().enemy_taosenai_flg = true;
			showMessage();
			gameObject.transform.FindChild("Canvas").FindChild("bgLvHime").gameObject.SetActive(false);
			gameObject.transform.FindChild("Canvas").FindChild("bg").gameObject.SetActive(true);
			showStory(19, 3);
		}
		else if (this.no == 6)
		{
			showMessage();
			gameObject.transform.FindChild("Canvas").FindChild("bgMenuNakama").gameObject.SetActive(false);
			gameObject.transform.FindChild("Canvas").FindChild("bg").gameObject.SetActive(true);
			showStory(22, 1);
		}
		else if (this.no == 7)
		{
			showMessage();
			gameObject.transform.FindChild("Canvas").FindChild("bgLvHime").gameObject.SetActive(false);
			gameObject.transform.FindChild("Canvas").FindChild("bg").gameObject.SetActive(true);
			showStory(23, 7);
		}
		else if (this.no == 8)
		{
			// Rotation 180 and position (270, -270) are set on every use, because earlier steps
			// may have left the pointer at another angle or place.
			transform.FindChild("Canvas").FindChild("yubi").gameObject.SetActive(true);
			transform.FindChild("Canvas").FindChild("yubi").transform.localRotation = Quaternion.Euler(0, 0, 180);
			transform.FindChild("Canvas").FindChild("yubi").transform.localPosition = new Vector2(270, -270);
			BattleManager.getInstance().setTapFlg(true);
			gameObject.transform.FindChild("Canvas").FindChild("bgMenuNakama").gameObject.SetActive(false);
			gameObject.transform.FindChild("Canvas").FindChild("bg").gameObject.SetActive(false);
			gameObject.transform.FindChild("Canvas").FindChild("bgHissatu").gameObject.SetActive(true);
			// Adds 30000 to the companion at index 0 through addNakamaDeadlyPt, while the
			// bgHissatu overlay is shown.
			BattleManager.getInstance().addNakamaDeadlyPt(0,30000);
		}
		else if (this.no == 9)
		{
			showMessage();
			BattleManager.getInstance().setTapFlg(true);
			BattleManager.getInstance().enemy_taosenai_flg = true;
			gameObject.transform.FindChild("Canvas").FindChild("bg").gameObject.SetActive(true);
			gameObject.transform.FindChild("Canvas").FindChild("bgHissatu").gameObject.SetActive(false);
			// The 100 given here and the 30 given in step 52 are added when the step starts,
			// before any of the step's text has been read.
			BattleManager.getInstance().addDaia(100);
			showStory(30, 4);
		}
		else if (this.no == 10)
		{
			showMessage();
			BattleManager.getInstance().setTapFlg(true);
			gameObject.transform.FindChild("Canvas").FindChild("bg").gameObject.SetActive(true);
			showStory(34, 1);
		}
		else if (this.no == 11)
		{
			showMessage();
			BattleManager.getInstance().setTapFlg(true);
			gameObject.transform.FindChild("Canvas").FindChild("bg").gameObject.SetActive(true);
			gameObject.transform.FindChild("Canvas").FindChild("bgSkill").gameObject.SetActive(false);
			showStory(35, 11);
		}
		else if (this.no == 51)
		{
			showMessage();
			BattleManager.getInstance().setTapFlg(true);
			gameObject.transform.FindChild("Canvas").FindChild("bg").gameObject.SetActive(true);
			showStory(46, 1);
		}
		else if (this.no == 52)
		{
			showMessage();
			BattleManager.getInstance().setTapFlg(true);
			gameObject.transform.FindChild("Canvas").FindChild("bg").gameObject.SetActive(true);
			// The 30 is granted through addKakera before the step's five lines are shown.
			BattleManager.getInstance().addKakera(30);
			showStory(47,5);
		} else if (this.no == 55)
		{
			showMessage();
			BattleManager.getInstance().setTapFlg(true);
			gameObject.transform.FindChild("Canvas").FindChild("bg").gameObject.SetActive(true);
			showStory(52, 2);
		}
	}

	/// <summary>
	/// A typewriter effect. The number of characters shown is the elapsed fraction of
	/// timeUntilDisplay times the line length, and it is only written to the UI when that number
	/// changes.
	/// </summary>
	private void Update()
	{
		if (text_end_flg) return;


		// When the line is complete, a tap plays sound 0 and loads the next line, or reaches "@"
		// and runs the closing action. A tap during the reveal only finishes the current line.
		if (IsCompleteDisplayText)
		{
			if (!this.mojiokuri.activeSelf)
			{
				this.mojiokuri.SetActive(true);
			}

			// The "@" marker stops the sequence before currentLine can pass the array end. This
			// bound only guards the index.
			if (currentLine < scenarios.Length &&
				Input.GetMouseButtonDown(0))
			{
				BattleManager.getInstance().playSe(0, 0);
				this.mojiokuri.SetActive(false);
				SetNextLine();
			}
		}
		else
		{
			if (Input.GetMouseButtonDown(0))
			{
				// Setting the duration to 0 makes IsCompleteDisplayText true on the next frame,
				// because Time.time then exceeds timeElapsed. The same tap cannot also advance the
				// line, since GetMouseButtonDown is true for one frame only.
				this.timeUntilDisplay = 0;
				this.mojiokuri.SetActive(true);
			}
		}

		// Clamp01 keeps the count between 0 and the line length. Example: for a 20-character line,
		// 0.5 s into a 1.0 s reveal gives 0.5 * 20 = 10 characters. When the duration is 0, a
		// positive elapsed time divided by 0 gives infinity, which Clamp01 turns into 1, so the
		// whole line shows.
		int displayCharacterCount = (int)(Mathf.Clamp01((Time.time - timeElapsed) / timeUntilDisplay) * currentText.Length);

		// Writing uiText.text only when the count changes avoids rebuilding the Text component on
		// every frame.
		if (displayCharacterCount != lastUpdateCharacter)
		{
			uiText.text = currentText.Substring(0, displayCharacterCount);
			lastUpdateCharacter = displayCharacterCount;
		}
	}

	/// <summary>
	/// Copies e entries starting at index s into scenarios and adds the "@" marker after them. The
	/// caller must keep s+e within the message tables and e below 100. The language is checked
	/// again for each line.
	/// </summary>
	public void showStory(int s, int e)
	{
		this.mojiokuri.SetActive(false);
		uiText.text = string.Empty;
		// Makes sure the GameObject is active, so Update runs even after endStory has deactivated
		// it.
		gameObject.SetActive(true);
		int j = 0;
		for (int i = s; i < s + e; i++)
		{
			if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
			{
				scenarios[j] = message[i];
			}
			else
			{
				scenarios[j] = message_eng[i];
			}
			j++;

		}
		// This marker is the only way the reveal sequence ends. SetNextLine compares each entry
		// against it before showing the entry.
		scenarios[j] = "@";
		// Resets the read position to the first line, then loads it at once so it starts revealing
		// on the next frame.
		currentLine = 0;
		SetNextLine();
	}


	/// <summary>
	/// Either loads scenarios[currentLine] and starts its reveal timer, or, at the "@" marker,
	/// stops Update and runs the closing action chosen by no. The steps without a branch here,
	/// including 8, only stop.
	/// </summary>
	private void SetNextLine()
	{
		if (scenarios[currentLine] == "@")
		{

			text_end_flg = true;
			// For most steps the closing action hides the dialog, sets the BattleManager flags for
			// the next task, and moves and rotates the pointer. Several steps also swap bg for a
			// task overlay, which the next startTyutori call turns back.
			if (no == 0)
			{
				BattleManager.getInstance().setAttackFlg(true);
				BattleManager.getInstance().setTapFlg(true);
				hideMessage();
				transform.FindChild("Canvas").FindChild("yubi").gameObject.SetActive(true);
				transform.FindChild("Canvas").FindChild("yubi").transform.localRotation = Quaternion.Euler(0, 0, 180);
				transform.FindChild("Canvas").FindChild("yubi").transform.localPosition = new Vector2(-180, 280);
			}
			else if (no == 1)
			{
				BattleManager.getInstance().setTapFlg(true);
				hideMessage();
				transform.FindChild("Canvas").FindChild("yubi").gameObject.SetActive(true);
				transform.FindChild("Canvas").FindChild("yubi").transform.localRotation = Quaternion.Euler(0, 0, 180);
				// In step 1 the pointer follows the position that getFirstCoinPos returns, not a
				// fixed point.
				transform.FindChild("Canvas").FindChild("yubi").transform.localPosition = BattleManager.getInstance().getFirstCoinPos();
			}
			else if (no == 2)
			{
				transform.FindChild("Canvas").FindChild("yubi").gameObject.SetActive(true);
				transform.FindChild("Canvas").FindChild("yubi").transform.localRotation = Quaternion.Euler(0, 0, 180);
				transform.FindChild("Canvas").FindChild("yubi").transform.localPosition = new Vector2(-180, 280);
				BattleManager.getInstance().setAttackFlg(true);
				BattleManager.getInstance().setTapFlg(true);
				hideMessage();
			}
			else if (no == 3)
			{
				transform.FindChild("Canvas").FindChild("yubi").gameObject.SetActive(true);
				transform.FindChild("Canvas").FindChild("yubi").transform.localRotation = Quaternion.Euler(0, 0, 180);
				transform.FindChild("Canvas").FindChild("yubi").transform.localPosition = new Vector2(-260, -360);
				BattleManager.getInstance().setAttackFlg(false);
				BattleManager.getInstance().setTapFlg(true);
				hideMessage();
				// bg is switched off here and bgMenuHime is switched on. Step 4 later reverses
				// this before it shows its own text.
				gameObject.transform.FindChild("Canvas").FindChild("bg").gameObject.SetActive(false);
				gameObject.transform.FindChild("Canvas").FindChild("bgMenuHime").gameObject.SetActive(true);
			}
			else if (no == 4)
			{
				transform.FindChild("Canvas").FindChild("yubi").gameObject.SetActive(true);
				transform.FindChild("Canvas").FindChild("yubi").transform.localRotation = Quaternion.Euler(0, 0, -90);
				transform.FindChild("Canvas").FindChild("yubi").transform.localPosition = new Vector2(100, -200);
				BattleManager.getInstance().setAttackFlg(false);
				BattleManager.getInstance().setTapFlg(true);
				hideMessage();
				gameObject.transform.FindChild("Canvas").FindChild("bg").gameObject.SetActive(false);
				gameObject.transform.FindChild("Canvas").FindChild("bgLvHime").gameObject.SetActive(true);
			}
			else if (no == 5)
			{
				transform.FindChild("Canvas").FindChild("yubi").gameObject.SetActive(true);
				transform.FindChild("Canvas").FindChild("yubi").transform.localRotation = Quaternion.Euler(0, 0, 180);
				transform.FindChild("Canvas").FindChild("yubi").transform.localPosition = new Vector2(-130, -360);
				BattleManager.getInstance().setAttackFlg(false);
				BattleManager.getInstance().setTapFlg(true);
				hideMessage();
				gameObject.transform.FindChild("Canvas").FindChild("bg").gameObject.SetActive(false);
				gameObject.transform.FindChild("Canvas").FindChild("bgMenuNakama").gameObject.SetActive(true);
			}
			else if (no == 6)
			{
				transform.FindChild("Canvas").FindChild("yubi").gameObject.SetActive(true);
				transform.FindChild("Canvas").FindChild("yubi").transform.localRotation = Quaternion.Euler(0, 0, -90);
				transform.FindChild("Canvas").FindChild("yubi").transform.localPosition = new Vector2(100, -200);
				BattleManager.getInstance().setAttackFlg(false);
				BattleManager.getInstance().setTapFlg(true);
				hideMessage();
				gameObject.transform.FindChild("Canvas").FindChild("bg").gameObject.SetActive(false);
				gameObject.transform.FindChild("Canvas").FindChild("bgLvHime").gameObject.SetActive(true);
			}
			else if (no == 7)
			{
				transform.FindChild("Canvas").FindChild("yubi").gameObject.SetActive(true);
				transform.FindChild("Canvas").FindChild("yubi").transform.localRotation = Quaternion.Euler(0, 0, 180);
				transform.FindChild("Canvas").FindChild("yubi").transform.localPosition = new Vector2(-130, -360);
				BattleManager.getInstance().setAttackFlg(false);
				BattleManager.getInstance().setTapFlg(true);
				hideMessage();
				gameObject.transform.FindChild("Canvas").FindChild("bg").gameObject.SetActive(false);
				gameObject.transform.FindChild("Canvas").FindChild("bgMenuNakama").gameObject.SetActive(true);
			}
			else if (no == 9)
			{

				BattleManager.getInstance().setAttackFlg(false);
				BattleManager.getInstance().setTapFlg(true);
				hideMessage();
				gameObject.transform.FindChild("Canvas").FindChild("bg").gameObject.SetActive(false);
				gameObject.transform.FindChild("Canvas").FindChild("bgMenuNakama").gameObject.SetActive(true);

				transform.FindChild("Canvas").FindChild("yubi").gameObject.SetActive(true);
				transform.FindChild("Canvas").FindChild("yubi").transform.localRotation = Quaternion.Euler(0, 0, 180);
				transform.FindChild("Canvas").FindChild("yubi").transform.localPosition = new Vector2(-130, -360);
			}
			else if (no == 10)
			{
				BattleManager.getInstance().setAttackFlg(false);
				BattleManager.getInstance().setTapFlg(true);
				hideMessage();
				gameObject.transform.FindChild("Canvas").FindChild("bg").gameObject.SetActive(false);
				gameObject.transform.FindChild("Canvas").FindChild("bgMenuNakama").gameObject.SetActive(false);
				gameObject.transform.FindChild("Canvas").FindChild("bgSkill").gameObject.SetActive(true);

				transform.FindChild("Canvas").FindChild("yubi").gameObject.SetActive(true);
				transform.FindChild("Canvas").FindChild("yubi").transform.localRotation = Quaternion.Euler(0, 0, 180);
				transform.FindChild("Canvas").FindChild("yubi").transform.localPosition = new Vector2(-240, -130);
			}
			else if (no == 11)
			{
				BattleManager.getInstance().setAttackFlg(true);
				BattleManager.getInstance().setTapFlg(true);
				hideMessage();
				BattleManager.getInstance().enemy_taosenai_flg = false;
				gameObject.transform.FindChild("Canvas").FindChild("bg").gameObject.SetActive(false);
				// Writes 50 to the save data's tyutori_no. This is the end of the tutorial run by
				// steps 0 to 11.
				BattleManager.getInstance().getSaveData().tyutori_no = 50;
				BattleManager.getInstance().showIdKakunin();
				// The component's object is removed once the last step ends. Any later
				// startTyutori call needs a new instance.
				Destroy(gameObject);

			}
			else if (no == 51)
			{
				BattleManager.getInstance().setAttackFlg(true);
				BattleManager.getInstance().setTapFlg(true);
				BattleManager.getInstance().enemy_taosenai_flg = false;
				hideMessage();
				Destroy(gameObject);
			}
			else if (no == 52)
			{
				BattleManager.getInstance().setAttackFlg(true);
				BattleManager.getInstance().setTapFlg(true);
				BattleManager.getInstance().enemy_taosenai_flg = false;
				hideMessage();
				BattleManager.getInstance().setMenuNon();
				Destroy(gameObject);
			}
			else if (no == 55)
			{
				BattleManager.getInstance().setAttackFlg(true);
				BattleManager.getInstance().setTapFlg(true);
				BattleManager.getInstance().enemy_taosenai_flg = false;
				// Writes 100 to tyutori_no, where step 11 writes 50.
				BattleManager.getInstance().getSaveData().tyutori_no = 100;
				BattleManager.getInstance().setMenuNon();
				hideMessage();
				Destroy(gameObject);
			}


		}
		else
		{
			currentText = scenarios[currentLine];
			// The reveal time grows with the line length. For example, a 40-character line takes
			// 40 * 0.05 = 2.0 s.
			timeUntilDisplay = currentText.Length * intervalForCharacterDisplay;
			timeElapsed = Time.time;
			currentLine++;
			// currentLine now points at the next entry, which may be "@". Resetting
			// lastUpdateCharacter makes the next Update redraw the text from 0 characters.
			lastUpdateCharacter = -1;
		}
	}

	/// <summary>
	/// The comparison is strict, so a line counts as complete only once Time.time has passed its
	/// reveal end.
	/// </summary>
	public bool IsCompleteDisplayText
	{
		get { return Time.time > timeElapsed + timeUntilDisplay; }
	}
	/// <summary>
	/// Hides this object and calls nextEnemy on BattleManager. Reactivation comes through
	/// showStory.
	/// </summary>
	public void endStory()
	{
		gameObject.SetActive(false);
		BattleManager.getInstance().nextEnemy();
	}
	/// <summary>
	/// Clearing text_end_flg is what lets Update start typing. It must come before showStory, which
	/// does not clear the flag itself.
	/// </summary>
	public void showMessage()
	{
		text_end_flg = false;
		gameObject.transform.FindChild("Canvas").FindChild("meido").gameObject.SetActive(true);
		gameObject.transform.FindChild("Canvas").FindChild("frame").gameObject.SetActive(true);
		// The bg image is tinted semi-transparent black while the dialog is shown. hideMessage
		// sets the alpha back to 0.
		gameObject.transform.FindChild("Canvas").FindChild("bg").GetComponent<Image>().color = new Color(0, 0, 0, 0.2509804f);
	}

	/// <summary>
	/// Keeps bg active but makes it fully transparent, so an active bg still covers the screen.
	/// </summary>
	public void hideMessage()
	{
		gameObject.transform.FindChild("Canvas").FindChild("meido").gameObject.SetActive(false);
		gameObject.transform.FindChild("Canvas").FindChild("frame").gameObject.SetActive(false);
		gameObject.transform.FindChild("Canvas").FindChild("bg").GetComponent<Image>().color = new Color(0, 0, 0, 0);
	}
	/// <summary>
	/// Hides the pointer object, which startTyutori and SetNextLine otherwise leave visible after
	/// positioning it.
	/// </summary>
	public void hideYubi()
	{
		transform.FindChild("Canvas").FindChild("yubi").gameObject.SetActive(false);
	}
}
