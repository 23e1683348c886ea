/*
 * A confirm dialog that spends rings to summon items many times at once. Start writes the prompt
 * in the player's language, blocks taps through the battle manager, and slides the panel in,
 * allowing taps again when the slide ends. okTap runs every summon in one go, refreshes the battle
 * screens, saves, and turns the dialog into a result list whose ok button then closes it. noTap
 * closes the dialog only before any summon has run.
 */
using UnityEngine;
using UnityEngine.UI;

//*********************************
// 全力召喚の確認（転生リングで召喚できるだけまとめて召喚する）
//*********************************
public class ZenryokuKakunin : MonoBehaviour
{
	private bool tap_flg;
	private bool kekka_flg;

	void Start()
	{
		BattleManager bm = BattleManager.getInstance();
		Transform obj = transform.FindChild("Canvas").FindChild("obj");
		if (bm.getSaveData().gengo_kbn == 1)
		{
			// getHituyouKakeraCnt3 is the ring total shown, and getHituyouKakeraCnt2 is the summon
			// count that okTap also uses as its loop count.
			obj.FindChild("info").GetComponent<Text>().text = "転生リングを" + bm.getHituyouKakeraCnt3() + "個使って\nアイテムを" + bm.getHituyouKakeraCnt2() + "回召喚しますか？";
			obj.FindChild("ok").FindChild("Text").GetComponent<Text>().text = "召喚する";
			obj.FindChild("no").FindChild("Text").GetComponent<Text>().text = "やめる";
		}
		else
		{
			obj.FindChild("info").GetComponent<Text>().text = "Use " + bm.getHituyouKakeraCnt3() + " reincarnation rings\nto summon " + bm.getHituyouKakeraCnt2() + " items?";
			obj.FindChild("ok").FindChild("Text").GetComponent<Text>().text = "Summon";
			obj.FindChild("no").FindChild("Text").GetComponent<Text>().text = "Cancel";
		}

		// Taps stay blocked until startEnd runs at the end of the slide-in, so okTap and noTap
		// ignore taps during the animation.
		bm.setTapFlg(false);
		obj.GetComponent<CanvasGroup>().alpha = 0;
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.2f, "onupdate", "fade"));
		iTween.MoveTo(obj.gameObject, iTween.Hash("time", 0.3f, "y", 50, "easeType", iTween.EaseType.easeOutBack, "oncomplete", "startEnd", "oncompletetarget", gameObject));
	}

	public void okOnClick()
	{
		Util.onButtonClick(ref tap_flg, transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject);
	}

	public void okUnClick()
	{
		Util.unButtonClick(ref tap_flg, transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject);
	}

	public void noOnClick()
	{
		Util.onButtonClick(ref tap_flg, transform.FindChild("Canvas").FindChild("obj").FindChild("no").gameObject);
	}

	public void noUnClick()
	{
		Util.unButtonClick(ref tap_flg, transform.FindChild("Canvas").FindChild("obj").FindChild("no").gameObject);
	}

	// 召喚する（結果を出したあとは閉じる）
	public void okTap()
	{
		BattleManager bm = BattleManager.getInstance();
		// The global tap flag is false while the dialog slides in or out, so taps at those times
		// do nothing.
		if (!bm.getTapFlg())
		{
			return;
		}
		bm.playSe(0);
		// A second ok tap, made after the results are shown, closes the dialog through closeEnd2.
		if (kekka_flg)
		{
			close("closeEnd2");
			return;
		}
		// kekka_flg is set before summoning so that any later ok tap closes the dialog instead of
		// summoning again.
		kekka_flg = true;
		bm.transform.FindChild("Gatya").GetComponent<Gatya>().hideZenryokuGatya();

		// GatyaStart と同じく1回ずつ召喚する（演出なし）
		bool jp = bm.getSaveData().gengo_kbn == 1;
		string kekka = jp ? "召喚結果" : "Summon results";
		// Each pass draws one item, charges the per-summon ring cost, raises that item's level,
		// and appends a result line. The menu entry is added only when the level becomes 1.
		// Example: a new item drawn twice shows Lv:1 and then Lv:2.
		for (int i = bm.getHituyouKakeraCnt2(); i > 0; i--)
		{
			int no = bm.getGatyaDropNo();
			bm.addKakera(-bm.getHituyouKakeraCnt());
			bm.getSaveData().item_lv[no]++;
			if (bm.getItemLv(no) == 1)
			{
				bm.addItemMenu(no);
			}
			bm.setItemMenu(no);
			kekka += "\n" + (jp ? Util.ITEM_INFO_JP[no, 0] : Util.ITEM_INFO_ENG[no, 0]) + " Lv:" + bm.getItemLv(no);
		}
		// Effect parameters and menus are refreshed once after the loop rather than after each
		// summon, and then the state is saved.
		bm.setKoukaParam();
		bm.setItemInfo();
		bm.setHituyouKakeraCnt();
		bm.setHimeMenuAll();
		bm.setNakamaMenuAll();
		bm.saveComit();

		Transform obj = transform.FindChild("Canvas").FindChild("obj");
		obj.FindChild("info").GetComponent<Text>().text = kekka;
		obj.FindChild("ok").FindChild("Text").GetComponent<Text>().text = jp ? "閉じる" : "Close";
		// Hiding the no button leaves Close as the only choice.
		obj.FindChild("no").gameObject.SetActive(false);
	}

	// やめる（召喚の確認に戻る）
	public void noTap()
	{
		// Cancel works only before the results are shown.
		if (BattleManager.getInstance().getTapFlg() && !kekka_flg)
		{
			BattleManager.getInstance().playSe(0);
			close("closeEnd");
		}
	}

	private void close(string end)
	{
		BattleManager.getInstance().setTapFlg(false);
		iTween.ValueTo(gameObject, iTween.Hash("delay", 0.1f, "from", 1f, "to", 0f, "time", 0.2f, "onupdate", "fade"));
		// Slides the panel out and then calls the named end method: closeEnd restores taps and
		// destroys the dialog, while closeEnd2 hands back to Gatya.
		iTween.MoveTo(transform.FindChild("Canvas").FindChild("obj").gameObject, iTween.Hash("time", 0.3f, "y", 1040, "easeType", iTween.EaseType.easeInBack, "oncomplete", end, "oncompletetarget", gameObject));
	}

	public void fade(float f)
	{
		transform.FindChild("Canvas").FindChild("obj").GetComponent<CanvasGroup>().alpha = f;
	}

	public void startEnd()
	{
		BattleManager.getInstance().setTapFlg(true);
	}

	public void closeEnd()
	{
		BattleManager.getInstance().setTapFlg(true);
		Destroy(gameObject);
	}

	// バトルに戻る
	public void closeEnd2()
	{
		// Lets Gatya finish its own closing before this dialog is destroyed.
		BattleManager.getInstance().transform.FindChild("Gatya").GetComponent<Gatya>().hideGatyaKakuninEnd();
		Destroy(gameObject);
	}
}
