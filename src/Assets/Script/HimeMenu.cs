/*
 * Fills one row of a level-up menu and handles its buttons: the field no picks which of eight
 * entries the row stands for, and setParam writes its name, level, effect text, price and icon
 * from BattleManager's save data and calculators. setParam first calls exactly one per-slot
 * setter, then decides whether the "non" child of LvUpButton is shown from level caps and
 * checkBuy, and it must run in that order because the cap branch overwrites texts the setter
 * wrote. addLv and addLv2 spend coins and raise levels through BattleManager, while slot 7 instead
 * instantiates tensei_obj_def. The press and release handlers share tap_flg to scale a button or
 * the icon with iTween. addLv, addLv2, showHimeStatus and every press handler do nothing unless
 * BattleManager's getTapFlg() returns true.
 */
using UnityEngine;
using UnityEngine.UI;

public class HimeMenu : MonoBehaviour
{

	/// <summary>
	/// Slot index, meaningful from 0 to 7: it indexes name_str_jp, name_str_eng, skill_sp and
	/// Util.HIME_SKILL_UN_LOCK_LV and picks the setter that setParam calls; a value of 8 or more
	/// throws at the name lookup at the start of setParam.
	/// </summary>
	public int no;

	/// <summary>
	/// Press state shared by onClick, onClick2 and onHimeClick and their release handlers; while it
	/// is true, no press handler on this row starts another scale-up, so at most one element is
	/// grown at a time.
	/// </summary>
	public bool tap_flg;
	/// <summary>
	/// Icons indexed by no; setParam assigns skill_sp[no] as its last step, so the array needs at
	/// least no + 1 entries.
	/// </summary>
	public Sprite[] skill_sp;

	/// <summary>
	/// Row titles used when gengo_kbn is 1, listed in the same order as the slot numbers that
	/// setParam dispatches on.
	/// </summary>
	private string[] name_str_jp = new string[]{
		"イーリス",
		"ノーブルスラッシュ",
		"メテオレイン",
		"覚醒モード",
		"蒼き憤怒",
		"激闘の舞",
		"金運支配",
		"強くてニューゲーム",
	};
	/// <summary>
	/// Titles for every other gengo_kbn value; keep the same length and order as name_str_jp,
	/// because both are indexed by no.
	/// </summary>
	private string[] name_str_eng = new string[]{
		"Iris",
		"Noble slash",
		"Meteoraine",
		"Awakening mode",
		"Blue fury",
		"Dance of fierce fight",
		"Kim Dynasty",
		"Strong and new game",
	};

	// Use this for initialization
	void Start()
	{
	}

	bool ok_flg = true;

	/// <summary>
	/// Redraws the whole row and has to be called again after any level, coin or language change,
	/// because nothing else in this class refreshes the texts. The steps run in order: title, reset
	/// of overlays, per-slot setter, cap and price check, icon.
	/// </summary>
	public void setParam()
	{

		// gengo_kbn 1 selects the Japanese strings; any other value falls to the English ones, and
		// every setter below branches the same way.
		if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
		{
			//名称設定
			gameObject.transform.FindChild("name").GetComponent<Text>().text = name_str_jp[no];
		}
		else
		{
			//名称設定
			gameObject.transform.FindChild("name").GetComponent<Text>().text = name_str_eng[no];
		}

		// Both overlays start hidden. setTapParam2, called for slot 0, may switch LvUpButton2 back
		// on, so this reset must stay before the setter dispatch.
		gameObject.transform.FindChild("LvUpButton").FindChild("non").gameObject.SetActive(false);
		transform.FindChild("LvUpButton2").gameObject.SetActive(false);

		// Only slot 0 resizes and moves its icon; other slots keep the layout set on the object.
		if (no == 0)
		{
			gameObject.transform.FindChild("icon").GetComponent<RectTransform>().sizeDelta = new Vector2(166, 82);
			gameObject.transform.FindChild("icon").GetComponent<RectTransform>().anchoredPosition = new Vector2(-216.0f, 0.0f);

			setTapParam();
		}
		else if (no == 1)
		{
			setItigekiParam();
		}
		else if (no == 2)
		{
			setAutoTapParam();
		}
		else if (no == 3)
		{
			setSpeedUpParam();
		}
		else if (no == 4)
		{
			setCrtParam();
		}
		else if (no == 5)
		{
			setNakamaCrtParam();
		}
		else if (no == 6)
		{
			setTapCoinParam();
		}
		else if (no == 7)
		{
			setTenseiParam();
		}




		// Slot 7 skips the cap and price checks, and the else branch hides "non", so its confirm
		// button always looks available.
		if (no != 7)
		{

			if (no == 0)
			{

				// Slot 0's cap depends on hime_skill[9]: while it is 0 the cap is level 1000,
				// otherwise 6000. For example, level 1000 with hime_skill[9] == 0 shows the max
				// label, but level 3000 with hime_skill[9] == 1 reaches the price check at the
				// final else.
				if ((BattleManager.getInstance().getHimeLv(0) >= 1000)
					&& (BattleManager.getInstance().getSaveData().hime_skill[9] == 0))
				{


					if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
					{
						// The max label replaces the "LvUp" text that setTapParam just wrote.
						gameObject.transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "レベル最大";
					}
					else
					{
						gameObject.transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "Max LV";
					}

					// Clears the gain and price texts that setTapParam filled, so a maxed row
					// shows no cost.
					gameObject.transform.FindChild("LvUpButton").FindChild("up").GetComponent<Text>().text = string.Empty;
					gameObject.transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = string.Empty;
					gameObject.transform.FindChild("LvUpButton").FindChild("non").gameObject.SetActive(true);
				}
				else if (BattleManager.getInstance().getHimeLv(0) >= 6000)
				{

					if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
					{
						gameObject.transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "レベル最大";
					}
					else
					{
						gameObject.transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "Max LV";
					}

					gameObject.transform.FindChild("LvUpButton").FindChild("up").GetComponent<Text>().text = string.Empty;
					gameObject.transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = string.Empty;
					gameObject.transform.FindChild("LvUpButton").FindChild("non").gameObject.SetActive(true);
				}
				else
				{
					// Below the cap, "non" only tracks affordability: it is hidden when checkBuy
					// accepts the price of the next level.
					if (BattleManager.getInstance().checkBuy(BattleManager.getInstance().getHimeAddCoin(no)))
					{
						gameObject.transform.FindChild("LvUpButton").FindChild("non").gameObject.SetActive(false);
					}
					else
					{
						gameObject.transform.FindChild("LvUpButton").FindChild("non").gameObject.SetActive(true);
					}
				}
			}
			else if ((no != 0) && (BattleManager.getInstance().getHimeLv(no) >= 100))
			{
				gameObject.transform.FindChild("LvUpButton").FindChild("non").gameObject.SetActive(true);
			}
			else
			{

				// Same affordability rule as for slot 0 below its cap.
				if (BattleManager.getInstance().checkBuy(BattleManager.getInstance().getHimeAddCoin(no)))
				{
					gameObject.transform.FindChild("LvUpButton").FindChild("non").gameObject.SetActive(false);
				}
				else
				{
					gameObject.transform.FindChild("LvUpButton").FindChild("non").gameObject.SetActive(true);
				}
			}

		}
		else
		{
			gameObject.transform.FindChild("LvUpButton").FindChild("non").gameObject.SetActive(false);
		}




		//絵設定
		gameObject.transform.FindChild("icon").GetComponent<Image>().sprite = skill_sp[no];
	}


