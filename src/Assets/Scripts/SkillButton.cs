/*
 * Runs one skill button in the battle UI. Slots 0 to 5 are timed skills whose gauge runs through
 * an attack period and then a cooldown. Slot 6 is a shared button that fires once allies have
 * built up enough points. setParam restores the display from kbn and hatudou_time, and startSkill
 * fires the skill when kbn is 1. The coroutines setHatudouNokori and then setCoolNokori tick once
 * a second, updating the Image fill and the Text until kbn returns to 1. Every game effect, timing
 * source and save field goes through the BattleManager singleton, and mode tracks kbn so the ready
 * effect is not repeated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkillButton : MonoBehaviour {

	/// <summary>
	/// Base attack seconds per slot, indexed by no; setTime adds w_attack_time_add once for each
	/// level above 1.
	/// </summary>
	int[] w_attack_time = { 0, 30,30,60,60,30, 0 };
	int[] w_attack_time_add = { 0, 5,5,10,10,5, 0 };

	/// <summary>
	/// Base cooldown seconds for slots 0 to 5; setCoolNokori lowers this by getHimeSkillSpeed.
	/// </summary>
	int[] w_cool_time = { 1800, 2400, 3000, 3600, 4200, 4800 };

	public int no;

	/// <summary>
	/// Start time of the current attack or cooldown; BattleManager.getKeikaTime turns it into
	/// elapsed seconds for each countdown.
	/// </summary>
	public System.DateTime hatudou_time;

	/// <summary>
	/// Button state, with the values listed in setParam; startSkill fires only when it is 1.
	/// </summary>
	public int kbn;

	/// <summary>
	/// Set between onClick and unClick so the press animation starts once per press.
	/// </summary>
	bool tap_flg;

	public int attack_time;
	public int cool_time;

	private int deadly_cnt;

	/// <summary>
	/// Tracks kbn (0 none, 1 ready, 2 attacking, 3 cooling) and is exposed through getMode; the
	/// ready effect plays only when it is not already 1.
	/// </summary>
	private int mode;

	/// <summary>
	/// Seconds startKouka waits before applying the effect; startSkill sets it to match the chosen
	/// voice.
	/// </summary>
	float voice_wait = 3.0f;

	// Use this for initialization
	void Start () {

	}

	public void setTime()
	{
		//攻撃時間と冷却時間の設定

		if (no <= 5) {

			// Example: no 1 at level 3 gives 30 + 5 * (3 - 1) + 3 = 43 seconds.
			attack_time = w_attack_time [no] + w_attack_time_add [no] * ( BattleManager.getInstance ().getHimeLv (no + 1) - 1 ) + 3 ;
			// setParam uses this table value for the remaining time; setCoolNokori later replaces
			// it with the speed-adjusted value.
			cool_time = w_cool_time [no];

		} else {

			//ナカマの時は常に有効

		}
	}

	public void setParam()
	{
		// The button is activated before the child lookups, and setTime runs first so cool_time is
		// set before the remaining time is computed.
		gameObject.SetActive (true);

		setTime ();

		//ナカマ以外
		if (no <= 5) {
			// A level of 0 means the slot is unowned; the else branch then shows only skill_non.
			if (BattleManager.getInstance ().getHimeLv (no + 1) != 0) {

				transform.FindChild ("skill_bg").gameObject.SetActive (true);
				transform.FindChild ("skill").gameObject.SetActive (true);
				transform.FindChild ("skill_non").gameObject.SetActive (false);

				// 0.準備中 1.発動可 2.攻撃時間中 3.冷却中
				if (kbn == 2) {
					// Mid-attack: resumes the attack countdown, which hands over to the cooldown
					// by itself.
					StartCoroutine (setHatudouNokori ());
				} else {
					//残り時間
					int sec = BattleManager.getInstance ().getKeikaTime (hatudou_time);
					int nokori = cool_time - sec;
			
					// The cooldown ran out while the button was inactive, so the button comes back
					// ready.
					if (nokori <= 0) {
						kbn = 1;
						GameObject ber = transform.FindChild ("skill").GetComponent<Image> ().gameObject;
						ber.GetComponent<Image> ().fillAmount = 1.0f;

						GameObject dat = transform.FindChild ("skill").FindChild ("Text").gameObject;

						//100%にしておく 
						dat.GetComponent<Text> ().text = "";

						mode = 1;

					} else {
						kbn = 3;

						float cool_per = nokori / cool_time;

						//ゲージ調節
						GameObject ber = transform.FindChild ("skill").GetComponent<Image> ().gameObject;
						ber.GetComponent<Image> ().fillAmount = cool_per;
						

						//残り時間表示
						int zan = cool_time - nokori;

						// zan is the elapsed part of the cooldown, formatted by getMinSec.
						GameObject dat = transform.FindChild ("skill").FindChild ("Text").gameObject;
						dat.GetComponent<Text> ().text = BattleManager.getInstance ().getMinSec (zan);

						//残り時間
						StartCoroutine (setCoolNokori ());

						mode = 3;
					}
				}
			} else {
				kbn = 0;
				transform.FindChild ("skill_bg").gameObject.SetActive (false);
				transform.FindChild ("skill").gameObject.SetActive (false);
				transform.FindChild ("skill_non").gameObject.SetActive (true);

				mode = 0;
			}
		} else {

			// Slot 6 is shown once ally 0 has a level above 0; its gauge comes from ally points,
			// not from time.
			if (BattleManager.getInstance ().getNakamaLv (0) > 0) {
				transform.FindChild ("skill_bg").gameObject.SetActive (true);
				transform.FindChild ("skill").gameObject.SetActive (true);
				transform.FindChild ("skill_non").gameObject.SetActive (false);

				addNakamaDeadlyPt ();
			}
		}
	}



	/// <summary>
	/// Sets the ally button gauge from the highest ally point total, which is full at 30000: 15000
	/// points gives fill 0.5 and the text 50%.
	/// </summary>
	public void addNakamaDeadlyPt()
	{
		//残り時間
		int nokori = BattleManager.getInstance().getMaxNakamaDeadlyPt ();

		if (nokori >= 30000) {

			if (mode != 1) {
				// Plays the ready effect only on the change into ready, not on every refresh.
				BattleManager.getInstance().showEffect (transform.position, 3.0f, "UI_Up");
			}
			
			kbn = 1;

			GameObject ber = transform.FindChild ("skill").GetComponent<Image> ().gameObject;
			ber.GetComponent<Image> ().fillAmount = 1.0f;

			GameObject dat = transform.FindChild ("skill").FindChild ("Text").gameObject;

			//100%にしておく 
			dat.GetComponent<Text> ().text = "";

			mode = 1;

		} 
		else {
			kbn = 3;

			float cool_per = (float)nokori / 30000.0f;

			//ゲージ調節
			GameObject ber = transform.FindChild ("skill").GetComponent<Image> ().gameObject;
			ber.GetComponent<Image> ().fillAmount = cool_per;

			//残り時間表示
			int per = (int)(cool_per * 100);

			GameObject dat = transform.FindChild ("skill").FindChild ("Text").gameObject;
			dat.GetComponent<Text> ().text = per + "%" ;

			mode = 3;
		}
	}

	/// <summary>
	/// Counts down the attack time once a second with a full gauge, then switches to cooldown and
	/// ends the slot's effect.
	/// </summary>
	IEnumerator setHatudouNokori()
	{
		while (true) {

			//残り時間
			int sec = BattleManager.getInstance ().getKeikaTime (hatudou_time);
			int nokori = attack_time - sec;

			if (nokori <= 0) {
				break;
			}

			//ゲージ調節
			GameObject ber = transform.FindChild ("skill").GetComponent<Image> ().gameObject;
			ber.GetComponent<Image> ().fillAmount = 1.0f;

			//残り時間表示
			GameObject dat = transform.FindChild ("skill").FindChild ("Text").gameObject;
			dat.GetComponent<Text> ().text = BattleManager.getInstance ().getMinSec (nokori);

			yield return new WaitForSeconds (1);
		}


		kbn = 3;
		// Resetting the start time makes the cooldown count from the end of the attack, not from
		// activation.
		hatudou_time = System.DateTime.Now;
		StartCoroutine (setCoolNokori ());

		mode = 3;

		// Slot 0 has no ending call here; slots 1 to 5 each end the effect started in startKouka.
		if (no == 0) {

			// 0.ヒメ①の場合は一発逆転

		} else if ( no == 1 ) {

			// 1.ヒメ②の場合は分身　エフェクトを消す
			BattleManager.getInstance().endBunsin();

		} else if ( no == 2 ) {

			// 2.ヒメ③の場合は覚醒　エフェクトを消す
			BattleManager.getInstance().endKakusei();

		} else if ( no == 3 ) {

			// 3.ヒメ④の場合はCRT　エフェクトを消す
			BattleManager.getInstance().endCrtUp();
		} else if ( no == 4 ) {

			// 4.ヒメ⑤の場合は力　エフェクトを消す
			BattleManager.getInstance().endNakamaCrtUp();

		} else if ( no == 5 ) {

			// 5.ヒメ⑥の場合は底力　エフェクトを消す
			BattleManager.getInstance().endTapCoin();

		}
	}


	/// <summary>
	/// Counts down the cooldown once a second, filling the gauge with the elapsed share, then marks
	/// the button ready. For slot 6 it only sets mode to 1.
	/// </summary>
	IEnumerator setCoolNokori()
	{

		if (no == 6) {
			yield return null;
		} else {

			cool_time = w_cool_time[no];

				//冷却時間調整
				cool_time = cool_time - BattleManager.getInstance ().getHimeSkillSpeed();

			// Floor on the adjusted cooldown, raised by 120 seconds per slot: slot 0 gets 300, and
			// slot 3 gets 300 + 3 * 2 * 60 = 660.
			if( cool_time < 300){
				cool_time = 300;
				cool_time = cool_time + no * 2 * 60;
			}


			while (true) {

				//残り時間
				int sec = BattleManager.getInstance ().getKeikaTime (hatudou_time);
				int nokori = cool_time - sec;

				if (nokori <= 0) {
					break;
				}


				//残り時間
				int zan = cool_time - nokori;

				//割合
				float cool_per = (float)zan / (float)cool_time;

				//ゲージ調節
				GameObject ber = transform.FindChild ("skill").GetComponent<Image> ().gameObject;
				// Example: a cool_time of 1800 with 600 seconds elapsed gives a fill of 0.333 and
				// shows 1200 seconds left.
				ber.GetComponent<Image> ().fillAmount = cool_per;

				//残り時間表示
				GameObject dat = transform.FindChild ("skill").FindChild ("Text").gameObject;
				dat.GetComponent<Text> ().text = BattleManager.getInstance ().getMinSec (nokori);

				yield return new WaitForSeconds (1);
			}


			// Ready again; startSkill accepts a tap only in this state.
			kbn = 1;

			GameObject ber2 = transform.FindChild ("skill").GetComponent<Image> ().gameObject;
			ber2.GetComponent<Image> ().fillAmount = 1.0f;

			GameObject dat2 = transform.FindChild ("skill").FindChild ("Text").gameObject;

			//100%にしておく 
			dat2.GetComponent<Text> ().text = "";

			if (mode != 1) {
				BattleManager.getInstance ().showEffect (transform.position, 3.0f, "UI_Up");
				BattleManager.getInstance ().playSe ( 3 );
			}
		}

		mode = 1;
	}

	/// <summary>
	/// Fires the skill on a tap. It records the time in the save data and plays a voice for slots 0
	/// to 5. It starts the attack countdown and a cut-in, and for slot 6 it picks the allies to
	/// show.
	/// </summary>
	public void startSkill()
	{
		//ストーリーを行っている場合はボタン無効
		if (!BattleManager.getInstance ().getTapFlg () || BattleManager.getInstance ().getGoStoryFlg()) {
			// Ignored while taps are disabled or a story is running.
			return;
		}

		// Recomputed at tap time so attack_time reflects the current level.
		setTime();

		//発動できる状態じゃないといけない　1だけ発動可
		if (kbn == 1) {
			//スキルを発動した時間を記録
			BattleManager.getInstance().getSaveData().hime_skill_hatudou[no] = System.DateTime.Now;
			

			if (no <= 5) {

				BattleManager.getInstance ().addSkillCnt ();

				//スキル時のボイスを発動
				int voice_no = UnityEngine.Random.Range(10,16);

				if( voice_no < 10 ){
					voice_no = 10;
				}
				if( voice_no >= 16){
					voice_no = 10;
				}

				// Each voice has its own wait so that startKouka applies the effect after that
				// voice has played.
				if( voice_no == 10 ){
					voice_wait = 3.2f;
				} else if( voice_no == 11 ){
					voice_wait = 2.7f;
				} else if( voice_no == 12 ){
					voice_wait = 2.5f;
				} else if( voice_no == 13 ){
					voice_wait = 2.5f;
				} else if( voice_no == 14 ){
					voice_wait = 2.9f;
				} else if( voice_no == 15 ){
					voice_wait = 2.8f;
				} else if( voice_no == 16 ){
					voice_wait = 2.8f;
				}


				// The voice number is the character's start number plus the offset, and the same
				// index is set to 1 in voice_kbn.
				BattleManager.getInstance ().playVoice (2, 0, Util.getKyaraVoiceStartNo(0) + voice_no, 0);
				BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(0)+voice_no] = 1;

			}

			kbn = 2;
			mode = 2;

			hatudou_time = System.DateTime.Now;
			StartCoroutine (setHatudouNokori ());

			//エフェクト
			BattleManager.getInstance().showEffect (transform.position, 3.0f, "UI_Up");

			//致死リセット
			BattleManager.getInstance().setDeadlyKbn (0, -1);

			// Integer Random.Range excludes its maximum, so cut is 0 to 3.
			int cut = UnityEngine.Random.Range (0, 4 );
			if (cut < 0) {
				cut = 0;
			}
			if (cut >= 4) {
				cut = 0;
			}

			if (no == 0) {
			
				// 0.ヒメ①の場合は一発逆転
				BattleManager.getInstance().startCutIn(cut, 0, 0);
				// Started by name; the effect itself waits voice_wait seconds inside startKouka.
				StartCoroutine ("startKouka");


			} else if ( no == 1 ) {

				// 1.ヒメ②の場合は分身
				BattleManager.getInstance().startCutIn(cut, 0, 0);
				StartCoroutine( "startKouka" );

			} else if ( no == 2 ) {

				// 2.ヒメ③の場合は覚醒
				BattleManager.getInstance().startCutIn(cut, 0, 0);
				StartCoroutine( "startKouka" );

			} else if ( no == 3 ) {

				// 3.ヒメ④の場合はCRT
				BattleManager.getInstance().startCutIn(cut, 0, 0);
				StartCoroutine ("startKouka");

			} else if ( no == 4 ) {

				// 4.ヒメ⑤の場合は力
				BattleManager.getInstance().startCutIn(cut, 0, 0);
				StartCoroutine ("startKouka");

			} else if ( no == 5 ) {

				// 5.ヒメ⑥の場合は底力
				BattleManager.getInstance().startCutIn(cut, 0, 0);
				StartCoroutine ("startKouka");

			} else if ( no == 6 ){

				//仲間カットイン４人分
				int[] nakama_no = new int[30];


				// Collects the indices of owned allies among the first 14 whose points have
				// reached 30000, and the first of them whose saved deadly_cnt is 0.
				deadly_cnt = 0;
				int female_priority_no = -1;  //まだ一度も発動していない人

				for( int i = 0; i < 14; i++ ){
					if (BattleManager.getInstance ().getSaveData ().nakama_lv [i] > 0) {
						if (BattleManager.getInstance ().getNakamaDeadlyPt (i) >= 30000){
							nakama_no [deadly_cnt] = i;
							deadly_cnt++;

							if( BattleManager.getInstance().getSaveData().deadly_cnt[i] == 0  && female_priority_no < 0 ){
								female_priority_no = i;
							}
						}
					}
				}




				// At most four allies appear in the cut-in.
				int kaisu = deadly_cnt;
				if( kaisu > 4){
					kaisu = 4;
				}


				int[] randam = new int[4];
				for( int i = 0; i < 4; i++ ){
					randam [i] = -1;
				}

				// Draws kaisu distinct allies into randam, and a duplicate draw repeats the
				// iteration through i--. This ends because nakama_no holds distinct indices and
				// kaisu never exceeds deadly_cnt. Unfilled slots stay -1.
				int nakama_kazu = 0;
				for (int i = 0; i < kaisu; i++) {

					int rnd = UnityEngine.Random.Range (0, deadly_cnt);

					int no2 = nakama_no [rnd];

					bool find_flg = false;
					for( int j = 0; j < randam.Length; j++ ){
						if( randam[j] == no2 ){
							find_flg = true;
							break;
						}
					}

					if( find_flg ){
						i--;
					} else {

						randam [nakama_kazu] = no2;
						nakama_kazu++;
					}
				}



				if (deadly_cnt > 0 ) {

				//まだ一度も発動したことのないナカマはどれか一人は強制的に出す
				if (female_priority_no >= 0) {

						// The ally never shown before goes into the last filled slot, nakama_kazu
						// - 1, by a swap if already drawn or by overwriting otherwise.
						bool find_flg2 = false;

						//すでに入っていないかどうかチェック
						//もし入っていたら、一番最後の人と入れ替える
						for ( int i = 0; i < 4; i++ ) {
							if (randam [i] >= 0 && randam [i] == female_priority_no ) {
								find_flg2 = true;	


								int tmp_hitachi = randam [nakama_kazu - 1];
								randam [nakama_kazu - 1] = female_priority_no;
								randam [i] = tmp_hitachi;

								break;
							}
						}

						//なければ一番最後の人と入れ替える
						if( !find_flg2){
							randam [nakama_kazu - 1] = female_priority_no;
						}
					} 


				// Each branch gives position 0 the last filled entry, randam[kaisu - 1], so the
				// priority ally always lands there, and empty positions get -1. Example: kaisu 2
				// sends randam[1] to position 0 and randam[0] to position 1.
				if( kaisu == 4 ){

					BattleManager.getInstance().setDeadlyKbn (0, randam [3]);//左奥
					BattleManager.getInstance().setDeadlyKbn (1, randam [2]);//右奥
					BattleManager.getInstance().setDeadlyKbn (2, randam [1]);//左手前
					BattleManager.getInstance().setDeadlyKbn (3, randam [0]);//右手前

				} else if( kaisu == 3 ){

					BattleManager.getInstance().setDeadlyKbn (0, randam [2]);//左奥以外
					BattleManager.getInstance().setDeadlyKbn (1, randam [1]);
					BattleManager.getInstance().setDeadlyKbn (2, randam [0]);
					BattleManager.getInstance().setDeadlyKbn (3, randam [3]);

				} else if( kaisu == 2 ){

					BattleManager.getInstance().setDeadlyKbn (0, randam [1]);//左奥以外
					BattleManager.getInstance().setDeadlyKbn (1, randam [0]);
					BattleManager.getInstance().setDeadlyKbn (2, randam [2]);
					BattleManager.getInstance().setDeadlyKbn (3, randam [3]);

				} else if( kaisu == 1 ){

					BattleManager.getInstance().setDeadlyKbn (0, randam [0]);//左奥以外
					BattleManager.getInstance().setDeadlyKbn (1, randam [1]);
					BattleManager.getInstance().setDeadlyKbn (2, randam [2]);
					BattleManager.getInstance().setDeadlyKbn (3, randam [3]);

				}
				// The cut-in receives randam in draw order, including -1 for empty slots.
				BattleManager.getInstance().startNakamaCutIn (randam[0], randam[1], randam[2], randam[3]);

						//致死値を０に
						for (int i = 0; i < 4; i++) {
							// Each ally shown has its points reset to 0 and its saved deadly_cnt
							// raised, so it loses priority next time.
							if (randam [i] >= 0) {
								
								BattleManager.getInstance ().setNakamaDeadlyPt (randam[i], 0);
								//セーブデータ
								BattleManager.getInstance ().getSaveData ().deadly_cnt [randam[i]]++;
									
							}
						}

				// Set only when at least one ally qualified.
				BattleManager.getInstance().enemy_taosenai_flg = true;		
			}
		}

		}
	}


	/// <summary>
	/// Waits for the activation voice, then starts the slot's effect and its follow-up voice,
	/// setting that voice's entry in voice_kbn.
	/// </summary>
	IEnumerator startKouka()
	{
		yield return new WaitForSeconds (voice_wait);

		if (no == 0) {
			//ヒメ①一発逆転

			BattleManager.getInstance().startItigeki();

			//ボイス マッチ
			BattleManager.getInstance ().playVoice (2, 0, Util.getKyaraVoiceStartNo(0) + 16, 0);
			BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(0)+16] = 1;


		} else if (no == 1) {
			//ヒメ②分身

			BattleManager.getInstance().startBunsin();

			//ボイス スキル時０９
			BattleManager.getInstance ().playVoice (2, 0, Util.getKyaraVoiceStartNo(0) + 17, 0);
			BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(0)+17] = 1;


		} else if (no == 2) {
			//ヒメ③覚醒

			int msc = (BattleManager.getInstance().getSaveData().hime_lv[3]-1) * 5 + 30;
			// msc is 30 plus 5 for each level of hime_lv[3] above 1: level 3 gives 40.
			BattleManager.getInstance().startKakusei(msc);

			//ボイス スキル時１２
			BattleManager.getInstance ().playVoice (2, 0, Util.getKyaraVoiceStartNo(0) + 20, 0);
			BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(0)+20] = 1;


		} else if (no == 3) {
			//ヒメ④CRT
			BattleManager.getInstance().startCrtUp();


			//ボイス スキル時
			BattleManager.getInstance ().playVoice (2, 0, Util.getKyaraVoiceStartNo(0) + 18, 0);
			BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(0)+18] = 1;

		} else if (no == 4) {
			//ヒメ⑤ほとばしる力
			BattleManager.getInstance().startNakamaCrtUp();


			//ボイス スキル時
			BattleManager.getInstance ().playVoice (2, 0, Util.getKyaraVoiceStartNo(0) + 19, 0);
			BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(0)+19] = 1;

		} else if (no == 5) {
			//ヒメ⑥底力
			BattleManager.getInstance().startTapCoin();

			//ボイス
			BattleManager.getInstance ().playVoice (2, 0, Util.getKyaraVoiceStartNo(0) + 27, 0);
			BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(0)+27] = 1;
		}
	}

	/// <summary>
	/// Press feedback: stops any running tween and scales to 1.1; tap_flg blocks a repeat until
	/// unClick.
	/// </summary>
	public void onClick()
	{
		//ストーリーを行っている場合はボタン無効
		if ( BattleManager.getInstance ().getTapFlg () && !tap_flg ) {

			tap_flg = true;

			iTween.Stop (this.gameObject);
			iTween.ScaleTo (this.gameObject, iTween.Hash ("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
		}
	}

	public void unClick()
	{
		if (tap_flg ) {

			tap_flg = false;

			iTween.Stop (this.gameObject);
			// Returns to normal scale with the same easing.
			iTween.ScaleTo (this.gameObject, iTween.Hash ("time", 0.2f, "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack));
		}

	}

	/// <summary>
	/// Lets callers read the state; setMode overwrites it without any check.
	/// </summary>
	public int getMode()
	{
		return mode;
	}

	public void setMode( int w )
	{
		mode = w;
	}
}
