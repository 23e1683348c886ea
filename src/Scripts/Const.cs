/*
 * Holds the game's tuning numbers, sound ids, saved-data key strings, layer names and screen
 * coordinates as compile-time constants in one class. C# const members are implicitly static, so
 * other scripts read them as Const.NAME without an instance, and deriving from MonoBehaviour plays
 * no part in that. Each value is fixed at compile time, so changing one takes effect only after
 * the scripts that read it are recompiled. Most groups are plain numbered sequences, so adding an
 * entry in the middle means renumbering the later ones by hand.
 */
using UnityEngine;

public class Const : MonoBehaviour
{
    //画面左下に表示する社名
    public const string APP_NAME = "超ダメージ姫さま";

    //URL
    public const string HYOUKA_URL = "https://app-maker.example/url/sdprincess.html";
    /// <summary>
    /// None of these addresses is built from HP_URL, so moving the site means editing each URL
    /// string separately.
    /// </summary>
    public const string OTHER_APP_URL = "https://app-maker.example/app/";
    public const string SERVER_TIME_URL = "https://app-maker.example/util/localtime.php";
    public const string HP_URL = "https://app-maker.example";
    public const string TOKUSYO_URL = "https://app-maker.example/tokusyo/";
    public const string TOIAWASE_URL = "https://app-maker.example/contact/";

    //音声数
    public const int VOICE_CNT = 168;


    //PlayerPrefKEY
    public const string KEY_LOAD_CHARA_SHOW_CNT = "KEY_LOAD_CHARA_SHOW_CNT";
    /// <summary>
    /// Each KEY_LOAD_* value is the same text as its own name, so the stored key matches the
    /// identifier; changing a value leaves data already saved under the old text out of reach.
    /// </summary>
    public const string KEY_LOAD_CHARA_NO = "KEY_LOAD_CHARA_NO";
    public const string KEY_LOAD_VOICE_VOL = "KEY_LOAD_VOICE_VOL";
    public const string KEY_LOAD_VOICE_KBN = "KEY_LOAD_VOICE_KBN";

    //サウンド
    public const int SE_SELECT = 0;
    /// <summary>
    /// The SE_* ids run from 0 to 56 over three blocks with no gaps or repeats, giving 57 distinct
    /// values; inserting one mid-sequence means renumbering every later id by hand.
    /// </summary>
    public const int SE_CANCEL = 1;
    public const int SE_SLIDE = 2;
    public const int SE_LV_UP = 3;
    public const int SE_CUTIN1 = 4;
    public const int SE_CUTIN2 = 5;
    public const int SE_COIN = 6;
    public const int SE_KIRU1 = 7;
    public const int SE_KIRU2 = 8;
    public const int SE_DESTROY = 9;
    public const int SE_ALERT = 10;
    public const int SE_POP = 11;
    public const int SE_KIRA = 12;
    public const int SE_TOBIRA_TATAKU = 13;
    public const int SE_CHANCE_END = 14;
    public const int SE_MOJI_TYAKUTI = 15;
    public const int SE_UP = 16;

    /// <summary>
    /// This block, 17 to 38, uses the same name parts as the NAKAMA_* class ids below; some classes
    /// have two or three entries and DEADLY variants, so a class id cannot be turned into a sound
    /// id by a fixed offset.
    /// </summary>
    public const int SE_MEID = 17;
    public const int SE_SENSI = 18;
    public const int SE_EISYOU = 19;
    public const int SE_MAHOU = 20;
    public const int SE_KAKUTOU_1 = 21;
    public const int SE_KAKUTOU_2 = 22;
    public const int SE_ARCHER_1 = 23;
    public const int SE_ARCHER_2 = 24;
    public const int SE_NINJA_1 = 25;
    public const int SE_NINJA_2 = 26;
    public const int SE_KENSI = 27;
    public const int SE_SINKAN = 28;
    public const int SE_JUJUTU = 29;
    public const int SE_RENKIN_1 = 30;
    public const int SE_RENKIN_2 = 31;
    public const int SE_RENKIN_3 = 32;
    public const int SE_GUNNER = 33;
    public const int SE_MADOUSI = 34;
    public const int SE_KENSI_DEADLY = 35;
    public const int SE_GUNNER_DEADLY = 36;
    public const int SE_MADOU_DEADLY_1 = 37;
    public const int SE_MADOU_DEADLY_2 = 38;