	/// <summary>
	/// Bound to the main row button. For slots 0 to 6 it buys one level when the price is
	/// affordable and the cap is not reached; for slot 7 it opens the tensei_obj_def prefab. An
	/// unaffordable tap does nothing at all, with no sound.
	/// </summary>
	public void addLv()
	{

		// A tap is ignored while BattleManager's tap flag is false.
		if (!BattleManager.getInstance().getTapFlg())
		{
			return;
		}

		if (no != 7)
		{

			// The price is checked before the cap, so both must pass before any coin is spent.
			if (BattleManager.getInstance().checkBuy(BattleManager.getInstance().getHimeAddCoin(no)))
			{
				if (no == 0)
				{
					// Repeats the caps that setParam shows, so a tap on a maxed row is refused
					// even if "non" has not been refreshed. The 6000 test reads hime_lv[0] from
					// the save data, and the 1000 test reads getHimeLv(0).
					if ((BattleManager.getInstance().getSaveData().hime_lv[0] >= 6000)
						|| ((BattleManager.getInstance().getHimeLv(0) >= 1000)
							&& (BattleManager.getInstance().getSaveData().hime_skill[9] == 0)))
					{
						return;
					}
				}
				else
				{
					if (BattleManager.getInstance().getSaveData().hime_lv[no] >= 100)
					{
						return;
					}
				}

				// The sound and effect play only after every check has passed.
				BattleManager.getInstance().playSe(3);

				if (no == 0)
				{
					// Slot 0's effect sits 24 units left of the icon and 32 above it, while other
					// slots centre it horizontally, also 32 above.
					BattleManager.getInstance().showLvEffect(new Vector2(gameObject.transform.FindChild("icon").position.x - 24.0f, gameObject.transform.FindChild("icon").position.y + 32.0f), 1.5f, "UI_Center");
					// -1 is the value setTapParam2 tests before it offers the bulk level-up
					// button.
					BattleManager.getInstance().setLvUpKbn(-1);
				}
				else
				{
					BattleManager.getInstance().showLvEffect(new Vector2(gameObject.transform.FindChild("icon").position.x, gameObject.transform.FindChild("icon").position.y + 32.0f), 1.5f, "UI_Center");
				}

				// The coin is taken before the level rises, so getHimeAddCoin(no) here still
				// returns the same price that checkBuy approved.
				BattleManager.getInstance().addCoin(-BattleManager.getInstance().getHimeAddCoin(no));
				BattleManager.getInstance().himeAddLv(no);
			}
			else
			{

			}

		}
		else
		{

			// The prefab is created only when getGoStoryFlg is false and the tensei button flag is
			// set.
			if ((BattleManager.getInstance().getGoStoryFlg() == false) && (BattleManager.getInstance().getTenseiButtonFlg() == true))
			{
				// The flag is cleared before Instantiate, so further taps spawn no second copy
				// until getTenseiButtonFlg is true again.
				BattleManager.getInstance().setTenseiButtonFlg(false);
				Instantiate(tensei_obj_def);
			}


		}
	}

