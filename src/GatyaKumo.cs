/*
 * Sends a cloud sprite across the screen in one of two variants, then destroys it when the move
 * finishes.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;

public class GatyaKumo : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// Variant 0 flies up-left in 1.5 s, variant 1 is flipped on both axes and flies down-right in
    /// 2.2 s; both grow from scale 2 to 3 in step with the move. Any other value only sets the
    /// scale, so moveEnd never runs.
    /// </summary>
    public void startAnm(int no) {

        transform.localScale = new Vector2(2, 2);
        if (no == 0) {
            // MoveTo targets world coordinates; they match this local start while the cloud has no
            // parent, as when GatyaMain spawns it.
            transform.localPosition = new Vector2(160, 0);
            iTween.MoveTo(gameObject, iTween.Hash("delay", 0.35f, "time", 1.5f, "x", -800, "y", 600, "easeType", iTween.EaseType.linear, "oncomplete", "moveEnd"));
            iTween.ScaleTo(gameObject, iTween.Hash("delay", 0.35f, "time", 1.5f, "x", 3f, "y", 3f, "easeType", iTween.EaseType.linear));
        } else if (no == 1) {
            transform.localPosition = new Vector2(160, 0);
            GetComponent<SpriteRenderer>().flipX = true;
            GetComponent<SpriteRenderer>().flipY = true;
            iTween.MoveTo(gameObject, iTween.Hash("delay", 0.3f, "time", 2.2f, "x", 800, "y", -600, "easeType", iTween.EaseType.linear, "oncomplete", "moveEnd"));
            iTween.ScaleTo(gameObject, iTween.Hash("delay", 0.3f, "time", 2.2f, "x", 3f, "y", 3f, "easeType", iTween.EaseType.linear));          
        }
    }

    public void moveEnd() {
        Destroy(gameObject);
    }
}
