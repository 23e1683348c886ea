/*
 * Plays a one-shot slash animation whose placement depends on kbn. Each sp frame lasts a fixed
 * 0.02 s, not scaled by anm_speed, and the object is destroyed after the last frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SlashCross : MonoBehaviour {
	public Sprite[] sp;
	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// kbn 0 flips horizontally at 3x scale, and kbn 1 also flips vertically. kbn 2 moves 60 left,
	/// tilts -45 degrees and scales 4x. Any other value only unflips x, leaving the scale, the
	/// rotation and flipY as they were.
	/// </summary>
	public void startAnm(Vector2 pos,int kbn) {
		if(kbn == 0) {
			this.gameObject.transform.position = pos;
			this.gameObject.GetComponent<SpriteRenderer>().flipX = true;
			this.gameObject.transform.localScale = new Vector2(3,3);
		}
		else if(kbn == 1) {
			this.gameObject.transform.position = pos;
			this.gameObject.GetComponent<SpriteRenderer>().flipX = true;
			this.gameObject.GetComponent<SpriteRenderer>().flipY = true;
			this.gameObject.transform.localScale = new Vector2(3,3);
		}
		else if(kbn == 2) {
			this.gameObject.transform.position = new Vector2(pos.x-60,pos.y);
			this.gameObject.GetComponent<SpriteRenderer>().flipX = false;
			this.gameObject.transform.rotation = Quaternion.Euler(0, 0, -45);  
			this.gameObject.transform.localScale = new Vector2(4,4);
		}
		else {
			this.gameObject.transform.position = pos;
			this.gameObject.GetComponent<SpriteRenderer>().flipX = false;
		}
		StartCoroutine(startAnm2());
	}
	
	private IEnumerator startAnm2() {
		for(int a=0; a<sp.Length; a++) {
			this.gameObject.GetComponent<SpriteRenderer>().sprite = sp[a];
			yield return new WaitForSeconds(0.02f);
		}
		GameObject.Destroy(this.gameObject);
	}
}
