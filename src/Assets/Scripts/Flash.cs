/*
 * Raises a sprite's alpha from one value to another in 0.05 s, fades it to zero over 0.3 s, and
 * then destroys it. to_alpha carries the peak value from the first tween to the second.
 */
using UnityEngine;

/// <summary>
/// 画面のフラッシュ(必殺演出).
/// </summary>
public class Flash : MonoBehaviour {

    private float to_alpha;

    void Start() {
    }

    /// <summary>
    /// fromからtoまで明るくして消える.
    /// </summary>
    public void startFlash(float from, float to) {
        to_alpha = to;
        setAlpha(from);
        iTween.ValueTo(gameObject, iTween.Hash("from", from, "to", to, "time", 0.05f, "onupdate", "setAlpha", "oncomplete", "endFlash"));
    }

    public void endFlash() {
        // Starts from to_alpha so the fade continues from where the rise ended.
        iTween.ValueTo(gameObject, iTween.Hash("from", to_alpha, "to", 0f, "time", 0.3f, "onupdate", "setAlpha", "oncomplete", "delFlash"));
    }

    public void setAlpha(float f) {
        GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, f);
    }

    public void delFlash() {
        Destroy(gameObject);
    }
}
