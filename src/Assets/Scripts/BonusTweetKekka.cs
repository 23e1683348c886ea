/*
 * Shows the result of a share. startKekka grants 50 Princess Stones, or a once-a-day notice for a
 * kbn 2 share still on cooldown. Tapping and attacking stay locked until the panel has faded in
 * and out, and hideEnd restores both flags and destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;

//*********************************
// シェアボーナス結果
//*********************************
public class BonusTweetKekka : MonoBehaviour
{
	private const int BONUS_DAIA = 50;	// ショップのSNSボーナスと同じ
	private bool tap_flg;

	void Start()
	{
	}

	// kbn 0:SNSボーナス 1:仲間参戦のシェア 2:プリンセスチャンスのシェア
	public void startKekka(int kbn)
	{
		BattleManager bm = BattleManager.getInstance();
		bool jp = bm.getSaveData().gengo_kbn == 1;
		bool ok = true;
		// Only kbn 2 checks and stamps the cooldown here; other kinds always grant the bonus.
		if (kbn == 2)
		{
			// 24時間に1回
			ok = bm.getTwitterTimeCool() <= 0;
			if (ok)
			{
				// Stamped at grant time, so the next kbn 2 share within the cooldown gets the
				// notice.
				bm.getSaveData().twtter_time = bm.now_time;
			}
		}
		Transform bg = transform.FindChild("Canvas").FindChild("info_bg");
		bg.FindChild("title").FindChild("Text").GetComponent<Text>().text = jp ? "シェアボーナス" : "Share bonus";
		if (ok)
		{
			// Stones are credited as the panel opens, before OK is pressed.
			bm.addDaia(BONUS_DAIA);
			bg.FindChild("bg2").FindChild("Text").GetComponent<Text>().text = jp ? "プリンセスストーンゲット！！" : "Princess Stone Get!";
			bg.FindChild("bg2").FindChild("Text2").GetComponent<Text>().text = "+" + BONUS_DAIA;
		}
		else
		{
			bg.FindChild("bg2").FindChild("Text").GetComponent<Text>().text = jp ? "ボーナスは1日1回です" : "Bonus is once a day";
			bg.FindChild("bg2").FindChild("Text2").GetComponent<Text>().text = string.Empty;
		}

		// Taps come back at showEnd, attacks only at hideEnd.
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

	public void okTap()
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
		Util.onButtonClick(ref tap_flg, transform.FindChild("Canvas").FindChild("info_bg").FindChild("Ok").gameObject);
	}

	public void unOkClick()
	{
		Util.unButtonClick(ref tap_flg, transform.FindChild("Canvas").FindChild("info_bg").FindChild("Ok").gameObject);
	}
}
