/*
 * Plays a one-shot effect. The object pops from scale 3 down to 1 at (0, 100), then its child
 * over_kill2 appears and grows from 1 to 3 while fading out, and one second later the object
 * destroys itself. The steps chain through iTween oncomplete callbacks, so each begins only after
 * the previous one ends.
 */
using UnityEngine;
using System.Collections;

public class OrverKill : MonoBehaviour {
	void Start(){
		transform.FindChild ("over_kill2").gameObject.SetActive (false);
		this.gameObject.transform.localScale = new Vector2 (3, 3);
		this.gameObject.transform.position = new Vector2 (0, 100);
		iTween.ValueTo (this.gameObject, iTween.Hash ("from", 3.0f, "to", 1.0f, "time", 0.2f, "onupdate", "changeValue", "oncomplete", "changeEnd", "oncompletetarget", this.gameObject));
	}

	public void changeValue(float f){
		this.gameObject.transform.localScale = new Vector2 (f, f);
	}

	public void changeEnd(){
		transform.FindChild ("over_kill2").gameObject.SetActive (true);
		iTween.ValueTo (this.gameObject, iTween.Hash ("from", 1.0f, "to", 0.0f, "time", 0.2f, "onupdate", "changeValue2", "oncomplete", "changeEnd2", "oncompletetarget", this.gameObject));
	}

	public void changeValue2(float f){
		// f falls from 1 to 0, so the scale 3 - 2f goes from 1 to 3 while alpha f goes from 1 to
		// 0.
		transform.FindChild ("over_kill2").transform.localScale = new Vector2 (3 - f * 2, 3 - f * 2);
		transform.FindChild ("over_kill2").GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, f);
	}

	public void changeEnd2(){
		StartCoroutine (killEnd ());
	}

	private IEnumerator killEnd(){
		yield return new WaitForSeconds (1.0f);	
		Destroy (this.gameObject);
	}
}
