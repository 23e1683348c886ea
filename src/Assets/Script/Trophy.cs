/*
 * Drives one row of the trophy list. getValue reads the statistic tracked by this trophy number,
 * getKijun gives the target for the current star level, and setParam shows progress, reward and
 * button state from the two. getTap pays Princess Stones and raises the level by one once the
 * target is met, up to five stars, then redraws the row and refreshes the trophy alert.
 */
using UnityEngine;
using UnityEngine.UI;
using BigInteger = System.Numerics.BigInteger;

//*********************************
// トロフィー（1行分）
//*********************************
public class Trophy : MonoBehaviour
{
	public int no;			// トロフィー番号(0～15)
	private bool tap_flg;

	private string[] name_str_jp = {
		"タップ攻撃回数", "合計コイン", "倒したモンスター", "タップバースト数",
		"宝箱GET数", "姫最大レベル", "転生回数", "プレイ時間",
		"合計プリンセスストーン数", "合計転生リング数", "最大ダメージ", "最大ダメージ(秒)",
		"姫の必殺使用回数", "仲間の必殺技使用回数", "仲間のレベルアップ回数", "仲間の数",
	};
	private string[] name_str_eng = {
		"Tap attacks", "Total coins", "Monsters defeated", "Tap bursts",
		"Treasure chests", "Princess max level", "Reincarnations", "Play time",
		"Total Princess Stones", "Total rings", "Max damage", "Max damage(sec)",
		"Princess skills used", "Ally deathblows used", "Ally level-ups", "Allies",
	};

	// 段階ごとの目標値（1,10,11 は 10のn乗）
	private long[,] kijun = {
		{ 100, 1000, 10000, 100000, 1000000 },
		{ 4, 8, 16, 32, 64 },
		{ 10, 100, 1000, 10000, 100000 },
		{ 10, 100, 1000, 10000, 100000 },
		{ 1, 10, 50, 100, 500 },
		{ 10, 100, 500, 1000, 3000 },
		{ 1, 3, 10, 30, 100 },
		{ 3600, 18000, 86400, 360000, 1800000 },
		{ 100, 1000, 5000, 10000, 50000 },
		{ 100, 1000, 5000, 10000, 50000 },
		{ 4, 8, 16, 32, 64 },
		{ 4, 8, 16, 32, 64 },
		{ 1, 10, 100, 500, 1000 },
		{ 1, 10, 100, 500, 1000 },
		{ 10, 100, 1000, 10000, 100000 },
		{ 1, 3, 6, 10, 14 },
	};

	void Start()
	{
	}

	// 現在の値
	private BigInteger getValue()
	{
		BattleManager bm = BattleManager.getInstance();
		// Numbers 0 to 14 have their own case; 15 and any other number fall through to the ally
		// count below.
		switch (no)
		{
			case 0: return bm.getTapAttackCnt();
			case 1: return bm.getTotalCoin();
			case 2: return bm.getDelEnemyCnt();
			case 3: return bm.getCriticalCnt();
			case 4: return bm.getTakaraCnt();
			case 5: return bm.getSaveData().max_hime_lv;
			case 6: return bm.getTenseiCnt();
			case 7: return bm.getPlayTime();
			case 8: return bm.getTotalDaia();
			case 9: return bm.getTotalKakera();
			case 10: return bm.getMaxTapDamage();
			case 11: return bm.getMaxDps();
			case 12: return bm.getSkillCnt();
			case 13: return bm.getDeadlyCnt();
			case 14: return bm.getNakamaLvUpCnt();
		}
		return bm.getNakamaCnt();
	}

	// 段階の目標値
	private BigInteger getKijun(int lv)
	{
		// A completed trophy (level 5) reuses the last target, so the row still shows a final
		// goal.
		if (lv > 4)
		{
			lv = 4;
		}
		// For these rows the table holds an exponent: trophy 1 at level 2 gives 10^16.
		if (no == 1 || no == 10 || no == 11)
		{
			return BigInteger.Pow(10, (int)kijun[no, lv]);
		}
		return kijun[no, lv];
	}

	// 報酬のプリンセスストーン
	private int getHousyu(int lv)
	{
		// Level 0 pays 20 and level 4 pays 100.
		return (lv + 1) * 20;
	}

	// 次の段階への達成率（1以上で受け取り可）
	public float getPasent()
	{
		BigInteger v = getValue();
		BigInteger k = getKijun(BattleManager.getInstance().getTrophyLv(no));
		// Values at or over the target clamp to exactly 1, so overshoot never reads as more than
		// full.
		if (v >= k)
		{
			return 1f;
		}
		// Both sides are converted to double, so huge values keep only their approximate ratio; 50
		// of 100 gives 0.5.
		return (float)((double)v / (double)k);
	}

	private string getStr(BigInteger v)
	{
		if (no == 7)
		{
			// Play time is formatted as a time after a cast to int.
			return Util.getTime((int)v);
		}
		return BattleManager.getInstance().getNumber(v);
	}

	public void setParam()
	{
		int lv = BattleManager.getInstance().getTrophyLv(no);
		float pasent = getPasent();
		if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
		{
			transform.FindChild("name").GetComponent<Text>().text = name_str_jp[no];
			transform.FindChild("Button").FindChild("Text").GetComponent<Text>().text = lv >= 5 ? "達成済" : "受け取る";
		}
		else
		{
			transform.FindChild("name").GetComponent<Text>().text = name_str_eng[no];
			transform.FindChild("Button").FindChild("Text").GetComponent<Text>().text = lv >= 5 ? "Complete" : "Get";
		}
		transform.FindChild("lv").GetComponent<Text>().text = "★" + lv + "/5";
		transform.FindChild("cnt").GetComponent<Text>().text = getStr(getValue()) + " / " + getStr(getKijun(lv));
		// Completed rows show a full bar whatever the current value.
		transform.FindChild("bar").GetComponent<Image>().fillAmount = lv >= 5 ? 1f : pasent;
		transform.FindChild("Button").FindChild("daia").GetComponent<Text>().text = lv >= 5 ? string.Empty : "+" + getHousyu(lv);
		// The cover disables the button once complete or while below target.
		transform.FindChild("Button").FindChild("non").gameObject.SetActive(lv >= 5 || pasent < 1f);
	}

	// 報酬を受け取る
	public void getTap()
	{
		int lv = BattleManager.getInstance().getTrophyLv(no);
		// Rechecks the same conditions as the cover, so taps after completion do nothing.
		if (BattleManager.getInstance().getTapFlg() && lv < 5 && getPasent() >= 1f)
		{
			unClick();
			BattleManager.getInstance().playSe(3);
			BattleManager.getInstance().addDaia(getHousyu(lv));
			BattleManager.getInstance().setTrophyLv(no, lv + 1);
			BattleManager.getInstance().showEffect(transform.FindChild("Button").position, 2f, "Info");
			setParam();
			BattleManager.getInstance().checkTrophyAlert();
		}
	}

	public void onClick()
	{
		Util.onButtonClick(ref tap_flg, transform.FindChild("Button").gameObject);
	}

	public void unClick()
	{
		Util.unButtonClick(ref tap_flg, transform.FindChild("Button").gameObject);
	}
}
