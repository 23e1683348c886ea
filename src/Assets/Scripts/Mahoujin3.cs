/*
 * Runs sp once from Start. Per-frame delay is the local anm_speed divided by BattleManager's
 * anm_speed, and the object destroys itself after the last frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mahoujin3 : MonoBehaviour {

	public Sprite[] sp;
	public float anm_speed;
	// Use this for initialization
	void Start () {
		StartCoroutine(startAnm());
	}
	
	private IEnumerator startAnm() {
		for(int a=0; a<sp.Length; a++) {
			this.gameObject.GetComponent<SpriteRenderer>().sprite = sp[a];
			yield return new WaitForSeconds(anm_speed/BattleManager.getInstance().anm_speed);
		}
		GameObject.Destroy(this.gameObject);
	}
}
