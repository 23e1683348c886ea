/*
 * Throws a sprite along a three-point iTween path from a start position to a random landing point.
 * On arrival it may spawn the effect prefab, plays a sound, hides itself, and 0.1 s later adds 11
 * to BattleManager's deadly points, shows damage at the landing point and destroys itself. When
 * getEffectKbn() is 0, the sprite and prefab stay hidden but the sound and damage still happen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RenkinEffect1 : MonoBehaviour {
	public GameObject effect;
	private int x;
	private int y;
	// Use this for initialization
	void Start () {
		
	}
	
	public void startAnm(Vector2 pos) {
		if(BattleManager.getInstance().getEffectKbn() != 0) {
			this.gameObject.GetComponent<SpriteRenderer>().enabled = true;
		}
		else {
			this.gameObject.GetComponent<SpriteRenderer>().enabled = false;
		}
		this.gameObject.transform.position = pos;
		// Integer Random.Range excludes the maximum, so x falls in [-300, -61] and y in [-80,
		// 279].
		x = -180+Random.Range(-120,120);
		y = 100+Random.Range(-180,180);
		Vector3[]  points;
		points = new Vector3[3];
		points[0] = this.gameObject.transform.position;
		// The control point sits halfway between the start x and the landing x. Example: pos.x 200
		// and x -180 give 10. Its height is Util.getBig of the two y values plus 256.
		points[1] = new Vector2(pos.x-(pos.x-x)/2,Util.getBig(pos.y,y)+256);
		points[2] = new Vector2(x,y);
		// Flight time is 0.6 s divided by anm_speed, so it is 0.3 s at speed 2.
		iTween.MoveTo ( gameObject, iTween.Hash("delay", 0f, "time", 0.6f/BattleManager.getInstance().anm_speed, "path", points,"oncomplete","attackEnd","oncompletetarget",this.gameObject,"easeType", iTween.EaseType.linear));
	}
	
	public void attackEnd() {
		if(BattleManager.getInstance().getEffectKbn() != 0) {
			GameObject obj = Instantiate(effect) as GameObject;
			obj.transform.position = this.gameObject.transform.position;
		}
		BattleManager.getInstance().playSe(31,1);
			//被弾
		this.gameObject.GetComponent<SpriteRenderer>().enabled = false;
		StartCoroutine(showDamage());
	}
	
	private IEnumerator showDamage() {
		yield return new WaitForSeconds(0.1f);
		BattleManager.getInstance().addNakamaDeadlyPt(11);
		BattleManager.getInstance().showDamage1(11,0.5f,new Vector2(x,y+64));
		delEffect();
	}
	
	public void delEffect() {
		Destroy(this.gameObject);
	}
}
