/*
 * Pulses a button between scale 1 and 1.2; reStart stops any running tween and resets the scale so
 * repeated calls don't stack.
 */
using UnityEngine;

// ボタンを目立たせるアニメーション
public class FukkiButtonAnm : MonoBehaviour {

	void Start () {
	}

	public void reStart () {
		gameObject.SetActive(true);
		iTween.Stop(gameObject);
		transform.localScale = new Vector2(1f, 1f);
		iTween.ScaleTo(gameObject, iTween.Hash("time", 0.5f, "x", 1.2f, "y", 1.2f, "loopType", iTween.LoopType.pingPong, "easeType", iTween.EaseType.easeInOutSine));
	}
}