	/// <summary>
	/// Bound to LvUpButton2: buys getAdd100Cnt levels for slot 0 at once, at getAdd100Coin. It does
	/// nothing for other slots or when the price is unaffordable.
	/// </summary>
	public void addLv2()
	{

		if (!BattleManager.getInstance().getTapFlg())
		{
			return;
		}


		// The slot test comes first, so for slots other than 0 checkBuy is never called.
		if ((no == 0) && (BattleManager.getInstance().checkBuy(BattleManager.getInstance().getAdd100Coin())))
		{
			BattleManager.getInstance().playSe(3);

			BattleManager.getInstance().showLvEffect(new Vector2(gameObject.transform.FindChild("icon").position.x - 24.0f, gameObject.transform.FindChild("icon").position.y + 32.0f), 1.5f, "UI_Center");
			// Coins are deducted before himeAddLv2 raises the level, mirroring the order in addLv.
			BattleManager.getInstance().addCoin(-BattleManager.getInstance().getAdd100Coin());
			BattleManager.getInstance().himeAddLv2(BattleManager.getInstance().getAdd100Cnt());

		}
		else
		{

		}


	}



	/// <summary>
	/// Returns the slot 0 level that unlocks this row, read from Util.HIME_SKILL_UN_LOCK_LV at this
	/// row's no; the setters compare getHimeLv(0) with it to hide mada_bg.
	/// </summary>
	public int getHituyouLv(int wno)
	{

		return Util.HIME_SKILL_UN_LOCK_LV[no];
	}

	//タップ設定
	public void setTapParam()
	{

		//レベル設定
		gameObject.transform.FindChild("lv").GetComponent<Text>().text = "Lv." + BattleManager.getInstance().getHimeLv(no);

		//効果設定
		if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
		{
			// The damage text is the current getHimeDamage value formatted by getNumber, followed
			// by a per-tap label.
			gameObject.transform.FindChild("damage").GetComponent<Text>().text = BattleManager.getInstance().getNumber(BattleManager.getInstance().getHimeDamage()) + "ダメージ(タップ)";
			//タップコイン設定
			gameObject.transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = BattleManager.getInstance().getNumber(BattleManager.getInstance().getHimeAddCoin(0));
			gameObject.transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "レベルアップ";
		}
		else
		{
			gameObject.transform.FindChild("damage").GetComponent<Text>().text = BattleManager.getInstance().getNumber(BattleManager.getInstance().getHimeDamage()) + " Damage(1Tap)";
			//タップコイン設定
			gameObject.transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = BattleManager.getInstance().getNumber(BattleManager.getInstance().getHimeAddCoin(0));
			gameObject.transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "LvUp";
		}

		// Shows the gain of one more level as the damage at level + 1 minus the current damage;
		// for example, 120 at the next level against 100 now shows "+20".
		gameObject.transform.FindChild("LvUpButton").FindChild("up").GetComponent<Text>().text = "+" + BattleManager.getInstance().getNumber(BattleManager.getInstance().getHimeLvDamage2(BattleManager.getInstance().getHimeLv(0) + 1) - BattleManager.getInstance().getHimeDamage());

		//mada_bg
		gameObject.transform.FindChild("mada_bg").gameObject.SetActive(false);

		//LV100での設定
		setTapParam2();

	}

	/// <summary>
	/// Shows or hides LvUpButton2, which offers several slot 0 levels at once. It appears only
	/// after an addLv on slot 0 has set the level-up kind to -1, getLvUpCnt is at least 2, and
	/// getAdd100Cnt is at least 10.
	/// </summary>
	public void setTapParam2()
	{

		// Any level-up kind other than -1 hides the bulk button.
		if (BattleManager.getInstance().getLvUpKbn() == -1)
		{

			if (BattleManager.getInstance().getLvUpCnt() >= 2)
			{
				// setHimeAddLv100 runs before getAdd100Cnt and getAdd100Coin are read, so it must
				// stay ahead of the reads below.
				BattleManager.getInstance().setHimeAddLv100();
				// A batch of fewer than 10 levels is not offered; the button stays hidden.
				if (BattleManager.getInstance().getAdd100Cnt() >= 10)
				{
					transform.FindChild("LvUpButton2").gameObject.SetActive(true);


					gameObject.transform.FindChild("LvUpButton2").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = BattleManager.getInstance().getNumber(BattleManager.getInstance().getAdd100Coin());

					// The button label carries the batch size, so with a count of 25 it reads
					// "Lv+25".
					gameObject.transform.FindChild("LvUpButton2").FindChild("lv_up").GetComponent<Text>().text = "Lv+" + BattleManager.getInstance().getAdd100Cnt();

					// The gain is the damage after adding the whole batch minus the current
					// damage. With a level of 50 and a count of 10, it is the damage at level 60
					// minus the damage now.
					gameObject.transform.FindChild("LvUpButton2").FindChild("up").GetComponent<Text>().text = "+" + BattleManager.getInstance().getNumber(BattleManager.getInstance().getHimeLvDamage2(BattleManager.getInstance().getHimeLv(0) + BattleManager.getInstance().getAdd100Cnt()) - BattleManager.getInstance().getHimeDamage());
				}
				else
				{
					transform.FindChild("LvUpButton2").gameObject.SetActive(false);
				}
			}
			else
			{
				transform.FindChild("LvUpButton2").gameObject.SetActive(false);
			}
		}
		else
		{
			transform.FindChild("LvUpButton2").gameObject.SetActive(false);
		}

	}

