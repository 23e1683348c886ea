/*
 * Scrolls an opening caption up the screen, then fades the canvas out and starts the prologue
 * story. Start shows the background and hides the text, and calls startTerop at once when the save
 * data's name flag is nonzero; otherwise startTerop waits for an outside call. start_flg and
 * end_flg make each stage run only once, in order: the scroll's completion or a skip leads to
 * endTerop, and its fade ends in startPrologue.
 */
using UnityEngine;
using UnityEngine.UI;

//*********************************
// 初回起動のオープニングテロップ → プロローグ
//*********************************
public class Terop : MonoBehaviour
{
	private bool start_flg;
	private bool end_flg;

	private string terop_jp = "ここは精霊に守られた\nフェアリア王国。\n\n千年の平和は\n突然現れた魔王軍によって\n破られた。\n\n勇者は旅立ったまま戻らず\n騎士団も遠征中。\n\nそのとき\n一人の姫が立ち上がった――";
	private string terop_eng = "This is the Kingdom of Fairia,\nprotected by the spirits.\n\nA thousand years of peace\nwere broken by\nthe Demon King's army.\n\nThe hero never returned\nand the knights were away.\n\nThen\none princess stood up...";

	void Start()
	{
		transform.FindChild("Canvas").FindChild("bg").gameObject.SetActive(true);
		if (!start_flg)
		{
			transform.FindChild("Canvas").FindChild("Text").gameObject.SetActive(false);
		}
		// 名前が決まっていれば名前入力を待たない
		if (BattleManager.getInstance().getSaveData().user_name_flg != 0)
		{
			startTerop();
		}
	}

	public void startTerop()
	{
		if (start_flg)
		{
			return;
		}
		start_flg = true;
		BattleManager.getInstance().setTapFlg(false);
		BattleManager.getInstance().setAttackFlg(false);

		Transform text = transform.FindChild("Canvas").FindChild("Text");
		// gengo_kbn 1 picks the Japanese text; any other value picks English.
		text.GetComponent<Text>().text = BattleManager.getInstance().getSaveData().gengo_kbn == 1 ? terop_jp : terop_eng;
		text.position = new Vector2(0, -700);
		text.gameObject.SetActive(true);
		// The text moves linearly from y -700 to 700 over 16 seconds, then calls endTerop on this
		// object.
		iTween.MoveTo(text.gameObject, iTween.Hash("time", 16f, "y", 700, "easeType", iTween.EaseType.linear, "oncomplete", "endTerop", "oncompletetarget", gameObject));
	}

	// スキップ
	public void skipTap()
	{
		if (start_flg && !end_flg)
		{
			BattleManager.getInstance().playSe(0);
			// Stopping the move keeps its completion from calling endTerop a second time.
			iTween.Stop(transform.FindChild("Canvas").FindChild("Text").gameObject);
			endTerop();
		}
	}

	public void endTerop()
	{
		if (end_flg)
		{
			return;
		}
		end_flg = true;
		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 1f, "onupdate", "fade", "oncomplete", "startPrologue", "oncompletetarget", gameObject));
	}

	public void fade(float f)
	{
		transform.FindChild("Canvas").GetComponent<CanvasGroup>().alpha = f;
	}

	// プロローグ（ストーリー0）を始める
	public void startPrologue()
	{
		BattleManager.getInstance().showStory(0, false);
		// 名前の再入力でstartTeropが呼ばれても良いように消さずに隠す
		gameObject.SetActive(false);
	}
}
