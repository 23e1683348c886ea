/*
 * Shows a five-frame effect at the given position and sorting order, advancing every 0.1 s over
 * BattleManager's anm_speed. On frame 1 it calls showDamage1 with 1, 64 units above. When done it
 * deactivates instead of destroying, which keeps the object ready for another startAnm call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SensiEffect1 : MonoBehaviour {
	public Sprite[] effects;
	private int effect_cnt = 5;
	// Use this for initialization
	void Start () {
		
	}
	
	public void startAnm(Vector2 pos,int order) {
		gameObject.GetComponent<SpriteRenderer>().sortingOrder = order;
		gameObject.transform.position = pos;
		gameObject.SetActive(true);
		StartCoroutine(startAnm2());
	}
	
	private IEnumerator startAnm2() {
		gameObject.transform.GetComponent<SpriteRenderer>().sprite = effects[0];
		for(var a =0;a<effect_cnt;a++) {
			gameObject.transform.GetComponent<SpriteRenderer>().sprite = effects[a];
			if(a == 1) {
				BattleManager.getInstance().showDamage1(1,1.0f,new Vector2(this.transform.position.x,this.transform.position.y+64));
			}
			yield return new WaitForSeconds(0.1f/BattleManager.getInstance().anm_speed);
		}
		gameObject.transform.gameObject.SetActive(false);
	}
}