	//オートタップ設定
	public void setAutoTapParam()
	{

		//レベル設定
		gameObject.transform.FindChild("lv").GetComponent<Text>().text = "Lv." + BattleManager.getInstance().getHimeLv(no);


		// The price always shows the cost of the next level from getHimeAddCoin, even while the
		// row is still locked.
		gameObject.transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = BattleManager.getInstance().getNumber(BattleManager.getInstance().getHimeAddCoin(no));

		if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
		{
			// The unlock hint sits on mada_bg and names the slot 0 level from getHituyouLv.
			gameObject.transform.FindChild("mada_bg").FindChild("Text").GetComponent<Text>().text = "Lv." + getHituyouLv(no) + "でアンロック";
		}
		else
		{
			gameObject.transform.FindChild("mada_bg").FindChild("Text").GetComponent<Text>().text = "Unlock with Lv " + getHituyouLv(no) + "";
		}


		// At level 0 the row offers to acquire the skill: the effect text shows the base 30
		// seconds, the button says "get", and the gain text is empty.
		if (BattleManager.getInstance().getHimeLv(no) == 0)
		{
			if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
			{
				//効果設定
				gameObject.transform.FindChild("damage").GetComponent<Text>().text = (30 + (5 * BattleManager.getInstance().getHimeLv(no))) + "秒間オートで攻撃";
				gameObject.transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "スキルゲット";
				gameObject.transform.FindChild("LvUpButton").FindChild("up").GetComponent<Text>().text = string.Empty;
			}
			else
			{
				//効果設定
				gameObject.transform.FindChild("damage").GetComponent<Text>().text = (30 + (5 * BattleManager.getInstance().getHimeLv(no))) + "sec AutoAttack";
				gameObject.transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "Skill get";
				gameObject.transform.FindChild("LvUpButton").FindChild("up").GetComponent<Text>().text = string.Empty;
			}
		}
		else
		{

			// From level 1 the duration is 30 + 5 × (level − 1), so level 1 shows the same 30 as
			// the level 0 preview and level 4 shows 45. Each level adds the shown "+5".
			if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
			{
				//効果設定
				gameObject.transform.FindChild("damage").GetComponent<Text>().text = (30 + (5 * (BattleManager.getInstance().getHimeLv(no) - 1))) + "秒間オートで攻撃";
				gameObject.transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "レベルアップ";
				gameObject.transform.FindChild("LvUpButton").FindChild("up").GetComponent<Text>().text = "+5秒";
			}
			else
			{
				//効果設定
				gameObject.transform.FindChild("damage").GetComponent<Text>().text = (30 + (5 * (BattleManager.getInstance().getHimeLv(no) - 1))) + "sec AutoAttack";
				gameObject.transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "LvUp";
				gameObject.transform.FindChild("LvUpButton").FindChild("up").GetComponent<Text>().text = "+5秒";
			}
		}


		// mada_bg is hidden once slot 0 reaches the unlock level; this method only ever hides it
		// and never shows it again.
		if (BattleManager.getInstance().getHimeLv(0) >= getHituyouLv(no))
		{

			gameObject.transform.FindChild("mada_bg").gameObject.SetActive(false);
		}
	}





	//ダメージ設定
	public void setItigekiParam()
	{

		//レベル設定
		gameObject.transform.FindChild("lv").GetComponent<Text>().text = "Lv." + BattleManager.getInstance().getHimeLv(no);

		// Both language branches write the same price; only the unlock hint differs.
		if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
		{
			gameObject.transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = BattleManager.getInstance().getNumber(BattleManager.getInstance().getHimeAddCoin(no));

			//説明文
			gameObject.transform.FindChild("mada_bg").FindChild("Text").GetComponent<Text>().text = "Lv." + getHituyouLv(no) + "でアンロック";

		}
		else
		{
			gameObject.transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = BattleManager.getInstance().getNumber(BattleManager.getInstance().getHimeAddCoin(no));

			//説明文
			gameObject.transform.FindChild("mada_bg").FindChild("Text").GetComponent<Text>().text = "Unlock with Lv " + getHituyouLv(no) + "";
		}


		// Level 0 previews 10000%; from level 1 the value is 10000 + 1000 × (level − 1), so level
		// 3 shows 12000% and each level adds the shown +1000%.
		if (BattleManager.getInstance().getHimeLv(no) == 0)
		{
			if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
			{
				if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
				{
					//効果設定
					gameObject.transform.FindChild("damage").GetComponent<Text>().text = "バーストの" + (10000 + 1000 * BattleManager.getInstance().getHimeLv(no)) + "%の攻撃";
					gameObject.transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "スキルゲット";
					gameObject.transform.FindChild("LvUpButton").FindChild("up").GetComponent<Text>().text = string.Empty;
				}
			}
			else
			{
				//効果設定
				gameObject.transform.FindChild("damage").GetComponent<Text>().text = "" + (10000 + 1000 * BattleManager.getInstance().getHimeLv(no)) + "% damage on burst";
				gameObject.transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "Skill get";
				gameObject.transform.FindChild("LvUpButton").FindChild("up").GetComponent<Text>().text = string.Empty;
			}
		}
		else
		{

			// The effect text shows the current level's value, not the next one's, because of the
			// − 1.
			if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
			{
				//効果設定
				gameObject.transform.FindChild("damage").GetComponent<Text>().text = "バーストの" + (10000 + 1000 * (BattleManager.getInstance().getHimeLv(no) - 1)) + "%の攻撃";
				gameObject.transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "レベルアップ";
				gameObject.transform.FindChild("LvUpButton").FindChild("up").GetComponent<Text>().text = "+" + 1000 + "%";
			}
			else
			{
				//効果設定
				gameObject.transform.FindChild("damage").GetComponent<Text>().text = "" + (10000 + 1000 * (BattleManager.getInstance().getHimeLv(no) - 1)) + "% damage on burst";
				gameObject.transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "LvUp";
				gameObject.transform.FindChild("LvUpButton").FindChild("up").GetComponent<Text>().text = "+" + 1000 + "%";
			}
		}


		// Same unlock rule as every other setter: slot 0's level against this row's unlock level.
		if (BattleManager.getInstance().getHimeLv(0) >= getHituyouLv(no))
		{

			gameObject.transform.FindChild("mada_bg").gameObject.SetActive(false);
		}
	}



