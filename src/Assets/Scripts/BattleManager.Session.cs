/*
 * Handles the housekeeping around a battle session: cooldown timers measured from saved
 * timestamps, background and BGM picked from the stage, effects, ads, screenshot sharing, the
 * rebirth (tensei) reset, server time sync and remote game settings. Most methods read and write
 * the shared save_data, and saveComit writes it to disk only once tyutori_no reaches 50.
 * OnApplicationPause joins these together: on pause it stamps end times, may credit idle coins and
 * saves; on resume it fetches server time, which drives the fukki panel, user id and login bonus,
 * and calls setGameDef2. douga_flg marks an ad or share in progress, so the pause/resume caused by
 * that overlay skips the end-time handling.
 */
using UnityEngine;
using System.Collections;
using BigInteger = System.Numerics.BigInteger;
using UnityEngine.UI;
using System.Collections.Generic;

public partial class BattleManager : MonoBehaviour
{
	//----------------------------
	//全員復活して発動
	//---------------------------
	IEnumerator deadlyAllKaihukuStart()
	{
		// Runs as a coroutine. After 0.2 seconds it plays the effect and sound, then refills every
		// owned companion.
		yield return new WaitForSeconds(0.2f);

		//エフェクトを鳴らす
		showEffect(statu_obj.transform.FindChild("skill" + 6).position, 4, "UI_Up");

		//音を鳴らす
		playSe(3);

		for (int i = 0; i < 30; i++)
		{
			// A level of 1 or more marks an owned companion in the 30 slots. Unowned slots keep
			// their deadly points unchanged.
			if (save_data.nakama_lv[i] >= 1)
			{
				// Sets the points to 30000 first, then passes the slot index to addNakamaDeadlyPt.
				save_data.nakama_deadly_pt[i] = 30000;
				addNakamaDeadlyPt(i);
			}
		}
	}

	//ツイート機能のクールタイム
	public int getTwitterTimeCool()
	{
		// 86400 seconds, which is 24 hours.
		int setTime = 60 * 60 * 24;

		long keika = getKeikaTime2(save_data.twtter_time);

		// Returns the seconds left, or 0 once the cooldown is over. For example, 3600 seconds
		// elapsed gives 86400 - 3600 = 82800.
		if (keika >= setTime)
		{
			keika = 0;
		}
		else
		{
			keika = setTime - keika;
		}

		return (int)keika;
	}

	//動画機能のクールタイム
	public int getDougaCoolTime()
	{
		// douga_time2 comes from the remote settings row with kbn1 == 5 in setGameDef.
		long time = getKeikaTime2(save_data.douga_time);

		// Same pattern as the tweet cooldown. With douga_time2 = 1800 and 600 seconds elapsed, the
		// result is 1200; anything at or past 1800 gives 0.
		if (time >= douga_time2)
		{
			time = 0;
		}
		else
		{
			time = douga_time2 - time;
		}

		return (int)time;
	}

	//背景をセットする
	public void setBg()
	{
		int stage_no = Util.getStoryNo(save_data.stage_no);

		// Maps the story number onto 12 slots, so story 12 becomes slot 0 and story 13 becomes
		// slot 1.
		stage_no = stage_no % 12;

		// now_bg_no caches the current slot. An unchanged slot returns early, which skips both the
		// sprite swap and the BGM restart.
		if (now_bg_no == stage_no)
		{
			return;
		}

		now_bg_no = stage_no;

		// Eight sprites cover the 12 slots: 2-3, 4-5 and 6-7 share sprites, and 11 and 0 both use
		// bg_sp[7].
		if (stage_no == 1)
		{
			bg.GetComponent<SpriteRenderer>().sprite = bg_sp[0];
		}
		else if (stage_no == 2 || stage_no == 3)
		{
			bg.GetComponent<SpriteRenderer>().sprite = bg_sp[1];
		}
		else if (stage_no == 4 || stage_no == 5)
		{
			bg.GetComponent<SpriteRenderer>().sprite = bg_sp[2];
		}
		else if (stage_no == 6 || stage_no == 7)
		{
			bg.GetComponent<SpriteRenderer>().sprite = bg_sp[3];
		}
		else if (stage_no == 8)
		{
			bg.GetComponent<SpriteRenderer>().sprite = bg_sp[4];
		}
		else if (stage_no == 9)
		{
			bg.GetComponent<SpriteRenderer>().sprite = bg_sp[5];
		}
		else if (stage_no == 10)
		{
			bg.GetComponent<SpriteRenderer>().sprite = bg_sp[6];
		}
		else if (stage_no == 11 || stage_no == 0)
		{
			bg.GetComponent<SpriteRenderer>().sprite = bg_sp[7];
		}

		// The music changes only after the tutorial has started (tyutori_no != 0), and then after
		// a 0.3 second delay in changeBgm.
		if (save_data.tyutori_no != 0)
		{
			StartCoroutine(changeBgm());
		}
	}

	IEnumerator changeBgm()
	{
		yield return new WaitForSeconds(0.3f);

		playBattleBgm();
	}

	//戦闘BGMを鳴らす
	public void playBattleBgm()
	{
		int stage_no = Util.getStoryNo(save_data.stage_no);

		// Uses the same slot mapping as setBg, so the track matches the background shown.
		stage_no = stage_no % 12;

		getBgmAudio().loop = true;

		if (stage_no == 1)
		{
			playBgm(0);
		}
		else if (stage_no == 2 || stage_no == 3)
		{
			playBgm(1);
		}
		else if (stage_no == 4 || stage_no == 5)
		{
			playBgm(2);
		}
		else if (stage_no == 6 || stage_no == 7)
		{
			playBgm(3);
		}
		else if (stage_no == 8)
		{
			playBgm(4);
		}
		else if (stage_no == 9)
		{
			playBgm(5);
		}
		else if (stage_no == 10)
		{
			playBgm(6);
		}
		else if (stage_no == 11 || stage_no == 0)
		{
			// Slot 0 plays track 11 instead of 7 when getBossFlg() returns 2.
			if (stage_no == 0 && getBossFlg() == 2)
			{
				playBgm(11);
			}
			else
			{
				playBgm(7);
			}
		}
		
	}

