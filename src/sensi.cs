/*
 * A Nakama whose startAnm plays five sprites with waits scaled by anm_speed, 2.3 seconds at speed
 * 1. It calls startEffect twice, 0.1 scaled seconds apart, and then calls backJump. Each
 * startEffect may spawn an effect; 0.1 seconds later it adds 1 deadly point and shows a damage of
 * 1.
 */
using UnityEngine;
using System.Collections;

public class Sensi : Nakama {

	public GameObject effect_def;
	private int x;
	private int y;

	void Start()
	{
	}

	public override void startEffect()
	{
		if(BattleManager.getInstance().getEffectKbn() != 0){
			// x lands 101 to 160 units left of this object, because Random.Range(-60,0) gives -60
			// to -1. Random.Range(60,60) always yields 60.
			x = (int)gameObject.transform.position.x-100 + Random.Range(-60,0);
			y = (int)gameObject.transform.position.y + Random.Range(60,60);
			GameObject wk_trailObj = Instantiate(effect_def) as GameObject;
			wk_trailObj.transform.position = new Vector2(x,y);
		}

		// Runs even when effects are off; x and y then keep their previous values, so the damage
		// appears at the last spot used.
		StartCoroutine(effectDelete());
	}

	private IEnumerator effectDelete()
	{
		// Unlike the animation waits, this delay is not divided by anm_speed.
		yield return new WaitForSeconds(0.1f);
		BattleManager.getInstance().addNakamaDeadlyPt(1);
		BattleManager.getInstance().showDamage1(1,1.0f,new Vector2(x,y + 64));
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
		gameObject.GetComponent<SpriteRenderer>().sprite = sprites[1];
		gameObject.transform.FindChild("kage").position = new Vector2(gameObject.transform.position.x + 66,gameObject.transform.position.y + 36);

		yield return new WaitForSeconds(0.4f / BattleManager.getInstance().anm_speed);
		gameObject.GetComponent<SpriteRenderer>().sprite = sprites[2];
		gameObject.transform.FindChild("kage").position = new Vector2(gameObject.transform.position.x,gameObject.transform.position.y + 36);

		// The two startEffect calls come on sprites[2] and sprites[3], each with its own sound.
		BattleManager.getInstance().playSe(18,1);
		startEffect();

		yield return new WaitForSeconds(0.1f / BattleManager.getInstance().anm_speed);
		gameObject.GetComponent<SpriteRenderer>().sprite = sprites[3];

		BattleManager.getInstance().playSe(18,1);
		startEffect();

		yield return new WaitForSeconds(0.9f / BattleManager.getInstance().anm_speed);
		gameObject.GetComponent<SpriteRenderer>().sprite = sprites[4];

		yield return new WaitForSeconds(0.1f / BattleManager.getInstance().anm_speed);
		gameObject.GetComponent<SpriteRenderer>().sprite = sprites[0];
		gameObject.transform.FindChild("kage").position = new Vector2(gameObject.transform.position.x + 26,gameObject.transform.position.y + 36);

		yield return new WaitForSeconds(0.2f / BattleManager.getInstance().anm_speed);
		backJump();
	}
}
