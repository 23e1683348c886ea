/*
 * Drives one enemy on the field. setEnemy builds a new enemy whose HP grows 10% per battle,
 * setEnemy2 restores one from saved HP, and both go through showEnemy, which sets the sprite and
 * plays a scale-in. setDamage lowers HP and reports it to the battle manager. At zero, downEnemy
 * drops rewards, moves on to the next enemy, may start tutorial or story steps, and fades the
 * object out before destroying it. mode goes from show to normal when the scale-in ends, and to
 * down on defeat or removal, and an enemy in down takes no damage.
 */
using UnityEngine;
using BigInteger = System.Numerics.BigInteger;

// 敵
public class Enemy : MonoBehaviour
{
	public int mode;				// 1:出現中 2:攻撃できる 3:ダウン
	public BigInteger hp;			// 今のHP
	private BigInteger hp_max;		// 最大HP
	private int boss_flg;			// 0:雑魚 1:ボス 2:章のボス

	public Sprite[] enemy_sp;		// 雑魚の画像
	public Sprite[] boss_sp;		// ボスの画像
	public Sprite[] big_boss_sp;	// 章のボスの画像(章の番号)

	void Start()
	{
	}

	// 新しい敵
	public void setEnemy(int stage_no, int battle_no, int boss_flg)
	{
		int kbn;
		if (boss_flg == 2) {
			// Chapter bosses use the story number as the sprite index, which showEnemy wraps with
			// a modulo over big_boss_sp.
			kbn = Util.getStoryNo(stage_no);
		} else if (boss_flg == 1) {
			kbn = Random.Range(0, boss_sp.Length);
		} else {
			kbn = Random.Range(0, enemy_sp.Length);
		}

		// HP:1000 × 1.1^(戦闘数-1)、ボス5倍、章のボス10倍
		int n = (stage_no - 1) * 10 + battle_no - 1;
		// The powers stay exact in BigInteger and only the final division truncates. Example:
		// stage 1 battle 3 gives n = 2 and 1000 × 121 / 100 = 1210 HP, or 6050 for a boss.
		BigInteger whp = 1000 * BigInteger.Pow(11, n) / BigInteger.Pow(10, n);
		if (boss_flg == 1) {
			whp *= 5;
		} else if (boss_flg == 2) {
			whp *= 10;
		}

		showEnemy(kbn, whp, whp, boss_flg);
		BattleManager.getInstance().setEnemyMaxHp(hp_max);
		BattleManager.getInstance().setEnemyHp(hp);
		BattleManager.getInstance().setHp(hp, hp_max);
	}

	// セーブから敵を戻す
	public void setEnemy2(int enemy_kbn, int stage_no, int battle_no, int boss_flg)
	{
		SaveData save_data = BattleManager.getInstance().getSaveData();
		// Saved HP values are strings and are parsed back to BigInteger here.
		showEnemy(enemy_kbn, BigInteger.Parse(save_data.hp), BigInteger.Parse(save_data.hp_max), boss_flg);
	}

	private void showEnemy(int kbn, BigInteger whp, BigInteger whp_max, int wboss_flg)
	{
		hp = whp;
		hp_max = whp_max;
		boss_flg = wboss_flg;
		// The sprite index is written to save data so a later restore can show the same look.
		BattleManager.getInstance().getSaveData().enemy_kbn = kbn;

		Sprite[] sp = enemy_sp;
		float scale = 1f;
		if (boss_flg == 1) {
			sp = boss_sp;
			scale = 1.3f;
		} else if (boss_flg == 2) {
			sp = big_boss_sp;
			scale = 1.5f;
		}
		// The modulo keeps any kbn inside the chosen array.
		GetComponent<SpriteRenderer>().sprite = sp[kbn % sp.Length];

		// 出現
		mode = Const.ENEMY_MODE_SHOW;
		transform.localPosition = new Vector2(Const.ENEMY_POS_X, Const.ENEMY_POS_Y);
		// Starts at zero scale, and showEnd is called when the 0.3 s scale-up ends.
		transform.localScale = new Vector2(0f, 0f);
		iTween.ScaleTo(gameObject, iTween.Hash("time", 0.3f, "x", scale, "y", scale, "easeType", iTween.EaseType.easeOutBack, "oncompletetarget", gameObject, "oncomplete", "showEnd"));
	}

