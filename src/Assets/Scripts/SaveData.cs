/*
 * Holds one player's whole persistent state as plain public fields: currencies, settings, stage
 * and battle progress, equipment and companion arrays, timers, lifetime statistics, purchase
 * records, alarm slots and many per-index flags. The only code is the constructor, which fills in
 * a new game's starting values. Every array already has its fixed size from its field initializer
 * before the constructor body runs, so the constructor's loops always index arrays of known
 * length. Large amounts such as coins, enemy health and damage totals are kept as decimal strings
 * rather than numbers, so any code reading them has to parse the text.
 */
using UnityEngine;

/// <summary>
/// Marks the class as serializable, so Unity and .NET serializers can write its public fields out
/// and read them back as one save record.
/// </summary>
[System.Serializable]
public class SaveData {

//保存値------------------------
	//10.チュートリアル番号
	public int tyutori_no;	
	
//値
	//1.所持コイン
	public string coin;
	//2.所持ダイア
	public int daia;
	//3.所持カケラ
	public int kakera;
	//姫レベル配列から
	//4.姫ランク（お兄ちゃんの強さ）
	public int hime_rank;
	
//設定
	//1.BGM大きさ
	public float bgm_vol;
	//2.SE大きさ
	public float se_vol;
	//3.VOICE大きさ
	public float voice_vol;
	//4.BGM種類
	public int bgm_kbn;
	//5.通知フラグ
	public int tuti_kbn;
	//6.レビューした時間
	public int hyouka_kbn;
	//7.起動回数
	public int kidou_cnt;
	//8.言語
	public int gengo_kbn;
	//9.区切を入れる
	public int keta_kbn;
	//13.エフェクトをいれるかどうか
	public int effect_kbn;
	//14.ダメージ表示をするかどうか
	public int damage_kbn;
	//15.コインエフェクトいれる
	public int coin_effect_kbn;
	//16.コイン表示
	public int coin_kbn;
	//17.ダメージのでる二
	public int ninzu_cnt;

//管理
	public int story_no;
	public int max_stage;
	public int stage_no;
	public int battle_no;
	public int boss_flg;
	public int enemy_kbn;
	public string hp;
	public string hp_max;

	/// <summary>
	/// Both end times start at 9999999999 in the constructor, which is above the int maximum of
	/// 2147483647, so these fields have to stay long.
	/// </summary>
	public long end_time;			//ダイヤまでのやつ
	public long end_time2;			//イベントやつ
	public long douga_time;		//動画広告見れる時間
	public long twtter_time;		//ツイッター
	public int douga_kbn;			//動画広告見た回数カウント
	public int kakusei_time;		//覚醒中残り時間
	public int admob_kakuritu;		//admob確率
	public int unity_ad_kakuritu;	//unity_ad確率
	public int inter_cnt;			//インタースティシャル表示までのカウント
	public int inter_cnt2;			//インタースティシャルでない場合のカウント

	/// <summary>
	/// Eight entries; the constructor sets entry 0 to level 1 and the other seven to 0.
	/// </summary>
	public int[] hime_lv = new int[8];
	
	public int hime_yoroi;			//装備したアイテム
	public int hime_buki;			//装備したアイテム
	public int hime_atama;			//装備したアイテム
	public int[] hime_yoroi_item = new int[50];	//（持ってなければ1ある場合は装備した時に2に代入）
	public int[] hime_buki_item = new int[50];	//（持ってなければ1ある場合は装備した時に2に代入）
	public int[] hime_atama_item = new int[50];	//（持ってなければ1ある場合は装備した時に2に代入）
	
	public int[] pet_syoji = new int[300];		//ペット持ってればペット種類を代入
	public int pet_kbn;			//振り向く番号

	public int auto_tap_time;		//	超とんでもないペン
	public int bai_coin_time;		//	女子力5倍
	