	//クリティカル設定
	public void setCrtParam()
	{

		// The level and price texts are the same in both branches; only the unlock hint depends on
		// the language.
		if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
		{

			//レベル設定
			gameObject.transform.FindChild("lv").GetComponent<Text>().text = "Lv." + BattleManager.getInstance().getHimeLv(no);
			//コイン設定
			gameObject.transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = BattleManager.getInstance().getNumber(BattleManager.getInstance().getHimeAddCoin(no));

			gameObject.transform.FindChild("mada_bg").FindChild("Text").GetComponent<Text>().text = "Lv." + getHituyouLv(no) + "でアンロック";

		}
		else
		{
			//レベル設定
			gameObject.transform.FindChild("lv").GetComponent<Text>().text = "Lv." + BattleManager.getInstance().getHimeLv(no);
			//コイン設定
			gameObject.transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = BattleManager.getInstance().getNumber(BattleManager.getInstance().getHimeAddCoin(no));


			gameObject.transform.FindChild("mada_bg").FindChild("Text").GetComponent<Text>().text = "Unlock with Lv " + getHituyouLv(no) + "";
		}

		// The duration is 60 seconds at level 0 and 60 + 10 × (level − 1) from level 1, so level 5
		// shows 100; the burst-rate bonus text stays +20% at every level.
		if (BattleManager.getInstance().getHimeLv(no) == 0)
		{

			if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
			{
				//効果設定
				gameObject.transform.FindChild("damage").GetComponent<Text>().text = (60 + (10 * BattleManager.getInstance().getHimeLv(no))) + "秒間タップのバースト率+20%";
				gameObject.transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "スキルゲット";
				gameObject.transform.FindChild("LvUpButton").FindChild("up").GetComponent<Text>().text = string.Empty;
			}
			else
			{
				//効果設定
				gameObject.transform.FindChild("damage").GetComponent<Text>().text = (60 + (10 * BattleManager.getInstance().getHimeLv(no))) + "sec Tap burst rate + 20%";
				gameObject.transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "Skill get";
				gameObject.transform.FindChild("LvUpButton").FindChild("up").GetComponent<Text>().text = string.Empty;
			}
		}
		else
		{

			// Each level adds 10 seconds, which is the value shown in the gain text.
			if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
			{
				//効果設定
				gameObject.transform.FindChild("damage").GetComponent<Text>().text = (60 + (10 * (BattleManager.getInstance().getHimeLv(no) - 1))) + "秒間タップのバースト率+20%";
				gameObject.transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "レベルアップ";
				gameObject.transform.FindChild("LvUpButton").FindChild("up").GetComponent<Text>().text = "+10秒";
			}
			else
			{
				//効果設定
				gameObject.transform.FindChild("damage").GetComponent<Text>().text = (60 + (10 * (BattleManager.getInstance().getHimeLv(no) - 1))) + "sec Tap burst rate + 20%";
				gameObject.transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "LvUp";
				gameObject.transform.FindChild("LvUpButton").FindChild("up").GetComponent<Text>().text = "+10 Sec";
			}
		}


		// The overlay is hidden once slot 0 meets getHituyouLv.
		if (BattleManager.getInstance().getHimeLv(0) >= getHituyouLv(no))
		{

			gameObject.transform.FindChild("mada_bg").gameObject.SetActive(false);
		}
	}

