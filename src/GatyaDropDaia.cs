/*
 * Runs a one-shot vertical path in world space: from y -740 the object rises to 100, dips to -100,
 * then shoots up to 760, each leg started by the previous tween's oncomplete call.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;

public class GatyaDropDaia : MonoBehaviour {

    // Use this for initialization
    void Start() {
        // Assigning a Vector2 here also sets z to 0.
        gameObject.transform.position = new Vector2(0, -740);
        iTween.MoveTo(
            gameObject,
            iTween.Hash("delay", 0.5f, "time", 0.5f, "y", 100, "easeType", iTween.EaseType.easeOutCubic, "oncomplete", "move2")
        );
    }

    public void move2() {
        iTween.MoveTo(
            gameObject,
            iTween.Hash("delay", 0.1f, "time", 1.0f, "y", -100, "easeType", iTween.EaseType.easeOutCubic, "oncomplete", "move3")
        );
    }

    public void move3() {
        iTween.MoveTo(
            gameObject,
            iTween.Hash("delay", 0.2f, "time", 0.4f, "y", 760, "easeType", iTween.EaseType.easeOutCubic, "oncomplete", "move4")
        );
    }
}
