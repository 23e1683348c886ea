/*
 * Plays the opening of the gatya sequence: a black bg child fades in, two clouds are spawned, the
 * whole object zooms slowly to 1.2, and after half a second the start object is attached as a
 * child while bg fades back out. showGatyaChance spawns the chance object and removes this object,
 * children included, three seconds later.
 */
using UnityEngine;
using System.Collections;

public class GatyaMain : MonoBehaviour {

    public GameObject gatya_starat_def;
    public GameObject gatya_chance_def;
    private GameObject gatya_start_obj;

    public GameObject kumo_def;

	// Use this for initialization
	void Start () {
        // Starting at alpha 0 matches the 0 start of fadeBg(0), so bg never shows opaque before
        // the first update.
        gameObject.transform.FindChild("bg").GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
        gameObject.transform.FindChild("bg").gameObject.SetActive(true);
        StartCoroutine(startBg());
	}

    public void showGatyaChance() {
        Instantiate(gatya_chance_def);
        StartCoroutine(delGatyaStart());
    }

    IEnumerator delGatyaStart() {
        yield return new WaitForSeconds(3f);
        Destroy(gameObject);
    }

    IEnumerator startBg() {

        fadeBg(0);
        Instantiate(kumo_def).GetComponent<GatyaKumo>().startAnm(0);
        Instantiate(kumo_def).GetComponent<GatyaKumo>().startAnm(1);
        iTween.ScaleTo(gameObject, iTween.Hash("delay", 0.5f, "time", 2.0f, "x", 1.2f, "y", 1.2f, "easeType", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.5f);
        gatya_start_obj = Instantiate(gatya_starat_def);
        // Passing false keeps the prefab's local position and scale relative to this object, so it
        // follows the 1.2 zoom.
        gatya_start_obj.transform.SetParent(gameObject.transform, false);
        gatya_start_obj.name = "GatyaStart";

        // The 0.3 s fade-in has finished by this point, so the fade-out starts from full alpha.
        fadeBg(1);
    }

    public void fadeBg(int kbn) {
        if (kbn == 0) {
            iTween.ValueTo(gameObject,
            iTween.Hash("from", 0.0f, "to", 1.0f, "time", 0.3f, "onupdate", "fadeValue"));
        } else {
            iTween.ValueTo(gameObject,
            iTween.Hash("from", 1.0f, "to", 0.0f, "time", 0.5f, "onupdate", "fadeValue"));
        }
    }

    /// <summary>
    /// iTween calls this each frame with the current tween value; only alpha changes.
    /// </summary>
    public void fadeValue(float f) {
        gameObject.transform.FindChild("bg").GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, f);
    }

}
