/*
 * Runs the main battle screen. Start loads or creates the save data, sets story progress from the
 * highest stage, precomputes damage tables, fills the pooled effect, text and coin objects, builds
 * the menus and starts the background coroutines. Update turns each new press inside the battle
 * band into an attack and picks up coins and treasure under the pointer, and autoTap repeats that
 * attack on a timer. calcSecDamage ticks once per second: it folds sec_damage into the saved
 * totals, counts down timers, refreshes open menus and saves periodically. Other scripts reach
 * this instance through getInstance, and the audio helpers choose the music and gate sound
 * effects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BigInteger = System.Numerics.BigInteger;

public partial class BattleManager : MonoBehaviour
{
	public GameObject tap_effect_def2;
    public GameObject kakin_kakunin_info_def; 
    /// <summary>
    /// Assigned in Start and returned by getInstance, so it stays null until Start has run on a
    /// BattleManager.
    /// </summary>
    static BattleManager main;
    public AudioSource bgm, se, voice;
    public AudioClip[] bgms, ses, voices;
    public GameObject ranking_def;
    SaveData save_data;
    public GameObject user_name, bg;
    /// <summary>
    /// Damage gathered during the current second; calcSecDamage adds it to save_data.total_damage,
    /// compares it with max_dps and then resets it to 0.
    /// </summary>
    public BigInteger sec_damage;
    public GameObject tap_effect_layer, tap_effect_def;
    /// <summary>
    /// Pool of 20 tap effects instantiated once in Start under tap_effect_layer; tap_effect_no is
    /// reset to 0 there as well.
    /// </summary>
    GameObject[] tap_effect = new GameObject[20];
    int tap_effect_no, combo_cnt;
    public Text combo_flash_def;
    public GameObject hime_info_def, effect__layer, e_hime0_def, e_hime0_2_def, e_hime0_3_def, e_hime0_4_def;
    public GameObject effect_def, lv_effect_def;
    public GameObject damage_layer, damage_text_def;
    /// <summary>
    /// Pool of 80 damage text objects instantiated once in Start under damage_layer.
    /// </summary>
    GameObject[] damage_text = new GameObject[80];
    int damage_text_no;
    BigInteger hime_damage, hime_damage_coin, hime_clt_damage, hime_clt_coin, hime_boss_clt_damage;
	int hime_clt_kakuritu;
	int hime_skill_speed;
	BigInteger takara_coin, taiki_coin = 0;
	int takara_pop,takara_daia_pasent,takara_daia_cnt;
    /// <summary>
    /// Start fills only indices 0 to 13. Entry i is Util.NAKAMA_DAMAGE_KIHON[0] passed through
    /// Util.byBigInteger with 150 exactly i times, so entry 0 is the base value unchanged and entry
    /// 3 has had three passes.
    /// </summary>
    BigInteger[] nakama_damage_kihon = new BigInteger[30];
    /// <summary>
    /// Start fills exactly 700 entries. Beginning at 100, one Util.byBigInteger step with 1.1f runs
    /// for each i from 2 to 7000, and the value is stored whenever i is a multiple of 10. Index 0
    /// therefore holds the result after 9 steps (i = 10), and index k the result after 10k + 9
    /// steps.
    /// </summary>
    BigInteger[] hime_damage_kugiri = new BigInteger[700];
    /// <summary>
    /// Each row has the same 700-entry layout as hime_damage_kugiri, but Start fills only rows 0 to
    /// 13, each starting from getNakamaKihonDamage(i).
    /// </summary>
    BigInteger[,] nakama_damage_kugiri = new BigInteger[30,700];
    BigInteger[] nakama_damage = new BigInteger[30];
    BigInteger[] nakama_damage_one = new BigInteger[30];
    BigInteger[] nakama_damage_coin = new BigInteger[30];
    BigInteger[] nakama_clt_damage = new BigInteger[30];
    BigInteger[] nakama_clt_coin = new BigInteger[30];
    BigInteger[] nakama_boss_damage = new BigInteger[30];
    BigInteger[] nakama_boss_clt_damage = new BigInteger[30];
    BigInteger[] nakama_boss_coin = new BigInteger[30];
    BigInteger[] nakama_boss_clt_coin = new BigInteger[30];
    float[] nakama_damage_bai = new float[30];
    int[] nakama_clt_kakuritu = new int[30];
    float[] nakama_speed = new float[30];
    BigInteger[] hime_add_coin = new BigInteger[8];
    BigInteger[] nakama_add_coin = new BigInteger[30];
	int enemy_coin_bai;
    public GameObject lv_up_effect_def;
    //スキル
    public int
        skill_tap_power,
        skill_tap_clt,
        skill_tap_clt_power,
        skill_tap_coin,
        skill_tap_boss,
        skill_takara_coin,
        skill_takara_daia_pasent,
        skill_takara_daia_cnt,
        skill_takara_pop,
        skill_enemy_coin,
        skill_game_out_coin;
    public int
        item_tap_power,
        item_tap_clt,
        item_tap_clt_power,
        item_nakama_power,
        item_nakama_clt,
        item_nakama_clt_power,
        item_takara_coin,
        item_takara_daia_pasent,
        item_takara_daia_cnt,
        item_takara_pop,
        item_enemy_coin,
        item_hime_skill_time,
        item_nakama_skill_time,
        item_tensei_cnt,
        item_nakama_speed,
        item_buy_nebiki,
        item_tap_coin,
        item_nakama_coin,
        item_game_out_coin;
    public GameObject coin_layer, coin_def;
    public int[] skill_nakama_power = new int[30];
    public int[] skill_nakama_clt = new int[30];
    public int[] skill_nakama_clt_power = new int[30];
    public int[] skill_nakama_coin = new int[30];
    public int[] skill_nakama_speed = new int[30];
    public int[] skill_nakama_boss = new int[30];
    /// <summary>
    /// Pool of 400 coin objects instantiated once in Start under coin_layer.
    /// </summary>
    GameObject[] coin_obj = new GameObject[400];
    int coin_obj_no;
    bool coin_ok_flg;
    Vector2 tap_pos;
    public GameObject coin_text_def, coin_text_layer, coin_get_def,ring_def,daia_def;
    public GameObject coin_image,coin_ui,coin_text,daia_text,kakera_text;
    public GameObject[] nakama_def;
    GameObject[,] nakama = new GameObject[30, 5];
    public GameObject nakama_layer;
    public GameObject nakama_status_obj, hime_status_obj;
    public GameObject enemy_layer, enemy_def;
    GameObject enemy;
    public GameObject hp, boss_alert;
    public GameObject bonus_tweet_def, bonus_tweet_kekka_def,takara_def;
    public GameObject combo_obj;
    bool tap_ok_flg,attack_ok_flg;
    public GameObject stage_text;
    public GameObject statu_obj;
    GameObject[] hime_menu = new GameObject[8];
    GameObject[] nakama_menu = new GameObject[30];
    GameObject[] item_menu = new GameObject[30];
    GameObject[] item_info_obj = new GameObject[19];
    GameObject[] shop_menu = new GameObject[15];
    GameObject[] story_menu = new GameObject[16];
    public GameObject[] trophy_menu = new GameObject[16];
    int menu_button_no;
    public GameObject[] menu_button;
    public Sprite[] menu_none,menu_select;
    public GameObject[] menu_bg;
    bool item_kouka_tap_flg;
    public GameObject item_info,hime_menu_layer, hime_menu_def,
        nakama_menu_layer, nakama_menu_def,
        item_menu_layer, item_menu_def,
        item_info_def, shop_menu_layer, shop_menu_def, shop_info,
        story_menu_layer, story_menu_def;
    int item_get_kbn;
    int[] deadly_kbn = new int[4],princess_chance_add_list = new int[100];
    bool go_story_flg;
    public GameObject info_bg, data_obj,trophy_obj,trophy_def,trophy_layer,setting_obj;
	int bonus_daia_cnt;
    string bonus_daia_str;
    int bonus_daia_kbn;
    public GameObject skill_itigeki_obj;
    bool skill_bunsin_flg;
    public GameObject meteo_def,shop_itigeki_def,coin_bai_def;
    GameObject coin_bai_effect;
    public GameObject nakama_clt_up_def;
    GameObject nakama_clt_up;
    float auto_tap_zenkai_time;
    public GameObject story_obj, cut_in_def, cut_in_layer, deadly_obj, orver_kill_obj,gatya_dialog_obj;
    public float anm_speed;
    bool start_flg = true;
    public bool data_show_flg;
    public GameObject ui_up_obj;
	int keika_time,save_time,save_time2;
    int menu_cnt;
    /// <summary>
    /// Start sets all 200 entries to string.Empty.
    /// </summary>
    string[] bonus_str = new string[200];
    bool skill_crt_flg;
    bool se_flg;
    public Sprite[] item_sp,bg_sp;
    public GameObject item_kaitai_def;
    public GameObject terop_def;
    GameObject terop_obj;
    public GameObject tyutori_def;
    GameObject tyutori_obj;
	public bool enemy_taosenai_flg;
    public GameObject review_def, login_bonus_def, ad_admob_def, ad_adfuri_def, ad_movie_def;
    GameObject ad_admob, ad_adfuri, ad_movie;
    AdfurikunUtility ad_adfuri_inter;
    int ad_kbn, ad_kbn2;
    public GameObject dougaKakunin_def, bg_flash_def;
    int gatya_no, princess_add_one;
    bool toraver_flg;
    public GameObject tyutori_kakunin_def;
    int gamen_mode;
    public GameObject id_kakunin_def;
    public GameObject movie_bonus_def;
    /// <summary>
    /// Increased by one on each calcSecDamage tick.
    /// </summary>
    public long now_time;
    int save_wait_flg;
    string save_wait_str;
    private NCMB.NCMBQuery<NCMB.NCMBObject> game_def_query;
    public AudioClip[] voice_hime, voice_meido, voice_sensi, voice_mahou, voice_ninja,
        voice_kakutou, voice_sinkan, voice_archer, voice_kenshi, voice_jujutu,
        voice_asasin, voice_renkin, voice_gunner, voice_makensi, voice_madousi, voice_maou;
    int tap_voice_kbn, tap_voice_kbn2;
    int douga_type;
    public GameObject traver_def;
    bool review_flg;
    int kidou_info_kbn;
    string kidou_info_str,kidou_info_url,kidou_info_file_name,kidou_info_button_str;
    int kidou_info_kbn2;
    string kidou_info_str2,kidou_info_url2,kidou_info_file_name2,kidou_info_button_str2;
    /// <summary>
    /// Threshold compared with getKeikaTime2(save_data.douga_time) on every 15-tick check. Below
    /// it, the remaining amount is shown as (1200 - elapsed) / 60 + 1, so an elapsed value of 500
    /// shows 12.
    /// </summary>
    int douga_time2 = 1200;
    bool douga_flg;
    bool kakin_flg;
    int hime_attack_cnt;
    bool db_sousa_flg;
    int boss_no;
    public GameObject rogo_obj;
    /// <summary>
    /// Set to 10 when the start voice plays and lowered by one on each calcSecDamage tick.
    /// startKidouVoice does nothing until it has fallen back to 0 or below.
    /// </summary>
    int start_voice_time;
    /// <summary>
    /// Touch count from the previous frame; Update treats a touch as a new tap only when
    /// Input.touchCount has risen above it.
    /// </summary>
    int lv_up_kbn, lv_up_cnt, touch_cnt;
    int add_100_cnt;
    BigInteger add_100_coin;
    bool auto_tap_flg;
    bool tensei_button_flg = true;
    bool ad_settei;
    int del_kbn;
    string fukki_id;
    Sprite db_sprite;
    int db_sprite_cnt;
    int alerm_setting_no;
    int now_bg_no = -1;
    string sns_text = string.Empty,sns_url = string.Empty;
    bool okurimono_time = true;
    static NCMB.NCMBCallback uc;

    void Start()
    {
        // main is set first so that getInstance already returns this object during the rest of
        // Start.
        start_flg = true;
        main = this;
        gamen_mode = 1;
        // When no save is found, a new SaveData is created with keta_kbn and gengo_kbn chosen by
        // the system language (1 and 1 for Japanese, 0 and 9 otherwise) and written out at once.
        save_data = FileController.load();
        if (save_data == null)
        {
            save_data = new SaveData();
            if (Application.systemLanguage == SystemLanguage.Japanese)
            {
                save_data.keta_kbn = 1;
                save_data.gengo_kbn = 1;
            }
            else
            {
                save_data.keta_kbn = 0;
                save_data.gengo_kbn = 9;
            }
            FileController.save(save_data);
        }
        // Any gengo_kbn other than 1 or 9 is reset to 1.
        if (save_data.gengo_kbn != 1 && save_data.gengo_kbn != 9)
        {
            save_data.gengo_kbn = 1;
        }
        // story_no is raised from max_stage: above 1400 gives 15, above 1300 gives 14 and above
        // 1200 gives 13, so max_stage 1350 sets 14. The second chain applies whatever story_no was
        // saved, and at 1200 or below the saved value is kept.
        if (save_data.story_no == 12)
        {
            if (save_data.max_stage > 1300)
            {
                save_data.story_no = 14;
            }
            else if (save_data.max_stage > 1200)
            {
                save_data.story_no = 13;
            }
        }
        if (save_data.max_stage > 1400)
        {
            save_data.story_no = 15;
        }
        else if (save_data.max_stage > 1300)
        {
            save_data.story_no = 14;
        }
        else if (save_data.max_stage > 1200)
        {
            save_data.story_no = 13;
        }
        tap_effect_no = 0;
        damage_text_no = 0;
        coin_obj_no = 0;
        coin_ok_flg = true;
        addCoin(0);
        addDaia(0);
        addKakera(0);
        menu_button_no = 0;
        combo_cnt = 0;
        tap_ok_flg = true;
        attack_ok_flg = true;
        skill_bunsin_flg = false;
        sec_damage = 0;
        save_time = 0;
        save_time2 = 0;
        
        // Animations run at double speed while kakusei_time is positive; calcSecDamage counts it
        // down and calls endKakusei when it expires.
        anm_speed = 1;
        if (save_data.kakusei_time > 0)
        {
            anm_speed = 2;
        }
        BigInteger w_damage= Util.NAKAMA_DAMAGE_KIHON[0];
        for (int i = 0; i < 14; i++)
        {
            for (int j = 0; j < i; j++)
            {
                w_damage = Util.byBigInteger(w_damage, 150);
            }
            nakama_damage_kihon[i] = w_damage;
            // w_damage goes back to the base after each row, so every row counts its passes from
            // the same starting value.
            w_damage = Util.NAKAMA_DAMAGE_KIHON[0];
        }
        BigInteger w_damage2 = 100;
        // w_ok_cnt indexes the stored entries and finishes at 700, one past the last index; it
        // restarts for each row in the loop below.
        int w_ok_cnt = 0;
        for (int i = 2; i <= 7000; i++)
        {
            w_damage2 = Util.byBigInteger(w_damage2, 1.1f);
            if (i % 10 == 0)
            {
                hime_damage_kugiri[w_ok_cnt] = w_damage2;
                w_ok_cnt++;
            }
        }
        for (int i = 0; i < 14; i++)
        {
            w_damage = getNakamaKihonDamage(i);
            w_ok_cnt = 0;
            for (int j = 2; j <= 7000; j++)
            {
                w_damage = Util.byBigInteger(w_damage, 1.1f);
                if (j % 10 == 0)
                {
                    nakama_damage_kugiri[i, w_ok_cnt] = w_damage;
                    w_ok_cnt++;
                }
            }
        }
        setBgmVol(save_data.bgm_vol);
        setSeVol(save_data.se_vol);
        setVoiceVol(save_data.voice_vol);
        story_obj.SetActive(false);
        // Pool sizes come from the array lengths (20, 80 and 400); the objects are created once
        // here and reused afterwards.
        for (int i = 0; i < tap_effect.Length; i++)
        {
            tap_effect[i] = Instantiate(tap_effect_def, tap_effect_layer.transform);
        }
        for (int i = 0; i < damage_text.Length; i++)
        {
            damage_text[i] = Instantiate(damage_text_def, damage_layer.transform);
        }
        for (int i = 0; i < coin_obj.Length; i++)
        {
            coin_obj[i] = Instantiate(coin_def, coin_layer.transform);
        }
        // Effect parameters are computed here, before the enemy, the menus and the tap damage
        // display are set up below.
        setKoukaParam();
        go_story_flg = false;
        setBg();
        setHp(10, 10);

        // Both branches show the enemy through showEnemy2; a fresh tutorial (tyutori_no 0) first
        // forces enemy_kbn to 1.
        if (save_data.tyutori_no == 0)
        {
            save_data.enemy_kbn = 1;
            showEnemy2();
        }
        else
        {
            showEnemy2();
        }
        setHimeMenuAll();
        setNakamaMenuAll();
        setItemMenuAll();
        setShopMenuAll();
        setStoryMenuAll();
        // Every menu panel starts hidden. Update reads these panels to move the tap band and to
        // block coin pickup.
        for (int i = 0; i < menu_bg.Length; i++)
        {
            menu_bg[i].SetActive(false);
        }
        showTapDamage();
        // The video button starts hidden; calcSecDamage decides whether to show it on its first
        // 15-tick check, five seconds in.
        ui_up_obj.transform.FindChild("Canvas").FindChild("douga").gameObject.SetActive(false);
        StartCoroutine(calcSecDamage());
        setSkillAll();
        // Each trophy slot in the public array is replaced by a new instance parented to
        // trophy_layer with worldPositionStays false. Each one receives its index before setParam
        // runs.
        for (int i = 0; i < trophy_menu.Length; i++)
        {
            trophy_menu[i] = Instantiate(trophy_def);
            trophy_menu[i].transform.SetParent(trophy_layer.transform,false);
            trophy_menu[i].GetComponent<Trophy>().no = i;
            trophy_menu[i].GetComponent<Trophy>().setParam();
        }
        setCombo(combo_cnt);
        StartCoroutine(popTakaraCheck());
        StartCoroutine(popTakaraCheck2());
        nakama_status_obj.GetComponent<NakamaInfo>().initParam();
        hime_status_obj.GetComponent<HimeInfo>().initParam();
        setAutoTapTime(getAutoTapTime());
        setBaiCoinTime(getBaiCoinTime());
        // addNakama runs for every slot whose saved level is 1 or more.
        for(int i = 0; i < save_data.nakama_lv.Length; i ++)
        {
            if (save_data.nakama_lv[i] >= 1)
            {
                addNakama(i);
            }
        }

        checkHimeAlert();
        checkNakamaAlert();
        checkItemAlert();
        checkTrophyAlert();
        checkSettingAlert();
        // se_flg turns on only here, so playSe(int) stays silent for any call made earlier in
        // Start.
        se_flg = true;
		enemy_taosenai_flg = false;
		showKidouGamen ();
        // Restores the six hime skills from their saved hime_skill_hatudou values.
        for (int i = 0; i < 6; i++)
        {
            setSkill(i, save_data.hime_skill_hatudou[i]);
        }
        getServerNowTime();
        // A fresh tutorial switches gamen_mode to 4. If no name was set, it also gives a default
        // name by language, with a random number from 0 to 99999 appended.
        if (save_data.tyutori_no == 0)
        {
            gamen_mode = 4;
            showTerop();
            if (save_data.user_name_flg == 0)
            {
                if (save_data.gengo_kbn == 1)
                {
                    save_data.user_name = "ユーザー" + UnityEngine.Random.Range(0, 100000);
                }
                else
                {
                    save_data.user_name = "User" + UnityEngine.Random.Range(0, 100000);
                }
                showUserName();
            }
            
        }
        setGameDef();
        setLoadVoiceKbn();
        StartCoroutine(startKidouVoice());
        setPrincessChanceList();
        for (int i = 0; i < bonus_str.Length; i++)
        {
            bonus_str[i] = string.Empty;
        }
        toraver_flg = false;
        db_sousa_flg = false;
        setMenuNon();
        // os_kbn is 2 on Android, 1 on iPhone and 0 on any other platform, such as the editor.
        if (Application.platform == RuntimePlatform.Android)
        {
            save_data.os_kbn = 2;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            save_data.os_kbn = 1;
        }
        else
        {
            save_data.os_kbn = 0;
        }
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        setUpStatusGengo();
    }
    /// <summary>
    /// Plays one greeting voice picked by the local hour, but only once the tutorial has reached 50
    /// and start_voice_time has run out. Setting start_voice_time to 10 before the one-second wait
    /// stops another call from queuing a second greeting. Each branch also records the voice in
    /// voice_kbn; for example, at hour 12 voice 34 plays and voice_kbn[34] becomes 1.
    /// </summary>
    IEnumerator startKidouVoice()
    {
        if (save_data.tyutori_no >= 50 && start_voice_time <= 0 )
        {
            start_voice_time = 10;
            yield return new WaitForSeconds(1);
            int w_h = DateTime.Now.Hour;
            if (w_h >= 7 && w_h <= 10)
            {
                playVoice(3, 0, 33,0);
                save_data.voice_kbn[33] = 1;
            }
            else if (w_h >= 11 && w_h <= 14)
            {
                playVoice(3, 0, 34, 0);
                save_data.voice_kbn[34] = 1;
            }
            else if (w_h >= 15 && w_h <= 18)
            {
                playVoice(3, 0, 35, 0);
                save_data.voice_kbn[35] = 1;
            }
            else if (w_h >= 19 && w_h <= 22)
            {
                playVoice(3, 0, 36, 0);
                save_data.voice_kbn[36] = 1;
            }
            else if (w_h == 23 || w_h == 24 || w_h <= 3)
            {
                playVoice(3, 0, 37, 0);
                save_data.voice_kbn[37] = 1;
            }
            else if (w_h >= 4 && w_h <= 7)
            {
                playVoice(3, 0, 38, 0);
                save_data.voice_kbn[38] = 1;
            }
        }
    }
    /// <summary>
    /// Clears tap_voice_kbn2 half a second after being started.
    /// </summary>
    IEnumerator checkTapVoiceKbn()
    {
        yield return new WaitForSeconds(0.5f);
        tap_voice_kbn2 = 0;
    }
    /// <summary>
    /// Endless loop started from Start that advances one tick per second of WaitForSeconds.
    /// </summary>
    IEnumerator calcSecDamage()
    {
        int w_cnt = 10;
        while (true)
        {
            start_voice_time -= 1;
            now_time++;
			showSecDamage();
            // total_damage and max_dps are kept as decimal strings, so each tick parses, updates
            // and re-serializes them as BigInteger.
            save_data.total_damage = (BigInteger.Parse(save_data.total_damage) + sec_damage).ToString();
            BigInteger w_max = BigInteger.Parse(save_data.max_dps);
            if (sec_damage > w_max)
            {
                save_data.max_dps = sec_damage.ToString();
            }
            sec_damage = 0;
            save_data.play_time++;
            if (data_show_flg)
            {
                setDataParam();
            }
            // The countdown runs only while kakusei_time is 0 or more. From 1, the next tick
            // leaves 0 and the one after drops it to -1 and calls endKakusei once; later ticks
            // skip the block.
            if (save_data.kakusei_time >= 0)
            {
                save_data.kakusei_time--;
                if (save_data.kakusei_time < 0)
                {
                    endKakusei();
                }
            }
            checkHimeAlert();

            checkNakamaAlert();
            checkTrophyAlert();
            checkSettingAlert();
            // w_cnt starts at 10, so the 15-tick block first runs after 5 ticks and then every 15.
            // Whenever w_cnt is a multiple of 3, whichever of the hime or nakama menus is open
            // gets refreshed.
            w_cnt += 1;
            save_time += 1;
            save_time2 += 1;
            if (w_cnt % 3 == 0)
            {
                if (menu_bg[0].activeSelf)
                {
                    setHimeMenuAll();
                }
                else if (menu_bg[1].activeSelf)
                {
                    setNakamaMenuAll2();
                }
            }
            if (w_cnt >= 15)
            {
                w_cnt = 0;
                // When dougaCheck passes and the elapsed value has reached douga_time2, the ready
                // button is shown and its animation restarted. Otherwise the countdown text and
                // the non overlay are shown and the animation hidden. If dougaCheck fails, the
                // whole button is hidden.
                if (dougaCheck())
                {
                    if (getKeikaTime2(save_data.douga_time) >= douga_time2)
                    {
                        
                        ui_up_obj.transform.FindChild("Canvas").FindChild("douga").FindChild("Text").gameObject.SetActive(false);
                        ui_up_obj.transform.FindChild("Canvas").FindChild("douga").FindChild("non").gameObject.SetActive(false);
                        ui_up_obj.transform.FindChild("Canvas").FindChild("douga").gameObject.SetActive(true);
                        ui_up_obj.transform.FindChild("Canvas").FindChild("douga").FindChild("douga_anm").GetComponent<FukkiButtonAnm>().reStart(); 
                    }
                    else
                    {
                        ui_up_obj.transform.FindChild("Canvas").FindChild("douga").gameObject.SetActive(true);
                        ui_up_obj.transform.FindChild("Canvas").FindChild("douga").FindChild("Text").gameObject.SetActive(true);
                        ui_up_obj.transform.FindChild("Canvas").FindChild("douga").FindChild("non").gameObject.SetActive(true);
                        ui_up_obj.transform.FindChild("Canvas").FindChild("douga").FindChild("Text").GetComponent<Text>().text = "あと" + ((douga_time2 - getKeikaTime2(save_data.douga_time)) / (long)60 + 1) + "分";
                        ui_up_obj.transform.FindChild("Canvas").FindChild("douga").FindChild("douga_anm").gameObject.SetActive(false);
                    }
                }
                else
                {
                    ui_up_obj.transform.FindChild("Canvas").FindChild("douga").FindChild("non").gameObject.SetActive(true);
                    ui_up_obj.transform.FindChild("Canvas").FindChild("douga").gameObject.SetActive(false);
                }
                // The counters are tested only inside the 15-tick block, so saves land on those
                // ticks. save_time is 65 at tick 65 and triggers saveComit, then every 60 ticks
                // after. dataBackUpAuto first runs at tick 305 and then every 300.
                if (save_time >= 60)
                {
                    saveComit();
                    save_time = 0;
                }
                if (save_time2 >= 300)
                {
                    dataBackUpAuto();
                    save_time2 = 0;
                }
            }
            // While the shop panel (menu_bg[3]) is open, shop entries 0, 4, 6, 7 and 8 are
            // refreshed on every tick.
            if (menu_bg[3].activeSelf)
            {
                shop_menu[0].GetComponent<ShopMenu>().setParam();
                shop_menu[4].GetComponent<ShopMenu>().setParam();
                shop_menu[6].GetComponent<ShopMenu>().setParam();
                shop_menu[7].GetComponent<ShopMenu>().setParam();
                shop_menu[8].GetComponent<ShopMenu>().setParam();
            }
            yield return new WaitForSeconds(1);

        }
    }
    public static BattleManager getInstance()
    {
        return main;
    }

    /// <summary>
    /// The automatic backup is skipped while db_sousa_flg is set or before tutorial step 50; it
    /// passes 0 to dataBackUp.
    /// </summary>
    public void dataBackUpAuto()
    {
        if (!db_sousa_flg && save_data.tyutori_no >= 50)
        {
            dataBackUp(0);
        }
    }

    /// <summary>
    /// Item and skill effects are set first, then damage and coin values for members 0 to 13 and
    /// for hime slots 0 to 7. enemy_coin_bai restarts at 100 on each call so repeated calls do not
    /// stack: item 20 plus skill 30 gives 150.
    /// </summary>
    public void setKoukaParam()
    {
        setItemKouka();
        setSkillKouka();
        for (int i = 0; i < 14; i++)
        {
            setNakamaDamage(i);            
            setNakamaAddCoin(i);
        }
        setHimeDamage();
        for (int i = 0; i < 8; i++)
        {
            setHimeAddCoin(i);
        }
        enemy_coin_bai = 100;
        enemy_coin_bai += item_enemy_coin;
        enemy_coin_bai += skill_enemy_coin;
        
    }

    void Update()
    {
        // Reset every frame, whatever input arrives.
        coin_ok_flg = true;
        if (Input.touchCount > 0 || Input.GetMouseButtonDown(0))
        {
            Vector3 temp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // A press counts as new on a mouse-down or when more fingers touch than in the
            // previous frame, so a held touch attacks only once.
            if (Input.GetMouseButtonDown(0) || touch_cnt < Input.touchCount)
            {
                // The attack band runs from -290 to 380 in world y. If any of the first five menu
                // panels is open, the lower bound rises to -130, so presses below that do not
                // attack.
                int w_y = -290;
                for (int xx = 0; xx < 5; xx++)
                {
                    if (menu_bg[xx].activeSelf)
                    {
                        w_y = -130;
                    }
                }
                if (attack_ok_flg && getTapFlg() && temp.y >= w_y && temp.y <= 380 && enemy != null)
                {
                    // Tap count and combo grow only while the enemy's mode is 2; the hime
                    // animation and hit effect play for any present enemy.
                    if (enemy.GetComponent<Enemy>().mode == 2)
                    {
                        save_data.tap_cnt += 1;
                        combo_cnt += 1;
                        setCombo(combo_cnt);
                    }
                    nakama_layer.transform.FindChild("Hime").GetComponent<Hime>().startAnm();
                    startE_Hime0(Util.getRandPosition(new Vector2(-180, 100), 120, 180));
                    
                    // The first attack moves the tutorial from step 0 to 1.
                    if (save_data.tyutori_no == 0)
                    {
                        save_data.tyutori_no = 1;
                        StartCoroutine(startTyutori2(1));
                    }
                }
                // A tap effect is spawned at every new press, whether or not it falls inside the
                // attack band.
                GameObject w = (GameObject)Instantiate(tap_effect_def2);
                w.transform.localPosition = new Vector2(temp.x, temp.y);
            }
            touch_cnt = Input.touchCount;
            if (attack_ok_flg)
            {
                // Pickup runs only when the pointer has moved since the recorded tap_pos, so
                // dragging across coins collects them while holding still does not repeat. Coins
                // are ignored while any menu panel is open; both treasure tags are not.
                if (tap_pos.x != temp.x || tap_pos.y != temp.y)
                {
                    bool w_flg = true;
                    for (int i = 0; i < menu_bg.Length; i++)
                    {
                        if (menu_bg[i].gameObject.activeSelf == true)
                        {
                            w_flg = false;
                            break;
                        }
                    }
                    Collider2D hitCollider = Physics2D.OverlapPoint(temp);
                    if (hitCollider)
                    {
                        if (w_flg && hitCollider.transform.gameObject.tag == "coin")
                        {
                            hitCollider.GetComponent<Coin>().getCoin();
                        }
                        if(hitCollider.transform.gameObject.tag == "takara"){
                            hitCollider.GetComponent<Takara>().getTakara();
                        }
                        else if(hitCollider.transform.gameObject.tag == "takara_tujo"){
                            hitCollider.GetComponent<TakaraTujo>().getTakara();
                        }
                    }
                }
            }
            else if (save_data.tyutori_no == 1 && tap_ok_flg)
            {
                // At tutorial step 1 with attacks disabled, collecting a coin outside the menus
                // advances the tutorial to step 2.
                bool w_touch_flg = true;
                for (int j = 0; j < menu_bg.Length; j++)
                {
                    if (menu_bg[j].gameObject.activeSelf == true)
                    {
                        w_touch_flg = false;
                        break;
                    }
                }
                if (w_touch_flg)
                {
                    Collider2D hitCollider = Physics2D.OverlapPoint(temp);
                    if (hitCollider)
                    {
                        if (hitCollider.transform.gameObject.tag == "coin")
                        {
                            hitCollider.GetComponent<Coin>().getCoin();
                            save_data.tyutori_no = 2;
                            StartCoroutine(startTyutori2(1));
                        }
                    }
                }
            }
            // tap_pos updates only in frames with a touch or a mouse press.
            tap_pos = temp;
        }
    }

    /// <summary>
    /// Repeats the tap attack every 0.15 seconds while auto_tap_time is positive, with no band
    /// check and no tap_cnt increase. The loop ends for good once auto_tap_time reaches 0.
    /// </summary>
    IEnumerator autoTap()
    {
        while (true)
        {
            if (save_data.auto_tap_time > 0)
            {
                
                if (enemy != null)
                {
                    if (enemy.GetComponent<Enemy>().mode == 2)
                    {
                        combo_cnt += 1;
                        setCombo(combo_cnt);
                    }
                    nakama_layer.transform.FindChild("Hime").GetComponent<Hime>().startAnm();
                    startE_Hime0(Util.getRandPosition(new Vector2(-180, 100), 120, 180));
                }
            }
            else
            {
                break;
            }
            yield return new WaitForSeconds(0.15f);
        }
    }

    /// <summary>
    /// bgm_kbn 1 picks track 0 and 2 picks a random track; any other value maps to bgm_kbn - 3 with
    /// a floor of 0, so 5 gives track 2 and 0 gives track 0.
    /// </summary>
    public void playBgm()
    {
        int w = 0;
        if (save_data.bgm_kbn == 1)
        {
            w = 0;
        }
        else if (save_data.bgm_kbn == 2)
        {
            w = UnityEngine.Random.Range(0, bgms.Length);
        }
        else
        {
            w = save_data.bgm_kbn - 3;
            if(w < 0){
                w = 0;
            }
        }
        playBgm(w);
    }
    public void stopBgm()
    {
        bgm.Stop();
    }
    public AudioSource getBgmAudio()
    {
        return bgm;
    }


    /// <summary>
    /// Stops the current clip before switching, so the new track always starts from the beginning.
    /// </summary>
    public void playBgm(int no)
    {
        bgm.Stop();
        
        bgm.clip = bgms[no];
        bgm.Play();
    }
    /// <summary>
    /// Plays only after Start has set se_flg; mode 0 means no screen filter.
    /// </summary>
    public void playSe(int no)
    {
        if (se_flg)
        {
            playSe(no, 0);
        }
    }
    /// <summary>
    /// Mode 0 always plays; any other mode plays only while gamen_mode equals it. Calling this
    /// overload directly skips the se_flg check.
    /// </summary>
    public void playSe(int no,int mode)
    {
        if (gamen_mode == mode || mode == 0)
        {
            se.PlayOneShot(ses[no]);
        }
    }
}
