/*
 * Shows a purchase confirmation dialog for six shop items and carries out the chosen purchase
 * through the BattleManager singleton. setParam(wno) picks the item, sets its price in cnt and
 * fills the labels in Japanese or English according to gengo_kbn. hideInfo confirms: it runs that
 * item's effect, deducts cnt with addDaia and closes the dialog. hideInfo2 cancels without
 * charging. The press and release handlers only animate the buttons and share tap_flg, so setParam
 * must run before the confirm or cancel handlers read no and cnt.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopInfo : MonoBehaviour
{
	/// <summary>
	/// Item index 0–5 set by setParam; hideInfo and hideInfo2 branch on it.
	/// </summary>
	public int no;
	/// <summary>
	/// Set by any on*ButtonClick and cleared by any un*ButtonClick, so while one button is held the
	/// other press handlers do nothing.
	/// </summary>
	private bool tap_flg;
	/// <summary>
	/// Price of the current item: shown as "-cnt" and passed to addDaia(-cnt) when the purchase is
	/// confirmed.
	/// </summary>
	private int cnt;

	/// <summary>
	/// Reset to 0 by setParam and set to 1 only when item 1 is confirmed.
	/// </summary>
	public int hatudou;
	/// <summary>
	/// Prefab instantiated when item 1 is confirmed.
	/// </summary>
	public GameObject itigeki_def;

	// Use this for initialization
	void Start()
	{
	}

	public void setParam(int wno)
	{
		// gengo_kbn 1 selects the Japanese strings and any other value selects English; every
		// language check in this class uses this rule.
		if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
		{
			gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("no").FindChild("Text").GetComponent<Text>().text = "キャンセル";
		}
		else
		{
			gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("no").FindChild("Text").GetComponent<Text>().text = "Cancel";
		}

		hatudou = 0;

		no = wno;
		tap_flg = false;

		// If wno is outside 0–5, no branch matches, so s stays empty and cnt keeps whatever value
		// it held before.
		string s = string.Empty;
		if (no == 0)
		{
			if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
			{
				s = "王からの贈り物";
			}
			else
			{
				s = "Gift From King";
			}
			cnt = 150;
		}
		else if (no == 1)
		{
			// For item 1 this flag is raised as soon as the dialog opens, before any purchase, and
			// hideInfo2 lowers it again on cancel.
			BattleManager.getInstance().enemy_taosenai_flg = true;
			if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
			{
				s = "一撃必殺";
			}
			else
			{
				s = "Deathblow";
			}
			cnt = 50;
		}
		else if (no == 2)
		{
			if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
			{
				s = "祝福されし人差し指";
			}
			else
			{
				s = "Blessing fingers";
			}
			cnt = 100;
		}
		else if (no == 3)
		{
			if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
			{
				s = "幸運の招き猫";
			}
			else
			{
				s = "Lucky lucky cat";
			}
			cnt = 100;
		}
		else if (no == 4)
		{
			if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
			{
				s = "逆回りの懐中時計";
			}
			else
			{
				s = "Reverse watch";
			}
			cnt = 50;
		}
		else if (no == 5)
		{
			if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
			{
				s = "無重力の砂時計";
			}
			else
			{
				s = "Zero gravity hourglass";
			}
			cnt = 50;
		}

		if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
		{
			gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("kekka").GetComponent<Text>().text = "プリンセスストーンを消費して\n" + s + "を購入しますか？";
		}
		else
		{
			gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("kekka").GetComponent<Text>().text = "Use Princess Stone to buy an \n" + s + "?";
		}


		// For example, item 0 sets cnt to 150, so this label reads "-150".
		gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("Text").GetComponent<Text>().text = "-" + cnt.ToString();
	}

	/// <summary>
	/// Confirm handler that only acts while BattleManager.getTapFlg() is true. It runs the current
	/// item's branch, then plays a sound, charges cnt and closes the dialog.
	/// </summary>
	public void hideInfo()
	{
		if (BattleManager.getInstance().getTapFlg() == true)
		{
			if (no == 0)
			{
				BattleManager.getInstance().hideMenu(4);
				BattleManager.getInstance().popTakaraKakinStart();
				BattleManager.getInstance().setOkurimonoTime();
			}
			else if (no == 1)
			{
				BattleManager.getInstance().setGamenMode(2);
				hatudou = 1;
				BattleManager.getInstance().enemy_taosenai_flg = true;
				BattleManager.getInstance().hideMenu(4);
				Instantiate(itigeki_def);
			}
			else if (no == 2)
			{
				BattleManager.getInstance().hideMenu(4);
				// 60 * 60 = 3600 is passed as the duration; item 3 below passes the same value to
				// setBaiCoinTime.
				BattleManager.getInstance().setAutoTapTime(60 * 60);
				BattleManager.getInstance().playVoice(2, 0, Util.getKyaraVoiceStartNo(0) + 24, 1);
				// Writes 1 into voice_kbn at the same index as the voice that was just played;
				// items 3–5 follow the same pattern with their own offsets.
				BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(0) + 24] = 1;
			}
			else if (no == 3)
			{
				BattleManager.getInstance().hideMenu(4);
				BattleManager.getInstance().setBaiCoinTime(60 * 60);
				BattleManager.getInstance().playVoice(2, 0, Util.getKyaraVoiceStartNo(0) + 21, 1);
				BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(0) + 21] = 1;
			}
			else if (no == 4)
			{
				BattleManager.getInstance().hideMenu(4);
				BattleManager.getInstance().skillAllKaihuku();
				BattleManager.getInstance().playVoice(2, 0, Util.getKyaraVoiceStartNo(0) + 26, 1);
				BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(0) + 26] = 1;
			}
			else if (no == 5)
			{
				BattleManager.getInstance().hideMenu(4);
				BattleManager.getInstance().deadlyAllKaihuku();
				BattleManager.getInstance().playVoice(2, 0, Util.getKyaraVoiceStartNo(0) + 25, 1);
				BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(0) + 25] = 1;
			}
			BattleManager.getInstance().playSe(0);
			// Charges the price from the last setParam call. For example, item 2 calls
			// addDaia(-100).
			BattleManager.getInstance().addDaia(-cnt);
			BattleManager.getInstance().hideShopInfo();
		}
	}

	/// <summary>
	/// Cancel handler: it closes the dialog without charging and clears the flag that item 1 raised
	/// in setParam.
	/// </summary>
	public void hideInfo2()
	{
		if (BattleManager.getInstance().getTapFlg() == true)
		{
			if (no == 1)
			{
				BattleManager.getInstance().enemy_taosenai_flg = false;
			}
			BattleManager.getInstance().playSe(0);
			BattleManager.getInstance().hideShopInfo();
		}
	}

	public void onOkButtonClick()
	{
		if (BattleManager.getInstance().getTapFlg() == true && tap_flg == false)
		{
			tap_flg = true;
			// Any running tween on the button is stopped first so the new scale-up does not
			// compete with it, then the button grows to 1.1 over 0.2 seconds.
			iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("ok").gameObject);
			iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("ok").gameObject, iTween.Hash("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Release handlers act only while tap_flg is set: they clear it and scale their button back to
	/// 1.0. Any release clears the flag, whichever button set it.
	/// </summary>
	public void unOkButtonClick()
	{
		if (tap_flg == true)
		{
			tap_flg = false;
			iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("ok").gameObject);
			iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("ok").gameObject, iTween.Hash("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	public void onNoButtonClick()
	{
		if (BattleManager.getInstance().getTapFlg() == true && tap_flg == false)
		{
			tap_flg = true;
			iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("no").gameObject);
			iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("no").gameObject, iTween.Hash("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	public void unNoButtonClick()
	{
		if (tap_flg == true)
		{
			tap_flg = false;
			iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("no").gameObject);
			iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("no").gameObject, iTween.Hash("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	public void onCloseButtonClick()
	{
		if (BattleManager.getInstance().getTapFlg() == true && tap_flg == false)
		{
			tap_flg = true;
			iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("close").gameObject);
			iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("close").gameObject, iTween.Hash("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	public void unCloseButtonClick()
	{
		if (tap_flg == true)
		{
			tap_flg = false;
			iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("close").gameObject);
			iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("close").gameObject, iTween.Hash("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}
	}
}