	//エフェクトを出す
	public void showEffect(Vector2 pos, float scale, string layer_kbn)
	{
		GameObject def = (GameObject)Instantiate(effect_def);

		def.transform.position = pos;
		def.transform.localScale = new Vector2(scale, scale);
		def.GetComponent<SpriteRenderer>().sortingLayerName = layer_kbn;
		// The integer Random.Range gives a whole-degree spin from 0 to 359, so repeated effects
		// don't look identical.
		def.transform.rotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(0, 360));
	}

	//エフェクトを出す
	public void showLvEffect(Vector2 pos, float scale, string layer_kbn)
	{
		// Creates two overlapping copies of lv_effect_def at the same spot, with no rotation.
		for (int i = 0; i < 2; i++)
		{
			GameObject def = (GameObject)Instantiate(lv_effect_def);

			def.transform.position = pos;
			def.transform.localScale = new Vector2(scale, scale);
			def.GetComponent<SpriteRenderer>().sortingLayerName = layer_kbn;
		}
	}

	//セーブデータを取得する
	public SaveData getSaveData()
	{
		return save_data;
	}

	//ストーリーを出す
	public void showStory(int story_no, bool wmode)
	{
		// Set while a story is shown; gatyaEnd is the method here that sets it back to false.
		enemy_taosenai_flg = true;

		story_obj.GetComponent<Story>().showStory(story_no, wmode);
	}

	IEnumerator startStory(int story_no, bool wmode)
	{
		// startStory delays the story by 14 seconds.
		yield return new WaitForSeconds(14);
		showStory(story_no, wmode);
	}

	//仲間の名前を取得する
	public string getNakamaName(int no)
	{
		// gengo_kbn 1 picks the Japanese name table; any other value picks English. no indexes
		// both tables directly.
		if (save_data.gengo_kbn == 1)
		{
			return Util.nakama_str_jp[no];
		}
		else
		{
			return Util.nakama_str_eng[no];
		}
	}

	//インタースティシャル広告を表示する
	public void showInter()
	{
		// Any exception thrown while showing an ad is swallowed, so the game carries on without
		// the ad.
		try
		{
			if (save_data.banner_kbn == 0)
			{
				// Ads are shown only when banner_kbn is 0, and the game is saved before the
				// fullscreen ad takes focus.
				saveComit();

				if (ad_kbn == 0)
				{
					// Set before the ad opens, so the pause it triggers skips the end-time
					// stamping. On iPhone the flag is cleared at once.
					douga_flg = true;

					ad_admob.GetComponent<Area730.Admob.AdmobManager>().ShowInterstitial();
					// Requests the next interstitial right after showing, so one is loaded for the
					// next call.
					ad_admob.GetComponent<Area730.Admob.AdmobManager>().RequestInterstitial();

					if (Application.platform == RuntimePlatform.IPhonePlayer)
					{
						douga_flg = false;
					}
				}
				else
				{
					ad_adfuri_inter.showIntersAd(this.gameObject, 0);
					// On the Adfurikun path, each show replaces ad_adfuri_inter with a newly
					// created instance.
					ad_adfuri_inter = ((GameObject)Instantiate(ad_adfuri_def)).GetComponent<AdfurikunUtility>();
				}
			}
		}
		catch
		{
		}
	}

	void OnApplicationPause(bool pauseStatus)
	{
		// Unity calls this with true when the app goes to background and false when it returns.
		if (pauseStatus)
		{
			//スタンバイモードを許可
			Screen.sleepTimeout = SleepTimeout.SystemSetting;

			//iOSで課金中なら何もしない
			if (Application.platform == RuntimePlatform.IPhonePlayer && kakin_flg)
			{
				// Returns before any saving while an iOS purchase is in progress (kakin_flg).
				return;
			}

			//動画広告再生中は処理を行わない
			if (!douga_flg)
			{
				//中断時の日時を保存する
				start_flg = false;
				// Both end times get the same value. getServerNowTime later measures the offline
				// time from end_time.
				save_data.end_time2 = getNowTime2();
				save_data.end_time = getNowTime2();

				//Voiceのボリュームを保存
				PlayerPrefs.SetFloat("KEY_LOAD_VOICE_VOL", save_data.voice_vol);

				//fukkiを出す値を計算しておく
				//今なら復活チャンスが出るなら
				if (ui_up_obj.transform.FindChild("Canvas").FindChild("fukki").gameObject.activeSelf)
				{
					// Idle time is capped at 4 hours (14400 s), so 5 hours away still counts as
					// 14400 seconds. The coin reward is getTaikiCoin() multiplied by those
					// seconds.
					int fukki_time = ui_up_obj.transform.FindChild("Canvas").FindChild("fukki").GetComponent<Fukki>().keika_time;

					if (fukki_time >= 4 * 60 * 60)
					{
						fukki_time = 4 * 60 * 60;
					}

					BigInteger new_coin = Util.byBigInteger(getTaikiCoin(), fukki_time);

					addCoin(new_coin);
				}

				// Flushes PlayerPrefs, then the save file, then the backup.
				PlayerPrefs.Save();

				saveComit();

				//念のためにデータを保護
				dataBackUpAuto();
			}
			else
			{
				// While an ad or share is running, it still saves but leaves the end times and
				// idle coins alone.
				PlayerPrefs.Save();

				saveComit();
			}
		}
		else
		{
			//スタンバイモードを防ぐ
			Screen.sleepTimeout = SleepTimeout.NeverSleep;

			//一回でも起動していたら
			if (start_flg)
			{
				// start_flg is cleared only by a pause that stamped end times. After any other
				// pause, the resume returns here.
				return;
			}

			//iOSで課金中なら何もしない
			if (save_data != null && save_data.os_kbn == 1 && kakin_flg)
			{
				// The resume path checks for iOS through save_data.os_kbn == 1, not through the
				// runtime platform.
				return;
			}

			//一回でも起動していたら
			if (!start_flg && !douga_flg)
			{
				//ボスの放置というバグを防ぐために、ネットから時間を取ってくる
				StartCoroutine(fukkiGetNowTime());

				// After the server time request is queued, it calls setGameDef2. The launch voice
				// and launch screen follow only once tyutori_no reaches 50.
				setGameDef2();

				//チュートリアルが終わっていたら
				if (save_data.tyutori_no >= 50)
				{
					StartCoroutine(startKidouVoice());

					showKidouGamen();
				}
			}

			//動画広告起動なら
			if (douga_flg)
			{
				// Ends the ad state on resume, so the next pause is handled normally.
				douga_flg = false;
			}
		}
	}

	//0.5秒待って復活のための時間を取得する
	IEnumerator fukkiGetNowTime()
	{
		// Waits half a second, then runs the server time check that decides the fukki panel.
		yield return new WaitForSeconds(0.5f);
		getServerNowTime();
	}

	//セーブデータを保存する
	public void saveComit()
	{
		//チュートリアルが終わっていたらコミット
		if (save_data.tyutori_no >= 50)
		{
			// Stamps both end times on every commit, so offline time is always measured from the
			// last save.
			save_data.end_time2 = getNowTime2();
			save_data.end_time = getNowTime2();

			FileController.save(save_data);
		}
	}

	//転生リングの取得数を計算ずる
	public int getTenseiGetRing()
	{
		// Worked example with stage 50, battle 5 and item_tensei_cnt 20: 50*11 + 5 = 555;
		// multiplier 1.5 gives 832; the 1.5 bonus gives 1248; the item factor 1.2 gives 1497.
		int get_ring = 0;

		//ステージ、戦闘の回数によって数値変える
		get_ring = save_data.stage_no * 11 + save_data.battle_no;

		//ステージ数によって倍率をかける
		float ring_lv = 1 + (save_data.stage_no * 0.01f);

		// The stage multiplier reaches its cap of 5 at stage 400.
		if (ring_lv > 5f)
		{
			ring_lv = 5f;
		}

		// Each multiplication truncates to an int, so rounding loss builds up across the three
		// steps.
		get_ring = (int)(get_ring * ring_lv);

		//50％アップさせる
		get_ring = (int)(get_ring * 1.5f);

		//転生リング＋アイテムの効果を入れる UP KUN
		get_ring = (int)(get_ring * (1 + (item_tensei_cnt / 100f)));

		return get_ring;
	}

	//転生を行う
	public void startTensei()
	{
		//姫達を初期化する
		save_data.hime_lv[0] = 1;
		// Princess 0 goes back to level 1 and princesses 1 to 7 go to 0. All 30 companions then
		// drop to level 0.
		for (int i = 1; i < 8; i++)
		{
			save_data.hime_lv[i] = 0;
		}

		//仲間達を初期化する
		for (int i = 0; i < 30; i++)
		{
			save_data.nakama_lv[i] = 0;
		}
		delNakamaAll();

		// Destroys any existing coin objects, then fills every slot again under coin_layer.
		// SetParent with false keeps the prefab's local transform.
		for (int i = 0; i < coin_obj.Length; i++)
		{
			if (coin_obj[i] != null)
			{
				Destroy(coin_obj[i]);
				coin_obj[i] = null;
			}
		}

		for (int i = 0; i < coin_obj.Length; i++)
		{
			coin_obj[i] = (GameObject)Instantiate(coin_def);

			//親をセットする
			coin_obj[i].transform.SetParent(coin_layer.transform, false);
		}

		//メニューを再生成する
		for (int i = 0; i < 8; i++)
		{
			// Menus are destroyed and the slots set to null, so the later menu rebuild calls see
			// empty slots.
			if (hime_menu[i] != null)
			{
				Destroy(hime_menu[i]);
				hime_menu[i] = null;
			}
		}
		for (int i = 0; i < 30; i++)
		{
			if (nakama_menu[i] != null)
			{
				Destroy(nakama_menu[i]);
				nakama_menu[i] = null;
			}
		}


		// The balance is reset to the string "0", then zero is passed through addCoin so its side
		// effects run against the reset balance.
		save_data.coin = "0";
		addCoin(new BigInteger(0));

		//獲得した転生リングを保存する
		int get_ring = getTenseiGetRing();

		// getTenseiGetRing must run before stage_no and battle_no are reset below. If the reset
		// came first, the reward would be computed from stage 1.
		addKakera(get_ring);

		// Items 0 and 1 gain a level on each rebirth. Level 1 adds the menu row; higher levels
		// only update the existing one.
		save_data.item_lv[0] = (save_data.item_lv[0] + 1);
		if (save_data.item_lv[0] == 1)
		{
			addItemMenu(0);
		}
		else
		{
			setItemMenu(0);
		}
		save_data.item_lv[1] = (save_data.item_lv[1] + 1);
		if (save_data.item_lv[1] == 1)
		{
			addItemMenu(1);
		}
		else
		{
			setItemMenu(1);
		}

		//アイテム効果更新
		setItemKouka();

		//ステージのお知らせは不要
		save_data.stage_no = 1;
		save_data.battle_no = 1;
		save_data.boss_flg = 0;

		// The tap flag is enabled only around hideMenu(1) and ends disabled.
		setTapFlg(true);

		hideMenu(1);

		setTapFlg(false);

		//上限値更新
		setHimeDamage();

		for (int i = 0; i < 8; i++)
		{
			setHimeAddCoin(i);
		}

		for (int i = 0; i < 30; i++)
		{
			save_data.nakama_deadly_pt[i] = 0;
		}

		//すべての姫をつかえるようにする
		for (int i = 0; i < 7; i++)
		{
			// Resets kbn on skill buttons 0 to 6 so every skill becomes usable again.
			statu_obj.transform.FindChild("skill" + i).GetComponent<SkillButton>().kbn = 0;
		}

		setSkillAll();

		//敵を消す
		if (enemy != null)
		{
			// delEffect runs before Destroy, then showEnemy spawns a new enemy for stage 1.
			enemy.GetComponent<Enemy>().delEffect();
			Destroy(enemy);
			enemy = null;
		}
		showEnemy();

		setKoukaParam();

		setHimeMenuAll();

		setNakamaMenuAll();

		// Hides every menu background and clears the selected menu button.
		for (int i = 0; i < menu_bg.Length; i++)
		{
			menu_bg[i].SetActive(false);
		}
		menu_button_no = 0;

		checkHimeAlert();
		checkNakamaAlert();

		// Goes through the now_bg_no cache, so the sprite changes only if stage 1 maps to a
		// different slot.
		setBg();

		showTapDamage();

		setLvUpKbn(-2);
	}

	//転生確認画面を出す
	public void showTerop()
	{
		// Blocks taps and attacks while the confirmation is open. startTerop needs the terop_obj
		// that this call creates.
		setTapFlg(false);
		setAttackFlg(false);

		terop_obj = (GameObject)Instantiate(terop_def);
	}

	//転生を確定する
	public void startTerop()
	{
		terop_obj.GetComponent<Terop>().startTerop();
	}


	string imagePath
	{
		get
		{
			// Share reads the screenshot from this path.
			return Application.persistentDataPath + "/image.png";
		}
	}

	public object w_hime_lv { get; private set; }

	//ツイートする
	public void startSns()
	{
		// The tweet always goes out. The bonus result appears only when 24 hours have passed since
		// twtter_time.
		long sa = getKeikaTime2(save_data.twtter_time);

		//これBJもある
		if (sa >= (60 * 60 * 24))
		{
			StartCoroutine(showBonusKekka());
		}

		StartCoroutine(Share(0, 0, 0));
	}

	IEnumerator showBonusKekka()
	{
		yield return new WaitForSeconds(1);

		// Restarts the 24-hour cooldown one second after sharing; getTwitterTimeCool reads this
		// value.
		save_data.twtter_time = now_time;

		//強制的に更新する

		//BJが出る可能性がある
		((GameObject)Instantiate(bonus_tweet_kekka_def)).GetComponent<BonusTweetKekka>().startKekka(0);
	}

	//ボーナスについてのやつ
	public void bonusSns(int no)
	{
		StartCoroutine(Share(1, no, 0));
	}

	//プリンセスチャンスについて
	public void princessSns(int game_cnt, int get_cnt)
	{
		// Shares with no and cnt, then shows bonus result type 2 after half a second.
		StartCoroutine(Share(2, game_cnt, get_cnt));

		StartCoroutine(princessBonusKekka());
	}

	IEnumerator princessBonusKekka()
	{
		yield return new WaitForSeconds(0.5f);

		//BJが出る可能性がある
		((GameObject)Instantiate(bonus_tweet_kekka_def)).GetComponent<BonusTweetKekka>().startKekka(2);
	}

	public void _gameOverShare()
	{
		StartCoroutine(GameOverShare());
	}

	public IEnumerator Share(int kbn, int no, int cnt)
	{
		// Outside iPhone, douga_flg is set so the share sheet's pause skips the end-time stamping.
		// This method does not clear it.
		if (Application.platform != RuntimePlatform.IPhonePlayer)
		{
			douga_flg = true;
		}

		getInstance().setTapFlg(false);
		getInstance().setAttackFlg(false);

		//------------------
		//テキストをセットする
		//-------------------
		if (kbn == 0)
		{
			//セーブデータの品番を元に自分のコインとダメージのデフォ設定を取る
			int rand_no = UnityEngine.Random.Range(0, 4);
			if (rand_no >= 4)
			{
				rand_no = 0;
			}
			// max_dps is stored as a string and parsed as a BigInteger before getNumber formats
			// it.
			sns_text = "1秒間に" + getNumber(BigInteger.Parse(getInstance().getSaveData().max_dps)) + "の超ダメージ！！" + "\u0080\n" + save_data.twitter_str[rand_no] + "\u0080\n" + "#超ダメージ姫さま" + "\n";
		}
		else if (kbn == 1)
		{
			int rand_no = UnityEngine.Random.Range(0, 4);
			if (rand_no >= 4)
			{
				rand_no = 0;
			}

			// no indexes both the rank table and the companion name table.
			sns_text = Util.NAKAMA_RANK_STR_JP[no, 0] + " " + Util.nakama_str_jp[no] + "が戦闘に参加！" + "\u0080\n" + save_data.twitter_str[rand_no] + "\n" + "#超ダメージ姫さま" + "\n";
		}
		else
		{
			// Any kbn other than 0 or 1 uses this template, with no and cnt as the two counts.
			sns_text = no + "ゲーム継続で転生リングを" + cnt + "個GET！！\u0080\n" + "プリンセスチャンスで転生リングを大量ゲット！！\u0080\n" + "#超ダメージ姫さま";
		}
		sns_url = "https://game.example/url/sdprincess.html";

		// The logo is visible only while the screenshot is taken and the share runs.
		rogo_obj.SetActive(true);

		//デバイスライブラリの画像保存機能
		Application.CaptureScreenshot("image.png");

		// Waiting for the end of the frame and then one more second gives the capture time to be
		// written before Share reads imagePath.
		yield return new WaitForEndOfFrame();

		yield return new WaitForSeconds(1);

		SocialConnector.SocialConnector.Share(sns_text, sns_url, imagePath);

		rogo_obj.SetActive(false);

		// Turns taps and attacks back on, after they were disabled at the start of the share.
		getInstance().setTapFlg(true);
		getInstance().setAttackFlg(true);
	}


	public void ShareOk(SWorker.SocialWorkerResult res)
	{
	}


	public IEnumerator GameOverShare()
	{
		//画面キャプチャ
		Application.CaptureScreenshot("image.png");

		yield return new WaitForEndOfFrame();

		// On Android and iPhone the text is cleared. On other platforms, sns_text and sns_url keep
		// whatever the last share set.
		if (Application.platform == RuntimePlatform.Android)
		{
			sns_text = "";
			sns_url = "https://game.example/url/sdprincess.html";
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			sns_text = "";
			sns_url = "https://game.example/url/sdprincess.html";
		}

		yield return new WaitForSeconds(1);

		SocialConnector.SocialConnector.Share(sns_text, sns_url, imagePath);
	}

	//起動時に増やす
	public void showKidouGamen()
	{
		//チュートリアルが終わっていたら
		if (save_data.tyutori_no >= 100)
		{
			// kidou_cnt counts launches only once tyutori_no reaches 100.
			if (save_data.kidou_cnt % save_data.inter_cnt2 == 0)
			{
			}

			save_data.kidou_cnt++;
		}
	}

	//二秒後にインタースティシャル広告を出す
	IEnumerator showInter1()
	{
		yield return new WaitForSeconds(2);

		showInter();
	}

	//レビューを出す
	public void showReview()
	{
		//まだしていなかったら
		if (save_data.hyouka_kbn < 1)
		{
			// The review prompt appears only while hyouka_kbn is below 1.
			Instantiate(review_def);
		}
	}

	//説明画面追加前情報
	public void tyutoriKakinin()
	{
		Instantiate(tyutori_kakunin_def);
	}

	//説明画面
	public void startTyutori()
	{
		//実際に表示していたら
		if (tyutori_obj != null)
		{
			tyutori_obj = null;
		}

		// startTyutori1 and startTyutori2 both use the tyutori_obj created here.
		tyutori_obj = (GameObject)Instantiate(tyutori_def);
	}

	public void startTyutori1()
	{
		tyutori_obj.GetComponent<Tyutori>().startTyutori(save_data.tyutori_no);
	}

	IEnumerator startTyutori2(float t)
	{
		// Blocks input and hides the finger, waits t seconds, then shows the tutorial step for the
		// current tyutori_no. startTyutori3 is the public entry point.
		setTapFlg(false);
		setAttackFlg(false);

		tyutori_obj.GetComponent<Tyutori>().hideYubi();

		yield return new WaitForSeconds(t);

		startTyutori1();
	}

	public void startTyutori3(float t)
	{
		StartCoroutine(startTyutori2(t));
	}

	public void getServerNowTime()
	{
		StartCoroutine(getServerNowTime2());
	}

	IEnumerator getServerNowTime2()
	{
		// The fukki panel is hidden first. It comes back only if the server time parses and at
		// least 600 seconds have passed since end_time.
		ui_up_obj.transform.FindChild("Canvas").FindChild("fukki").gameObject.SetActive(false);
		WWW mReq = new WWW("https://game.example/util/localtime.php");

		//保険
		if (now_time < 1100000000L)
		{
			now_time = 1000000000L;
		}

		yield return mReq;

		// An empty response ends the coroutine with now_time and the panel unchanged.
		if (mReq == null || mReq.text.Length == 0)
		{
			yield return null;
			yield break;
		}

		char start_char = mReq.text.ToString()[0];

		// Accepts 10 to 20 characters starting with a digit. The value is parsed as a double and
		// truncated, so 1234567890.75 becomes 1234567890.
		if (mReq.text.ToString().Length >= 10 && mReq.text.ToString().Length <= 20)
		{
			if (start_char == '0' || start_char == '1' || start_char == '2' || start_char == '3' || start_char == '4' || start_char == '5' || start_char == '6' || start_char == '7' || start_char == '8' || start_char == '9')
			{
				// Any parse or lookup failure inside is swallowed, which leaves the state set so
				// far.
				try
				{
					now_time = (long)double.Parse(mReq.text.ToString());

					//10分間以上起動していないなら
					keika_time = (int)getKeikaTime2(save_data.end_time);


					// 600 seconds is 10 minutes. setParam receives the full elapsed seconds; the
					// 4-hour cap is applied only when the app pauses.
					if (keika_time >= 600)
					{
						ui_up_obj.transform.FindChild("Canvas").FindChild("fukki").gameObject.SetActive(true);

						ui_up_obj.transform.FindChild("Canvas").FindChild("fukki").FindChild("fukki_anm").GetComponent<FukkiButtonAnm>().reStart();

						ui_up_obj.transform.FindChild("Canvas").FindChild("fukki").GetComponent<Fukki>().setParam(keika_time);
					}
					else
					{
						ui_up_obj.transform.FindChild("Canvas").FindChild("fukki").gameObject.SetActive(false);
					}

					// The user_id "0" marks a missing id. The new id is 5 random digits (10000 to
					// 99998) plus the last 7 digits of now_time, so 12345 and 1234567890 give
					// 123454567890.
					if (save_data.user_id == "0")
					{
						long user_id_29 = now_time % 10000000L;

						int rand_29 = UnityEngine.Random.Range(10000, 99999);

						string str_29 = rand_29.ToString("D5") + user_id_29.ToString("D7");

						save_data.user_id = str_29;
					}

					//スタートしたなら
					if (save_data.tyutori_no >= 50)
					{
						//デイリーのログインボーナスをゲットできるなら
						int day = Util.getTimeDay(now_time);

						// The login bonus is granted once per change of day, and only after
						// tyutori_no reaches 50.
						if (day != save_data.login_day)
						{
							save_data.login_day = day;

							//ログインボーナス
							StartCoroutine(showLoginBonus());
						}
					}
				}
				catch
				{
				}
			}
		}
	}

	//ログインボーナスをゲットする
	IEnumerator showLoginBonus()
	{
		yield return new WaitForSeconds(0.1f);
		Instantiate(login_bonus_def);
	}

	void AdfurikunIntersAdClose(int index)
	{
		//再生終了
	}

	public void AdfurikunIntersAdCustomClose(int index)
	{
		//再生終了
	}

	public void AdfurikunIntersAdNotDisplayed(int index)
	{
		//広告をだしていない
	}

	//動画が作用可能か
	public bool dougaCheck()
	{
		// ad_kbn2 0 checks the Unity Ads placement "rewardedVideo". Otherwise it asks the
		// Adfurikun object. A missing object or an exception returns false.
		if (ad_kbn2 == 0)
		{
			if (UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo"))
			{
				return true;
			}

			return false;
		}
		else
		{
			if (ad_movie == null)
			{
				return false;
			}

			bool check_b = false;

			try
			{
				check_b = ad_movie.GetComponent<AdfurikunMovieRewardUtility>().isPreparedMovieReward();
			}
			catch
			{
				return false;
			}

			return check_b;
		}
	}

	//動画再生ボタン押下の動作をまとめる
	public void dougaKakunin(int kbn)
	{
		// An active "non" indicator means the video cooldown is showing, so no confirmation opens.
		// douga_type records which reward was asked for.
		if (!ui_up_obj.transform.FindChild("Canvas").FindChild("douga").FindChild("non").gameObject.activeSelf)
		{
			//動画種別
			douga_type = kbn;

			Instantiate(dougaKakunin_def);
		}
	}

	//勝手に再生動画作る
	public void showMovie_()
	{
		if (dougaCheck())
		{
			// Saves, then stamps douga_time before the ad starts. With douga_time2 1800, the label
			// right after shows 30 minutes.
			saveComit();

			//動画機能を押した日時を保存
			save_data.douga_time = getNowTime2();

			ui_up_obj.transform.FindChild("Canvas").FindChild("douga").FindChild("Text").gameObject.SetActive(true);
			ui_up_obj.transform.FindChild("Canvas").FindChild("douga").FindChild("non").gameObject.SetActive(true);
			ui_up_obj.transform.FindChild("Canvas").FindChild("douga").FindChild("douga_anm").gameObject.SetActive(false);

			ui_up_obj.transform.FindChild("Canvas").FindChild("douga").FindChild("Text").GetComponent<Text>().text = "あと" + ((douga_time2 - getKeikaTime2(save_data.douga_time)) / 60) + "分";

			// Starts the diamond reward coroutine alongside the ad.
			StartCoroutine(addMovieDaia());

			// With banner_kbn 2 the reward is given without playing an ad.
			if (save_data.banner_kbn != 2)
			{
				douga_flg = true;
				if (ad_kbn2 == 0)
				{
					ShowRewardedAd();
				}
				else
				{
					if (Application.platform == RuntimePlatform.IPhonePlayer)
					{
						douga_flg = false;
					}

					ad_movie.GetComponent<AdfurikunMovieRewardUtility>().playMovieReward();
				}
			}
		}
		else
		{
		}
	}

	//1秒後にエフェクトを出しつつダイア追加する
	IEnumerator addMovieDaia()
	{
		yield return new WaitForSeconds(1);

		// The integer range gives 30 to 79 diamonds.
		int add_daia_cnt = UnityEngine.Random.Range(30, 80);
		addDaia(add_daia_cnt);

		Instantiate(movie_bonus_def).GetComponent<MovieBonus>().setParam(add_daia_cnt);
	}


	//勝手に再生動画作る 殺す
	public void showMovie2()
	{
		// Same ad path as showMovie_, but with no cooldown stamp, no label and no reward.
		if (dougaCheck())
		{
			saveComit();

			if (save_data.banner_kbn != 2)
			{
				douga_flg = true;
				if (ad_kbn2 == 0)
				{
					ShowRewardedAd();
				}
				else
				{
					if (Application.platform == RuntimePlatform.IPhonePlayer)
					{
						douga_flg = false;
					}

					ad_movie.GetComponent<AdfurikunMovieRewardUtility>().playMovieReward();
				}
			}
		}
		else
		{
		}
	}

	//ユーザー名をゲットid
	public string getUserId()
	{
		// Groups the id into blocks of 4 with dashes. A 12-digit id such as 123454567890 takes the
		// 9-or-more branch and becomes 1234-5456-7890.
		if (save_data.user_id == string.Empty)
		{
			return string.Empty;
		}

		int id_len = save_data.user_id.Length;
		string str = string.Empty;

		if (save_data.gengo_kbn == 1)
		{
			str = "ユーザーID:";
		}
		else
		{
			str = "UserID:";
		}

		if (id_len >= 13)
		{
			return str + save_data.user_id.Substring(0, 4) + "-" + save_data.user_id.Substring(4, 4) + "-" + save_data.user_id.Substring(8, 4) + "-" + save_data.user_id.Substring(12, id_len - 12);
		}
		else if (id_len >= 9)
		{
			return str + save_data.user_id.Substring(0, 4) + "-" + save_data.user_id.Substring(4, 4) + "-" + save_data.user_id.Substring(8, id_len - 8);
		}
		else if (id_len >= 5)
		{
			return str + save_data.user_id.Substring(0, 4) + "-" + save_data.user_id.Substring(4, id_len - 4);
		}
		else
		{
			return str + save_data.user_id;
		}
	}

	public int getGatyaDropNo()
	{
		// Weighted bands: 30% for 0-4, 25% for 5-9, 20% for 10-14, 15% for 15-19, 7% for 20-24 and
		// 3% for 25-29. It rerolls up to 1000 times, and if no draw is accepted the last one is
		// kept.
		for (int i = 0; i < 1000; i++)
		{
			int rand_no_2 = UnityEngine.Random.Range(0, 100);

			if (rand_no_2 < 30)
			{
				gatya_no = UnityEngine.Random.Range(0, 5);
			}
			else if (rand_no_2 < 55)
			{
				gatya_no = UnityEngine.Random.Range(5, 10);
			}
			else if (rand_no_2 < 75)
			{
				gatya_no = UnityEngine.Random.Range(10, 15);
			}
			else if (rand_no_2 < 90)
			{
				gatya_no = UnityEngine.Random.Range(15, 20);
			}
			else if (rand_no_2 < 97)
			{
				gatya_no = UnityEngine.Random.Range(20, 25);
			}
			else
			{
				gatya_no = UnityEngine.Random.Range(25, 30);
			}

			//最大値を抑える
			if (gatya_no < 0 || gatya_no >= 30)
			{
				gatya_no = 0;
			}

			//回数制限
			if (save_data.item_get_cnt == 0)
			{
				//Aランク以下
				if (gatya_no == 17 || gatya_no == 18 || gatya_no == 22 || gatya_no == 25 || gatya_no == 26 || gatya_no == 27 || gatya_no == 29)
				{
					break;
				}
			}
			//2回目はSランク以下
			else if (save_data.item_get_cnt == 1)
			{
				//Sランク以下
				if (gatya_no >= 10)
				{
					break;
				}
			}
			else
			{
				break;
			}
		}

		// Counts every call, which moves the next draw to the next rule.
		save_data.item_get_cnt++;

		return gatya_no;
	}

	//TVにチャンス状態をわからせる
	public void showGatyaChance()
	{
		gameObject.transform.root.FindChild("Gatya").FindChild("GatyaMain").GetComponent<GatyaMain>().showGatyaChance();
	}

	//終了する
	public void gatyaEnd()
	{
		// Destroys GatyaMain, hides the Gatya root, restores input, and clears the flag that
		// showStory sets.
		Destroy(gameObject.transform.root.FindChild("Gatya").FindChild("GatyaMain").gameObject);
		gameObject.transform.root.FindChild("Gatya").gameObject.SetActive(false);

		setTapFlg(true);
		setAttackFlg(true);

		enemy_taosenai_flg = false;
	}

	//ユーザー名を入力する
	public void showUserName()
	{
		//効果音ベル
		playSe(0);

		Instantiate(user_name).GetComponent<Name>().show();
	}

	public void endUserName()
	{
		// Refreshes the user name shown in the settings screen after input ends.
		gameObject.transform.root.FindChild("Setting").FindChild("Canvas").FindChild("setting").GetComponent<Setting>().setUserName();
	}

	//ゲーム内情報
	public void setGameDef()
	{
		//インフォメーション
		kidou_info_kbn = 0;
		// Clears both launch info sets before the query. The callback fills them later,
		// asynchronously.
		kidou_info_str = string.Empty;
		kidou_info_url = string.Empty;
		kidou_info_file_name = string.Empty;
		kidou_info_button_str = string.Empty;

		kidou_info_kbn2 = 0;
		kidou_info_str2 = string.Empty;
		kidou_info_url2 = string.Empty;
		kidou_info_file_name2 = string.Empty;
		kidou_info_button_str2 = string.Empty;

		bool info_flg = false;
		bool info_flg2 = false;

		//------------------
		//クエリ作って
		//-----------------
		game_def_query = new NCMB.NCMBQuery<NCMB.NCMBObject>("game_def");

		//-------------
		//データを昇順で取る
		//-------------
		game_def_query.OrderByAscending("kbn");

		//----
		//ここから投げて取る
		//----
		int kbn1 = 0;
		int kbn2 = 0;
		string def_data1 = string.Empty;
		string def_data2 = string.Empty;
		string def_data3 = string.Empty;
		string def_data4 = string.Empty;

		int kbn3 = 0;

		// On error, the defaults set above remain. Each row's kbn, kbn2 and kbn3 are stored as
		// strings and parsed with int.Parse, so a non-numeric value throws inside the callback.
		game_def_query.FindAsync(delegate (List<NCMB.NCMBObject> objList, NCMB.NCMBException e)
		{
			if (e != null)
			{
				//エラー
				return;
			}
			else
			{
				//検索成功時
				foreach (NCMB.NCMBObject obj in objList)
				{
					kbn1 = int.Parse((string)obj["kbn"]);
					kbn2 = int.Parse((string)obj["kbn2"]);
					kbn3 = int.Parse((string)obj["kbn3"]);
					def_data1 = (string)obj["data"];
					def_data2 = (string)obj["data2"];
					def_data3 = (string)obj["data3"];
					def_data4 = (string)obj["data4"];

					//広告関係
					//案その八
					if (kbn1 == 1)
					{
						// admob_kakuritu is a percent. With 70, a roll of 0 to 69 keeps ad_kbn 0,
						// which happens 70% of the time.
						ad_kbn = 0;

						//動画広告初期設定
						ad_movie = (GameObject)Instantiate(ad_movie_def);
						ad_movie.GetComponent<AdfurikunMovieRewardUtility>().setMovieRewardSrcObject(this.gameObject);
						ad_movie.GetComponent<AdfurikunMovieRewardUtility>().initializeMovieReward();

						//admobを出す確率を入れておく
						save_data.admob_kakuritu = int.Parse(def_data1);

						if (save_data.admob_kakuritu > UnityEngine.Random.Range(0, 100))
						{
							ad_kbn = 0;
						}
						else
						{
							ad_kbn = 1;
						}

						// Any language other than 1 always uses ad_kbn 0.
						if (getGengoKbn() != 1)
						{
							ad_kbn = 0;
						}

						if (save_data.banner_kbn == 0)
						{
							if (ad_kbn == 0)
							{
								//admob
								ad_admob = (GameObject)Instantiate(ad_admob_def);

								//iphoneX系
								if (Screen.height >= 1136)
								{
									StartCoroutine(loadAdmob());
								}

								ad_admob.GetComponent<Area730.Admob.AdmobManager>().RequestInterstitial();
							}
							else
							{
								//aduri
								if (Screen.height >= 1136)
								{
									ad_adfuri = (GameObject)Instantiate(ad_adfuri_def);

									ad_adfuri.GetComponent<AdfurikunUtility>().showBannerAd(0);
								}

								ad_adfuri_inter = ((GameObject)Instantiate(ad_adfuri_def)).GetComponent<AdfurikunUtility>();
							}
						}

						//設定完了
						ad_settei = true;
					}
					//インタースティシャル広告について
					else if (kbn1 == 2)
					{
						//何回に一回admobを出すか
						if (kbn2 == 1)
						{
							// kbn2 1 sets inter_cnt and kbn2 2 sets inter_cnt2; other kbn2 values
							// are ignored.
							save_data.inter_cnt = int.Parse(def_data1);
						}
						//何回に一回admobを出すか
						else if (kbn2 == 2)
						{
							save_data.inter_cnt2 = int.Parse(def_data1);
						}
					}
					//ツイッター文章関係
					else if (kbn1 == 3)
					{
						//ツイッター文章
						save_data.twitter_str[kbn2 - 1] = def_data1;
					}
					//動画案その九
					else if (kbn1 == 4)
					{
						//-------------------------
						//動画広告初期設定案その九
						//-------------------------
						ad_kbn2 = 0;

						//admobを出す確率を入れておく
						save_data.admob_kakuritu = int.Parse(def_data1);

						// Uses the same percent roll as the banner choice, but picks the rewarded
						// video provider and overwrites admob_kakuritu.
						if (save_data.admob_kakuritu > UnityEngine.Random.Range(0, 100))
						{
							ad_kbn2 = 0;
						}
						else
						{
							ad_kbn2 = 1;
						}
					}
					//動画できる機能のクールタイム
					else if (kbn1 == 5)
					{
						douga_time2 = int.Parse(def_data1);
					}
					//配信BJ情報　BJ発動フラグ/BJの日数/BJの配信日
					else if (kbn1 == 10)
					{
						// Slots marked -1 are left alone. Otherwise the value is data*10 + kbn3,
						// so data 3 and kbn3 2 store 32.
						if (save_data.bonus_kbn[kbn2 - 1] != -1)
						{
							if (int.Parse(def_data1) > 0)
							{
								save_data.bonus_kbn[kbn2 - 1] = (int.Parse(def_data1) * 10) + kbn3;
								bonus_str[kbn2 - 1] = def_data2;
							}
						}
					}
					//起動時情報
					else if (kbn1 == 20)
					{
						// Takes only the first row whose kbn2 exceeds the saved info_kbn. info_flg
						// keeps later rows from replacing it in the same call.
						if (save_data.tyutori_no >= 50)
						{
							//iTunesをリリースして0に戻った時の対応
							if (!info_flg && kbn2 > save_data.info_kbn)
							{
								//保存する
								save_data.info_kbn = kbn2;

								kidou_info_kbn = kbn2;
								kidou_info_str = def_data1;
								kidou_info_url = def_data2;
								kidou_info_file_name = def_data3;
								kidou_info_button_str = def_data4;

								//TOP選択
								if (getKidouInfoFileName() != string.Empty)
								{
									// Loads the image only when a file name was given.
									StartCoroutine(setDbSprite(getKidouInfoFileName()));
								}

								info_flg = true;
							}
						}
					}
					//起動時情報2
					else if (kbn1 == 30)
					{
						// Same rule as the first info set, tracked with info_kbn2 and info_flg2
						// and without an image load.
						if (save_data.tyutori_no >= 50)
						{
							//iTunesをリリースして0に戻った時の対応
							if (!info_flg2 && kbn2 > save_data.info_kbn2)
							{
								//保存する
								save_data.info_kbn2 = kbn2;

								kidou_info_kbn2 = kbn2;
								kidou_info_str2 = def_data1;
								kidou_info_url2 = def_data2;
								kidou_info_file_name2 = def_data3;
								kidou_info_button_str2 = def_data4;


								info_flg2 = true;
							}
						}
					}
				}
			}
		});
	}
}