	public int tap_cnt;			//タップした回数
	public string coin_total;		//手に入れたコイン累計
	public string coin_max;		//でた中で最大のコイン ただし100億以上は表示しない
	public int del_enemy_cnt;		//倒した敵の数
	public int critical_cnt;		//ミラクルを受けた回数
	public int[] skill_param_cnt = new int[6];	//スキル発動した回数
	public int takara_cnt;			//宝箱を開けた回数
	public int max_hime_lv;		//最大姫レベル
	public int max_nakama_lv;		//最大仲間レベル
	public int tensei_cnt;			//転生回数
	public int item_get_cnt;		//リリラポン入手した回数
	public int play_time;			//プレイ時間
	public int total_daia_cnt;		//手に入れたダイア数
	public int total_kakera_cnt;	//手に入れたカケラ数
	public string total_damage;	//総ダメージ
	public string max_damage;		//1タップ最大ダメージ
	public string max_dps;			//1秒間最大ダメージ
	public int skill_cnt;			//発動したスキルの数
	public int hime_lv_up_cnt;		//姫を強化した回数
	public int kakin_total_cnt;	//課金累計
	public int kakin_siyou_cnt;	//今月課金額
	public int kakin_cnt;			//課金額

	public int syosinsya_kakin;		//0：入ってない→1：初心者向けパック
	public System.DateTime syosinsya_date;		//初心者向けパック課金した時間(48時間)

	public int banner_kbn;			//バナー管理のフラグ
	public int login_day;			//39.連続ログイン
		//0・・・no1・・・ログインした日
		//2・・・御褒美済み
	public int login_day_cnt;		//40.連続ログインメッセージかど
		//0・・・連続
		//1・・・断絶
	public int info_kbn;			//41.お知らせフラグ
	public int info_kbn2;			//41.お知らせフラグ
		
	public int[] hime_skill = new int[10];
	
	
	
	public int[] nakama_lv = new int[30];
	public int[] nakama_rank = new int[30];
	
	/// <summary>
	/// Thirty rows by ten columns, the same 30 as the other per-companion arrays. The constructor's
	/// nested loop hard-codes both bounds, so resizing this array means changing that loop too.
	/// </summary>
	public int[,] nakama_skill = new int[30, 10];
		//0・・・何もない1・・・スキル1持ってる2・・・スキル2持ってる
		//11・・・スキル1発動
		//21・・・スキル2発動
	public int[] deadly_cnt = new int[30];
	public int[] nakama_deadly_pt = new int[30];	//現在のキル数
	public int[] nakama_lv_up_cnt = new int[30];
	
	public int[] item_lv = new int[30];			//ラッキーコインとか
	
	public int[] trophy_lv = new int[16];		//達成状況0・・・未達成1・・・報酬まだ

	public int[] voice_setting = new int[7];	//7.ボイス設定

	public int[] skill_time = new int[6];		//32.姫のスキル発動時間
	
	public System.DateTime[] hime_skill_hatudou = new System.DateTime[8];	//36.姫覚醒の発動時間
	
	public string[] twitter_str = new string[4];
	
	public int[] alerm_time_1 = new int[4];	//アラーム時間
	public int[] alerm_time_2 = new int[4];	//アラーム時間
	public int[] alerm_kbn = new int[4];		//各アラーム種類（0動画広告、1体力回復、2、開始、タップ）
	public int[] alerm_alerm = new int[4];	//アラームflgの状態（0セットされてない1タイマー開始前）
	public string[] alerm_str = new string[4];	//セットした時にlocalid入れて特定の文字をはじき出すためのやつ
	public long[] alerm_time_one_time = new long[4];	//通知が来る

	
	public int[] bonus_kbn = new int[200];
							//0・・・
						//100代・・・称号関係
						//111・・・動画広告確認するやつ
						//112・・・体力回復アラーム
						//113・・・スタート待機
						//114・・・スタートアラーム
						//117・・・超とんでもないペンの解除条件見たかどうか
						//180代・・・称号光った画像見たかどうかのやつ
	public int[] voice_kbn = new int[350];

    public int user_name_flg;   //プレイヤーの名前設定フラグ
    public string user_id;      //UUID
    public int os_kbn;          //0:unknown, 1:android, 2:ios
    public string user_name;    //プレイヤー名

//----------------------------------

