/*
 * Shows one ally's detail panel with its stats, a rank-up paid in Princess Stones and ten skills
 * paid in coins. setParam rebuilds every label and button cover for the given ally number.
 * rankUpTap and skillTap first pass the same checks that set those covers, then spend the
 * currency, update the ally, recompute effects and menus, and redraw the panel. initParam parks
 * the panel hidden off screen.
 */
using UnityEngine;
using UnityEngine.UI;
using BigInteger = System.Numerics.BigInteger;

//*********************************
// 仲間詳細（ランクアップ・スキル習得）
//*********************************
public class NakamaInfo : MonoBehaviour
{
	/// <summary>
	/// Ally index set by setParam; it selects the icon, the skill table row and the costs.
	/// </summary>
	public int no;
	public Sprite[] icon_sp = new Sprite[14];
	/// <summary>
	/// Pressed state shared by the rank and skill buttons through Util's press helpers.
	/// </summary>
	private bool tap_flg;

	// スキルを習得できる仲間レベル（9番目はレベル上限解放）
	private int[] skill_lv = { 10, 25, 50, 100, 200, 300, 400, 500, 800, 1000 };

	// Util.skill_info_kbn の効果名
	private string[] kouka_str_jp = {
		"ダメージ", "攻撃速度", "会心ダメージ", "会心率", "ボスへのダメージ", "コイン",
		"タップダメージ", "タップのボスダメージ", "", "敵のコイン",
		"全員のダメージ", "全仲間の攻撃速度", "全員の会心ダメージ", "全員の会心率", "全員のコイン",
		"他の仲間とタップのダメージ", "他の仲間とタップの会心率", "宝箱のコイン", "放置中のコイン",
	};
	private string[] kouka_str_eng = {
		"Damage", "Attack speed", "Critical damage", "Critical rate", "Boss damage", "Coins",
		"Tap damage", "Tap boss damage", "", "Enemy coins",
		"All damage", "All allies speed", "All critical damage", "All critical rate", "All coins",
		"Others and tap damage", "Others and tap critical rate", "Treasure coins", "Idle coins",
	};

	void Start()
	{
	}

	public void initParam()
	{
		gameObject.SetActive(false);
		// y 1000 keeps the panel out of view until it is shown.
		transform.position = new Vector2(transform.position.x, 1000);
	}

	// ランクアップに必要なプリンセスストーン
	public int getRankDaia()
	{
		// Cost grows with the ally index and scales with the current rank, so rank 0 costs nothing
		// and rank 2 costs twice rank 1.
		return (Const.RANK_UP_DAIA_DEF + Const.RANK_UP_DAIA_ADD_CLASS * no) * BattleManager.getInstance().getNakamaRank(no);
	}

	// スキル習得に必要なコイン
	public BigInteger getSkillCoin(int i)
	{
		// Ten times the coin cost of leveling at the skill's unlock level.
		return BattleManager.getInstance().getNakamaAddCoin(no, skill_lv[i]) * 10;
	}

