/*
 * Displays a present dialog on the settings screen. setParam credits cnt Princess Stones at once
 * and shows either the message or a no-present notice. The OK button fades the dialog out, and
 * hideEnd returns tap control and refreshes the settings alert.
 */
using UnityEngine;
using UnityEngine.UI;

//*********************************
// 運営からのプレゼント（設定画面）
//*********************************
public class Bonus : MonoBehaviour
{
	private bool tap_flg;

	void Start()
	{
	}

	// ok_flg:種別(game_def kbn3) cnt:プリンセスストーン数(0はプレゼントなし) str:メッセージ
	public void setParam(int ok_flg, int cnt, string str)
	{
		bool jp = BattleManager.getInstance().getSaveData().gengo_kbn == 1;
		Transform bg = transform.FindChild("Canvas").FindChild("info_bg");
		bg.FindChild("title").FindChild("Text").GetComponent<Text>().text = jp ? "プレゼント" : "Present";
		// The stones are added when the dialog opens, not when OK is pressed; a zero or negative
		// cnt shows the empty notice and grants nothing.
		if (cnt > 0)
		{
			BattleManager.getInstance().addDaia(cnt);
			// A null or empty message falls back to the default text.
			bg.FindChild("bg2").FindChild("Text").GetComponent<Text>().text = string.IsNullOrEmpty(str) ? (jp ? "プリンセスストーンゲット！！" : "Princess Stone Get!") : str;
			bg.FindChild("bg2").FindChild("Text2").GetComponent<Text>().text = "+" + cnt;
		}
		else
		{
			bg.FindChild("bg2").FindChild("Text").GetComponent<Text>().text = jp ? "プレゼントはありません" : "No presents";
			bg.FindChild("bg2").FindChild("Text2").GetComponent<Text>().text = string.Empty;
		}

		// Taps stay locked until showEnd runs.
		BattleManager.getInstance().setTapFlg(false);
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
		// 設定画面に戻るので攻撃は止めたまま
		BattleManager.getInstance().setTapFlg(true);
		BattleManager.getInstance().checkSettingAlert();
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