	//仲間設定
	public void setNakamaCrtParam()
	{

		// Same layout as setCrtParam, except that the effect text names the other party members.
		if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
		{

			//レベル設定
			gameObject.transform.FindChild("lv").GetComponent<Text>().text = "Lv." + BattleManager.getInstance().getHimeLv(no);
			//コイン設定
			gameObject.transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = BattleManager.getInstance().getNumber(BattleManager.getInstance().getHimeAddCoin(no));

			gameObject.transform.FindChild("mada_bg").FindChild("Text").GetComponent<Text>().text = "Lv." + getHituyouLv(no) + "でアンロック";

		}
		else
		{
			//レベル設定
			gameObject.transform.FindChild("lv").GetComponent<Text>().text = "Lv." + BattleManager.getInstance().getHimeLv(no);
			//コイン設定
			gameObject.transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = BattleManager.getInstance().getNumber(BattleManager.getInstance().getHimeAddCoin(no));


			gameObject.transform.FindChild("mada_bg").FindChild("Text").GetComponent<Text>().text = "Unlock with Lv " + getHituyouLv(no) + "";
		}


		// The duration is 60 at level 0, then 60 + 10 × (level − 1); level 2 shows 70.
		if (BattleManager.getInstance().getHimeLv(no) == 0)
		{

			if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
			{
				//効果設定
				gameObject.transform.FindChild("damage").GetComponent<Text>().text = (60 + (10 * BattleManager.getInstance().getHimeLv(no))) + "秒間仲間のバースト率+20%";
				gameObject.transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "スキルゲット";
				gameObject.transform.FindChild("LvUpButton").FindChild("up").GetComponent<Text>().text = string.Empty;
			}
			else
			{
				//効果設定
				gameObject.transform.FindChild("damage").GetComponent<Text>().text = (60 + (10 * BattleManager.getInstance().getHimeLv(no))) + "sec fellow burst rate + 20%";
				gameObject.transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "Skill get";
				gameObject.transform.FindChild("LvUpButton").FindChild("up").GetComponent<Text>().text = string.Empty;
			}
		}
		else
		{

			// Each level adds 10 seconds, which is the value shown in the gain text.
			if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
			{
				//効果設定
				gameObject.transform.FindChild("damage").GetComponent<Text>().text = (60 + (10 * (BattleManager.getInstance().getHimeLv(no) - 1))) + "秒間仲間のバースト率+20%";
				gameObject.transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "レベルアップ";
				gameObject.transform.FindChild("LvUpButton").FindChild("up").GetComponent<Text>().text = "+10秒";
			}
			else
			{
				//効果設定
				gameObject.transform.FindChild("damage").GetComponent<Text>().text = (60 + (10 * (BattleManager.getInstance().getHimeLv(no) - 1))) + "sec fellow burst rate + 20%";
				gameObject.transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "LvUp";
				gameObject.transform.FindChild("LvUpButton").FindChild("up").GetComponent<Text>().text = "+10 Sec";
			}
		}

		// The overlay is hidden once slot 0 meets getHituyouLv.
		if (BattleManager.getInstance().getHimeLv(0) >= getHituyouLv(no))
		{

			gameObject.transform.FindChild("mada_bg").gameObject.SetActive(false);
		}
	}



	//スピード設定
	public void setSpeedUpParam()
	{

		// Same layout as the other setters; the level, price and unlock hint are written in each
		// language branch.
		if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
		{

			//レベル設定
			gameObject.transform.FindChild("lv").GetComponent<Text>().text = "Lv." + BattleManager.getInstance().getHimeLv(no);
			//コイン設定
			gameObject.transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = BattleManager.getInstance().getNumber(BattleManager.getInstance().getHimeAddCoin(no));

			gameObject.transform.FindChild("mada_bg").FindChild("Text").GetComponent<Text>().text = "Lv." + getHituyouLv(no) + "でアンロック";

		}
		else
		{
			//レベル設定
			gameObject.transform.FindChild("lv").GetComponent<Text>().text = "Lv." + BattleManager.getInstance().getHimeLv(no);
			//コイン設定
			gameObject.transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = BattleManager.getInstance().getNumber(BattleManager.getInstance().getHimeAddCoin(no));


			gameObject.transform.FindChild("mada_bg").FindChild("Text").GetComponent<Text>().text = "Unlock with Lv " + getHituyouLv(no) + "";
		}


		// The duration is 30 at level 0, then 30 + 5 × (level − 1); level 3 shows 40.
		if (BattleManager.getInstance().getHimeLv(no) == 0)
		{

			if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
			{
				//効果設定
				gameObject.transform.FindChild("damage").GetComponent<Text>().text = (30 + (5 * BattleManager.getInstance().getHimeLv(no))) + "秒間仲間の攻撃速度大幅UP";
				gameObject.transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "スキルゲット";
				gameObject.transform.FindChild("LvUpButton").FindChild("up").GetComponent<Text>().text = string.Empty;
			}
			else
			{
				//効果設定
				gameObject.transform.FindChild("damage").GetComponent<Text>().text = (30 + (5 * BattleManager.getInstance().getHimeLv(no))) + "sec fellow speed UP";
				gameObject.transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "Skill get";
				gameObject.transform.FindChild("LvUpButton").FindChild("up").GetComponent<Text>().text = string.Empty;
			}
		}
		else
		{

			// Each level adds 5 seconds, which is the value shown in the gain text.
			if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
			{
				//効果設定
				gameObject.transform.FindChild("damage").GetComponent<Text>().text = (30 + (5 * (BattleManager.getInstance().getHimeLv(no) - 1))) + "秒間仲間の攻撃速度大幅UP";
				gameObject.transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "レベルアップ";
				gameObject.transform.FindChild("LvUpButton").FindChild("up").GetComponent<Text>().text = "+5秒";
			}
			else
			{
				//効果設定
				gameObject.transform.FindChild("damage").GetComponent<Text>().text = (30 + (5 * (BattleManager.getInstance().getHimeLv(no) - 1))) + "sec fellow speed UP";
				gameObject.transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "LvUp";
				gameObject.transform.FindChild("LvUpButton").FindChild("up").GetComponent<Text>().text = "+5 Sec";
			}
		}

		// The overlay is hidden once slot 0 meets getHituyouLv.
		if (BattleManager.getInstance().getHimeLv(0) >= getHituyouLv(no))
		{

			gameObject.transform.FindChild("mada_bg").gameObject.SetActive(false);
		}
	}

