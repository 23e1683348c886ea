/*
 * Fills in one shop row of a Unity UI and routes a tap on its button to BattleManager. The row is
 * chosen by `no` (0 to 14), and setParam sets its Japanese or English texts, its icon and
 * background, its cost and whether its button is enabled. setParam must run before setTapOk or
 * buy, because it stores the cost in `cnt` and both of them pass that value to
 * BattleManager.checkByDaia. buy sends rows 0–5 to showShopInfo, rows 6 and 7 to their own
 * BattleManager calls, and rows 8 and up to a spawned KakinInfo. onGetClick and unGetClick grow
 * and shrink the button with iTween, and tap_flg pairs each grow with one shrink.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopMenu : MonoBehaviour {

	/// <summary>
	/// Row number set from outside. It picks the branch in setParam and buy and indexes shop_sp.
	/// For rows 9–14 it also indexes the Util tables at no-9.
	/// </summary>
	public int no;
	/// <summary>
	/// Cost written by setParam for rows 0–8 and read by setTapOk and buy through checkByDaia. Rows
	/// 9–14 never assign it, so they keep whatever value it already held, which is zero on a fresh
	/// component.
	/// </summary>
	int cnt;
	int cnt2;
	/// <summary>
	/// True while the button is shown enlarged by onGetClick. unGetClick shrinks the button only
	/// when this is set, then clears it.
	/// </summary>
	bool tap_flg;

	/// <summary>
	/// Icons indexed directly by `no`, so this array needs an entry for every row number used.
	/// </summary>
	public Sprite[] shop_sp;
	/// <summary>
	/// Two row backgrounds: index 0 is used for rows up to 5, and index 1 for every row above 5.
	/// </summary>
	public Sprite[] bg_sp;
	/// <summary>
	/// Prefab instantiated by buy for rows 8 and up. Each copy is then handed the row number
	/// through KakinInfo.setParam.
	/// </summary>
	public GameObject kakin_info;

	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Each branch sets `cnt`, then writes the name, lv and damage texts and the button label. The
	/// Japanese texts are used when gengo_kbn is 1 and the English ones otherwise. The button is
	/// then enabled or disabled, and its "non" child is shown whenever it is disabled. A `no`
	/// outside 0–14 matches no branch but still reaches the shop_sp lookup below.
	/// </summary>
	public void setParam () {

		// Row 0 costs 150, and its displayed coin amount is computed from the current coin gains.
		if(no == 0) {

			cnt = 150;

			//コインが少なかった場合多くする
			System.Numerics.BigInteger coin_cnt = BattleManager.getInstance().getHimeAddCoin(0);
			// Keeps the largest gain among getHimeAddCoin(0) and getNakamaAddCoin(i) for indices
			// 0–13, counting only entries whose level is above 0. For example, a base of 10 and an
			// index-3 entry at level 2 giving 40 leave coin_cnt at 40; the same entry at level 0
			// is ignored and 10 stays.
			for(int i=0; i<14; i++) {
				if(BattleManager.getInstance().getNakamaLv(i) > 0 && coin_cnt < BattleManager.getInstance().getNakamaAddCoin(i)) {
					coin_cnt = BattleManager.getInstance().getNakamaAddCoin(i);
				}
			}

			// The chosen gain goes through Util.byBigInteger with 50f before getNumber formats it
			// for display.
			coin_cnt = Util.byBigInteger(coin_cnt, 50f);

			if(BattleManager.getInstance().getSaveData().gengo_kbn == 1) {
				transform.FindChild("name").GetComponent<Text>().text = "王からの贈り物";
				transform.FindChild("lv").GetComponent<Text>().text = "今すぐコイン+" + BattleManager.getInstance().getNumber(coin_cnt);
				transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "すぐに発動";
			} else {
				transform.FindChild("name").GetComponent<Text>().text = "Gift From King";
				transform.FindChild("lv").GetComponent<Text>().text = "Now Coin+" + BattleManager.getInstance().getNumber(coin_cnt);
				transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "Use";
			}
			transform.FindChild("damage").GetComponent<Text>().text = "";
			transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = "" + cnt;

			// setTapOk runs before the getOkurimonoTime check. This lets the check below disable
			// the button even when the cost is affordable; in the reverse order setTapOk could
			// re-enable it.
			setTapOk();

			if(BattleManager.getInstance().getOkurimonoTime() == false) {
				transform.FindChild("LvUpButton").GetComponent<Button>().interactable = false;
				transform.FindChild("LvUpButton").FindChild("non").gameObject.SetActive(true);
			}
		} else if(no == 1) {

			// Row 1 costs 50. Its price text is the literal "50" rather than `cnt`.
			cnt = 50;

			if(BattleManager.getInstance().getSaveData().gengo_kbn == 1) {
				transform.FindChild("name").GetComponent<Text>().text = "一撃必殺";
				transform.FindChild("lv").GetComponent<Text>().text = "モンスターを１撃で倒す";
				transform.FindChild("damage").GetComponent<Text>().text = "ボスには発動不可";
				transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "すぐに発動";
			} else {
				transform.FindChild("name").GetComponent<Text>().text = "Deathblow";
				transform.FindChild("lv").GetComponent<Text>().text = "Kill a monster";
				transform.FindChild("damage").GetComponent<Text>().text = "Not for boss";
				transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "Use";
			}
			transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = "" + "50";

			setTapOk();

			// This runs after setTapOk, so a nonzero boss flag always wins. buy checks the same
			// flag again.
			if(BattleManager.getInstance().getBossFlg() != 0) {
				transform.FindChild("LvUpButton").GetComponent<Button>().interactable = false;
				transform.FindChild("LvUpButton").FindChild("non").gameObject.SetActive(true);
			}

		} else if(no == 2) {
			
			// Row 2 costs 100. While getAutoTapTime is above 0, the label shows the in-use text
			// and the button is disabled without calling setTapOk.
			cnt = 100;

			if(BattleManager.getInstance().getSaveData().gengo_kbn == 1) {
				transform.FindChild("name").GetComponent<Text>().text = "祝福されし人差し指";
				transform.FindChild("lv").GetComponent<Text>().text = "１時間の間オートタップ攻撃";
				transform.FindChild("damage").GetComponent<Text>().text = "（ゲーム起動中のみ時間消費）";
			} else {
				transform.FindChild("name").GetComponent<Text>().text = "Blessing fingers";
				transform.FindChild("lv").GetComponent<Text>().text = "1 hour auto attack";
				transform.FindChild("damage").GetComponent<Text>().text = "";
			}
			transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = "" + cnt;

			// Only when the timer is 0 or below is the cost checked through setTapOk.
			if(BattleManager.getInstance().getAutoTapTime() > 0) {

				if(BattleManager.getInstance().getSaveData().gengo_kbn == 1) {
					transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "発動中";
				} else {
					transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "In use";
				}
				transform.FindChild("LvUpButton").GetComponent<Button>().interactable = false;
				transform.FindChild("LvUpButton").FindChild("non").gameObject.SetActive(true);
			} else {

				if(BattleManager.getInstance().getSaveData().gengo_kbn == 1) {
					transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "すぐに発動";
				} else {
					transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "Use";
				}

				setTapOk();
			}
		} else if(no == 3) {

			// Row 3 costs 100 and follows row 2's pattern, gated by getBaiCoinTime instead.
			cnt = 100;

			if(BattleManager.getInstance().getSaveData().gengo_kbn == 1) {
				transform.FindChild("name").GetComponent<Text>().text = "幸運の招き猫";
				transform.FindChild("lv").GetComponent<Text>().text = "１時間の間、獲得コインが２倍";
				transform.FindChild("damage").GetComponent<Text>().text = "（ゲーム起動中のみ時間消費）";
			} else {
				transform.FindChild("name").GetComponent<Text>().text = "Lucky lucky cat";
				transform.FindChild("lv").GetComponent<Text>().text = "1 hour coin X 2";
				transform.FindChild("damage").GetComponent<Text>().text = "";
			}
			transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = "" + cnt;

			if(BattleManager.getInstance().getBaiCoinTime() > 0) {
				if(BattleManager.getInstance().getSaveData().gengo_kbn == 1) {
					transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "発動中";
				} else {
					transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "In use";
				}
				transform.FindChild("LvUpButton").GetComponent<Button>().interactable = false;
				transform.FindChild("LvUpButton").FindChild("non").gameObject.SetActive(true);
			} else {
				if(BattleManager.getInstance().getSaveData().gengo_kbn == 1) {
					transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "すぐに発動";
				} else {
					transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "Use";
				}
				setTapOk();
			}
		} else if(no == 4) {
			// Row 4 costs 50. The cost is checked only when getCoolSkillCnt is above 0. At 0 or
			// below, the label becomes MAX and the button stays disabled.
			cnt = 50;

			if(BattleManager.getInstance().getSaveData().gengo_kbn == 1) {
				transform.FindChild("name").GetComponent<Text>().text = "逆回りの懐中時計";
				transform.FindChild("lv").GetComponent<Text>().text = "姫の必殺技を全回復";
				transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "すぐに発動";
			} else {
				transform.FindChild("name").GetComponent<Text>().text = "Reverse watch";
				transform.FindChild("lv").GetComponent<Text>().text = "Princess skill full";
				transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "Use";
			}

			transform.FindChild("damage").GetComponent<Text>().text = "";
			transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = "50";

			int cool_cnt = BattleManager.getInstance().getCoolSkillCnt();
			if(cool_cnt > 0) {
				setTapOk();
			} else {
				transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "MAX";
				transform.FindChild("LvUpButton").GetComponent<Button>().interactable = false;
				transform.FindChild("LvUpButton").FindChild("non").gameObject.SetActive(true);
			}

		} else if(no == 5) {
			// Row 5 mirrors row 4 but reads getDeadlyCoolCnt.
			cnt = 50;

			if(BattleManager.getInstance().getSaveData().gengo_kbn == 1) {
				transform.FindChild("name").GetComponent<Text>().text = "無重力の砂時計";
				transform.FindChild("lv").GetComponent<Text>().text = "仲間の必殺技を全回復";
				transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "すぐに発動";
			} else {
				transform.FindChild("name").GetComponent<Text>().text = "Zero gravity hourglass";
				transform.FindChild("lv").GetComponent<Text>().text = "Friend skill full";
				transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "Use";
			}

			transform.FindChild("damage").GetComponent<Text>().text = "";
			transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = "50";

			int cool_cnt = BattleManager.getInstance().getDeadlyCoolCnt();
			if(cool_cnt > 0) {
				setTapOk();
			} else {
				transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "MAX";
				transform.FindChild("LvUpButton").GetComponent<Button>().interactable = false;
				transform.FindChild("LvUpButton").FindChild("non").gameObject.SetActive(true);
			}
		} else if(no == 6) {
			// Row 6 is free: with `cnt` at 0, setTapOk checks zero. The button is enabled only
			// once getTwitterTimeCool is 0 or below.
			cnt = 0;

			if(BattleManager.getInstance().getSaveData().gengo_kbn == 1) {
				transform.FindChild("name").GetComponent<Text>().text = "SNSボーナス";
				transform.FindChild("lv").GetComponent<Text>().text = "シェアでプリンセスストーン" + 50 + "個";
				transform.FindChild("damage").GetComponent<Text>().text = "";
				transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = "無料";
				transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "ゲット";
			} else {
				transform.FindChild("name").GetComponent<Text>().text = "SNS bonus";
				transform.FindChild("lv").GetComponent<Text>().text = "Princess Stone by Share +" +50;
				transform.FindChild("damage").GetComponent<Text>().text = "";
				transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = "Free";
				transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "Get";
			}

			if(BattleManager.getInstance().getTwitterTimeCool() <= 0) {
				setTapOk();
			} else {
				transform.FindChild("LvUpButton").GetComponent<Button>().interactable = false;
				transform.FindChild("LvUpButton").FindChild("non").gameObject.SetActive(true);

				if(BattleManager.getInstance().getSaveData().gengo_kbn == 1) {
					// While the cooldown runs, the label shows the remaining time as formatted by
					// Util.getTime.
					transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "あと" + Util.getTime(BattleManager.getInstance().getTwitterTimeCool());
				} else {
					transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "After : " + Util.getTime(BattleManager.getInstance().getTwitterTimeCool());
				}
			}

		} else if(no == 7) {
			// Row 7 is also free. It is enabled only when getDougaCoolTime is 0 or below and
			// dougaCheck returns true.
			cnt = 0;

			if(BattleManager.getInstance().getSaveData().gengo_kbn == 1) {
				transform.FindChild("name").GetComponent<Text>().text = "動画広告ボーナス";
				transform.FindChild("lv").GetComponent<Text>().text = "動画広告を見て";
				transform.FindChild("damage").GetComponent<Text>().text = "プリンセスストーン30～80個";
				transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = "無料";
				transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "ゲット";
			} else {
				transform.FindChild("name").GetComponent<Text>().text = "Video Ad Bonus";
				transform.FindChild("lv").GetComponent<Text>().text = "Watch video ads";
				transform.FindChild("damage").GetComponent<Text>().text = "Princesses Stone30～80";
				transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = "Free";
				transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "Get";
			}

			if(BattleManager.getInstance().getDougaCoolTime() <= 0) {

				if(BattleManager.getInstance().dougaCheck() == true) {
					setTapOk();
				} else {
					transform.FindChild("LvUpButton").GetComponent<Button>().interactable = false;
					transform.FindChild("LvUpButton").FindChild("non").gameObject.SetActive(true);

					// When dougaCheck is false, the label is left blank, both here and during the
					// cooldown below.
					transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "";
				}
			} else {
				transform.FindChild("LvUpButton").GetComponent<Button>().interactable = false;
				transform.FindChild("LvUpButton").FindChild("non").gameObject.SetActive(true);

				// The remaining cooldown is shown only when dougaCheck is true.
				if(BattleManager.getInstance().dougaCheck() == true) {

					if(BattleManager.getInstance().getSaveData().gengo_kbn == 1) {
						transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "あと" + Util.getTime(BattleManager.getInstance().getDougaCoolTime());
					} else {
						transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "After" + Util.getTime(BattleManager.getInstance().getDougaCoolTime());
					}
				} else {
					transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "";
				}
			}
		} else if(no == 8) {
			// Row 8 uses fixed price texts. It is enabled only while syosinsya_kakin is 0, and
			// setTapOk then checks a cost of 0.
			cnt = 0;

			if(BattleManager.getInstance().getSaveData().gengo_kbn == 1) {
				transform.FindChild("name").GetComponent<Text>().text = "初心者用お得パック";
				transform.FindChild("lv").GetComponent<Text>().text = "限定特別価格";
				transform.FindChild("damage").GetComponent<Text>().text = "1回だけ購入可能";
				transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = "￥600";
				transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "内容確認";
			} else {
				transform.FindChild("name").GetComponent<Text>().text = "Beginner pack";
				transform.FindChild("lv").GetComponent<Text>().text = "Limited special price";
				transform.FindChild("damage").GetComponent<Text>().text = "Available only once";
				transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = "600JPY";
				transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "Confirm";
			}

			if(BattleManager.getInstance().getSaveData().syosinsya_kakin == 0) {
				setTapOk();
			} else {
				transform.FindChild("LvUpButton").GetComponent<Button>().interactable = false;
				transform.FindChild("LvUpButton").FindChild("non").gameObject.SetActive(true);
			}

		} else if(no == 9) {

			// Rows 9–14 read Util.kakin_daiya1, kakin_daiya2 and kakin_kingaku at no-9, so rows 9
			// to 14 use indices 0 to 5 and each table needs at least six entries. The name shows
			// the sum of the two daiya values, and these rows never assign `cnt`.
			if(BattleManager.getInstance().getSaveData().gengo_kbn == 1) {
				transform.FindChild("name").GetComponent<Text>().text = "プリンセスストーン" + (Util.kakin_daiya1[no-9]+Util.kakin_daiya2[no-9]) + "個";
				transform.FindChild("lv").GetComponent<Text>().text = "";
				transform.FindChild("damage").GetComponent<Text>().text = "";
				transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = "￥" + Util.kakin_kingaku[no-9];
				transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "内容確認";
			} else {
				transform.FindChild("name").GetComponent<Text>().text = "Princesses Stone+" + (Util.kakin_daiya1[no-9]+Util.kakin_daiya2[no-9]) + "";
				transform.FindChild("lv").GetComponent<Text>().text = "";
				transform.FindChild("damage").GetComponent<Text>().text = "";
				transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = "" + Util.kakin_kingaku[no-9] + "JPY";
				transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "Confirm";
			}

			setTapOk();
		} else if(no == 10) {

			if(BattleManager.getInstance().getSaveData().gengo_kbn == 1) {
				transform.FindChild("name").GetComponent<Text>().text = "プリンセスストーン" + (Util.kakin_daiya1[no-9]+Util.kakin_daiya2[no-9]) + "個";
				// From row 10 on, the lv line also shows the two daiya values separately, joined
				// by a plus sign.
				transform.FindChild("lv").GetComponent<Text>().text = "（" +Util.kakin_daiya1[no-9]+ "+" + Util.kakin_daiya2[no-9]+ "サービス！）";
				transform.FindChild("damage").GetComponent<Text>().text = "広告削除(ボーナス動画広告以外)";
				transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = "￥" + Util.kakin_kingaku[no-9];
				transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "内容確認";
			} else {
				transform.FindChild("name").GetComponent<Text>().text = "Princesses Stone+" + (Util.kakin_daiya1[no-9]+Util.kakin_daiya2[no-9]) + "";
				transform.FindChild("lv").GetComponent<Text>().text = "（" +Util.kakin_daiya1[no-9]+ "+" + Util.kakin_daiya2[no-9]+ "Present！）";
				transform.FindChild("damage").GetComponent<Text>().text = "Delete ad (other video bonus ad)";
				transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = "" + Util.kakin_kingaku[no-9] + "JPY";
				transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "Confirm";
			}

			setTapOk();

		} else if(no == 11) {
			
			if(BattleManager.getInstance().getSaveData().gengo_kbn == 1) {
				transform.FindChild("name").GetComponent<Text>().text = "プリンセスストーン" + (Util.kakin_daiya1[no-9]+Util.kakin_daiya2[no-9]) + "個";
				transform.FindChild("lv").GetComponent<Text>().text = "（" +Util.kakin_daiya1[no-9]+ "+" + Util.kakin_daiya2[no-9]+ "サービス！）";
				transform.FindChild("damage").GetComponent<Text>().text = "広告削除(ボーナス動画広告以外)";
				transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = "￥" + Util.kakin_kingaku[no-9];
				transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "内容確認";
			} else {
				transform.FindChild("name").GetComponent<Text>().text = "Princesses Stone+" + (Util.kakin_daiya1[no-9]+Util.kakin_daiya2[no-9]) + "";
				transform.FindChild("lv").GetComponent<Text>().text = "（" +Util.kakin_daiya1[no-9]+ "+" + Util.kakin_daiya2[no-9]+ "Present！）";
				transform.FindChild("damage").GetComponent<Text>().text = "Delete ad (other video bonus ad)";
				transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = "" + Util.kakin_kingaku[no-9] + "JPY";
				transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "Confirm";
			}

			setTapOk();

		} else if(no == 12) {
			
			if(BattleManager.getInstance().getSaveData().gengo_kbn == 1) {
				transform.FindChild("name").GetComponent<Text>().text = "プリンセスストーン" + (Util.kakin_daiya1[no-9]+Util.kakin_daiya2[no-9]) + "個";
				transform.FindChild("lv").GetComponent<Text>().text = "（" +Util.kakin_daiya1[no-9]+ "+" + Util.kakin_daiya2[no-9]+ "サービス！）";
				transform.FindChild("damage").GetComponent<Text>().text = "広告削除(ボーナス動画広告以外)";
				transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = "￥" + Util.kakin_kingaku[no-9];
				transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "内容確認";
			} else {
				transform.FindChild("name").GetComponent<Text>().text = "Princesses Stone+" + (Util.kakin_daiya1[no-9]+Util.kakin_daiya2[no-9]) + "";
				transform.FindChild("lv").GetComponent<Text>().text = "（" +Util.kakin_daiya1[no-9]+ "+" + Util.kakin_daiya2[no-9]+ "Present！）";
				transform.FindChild("damage").GetComponent<Text>().text = "Delete ad (other video bonus ad)";
				transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = "" + Util.kakin_kingaku[no-9] + "JPY";
				transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "Confirm";
			}

			setTapOk();

		} else if(no == 13) {
			
			if(BattleManager.getInstance().getSaveData().gengo_kbn == 1) {
				transform.FindChild("name").GetComponent<Text>().text = "プリンセスストーン" + (Util.kakin_daiya1[no-9]+Util.kakin_daiya2[no-9]) + "個";
				transform.FindChild("lv").GetComponent<Text>().text = "（" +Util.kakin_daiya1[no-9]+ "+" + Util.kakin_daiya2[no-9]+ "サービス！）";
				// Rows 13 and 14 share a damage text that differs from the one used by rows 10–12.
				transform.FindChild("damage").GetComponent<Text>().text = "広告削除(動画広告スキップ)";
				transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = "￥" + Util.kakin_kingaku[no-9];
				transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "内容確認";
			} else {
				transform.FindChild("name").GetComponent<Text>().text = "Princesses Stone+" + (Util.kakin_daiya1[no-9]+Util.kakin_daiya2[no-9]) + "";
				transform.FindChild("lv").GetComponent<Text>().text = "（" +Util.kakin_daiya1[no-9]+ "+" + Util.kakin_daiya2[no-9]+ "Present！）";
				transform.FindChild("damage").GetComponent<Text>().text = "Delete ad (video ad skip)";
				transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = "" + Util.kakin_kingaku[no-9] + "JPY";
				transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "Confirm";
			}

			setTapOk();
		} else if(no == 14) {
			
			if(BattleManager.getInstance().getSaveData().gengo_kbn == 1) {
				transform.FindChild("name").GetComponent<Text>().text = "プリンセスストーン" + (Util.kakin_daiya1[no-9]+Util.kakin_daiya2[no-9]) + "個";
				transform.FindChild("lv").GetComponent<Text>().text = "（" +Util.kakin_daiya1[no-9]+ "+" + Util.kakin_daiya2[no-9]+ "サービス！）";
				transform.FindChild("damage").GetComponent<Text>().text = "広告削除(動画広告スキップ)";
				transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = "￥" + Util.kakin_kingaku[no-9];
				transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "内容確認";
			} else {
				transform.FindChild("name").GetComponent<Text>().text = "Princesses Stone+" + (Util.kakin_daiya1[no-9]+Util.kakin_daiya2[no-9]) + "";
				transform.FindChild("lv").GetComponent<Text>().text = "（" +Util.kakin_daiya1[no-9]+ "+" + Util.kakin_daiya2[no-9]+ "Present！）";
				transform.FindChild("damage").GetComponent<Text>().text = "Delete ad (video ad skip)";
				transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = "" + Util.kakin_kingaku[no-9] + "JPY";
				transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "Confirm";
			}

			setTapOk();
		}

		// This runs for every `no`, including values that matched no branch above.
		transform.FindChild("icon").GetComponent<Image>().sprite = shop_sp[no];

		// Rows above 5 switch to the second background and hide the coin image next to the price
		// text.
		if(no <= 5) {
			transform.GetComponent<Image>().sprite = bg_sp[0];
		} else {
			transform.GetComponent<Image>().sprite = bg_sp[1];
			transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin_img").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Enables the button and hides "non" when checkByDaia(cnt) passes; otherwise it disables the
	/// button and shows "non". Because a pass always re-enables the button, callers that add other
	/// conditions apply them after calling this.
	/// </summary>
	public void setTapOk() {

		if(BattleManager.getInstance().checkByDaia(cnt)) {
			transform.FindChild("LvUpButton").GetComponent<Button>().interactable = true;
			transform.FindChild("LvUpButton").FindChild("non").gameObject.SetActive(false);
		} else {
			transform.FindChild("LvUpButton").GetComponent<Button>().interactable = false;
			transform.FindChild("LvUpButton").FindChild("non").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Does nothing unless checkTapOk is true. Sound 0 then plays before the row branch, so it
	/// plays even when a later check turns the purchase down.
	/// </summary>
	public void buy() {

		if(BattleManager.getInstance().checkTapOk()) {
			BattleManager.getInstance().playSe(0);

			if(no == 0) {
				// Rows 0–5 recheck the cost through checkByDaia(cnt) before opening showShopInfo
				// for the same row number.
				if(BattleManager.getInstance().checkByDaia(cnt)) {
					BattleManager.getInstance().showShopInfo(no);
				}
			} else if(no == 1) {

				// Row 1 repeats the boss check from setParam, so it is refused during a boss even
				// if the button was enabled earlier.
				if(BattleManager.getInstance().checkByDaia(cnt) && BattleManager.getInstance().getBossFlg() == 0) {
					BattleManager.getInstance().showShopInfo(no);
				}
			} else if(no == 2) {
	
				if(BattleManager.getInstance().checkByDaia(cnt)) {
					BattleManager.getInstance().showShopInfo(no);
				}
			} else if(no == 3) {
	
				if(BattleManager.getInstance().checkByDaia(cnt)) {
					BattleManager.getInstance().showShopInfo(no);
				}

			} else if(no == 4) {

				if(BattleManager.getInstance().checkByDaia(cnt)) {
					BattleManager.getInstance().showShopInfo(no);
				}
			} else if(no == 5) {

				if(BattleManager.getInstance().checkByDaia(cnt)) {
					BattleManager.getInstance().showShopInfo(no);
				}
			} else if(no == 6) {

				// Row 6 starts the SNS flow directly; the cooldown is not rechecked here.
				BattleManager.getInstance().startSns();
			} else if(no == 7) {

				// Row 7 calls dougaKakunin(1) without rechecking getDougaCoolTime or dougaCheck.
				BattleManager.getInstance().dougaKakunin(1);
			} else if(no >= 8) {
				// Covers rows 8–14, and also any larger `no`. Each call spawns a new KakinInfo
				// instance.
				GameObject game_object = Instantiate(kakin_info) as GameObject;
				game_object.GetComponent<KakinInfo>().setParam(no);
			}
		}
	}

	/// <summary>
	/// Acts only when getTapFlg is true, the row is not already pressed and the button is
	/// interactable. It then sets tap_flg so repeated presses do not restart the grow.
	/// </summary>
	public void onGetClick() {

		if(BattleManager.getInstance().getTapFlg()) {

			if(!tap_flg) {
				if(transform.FindChild("LvUpButton").GetComponent<Button>().interactable) {
					tap_flg = true;

					// Stops any running tween on the button first, so the new scale does not
					// compete with an unfinished shrink.
					iTween.Stop(transform.FindChild("LvUpButton").gameObject);
					// Grows the button to 1.1 over 0.2 s with easeOutBack.
					iTween.ScaleTo(transform.FindChild("LvUpButton").gameObject, iTween.Hash(
						"time", 0.2f,
						"x", 1.1f,
						"y", 1.1f,
						"easeType", iTween.EaseType.easeOutBack));
				}
			}
		}
	}

	public void unGetClick() {
		
		// Acts only after a matching onGetClick, so a release without a press changes nothing. It
		// does not check getTapFlg, so the shrink happens even if taps were blocked after the
		// press.
		if(tap_flg) {
			tap_flg = false;
			
			// As in onGetClick, the running tween is stopped before the button scales back to 1.0
			// over 0.2 s.
			iTween.Stop(transform.FindChild("LvUpButton").gameObject);
			iTween.ScaleTo(transform.FindChild("LvUpButton").gameObject, iTween.Hash(
				"time", 0.2f,
				"x", 1.0f,
				"y", 1.0f,
				"easeType", iTween.EaseType.easeOutBack));
		}
	}

	
}
