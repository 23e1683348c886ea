/*
 * Runs the battle side of BattleManager. startE_Hime0 and showDamage1 roll a critical, derive
 * damage and coin amounts and pass them to the showDamage variants, which show floating text,
 * update the saved record damage and sec_damage, damage the enemy and release pooled coin objects.
 * setHimeDamage and setNakamaDamage precompute those per-hit values from level tables and item and
 * skill bonuses, so hits use whatever they last stored. Currency helpers keep coin as decimal
 * strings in save_data and refresh on-screen counters, and nextEnemy advances battle and stage
 * numbers, starts boss fights and spawns the next enemy.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

using BigInteger = System.Numerics.BigInteger;

public partial class BattleManager : MonoBehaviour {

	/// <summary>
	/// Modes 0 to 5 are each gated by their own voice_setting slot (mode 3 by slot 1, 0 by 2, 1 by
	/// 3, 2 by 4, 5 by 5, 4 by 6), and a zero there mutes the call; other modes skip the gate. The
	/// clip plays only when g_mode is 0 or equals gamen_mode, and kbn picks the clip array that no
	/// indexes; a kbn with no branch plays nothing.
	/// </summary>
	public void playVoice( int mode,int kbn,int no,int g_mode) {
		if( mode == 3 ) {
			if (save_data.voice_setting[1] == 0) {
				return;
			}
		}else if( mode == 0 ) {
			if (save_data.voice_setting[2] == 0) {
				return;
			}
		}else if( mode == 1 ) {
			if (save_data.voice_setting[3] == 0) {
				return;
			}
		}else if( mode == 2 ) {
			if (save_data.voice_setting[4] == 0) {
				return;
			}
		}else if( mode == 5 ) {
			if (save_data.voice_setting[5] == 0) {
				return;
			}
		}else if( mode == 4 ) {
			if (save_data.voice_setting[6] == 0) {
				return;
			}
		}
		if( gamen_mode == g_mode || g_mode == 0) {
			if( kbn == 0 ) {
				voice.PlayOneShot(voice_hime[no]);
			} else if (kbn == 1) {
				voice.PlayOneShot(voice_meido[no]);
			} else if (kbn == 2) {
				voice.PlayOneShot(voice_sensi[no]);
			} else if (kbn == 3) {
				voice.PlayOneShot(voice_mahou[no]);
			} else if (kbn == 6) {
				voice.PlayOneShot(voice_ninja[no]);
			} else if (kbn == 4) {
				voice.PlayOneShot(voice_kakutou[no]);
			} else if (kbn == 9) {
				voice.PlayOneShot(voice_sinkan[no]);
			} else if (kbn == 5) {
				voice.PlayOneShot(voice_archer[no]);
			} else if (kbn == 7) {
				voice.PlayOneShot(voice_kenshi[no]);
			} else if (kbn == 10) {
				voice.PlayOneShot(voice_jujutu[no]);
			} else if (kbn == 11) {
				voice.PlayOneShot(voice_asasin[no]);
			} else if (kbn == 12) {
				voice.PlayOneShot(voice_renkin[no]);
			} else if (kbn == 13) {
				voice.PlayOneShot(voice_gunner[no]);
			} else if (kbn == 8) {
				voice.PlayOneShot(voice_makensi[no]);
			} else if (kbn == 14) {
				voice.PlayOneShot(voice_madousi[no]);
			} else if (kbn == 99) {
				voice.PlayOneShot(voice_maou[no]);
			}
		}
	}

	/// <summary>
	/// Acts only while an enemy exists and its Enemy.mode is 2. A critical roll swaps in the
	/// precomputed critical damage and coin and counts toward critical_cnt. Both values then get
	/// the combo factor, and the boss factor when boss_flg is nonzero; combo_cnt 25 gives a factor
	/// of 1 + 25 * 0.01 = 1.25.
	/// </summary>
	public void startE_Hime0(Vector2 pos) {
		if (enemy != null && enemy.GetComponent<Enemy>().mode == 2) {
			BigInteger wdmg = 0;
			BigInteger wcoin = 0;
			bool crt = crtCheck();
			if (crt == true) {
				playSe(8, 1);
				wdmg = hime_clt_damage;
				wcoin = hime_clt_coin;
				save_data.critical_cnt += 1;
			} else {
				playSe(7, 1);
				wdmg = hime_damage;
				wcoin = hime_damage_coin;
			}
			wdmg = Util.byBigInteger(wdmg, 1 + ((float)combo_cnt * 0.01f));
			wcoin = Util.byBigInteger(wcoin, 1 + ((float)combo_cnt * 0.01f));

			if (save_data.boss_flg != 0) {
				wdmg = Util.byBigInteger(wdmg, 1 + ((float)skill_tap_boss / 100.0f));
				wcoin = Util.byBigInteger(wcoin, 1 + ((float)skill_tap_boss / 100.0f));
			}

			// The hit effect spawns only when effect_kbn is nonzero; skill_crt_flg and the
			// critical roll together pick one of four effect prefabs.
			if (save_data.effect_kbn != 0) {
				if (skill_crt_flg == true) {
					if (crt == true) {
						Instantiate(e_hime0_4_def).transform.position = new Vector2(pos.x, pos.y);
					} else {
						Instantiate(e_hime0_3_def).transform.position = new Vector2(pos.x, pos.y);
					}
				} else {
					if (crt == true) {
						Instantiate(e_hime0_2_def).transform.position = new Vector2(pos.x, pos.y);
					} else {
						Instantiate(e_hime0_def).transform.position = new Vector2(pos.x, pos.y);
					}
				}
			}
			// kbn 10 tells showDamage2 to use the critical text style; the text sits 64 units
			// above the hit point.
			if (crt == true) {
				showDamage2(10, wdmg, wcoin, new Vector2(pos.x, pos.y + 64));
			} else {
				showDamage2(0, wdmg, wcoin, new Vector2(pos.x, pos.y + 64));
			}
		}
	}

	/// <summary>
	/// Draws 0 to 99, so a rate of N succeeds N times in 100; a rate of 0 never succeeds and 100 or
	/// more always does.
	/// </summary>
	public bool crtCheck() {
		int val = UnityEngine.Random.Range(0, 100);
		if (val < getHimeCltKakuritu()) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Adds 20 points while skill_crt_flg is set, so a base rate of 6 becomes 26.
	/// </summary>
	public int getHimeCltKakuritu() {
		int wint = hime_clt_kakuritu;
		if (skill_crt_flg == true) {
			wint += 20;
		}
		return wint;
	}

	/// <summary>
	/// Companion hit for slot kbn. The critical chance is nakama_clt_kakuritu[kbn], plus 20 when
	/// skill_param_cnt[4] is 1, compared against a 0 to 99 draw. bai then applies to damage and
	/// coin, followed by the slot's boss factor during boss fights; a critical also switches the
	/// text style.
	/// </summary>
	public void showDamage1(int kbn,float bai,Vector2 pos) {
		if(enemy != null) {
			BigInteger wdmg = BigInteger.Parse("0");
			BigInteger wcoin = BigInteger.Parse("0");
			bool clt = false;

			int wcnt = 0;
			if (save_data.skill_param_cnt[4] == 1) {
				wcnt = 20;
			}

			if (nakama_clt_kakuritu[kbn] + wcnt > UnityEngine.Random.Range(0, 100)) {
				wdmg = nakama_clt_damage[kbn];
				wcoin = nakama_clt_coin[kbn];
				clt = true;
			} else {
				wdmg = nakama_damage[kbn];
				wcoin = nakama_damage_coin[kbn];
			}
			wdmg = Util.byBigInteger(wdmg, bai);
			wcoin = Util.byBigInteger(wcoin, bai);

			if (save_data.boss_flg != 0) {
				wdmg = Util.byBigInteger(wdmg, 1 + ((float)skill_nakama_boss[kbn] / 100.0f));
				wcoin = Util.byBigInteger(wcoin, 1 + ((float)skill_nakama_boss[kbn] / 100.0f));
			}

			if (getInstance().getDamageKbn() == 1) {
				if (clt == true) {
					damage_text[damage_text_no].GetComponent<DamagePro>().showDamage2(getNumber(wdmg), pos);
				} else {
					damage_text[damage_text_no].GetComponent<DamagePro>().showDamage(getNumber(wdmg), pos);
				}
				// damage_text is a set of reusable text objects; Util.getNextNum advances the
				// index, given the array length.
				damage_text_no = Util.getNextNum(damage_text_no, damage_text.Length);
			}
			// max_damage is stored as a decimal string, so it is parsed for each comparison and
			// written back with ToString.
			if (wdmg > BigInteger.Parse(save_data.max_damage)) {
				save_data.max_damage = wdmg.ToString();
			}
			sec_damage += wdmg;
			enemy.GetComponent<Enemy>().setDamage(wdmg);
			popCoin(wcoin, 1, pos);
		}
	}

	/// <summary>
	/// Takes damage the caller already computed: normal text style, no critical or bonus factors,
	/// then the same record, sec_damage and enemy updates as showDamage2, and one coin.
	/// </summary>
	public void showDamage3(BigInteger dmg,BigInteger pcoin,Vector2 pos) {
		if (enemy != null) {
			if (getInstance().getDamageKbn() == 1) {
				damage_text[damage_text_no].GetComponent<DamagePro>().showDamage(getNumber(dmg), pos);
				damage_text_no = Util.getNextNum(damage_text_no, damage_text.Length);
			}
			if (dmg > BigInteger.Parse(save_data.max_damage)) {
				save_data.max_damage = dmg.ToString();
			}
			sec_damage += dmg;
			enemy.GetComponent<Enemy>().setDamage(dmg);

			int cnt = 1;

			popCoin(pcoin, cnt, pos);
		}
	}

	/// <summary>
	/// Same as showDamage3 except the damage is not added to sec_damage.
	/// </summary>
	public void showDamage4(BigInteger dmg,BigInteger pcoin,Vector2 pos) {
		if (enemy != null) {
			if (getInstance().getDamageKbn() == 1) {
				damage_text[damage_text_no].GetComponent<DamagePro>().showDamage(getNumber(dmg), pos);
				damage_text_no = Util.getNextNum(damage_text_no, damage_text.Length);
			}
			if (dmg > BigInteger.Parse(save_data.max_damage)) {
				save_data.max_damage = dmg.ToString();
			}
			enemy.GetComponent<Enemy>().setDamage(dmg);

			int cnt = 1;
			popCoin(pcoin, cnt, pos);
		}
	}

	/// <summary>
	/// kbn 10 selects the critical text style and any other value shows normal text.
	/// </summary>
	public void showDamage2(int kbn, BigInteger dmg, BigInteger pcoin, Vector2 pos) {
		if (enemy != null) {
			if (getInstance().getDamageKbn() == 1) {
				if (kbn == 10) {
					damage_text[damage_text_no].GetComponent<DamagePro>().showDamage2(getNumber(dmg), pos);
				}else {
					damage_text[damage_text_no].GetComponent<DamagePro>().showDamage(getNumber(dmg), pos);
				}
				damage_text_no = Util.getNextNum(damage_text_no, damage_text.Length);
			}
			if (dmg > BigInteger.Parse(save_data.max_damage)) {
				save_data.max_damage = dmg.ToString();
			}
			sec_damage += dmg;
			enemy.GetComponent<Enemy>().setDamage(dmg);

			int cnt = 1;
			// A nonzero skill_param_cnt[5] makes popCoin hand the full pcoin amount to two coin
			// objects instead of one.
			if (save_data.skill_param_cnt[5] > 0) {
				cnt = 2;
			}
			popCoin(pcoin, cnt, pos);
		}
	}

	/// <summary>
	/// Amounts of zero or less release nothing; otherwise cnt pooled coin objects each receive
	/// bint, taken in turn from coin_obj_no.
	/// </summary>
	public void popCoin(BigInteger bint, int cnt, Vector2 pos) {
		if (bint <= 0) {
			return;
		}
		for (int i = 0; i < cnt; ++i) {
			coin_obj[coin_obj_no].GetComponent<Coin>().popCoin(bint, pos, 0);
			coin_obj_no = Util.getNextNum(coin_obj_no, coin_obj.Length);
		}
	}

	public void popCoinGetEffect(Vector2 pos) {
		GameObject wobj = Instantiate(coin_get_def, coin_layer.transform);
		wobj.GetComponent<CoinGetEffect>().startAnm(pos);
	}

	/// <summary>
	/// Unlike coins, rings here and daia below are fresh instances, cnt of them at pos.
	/// </summary>
	public void popRing(int cnt, Vector2 pos) {
		for (int i = 0; i < cnt; ++i) {
			GameObject wobj = Instantiate(ring_def);
			wobj.GetComponent<Ring>().popRing(pos, 0);
		}
	}
	public void popDaia(int cnt, Vector2 pos) {
		for (int i = 0; i < cnt; ++i) {
			GameObject wobj = Instantiate(daia_def);
			wobj.GetComponent<Daia>().popDaia(pos, 0);
		}
	}


	/// <summary>
	/// Recomputes the cached values startE_Hime0 reads: base damage from getHimeLvDamage2, coin
	/// from damage with item and skill coin factors, and critical damage from a 1.5 factor and then
	/// one factor combining item and skill critical power; item_tap_clt_power 20 and
	/// skill_tap_clt_power 30 give 1 + 0.2 + 0.3 = 1.5.
	/// </summary>
	public void setHimeDamage() {
		hime_damage = getHimeLvDamage2(save_data.hime_lv[0]);
		hime_damage_coin = Util.byBigInteger(hime_damage, 1 + ((float)item_tap_coin / 100.0f));
		hime_damage_coin = Util.byBigInteger(hime_damage_coin, 1 + ((float)skill_tap_coin / 100.0f));
		hime_clt_damage = Util.byBigInteger(hime_damage, 1.5f);
		hime_clt_damage = Util.byBigInteger(hime_clt_damage, 1 + ((float)item_tap_clt_power / 100.0f) + ((float)skill_tap_clt_power / 100.0f));
		hime_clt_coin = Util.byBigInteger(hime_clt_damage, 1 + ((float)item_tap_coin / 100.0f));
		hime_clt_coin = Util.byBigInteger(hime_clt_coin, 1 + ((float)skill_tap_coin / 100.0f));

		// The critical rate starts at 1 and is a percentage that crtCheck compares against its
		// draw; hime_skill_speed is six times item_hime_skill_time.
		hime_clt_kakuritu = 1 + item_tap_clt + skill_tap_clt;
		hime_skill_speed = item_hime_skill_time * 6;

		// takara_coin uses the factor 10 * (1 + item_takara_coin / 100), so item_takara_coin 50
		// gives 15, and taiki_coin uses (1 + item_game_out_coin / 100) / 10, which is 0.1 at 0.
		// Each then gets the matching skill factor.
		takara_coin = Util.byBigInteger(hime_damage, 10 * (1 + ((float)item_takara_coin / 100.0f)));
		takara_coin = Util.byBigInteger(takara_coin, 1 + ((float)skill_takara_coin / 100.0f));
		taiki_coin = Util.byBigInteger(hime_damage, 1 * ((1 + (float)item_game_out_coin / 100) / 10));
		taiki_coin = Util.byBigInteger(taiki_coin, 1 + ((float)skill_game_out_coin / 100.0f));
		takara_pop = item_takara_pop + skill_takara_pop;
		// The diamond chance starts at 20 and is capped at 100; takara_daia_cnt starts at 5.
		takara_daia_pasent = 20 + item_takara_daia_pasent + skill_takara_daia_pasent;
		if (takara_daia_pasent > 100) {
			takara_daia_pasent = 100;
		}
		takara_daia_cnt = 5 + item_takara_daia_cnt + skill_takara_daia_cnt;
	}

	/// <summary>
	/// Below level 10 it starts at 100 and applies a 1.1 factor once for each level above 1, so
	/// levels 0 and 1 both give 100. From level 10 on it starts from hime_damage_kugiri[lv / 10 -
	/// 1] and applies 1.1 lv % 10 times: level 23 starts from entry 1 and applies it 3 times.
	/// </summary>
	public BigInteger getHimeLvDamage(int wlv) {
		int num = wlv % 10;
		int cnt = wlv / 10;
		BigInteger wint = 100;
		if (cnt == 0) {
			for (int i = 1; i < wlv; ++i) {
				wint = Util.byBigInteger(wint, 1.1f);
			}
		} else {
			wint = hime_damage_kugiri[cnt - 1];
			for (int i = 0; i < num; ++i) {
				wint = Util.byBigInteger(wint, 1.1f);
			}
		}
		return wint;
	}

	/// <summary>
	/// Applies the item and skill power factors, then a factor of 100 when hime_skill[9] is 1. It
	/// then adds 0.005 of the cached nakama_damage of each of the first 14 companions above level 0
	/// and applies the hime_rank factor. It therefore reflects whatever companion values
	/// setNakamaDamage last stored.
	/// </summary>
	public BigInteger getHimeLvDamage2(int lv) {

		BigInteger wint = getHimeLvDamage(lv);

		wint = Util.byBigInteger(wint, 1 + ((float)item_tap_power / 100.0f));
		wint = Util.byBigInteger(wint, 1 + ((float)skill_tap_power / 100.0f));

		if (save_data.hime_skill[9] == 1) {
			wint = Util.byBigInteger(wint, 100.0f);
		}
		BigInteger wint2 = BigInteger.Parse("0");
		for(int i = 0; i < 14; ++i) {
			if(save_data.nakama_lv[i] > 0) {
				BigInteger wdmg = Util.byBigInteger(nakama_damage[i], 0.005f);
				wint2 = wint2 + wdmg;
			}
		}
		wint = wint + wint2;

		wint = Util.byBigInteger(wint, save_data.hime_rank);

		return wint;
	}

	/// <summary>
	/// Applies the item and per-slot skill power factors, and a factor of 100 when
	/// getNakamaSkill(no, 9) is 1, then a rank factor based on getNinzuCnt.
	/// </summary>
	public BigInteger getNakamaLvDamage2(int no,int lv) {

		BigInteger wint = getNakamaLvDamage(no, lv);

		wint = Util.byBigInteger(wint, 1 + ((float)item_nakama_power / 100.0f));
		wint = Util.byBigInteger(wint, 1 + ((float)skill_nakama_power[no] / 100.0f));

		if (getNakamaSkill(no, 9) == 1) {
			wint = Util.byBigInteger(wint, 100.0f);
		}

		//ボス以外の人数チェック
		int cnt = getNinzuCnt();

		float ft = 1;

		// The rank factor is rank divided by count, floored at 1: rank 4 with count 3 gives
		// 1.3333334 and rank 5 with count 2 gives 2.5. Ranks outside 2 to 5, and counts a rank
		// does not list, such as 0, keep the factor at 1.
		int rank = getNakamaRank(no);
		if (rank == 2) {
			if (cnt == 1) {
				ft = 2;
			} else if (cnt >= 2) {
				ft = 1;
			}
		} else if (rank == 3) {
			if (cnt == 1) {
				ft = 3;
			} else if (cnt == 2) {
				ft = 1.5f;
			} else if (cnt >= 3) {
				ft = 1;
			}
		} else if (rank == 4) {
			if (cnt == 1) {
				ft = 4;
			} else if (cnt == 2) {
				ft = 2;
			} else if (cnt == 3) {
				ft = 1.3333334f;
			} else if (cnt >= 4) {
				ft = 1;
			}
		} else if (rank == 5) {
			if (cnt == 1) {
				ft = 5;
			} else if (cnt == 2) {
				ft = 2.5f;
			} else if (cnt == 3) {
				ft = 1.6666666f;
			} else if (cnt == 4) {
				ft = 1.25f;
			} else if (cnt == 5) {
				ft = 1;
			}
		}

		wint = Util.byBigInteger(wint, ft);

		//倍率リセット
		nakama_damage_bai[no] = 1;

		return wint;
	}

	/// <summary>
	/// Fills the cached values for slot no that showDamage1 reads. Critical coin builds on the coin
	/// value, not on critical damage, and then gets the same 1.5 and critical power factors.
	/// </summary>
	public void setNakamaDamage(int no) {
		nakama_damage[no] = getNakamaLvDamage2(no, save_data.nakama_lv[no]);
		nakama_damage_coin[no] = Util.byBigInteger(nakama_damage[no], 1 + ((float)item_nakama_coin / 100.0f));
		nakama_damage_coin[no] = Util.byBigInteger(nakama_damage_coin[no], 1 + ((float)skill_nakama_coin[no] / 100.0f));
		nakama_clt_damage[no] = Util.byBigInteger(nakama_damage[no], 1.5f);
		nakama_clt_damage[no] = Util.byBigInteger(nakama_clt_damage[no], 1 + ((float)item_nakama_clt_power / 100.0f) + ((float)skill_nakama_clt_power[no] / 100.0f));
		nakama_clt_coin[no] = Util.byBigInteger(nakama_damage_coin[no], 1.5f);
		nakama_clt_coin[no] = Util.byBigInteger(nakama_clt_coin[no], 1 + ((float)item_nakama_clt_power / 100.0f) + ((float)skill_nakama_clt_power[no] / 100.0f));
		nakama_clt_kakuritu[no] = 1 + item_nakama_clt + skill_nakama_clt[no];
		// Speed starts at 5 and drops by the item and skill speed percentages taken as fractions:
		// item 20 and skill 30 give 5 - 0.5 = 4.5.
		float f = ((float)item_nakama_speed / 100.0f) * 1f + ((float)skill_nakama_speed[no] / 100.0f) * 1f;
		nakama_speed[no] = 5f - f * 1f;
	}

	public BigInteger getNakamaKihonDamage(int no) {
		return nakama_damage_kihon[no];
	}

	/// <summary>
	/// Same level curve as getHimeLvDamage, but it starts from the slot's nakama_damage_kihon entry
	/// below level 10 and from row nakama_damage_kugiri[no, lv / 10 - 1] from level 10 on.
	/// </summary>
	public BigInteger getNakamaLvDamage(int no, int lv) {
		int num = lv % 10;
		int cnt = lv / 10;
		BigInteger wint = getNakamaKihonDamage(no);
		if (cnt == 0) {
			for(int i = 1; i < lv; ++i) {
				wint = Util.byBigInteger(wint, 1.1f);
			}
		} else {
			wint = nakama_damage_kugiri[no, cnt-1];
			for(int i = 0; i < num; ++i) {
				wint = Util.byBigInteger(wint, 1.1f);
			}
		}
		return wint;
	}

	/// <summary>
	/// Fills column 0 of the nakama grid for slot no, parents it under nakama_layer while keeping
	/// its local layout, places it and starts its attack.
	/// </summary>
	public void addNakama(int no) {
		int num = 0;
		nakama[no,num] = Instantiate(nakama_def[no]);
		nakama[no, num].transform.SetParent(nakama_layer.transform, false);
		nakama[no, num].GetComponent<Nakama>().setStartPos(no);
		nakama[no, num].GetComponent<Nakama>().startAttack();
	}

	/// <summary>
	/// For each slot at level 1 or more, destroys columns 1 to 4 and nulls them so later null
	/// checks see them as empty; column 0, which addNakama fills, stays.
	/// </summary>
	public void delNakama() {
		for (int j = 0; j < 30; ++j) {
			if (getNakamaLv(j) >= 1) {
				for (int i = 1; i < 5; ++i) {
					if (nakama[j, i] != null) {
						Destroy(nakama[j, i]);
						nakama[j, i] = null;
					}
				}
			}
		}
	}

	/// <summary>
	/// Formats numbers in the notation chosen by save_data.keta_kbn.
	/// </summary>
	public string getNumber(BigInteger cnt) {
		return Util.getNumber(cnt, save_data.keta_kbn);
	}

	public bool getCoinOkFlg() {
		return coin_ok_flg;
	}

	public void setCoinOkFlg(bool flg) {
		coin_ok_flg = flg;
	}

	public BigInteger getCoin() {
		return BigInteger.Parse(save_data.coin);
	}

	/// <summary>
	/// The balance is parsed from its string, summed and capped at Util.COIN_MAX before being
	/// written back, so negative amounts spend coin. Only positive amounts add to coin_total and
	/// can raise coin_max, which is compared against the capped balance.
	/// </summary>
	public void addCoin(BigInteger bint) {
		BigInteger coin = BigInteger.Parse(save_data.coin);
		coin = coin + bint;
		if (coin > Util.COIN_MAX) {
			coin = Util.COIN_MAX;
		}
		save_data.coin = coin.ToString();

		if (bint > 0) {
			BigInteger coin_total = BigInteger.Parse(save_data.coin_total);
			coin_total = coin_total + bint;
			save_data.coin_total = coin_total.ToString();

			BigInteger coin_max = BigInteger.Parse(save_data.coin_max);
			if (coin > coin_max) {
				save_data.coin_max = coin.ToString();
			}
		}

		// The main counter always refreshes, and each open menu panel refreshes its own counter;
		// panels 2 and 3 show kakera and daia rather than coin.
		coin_text.GetComponent<TextMeshProUGUI>().text = getNumber(coin);
		if (menu_bg[0].activeSelf) {
			menu_bg[0].transform.FindChild("coin").FindChild("Text").GetComponent<Text>().text = getNumber(coin);
		}
		if (menu_bg[1].activeSelf) {
			menu_bg[1].transform.FindChild("coin").FindChild("Text").GetComponent<Text>().text = getNumber(coin);
		}
		if (menu_bg[2].activeSelf) {
			menu_bg[2].transform.FindChild("ring").FindChild("Text").GetComponent<Text>().text = getKakera().ToString();
		}
		if (menu_bg[3].activeSelf) {
			menu_bg[3].transform.FindChild("daia").FindChild("Text").GetComponent<Text>().text = getDaia().ToString();
		}
	}

	public void showCoinText(BigInteger bint,Vector2 pos) {
		GameObject obj = Instantiate(coin_text_def);
		obj.transform.SetParent(coin_text_layer.transform, false);
		obj.GetComponent<CoinTextPro>().showCoin(getNumber(bint), pos);
	}

	/// <summary>
	/// Positive counts add to total_daia_cnt. Negative counts also lower kakin_cnt by the amount
	/// spent, floored at 0; checkByDaia reports whether the balance covers a cost.
	/// </summary>
	public void addDaia(int cnt) {
		save_data.daia += cnt;
		if (cnt > 0) {
			save_data.total_daia_cnt += cnt;
		}

		if (cnt < 0) {
			save_data.kakin_cnt -= (-cnt);
			if (save_data.kakin_cnt < 0) {
				save_data.kakin_cnt = 0;
			}
		}
		daia_text.GetComponent<Text>().text = save_data.daia.ToString();
		if (menu_bg[3].activeSelf) {
			menu_bg[3].transform.FindChild("daia").FindChild("Text").GetComponent<Text>().text = getDaia().ToString();
		}
    }

	public bool checkByDaia(int cnt) {
		if(save_data.daia >= cnt) {
			return true;
		} else {
			return false;
		}
	}

	public int getDaia() {
		return save_data.daia;
	}

	public int getKakera() {
		return save_data.kakera;
	}

	/// <summary>
	/// Positive counts add to total_kakera_cnt. The balance is capped at 100000000 after adding,
	/// and then the counter, the open menu panel and the item alert refresh.
	/// </summary>
	public void addKakera(int cnt) {
		if (save_data.kakera < 30) {
			if ((save_data.kakera + cnt) >= 30) {

			}
		}
		if (cnt > 0) {
			save_data.total_kakera_cnt += cnt;
		}
		save_data.kakera += cnt;
		if (save_data.kakera >= 100000000) {
			save_data.kakera = 100000000;
		}
		kakera_text.GetComponent<Text>().text = save_data.kakera.ToString();
		if (menu_bg[2].activeSelf) {
			menu_bg[2].transform.FindChild("ring").FindChild("Text").GetComponent<Text>().text = getKakera().ToString();
		}
		checkItemAlert();
	}

	public bool checkByKakera(int cnt) {
		if (save_data.kakera >= cnt) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Counts the defeat, advances battle_no and raises max_stage, counting 10 battles per stage:
	/// stage 3, battle 4 gives 24.
	/// </summary>
	public void nextEnemy() {

		save_data.del_enemy_cnt++;

		save_data.battle_no = save_data.battle_no + 1;

		if (save_data.max_stage < ((save_data.stage_no - 1) * 10 + save_data.battle_no)) {
			save_data.max_stage = ((save_data.stage_no - 1) * 10 + save_data.battle_no);
		}

		// Reaching battle 11 while no boss is active starts a boss fight: boss_flg 2 on stage 3
		// and on every stage divisible by 10, otherwise 1. While tyutori_no is below 100 and
		// story_no is 0, tutorial step 55 starts on stage 3 and step 51 on stage 1, and
		// enemy_taosenai_flg is set.
		if (save_data.battle_no == 11 && save_data.boss_flg == 0) {
			save_data.boss_flg = 1;
			if(save_data.stage_no == 3 || save_data.stage_no % 10 == 0) {
				save_data.boss_flg = 2;
			}
			if (save_data.boss_flg == 2) {
				playSe(10, 1);
				boss_alert.GetComponent<BossAlert>().startAlert(1);
				if (save_data.tyutori_no < 100 && save_data.story_no == 0) {
					if (save_data.stage_no == 3) {
						enemy_taosenai_flg = true;
						save_data.tyutori_no = 55;
						startTyutori();
                        StartCoroutine(startTyutori2(2f));
                    }
				}
			} else {
                if (save_data.tyutori_no < 100 && save_data.story_no == 0) {
                    if (save_data.stage_no == 1) {
                        enemy_taosenai_flg = true;
                        save_data.tyutori_no = 51;
                        startTyutori();
                        StartCoroutine(startTyutori2(2f));
                    }
                }
                playSe(10, 1);
				boss_alert.GetComponent<BossAlert>().startAlert(0);
			}
		} else if ( save_data.boss_flg == 1 ) {
			save_data.boss_flg = 0;
			save_data.stage_no++;
			save_data.battle_no = 1;
		} else if (save_data.boss_flg == 2) {
			save_data.boss_flg = 0;
			save_data.stage_no++;
			save_data.battle_no = 1;

			showEnemy();

			return;
		}

		showEnemy();
		if (menu_bg[3].activeSelf) {
			shop_menu[1].GetComponent<ShopMenu>().setParam();
		}
	}

	public int getBossFlg() {
		return save_data.boss_flg;
	}

	/// <summary>
	/// story_no keeps the unshifted number; numbers 13 to 99 are shifted by 6 only for the
	/// startStory call. It also stops attacks, flashes the background and fades the current enemy
	/// out.
	/// </summary>
	public void goStory(int s_no) {

		save_data.story_no = s_no;
		setStoryMenuAll();
		setAttackFlg(false);
		go_story_flg = true;
		if(s_no > 12 && s_no < 100) {
			s_no = s_no + 6;
		}
		StartCoroutine(startStory(s_no,false));
		Instantiate(bg_flash_def);
		enemy.GetComponent<Enemy>().fadeDel();
	}

	/// <summary>
	/// Spawns a fresh enemy from the saved stage, battle and boss flag and replaces the enemy
	/// reference.
	/// </summary>
	public void showEnemy() {
		enemy = Instantiate(enemy_def);
		enemy.transform.SetParent(enemy_layer.transform, false);
		enemy.GetComponent<Enemy>().setEnemy(save_data.stage_no, save_data.battle_no, save_data.boss_flg);
		setStage();
	}

	/// <summary>
	/// Restores an enemy from save_data.enemy_kbn and shows the saved hp and hp_max, each plus 10,
	/// on the bar.
	/// </summary>
	public void showEnemy2() {

		BigInteger bint3 = BigInteger.Parse(save_data.hp);
		BigInteger bint4 = BigInteger.Parse(save_data.hp_max);

		enemy = Instantiate(enemy_def);
		enemy.transform.SetParent(enemy_layer.transform, false);
		enemy.GetComponent<Enemy>().setEnemy2(save_data.enemy_kbn, save_data.stage_no, save_data.battle_no, save_data.boss_flg);

		setHp(bint3 + 10, bint4+10);

		setStage();
	}

	/// <summary>
	/// Fills the bar with Util.getPercent of now_hp over hp_max and writes the formatted hp.
	/// </summary>
	public void setHp(BigInteger now_hp,BigInteger hp_max) {
		float per = Util.getPercent(now_hp, hp_max);
		hp.transform.FindChild("hp_bar").GetComponent<Image>().fillAmount = per;
		hp.transform.FindChild("hp_bar").FindChild("hp").GetComponent<Text>().text = getInstance().getNumber(now_hp);
	}

	public void setHimeMenuAll() {
		for(int i = 0; i < 8; ++i) {
			if (i == 0 || i == 1) {
				setHimeMenu(i);
			} else {
				setHimeMenu(i);
			}
		}
	}

	/// <summary>
	/// Slot 0 always gets a menu, and slot i gets one only once slot i-1 has reached level 1, so
	/// menus appear one after another.
	/// </summary>
	public void setNakamaMenuAll() {
		for (int i = 0; i < 14; ++i) {
			if (i == 0) {
				setNakamaMenu(i);
			}else if (save_data.nakama_lv[i-1] >= 1) {
				setNakamaMenu(i);
			}
		}
	}

	/// <summary>
	/// The menu is created once per slot, with no set before setParam; later calls only refresh it.
	/// </summary>
	public void setNakamaMenu(int cnt) {
		if (nakama_menu[cnt] == null) {
			nakama_menu[cnt] = Instantiate(nakama_menu_def);
			nakama_menu[cnt].transform.SetParent(nakama_menu_layer.transform, false);
			nakama_menu[cnt].GetComponent<NakamaMenu>().no = cnt;
			nakama_menu[cnt].GetComponent<NakamaMenu>().setParam();
		}else {
			nakama_menu[cnt].GetComponent<NakamaMenu>().setParam();
		}
	}

	public void setNakamaMenuAll2() {
		for (int i = 0; i < 14; ++i) {
			if (i == 0) {
				setNakamaMenu2(i);
			} else if (save_data.nakama_lv[i - 1] >= 1) {
				setNakamaMenu2(i);
			}
		}
	}

	/// <summary>
	/// Refreshes existing menus with setParam2; a slot without a menu is skipped rather than
	/// created.
	/// </summary>
	public void setNakamaMenu2(int cnt) {
		if (nakama_menu[cnt] == null) {
		} else {
			nakama_menu[cnt].GetComponent<NakamaMenu>().setParam2();
		}
	}

	/// <summary>
	/// Rebuilds every item menu: all 30 existing entries are destroyed first, then addItemMenu
	/// creates one for each item at level 1 or more.
	/// </summary>
	void setItemMenuAll() {
		for(int i = 0; i < 30; ++i) {
			if (item_menu[i] != null) {
				Destroy(item_menu[i]);
				item_menu[i] = null;
			}
		}
		for (int i = 0; i < 30; ++i) {
			addItemMenu(i);
		}
	}

	public void addItemMenu(int i) {
		if(save_data.item_lv[i] >= 1) {
			item_menu[i] = Instantiate(item_menu_def);
			item_menu[i].transform.SetParent(item_menu_layer.transform, false);
			item_menu[i].GetComponent<ItemMenu>().no = i;
			item_menu[i].GetComponent<ItemMenu>().setParam();
		}
	}

	/// <summary>
	/// Refreshes an existing item menu only; an item without a menu is left as is.
	/// </summary>
	public void setItemMenu(int wno) {
		if (item_menu[wno] != null) {
			item_menu[wno].GetComponent<ItemMenu>().setParam();
		}
	}
}