	public void showEnd()
	{
		// Only a showing enemy becomes normal, so an enemy defeated during its scale-in stays
		// down.
		if (mode == Const.ENEMY_MODE_SHOW) {
			mode = Const.ENEMY_MODE_NOMAL;
		}
	}

	public void setDamage(BigInteger dmg)
	{
		// An enemy in down ignores further hits, so downEnemy runs once.
		if (mode == Const.ENEMY_MODE_DOWN) {
			return;
		}
		hp -= dmg;
		if (hp <= 0) {
			hp = 0;
			// 倒せない時は残す
			if (BattleManager.getInstance().enemy_taosenai_flg) {
				// With enemy_taosenai_flg set, HP stops at 1 and downEnemy is never reached.
				hp = 1;
			}
		}
		BattleManager.getInstance().setEnemyHp(hp);
		BattleManager.getInstance().setHp(hp, hp_max);
		if (hp == 0) {
			downEnemy();
		}
	}

	// 倒した
	private void downEnemy()
	{
		mode = Const.ENEMY_MODE_DOWN;
		// Stops any running tween on this object before the fade-out starts.
		iTween.Stop(gameObject);

		BattleManager bm = BattleManager.getInstance();
		Vector2 pos = transform.position;
		bm.playSe(Const.SE_DESTROY, 1);
		bm.showEffect(pos, 4f, Const.LAYER_KBN_EFFECT);

		// コイン(最大HP × 敵コイン倍率%)、リング、宝箱
		int cnt = 5;
		int ring = 0;
		if (boss_flg == 1) {
			cnt = 10;
			ring = 1;
		} else if (boss_flg == 2) {
			cnt = 20;
			ring = 3;
		}
		// Each coin is worth max HP × the enemy coin rate % split over the coin count. Example:
		// max HP 1210 at rate 100 on a normal enemy gives 1210 × 100 / 100 / 5 = 242 per coin, for
		// five coins.
		bm.popCoin(hp_max * bm.getEnemyCoin() / 100 / cnt, cnt, pos);
		if (ring > 0) {
			bm.popRing(ring, pos);
		}
		// Bosses of both kinds always drop a chest, and normal enemies drop one 5% of the time.
		if (boss_flg != 0 || Random.Range(0, 100) < 5) {
			bm.popTakara();
		}

		// 章のボスならストーリーへ
		int story_no = 0;
		if (boss_flg == 2) {
			// The story number is taken from the stage before nextEnemy is called.
			story_no = Util.getStoryNo(bm.getSaveData().stage_no);
		}
		bm.nextEnemy();
		// チュートリアル：最初の敵を倒したら次の説明へ
		if (bm.getSaveData().tyutori_no == 2) {
			bm.getSaveData().tyutori_no = 3;
			bm.startTyutori3(1f);
		}
		// A story starts only when its number is beyond the saved story_no and below STORY_CNT.
		if (story_no > bm.getSaveData().story_no && story_no < Const.STORY_CNT) {
			bm.goStory(story_no);
		}

		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.5f, "onupdate", "setAlpha", "oncomplete", "delEnemy"));
	}

	// ストーリー開始時に消す
	public void fadeDel()
	{
		// Setting down here also blocks damage during the 1 s fade.
		mode = Const.ENEMY_MODE_DOWN;
		iTween.Stop(gameObject);
		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 1f, "onupdate", "setAlpha", "oncomplete", "delEnemy"));
	}

	// リセットで消す時のエフェクト
	public void delEffect()
	{
		// Marks the enemy as down so it takes no more damage, but neither fades nor destroys the
		// object.
		mode = Const.ENEMY_MODE_DOWN;
		BattleManager.getInstance().playSe(Const.SE_DESTROY, 1);
		BattleManager.getInstance().showEffect(transform.position, 4f, Const.LAYER_KBN_EFFECT);
	}

	public void setAlpha(float f)
	{
		GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, f);
	}

	public void delEnemy()
	{
		Destroy(gameObject);
	}

	public BigInteger getMaxHp()
	{
		return hp_max;
	}

	public Sprite getEnemySp()
	{
		return GetComponent<SpriteRenderer>().sprite;
	}
}
