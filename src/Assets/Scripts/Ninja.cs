/*
 * Plays a party member's attack as a chain of tween callbacks. startAnm2 hops the character
 * up-left. startBunsin then spawns a copy, and a 0.1 s value tween drives changeValue to spread
 * both 32 units apart while they fade out. endChangeValue2 waits, places both at a random point
 * and fades them back in. endChangeValue4 hides the copy and deals two slashes 0.1 s apart, each
 * with an effect, sound and damage number. A MoveBy started there leads to endSlash2, which
 * restores the pose, destroys the copy and calls backJump. The pos and bunsin fields carry state
 * between callbacks, so changeValue needs startBunsin to have set both.
 */
using UnityEngine;
using System.Collections;

public class Ninja : Nakama
{
	public GameObject bunsin_def;
	public GameObject effect_def;
	public GameObject effect_def2;

	public GameObject bunsin;

	/// <summary>
	/// Anchor for changeValue's spread, taken from the character's position in startBunsin.
	/// </summary>
	Vector2 pos;

	int x;
	int y;
	int x2;
	int y2;

	void Start()
	{
	}
	
	public override void startEffect(){

	}

	public void showDamage(Vector2 pos){

		BattleManager.getInstance().showDamage1 (5, 0.5f, pos);

	}

	public override void startAnm(){

		StartCoroutine (startAnm2());

	}
	
	IEnumerator startAnm2(){
		
		yield return new WaitForSeconds (0.5f/BattleManager.getInstance().anm_speed);
		
		gameObject.GetComponent<SpriteRenderer> ().sprite = sprites[0];
		
		gameObject.transform.FindChild ("kage").position = new Vector2 (gameObject.transform.position.x+44, gameObject.transform.position.y+5);
		
		yield return new WaitForSeconds (0.1f/BattleManager.getInstance().anm_speed);
		
		// This tween is not divided by anm_speed; its oncomplete, not this coroutine, starts the
		// next step.
		iTween.MoveBy(gameObject,iTween.Hash("time",0.4f,"x",-100,"y",60,"easeType",iTween.EaseType.easeOutQuad,"oncomplete","startBunsin","oncompletetarget",gameObject));
		
		gameObject.GetComponent<SpriteRenderer> ().sprite = sprites[1];
		
		// Only the child's renderer is hidden during the airborne part; endSlash2 re-enables it.
		gameObject.transform.FindChild ("kage").GetComponent<SpriteRenderer>().enabled = false;

	}

	public void startBunsin(){

		BattleManager.getInstance ().playSe (25, 1);

		pos = gameObject.transform.position;

		bunsin = (GameObject)Instantiate (bunsin_def);
		bunsin.transform.position = gameObject.transform.position;
		
		// f runs from 1 to 0. At f=0.5 the character sits 16 left of pos and the copy 16 right,
		// both half transparent.
		iTween.ValueTo (gameObject, iTween.Hash ("time", 0.1f, "from", 1f, "to", 0f, "onupdate", "changeValue", "oncomplete", "endChangeValue", "oncompletetarget", gameObject));

	}

	public void changeValue(float f){

		// (1-f)*32 is the spread: f=0 puts each 32 from pos and makes both fully transparent.
		gameObject.transform.position = new Vector2 (pos.x - ((1f-f)*32) , pos.y);
		gameObject.GetComponent<SpriteRenderer>().color = new Color (1, 1,1 , f);

		bunsin.transform.position = new Vector2 (pos.x + ((1f-f)*32) , pos.y);
		bunsin.GetComponent<SpriteRenderer>().color = new Color (1, 1,1 , f);

	}

	public void endChangeValue(){

		StartCoroutine (endChangeValue2());

	}

	IEnumerator endChangeValue2(){

		yield return new WaitForSeconds (0.5f);

		// x falls in -20..119 and y in 40..319.
		int x = -180 + Random.Range (160, 300);
		int y = 100 + Random.Range (-60, 220);

		gameObject.GetComponent<SpriteRenderer> ().sprite = sprites[3];
		// Both start fully transparent so the 0-to-1 tween fades them in.
		gameObject.GetComponent<SpriteRenderer>().color = new Color (1, 1,1 , 0);

		gameObject.transform.position = new Vector2 (x-32, y);
		
		bunsin.GetComponent<SpriteRenderer> ().sprite = sprites[3];
		bunsin.GetComponent<SpriteRenderer>().color = new Color (1, 1,1 , 0);

		bunsin.transform.position = new Vector2 (x+32, y);

		iTween.ValueTo (gameObject, iTween.Hash ("time", 0.1f, "from", 0f, "to", 1f, "onupdate", "changeValue", "oncomplete", "endChangeValue3", "oncompletetarget", gameObject));

	}

