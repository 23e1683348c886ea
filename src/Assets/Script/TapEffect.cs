/*
 * Reuses one pooled tap marker. Start parks it inactive and off-screen at a tenth of its size.
 * startEffect moves it to the tap, grows it over 0.5 s while fading it out, and completeFade
 * restores the parked state so the object can be reused.
 */
using UnityEngine;

public class TapEffect : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        this.gameObject.SetActive(false);
        this.gameObject.transform.position = new Vector2(1000, 1000);
        this.gameObject.transform.localScale= new Vector2(0.1f,0.1f);
    }

    public void startEffect(Vector2 pos)
    {
        this.gameObject.SetActive(true);
        // Cancels tweens still running from a previous tap, so a rapid re-tap restarts the effect
        // from the new position.
        iTween.Stop(this.gameObject);
        this.gameObject.transform.position = pos;
        iTween.ScaleTo(this.gameObject,
                            iTween.Hash("time", 0.5f,
                                    "x", 1.2f,
                                    "y", 1.2f,
                                    "easeType", "linear",
                                    "oncomplete", "completeFade"
                                        )); ;


        // Fade runs from 0.1 s to 0.4 s, finishing before the 0.5 s scale tween whose completion
        // resets the object.
        iTween.ValueTo(this.gameObject,
                            iTween.Hash("delay", 0.1f,
                                        "time", 0.3f, 
                                        "from", 1.0f, "to", 0.0f,
                                        "easeType", "linear",
             "onUpdate", "updateFade"
                                        ));

    }

    void updateFade(float a)
    {
        this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, a);
    }


    void completeFade()
    {
        this.gameObject.transform.position = new Vector2(1000, 1000);
        this.gameObject.transform.localScale = new Vector2(0.1f, 0.1f);
        // Alpha is set back to 1 here because updateFade leaves it at 0.
        this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1.0f);
        this.gameObject.SetActive(false);
    }
}