    /// <summary>
    /// The last sound block continues from 39 to 56, directly after SE_MADOU_DEADLY_2 at 38.
    /// </summary>
    public const int SE_DODODO = 39;
    public const int SE_STORY = 40;
    public const int SE_MOP = 41;
    public const int SE_ODOROKI = 42;
    public const int SE_GASAGASA = 43;
    public const int SE_KOKERU = 44;
    public const int SE_UTIAI = 45;
    public const int SE_POTI = 46;
    public const int SE_GOROGORO = 47;
    public const int SE_HIKARI = 48;
    public const int SE_GATYA_DAI = 49;
    public const int SE_JOUSYOU = 50;
    public const int SE_GATYA_DAI_2 = 51;
    public const int SE_TOBIRA_SIMARU = 52;
    public const int SE_ITEM_GET = 53;
    public const int SE_CHANCE_KEKKA = 54;
    public const int SE_KANKAN = 55;
    public const int SE_KIN = 56;

    //Tutorial用
    public const int TYUTORI_END_1 = 50;
    /// <summary>
    /// The two tutorial thresholds are 50 and 100, so END_1 always comes before END_2 on the same
    /// counter.
    /// </summary>
    public const int TYUTORI_END_2 = 100;

    //カウンターKEY（チャレンジミッション用）
    public const string KEY_TAP_CNT = "key_tap_cnt";
    /// <summary>
    /// These counter keys are lowercase strings that differ from their identifiers, unlike
    /// KEY_LOAD_*; KEY_PLAY_TIME_CNT is stored as key_play_time with no _cnt suffix, so search
    /// saved data by the string value, not the name.
    /// </summary>
    public const string KEY_COIN_TOTAL = "key_coin_total";
    public const string KEY_COIN_MAX = "key_coin_max";
    public const string KEY_DEL_ENEMY_CNT = "key_del_enemy_cnt"; //#タップ＋仲間の倒した数累計#
    public const string KEY_CRITICAL_CNT = "key_critical_cnt";
    public const string KEY_TAKARA_CNT = "key_takara_cnt";
    public const string KEY_MAX_LV = "key_max_lv";      //#最高武器LV#
    public const string KEY_TENSEI_CNT = "key_tensei_cnt";      //#転生回数#
    public const string KEY_PLAY_TIME_CNT = "key_play_time";
    public const string KEY_TOTAL_DAIA_CNT = "key_total_daia_cnt";
    public const string KEY_TOTAL_KAKERA_CNT = "key_total_kakera_cnt";
    public const string KEY_TOTAL_DAMAGE = "key_total_damage"; //#累計ダメージ#
    public const string KEY_MAX_DAMAGE = "key_max_damage"; //#最大ダメージ#
    public const string KEY_MAX_DPS = "key_max_dps"; //#最大DPS#
    public const string KEY_ITEM_CNT = "key_item_cnt";
    public const string KEY_SKILL_CNT = "key_skill_cnt";        //#スキル直接使用回数#    
    public const string KEY_DEADLY_CNT = "key_deadly_cnt";
    public const string KEY_NAKAMA_LV_UP_CNT = "key_nakama_lv_up_cnt";
    public const string KEY_KAKERA_GET_CNT = "key_kakera_get_cnt";

    //タップダメージボーナス
    public const float TAP_DAMAGE_BONUS = 0.005f;

    //UI言語区分
    public const int GENGO_KBN_JP = 1;
    /// <summary>
    /// The language codes are 1 and 9, not 0 and 1; any other int matches neither.
    /// </summary>
    public const int GENGO_KBN_ENG = 9;

    //上級宝箱がドロップするダイア数
    public const int KAITAI_DAIA = 50;

    //数値を大きくする倍率
    public const int BigIntegerBai = 1000;

    //コイン関連
    public const int HIME_ADD_COIN_KIHON = 500;  //いのりのコイン増加：基本値
    /// <summary>
    /// The prayer-coin and companion-skill coin multipliers are separate constants that share the
    /// value 1.15, so retuning one leaves the other unchanged.
    /// </summary>
    public const float HIME_ADD_COIN_BAI = 1.15f;  //いのりのコイン増加：倍率
    public const float NAKAMA_ADD_COIN_BAI = 1.15f;   //仲間スキルのコイン増加：倍率
    public const int HIME_SKILL_ADD_COIN_KIHON = 20; //いのりの「秘められた趣味」スキルのコイン増加：基本値
    /// <summary>
    /// Unlike the float multipliers around it, this one is an int, so multiplying it with other
    /// ints stays in integer arithmetic, with no fractional part.
    /// </summary>
    public const int HIME_SKILL_ADD_COIN_BAI = 30; //いのりの「秘められた趣味」スキルのコイン増加：超過レベル毎の倍率                
    public const int TAP_COIN_ADD_COIN_KIHON_LV = 500;  //いのりのタップ時の増加：レベル毎のコイン増加：基本値
    public const float TAP_COIN_ADD_COIN_BAI = 100.0f;  //いのりのタップ時のコイン増加：レベル毎の倍率
    public const int TENSEI_ADD_COIN_KIHON_LV = 600; //いのりの転生によるコイン増加：レベル毎のコイン増加：基本値

