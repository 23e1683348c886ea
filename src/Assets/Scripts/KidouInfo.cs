/*
 * Shows a startup notice with text, an optional image for kind 0 and an optional link button,
 * locking taps and attacks while open. okTap opens the notice's URL without closing; closeTap
 * fades the panel out. When a kind 1 notice closes and another notice is still pending, hideEnd
 * reuses the same panel for kind 0 instead of destroying it.
 */
using UnityEngine;
using UnityEngine.UI;

//*********************************
// 起動時のお知らせ（game_def kbn 20 / 30）
//*********************************
public class KidouInfo : MonoBehaviour
{
	private int kbn;		// 0:お知らせ(画像あり) 1:お知らせ2
	private bool tap_flg;

	void Start()
	{
	}

	public void setParam(int wkbn)
	{
		kbn = wkbn;
		BattleManager bm = BattleManager.getInstance();
		Transform bg = transform.FindChild("Canvas").FindChild("info_bg");

		bg.FindChild("title").GetComponent<Text>().text = bm.getSaveData().gengo_kbn == 1 ? "お知らせ" : "Information";
		bg.FindChild("Text").GetComponent<Text>().text = bm.getKidouInfoStr(kbn);
		Sprite sp = bm.getDbSprite();
		// The image shows only for kind 0 and only when a sprite was loaded.
		bg.FindChild("image").gameObject.SetActive(kbn == 0 && sp != null);
		if (kbn == 0 && sp != null)
		{
			bg.FindChild("image").GetComponent<Image>().sprite = sp;
		}
		// The link button is hidden when the notice has no URL.
		bg.FindChild("ok").gameObject.SetActive(!string.IsNullOrEmpty(bm.getKidouInfoUrl(kbn)));
		bg.FindChild("ok").FindChild("Text").GetComponent<Text>().text = bm.getKidouInfoButtonStr(kbn);
		bg.FindChild("close").FindChild("Text").GetComponent<Text>().text = bm.getSaveData().gengo_kbn == 1 ? "閉じる" : "Close";

		// Places the panel at y 980 before the fade.
		bg.position = new Vector2(bg.position.x, 980);
		bm.setTapFlg(false);
		bm.setAttackFlg(false);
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

	// ボタンのURLを開く
	public void okTap()
	{
		if (BattleManager.getInstance().getTapFlg())
		{
			BattleManager.getInstance().playSe(0);
			Application.OpenURL(BattleManager.getInstance().getKidouInfoUrl(kbn));
		}
	}

	// 閉じる
	public void closeTap()
	{
		if (BattleManager.getInstance().getTapFlg())
		{
			BattleManager.getInstance().playSe(0);
			Util.hideInfoBg(gameObject);
		}
	}

	public void hideEnd()
	{
		// setParam locks the flags again and shows the panel anew, so they are left untouched
		// here.
		if (kbn == 1 && BattleManager.getInstance().getKidouInfoKbn() > 0)
		{
			// 続けてもう1件のお知らせ
			setParam(0);
			return;
		}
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

	public void onCloseClick()
	{
		Util.onButtonClick(ref tap_flg, transform.FindChild("Canvas").FindChild("info_bg").FindChild("close").gameObject);
	}

	public void unCloseClick()
	{
		Util.unButtonClick(ref tap_flg, transform.FindChild("Canvas").FindChild("info_bg").FindChild("close").gameObject);
	}
}
