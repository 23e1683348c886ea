/*
 * Announces a newly joined ally, plays its join voice and offers a share button. Share, close and
 * the three-second timer used during the tutorial all go through hide, which runs only once. If
 * the player shared, the share path keeps control of the tap and attack flags and may stamp the
 * cooldown and open the bonus result; otherwise hideEnd restores them. hideEnd always switches the
 * screen mode to 1 and destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;

//*********************************
// 仲間参戦（シェアでボーナス）
//*********************************
public class BonusTweet : MonoBehaviour
{
	public Sprite[] nakama_sp = new Sprite[14];
	private int no;
	private bool tap_flg;
	private bool share_flg;
	/// <summary>
	/// Set by hide so the close animation starts only once, whichever of the timer, share or close
	/// comes first.
	/// </summary>
	private bool hide_flg;

	void Start()
	{
	}

	public void startBonusTweet(int nakama_no)
	{
		no = nakama_no;
		BattleManager bm = BattleManager.getInstance();
		bool jp = bm.getSaveData().gengo_kbn == 1;
		Transform bg = transform.FindChild("Canvas").FindChild("info_bg");

		bg.FindChild("title").GetComponent<Text>().text = jp ? "仲間が参戦！" : "New Ally!";
		bg.FindChild("chara").GetComponent<Image>().sprite = nakama_sp[no];
		string name = bm.getNakamaName(no);
		// Japanese names get the rank title in front unless the name already equals it.
		if (jp && Util.NAKAMA_RANK_STR_JP[no, 0] != name)
		{
			name = Util.NAKAMA_RANK_STR_JP[no, 0] + " " + name;
		}
		bg.FindChild("name").GetComponent<Text>().text = jp ? name + "が戦闘に参加！" : name + " joined the battle!";
		// The reward wording appears only when the share cooldown has run out.
		if (bm.getTwitterTimeCool() <= 0)
		{
			bg.FindChild("tweet").FindChild("Text").GetComponent<Text>().text = jp ? "シェアでプリンセスストーン50個" : "Share: Princess Stone +50";
		}
		else
		{
			bg.FindChild("tweet").FindChild("Text").GetComponent<Text>().text = jp ? "シェアする" : "Share";
		}
		bg.FindChild("ok").FindChild("Text").GetComponent<Text>().text = jp ? "閉じる" : "Close";

		// 参戦ボイス
		bm.playVoice(1, no + 1, 0, 5);

		Util.showInfoBg(gameObject);

		// チュートリアル中はシェアを出さずに自動で閉じる
		if (bm.getSaveData().tyutori_no < 50)
		{
			bg.FindChild("tweet").gameObject.SetActive(false);
			StartCoroutine(autoHide());
		}
	}

	System.Collections.IEnumerator autoHide()
	{
		yield return new WaitForSeconds(3f);
		hide();
	}

	public void showStart(float f)
	{
		transform.FindChild("Canvas").FindChild("info_bg").GetComponent<CanvasGroup>().alpha = f;
	}

	public void showEnd()
	{
		BattleManager.getInstance().setTapFlg(true);
	}

	// シェアする
	public void tweetTap()
	{
		BattleManager bm = BattleManager.getInstance();
		if (bm.getTapFlg() && !hide_flg)
		{
			// Set before hide so hideEnd leaves the flags to the share path.
			share_flg = true;
			hide();
			bm.bonusSns(no);
			// The cooldown is stamped with now_time only when it had expired, and only then is the
			// result panel shown.
			if (bm.getTwitterTimeCool() <= 0)
			{
				bm.getSaveData().twtter_time = bm.now_time;
				bm.showBonusTweetKekka();
			}
		}
	}

	// 閉じる
	public void okTap()
	{
		if (BattleManager.getInstance().getTapFlg() && !hide_flg)
		{
			BattleManager.getInstance().playSe(0);
			hide();
		}
	}

	private void hide()
	{
		if (hide_flg)
		{
			return;
		}
		hide_flg = true;
		Util.hideInfoBg(gameObject);
	}

	public void hideEnd()
	{
		BattleManager.getInstance().setGamenMode(1);
		// シェアした場合はシェア処理が操作を戻す
		if (!share_flg)
		{
			BattleManager.getInstance().setTapFlg(true);
			BattleManager.getInstance().setAttackFlg(true);
		}
		Destroy(gameObject);
	}

	public void onTweetClick()
	{
		Util.onButtonClick(ref tap_flg, transform.FindChild("Canvas").FindChild("info_bg").FindChild("tweet").gameObject);
	}

	public void unTweetClick()
	{
		Util.unButtonClick(ref tap_flg, transform.FindChild("Canvas").FindChild("info_bg").FindChild("tweet").gameObject);
	}

	public void onOkClick()
	{
		Util.onButtonClick(ref tap_flg, transform.FindChild("Canvas").FindChild("info_bg").FindChild("ok").gameObject);
	}

	public void unOkClick()
	{
		Util.unButtonClick(ref tap_flg, transform.FindChild("Canvas").FindChild("info_bg").FindChild("ok").gameObject);
	}
}