    //ダメージ関連
    public const int HIME_DAMAGE_KIHON = 100;  //いのりが与えるダメージ：基本値
    /// <summary>
    /// Both damage multipliers are 1.1 but are independent constants; editing one does not change
    /// the other.
    /// </summary>
    public const float HIME_DAMAGE_BAI = 1.1f;    //いのりのダメージ増加：倍率
    public const float NAKAMA_DAMAGE_BAI = 1.1f;    //仲間スキルからのダメージ増加：倍率
    public const int CLT_DAMAGE_KIHON = 150;  //クリティカルダメージ倍率：基本値
    /// <summary>
    /// Given as a whole percent, so 1 means one chance in a hundred; an int cannot express
    /// fractions of a percent.
    /// </summary>
    public const int CLT_KAKURITU = 1;        //クリティカル率（％）

    //装備：自動タップ
    public const int AUTO_TAP_TIME_KIHON = 30;   //プラチナゲージが最大になるまでの時間
    /// <summary>
    /// The gauge pairs share one shape: 30 with a step of 5 here, for speed-up and for tap coin,
    /// and 60 with a step of 10 for critical, so six steps equal the base value in every case.
    /// </summary>
    public const int AUTO_TAP_TIME_ADD = 5;   //プラチナ装備一つ辺りの時間短縮値
    public const int ITIGEKI_KIHON = 10000;   //一撃必殺の基本値
    public const int ITIGEKI_ADD = 1000;   //一撃必殺の防御バリア削りアップ

    //装備：クリティカル
    public const int CRT_TIME_KIHON = 60;   //クリティカルゲージが最大になるまでの時間
    /// <summary>
    /// The companion critical pair repeats the player's 60 and 10 as separate constants, so the two
    /// gauges can be set apart without touching each other.
    /// </summary>
    public const int CRT_TIME_ADD = 10;   //クリティカル装備一つ辺りの時間短縮値
    public const int NAKAMA_CRT_TIME_KIHON = 60;   //クリティカルゲージが最大になるまでの時間
    public const int NAKAMA_CRT_TIME_ADD = 10;   //クリティカル装備一つ辺りの時間短縮値

    //装備：加速
    public const int SPEED_UP_TIME_KIHON = 30;   //加速ゲージが最大になるまでの時間
    public const int SPEED_UP_TIME_ADD = 5;   //加速装備一つ辺りの時間短縮値

    //装備：コンボ
    public const int COMBO_ATTACK_KIHON = 5;   //コンボゲージが最大になるまでの攻撃回数
    /// <summary>
    /// This pair counts attacks rather than seconds, per the base comment; with a base of 5 and a
    /// step of 1, five steps equal the base.
    /// </summary>
    public const int COMBO_ATTACK_ADD = 1;   //コンボ装備一つ辺りの時間短縮値

    //装備：ボーナス
    public const int TAP_COIN_TIME_KIHON = 30;   //タップコインゲージが最大になるまでの時間
    public const int TAP_COIN_TIME_ADD = 5;   //ボーナス装備一つ辺りの時間短縮値

    //仲間の最大スキルレベル
    public const int NAKAMA_SKILL_CNT = 10;

    //仲間の最大ランク
    public const int NAKAMA_RANK_CNT = 5;

    //仲間データ数
    public const int NAKAMA_CNT = 30;
    public const int NAKAMA_CNT2 = 5;
    /// <summary>
    /// NAKAMA_CNT_NOW is 14, the same as the number of class ids NAKAMA_MEID through NAKAMA_MADOUSI
    /// (0 to 13) below.
    /// </summary>
    public const int NAKAMA_CNT_NOW = 14;

    //コイン数
    public const int COIN_CNT = 400;

    //ダメージテキスト数
    public const int DAMAGE_TEXT_CNT = 80;

