/*
 * Bobs the object forever: after 0.1 s it moves 6 units down over 0.5 s, then back up over 0.1 s,
 * and each completion callback starts the other move.
 */
using UnityEngine;

public class Mojiokuri : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
        mojiokuri1();
	}
    public void mojiokuri1() {
        iTween.MoveBy(this.gameObject, iTween.Hash("delay",0.1f,"time", 0.5f, "y", -6, "oncomplete", "mojiokuri2", "oncompletetarget", this.gameObject));
    }
    public void mojiokuri2() {
        iTween.MoveBy(this.gameObject, iTween.Hash("time", 0.1f, "y", 6, "oncomplete", "mojiokuri1", "oncompletetarget", this.gameObject));
    }
}
