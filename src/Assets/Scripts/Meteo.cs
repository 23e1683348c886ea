/*
 * Flies a looping meteor animation diagonally onto a target point, then swaps to a one-shot impact
 * animation that plays a sound, shows a damage popup and destroys the object. iTween's oncomplete
 * hands control from the flight to showImpack. Neither frame delay is divided by BattleManager's
 * anm_speed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Meteo : MonoBehaviour {
	public Sprite[] meteo_sp;
	public Sprite[] impact_sp;
	/// <summary>
	/// Offset added to both x and y of the target to get the start point, so the flight is a
	/// 45-degree line.
	/// </summary>
	public float move_cnt;
	public float move_time;
	public float anm_speed1;
	public float anm_speed2;

	// Use this for initialization
	void Start () {
		
	}
	
	public void startAnm(Vector2 pos) {
		// Started by name so that StopCoroutine("startAnm1") in showImpack can end its endless
		// loop.
		StartCoroutine("startAnm1");
		this.gameObject.transform.position = new Vector2(pos.x+move_cnt,pos.y+move_cnt);
		iTween.MoveTo ( gameObject, iTween.Hash("time", move_time, "x", pos.x, "y", pos.y,"easeType", iTween.EaseType.linear,"oncomplete","showImpack","oncompletetarget",this.gameObject));
	}

	private IEnumerator startAnm1() {
		while(true) {
			for(int a=0; a<meteo_sp.Length; a++) {
				this.gameObject.GetComponent<SpriteRenderer>().sprite = meteo_sp[a];
				yield return new WaitForSeconds(anm_speed1);
			}
		}
	}
	public void showImpack() {
		StopCoroutine("startAnm1");
		StartCoroutine("startAnm2");
	}
	
	private IEnumerator startAnm2() {
		this.gameObject.transform.rotation = Quaternion.Euler(0,0,0);
		// Shifts the impact sprite 40 left and 90 down, scaled by localScale; at scale 2 that is
		// 80 left and 180 down.
		this.gameObject.transform.position = new Vector2(this.gameObject.transform.position.x-40*this.gameObject.transform.localScale.x,this.gameObject.transform.position.y-90*this.gameObject.transform.localScale.y);

		BattleManager.getInstance().playSe(20,1);
        // Both damage values go through Util.byBigInteger with 10, and the popup lands about 200
        // units above the impact, jittered by up to ±64 on each axis.
        BattleManager.getInstance().showDamage3(Util.byBigInteger(BattleManager.getInstance().getHimeDamage(),10),Util.byBigInteger(BattleManager.getInstance().getHimeDamageCoin(),10),new Vector2(this.gameObject.transform.position.x+Random.Range(-64,64),this.gameObject.transform.position.y+200+Random.Range(-64,64)));
		for(int a=0; a<impact_sp.Length; a++) {
			this.gameObject.GetComponent<SpriteRenderer>().sprite = impact_sp[a];
			yield return new WaitForSeconds(anm_speed2);
		}

		// Destroys the object only after every impact frame has shown.
		GameObject.Destroy(this.gameObject);
	}
}