    //装飾敵１
    public const int E_HIME0_CNT = 40;

    //タップエフェクト数
    public const int TAP_EFFECT_CNT = 20;

    //コインの自動取得間隔（秒）
    public const int COIN_AUTO_GET_TIME = 5;

    //ストーリーのデータ数
    public const int STORY_CNT = 16;
    //ストーリーで装備するアイテム番号
    public const int HIME_YOROI_ITEM = 50;
    /// <summary>
    /// The armour, weapon and head item numbers are separate constants that all equal 50, so each
    /// can be changed alone.
    /// </summary>
    public const int HIME_BUKI_ITEM = 50;
    public const int HIME_ATAMA_ITEM = 50;

    //ペットのデータ数
    public const int PET_CNT = 300;

    //敵の位置
    public const int ENEMY_POS_X = -180;
    /// <summary>
    /// A fixed position on both axes; the enemy's x is negative and its y positive.
    /// </summary>
    public const int ENEMY_POS_Y = 100;

    //敵の状態
    public const int ENEMY_MODE_SHOW = 1;
    /// <summary>
    /// The enemy states start at 1, so 0 matches none of show, normal or down.
    /// </summary>
    public const int ENEMY_MODE_NOMAL = 2;
    public const int ENEMY_MODE_DOWN = 3;

    //敵HPバー
    public const int ENEMY_HP_BAR_WIDTH = 200;
    /// <summary>
    /// The HP bar is 200 by 20, a ten-to-one ratio.
    /// </summary>
    public const int ENEMY_HP_BAR_HEIGHT = 20;

    /// <summary>
    /// Item counts for the princess, shop and trophy menus: 8, 15 and 16.
    /// </summary>
    public const int HIME_MENU_CNT = 8;
    public const int SHOP_MENU_CNT = 15;
    public const int TROPHY_MENU_CNT = 16;

    //MenuBg
    public const int MENU_BG_Y = -600;
    /// <summary>
    /// The menu background's two y values are -600 and -360, 240 units apart; the name of the
    /// second marks it as the shown position.
    /// </summary>
    public const int MENU_BG_SHOW_Y = -360;

    //INFO
    public const int INFO_OBJ_Y = 780;

    //SETTING
    public const int SETTING_BG_Y = 1040;


    //コンボ数
    public const int COMBO_MAX = 300;
    //コンボの倍率
    public const float COMBO_BAI = 0.01f;

    //CoinImageの最大サイズ
    public const float coin_image_scale = 0.2f;
    public const float coin_image_add_anm_time = 0.05f;
    public const float coin_image_add_anm_scale = 0.25f;


    //仲間の移動速度
    public const float NAKAMA_SPEED = 5.0f;

    //必殺倍率
    public const int DEADLY_POINT = 30000;
    /// <summary>
    /// The deadly-move values: a point figure of 30000, a multiplier of 50, and a float wait of
    /// 1.0.
    /// </summary>
    public const int DEADLY_BAI = 50;
    public const float DEADLY_DEF_WAIT = 1.0f;

    //ガチャ確認表示開始数
    public const int GATYA_KAKUNIN_START = 500;
    /// <summary>
    /// The gacha confirmation start count of 500 and its y offset of 150 are separate values
    /// despite sharing a group.
    /// </summary>
    public const int GATYA_KAKUNIN_Y = 150;

    //アイテム数
    public const int ITEM_CNT = 30;

    //アイテムダイヤと欠片数
    public const int ITEM_GET_DAIA = 200;
    /// <summary>
    /// Item fragments have a base of 30 and a step of 20, beside a flat diamond value of 200.
    /// </summary>
    public const int ITEM_GET_KAKERA_KIHON = 30;
    public const int ITEM_GET_KAKERA_ADD = 20;


    //ボタン
    public const float BUTTON_ON_SCALE = 1.1f;
    /// <summary>
    /// The click and exit times are both 0.2 and the hover scale is 1.1; they are separate
    /// constants, so each can be changed alone.
    /// </summary>
    public const float BUTTON_CLICK_TIME = 0.2f;
    public const float BUTTON_EXIT_TIME = 0.2f;

    //仲間のレベルアップ
    public const int RANK_UP_DAIA_DEF = 100;
    /// <summary>
    /// Rank-up and head-count-up both start at 100 diamonds but have different per-class steps, 20
    /// and 50.
    /// </summary>
    public const int RANK_UP_DAIA_ADD_CLASS = 20;
    public const int NINZU_UP_DAIA_DEF = 100;
    public const int NINZU_UP_DAIA_ADD_CLASS = 50;

