/*
 * Plays one party member's attack. After the inherited jump lands, startAnm2 steps through six
 * sprite frames and moves the child "kage" to a matching offset for each. It calls startEffect on
 * frame 4 and ends by handing control to backJump. startEffect derives x and y from the current
 * position, may spawn the effect, and starts showDamage. showDamage adds deadly points once and
 * then shows five damage numbers 0.2 s apart. The x and y fields carry the position from
 * startEffect into showDamage, so startEffect must run first.
 */
using UnityEngine;
using System.Collections;

public class Makensi : Nakama
{
	public GameObject effect_def;

	GameObject effect;

	/// <summary>
	/// Set by startEffect to the effect spawn point; y is also the base for every damage number
	/// that showDamage places.
	/// </summary>
	int x;
	int y;
	
	void Start()
	{
	}
	
	public override void startEffect(){

		// The int cast truncates toward zero, so a position of (700.9, 300.4) gives x=40 and
		// y=125.
		x = (int)(gameObject.transform.position.x)-660;
		y = (int)(gameObject.transform.position.y)-175;
		
		// A zero effect setting skips only the visual effect; the damage coroutine below still
		// starts.
		if(BattleManager.getInstance().getEffectKbn() != 0){
			effect = (GameObject)Instantiate(effect_def);
			effect.transform.position = new Vector2(x,y);
			// One above this character's order, so the effect draws in front of it.
			effect.GetComponent<SpriteRenderer>().sortingOrder = gameObject.GetComponent<SpriteRenderer>().sortingOrder+1;
		}
		
		StartCoroutine (showDamage());
		
	}

	IEnumerator showDamage(){

		// These waits are not divided by anm_speed, unlike the frame timings in startAnm2.
		yield return new WaitForSeconds (0.1f);

		// Deadly points are added once per attack, not once per hit.
		BattleManager.getInstance ().addNakamaDeadlyPt (7);
		BattleManager.getInstance ().playSe (27, 1);
		// Integer Random.Range excludes its maximum, so each hit lands at an x from -300 to -61
		// and a y from y+104 to y+303.
		BattleManager.getInstance().showDamage1 (7, 0.2f, new Vector2(-180+Random.Range(-120,120),y+64+Random.Range(40,240)));

		yield return new WaitForSeconds (0.2f);

		BattleManager.getInstance ().playSe (27, 1);
		BattleManager.getInstance().showDamage1 (7, 0.2f, new Vector2(-180+Random.Range(-120,120),y+64+Random.Range(40,240)));
		
		yield return new WaitForSeconds (0.2f);
		
		BattleManager.getInstance ().playSe (27, 1);
		BattleManager.getInstance().showDamage1 (7, 0.2f, new Vector2(-180+Random.Range(-120,120),y+64+Random.Range(40,240)));

		yield return new WaitForSeconds (0.2f);
		
		BattleManager.getInstance ().playSe (27, 1);
		BattleManager.getInstance().showDamage1 (7, 0.2f, new Vector2(-180+Random.Range(-120,120),y+64+Random.Range(40,240)));
		
		yield return new WaitForSeconds (0.2f);
		
		BattleManager.getInstance ().playSe (27, 1);
		BattleManager.getInstance().showDamage1 (7, 0.2f, new Vector2(-180+Random.Range(-120,120),y+64+Random.Range(40,240)));
	}

	public override void startAnm(){

		StartCoroutine (startAnm2());

	}

	/// <summary>
	/// At anm_speed 1 the waits add up to 0.5+0.5+1.5+1.0 = 3.5 s before backJump; anm_speed 2
	/// halves every step.
	/// </summary>
	IEnumerator startAnm2(){
		
		yield return new WaitForSeconds (0.5f/BattleManager.getInstance().anm_speed);
		
		gameObject.GetComponent<SpriteRenderer> ().sprite = sprites[0];
		
		// The child is repositioned on every frame because each pose needs its own horizontal
		// offset, which runs from +48 down to -18.
		gameObject.transform.FindChild ("kage").position = new Vector2 (gameObject.transform.position.x+48, gameObject.transform.position.y+5);
		
		yield return new WaitForSeconds (0.1f/BattleManager.getInstance().anm_speed);
		
		gameObject.GetComponent<SpriteRenderer> ().sprite = sprites[1];
		
		gameObject.transform.FindChild ("kage").position = new Vector2 (gameObject.transform.position.x+34, gameObject.transform.position.y+5);
		
		yield return new WaitForSeconds (0.1f/BattleManager.getInstance().anm_speed);
		
		gameObject.GetComponent<SpriteRenderer> ().sprite = sprites[2];
		
		gameObject.transform.FindChild ("kage").position = new Vector2 (gameObject.transform.position.x+20, gameObject.transform.position.y+5);
		
		yield return new WaitForSeconds (0.1f/BattleManager.getInstance().anm_speed);
		
		gameObject.GetComponent<SpriteRenderer> ().sprite = sprites[3];
		
		gameObject.transform.FindChild ("kage").position = new Vector2 (gameObject.transform.position.x-18, gameObject.transform.position.y+5);
		
		yield return new WaitForSeconds (0.1f/BattleManager.getInstance().anm_speed);
		
		gameObject.GetComponent<SpriteRenderer> ().sprite = sprites[4];

		// Damage starts here, on frame 4, while the pose holds for the next 0.1 s.
		startEffect ();
		
		gameObject.transform.FindChild ("kage").position = new Vector2 (gameObject.transform.position.x-18, gameObject.transform.position.y+5);
		
		yield return new WaitForSeconds (0.1f/BattleManager.getInstance().anm_speed);
		
		gameObject.GetComponent<SpriteRenderer> ().sprite = sprites[5];
		
		gameObject.transform.FindChild ("kage").position = new Vector2 (gameObject.transform.position.x-18, gameObject.transform.position.y+5);
		
		yield return new WaitForSeconds (1.5f/BattleManager.getInstance().anm_speed);
		
		// Returns to the first frame and its +48 offset before jumping back.
		gameObject.GetComponent<SpriteRenderer> ().sprite = sprites[0];
		
		gameObject.transform.FindChild ("kage").position = new Vector2 (gameObject.transform.position.x+48, gameObject.transform.position.y+5);
		
		yield return new WaitForSeconds (1.0f/BattleManager.getInstance().anm_speed);

		// Hands control back to Nakama, whose backJump tween ends in backJumpEnd and restarts the
		// wait loop.
		backJump ();
		
	}

}
