/*
 * Plays another party member's attack. startAnm2 steps through sprite frames and keeps the child
 * "kage" at a matching offset. On frame 3 it plays the sound and calls startEffect twice, 0.1 s
 * apart (scaled by anm_speed), then returns through backJump. Each startEffect call rolls a fresh
 * random point near the character and may spawn the effect there. Each call also starts
 * effectDelete, which shows damage at the stored point 0.1 s later.
 */
using UnityEngine;
using System.Collections;

public class Meido : Nakama
{
	public GameObject effect_def;

	int x;
	int y;

	void Start()
	{
	}

	public override void startEffect(){
		
		// With the character at (300, 50), x falls in 136..263 and y in 50..177, because integer
		// Random.Range excludes its maximum.
		x = (int)(gameObject.transform.position.x)-100+Random.Range (-64, 64);
		y = (int)(gameObject.transform.position.y)+Random.Range(0,128);

		// A zero effect setting hides only the effect; damage still follows.
		if(BattleManager.getInstance().getEffectKbn()!=0){
			GameObject effect = (GameObject)Instantiate(effect_def);
			effect.transform.position = new Vector2(x,y);
		}

		StartCoroutine (effectDelete());
		
	}

	IEnumerator effectDelete(){

		yield return new WaitForSeconds (0.1f);

		// x and y are read here, after the delay, from the fields startEffect last wrote.
		BattleManager.getInstance ().addNakamaDeadlyPt (0);
		// The damage number appears 64 above the effect point.
		BattleManager.getInstance().showDamage1 (0, 1.0f, new Vector2(x,y+64));

	}

	public override void startAnm(){
		
		StartCoroutine (startAnm2());
		
	}

	/// <summary>
	/// At anm_speed 1 the waits total 2.2 s before backJump.
	/// </summary>
	IEnumerator startAnm2(){
		
		yield return new WaitForSeconds (0.5f/BattleManager.getInstance().anm_speed);

		gameObject.GetComponent<SpriteRenderer> ().sprite = sprites[0];

		yield return new WaitForSeconds (0.1f/BattleManager.getInstance().anm_speed);
		
		gameObject.GetComponent<SpriteRenderer> ().sprite = sprites[1];

		gameObject.transform.FindChild ("kage").position = new Vector2 (gameObject.transform.position.x+38, gameObject.transform.position.y+6);
		
		yield return new WaitForSeconds (0.1f/BattleManager.getInstance().anm_speed);
		
		gameObject.GetComponent<SpriteRenderer> ().sprite = sprites[2];

		gameObject.transform.FindChild ("kage").position = new Vector2 (gameObject.transform.position.x+38, gameObject.transform.position.y+6);
		
		yield return new WaitForSeconds (0.1f/BattleManager.getInstance().anm_speed);
		
		gameObject.GetComponent<SpriteRenderer> ().sprite = sprites[3];

		gameObject.transform.FindChild ("kage").position = new Vector2 (gameObject.transform.position.x+16, gameObject.transform.position.y+6);

		// Two hits in a row, and each call rolls a new random point.
		BattleManager.getInstance ().playSe (17, 1);		
		startEffect ();
		
		yield return new WaitForSeconds (0.1f/BattleManager.getInstance().anm_speed);
		
		BattleManager.getInstance ().playSe (17, 1);
		startEffect ();

		yield return new WaitForSeconds (0.1f/BattleManager.getInstance().anm_speed);
		
		gameObject.GetComponent<SpriteRenderer> ().sprite = sprites[4];

		gameObject.transform.FindChild ("kage").position = new Vector2 (gameObject.transform.position.x+16, gameObject.transform.position.y+6);

		yield return new WaitForSeconds (1.0f/BattleManager.getInstance().anm_speed);
		
		gameObject.GetComponent<SpriteRenderer> ().sprite = sprites[0];

		gameObject.transform.FindChild ("kage").position = new Vector2 (gameObject.transform.position.x+28, gameObject.transform.position.y+6);
		
		yield return new WaitForSeconds (0.2f/BattleManager.getInstance().anm_speed);

		backJump ();
		
	}

}
