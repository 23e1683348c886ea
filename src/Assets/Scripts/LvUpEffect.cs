/*
 * Plays sprites once at the position passed to startAnm, 0.05 s per frame, so ten sprites last
 * about half a second, then destroys the object.
 */
using UnityEngine;
using System.Collections;

public class LvUpEffect : MonoBehaviour {
	
    public Sprite[] sprites;

	void Start () {
	
	}
    public void startAnm(Vector2 pos) {
        gameObject.transform.position = pos;
        StartCoroutine(startAnm2());
    }

    IEnumerator startAnm2() {
        for (int i = 0; i < sprites.Length; i++) {
            gameObject.GetComponent<SpriteRenderer>().sprite = sprites[i];
            
            yield return new WaitForSeconds(0.05f);
        }

        Destroy(gameObject);
    }
}