	public SaveData(){	

		
		//たいとるから値が入る値
		tyutori_no = 0;				//チュートリアル
		coin = "3000";						//この値でスタートする所持コイン
		daia = 0;					//所持ダイヤ
		kakera = 0;				//所持カケラ
		hime_lv[0] = 1;	//姫レベル
		hime_rank = 1;	//姫ランクアップができるお兄ちゃんレベルの基準
		// Starts at index 1 so the level of 1 just given to entry 0 is not overwritten.
		for (int i = 1; i < hime_lv.Length; i++){
			hime_lv[i] = 0;
		}
		//設定値
		bgm_vol = 0.3f;				//BGM大きさ
		se_vol = 0.3f;						//SE大きさ
		voice_vol = 0.3f;
		bgm_kbn = 1;					//BGM種類
		tuti_kbn = 1;					//通知フラグ
		hyouka_kbn = 0;				//レビューした時間
		kidou_cnt = 0;					//起動回数
		gengo_kbn = 1;				//言語
		keta_kbn = 0;					//区切を入れる
	    coin_effect_kbn = 1;			//コインエフェクトいれる
		coin_kbn = 1;
		
		ninzu_cnt = 1;
		
		//管理値

		damage_kbn = 1;
		effect_kbn = 1;
		
		story_no = 0;
		stage_no = 1;
		battle_no = 1;
		boss_flg = 0;
		
		//覚醒開始フラグ//
		kakusei_time = -1;
	
		hime_yoroi = 0;
		hime_buki = 0;
		hime_atama = 0;
		// The bound 50 is hard-coded to match the length of the three item arrays, which all start
		// as 0 (nothing owned).
		for( int j = 0; j < 50; j++){		
			hime_yoroi_item[j] = 0;	
			hime_buki_item[j] = 0;					
			hime_atama_item[j] = 0;				
		}

		// The bound 300 is hard-coded to match the length of pet_syoji.
		for( int j = 0; j < 300; j++){		
			pet_syoji[j] = 0;				
		}

		pet_kbn = 0;			
		
		for( int i = 0; i < hime_skill.Length; i++){
			hime_skill[i] = 0;
		}

		// Each of the eight awakening times starts 20 × 200 = 4000 minutes (66 hours 40 minutes)
		// before the moment of creation, so the stored times already lie well in the past when the
		// save is first made.
		for( int i = 0; i < 8; i++){
			System.DateTime dt = System.DateTime.Now;
			dt = dt.AddMinutes(-(20 * 200));
			hime_skill_hatudou[i] = dt;	//スキルを使用した時間
		}

		//アラーム
		for( int i = 0; i < 4; i++){
			alerm_time_1[i] = 0;
			alerm_time_2[i] = 0;
			// -2 is outside the non-negative kinds listed at the field declaration, so a fresh
			// slot matches none of them.
			alerm_kbn[i] = -2;
			alerm_alerm[i] = 0;
			// Without this the string slots would hold null; each one starts as empty text
			// instead.
			alerm_str[i] = string.Empty;
			alerm_time_one_time[i] = 0;
		}
		
		// nakama_lv.Length also bounds nakama_rank and deadly_cnt, which works only while all
		// three keep the same length of 30. Every companion starts at level 0 and rank 1.
		for( int i = 0; i < nakama_lv.Length; i++){
			nakama_lv[i] = 0;			//レベル
			nakama_rank[i] = 1;			//っランク
			deadly_cnt[i] = 0;			//キル状況
		}

		for( int i = 0; i < 30; i++){
			for( int j = 0; j < 10; j++){
				nakama_skill[i,j] = 0;	//スキル所持状況（０１２）
			}
			nakama_deadly_pt[i] = 0;
			nakama_lv_up_cnt[i] = 0;
		}
		
		for( int i = 0; i < item_lv.Length; i++){
			item_lv[i] = 0;
		}
		
		for( int i = 0; i < trophy_lv.Length; i++){
			trophy_lv[i] = 0;			//達成状況0・・・未達成1・・・報酬まだ
		}
		
		for( int i = 0; i < skill_param_cnt.Length; i++){
			skill_param_cnt[i] = 0;		//スキル発動回数
		}
		
		//ボイス設定
		for (int i = 0; i < voice_setting.Length; i++){
			voice_setting[i] = 1;
		}
		
		//ゲームで使うやつ--------------
		auto_tap_time = -1;		//	超とんでもないペンの有効無効
		bai_coin_time = -1;
		
		//初心者向けパック
		syosinsya_kakin = 0;
		// Set to the creation time even though no pack has been bought. The date alone does not
		// show a purchase; syosinsya_kakin = 0 just above is what records that.
		syosinsya_date = System.DateTime.Now;	//初心者向けパック課金した時間(48時間)

		banner_kbn = 0;
		
		//0、時間系
		end_time = 9999999999;				//ダイヤまでのやつ
		end_time2 = 9999999999;
		douga_time = 0;			//動画広告見れる時間
		twtter_time = 0;			//ツイッター
		//1、カウント系
		douga_kbn = 0;			//動画広告見た回数カウント
		tap_cnt = 0;				//タップした回数
		// These statistics start as the text "0" rather than null.
		coin_total = "0";
		coin_max = "0";
		del_enemy_cnt = 0;			//倒した敵の数
		critical_cnt = 0;				//ミラクルを受けた回数
		takara_cnt = 0;
		// Starts at 1, matching hime_lv[0] = 1 set above.
		max_hime_lv = 1;
		max_nakama_lv = 0;
		tensei_cnt = 0;
		item_get_cnt = 0;
		play_time = 0;
		total_daia_cnt = 0;
		total_kakera_cnt = 0;
		total_damage = "0";
		max_damage = "0";
		max_dps = "0";
		skill_cnt = 0;
		hime_lv_up_cnt = 0;
		for( int i = 0; i < bonus_kbn.Length; i++){
			bonus_kbn[i] = 0;
		}
		
		//-------------------------------
		
		//上で初期化してない変数------------
		user_id = "0";
		user_name_flg = 0;	//フラグ
		//0.広告絶対値
		admob_kakuritu = 50;			//admob確率
		unity_ad_kakuritu = 50;		//unity_ad確率
		//1.インタースティシャルダイヤルをおくりやすくする
		inter_cnt = 20;		//インタースティシャル表示までのカウント
		inter_cnt2 = 8;		//インタースティシャルでない場合のカウント
		//4.ツイート文言
		twitter_str[0] = "姫さま達の超ド派手バトル！！";
		twitter_str[1] = "タップだけで簡単ド派手バトル！！";
		twitter_str[2] = "ダメージのインフレが止まらない！！";
		twitter_str[3] = "超！ド派手バトルを楽しもう！！";
		kakin_total_cnt = 0;
		kakin_siyou_cnt = 0;
		kakin_cnt = 0;

		enemy_kbn = 1;
		// hp and hp_max both start at "1000", so the first enemy begins at full health.
		hp = "1000";
		hp_max = "1000";

		for( int i = 0; i < voice_kbn.Length; i++){
			voice_kbn[i] = 0;
		}
		// The loop above must run first. After it, twelve of the 350 entries are 1: indices 0, 1,
		// 4 to 9 and 39 to 42.
		voice_kbn[0] = 1;
		voice_kbn[1] = 1;
		voice_kbn[4] = 1;
		voice_kbn[5] = 1;
		voice_kbn[6] = 1;
		voice_kbn[7] = 1;
		voice_kbn[8] = 1;
		voice_kbn[9] = 1;
		voice_kbn[39] = 1;
		voice_kbn[40] = 1;
		voice_kbn[41] = 1;
		voice_kbn[42] = 1;
		
		
		login_day = 0;
		login_day_cnt = 0;
		info_kbn = 0;
		info_kbn2 = 0;

		os_kbn = 0;
	}
}
