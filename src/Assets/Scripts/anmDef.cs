using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loops sp from Start with del_time choosing the lifetime. Above 0 destroys after del_time
/// seconds, below 0 destroys after the first full loop, and 0 loops forever. An empty sp destroys
/// the object at once.
/// </summary>
public class anmDef : MonoBehaviour {
	public Sprite[] sp;
	public float anm_speed;
	public float del_time;
	private bool del_flg;
	// Use this for initialization
	void Start () {
		if(sp.Length <=0) {
			GameObject.Destroy(this.gameObject);
			return;
		}
		del_flg = false;
		StartCoroutine(startAnm());
		// Exactly zero starts neither path, so the loop never ends.
		if(del_time > 0) {
			StartCoroutine(delAnm());
		}
		else if(del_time < 0)
		{
			del_flg = true;
		}
	}
	
	private IEnumerator startAnm() {
		while(true) {
			for(int a=0; a<sp.Length; a++) {
				this.gameObject.GetComponent<SpriteRenderer>().sprite = sp[a];
				yield return new WaitForSeconds(anm_speed);
			}
			if(del_flg) {
				GameObject.Destroy(this.gameObject);
			}
		}
	}
	
		private IEnumerator delAnm() {
		yield return new WaitForSeconds(del_time);
		GameObject.Destroy(this.gameObject);
	}
}