	//追加攻撃設定
	public void setComboAttackParam()
	{

		// The level, price and unlock hint are written as in the other setters.
		if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
		{

			//レベル設定
			gameObject.transform.FindChild("lv").GetComponent<Text>().text = "Lv." + BattleManager.getInstance().getHimeLv(no);
			//コイン設定
			gameObject.transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = BattleManager.getInstance().getNumber(BattleManager.getInstance().getHimeAddCoin(no));

			gameObject.transform.FindChild("mada_bg").FindChild("Text").GetComponent<Text>().text = "Lv." + getHituyouLv(no) + "でアンロック";

		}
		else
		{
			//レベル設定
			gameObject.transform.FindChild("lv").GetComponent<Text>().text = "Lv." + BattleManager.getInstance().getHimeLv(no);
			//コイン設定
			gameObject.transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = BattleManager.getInstance().getNumber(BattleManager.getInstance().getHimeAddCoin(no));


			gameObject.transform.FindChild("mada_bg").FindChild("Text").GetComponent<Text>().text = "Unlock with Lv " + getHituyouLv(no) + "";
		}


		// The duration is 5 seconds at level 0 and 5 + (level − 1) from level 1, so level 4 shows
		// 8.
		if (BattleManager.getInstance().getHimeLv(no) == 0)
		{

			if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
			{
				//効果設定
				gameObject.transform.FindChild("damage").GetComponent<Text>().text = (5 + BattleManager.getInstance().getHimeLv(no)) + "秒間 強攻撃 85%で継続";
				gameObject.transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "スキルゲット";
				gameObject.transform.FindChild("LvUpButton").FindChild("up").GetComponent<Text>().text = string.Empty;
			}
			else
			{
				//効果設定
				gameObject.transform.FindChild("damage").GetComponent<Text>().text = (5 + BattleManager.getInstance().getHimeLv(no)) + "秒間 強攻撃 85%で継続";
				gameObject.transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "Skill get";
				gameObject.transform.FindChild("LvUpButton").FindChild("up").GetComponent<Text>().text = string.Empty;
			}
		}
		else
		{

			//効果設定
			gameObject.transform.FindChild("damage").GetComponent<Text>().text = (5 + (BattleManager.getInstance().getHimeLv(no) - 1)) + "秒間 強攻撃 85%で継続";
			gameObject.transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "レベルアップ";
			gameObject.transform.FindChild("LvUpButton").FindChild("up").GetComponent<Text>().text = "+" + 5 + "%";
		}


		if (BattleManager.getInstance().getHimeLv(0) >= getHituyouLv(no))
		{

			gameObject.transform.FindChild("mada_bg").gameObject.SetActive(false);
		}
	}


	//コイン設定
	public void setTapCoinParam()
	{

		// The level, price and unlock hint are written as in the other setters.
		if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
		{

			//レベル設定
			gameObject.transform.FindChild("lv").GetComponent<Text>().text = "Lv." + BattleManager.getInstance().getHimeLv(no);
			//コイン設定
			gameObject.transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = BattleManager.getInstance().getNumber(BattleManager.getInstance().getHimeAddCoin(no));

			gameObject.transform.FindChild("mada_bg").FindChild("Text").GetComponent<Text>().text = "Lv." + getHituyouLv(no) + "でアンロック";

		}
		else
		{
			//レベル設定
			gameObject.transform.FindChild("lv").GetComponent<Text>().text = "Lv." + BattleManager.getInstance().getHimeLv(no);
			//コイン設定
			gameObject.transform.FindChild("LvUpButton").FindChild("Coin").FindChild("coin").GetComponent<Text>().text = BattleManager.getInstance().getNumber(BattleManager.getInstance().getHimeAddCoin(no));


			gameObject.transform.FindChild("mada_bg").FindChild("Text").GetComponent<Text>().text = "Unlock with Lv " + getHituyouLv(no) + "";
		}


		// At level 0 the English text puts the duration after the coin bonus; the value is 30 + 5
		// × level, which gives 30.
		if (BattleManager.getInstance().getHimeLv(no) == 0)
		{

			if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
			{
				//効果設定
				gameObject.transform.FindChild("damage").GetComponent<Text>().text = (30 + (5 * (BattleManager.getInstance().getHimeLv(no)))) + "秒間タップ攻撃でのコイン+1枚";
				gameObject.transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "スキルゲット";
				gameObject.transform.FindChild("LvUpButton").FindChild("up").GetComponent<Text>().text = string.Empty;
			}
			else
			{
				//効果設定
				gameObject.transform.FindChild("damage").GetComponent<Text>().text = "Coin+1 in tap attack for " + (30 + (5 * (BattleManager.getInstance().getHimeLv(no)))) + "Sec";
				gameObject.transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "Skill get";
				gameObject.transform.FindChild("LvUpButton").FindChild("up").GetComponent<Text>().text = string.Empty;
			}
		}
		else
		{

			// From level 1 the duration is 30 + 5 × (level − 1), so level 6 shows 55; each level
			// adds 5 seconds.
			if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
			{
				//効果設定
				gameObject.transform.FindChild("damage").GetComponent<Text>().text = (30 + (5 * (BattleManager.getInstance().getHimeLv(no) - 1))) + "秒間タップ攻撃でのコイン+1枚";
				gameObject.transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "レベルアップ";
				gameObject.transform.FindChild("LvUpButton").FindChild("up").GetComponent<Text>().text = "+5秒";
			}
			else
			{
				//効果設定
				gameObject.transform.FindChild("damage").GetComponent<Text>().text = "Coin+1 in tap attack for " + (30 + (5 * (BattleManager.getInstance().getHimeLv(no) - 1))) + "Sec";
				gameObject.transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "LvUp";
				gameObject.transform.FindChild("LvUpButton").FindChild("up").GetComponent<Text>().text = "+5 Sec";
			}
		}


		// The overlay is hidden once slot 0 meets getHituyouLv.
		if (BattleManager.getInstance().getHimeLv(0) >= getHituyouLv(no))
		{

			gameObject.transform.FindChild("mada_bg").gameObject.SetActive(false);
		}
	}



