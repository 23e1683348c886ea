/*
 * Shows a confirmation panel for dismantling one item. setParam fills the texts for the chosen
 * item number and locks tapping and attacking. showStart and showEnd fade the panel in and unlock
 * taps. okTap zeroes the item's level, pays out rings and refreshes every dependent stat and menu,
 * and hideEnd restores both flags and destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;

//*********************************
// アイテム解体確認
//*********************************
public class ItemInfo : MonoBehaviour
{
	private int no;			// アイテム番号
	/// <summary>
	/// Pressed state shared by the ok and no buttons, passed by ref to Util's press helpers.
	/// </summary>
	private bool tap_flg;

	void Start()
	{
	}

	// 解体で手に入る転生リング（レベル1つにつき30個）
	public int getRing()
	{
		// Ring count is the item's current level times the per-level base, so a level 3 item
		// yields three times the base and a level 0 item yields none.
		return BattleManager.getInstance().getItemLv(no) * Const.ITEM_GET_KAKERA_KIHON;
	}

	public void setParam(int item_no)
	{
		no = item_no;
		Transform bg = transform.FindChild("Canvas").FindChild("info_bg");
		if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
		{
			bg.FindChild("title").GetComponent<Text>().text = "解体確認";
			bg.FindChild("name").GetComponent<Text>().text = Util.ITEM_INFO_JP[no, 0] + " Lv." + BattleManager.getInstance().getItemLv(no);
			bg.FindChild("kekka").GetComponent<Text>().text = "解体すると転生リングを" + getRing() + "個入手します。\nアイテムは無くなります。";
			bg.FindChild("ok").FindChild("Text").GetComponent<Text>().text = "解体";
			bg.FindChild("no").FindChild("Text").GetComponent<Text>().text = "キャンセル";
		}
		else
		{
			bg.FindChild("title").GetComponent<Text>().text = "Dest Confirm";
			bg.FindChild("name").GetComponent<Text>().text = Util.ITEM_INFO_ENG[no, 0] + " Lv." + BattleManager.getInstance().getItemLv(no);
			bg.FindChild("kekka").GetComponent<Text>().text = "Destroy it to get " + getRing() + " rings.\nThe item will be lost.";
			bg.FindChild("ok").FindChild("Text").GetComponent<Text>().text = "Destroy";
			bg.FindChild("no").FindChild("Text").GetComponent<Text>().text = "Cancel";
		}
		bg.FindChild("info").GetComponent<Text>().text = BattleManager.getInstance().getItemInfo(no);
		bg.FindChild("icon").GetComponent<Image>().sprite = BattleManager.getInstance().item_sp[no];

		// Taps come back at showEnd, but attacks only at hideEnd.
		BattleManager.getInstance().setTapFlg(false);
		BattleManager.getInstance().setAttackFlg(false);
		Util.showInfoBg(gameObject);
	}

	public void showStart(float f)
	{
		transform.FindChild("Canvas").FindChild("info_bg").GetComponent<CanvasGroup>().alpha = f;
	}

	public void showEnd()
	{
		BattleManager.getInstance().setTapFlg(true);
	}

	// 解体する
	public void okTap()
	{
		if (BattleManager.getInstance().getTapFlg())
		{
			BattleManager bm = BattleManager.getInstance();
			// The reward must be read before the level is zeroed below, because getRing multiplies
			// by that level and would return 0 afterwards.
			int ring = getRing();
			bm.getSaveData().item_lv[no] = 0;
			bm.delItemMenu(no);
			bm.addKakera(ring);
			// Effects, ring costs, menus and the tap damage label are recomputed after the level
			// change so they no longer count the item, and only then is the state saved.
			bm.setKoukaParam();
			bm.setHituyouKakeraCnt();
			bm.setHimeMenuAll();
			bm.setNakamaMenuAll();
			bm.showTapDamage();
			bm.saveComit();
			bm.playSe(9);
			Util.hideInfoBg(gameObject);
		}
	}

	// キャンセル
	public void noTap()
	{
		if (BattleManager.getInstance().getTapFlg())
		{
			BattleManager.getInstance().playSe(0);
			Util.hideInfoBg(gameObject);
		}
	}

	public void hideEnd()
	{
		BattleManager.getInstance().setTapFlg(true);
		BattleManager.getInstance().setAttackFlg(true);
		Destroy(gameObject);
	}

	public void onOkClick()
	{
		Util.onButtonClick(ref tap_flg, transform.FindChild("Canvas").FindChild("info_bg").FindChild("ok").gameObject);
	}

	public void unOkClick()
	{
		Util.unButtonClick(ref tap_flg, transform.FindChild("Canvas").FindChild("info_bg").FindChild("ok").gameObject);
	}

	public void onNoClick()
	{
		Util.onButtonClick(ref tap_flg, transform.FindChild("Canvas").FindChild("info_bg").FindChild("no").gameObject);
	}

	public void unNoClick()
	{
		Util.unButtonClick(ref tap_flg, transform.FindChild("Canvas").FindChild("info_bg").FindChild("no").gameObject);
	}
}