	public void setParam(int nakama_no)
	{
		no = nakama_no;
		BattleManager bm = BattleManager.getInstance();
		bool jp = bm.getSaveData().gengo_kbn == 1;
		int rank = bm.getNakamaRank(no);

		transform.FindChild("icon").GetComponent<Image>().sprite = icon_sp[no];
		string name = bm.getNakamaName(no);
		// The Japanese rank title goes in front unless the name already matches it.
		if (jp && Util.NAKAMA_RANK_STR_JP[no, 0] != name)
		{
			name = Util.NAKAMA_RANK_STR_JP[no, 0] + " " + name;
		}
		transform.FindChild("name").GetComponent<Text>().text = name;
		transform.FindChild("lv").GetComponent<Text>().text = "Lv." + bm.getNakamaLv(no);
		transform.FindChild("rank").GetComponent<Text>().text = (jp ? "ランク " : "Rank ") + rank + "/" + Const.NAKAMA_RANK_CNT;
		transform.FindChild("status").GetComponent<Text>().text = jp ?
			"ダメージ:" + bm.getNumber(bm.getNakamaDamage(no)) + "\n会心ダメージ:" + bm.getNumber(bm.getNakamaCltDamage(no)) + "\n会心率:" + bm.getNakamaCltKakuritu(no) + "%\nコイン:" + bm.getNumber(bm.getNakamaCoin(no)) + "\n攻撃間隔:" + bm.getNakamaWait(no).ToString("0.00") + "秒\n必殺ゲージ:" + (bm.getNakamaDeadlyPt(no) * 100 / Const.DEADLY_POINT) + "%" :
			"Damage:" + bm.getNumber(bm.getNakamaDamage(no)) + "\nCritical damage:" + bm.getNumber(bm.getNakamaCltDamage(no)) + "\nCritical rate:" + bm.getNakamaCltKakuritu(no) + "%\nCoins:" + bm.getNumber(bm.getNakamaCoin(no)) + "\nAttack interval:" + bm.getNakamaWait(no).ToString("0.00") + "sec\nDeathblow gauge:" + (bm.getNakamaDeadlyPt(no) * 100 / Const.DEADLY_POINT) + "%";

		// ランクアップ
		Transform rank_button = transform.FindChild("rank_up");
		// At the rank cap the button reads max and stays covered.
		if (rank >= Const.NAKAMA_RANK_CNT)
		{
			rank_button.FindChild("Text").GetComponent<Text>().text = jp ? "ランク最大" : "Rank Max";
			rank_button.FindChild("daia").GetComponent<Text>().text = string.Empty;
			rank_button.FindChild("non").gameObject.SetActive(true);
		}
		else
		{
			rank_button.FindChild("Text").GetComponent<Text>().text = jp ? "ランクアップ" : "Rank Up";
			rank_button.FindChild("daia").GetComponent<Text>().text = getRankDaia().ToString();
			rank_button.FindChild("non").gameObject.SetActive(!bm.checkByDaia(getRankDaia()));
		}

		// スキル
		for (int i = 0; i < 10; i++)
		{
			Transform skill = transform.FindChild("skill" + i);
			// skill_info_kbn picks the effect kind for this ally's slot i, and that kind indexes
			// both the effect names and the percent table; kind 8 has an empty name.
			int kbn = Util.skill_info_kbn[no, i];
			string str = (jp ? kouka_str_jp[kbn] : kouka_str_eng[kbn]) + " +" + Util.skill_info_pasent[kbn, i] + "%";
			// The last skill also carries the level limit release.
			if (i == 9)
			{
				str += jp ? "\nレベル上限解放 ダメージ×100" : "\nLevel limit release Damage x100";
			}
			skill.FindChild("name").GetComponent<Text>().text = str;
			skill.FindChild("lv").GetComponent<Text>().text = "Lv." + skill_lv[i];
			if (bm.getNakamaSkill(no, i) > 0)
			{
				skill.FindChild("Button").FindChild("coin").GetComponent<Text>().text = jp ? "習得済" : "Learned";
				skill.FindChild("Button").FindChild("non").gameObject.SetActive(true);
			}
			else
			{
				skill.FindChild("Button").FindChild("coin").GetComponent<Text>().text = bm.getNumber(getSkillCoin(i));
				// Covered while the ally is below the unlock level or the player cannot afford the
				// skill.
				skill.FindChild("Button").FindChild("non").gameObject.SetActive(bm.getNakamaLv(no) < skill_lv[i] || !bm.checkBuy(getSkillCoin(i)));
			}
		}
	}

	// ランクアップ
	public void rankUpTap()
	{
		BattleManager bm = BattleManager.getInstance();
		int rank = bm.getNakamaRank(no);
		// Same checks as the cover, so a covered rank button does nothing.
		if (bm.getTapFlg() && rank < Const.NAKAMA_RANK_CNT && bm.checkByDaia(getRankDaia()))
		{
			unRankClick();
			bm.playSe(3);
			// The cost is read before the rank rises, since getRankDaia uses the current rank.
			bm.addDaia(-getRankDaia());
			bm.setNakamaRank(no, rank + 1);
			// A new unit is added only while the new rank is within getNinzuCnt.
			if (rank + 1 <= bm.getNinzuCnt())
			{
				bm.addNakamaOne(no);
			}
			bm.setKoukaParam();
			bm.setNakamaMenuAll();
			bm.showTapDamage();
			bm.showLvEffect(transform.FindChild("icon").position, 1.5f, "Info");
			setParam(no);
		}
	}

	// スキル習得
	public void skillTap(int i)
	{
		BattleManager bm = BattleManager.getInstance();
		// Mirrors the skill button cover, so covered or learned skills are ignored.
		if (bm.getTapFlg() && bm.getNakamaSkill(no, i) == 0 && bm.getNakamaLv(no) >= skill_lv[i] && bm.checkBuy(getSkillCoin(i)))
		{
			unSkillClick(i);
			bm.playSe(3);
			// Coins are taken at the price shown, then effects are recomputed before the menus and
			// labels refresh.
			bm.addCoin(-getSkillCoin(i));
			bm.setNakamaSkill(no, i, 1);
			bm.setKoukaParam();
			bm.setNakamaMenuAll();
			bm.setHimeMenuAll();
			bm.showTapDamage();
			bm.showLvEffect(transform.FindChild("skill" + i).position, 1.5f, "Info");
			setParam(no);
		}
	}

	public void onRankClick()
	{
		Util.onButtonClick(ref tap_flg, transform.FindChild("rank_up").gameObject);
	}

	public void unRankClick()
	{
		Util.unButtonClick(ref tap_flg, transform.FindChild("rank_up").gameObject);
	}

	public void onSkillClick(int i)
	{
		Util.onButtonClick(ref tap_flg, transform.FindChild("skill" + i).FindChild("Button").gameObject);
	}

	public void unSkillClick(int i)
	{
		Util.unButtonClick(ref tap_flg, transform.FindChild("skill" + i).FindChild("Button").gameObject);
	}
}
