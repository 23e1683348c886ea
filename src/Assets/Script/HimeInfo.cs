/*
 * Shows the princess detail panel and lets the player learn her ten skills with coins. setParam
 * rebuilds the status text and every skill row from BattleManager and the save data. skillTap
 * first passes the same checks that decide whether a row is greyed out, then spends the coins,
 * marks the skill learned, recomputes dependent stats and menus, and redraws the panel. initParam
 * parks the panel hidden off screen.
 */
using UnityEngine;
using UnityEngine.UI;
using BigInteger = System.Numerics.BigInteger;

//*********************************
// 姫詳細（姫スキル習得）
//*********************************
public class HimeInfo : MonoBehaviour
{
	/// <summary>
	/// Pressed state shared by all skill buttons through Util's press helpers.
	/// </summary>
	private bool tap_flg;

	// スキルを習得できる姫レベル（9番目はレベル上限解放）
	private int[] skill_lv = { 50, 100, 200, 300, 400, 500, 600, 700, 800, 1000 };

	// setSkillKouka / getHituyouKakeraCnt / getHimeLvDamage2 の効果
	private string[] skill_str_jp = {
		"タップダメージ +100%", "仲間のダメージ +100%", "仲間の攻撃速度 +50%",
		"タップダメージ +1000%", "仲間のダメージ +1000%", "仲間の攻撃速度 +50%",
		"アイテム召喚の転生リング -20%", "タップダメージ +10000%", "仲間のダメージ +10000%",
		"レベル上限解放 タップダメージ×100",
	};
	private string[] skill_str_eng = {
		"Tap damage +100%", "Ally damage +100%", "Ally attack speed +50%",
		"Tap damage +1000%", "Ally damage +1000%", "Ally attack speed +50%",
		"Item summon rings -20%", "Tap damage +10000%", "Ally damage +10000%",
		"Level limit release Tap damage x100",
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

	// スキル習得に必要なコイン
	public BigInteger getSkillCoin(int i)
	{
		// Cost is ten times the tap-coin cost at the skill's unlock level, so skill 0 costs ten
		// times the cost at level 50.
		return BattleManager.getInstance().getHimeAddCoinTap(skill_lv[i]) * 10;
	}

	public void setParam()
	{
		BattleManager bm = BattleManager.getInstance();
		bool jp = bm.getSaveData().gengo_kbn == 1;

		transform.FindChild("name").GetComponent<Text>().text = jp ? "イーリス" : "Iris";
		transform.FindChild("lv").GetComponent<Text>().text = "Lv." + bm.getHimeLv(0);
		transform.FindChild("status").GetComponent<Text>().text = jp ?
			"タップダメージ:" + bm.getNumber(bm.getHimeDamage()) + "\nタップバーストダメージ:" + bm.getNumber(bm.getHimeCltDamage()) + "\nタップバースト率:" + bm.getHimeClt() + "%\nタップコイン:" + bm.getNumber(bm.getHimeDamageCoin()) + "\n転生回数:" + bm.getTenseiCnt() :
			"Tap damage:" + bm.getNumber(bm.getHimeDamage()) + "\nTap burst damage:" + bm.getNumber(bm.getHimeCltDamage()) + "\nTap burst rate:" + bm.getHimeClt() + "%\nTap coins:" + bm.getNumber(bm.getHimeDamageCoin()) + "\nReincarnations:" + bm.getTenseiCnt();

		for (int i = 0; i < 10; i++)
		{
			Transform skill = transform.FindChild("skill" + i);
			skill.FindChild("name").GetComponent<Text>().text = jp ? skill_str_jp[i] : skill_str_eng[i];
			skill.FindChild("lv").GetComponent<Text>().text = "Lv." + skill_lv[i];
			// hime_skill is above 0 for a learned skill; a learned row always shows the disabled
			// cover.
			if (bm.getSaveData().hime_skill[i] > 0)
			{
				skill.FindChild("Button").FindChild("coin").GetComponent<Text>().text = jp ? "習得済" : "Learned";
				skill.FindChild("Button").FindChild("non").gameObject.SetActive(true);
			}
			else
			{
				skill.FindChild("Button").FindChild("coin").GetComponent<Text>().text = bm.getNumber(getSkillCoin(i));
				// The cover shows while the princess is below the row's level or the player cannot
				// afford the skill.
				skill.FindChild("Button").FindChild("non").gameObject.SetActive(bm.getHimeLv(0) < skill_lv[i] || !bm.checkBuy(getSkillCoin(i)));
			}
		}
	}

	// スキル習得
	public void skillTap(int i)
	{
		BattleManager bm = BattleManager.getInstance();
		// These checks mirror the cover logic in setParam, so a covered button does nothing.
		if (bm.getTapFlg() && bm.getSaveData().hime_skill[i] == 0 && bm.getHimeLv(0) >= skill_lv[i] && bm.checkBuy(getSkillCoin(i)))
		{
			// The pressed look is cleared before setParam redraws the row.
			unSkillClick(i);
			bm.playSe(3);
			bm.addCoin(-getSkillCoin(i));
			bm.getSaveData().hime_skill[i] = 1;
			// Effects are recomputed first, because the menus, ring costs and damage label
			// refreshed next read them.
			bm.setKoukaParam();
			bm.setHimeMenuAll();
			bm.setNakamaMenuAll();
			bm.setHituyouKakeraCnt();
			bm.showTapDamage();
			bm.showLvEffect(transform.FindChild("skill" + i).position, 1.5f, "Info");
			setParam();
		}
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
