/*
 * Scales the object to 0.2 on x and y over 1 s and back, linearly, repeating forever.
 */
using UnityEngine;

public class NakamaCltUp : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
        iTween.ScaleTo(this.gameObject, iTween.Hash("time", 1f, "x", 0.2f, "y", 0.2f, "loopType", iTween.LoopType.pingPong, "easeType", iTween.EaseType.linear));
	}
}
