/*
 * Plays a special-attack sequence. startDeadly sets up the background, scales and places the enemy
 * sprite, stores each combo partner's bonus damage, and spawns the partner prefab. moveBg,
 * showFlash, gamenShake, showDamage and gamenSiro are effects that other code can drive through
 * the static main instance. showDamage adds up damage and hits. endDeadly then adds each partner's
 * stored damage and bonus hits in turn, checks for overkill against the enemy's max HP, hands the
 * result to BattleManager.endDeadly and destroys the object. damage, hit_cnt, combo_cnt, kbn_w and
 * damage_total are shared by startDeadly, showDamage and endDeadly2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using BigInteger = System.Numerics.BigInteger;

/// <summary>
/// デッドリー.
/// </summary>
public class Deadly : MonoBehaviour {
    /// <summary>
    /// The main.
    /// </summary>
    public static Deadly main;

    /// <summary>
    /// 背景.
    /// </summary>
    public Sprite[] bg;

    /// <summary>
    /// The flash def.
    /// </summary>
    public GameObject flash_def;

    /// <summary>
    /// 仲間のデフォ.
    /// </summary>
    public GameObject[] nakama_def;

    /// <summary>
    /// ダメージ.
    /// </summary>
    public GameObject damage_def;

    /// <summary>
    /// ダメージ保存.
    /// </summary>
    BigInteger damage;
    /// <summary>
    /// The total of the damage.
    /// </summary>
    BigInteger[] damage_total = new BigInteger[4];

    /// <summary>
    /// The combo count.
    /// </summary>
    int combo_cnt;

    /// <summary>
    /// The kbn.
    /// </summary>
    int[] kbn_w = new int[4];

    /// <summary>
    /// The orver kill.
    /// </summary>
    bool orver_kill;

    /// <summary>
    /// The type count.
    /// </summary>
    int hit_cnt;

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start() {
        // Set in Start, so getInstanse returns null until this object's Start has run.
        main = this;
    }

    /// <summary>
    /// デッドリーの実態を返す.
    /// </summary>
    /// <returns>The instanse.</returns>
    public static Deadly getInstanse() {
        return main;
    }

    /// <summary>
    /// デッドリーをはじめる！.
    /// </summary>
    /// <param name="bg_kbn">Bg kbn.</param>
    /// <param name="nakama_kbn">ナカマの区別.</param>
    public void startDeadly(int bg_kbn, int nakama_kbn, int enemy_no, int kbn2, int kbn3, int kbn4, Sprite enemy_sp) {

        // Clears the hit count and the visible total and combo texts for this sequence.
        hit_cnt = 0;
        base.gameObject.transform.FindChild("Canvas").FindChild("total_damage").FindChild("damage").GetComponent<TextMeshProUGUI>().text = "0";
        base.gameObject.transform.FindChild("Canvas").FindChild("bai").FindChild("combo").gameObject.GetComponent<TextMeshProUGUI>().text = string.Empty;

        // 背景を準備
        gameObject.transform.FindChild("bg").position = new Vector2(-300, 600);
        gameObject.transform.FindChild("bg").GetComponent<SpriteRenderer>().sprite = bg[bg_kbn];
        gameObject.transform.FindChild("bg").gameObject.SetActive(true);

        // 敵画像を準備
        gameObject.transform.FindChild("bg").FindChild("enemy").GetComponent<SpriteRenderer>().sprite = enemy_sp;
        // Pixel size of the sprite's rect, used to fit its longer side.
        float sx = gameObject.transform.FindChild("bg").FindChild("enemy").GetComponent<SpriteRenderer>().sprite.rect.width;
        float sy = gameObject.transform.FindChild("bg").FindChild("enemy").GetComponent<SpriteRenderer>().sprite.rect.height;
        float scale = 1.0F;
        // Boss flag 1 enlarges the target size by 1.3 and flag 2 by 1.5; any other value keeps
        // 1.0.
        if (BattleManager.getInstance().getBossFlg() == 1) {
            scale = 1.3F;
        } else if (BattleManager.getInstance().getBossFlg() == 2) {
            scale = 1.5F;
        }

        float new_scale = 2f;
        if (sx > sy) {
            // Fits the longer side to 300 * scale. For example, a 600 x 400 sprite with boss flag
            // 1 gives 300 * 1.3 / 600 = 0.65.
            new_scale = 300.0F * scale / sx;
        } else {
            new_scale = 300.0F * scale / sy;
        }
        // From here on, scale holds the final sprite scale, not the boss factor.
        scale = new_scale;
        gameObject.transform.FindChild("bg").FindChild("enemy").transform.localScale = new Vector2(scale, scale);

        // Boss flag 2 uses a per-boss x and an extra downward offset; unlisted boss numbers get x
        // -780 and offset 100.
        if (BattleManager.getInstance().getBossFlg() == 2) {
            if (BattleManager.getInstance().getBossNo() == 3) {
                gameObject.transform.FindChild("bg").FindChild("enemy").position = new Vector2(-830, -120 - (sy * new_scale / 2) - 100F); // 位置調整
            } else if (BattleManager.getInstance().getBossNo() == 4) {
                gameObject.transform.FindChild("bg").FindChild("enemy").position = new Vector2(-850, -120 - (sy * new_scale / 2) - 100F); // 位置調整
            } else if (BattleManager.getInstance().getBossNo() == 5) {
                gameObject.transform.FindChild("bg").FindChild("enemy").position = new Vector2(-880, -120 - (sy * new_scale / 2) - 100F); // 位置調整
            } else if (BattleManager.getInstance().getBossNo() == 6) {
                gameObject.transform.FindChild("bg").FindChild("enemy").position = new Vector2(-930, -120 - (sy * new_scale / 2) - 30F); // 位置調整
            } else if (BattleManager.getInstance().getBossNo() == 7) {
                gameObject.transform.FindChild("bg").FindChild("enemy").position = new Vector2(-930, -120 - (sy * new_scale / 2) - 130F); // 位置調整
            } else if (BattleManager.getInstance().getBossNo() == 9) {
                gameObject.transform.FindChild("bg").FindChild("enemy").position = new Vector2(-830, -120 - (sy * new_scale / 2) - 100F); // 位置調整
            } else if (BattleManager.getInstance().getBossNo() == 11) {
                gameObject.transform.FindChild("bg").FindChild("enemy").position = new Vector2(-930, -120 - (sy * new_scale / 2) - 100F); // 位置調整
            } else {
                gameObject.transform.FindChild("bg").FindChild("enemy").position = new Vector2(-780, -120 - (sy * new_scale / 2) - 100F); // 位置調整
            }
        } else {
            // Places the sprite's centre half its scaled height below -120: with sy 400 and scale
            // 0.65, y = -120 - 130 = -250.
            gameObject.transform.FindChild("bg").FindChild("enemy").position = new Vector2(-780, -120 - (sy * new_scale / 2) - 0F);
        }

        gameObject.transform.FindChild("bg").FindChild("enemy").gameObject.SetActive(true);

        // ダメージ初期化
        for (int i = 0; i < damage_total.Length; i++) {
            // Index 0 is the main attack. Indexes 1 to 3 hold partner bonuses and stay 0 when a
            // partner is absent.
            damage_total[i] = new BigInteger(0);
        }

        // コンボ数
        combo_cnt = 1;

        // ダメージ保存
        damage_total[0] = BigInteger.Parse("0");

        // コンボ発動仲間のダメージ.
        if (kbn2 >= 0) {
            // A negative kbn means no partner. Each present partner adds one to combo_cnt and
            // records its index in kbn_w for the bonus-hit lookup in endDeadly2.
            damage_total[1] = Util.byBigInteger(BattleManager.getInstance().getNakamaCltDamage(kbn2), 50f);
            combo_cnt++;
            kbn_w[1] = kbn2;
        }
        if (kbn3 >= 0) {
            damage_total[2] = Util.byBigInteger(BattleManager.getInstance().getNakamaCltDamage(kbn3), 50f);
            combo_cnt++;
            kbn_w[2] = kbn3;
        }
        if (kbn4 >= 0) {
            damage_total[3] = Util.byBigInteger(BattleManager.getInstance().getNakamaCltDamage(kbn4), 50f);
            combo_cnt++;
            kbn_w[3] = kbn4;
        }

        // ダメージ保存
        damage = BigInteger.Parse("0");

        // トータルダメージを非表示にしておく.
        gameObject.transform.FindChild("Canvas").FindChild("total_damage").FindChild("total").gameObject.SetActive(false);
        gameObject.transform.FindChild("Canvas").FindChild("total_damage").FindChild("damage").gameObject.SetActive(false);
        // Both total labels are hidden here and revealed on the first showDamage call.
        gameObject.transform.FindChild("Canvas").FindChild("orver_kill").gameObject.SetActive(false);

        // 仲間に攻撃ボイス
        BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(nakama_kbn + 1) + 1] = 1;
        BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(nakama_kbn + 1) + 2] = 1;
        BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(nakama_kbn + 1) + 3] = 1;

        // 仲間.
        GameObject nakama = Instantiate<GameObject>(nakama_def[nakama_kbn]);
        nakama.transform.SetParent(gameObject.transform.FindChild("Canvas"), false);
    }

    /// <summary>
    /// Moves the background.
    /// </summary>
    /// <param name="w_time">W time.</param>
    /// <param name="w_x">W x.</param>
    /// <param name="w_y">W y.</param>
    public void moveBg(float w_time, int w_x, int w_y) {
        // Moves the background relative to where it is by (w_x, w_y) over w_time seconds.
        iTween.MoveBy(gameObject.transform.FindChild("bg").gameObject, iTween.Hash("time", w_time, "x", w_x, "y", w_y));
    }

    /// <summary>
    /// Shows the flash.
    /// </summary>
    /// <param name="s">S.</param>
    /// <param name="e">The alpha component.</param>
    public void showFlash(float s, float e) {
        GameObject flash = Instantiate<GameObject>(flash_def);
        flash.transform.SetParent(gameObject.transform, false);
        // Draws on the "Deadly" sorting layer at order 1000, in front of lower-ordered sprites on
        // that layer.
        flash.GetComponent<SpriteRenderer>().sortingLayerName = "Deadly";
        flash.GetComponent<SpriteRenderer>().sortingOrder = 1000;
        flash.GetComponent<Flash>().startFlash(s, e);
    }

    /// <summary>
    /// 敵のオブジェクトを返す.
    /// </summary>
    /// <returns>The enemy object.</returns>
    public GameObject getEnemyObj() {
        return gameObject.transform.FindChild("bg").FindChild("enemy").gameObject;
    }

    /// <summary>
    /// ダメージ表示.
    /// </summary>
    /// <param name="wdamage">Wdamage.</param>
    /// <param name="pos">キャンバス.</param>
    public void showDamage(BigInteger wdamage, Vector2 pos) {

        GameObject obj = Instantiate(damage_def);
        obj.transform.SetParent(gameObject.transform.FindChild("Canvas"), false);
        // Each hit spawns its own popup, so several can be on screen at once.
        obj.GetComponent<DeadlyDamage>().showDamage(BattleManager.getInstance().getNumber(wdamage), pos);

        if (!gameObject.transform.FindChild("Canvas").FindChild("total_damage").FindChild("total").gameObject.activeSelf) {
            gameObject.transform.FindChild("Canvas").FindChild("total_damage").FindChild("total").gameObject.SetActive(true);
            gameObject.transform.FindChild("Canvas").FindChild("total_damage").FindChild("damage").gameObject.SetActive(true);
        }

        // Running total that is later passed to BattleManager.endDeadly. hit_cnt counts calls
        // here, so three calls show "3HIT".
        damage = damage + wdamage;
        gameObject.transform.FindChild("Canvas").FindChild("total_damage").FindChild("damage").GetComponent<TextMeshProUGUI>().text = BattleManager.getInstance().getNumber(damage);
        hit_cnt++;

        gameObject.transform.FindChild("Canvas").FindChild("bai").FindChild("combo").gameObject.GetComponent<TextMeshProUGUI>().text = hit_cnt + "HIT";
    }

    /// <summary>
    /// Gamens the shake.
    /// </summary>
    /// <param name="t">T.</param>
    /// <param name="c">Character.</param>
    public void gamenShake(float t, int c) {
        iTween.ShakePosition(gameObject, iTween.Hash("time", t, "x", c, "y", c));
    }

    /// <summary>
    /// 終了.
    /// </summary>
    public void endDeadly() {
        // Runs as a coroutine so the tally can pause between steps.
        StartCoroutine(endDeadly2());
    }

    /// <summary>
    /// End deadly2.
    /// </summary>
    IEnumerator endDeadly2() {
        yield return new WaitForSeconds(1f);

        bool flg = false;
        // combo_cnt is 1 plus one for each present partner, so the loop runs that many times,
        // reading slots 1 to combo_cnt - 1 of kbn_w and damage_total in order.
        for (int i = 2; i <= combo_cnt; i++) {

            flg = true;

            // 倍率.
            int w = 0;
            // Each partner index maps to a fixed number of bonus hits, and an index outside 0 to
            // 13 adds none. For example, index 5 adds 42, so 10 hits become 52.
            if (kbn_w[i - 1] == 0) { // 毬萌え
                w = 16;
            } else if (kbn_w[i - 1] == 1) { // 剣美
                w = 17;
            } else if (kbn_w[i - 1] == 2) { // 彩花
                w = 21;
            } else if (kbn_w[i - 1] == 3) { // MAKI
                w = 12;
            } else if (kbn_w[i - 1] == 4) { // 笙子
                w = 28;
            } else if (kbn_w[i - 1] == 5) { // 鈴音
                w = 42;
            } else if (kbn_w[i - 1] == 6) { // さくら
                w = 1;
            } else if (kbn_w[i - 1] == 7) { // 雨衣
                w = 24;
            } else if (kbn_w[i - 1] == 8) { // 彩加
                w = 20;
            } else if (kbn_w[i - 1] == 9) { // AN
                w = 20;
            } else if (kbn_w[i - 1] == 10) { // さくら
                w = 25;
            } else if (kbn_w[i - 1] == 11) { // 蛍ちゃん
                w = 20;
            } else if (kbn_w[i - 1] == 12) { // しろえちゃん
                w = 50;
            } else if (kbn_w[i - 1] == 13) { // エメットちゃん
                w = 46;
            }

            hit_cnt += w;
            gameObject.transform.FindChild("Canvas").FindChild("bai").FindChild("combo").gameObject.GetComponent<TextMeshProUGUI>().text = hit_cnt + "HIT";

            BattleManager.getInstance().showEffect(new Vector2(-160, -380), 6f, "Deadly");
            BattleManager.getInstance().showEffect(new Vector2(-160, -380), 6f, "Deadly");
            // Adds the partner damage stored in startDeadly.
            damage = damage + damage_total[i - 1];
            gameObject.transform.FindChild("Canvas").FindChild("total_damage").FindChild("damage").GetComponent<TextMeshProUGUI>().text = BattleManager.getInstance().getNumber(damage);
            gamenShake(0.1F, 30);
            BattleManager.getInstance().playSe(4, 2);
            // Waits 0.2 s between partners.
            yield return new WaitForSeconds(0.2f);
        }

        // Waits an extra second only if at least one partner was tallied.
        if (flg) {
            yield return new WaitForSeconds(1f);
        }

        // Strictly greater, so damage exactly equal to max HP is not overkill.
        orver_kill = damage > BattleManager.getInstance().getEnemyMaxHp();

        // 表示を消す.
        gameObject.transform.FindChild("bg").gameObject.SetActive(false);
        gameObject.transform.FindChild("Canvas").FindChild("total_damage").FindChild("total").gameObject.SetActive(false);
        gameObject.transform.FindChild("Canvas").FindChild("total_damage").FindChild("damage").gameObject.SetActive(false);
        gameObject.transform.FindChild("Canvas").FindChild("bai").FindChild("combo").gameObject.SetActive(false);
        gameObject.transform.FindChild("Canvas").FindChild("orver_kill").gameObject.SetActive(false);

        // Taps are turned back on before BattleManager.endDeadly receives the result.
        BattleManager.getInstance().setTapFlg(true);

        // At tutorial step 8, advances to 9 and starts the next tutorial with 1f.
        if (BattleManager.getInstance().getSaveData().tyutori_no == 8) { // 神様チュートリアルの終了
            BattleManager.getInstance().getSaveData().tyutori_no = 9;
            BattleManager.getInstance().startTyutori3(1f);
        }

        BattleManager.getInstance().setGamenMode(1);
        BattleManager.getInstance().endDeadly(damage, orver_kill);

        // Removes the whole sequence object once the result has been handed over.
        Destroy(gameObject);
    }

    /// <summary>
    /// ブラックフィード画像を白くする.
    /// </summary>
    public void gamenSiro() {
        // Turns the Canvas child "Image" opaque white.
        transform.FindChild("Canvas").FindChild("Image").GetComponent<Image>().color = new Color(1, 1, 1, 1);
    }
}