	//転生ボタン設定
	public void setTenseiParam()
	{

		//レベル設定
		gameObject.transform.FindChild("lv").GetComponent<Text>().text = "Lv." + BattleManager.getInstance().getTenseiCnt();
		//コイン設定
		gameObject.transform.FindChild("LvUpButton").FindChild("Coin").gameObject.SetActive(false);

		// The level text shows getTenseiCnt instead of a skill level, and the Coin child is
		// hidden, so this row never shows a price.
		if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
		{
			gameObject.transform.FindChild("mada_bg").FindChild("Text").GetComponent<Text>().text = "Lv." + getHituyouLv(no) + "でアンロック";

			//効果設定
			gameObject.transform.FindChild("damage").GetComponent<Text>().text = "アイテムを持ち越して最初から";
			gameObject.transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "確認";

		}
		else
		{
			gameObject.transform.FindChild("mada_bg").FindChild("Text").GetComponent<Text>().text = "Unlock with Lv " + getHituyouLv(no) + "";

			//効果設定
			gameObject.transform.FindChild("damage").GetComponent<Text>().text = "Beginning carry over items";
			gameObject.transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().text = "Confirm";
		}

		// The confirm label uses a fixed font size of 24, and the gain text is cleared because
		// this row has no level gain.
		gameObject.transform.FindChild("LvUpButton").FindChild("lv_up").GetComponent<Text>().fontSize = 24;
		gameObject.transform.FindChild("LvUpButton").FindChild("up").GetComponent<Text>().text = string.Empty;

		// Slot 7 is also locked behind mada_bg until slot 0 reaches its unlock level.
		if (BattleManager.getInstance().getHimeLv(0) >= getHituyouLv(no))
		{

			gameObject.transform.FindChild("mada_bg").gameObject.SetActive(false);
		}

	}





	/// <summary>
	/// Press feedback for LvUpButton: grows it to 1.1× over 0.2 s. It acts only when the tap flag
	/// is set and no other press on this row is active.
	/// </summary>
	public void onClick()
	{

		if (BattleManager.getInstance().getTapFlg())
		{

			if (tap_flg == false)
			{
				tap_flg = true;
				// Stops any running tween on the button first, so the scale-up does not compete
				// with a shrink still in progress.
				iTween.Stop(gameObject.transform.FindChild("LvUpButton").gameObject);
				iTween.ScaleTo(gameObject.transform.FindChild("LvUpButton").gameObject, iTween.Hash("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
			}
		}
	}

	/// <summary>
	/// Release handler: returns LvUpButton to 1.0× when a press is active. It does not check
	/// getTapFlg, so a button grown before taps were disabled can still shrink back.
	/// </summary>
	public void unClick()
	{

		if (tap_flg == true)
		{
			tap_flg = false;
			iTween.Stop(gameObject.transform.FindChild("LvUpButton").gameObject);
			iTween.ScaleTo(gameObject.transform.FindChild("LvUpButton").gameObject, iTween.Hash("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}
	}


	/// <summary>
	/// Same feedback as onClick, applied to LvUpButton2.
	/// </summary>
	public void onClick2()
	{

		if (BattleManager.getInstance().getTapFlg())
		{

			if (tap_flg == false)
			{
				tap_flg = true;
				iTween.Stop(gameObject.transform.FindChild("LvUpButton2").gameObject);
				iTween.ScaleTo(gameObject.transform.FindChild("LvUpButton2").gameObject, iTween.Hash("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
			}
		}
	}

	/// <summary>
	/// Same as unClick for LvUpButton2. Because tap_flg is shared, this also clears a press that
	/// started on the other button, while scaling only LvUpButton2.
	/// </summary>
	public void unClick2()
	{

		if (tap_flg == true)
		{
			tap_flg = false;
			iTween.Stop(gameObject.transform.FindChild("LvUpButton2").gameObject);
			iTween.ScaleTo(gameObject.transform.FindChild("LvUpButton2").gameObject, iTween.Hash("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Opens the status view through BattleManager, but only from slot 0's row and only while taps
	/// are allowed.
	/// </summary>
	public void showHimeStatus()
	{

		if (no == 0)
		{
			if (BattleManager.getInstance().getTapFlg())
			{

				BattleManager.getInstance().showHimeStatus();
			}

		}
	}

	/// <summary>
	/// Press feedback on slot 0's icon: scales it to 1.1× while taps are allowed and no press on
	/// this row is active. Other slots ignore it.
	/// </summary>
	public void onHimeClick()
	{

		if (no == 0)
		{
			if (BattleManager.getInstance().getTapFlg())
			{

				if (tap_flg == false)
				{
					tap_flg = true;
					iTween.ScaleTo(gameObject.transform.FindChild("icon").gameObject, iTween.Hash("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
				}
			}
		}


	}

	/// <summary>
	/// Returns slot 0's icon to 1.0× and clears the shared press flag. Other slots leave tap_flg
	/// untouched.
	/// </summary>
	public void unHimeClick()
	{

		if (no == 0)
		{
			if (tap_flg == true)
			{
				tap_flg = false;
				iTween.ScaleTo(gameObject.transform.FindChild("icon").gameObject, iTween.Hash("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
			}
		}


	}


	/// <summary>
	/// Prefab that addLv instantiates for slot 7 once the story and tensei button flags allow it.
	/// </summary>
	public GameObject tensei_obj_def;
}
