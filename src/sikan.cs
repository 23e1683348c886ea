/*
 * A Nakama that loops through charge sprites, places a mahoujin child below itself when effects
 * are on, then calls startEffect once before backJump. startEffect picks a point from fixed ranges
 * rather than one offset from this object. About 0.1 seconds later it begins four damages of 8,
 * spaced 0.1 seconds apart, while adding 8 deadly points only once. The scaled waits sum to 3.5
 * seconds at anm_speed 1.
 */
using UnityEngine;
using System.Collections;

public class Sikan : Nakama {

	public GameObject effect_def;
	private int x;
	private int y;
	public GameObject mahoujin_def;
	private GameObject mahoujin;

	void Start()
	{
	}

	public override void startEffect()
	{
		// Integer Random.Range excludes the maximum, so x falls in -300..-61 and y in -80..279.
		// Both are set even when the effect spawn below is skipped.
		x = -180 + Random.Range(-120,120);
		y = 100 + Random.Range(-180,180);
		if(BattleManager.getInstance().getEffectKbn() != 0){
			GameObject wk_trailObj = Instantiate(effect_def) as GameObject;
			wk_trailObj.transform.position = new Vector2(x,y);
		}

		StartCoroutine(showDamage());
	}

	private IEnumerator showDamage()
	{

		// These waits are not divided by anm_speed, so the four hits land at 0.1, 0.2, 0.3 and 0.4
		// seconds at any speed.
		yield return new WaitForSeconds(0.1f);
		BattleManager.getInstance().addNakamaDeadlyPt(8);
		// Each hit is jittered by -64..63 on both axes around (x, y+64).
		BattleManager.getInstance().showDamage1(8,1.0f,new Vector2(x + Random.Range(-64,64),y + 64 + Random.Range(-64,64)));
		yield return new WaitForSeconds(0.1f);
		BattleManager.getInstance().showDamage1(8,1.0f,new Vector2(x + Random.Range(-64,64),y + 64 + Random.Range(-64,64)));
		yield return new WaitForSeconds(0.1f);
		BattleManager.getInstance().showDamage1(8,1.0f,new Vector2(x + Random.Range(-64,64),y + 64 + Random.Range(-64,64)));
		yield return new WaitForSeconds(0.1f);
		BattleManager.getInstance().showDamage1(8,1.0f,new Vector2(x + Random.Range(-64,64),y + 64 + Random.Range(-64,64)));
	}

	public override void startAnm()
	{
		StartCoroutine(startAnm2());
	}

	private IEnumerator startAnm2()
	{
		yield return new WaitForSeconds(0.5f / BattleManager.getInstance().anm_speed);
		gameObject.GetComponent<SpriteRenderer>().sprite = sprites[0];

		yield return new WaitForSeconds(0.1f / BattleManager.getInstance().anm_speed);

		// The mahoujin is spawned only when getEffectKbn is non-zero; the sound below plays either
		// way.
		if(BattleManager.getInstance().getEffectKbn() != 0){
			mahoujin = Instantiate(mahoujin_def) as GameObject;
			mahoujin.transform.SetParent(gameObject.transform, false);
			// Set after parenting, so this is a world position 160 units below this object.
			mahoujin.transform.position = new Vector2(gameObject.transform.position.x,gameObject.transform.position.y - 160);
			mahoujin.GetComponent<SpriteRenderer>().sortingOrder = gameObject.GetComponent<SpriteRenderer>().sortingOrder + 1;
		}

		BattleManager.getInstance().playSe(19,1);

		// Three passes over sprites 1, 2 and 3 take 0.9 scaled seconds. The closing run then plays
		// 1 and 2, swaps in sprites[4] and sprites[5], and fires the effect.
		for(int i = 0;i < 3;++i){
			gameObject.GetComponent<SpriteRenderer>().sprite = sprites[1];

			yield return new WaitForSeconds(0.1f / BattleManager.getInstance().anm_speed);
			gameObject.GetComponent<SpriteRenderer>().sprite = sprites[2];

			yield return new WaitForSeconds(0.1f / BattleManager.getInstance().anm_speed);
			gameObject.GetComponent<SpriteRenderer>().sprite = sprites[3];

			yield return new WaitForSeconds(0.1f / BattleManager.getInstance().anm_speed);
		}

		gameObject.GetComponent<SpriteRenderer>().sprite = sprites[1];

		yield return new WaitForSeconds(0.1f / BattleManager.getInstance().anm_speed);
		gameObject.GetComponent<SpriteRenderer>().sprite = sprites[2];

		yield return new WaitForSeconds(0.1f / BattleManager.getInstance().anm_speed);
		gameObject.GetComponent<SpriteRenderer>().sprite = sprites[4];

		yield return new WaitForSeconds(0.1f / BattleManager.getInstance().anm_speed);
		gameObject.GetComponent<SpriteRenderer>().sprite = sprites[5];

		BattleManager.getInstance().playSe(28,1);
		startEffect();

		// The longest hold, 1.5 scaled seconds, covers the four damage hits before the return to
		// sprites[0].
		yield return new WaitForSeconds(1.5f / BattleManager.getInstance().anm_speed);
		gameObject.GetComponent<SpriteRenderer>().sprite = sprites[0];
		gameObject.transform.FindChild("kage").position = new Vector2(gameObject.transform.position.x - 16,gameObject.transform.position.y + 16);

		yield return new WaitForSeconds(0.2f / BattleManager.getInstance().anm_speed);
		backJump();
	}
}
