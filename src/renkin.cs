/*
 * A Nakama whose startAnm plays a timed sprite sequence, spawns two child effects along the way,
 * and ends by calling backJump. Every wait is divided by BattleManager.anm_speed; the base waits
 * add up to 2.5 seconds, so at anm_speed 2 the action lasts 1.25 seconds. After each sprite change
 * the child named kage is moved to an offset that goes with that sprite.
 */
using UnityEngine;
using System.Collections;

public class Renkin : Nakama {

	public GameObject effect_def;
	private GameObject effect;
	public GameObject effect2_def;
	private GameObject effect2;

	void Start()
	{
	}

	public override void startEffect()
	{
		// Each call instantiates a new effect and overwrites the effect field. The effect is drawn
		// one sorting step above this sprite and started at this object's world position.
		effect = Instantiate(effect_def) as GameObject;
		// Passing false as worldPositionStays keeps the prefab's local transform under this
		// object.
		effect.transform.SetParent(gameObject.transform, false);
		effect.GetComponent<SpriteRenderer>().sortingOrder = gameObject.GetComponent<SpriteRenderer>().sortingOrder + 1;
		effect.GetComponent<RenkinEffect1>().startAnm(gameObject.transform.position);
	}

	public void startEffect2()
	{
		// Mirrors startEffect with effect2_def and a Renkineffect2 component; effect2 is also
		// overwritten on each call.
		effect2 = Instantiate(effect2_def) as GameObject;
		effect2.transform.SetParent(gameObject.transform, false);
		effect2.GetComponent<SpriteRenderer>().sortingOrder = gameObject.GetComponent<SpriteRenderer>().sortingOrder + 1;
		effect2.GetComponent<Renkineffect2>().startAnm(gameObject.transform.position);
	}

	public override void startAnm()
	{
		StartCoroutine(startAnm2());
	}

	private IEnumerator startAnm2()
	{
		yield return new WaitForSeconds(0.5f / BattleManager.getInstance().anm_speed);
		gameObject.GetComponent<SpriteRenderer>().sprite = sprites[0];
		gameObject.transform.FindChild("kage").position = new Vector2(gameObject.transform.position.x + 30,gameObject.transform.position.y + 6);

		yield return new WaitForSeconds(0.1f / BattleManager.getInstance().anm_speed);
		gameObject.GetComponent<SpriteRenderer>().sprite = sprites[1];
		gameObject.transform.FindChild("kage").position = new Vector2(gameObject.transform.position.x + 30,gameObject.transform.position.y + 6);

		yield return new WaitForSeconds(0.2f / BattleManager.getInstance().anm_speed);
		gameObject.GetComponent<SpriteRenderer>().sprite = sprites[2];
		gameObject.transform.FindChild("kage").position = new Vector2(gameObject.transform.position.x + 24,gameObject.transform.position.y + 6);

		yield return new WaitForSeconds(0.1f / BattleManager.getInstance().anm_speed);
		gameObject.GetComponent<SpriteRenderer>().sprite = sprites[3];
		gameObject.transform.FindChild("kage").position = new Vector2(gameObject.transform.position.x + 24,gameObject.transform.position.y + 6);

		// The sound and the first effect fire with sprites[3]; the same sound and the second
		// effect follow with sprites[5].
		BattleManager.getInstance().playSe(30,1);
		startEffect();

		yield return new WaitForSeconds(0.5f / BattleManager.getInstance().anm_speed);
		gameObject.GetComponent<SpriteRenderer>().sprite = sprites[4];
		gameObject.transform.FindChild("kage").position = new Vector2(gameObject.transform.position.x,gameObject.transform.position.y + 6);

		yield return new WaitForSeconds(0.1f / BattleManager.getInstance().anm_speed);
		gameObject.GetComponent<SpriteRenderer>().sprite = sprites[5];

		BattleManager.getInstance().playSe(30,1);
		startEffect2();
		gameObject.transform.FindChild("kage").position = new Vector2(gameObject.transform.position.x - 24,gameObject.transform.position.y + 6);

		// The longest hold, 0.8 scaled seconds, comes before the return to sprites[0] and the
		// final wait before backJump.
		yield return new WaitForSeconds(0.8f / BattleManager.getInstance().anm_speed);
		gameObject.GetComponent<SpriteRenderer>().sprite = sprites[0];
		gameObject.transform.FindChild("kage").position = new Vector2(gameObject.transform.position.x + 30,gameObject.transform.position.y + 6);

		yield return new WaitForSeconds(0.2f / BattleManager.getInstance().anm_speed);
		backJump();
	}
}