	public void endChangeValue3(){

		StartCoroutine (endChangeValue4());
		
	}

	IEnumerator endChangeValue4(){

		gameObject.GetComponent<SpriteRenderer> ().sprite = sprites[4];

		// Only the copy's renderer is hidden; the object itself lives until endSlash2 destroys it.
		bunsin.GetComponent<SpriteRenderer>().enabled = false;

		Vector2 pos = gameObject.transform.position;
		GameObject effect = (GameObject)Instantiate (effect_def);
		effect.transform.position = new Vector2 (pos.x-100, pos.y);
		// Random tilt of 0 to 59 degrees.
		effect.transform.rotation = Quaternion.Euler(new Vector3(0f,0f,Random.Range(0,60)));
		
		// The effect object is always created here, and only its renderer follows the effect
		// setting.
		if(BattleManager.getInstance().getEffectKbn()!=0){
			effect.GetComponent<SpriteRenderer>().enabled = true;
		}
		else{
			effect.GetComponent<SpriteRenderer>().enabled = false;
		}
		

		// Deadly points are added once, though two damage numbers follow.
		BattleManager.getInstance ().addNakamaDeadlyPt (5);
		BattleManager.getInstance ().playSe (26, 1);
		showDamage (new Vector2(effect.transform.position.x+64, effect.transform.position.y+74));

		// This tween runs in parallel with the rest of this coroutine; its oncomplete starts
		// endSlash.
		iTween.MoveBy(gameObject,iTween.Hash("time",0.1f,"x",-120,"y",-120,"oncomplete","endSlash","oncompletetarget",gameObject));

		yield return new WaitForSeconds(0.1f);

		// The second slash reuses the same spawn point mirrored with flipX, and its number sits 64
		// left instead of 64 right.
		GameObject effect2 = (GameObject)Instantiate (effect_def);
		effect2.transform.position = new Vector2 (pos.x-100, pos.y);
		effect2.transform.rotation = Quaternion.Euler(new Vector3(0f,0f,Random.Range(0,60)));		
		effect2.GetComponent<SpriteRenderer>().flipX = true;
		
		if(BattleManager.getInstance().getEffectKbn()!=0){
			effect2.GetComponent<SpriteRenderer>().enabled = true;
		}
		else{
			effect2.GetComponent<SpriteRenderer>().enabled = false;
		}
		
		BattleManager.getInstance ().playSe (26, 1);
		showDamage (new Vector2(effect2.transform.position.x-64, effect2.transform.position.y+54));
		
	}

	public void endSlash(){

		StartCoroutine (endSlash2());
		
	}

	IEnumerator endSlash2(){

		yield return new WaitForSeconds(0.1f);

		gameObject.GetComponent<SpriteRenderer> ().sprite = sprites[5];
		
		gameObject.transform.FindChild ("kage").GetComponent<SpriteRenderer>().enabled = true;

		gameObject.transform.FindChild ("kage").position = new Vector2 (gameObject.transform.position.x-44, gameObject.transform.position.y+5);

		yield return new WaitForSeconds(1f/BattleManager.getInstance().anm_speed);

		gameObject.GetComponent<SpriteRenderer> ().sprite = sprites[0];

		// Moves 84 left as the pose returns to frame 0, then restores the child's +44 offset.
		gameObject.transform.position = new Vector2 (gameObject.transform.position.x-84, gameObject.transform.position.y);

		gameObject.transform.FindChild ("kage").position = new Vector2 (gameObject.transform.position.x+44, gameObject.transform.position.y+5);
		
		// A new copy is made by startBunsin on each attack, and this is where it is removed.
		Destroy (bunsin);

		yield return new WaitForSeconds(1f/BattleManager.getInstance().anm_speed);

		backJump ();
	}

}
