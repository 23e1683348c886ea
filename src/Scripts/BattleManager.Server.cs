/*
 * Handles the server side of the game through the NCMB cloud datastore. It reads "game_def" rows
 * to set an ad timer, bonus slots and two startup notices, claims those bonuses, and looks up,
 * restores, relabels and uploads "save_data" records matched on user_id, kbn and os_kbn. It also
 * requests a banner ad, unlocks voices from PlayerPrefs, and builds the princess chance list.
 * Every query result arrives in an asynchronous callback that writes shared fields, mainly
 * save_data, save_wait_str and save_wait_flg, and callers poll these through the getters. In the
 * shown code game_def_query is created only by setGameDef2, so getBonus reports false until
 * setGameDef2 has run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Area730.Admob;
using GoogleMobileAds.Api;
using NCMB;

public partial class BattleManager : MonoBehaviour
{
	/// <summary>
	/// Clears both notice slots, then reads every game_def row and acts on its kbn: 5 sets
	/// douga_time2, 10 arms a bonus slot, and 20 and 30 fill the first and second notice. The query
	/// is kept in game_def_query so that getBonus can run it again.
	/// </summary>
	public void setGameDef2(){
		kidou_info_kbn = 0;
		kidou_info_str = String.Empty;
		kidou_info_url = String.Empty;
		kidou_info_file_name = String.Empty; 
		kidou_info_button_str = String.Empty;

		kidou_info_kbn2 = 0;
		kidou_info_str2 = String.Empty;
		kidou_info_url2 = String.Empty; 
		kidou_info_file_name2 = String.Empty;
		kidou_info_button_str2 = String.Empty;
		// These locals allow at most one notice of each kind per run: the first qualifying row in
		// list order, not the one with the largest kbn2.
		bool info_flg = false;
		bool info_flg2 = false;

		game_def_query = new NCMBQuery <NCMBObject>("game_def");

		int kbn1 = 0;
		int kbn2 = 0;
		string def_data1 = String.Empty;
		string def_data2 = String.Empty;
		string def_data3 = String.Empty;
		string def_data4 = String.Empty;
		int kbn3 = 0;

		// On error nothing changes, so the notices stay at the cleared values. A missing or
		// non-numeric column makes int.Parse throw inside the callback and stops the loop.
		game_def_query.FindAsync ((List<NCMBObject> objList ,NCMBException e) => {
			if(e != null){
				//検索失敗時の処理
			}else{
				//検索成功時の処理
				foreach(NCMBObject obj in objList){
					kbn1 = int.Parse((string)obj["kbn"]);  
					kbn2 = int.Parse((string)obj["kbn2"]);  
					kbn3 = int.Parse((string)obj["kbn3"]);  
					def_data1 = (string)obj["data"];   
					def_data2 = (string)obj["data2"];    
					def_data3 = (string)obj["data3"];
					def_data4 = (string)obj["data4"];           
					if(kbn1 == 5){
						douga_time2 = int.Parse(def_data1);
					}else if(kbn1 == 10){
						// kbn2 is a 1-based slot number. A slot holding -1 has been claimed by
						// getBonus and is not re-armed. The amount and the type are packed into
						// one value: data "50" with kbn3 3 gives 50*10+3 = 503, and kbn3 can be
						// read back as the last digit only while it is 0 to 9.
						if(save_data.bonus_kbn[kbn2 - 1] != -1 && int.Parse(def_data1) > 0){
							save_data.bonus_kbn[kbn2 - 1] = (int.Parse(def_data1) * 10) + kbn3;
							bonus_str[kbn2 - 1] = def_data2;
						}
					}else if(kbn1 == 20){
						// Notices need tyutori_no of at least 50 and a kbn2 above the saved
						// info_kbn. Storing kbn2 in info_kbn makes a later run need a higher
						// number. With info_kbn 3 and rows 5 then 4, row 5 is shown and info_kbn
						// becomes 5.
						if(save_data.tyutori_no >=50 && !info_flg && kbn2 > save_data.info_kbn){
							save_data.info_kbn = kbn2;
							kidou_info_kbn = kbn2;
							kidou_info_str = def_data1;
							kidou_info_url = def_data2;
							kidou_info_file_name = def_data3;
							kidou_info_button_str = def_data4;
							// Only the first notice kind starts an image load, and only when the
							// file name getter returns a non-empty name.
							if(getKidouInfoFileName() != String.Empty){
								StartCoroutine(setDbSprite(getKidouInfoFileName()));
							}
							info_flg = true;
						}
					}else if(kbn1 == 30){
						if(save_data.tyutori_no >=50 && !info_flg2 && kbn2 > save_data.info_kbn2){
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
		});
	}

	/// <summary>
	/// Runs as a coroutine. It waits 3 seconds, then asks the AdmobManager on ad_admob for a smart
	/// banner at the bottom of the screen.
	/// </summary>
	IEnumerator loadAdmob(){
		yield return new WaitForSeconds (3);

		ad_admob.GetComponent<AdmobManager>().RequestBanner(AdPosition.Bottom,AdSize.SmartBanner);
	}


	/// <summary>
	/// Runs the game_def query again and claims the first kbn 10 row with a positive amount whose
	/// slot value is above 0, that is, a slot armed by setGameDef2. The count and text are reset
	/// first, so after a false result getBonusDaiaCnt returns 0.
	/// </summary>
	public void getBonus(Action<bool> kekka){
		bool flg = false;
		bonus_daia_cnt = 0;
		bonus_daia_str = String.Empty;
		if(game_def_query != null){
			int kbn1 = 0;
			int kbn2 = 0;
			int kbn3 = 0;
			string def_data1 = String.Empty;
			string def_data2 = String.Empty;
			game_def_query.FindAsync ((List<NCMBObject> objList ,NCMBException e) => {
				if(e != null){
					//検索失敗時の処理
				}else{
					//検索成功時の処理
					foreach(NCMBObject obj in objList){
						kbn1 = int.Parse((string)obj["kbn"]); 
						kbn2 = int.Parse((string)obj["kbn2"]);  
						kbn3 = int.Parse((string)obj["kbn3"]);   
						def_data1 = (string)obj["data"];   
						def_data2 = (string)obj["data2"];              
						// If slot 2 holds 503 and the row has data "50" and kbn3 3, the slot
						// becomes -1, bonus_daia_cnt becomes 50 and bonus_daia_kbn becomes 3. The
						// amount comes from the row, not from the packed value.
						if(kbn1 == 10 && int.Parse(def_data1) > 0 && save_data.bonus_kbn[kbn2 - 1] > 0){
							save_data.bonus_kbn[kbn2 - 1] = -1;
							flg = true;
							bonus_daia_kbn = kbn3;
							bonus_daia_str = def_data2;
							bonus_daia_cnt = int.Parse(def_data1);
							break;
						}
					}
				}
				// This call sits outside the error branch, so kekka is called once whether the
				// query fails, finds nothing or claims a bonus.
				kekka(flg);
			});
		}else{
			kekka(flg);
		}
	}

	public int getBonusDaiaCnt(){
		return bonus_daia_cnt;
	}

	/// <summary>
	/// no is 0-based here, while game_def kbn2 is 1-based, so kbn2 2 is read with no 1.
	/// </summary>
	public string getBonusStr(int no){
		return bonus_str[no];
	}

	public int getBonusDaiaKbn(){
		return bonus_daia_kbn;
	}

	/// <summary>
	/// Looks up the restore record (kbn 2) for id and pass on this OS. If found, save_wait_str gets
	/// its update time without zero padding, so hour 9, minute 7 and second 2 read "9:7:2". If no
	/// record is found it gets "0". On error it is left untouched, so callers set a sentinel with
	/// setSaveWaitStr before calling and then poll.
	/// </summary>
	public void checkSaveData(string id,string pass){
		NCMBQuery<NCMBObject> query = new NCMBQuery <NCMBObject>("save_data");
		query.WhereEqualTo("user_id",id);
		query.WhereEqualTo("pass",pass);
		query.WhereEqualTo("kbn",2);
		query.WhereEqualTo("os_kbn",save_data.os_kbn);

		query.FindAsync ((List<NCMBObject> objList ,NCMBException e) => {
			if(e != null){
				//検索失敗時の処理
			}else{
				//検索成功時の処理
				int cnt = 0;
				foreach(NCMBObject obj in objList){
					cnt += 1;
					int year = ((DateTime)obj["update_date"]).Year;
					int month = ((DateTime)obj["update_date"]).Month;
					int day = ((DateTime)obj["update_date"]).Day;
					int hour = ((DateTime)obj["update_date"]).Hour;
					int min = ((DateTime)obj["update_date"]).Minute;
					int sec = ((DateTime)obj["update_date"]).Second;
					save_wait_str = year + "/" + month + "/" + day + " " + hour + ":" + min + ":" + sec;
					break;
				}
				if(cnt == 0 ){
					save_wait_str = "0";
				}
			}
		});
	}

	/// <summary>
	/// Same as the three-argument overload with kbn 2, the restore record.
	/// </summary>
	public void fukkiData(string id, string pass){
		fukkiData(id, pass, 2);
	}

	//kbn 2:復元用のデータ　kbn 1:クラウドセーブ（ロード）
	public void fukkiData(string id, string pass, int kbn){
		// Copies the first matching record into save_data field by field and remembers its
		// ObjectId in fukki_id for dataFukkiDel. A failed cast or parse partway through throws,
		// which leaves save_data partly overwritten and save_wait_str unchanged.
		NCMBQuery<NCMBObject> query = new NCMBQuery <NCMBObject>("save_data");
		query.WhereEqualTo("user_id",id);
		query.WhereEqualTo("pass",pass);
		query.WhereEqualTo("kbn",kbn);
		query.WhereEqualTo("os_kbn",save_data.os_kbn);

		query.FindAsync ((List<NCMBObject> objList ,NCMBException e) => {
			if(e != null){
				//検索失敗時の処理
			}else{
				//検索成功時の処理
				int cnt = 0;
				foreach(NCMBObject obj in objList){
					fukki_id = obj.ObjectId;
					cnt += 1;
					save_data.user_id = obj["user_id"].ToString();
					save_data.user_name = obj["user_name"].ToString();
					save_data.tyutori_no = int.Parse(obj["tyutori_no"].ToString());
					save_data.coin = obj["coin"].ToString();
					save_data.daia = int.Parse(obj["daia"].ToString());
					save_data.kakera = int.Parse(obj["kakera"].ToString());
					ArrayList data1 = (ArrayList)obj["hime_lv"];
					// Each array loop runs to the length of the local array. The server list needs
					// at least that many elements, or indexing it throws; extra elements are
					// ignored.
					for(int i=0;i<save_data.hime_lv.Length;i++){
						save_data.hime_lv[i] = int.Parse(data1[i].ToString());
					}
					ArrayList data2 = (ArrayList)obj["hime_skill"];
					for(int i=0;i<save_data.hime_skill.Length;i++){
						save_data.hime_skill[i] = int.Parse(data2[i].ToString());
					}
					ArrayList data3 = (ArrayList)obj["skill_param"];
					for(int i=0;i<save_data.skill_param_cnt.Length;i++){
						save_data.skill_param_cnt[i] = int.Parse(data3[i].ToString());
					}
					ArrayList data4 = (ArrayList)obj["nakama_lv"];
					for(int i=0;i<save_data.nakama_lv.Length;i++){
						save_data.nakama_lv[i] = int.Parse(data4[i].ToString());
					}
					save_data.hime_rank = int.Parse(obj["hime_rank"].ToString());
					ArrayList data6 = (ArrayList)obj["item_lv"];
					for(int i=0;i<save_data.item_lv.Length;i++){
						save_data.item_lv[i] = int.Parse(data6[i].ToString());
					}
					save_data.stage_no = int.Parse(obj["stage_no"].ToString());
					save_data.battle_no = int.Parse(obj["battle_no"].ToString());
					save_data.boss_flg = int.Parse(obj["boss_flg"].ToString());
					save_data.enemy_kbn = int.Parse(obj["enemy_kbn"].ToString());
					save_data.hp = obj["hp"].ToString();
					save_data.hp_max = obj["hp_max"].ToString();
					save_data.hime_lv_up_cnt = int.Parse(obj["hime_lv_up_cnt"].ToString());
					ArrayList data7 = (ArrayList)obj["nakama_lv_up_cnt"];
					for(int i=0;i<save_data.nakama_lv_up_cnt.Length;i++){
						save_data.nakama_lv_up_cnt[i] = int.Parse(data7[i].ToString());
					}
					//bonus_cntはスキップ
					save_data.max_stage = int.Parse(obj["max_stage"].ToString());
					save_data.story_no = int.Parse(obj["story_no"].ToString());
					save_data.kakin_total_cnt = int.Parse(obj["kakin_total_cnt"].ToString());
					save_data.kakin_siyou_cnt = int.Parse(obj["kakin_siyou_cnt"].ToString());
					save_data.kakin_cnt = int.Parse(obj["kakin_cnt"].ToString());
					save_data.banner_kbn = int.Parse(obj["banner_kbn"].ToString());
					save_data.tap_cnt = int.Parse(obj["tap_cnt"].ToString());
					save_data.coin_total = obj["coin_total"].ToString();
					save_data.coin_max = obj["coin_max"].ToString();
					save_data.del_enemy_cnt = int.Parse(obj["del_enemy_cnt"].ToString());
					save_data.critical_cnt = int.Parse(obj["critical_cnt"].ToString());
					save_data.takara_cnt = int.Parse(obj["takara_cnt"].ToString());
					save_data.max_hime_lv = int.Parse(obj["max_hime_lv"].ToString());
					save_data.max_nakama_lv = int.Parse(obj["max_nakama_lv"].ToString());
					save_data.tensei_cnt = int.Parse(obj["tensei_cnt"].ToString());
					save_data.item_get_cnt = int.Parse(obj["item_get_cnt"].ToString());
					save_data.play_time = int.Parse(obj["play_time"].ToString());
					save_data.total_daia_cnt = int.Parse(obj["total_daia_cnt"].ToString());
					save_data.total_kakera_cnt = int.Parse(obj["total_kakera_cnt"].ToString());
					save_data.total_damage = obj["total_damage"].ToString();
					save_data.max_damage = obj["max_damage"].ToString();
					save_data.max_dps = obj["max_dps"].ToString();
					save_data.skill_cnt = int.Parse(obj["skill_cnt"].ToString());
					save_data.pet_kbn = int.Parse(obj["pet_kbn"].ToString());
					save_data.login_day = int.Parse(obj["login_day"].ToString());
					// Column and field names differ here (login_cnt to login_day_cnt, and
					// twitter_time to twtter_time below). They must match the keys that
					// dataBackUp2 writes.
					save_data.login_day_cnt = int.Parse(obj["login_cnt"].ToString());
					save_data.auto_tap_time = int.Parse(obj["auto_tap_time"].ToString());
					save_data.bai_coin_time = int.Parse(obj["bai_coin_time"].ToString());

					save_data.syosinsya_kakin = int.Parse(obj["syosinsya_kakin"].ToString());
					// DateTime.Parse uses the current culture, the same culture that dataBackUp2's
					// ToString used when writing these strings.
					save_data.syosinsya_date = DateTime.Parse(obj["syosinsya_date"].ToString());
					save_data.end_time = long.Parse(obj["end_time"].ToString());
					save_data.douga_time = int.Parse(obj["douga_time"].ToString());
					save_data.twtter_time = int.Parse(obj["twitter_time"].ToString());
					save_data.kakusei_time = int.Parse(obj["kakusei_time"].ToString());


					save_data.hime_yoroi = int.Parse(obj["hime_yoroi"].ToString());
					save_data.hime_buki = int.Parse(obj["hime_buki"].ToString());
					save_data.hime_atama = int.Parse(obj["hime_atama"].ToString());

					ArrayList data8 = (ArrayList)obj["nakama_rank"];
					for(int i=0;i<save_data.nakama_rank.Length;i++){
						save_data.nakama_rank[i] = int.Parse(data8[i].ToString());
					}
					ArrayList data9 = (ArrayList)obj["nakama_deadly_pt"];
					for(int i=0;i<save_data.nakama_deadly_pt.Length;i++){
						save_data.nakama_deadly_pt[i] = int.Parse(data9[i].ToString());
					}
					ArrayList data10 = (ArrayList)obj["trophy_lv"];
					for(int i=0;i<save_data.trophy_lv.Length;i++){
						save_data.trophy_lv[i] = int.Parse(data10[i].ToString());
					}
					ArrayList data11 = (ArrayList)obj["hime_yoroi_item"];
					for(int i=0;i<save_data.hime_yoroi_item.Length;i++){
						save_data.hime_yoroi_item[i] = int.Parse(data11[i].ToString());
					}
					ArrayList data12 = (ArrayList)obj["hime_buki_item"];
					for(int i=0;i<save_data.hime_buki_item.Length;i++){
						save_data.hime_buki_item[i] = int.Parse(data12[i].ToString());
					}
					ArrayList data13 = (ArrayList)obj["hime_atama_item"];
					for(int i=0;i<save_data.hime_atama_item.Length;i++){
						save_data.hime_atama_item[i] = int.Parse(data13[i].ToString());
					}
					ArrayList data14 = (ArrayList)obj["pet_syoji"];
					for(int i=0;i<save_data.pet_syoji.Length;i++){
						save_data.pet_syoji[i] = int.Parse(data14[i].ToString());
					}
					ArrayList data15 = (ArrayList)obj["hime_skill_hatudou"];
					for(int i=0;i<save_data.hime_skill_hatudou.Length;i++){
						save_data.hime_skill_hatudou[i] = DateTime.Parse(data15[i].ToString());
					}
					ArrayList data16 = (ArrayList)obj["deadly_cnt"];
					for(int i=0;i<save_data.deadly_cnt.Length;i++){
						save_data.deadly_cnt[i] = int.Parse(data16[i].ToString());
					}
					// bonus_kbn is restored as saved, including -1 claim markers and packed
					// values.
					ArrayList data17 = (ArrayList)obj["bonus_kbn"];
					for(int i=0;i<save_data.bonus_kbn.Length;i++){
						save_data.bonus_kbn[i] = int.Parse(data17[i].ToString());
					}

					// Each of the 30 strings is one comma-separated row. "1,0,2" fills
					// nakama_skill[i,0] to [i,2], and dataBackUp2 writes 10 values per row.
					ArrayList data18 = (ArrayList)obj["nakama_skill"];
					String[] work_nakama_skill = new String[30];
					String[] work_nakama_skill2 ;
					for(int i=0;i<30;i++){
						work_nakama_skill[i] = data18[i].ToString();
						work_nakama_skill2 = work_nakama_skill[i].Split(',');
						for(int i2=0;i2<work_nakama_skill2.Length;i2++){
							save_data.nakama_skill[i,i2] = int.Parse(work_nakama_skill2[i2]);
						}
					}
		
					// "1" is set only after every field has been copied. break means only the
					// first match is used.
					save_wait_str = "1";
					break;
				}
				if(cnt == 0 ){
					save_wait_str = "0";
				}
			}
		});
	}

	/// <summary>
	/// Looks up the current user's cloud save (kbn 1). "0" is written first and replaced by the
	/// update time if a record exists, so "0" means none. On error the value is left unchanged.
	/// </summary>
	public void checkSaveData(){
		NCMBQuery<NCMBObject> query = new NCMBQuery <NCMBObject>("save_data");
		query.WhereEqualTo("user_id",save_data.user_id);
		query.WhereEqualTo("kbn",1);
		query.WhereEqualTo("os_kbn",save_data.os_kbn);

		query.FindAsync ((List<NCMBObject> objList ,NCMBException e) => {
			if(e != null){
				//検索失敗時の処理
			}else{
				//検索成功時の処理
				save_wait_str = "0";
				foreach(NCMBObject obj in objList){
					int year = ((DateTime)obj["update_date"]).Year;
					int month = ((DateTime)obj["update_date"]).Month;
					int day = ((DateTime)obj["update_date"]).Day;
					int hour = ((DateTime)obj["update_date"]).Hour;
					int min = ((DateTime)obj["update_date"]).Minute;
					int sec = ((DateTime)obj["update_date"]).Second;
					save_wait_str = year + "/" + month + "/" + day + " " + hour + ":" + min + ":" + sec;
					break;
				}
			}
		});
	}

	/// <summary>
	/// Finds the record for this user, mode and OS, keeping its ObjectId and del value, then hands
	/// them to dataBackUp2, which updates that record or creates one if none exists. Modes 1 and 2
	/// then call dataBackUp(0), so one call writes two records, and mode 0 ends the chain. Each
	/// save callback overwrites save_wait_flg.
	/// </summary>
	public void dataBackUp(int mode){//セーブ
		string select_id = String.Empty;
		NCMBQuery<NCMBObject> query = new NCMBQuery <NCMBObject>("save_data");

		query.WhereEqualTo("user_id",save_data.user_id);
		query.WhereEqualTo("kbn",mode);
		query.WhereEqualTo("os_kbn",save_data.os_kbn);
		

		// del_kbn is a shared field read by dataBackUp2. It is reset to 0 so that a missing record
		// saves 0. On error the return skips the save, and save_wait_flg is never set.
		del_kbn = 0;
		query.FindAsync ((List<NCMBObject> objList ,NCMBException e) => {
			if(e != null){
				//検索失敗時の処理
				return;
			}else{
				//検索成功時の処理
				foreach(NCMBObject obj in objList){
					select_id = obj.ObjectId;
					del_kbn = Int32.Parse(obj["del"].ToString());
					break;
				}
			}

			dataBackUp2(mode,select_id);
			if(mode == 1){
				dataBackUp(0);
			}else if(mode == 2){
				dataBackUp(0);
			//バックアップ3は、復記のデータ
			}
		});		
	}

	/// <summary>
	/// Relabels the record that fukkiData found by setting its kbn to 3, so kbn 2 lookups no longer
	/// match it. It relies on fukki_id, which only fukkiData sets. The save result is ignored.
	/// </summary>
	public void dataFukkiDel(){
		//復記用のデータを削除

		NCMBObject obj = new NCMBObject("save_data");                              
		obj.ObjectId = fukki_id;//保存先のオブジェクトID               
		obj.Add("kbn",3);
		obj.SaveAsync((NCMBException e) =>{
			if(e != null) {    
				//保存に失敗した場合の処理       
			} else {           
				//保存に成功した場合の処理             
			}          
		});
	}

	/// <summary>
	/// Writes the whole save_data state as one record. With an ObjectId set, SaveAsync updates that
	/// object; otherwise it creates a new one. save_wait_flg becomes -1 on failure and 1 on
	/// success, so callers can reset it with setSaveWaitFlg and poll.
	/// </summary>
	public void dataBackUp2(int wkbn,string select_id){
		NCMBObject obj = new NCMBObject("save_data");             
		// No existing record means a new object, and del is forced to 0.
		if(select_id == String.Empty){
			del_kbn = 0;
		}else{
			obj.ObjectId = select_id;//保存先のオブジェクトID    
		}
		
		if(save_data.user_name == null){
			save_data.user_name = String.Empty;
		}
		
		obj.Add("user_id",save_data.user_id); 
		obj.Add("kbn",wkbn); 
		obj.Add("pass",String.Empty); 
		obj.Add("user_name",save_data.user_name); 
		obj.Add("tyutori_no",save_data.tyutori_no);
		obj.Add("coin",save_data.coin);
		obj.Add("daia",save_data.daia);
		obj.Add("kakera",save_data.kakera);
		List<int> work1 = new List<int>();
		for(int i=0;i<save_data.hime_lv.Length;i++){
			work1.Add(save_data.hime_lv[i]);
		}
		obj.Add("hime_lv",work1);
		List<int> work2 = new List<int>();
		for(int i=0;i<save_data.hime_skill.Length;i++){
			work2.Add(save_data.hime_skill[i]);
		}	
		obj.Add("hime_skill",work2);
		List<int> work3 = new List<int>();
		for(int i=0;i<save_data.skill_param_cnt.Length;i++){
			work3.Add(save_data.skill_param_cnt[i]);
		}	
		obj.Add("skill_param",work3);

		List<int> work4 = new List<int>();
		for(int i=0;i<save_data.nakama_lv.Length;i++){
			work4.Add(save_data.nakama_lv[i]);
		}	
		obj.Add("nakama_lv",work4);

		List<string> work5 = new List<string>();
		// The layout is fixed at 30 rows of 10 values each. A row of 1, 0, 2 followed by zeros
		// becomes "1,0,2,0,0,0,0,0,0,0", which fukkiData splits back.
		for(int n = 0 ; n<30;n++){
			string work_nakama_skill = String.Empty;
			for(int n2=0 ; n2<10 ;n2++){
				if(n2 != 0){
					work_nakama_skill += ","; 
				}
				work_nakama_skill += save_data.nakama_skill[n,n2];
			}
			work5.Add(work_nakama_skill);
		}	
		obj.Add("nakama_skill",work5);
		obj.Add("hime_rank",save_data.hime_rank);
		List<int> work6 = new List<int>();
		for(int i=0;i<save_data.nakama_rank.Length;i++){
			work6.Add(save_data.nakama_rank[i]);
		}	
		obj.Add("nakama_rank",work6);
		List<int> work7 = new List<int>();
		for(int i=0;i<save_data.nakama_deadly_pt.Length;i++){
			work7.Add(save_data.nakama_deadly_pt[i]);
		}	
		obj.Add("nakama_deadly_pt",work7);

		List<int> work8 = new List<int>();
		for(int i=0;i<save_data.item_lv.Length;i++){
			work8.Add(save_data.item_lv[i]);
		}	
		obj.Add("item_lv",work8);
		List<int> work9 = new List<int>();
		for(int i=0;i<save_data.trophy_lv.Length;i++){
			work9.Add(save_data.trophy_lv[i]);
		}	
		obj.Add("trophy_lv",work9);

		obj.Add("stage_no",save_data.stage_no);
		obj.Add("battle_no",save_data.battle_no);
		obj.Add("boss_flg",save_data.boss_flg);
		obj.Add("enemy_kbn",save_data.enemy_kbn);
		obj.Add("hp",save_data.hp);
		obj.Add("hp_max",save_data.hp_max);
		// end_time, douga_time and twitter_time are written as strings. fukkiData reads every
		// field through ToString and then parses it, so both numbers and strings restore.
		obj.Add("end_time",save_data.end_time.ToString());

		obj.Add("douga_time",save_data.douga_time.ToString());
		obj.Add("twitter_time",save_data.twtter_time.ToString());
		obj.Add("kakusei_time",save_data.kakusei_time);

		List<string> work10 = new List<string>();
		for(int i=0;i<save_data.hime_skill_hatudou.Length;i++){
			work10.Add(save_data.hime_skill_hatudou[i].ToString());
		}	
		obj.Add("hime_skill_hatudou",work10);


		obj.Add("hime_yoroi",save_data.hime_yoroi);
		obj.Add("hime_buki",save_data.hime_buki);
		obj.Add("hime_atama",save_data.hime_atama);
		List<int> work12 = new List<int>();
		for(int i=0;i<save_data.hime_yoroi_item.Length;i++){
			work12.Add(save_data.hime_yoroi_item[i]);
		}	
		obj.Add("hime_yoroi_item",work12);

		List<int> work13 = new List<int>();
		for(int i=0;i<save_data.hime_buki_item.Length;i++){
			work13.Add(save_data.hime_buki_item[i]);
		}	
		obj.Add("hime_buki_item",work13);
		List<int> work14 = new List<int>();
		for(int i=0;i<save_data.hime_atama_item.Length;i++){
			work14.Add(save_data.hime_atama_item[i]);
		}	
		obj.Add("hime_atama_item",work14);
		List<int> work15 = new List<int>();
		for(int i=0;i<save_data.pet_syoji.Length;i++){
			work15.Add(save_data.pet_syoji[i]);
		}	
		obj.Add("pet_syoji",work15);

		obj.Add("pet_kbn",save_data.pet_kbn);
		obj.Add("login_day",save_data.login_day);
		obj.Add("login_cnt",save_data.login_day_cnt);
		obj.Add("auto_tap_time",save_data.auto_tap_time);
		obj.Add("bai_coin_time",save_data.bai_coin_time);

		obj.Add("syosinsya_kakin",save_data.syosinsya_kakin);
		obj.Add("syosinsya_date",save_data.syosinsya_date.ToString());

		obj.Add("tap_cnt",save_data.tap_cnt);
		obj.Add("coin_total",save_data.coin_total);
		obj.Add("coin_max",save_data.coin_max);
		obj.Add("del_enemy_cnt",save_data.del_enemy_cnt);
		obj.Add("critical_cnt",save_data.critical_cnt);
		obj.Add("takara_cnt",save_data.takara_cnt);
		obj.Add("max_hime_lv",save_data.max_hime_lv);
		obj.Add("max_nakama_lv",save_data.max_nakama_lv);
		obj.Add("tensei_cnt",save_data.tensei_cnt);
		obj.Add("item_get_cnt",save_data.item_get_cnt);
		obj.Add("play_time",save_data.play_time);
		obj.Add("total_daia_cnt",save_data.total_daia_cnt);
		obj.Add("total_kakera_cnt",save_data.total_kakera_cnt);
		obj.Add("total_damage",save_data.total_damage.ToString());
		obj.Add("max_damage",save_data.max_damage.ToString());
		obj.Add("max_dps",save_data.max_dps);
		// max_dps2 is derived from the max_dps string by Util.getMaxDps2. fukkiData does not read
		// it back.
		obj.Add("max_dps2",Util.getMaxDps2(save_data.max_dps));
		obj.Add("skill_cnt",save_data.skill_cnt);
		List<int> work17 = new List<int>();
		for(int i=0;i<save_data.deadly_cnt.Length;i++){
			work17.Add(save_data.deadly_cnt[i]);
		}	
		obj.Add("deadly_cnt",work17);
		obj.Add("hime_lv_up_cnt",save_data.hime_lv_up_cnt);
		// Unlike the other arrays, this one is added directly rather than copied into a List.
		obj.Add("nakama_lv_up_cnt",save_data.nakama_lv_up_cnt);

		List<int> work18 = new List<int>();
		for(int i=0;i<save_data.bonus_kbn.Length;i++){
			work18.Add(save_data.bonus_kbn[i]);
		}	
		obj.Add("bonus_kbn",work18);

		obj.Add("max_stage",save_data.max_stage);
		obj.Add("story_no",save_data.story_no);
		obj.Add("kakin_total_cnt",save_data.kakin_total_cnt);
		obj.Add("kakin_siyou_cnt",save_data.kakin_siyou_cnt);
		// Stored net of kakin_siyou_cnt: with kakin_cnt 10 and kakin_siyou_cnt 4 the record holds
		// 6, and fukkiData puts 6 into kakin_cnt.
		obj.Add("kakin_cnt",save_data.kakin_cnt - save_data.kakin_siyou_cnt);
		//更新日時
		obj.Add("update_date",DateTime.Now);
		obj.Add("banner_kbn",save_data.banner_kbn);

		// Carries the del value read by dataBackUp, so an update keeps the existing record's flag.
		obj.Add("del",del_kbn);

		obj.Add("os_kbn",save_data.os_kbn);
		
		obj.SaveAsync((NCMBException e) =>{
			if(e != null) {                
				//保存に失敗した場合の処理  
				save_wait_flg = -1;             
			} else {           
				//保存に成功した場合の処理            
				save_wait_flg = 1;             
			}          
		});
	}

	public void saveKihon(){
	}

	public bool getGoStoryFlg(){
		return go_story_flg;
	}

	public void setGoStoryFlg(bool flg){
		go_story_flg = flg;
	}

	/// <summary>
	/// save_wait_flg is set to -1 or 1 by dataBackUp2's callback, so callers reset it here before a
	/// save and poll getSaveWaitFlg.
	/// </summary>
	public void setSaveWaitFlg(int flg){
		save_wait_flg = flg;
	}

	public int getSaveWaitFlg(){
		return save_wait_flg;
	}

	/// <summary>
	/// The lookup and restore callbacks write dates, "0" or "1" here, so a sentinel set beforehand
	/// shows that no reply has come yet.
	/// </summary>
	public void setSaveWaitStr(string str){
		save_wait_str = str;
	}

	public string getSaveWaitStr(){
		return save_wait_str;
	}

	/// <summary>
	/// With no saved key nothing changes. Character 0 unlocks voice_kbn entries 2 and 3; any other
	/// number unlocks offsets 4 and 5 from Util.getKyaraVoiceStartNo.
	/// </summary>
	void setLoadVoiceKbn(){
		if(PlayerPrefs.HasKey("KEY_LOAD_CHARA_NO")){
			int load_chara_no = PlayerPrefs.GetInt("KEY_LOAD_CHARA_NO");
			if(load_chara_no == 0){
				save_data.voice_kbn[2] = 1;
				save_data.voice_kbn[3] = 1;
			}else{
				save_data.voice_kbn[(Util.getKyaraVoiceStartNo(load_chara_no) + 4)] = 1;
				save_data.voice_kbn[(Util.getKyaraVoiceStartNo(load_chara_no) + 5)] = 1;
			}

		}
	}

	/// <summary>
	/// After 5 seconds, writes 200 new kbn 0 records, one every half second, each with random
	/// ranking values and a random name. It overwrites the live save_data fields it sets.
	/// Random.Range with integers excludes the upper bound.
	/// </summary>
	IEnumerator addTestRankingUsers(){
		yield return new WaitForSeconds(5);
		for(int i=0;i<200;i++){
			save_data.tap_cnt = UnityEngine.Random.Range(100,10000);
			save_data.max_stage = UnityEngine.Random.Range(10,3000);
			save_data.max_dps = UnityEngine.Random.Range(0,800000000).ToString();
			save_data.del_enemy_cnt = UnityEngine.Random.Range(0,1000);
			//ランキングに必要
			save_data.user_name = "user" + UnityEngine.Random.Range(10000,99999);
			save_data.tyutori_no = -30;
   			dataBackUp2(0,String.Empty);
			yield return new WaitForSeconds(0.5f);
		}
	}
	/// <summary>
	/// The step is 10% of the required kakera count, truncated, so 95 gives 9. Entry 0 always uses
	/// mode 0. After a -1 entry the next uses mode 1, and the one after that uses mode 0 with no
	/// roll.
	/// </summary>
	public void setPrincessChanceList(){
		int wce = getHituyouKakeraCnt();
		int wce2 = (int)(wce * 0.1f);
		princess_add_one = wce2;
		princess_chance_add_list[0] = getPrincessChanceAdd(wce2,0);
		bool wflg = false;
		for(int i=1;i<100;i++){
			if(princess_chance_add_list[i-1] == -1){
				princess_chance_add_list[i] = getPrincessChanceAdd(wce2,1);
				wflg = true;
			}else{
				if(wflg){
					princess_chance_add_list[i] = getPrincessChanceAdd(wce2,0);
					wflg = false;
				}else{
					// Range(0,1000) yields 0 to 999, so the list continues with chance 751/1000;
					// otherwise it writes 0 and stops, and later entries are not written by this
					// call.
					if(UnityEngine.Random.Range(0,1000) <= 750){
						princess_chance_add_list[i] = getPrincessChanceAdd(wce2,0);
					}else{
						princess_chance_add_list[i] = 0;
						break;
					}
				}
			}
		}
		// Index 99 is always 0, even when the loop ran to the end.
		princess_chance_add_list[99] = 0;
		if(save_data.item_get_cnt == 0){
			//例外エラー回避
			if(getPrincessChanceAddAll() < getHituyouKakeraCnt()){
				setPrincessChanceList();
			}
		}
	}

	/// <summary>
	/// Same as the version above, but the step comes from wcnt: wcnt 40 gives 4.
	/// </summary>
	public void setPrincessChanceList2(int wcnt){
		int wce2 = (int)(wcnt * 0.1f);
		princess_add_one = wce2;
		princess_chance_add_list[0] = getPrincessChanceAdd(wce2,0);
		bool wflg = false;
		for(int i=1;i<100;i++){
			if(princess_chance_add_list[i-1] == -1){
				princess_chance_add_list[i] = getPrincessChanceAdd(wce2,1);
				wflg = true;
			}else{
				if(wflg){
					princess_chance_add_list[i] = getPrincessChanceAdd(wce2,0);
					wflg = false;
				}else{
					if(UnityEngine.Random.Range(0,1000) <= 750){
						princess_chance_add_list[i] = getPrincessChanceAdd(wce2,0);
					}else{
						princess_chance_add_list[i] = 0;
						break;
					}
				}
			}
		}
		princess_chance_add_list[99] = 0;
		if(save_data.item_get_cnt == 0){
			//例外エラー回避
			if(getPrincessChanceAddAll() < getHituyouKakeraCnt()){
				setPrincessChanceList();
			}

		}
	}
	/// <summary>
	/// Valid indexes are 0 to 99, matching the builders above.
	/// </summary>
	public int getPrincessChanceList(int no){
		return princess_chance_add_list[no];
	}

	public void setPrincessChanceList(int no, int cnt){
		princess_chance_add_list[no] = cnt;
	}


}
