/*
 * Drives one companion row in a level-up list, where the field no selects which companion every
 * BattleManager query and purchase refers to. setParam rebuilds the whole row: level, name,
 * damage, price, button label, level caps and lock overlays. setParam2 refreshes only the purchase
 * state, caps and overlays, and setParam100 shows or hides the bulk button LvUpButton2. addLv buys
 * one level and addLv2 buys a batch; each deducts coins, applies the level through BattleManager
 * and then calls setParam100. The click and unclick methods only animate presses, and their flags
 * keep each grow and shrink paired.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using NCMB;

public class NakamaMenu : MonoBehaviour {
	/// <summary>
	/// Index of the companion this row shows; it also indexes icon_sp and decides whether a chapter
	/// lock overlay applies (only 5 and 8 have one).
	/// </summary>
	public int no;
	/// <summary>
	/// Set while LvUpButton or LvUpButton2 is scaled up; both buttons share it, so while one is
	/// pressed the other cannot start its press animation.
	/// </summary>
	public bool tap_flg;
	/// <summary>
	/// Same press guard as tap_flg but for the icon, kept separate so icon and button presses do
	/// not block each other.
	/// </summary>
	public bool nakama_tap_flg;
	/// <summary>
	/// Mirrors whether the level-up button is usable; it is cleared when coins are short or the
	/// level cap is reached.
	/// </summary>
	public bool buy_ok_flg;
	/// <summary>
	/// Indexed by no, so it needs at least no + 1 sprites.
	/// </summary>
	public Sprite[] icon_sp;

	void Start () {
		tap_flg = false;
	}

	/// <summary>
	/// Reads everything fresh from BattleManager, so the row reflects levels, coins and story
	/// progress as they are at call time.
	/// </summary>
	public void setParam(){
		transform.FindChild ("lv").GetComponent<Text> ().text = "Lv." + BattleManager.getInstance ().getNakamaLv (no);
		transform.FindChild ("LvUpButton").FindChild ("Coin").FindChild("coin").GetComponent<Text> ().text = BattleManager.getInstance ().getNumber(BattleManager.getInstance ().getNakamaAddCoin (no));
		// The bulk button is hidden here; only setParam100 can show it again.
		transform.FindChild ("LvUpButton2").gameObject.SetActive (false);
		transform.FindChild ("icon").GetComponent<Image> ().sprite = icon_sp [no];
		transform.FindChild ("icon").FindChild ("non").GetComponent<Image> ().sprite = icon_sp [no];
		// Level 0 means not yet recruited: the name is hidden, no damage is shown and the button
		// offers to recruit instead of levelling.
		if (BattleManager.getInstance ().getNakamaLv (no) <= 0) {
			if (BattleManager.getInstance().getSaveData().gengo_kbn == 1) {
				transform.FindChild ("name").GetComponent<Text> ().text = "？？？？？";
				transform.FindChild ("LvUpButton").FindChild ("lv_up").GetComponent<Text> ().text = "仲間にする";
			} else {
				transform.FindChild ("name").GetComponent<Text> ().text = "???????";
				transform.FindChild ("LvUpButton").FindChild ("lv_up").GetComponent<Text> ().text = "Join a group";
			}
			transform.FindChild ("damage").GetComponent<Text> ().text = string.Empty; 
			// For a recruit, the bonus shown is the full level-1 damage, since there is no current
			// damage to subtract.
			transform.FindChild ("LvUpButton").FindChild ("up").GetComponent<Text> ().text = "+" + BattleManager.getInstance ().getNumber(BattleManager.getInstance ().getNakamaLvDamage2 (no, BattleManager.getInstance ().getNakamaLv (no) + 1));
		} else {
			transform.FindChild ("name").GetComponent<Text> ().text = BattleManager.getInstance ().getNakamaName (no);
			if (BattleManager.getInstance().getSaveData().gengo_kbn == 1) {
				transform.FindChild ("LvUpButton").FindChild ("lv_up").GetComponent<Text> ().text = "レベルアップ";
			} else {
				transform.FindChild ("LvUpButton").FindChild ("lv_up").GetComponent<Text> ().text = "LvUp";
			}
			string wString = string.Empty;
			if(BattleManager.getInstance().getNakamaRank(no) > 1){
				wString = " x" + BattleManager.getInstance().getNakamaRank(no);
			}
			transform.FindChild ("damage").GetComponent<Text> ().text = BattleManager.getInstance ().getNumber(BattleManager.getInstance ().getNakamaLvDamage2 (no, BattleManager.getInstance ().getNakamaLv (no)));
			// The gain from the next level is the difference of two damage values; e.g. 100 at the
			// current level and 120 at the next shows "+20".
			transform.FindChild ("LvUpButton").FindChild ("up").GetComponent<Text> ().text = "+" + BattleManager.getInstance ().getNumber(BattleManager.getInstance ().getNakamaLvDamage2 (no, BattleManager.getInstance ().getNakamaLv (no) + 1) - BattleManager.getInstance ().getNakamaLvDamage2 (no, BattleManager.getInstance ().getNakamaLv (no)));
		}
		// The affordability check runs first, so the cap checks below can override its result.
		if (BattleManager.getInstance ().checkBuy (BattleManager.getInstance ().getNakamaAddCoin (no))) {
			buy_ok_flg = true;
			transform.FindChild ("LvUpButton").FindChild ("blank").gameObject.SetActive (false);
		} else {
			buy_ok_flg = false;
			transform.FindChild ("LvUpButton").FindChild ("blank").gameObject.SetActive (true);
		}
		// The cap is level 1000 while skill slot 9 of this companion is 0, otherwise 6000; e.g.
		// level 1000 with skill 9 at 0 is capped, but with skill 9 set it stays buyable up to
		// 6000. A capped row clears the gain and price texts and forces the blank cover on.
		if (BattleManager.getInstance ().getNakamaLv (no) >= 1000 && BattleManager.getInstance ().getNakamaSkill (no, 9) == 0) {
			if (BattleManager.getInstance().getSaveData().gengo_kbn == 1) {
				transform.FindChild ("LvUpButton").FindChild ("lv_up").GetComponent<Text> ().text = "レベル最大";
			} else {
				transform.FindChild ("LvUpButton").FindChild ("lv_up").GetComponent<Text> ().text = "LvMax";
			}
			transform.FindChild ("LvUpButton").FindChild ("up").GetComponent<Text> ().text = string.Empty;
			transform.FindChild ("LvUpButton").FindChild ("Coin").FindChild("coin").GetComponent<Text> ().text = string.Empty;
			buy_ok_flg = false;
			transform.FindChild ("LvUpButton").FindChild ("blank").gameObject.SetActive (true);
		} else if (BattleManager.getInstance ().getNakamaLv (no) >= 6000) {
			if (BattleManager.getInstance().getSaveData().gengo_kbn == 1) {
				transform.FindChild ("LvUpButton").FindChild ("lv_up").GetComponent<Text> ().text = "レベル最大";
			} else {
				transform.FindChild ("LvUpButton").FindChild ("lv_up").GetComponent<Text> ().text = "LvMax";
			}
			transform.FindChild ("LvUpButton").FindChild ("up").GetComponent<Text> ().text = string.Empty;
			transform.FindChild ("LvUpButton").FindChild ("Coin").FindChild("coin").GetComponent<Text> ().text = string.Empty;
			buy_ok_flg = false;
			transform.FindChild ("LvUpButton").FindChild ("blank").gameObject.SetActive (true);
		}
		// The non child covers the icon while the companion is unrecruited.
		if(BattleManager.getInstance().getNakamaLv (no) >= 1){
			transform.FindChild ("icon").FindChild ("non").gameObject.SetActive (false);
		}else{
			transform.FindChild ("icon").FindChild ("non").gameObject.SetActive (true);
		}
		// Companions 5 and 8 stay covered by nakama_menu_mada until story_no reaches 3 and 5
		// respectively; the text names the chapter one past that threshold, e.g. story_no 2 shows
		// Chapter 4.
		if (no == 5) {
			if (BattleManager.getInstance ().getSaveData ().story_no >= 3) {
				transform.FindChild ("nakama_menu_mada").gameObject.SetActive (false);
			} else {
				transform.FindChild ("nakama_menu_mada").gameObject.SetActive (true);
				if (BattleManager.getInstance().getSaveData().gengo_kbn == 1) {
					transform.FindChild ("nakama_menu_mada").FindChild ("Text").GetComponent<Text> ().text = "第4章で開放";
				} else {
					transform.FindChild ("nakama_menu_mada").FindChild ("Text").GetComponent<Text> ().text = "Open in Chapter 4";
				}
			}
		} else if (no == 8) {
			if (BattleManager.getInstance ().getSaveData ().story_no >= 5) {
				transform.FindChild ("nakama_menu_mada").gameObject.SetActive (false);
			} else {
				transform.FindChild ("nakama_menu_mada").gameObject.SetActive (true);
				if (BattleManager.getInstance().getSaveData().gengo_kbn == 1) {
					transform.FindChild ("nakama_menu_mada").FindChild ("Text").GetComponent<Text> ().text = "第6章で開放";
				} else {
					transform.FindChild ("nakama_menu_mada").FindChild ("Text").GetComponent<Text> ().text = "Open in Chapter 6";
				}
			}
		}
	}
	/// <summary>
	/// Buys one level only when taps are enabled, no story transition is pending and coins cover
	/// the current price.
	/// </summary>
	public void addLv(){
		if(BattleManager.getInstance().getTapFlg() && !BattleManager.getInstance ().getGoStoryFlg () && BattleManager.getInstance ().checkBuy (BattleManager.getInstance ().getNakamaAddCoin (no))){
			// Returns the pressed button to normal size before the purchase is applied.
			unClick ();
			// Recruiting from level 0 plays a different sound than a normal level-up.
			if (BattleManager.getInstance ().getNakamaLv (no) == 0) {
				BattleManager.getInstance ().playSe (4);
			} else {
				BattleManager.getInstance ().playSe (3);
			}
			BattleManager.getInstance().showLvEffect ((Vector2)transform.FindChild("icon").position + new Vector2 (-24, 32), 1.5f, "UI_Center");
			// The price is read and deducted before nakamaAddLv raises the level, so the amount
			// paid is the price of the level being bought.
			BattleManager.getInstance ().addCoin (-BattleManager.getInstance ().getNakamaAddCoin (no));
			BattleManager.getInstance ().nakamaAddLv (no);
			// Records this row as the last one levelled; setParam100 compares getLvUpKbn with no,
			// so this call must come before it.
			BattleManager.getInstance ().setLvUpKbn (no);
			setParam100 ();
		}else{
		}
	}

	/// <summary>
	/// Buys getAdd100Cnt levels at once for getAdd100Coin; both values are read before nakamaAddLv2
	/// changes the level.
	/// </summary>
	public void addLv2(){
		if(BattleManager.getInstance().getTapFlg() && !BattleManager.getInstance ().getGoStoryFlg () && BattleManager.getInstance ().checkBuy (BattleManager.getInstance ().getAdd100Coin ())){
			unClick2 ();
			BattleManager.getInstance ().playSe (3);
			BattleManager.getInstance().showLvEffect ((Vector2)transform.FindChild("icon").position + new Vector2 (-24, 32), 1.5f, "UI_Center");
			BattleManager.getInstance ().addCoin (-BattleManager.getInstance ().getAdd100Coin ());
			BattleManager.getInstance ().nakamaAddLv2 (no, BattleManager.getInstance ().getAdd100Cnt ());
			setParam100 ();
		}else{
		}
	}

	/// <summary>
	/// Opens the status view only for recruited companions.
	/// </summary>
	public void showNakamaStatus(){
		if (BattleManager.getInstance().getTapFlg() && BattleManager.getInstance().getNakamaLv(no) >= 1){
			BattleManager.getInstance().showNakamaStatus(no);
		}
	}

	/// <summary>
	/// tap_flg makes the grow run once per press, and unClick shrinks the button only if the grow
	/// ran.
	/// </summary>
	public void onClick(){
		if (BattleManager.getInstance().getTapFlg() && !tap_flg){
			tap_flg = true;
			iTween.ScaleTo(transform.FindChild ("LvUpButton").gameObject, iTween.Hash("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}	

	public void unClick(){
		if(tap_flg){
			tap_flg = false;
			iTween.ScaleTo(transform.FindChild ("LvUpButton").gameObject, iTween.Hash("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Same as onClick but for LvUpButton2, and it shares tap_flg with it.
	/// </summary>
	public void onClick2(){
		if (BattleManager.getInstance().getTapFlg() && !tap_flg){
			tap_flg = true;
			iTween.ScaleTo(transform.FindChild ("LvUpButton2").gameObject, iTween.Hash("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}	

	public void unClick2(){
		if(tap_flg){
			tap_flg = false;
			iTween.ScaleTo(transform.FindChild ("LvUpButton2").gameObject, iTween.Hash("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	public void nakamaOnClick(){
		if (BattleManager.getInstance().getTapFlg() && !nakama_tap_flg){
			nakama_tap_flg = true;
			iTween.ScaleTo(transform.FindChild ("icon").gameObject, iTween.Hash("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}	

	public void nakamaUnClick(){
		if(nakama_tap_flg){
			nakama_tap_flg = false;
			iTween.ScaleTo(transform.FindChild ("icon").gameObject, iTween.Hash("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Leaves the level, name and damage texts alone and updates only the purchase state, the bulk
	/// button, the level-1000 cap, the chapter locks and the icon overlay.
	/// </summary>
	public void setParam2(){
		if (BattleManager.getInstance ().checkBuy (BattleManager.getInstance ().getNakamaAddCoin (no))) {
			buy_ok_flg = true;
			transform.FindChild ("LvUpButton").FindChild ("blank").gameObject.SetActive (false);
		} else {
			buy_ok_flg = false;
			transform.FindChild ("LvUpButton").FindChild ("blank").gameObject.SetActive (true);
		}
		// setParam100 runs between the buy check and the cap check, so a capped row still ends
		// with the blank cover on.
		setParam100 ();
		if (BattleManager.getInstance ().getNakamaLv (no) >= 1000 && BattleManager.getInstance ().getNakamaSkill (no, 9) == 0) {
			if (BattleManager.getInstance().getSaveData().gengo_kbn == 1) {
				transform.FindChild ("LvUpButton").FindChild ("lv_up").GetComponent<Text> ().text = "レベル最大";
				transform.FindChild ("LvUpButton").FindChild ("up").GetComponent<Text> ().text = string.Empty;
				transform.FindChild ("LvUpButton").FindChild ("Coin").FindChild("coin").GetComponent<Text> ().text = string.Empty;
			} else {
				transform.FindChild ("LvUpButton").FindChild ("lv_up").GetComponent<Text> ().text = "LvMax";
				transform.FindChild ("LvUpButton").FindChild ("up").GetComponent<Text> ().text = string.Empty;
				transform.FindChild ("LvUpButton").FindChild ("Coin").FindChild("coin").GetComponent<Text> ().text = string.Empty;
			}
			buy_ok_flg = false;
			transform.FindChild ("LvUpButton").FindChild ("blank").gameObject.SetActive (true);
		}
		if (no == 5) {
			if (BattleManager.getInstance ().getSaveData ().story_no >= 3) {
				transform.FindChild ("nakama_menu_mada").gameObject.SetActive (false);
			} else {
				transform.FindChild ("nakama_menu_mada").gameObject.SetActive (true);
			}
		} else if (no == 8) {
			if (BattleManager.getInstance ().getSaveData ().story_no >= 5) {
				transform.FindChild ("nakama_menu_mada").gameObject.SetActive (false);
			} else {
				transform.FindChild ("nakama_menu_mada").gameObject.SetActive (true);
			}
		}
		if(BattleManager.getInstance().getNakamaLv (no) >= 1){
			transform.FindChild ("icon").FindChild ("non").gameObject.SetActive (false);
		}else{
			transform.FindChild ("icon").FindChild ("non").gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// The bulk button appears only on the row recorded by setLvUpKbn, only once getLvUpCnt is at
	/// least 2, and only if the batch size is 10 or more.
	/// </summary>
	public void setParam100(){
		if (BattleManager.getInstance ().getLvUpKbn () == no && BattleManager.getInstance ().getLvUpCnt () >= 2) {
			// Called before getAdd100Cnt and getAdd100Coin are read below.
			BattleManager.getInstance ().setNakamaAddLv100(no);
			if(BattleManager.getInstance().getAdd100Cnt() >= 10){
				transform.FindChild ("LvUpButton2").gameObject.SetActive (true);
				transform.FindChild ("LvUpButton2").FindChild ("Coin").FindChild("coin").GetComponent<Text> ().text = BattleManager.getInstance ().getNumber(BattleManager.getInstance ().getAdd100Coin ());
				transform.FindChild ("LvUpButton2").FindChild ("lv_up").GetComponent<Text> ().text = "Lv+" + BattleManager.getInstance ().getAdd100Cnt();
				// The gain is damage at level + batch size minus getNakamaDamage; e.g. a batch of
				// 10 at level 50 compares level-60 damage with the current damage.
				transform.FindChild ("LvUpButton2").FindChild ("up").GetComponent<Text> ().text = "+" + BattleManager.getInstance ().getNumber(BattleManager.getInstance ().getNakamaLvDamage2 (no, BattleManager.getInstance ().getNakamaLv (no) + BattleManager.getInstance ().getAdd100Cnt ()) - BattleManager.getInstance ().getNakamaDamage (no));
			}else{
				transform.FindChild ("LvUpButton2").gameObject.SetActive (false);
			}
		} else {
			transform.FindChild ("LvUpButton2").gameObject.SetActive (false);
		}
	}
}
