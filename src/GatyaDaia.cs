/*
 * Keeps the object bobbing and two child sprites animating for as long as it lives. move1 and
 * move2 call each other through iTween's oncomplete, giving an endless 2-second drift down then
 * up, while two coroutines cycle frames on the children daia and daia2 at different rates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms.GameCenter;

public class GatyaDaia : MonoBehaviour
{

    public Sprite[] daia_sp;
    public Sprite[] daia_sp2;

    /// <summary>
    /// Length of each bob leg; move1 uses it negated and move2 positive, so every round trip ends
    /// where it began.
    /// </summary>
    private int move_size = 20;
    // Use this for initialization
    void Start() {
        move1();

        StartCoroutine("daiaAnm");
        StartCoroutine("daiaAnm2");
    }

    IEnumerator daiaAnm() {
        // daia_sp must hold at least one sprite, because the only yield sits inside the for loop.
        while (true) {
            for (int i = 0; i < daia_sp.Length; i++) {
                gameObject.transform.FindChild("daia").GetComponent<SpriteRenderer>().sprite = daia_sp[i];
                yield return new WaitForSeconds(0.02f);
            }
        }
    }

    IEnumerator daiaAnm2() {
        while (true) {
            for (int i = 0; i < daia_sp2.Length; i++) {
                gameObject.transform.FindChild("daia2").GetComponent<SpriteRenderer>().sprite = daia_sp2[i];
                // At 0.15 s per frame, daia2 cycles much slower than daia at 0.02 s.
                yield return new WaitForSeconds(0.15f);
            }
        }
    }

    public void move1() {
        iTween.MoveBy(gameObject, iTween.Hash(
            "time", 2f,
            "y",-move_size,
            "oncomplete", "move2",
            "easeType", iTween.EaseType.easeInOutCubic));
    }
    public void move2() {
        iTween.MoveBy(gameObject, iTween.Hash("time", 2f, "y", move_size, "oncomplete", "move1", "easeType", iTween.EaseType.easeInOutCubic));
    }

}