    //仲間表示のデフォルトスケール
    public const float NAKAMA_DEF_SCALE = 1;

    //仲間クラス
    public const int NAKAMA_MEID = 0;
    /// <summary>
    /// The class ids run from 0 to 13 with no gaps, fourteen classes in all; MAOU at 99 lies well
    /// outside that range.
    /// </summary>
    public const int NAKAMA_SENSI = 1;
    public const int NAKAMA_MAHOU = 2;
    public const int NAKAMA_KAKUTOU = 3;
    public const int NAKAMA_ARCHER = 4;
    public const int NAKAMA_NINJA = 5;
    public const int NAKAMA_KENSI = 6;
    public const int NAKAMA_MAKENSI = 7;
    public const int NAKAMA_SINKAN = 8;
    public const int NAKAMA_JUJUTU = 9;
    public const int NAKAMA_ASASIN = 10;
    public const int NAKAMA_RENKIN = 11;
    public const int NAKAMA_GUNNER = 12;
    public const int NAKAMA_MADOUSI = 13;

    //ラスボス
    public const int MAOU = 99;

    //動画時間
    public const int DOUGA_TIME = 1200;


    //最大レベル
    public const int MAX_LV = 6000;


    //LayerKBN
    public const string LAYER_KBN_EFFECT = "Effect";
    public const string LAYER_KBN_UI_DOWN = "UI_Down";
    public const string LAYER_KBN_UI_CENTER = "UI_Center";
    public const string LAYER_KBN_UI_UP = "UI_Up";
    public const string LAYER_KBN_INFO = "Info";
    public const string LAYER_KBN_HIT = "Hit";
    public const string LAYER_KBN_DEADLY = "Deadly";

    //アラームの数
    public const int ALERM_CNT = 4;

    //評価バージョン
    public const int HYOUKA_VORSION = 5;

    //限界突破
    public const int GENKAI_UP_POWER = 10000;

    //ボイスボタンのモード
    public const int VOICE_MODE_TAP = 0;
    /// <summary>
    /// The voice modes run from 0 to 5 and then jump to 9 for KAKUNIN, so the range 6 to 8 is
    /// unused.
    /// </summary>
    public const int VOICE_MODE_SANSEN = 1;
    public const int VOICE_MODE_CUTIN = 2;
    public const int VOICE_MODE_AISATU = 3;
    public const int VOICE_MODE_GATYA = 4;
    public const int VOICE_MODE_STORY = 5;
    public const int VOICE_MODE_KAKUNIN = 9;

    /// <summary>
    /// A float wait of 2.5 for cut-ins, separate from the DEADLY_DEF_WAIT value above.
    /// </summary>
    public const float CUTIN_WAIT = 2.5f;

    //アイテム効果の上限値
    public const int ITEM_TAP_CLT_MAX = 29;
    /// <summary>
    /// Item effect caps; the two critical caps are both 29 but are independent constants.
    /// </summary>
    public const int ITEM_NAKAMA_CLT_MAX = 29;
    public const int ITEM_TAKARA_DAIA_PASENT_MAX = 50;
    public const int ITEM_TAKARA_DAIA_CNT_MAX = 15;
    public const int ITEM_TAKARA_POP_MAX = 300;
    public const int ITEM_HIME_SKILL_TIME_MAX = 1800;
    public const int ITEM_NAKAMA_SKILL_TIME_MAX = 1000;
    public const int ITEM_NAKAMA_SPEED_MAX = 400;
    public const int ITEM_TENSEI_CNT_MAX = 300;
    public const int ITEM_BY_NEBIKI_MAX = 50;

    /// <summary>
    /// A float, so arithmetic with it yields floating-point results even when the other operand is
    /// an int.
    /// </summary>
    public const float NAKAMA_ADD_BAI = 800.0f;

    /// <summary>
    /// The screen modes run from 0 to 5 with ALL at 0, so a zero-initialised field reads as ALL.
    /// </summary>
    public const int GAMEN_MODE_ALL = 0;
    public const int GAMEN_MODE_BATTLE = 1;
    public const int GAMEN_MODE_DEADLY = 2;
    public const int GAMEN_MODE_GATYA = 3;
    public const int GAMEN_MODE_STORY = 4;
    public const int GAMEN_MODE_SANSEN = 5;
}
