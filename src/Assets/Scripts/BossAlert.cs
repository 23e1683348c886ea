/*
 * Shows a boss warning image that fades in and out three times and then hides itself. startAlert
 * picks the image and restarts the blink, so a repeated call begins a fresh cycle.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

// ボス出現の警告
public class BossAlert : MonoBehaviour {

	public Sprite[] alert_sp;	// 0:ボス 1:章のボス

	void Start () {
	}

	public void startAlert(int kbn) {
		gameObject.SetActive(true);
		GetComponent<Image>().sprite = alert_sp[kbn];
		// Stopping by name works because the coroutine was also started by name.
		StopCoroutine("alertAnm");
		StartCoroutine("alertAnm");
	}

	private IEnumerator alertAnm() {
		for (int i = 0; i < 3; i++) {
			iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.3f, "onupdate", "setAlpha"));
			yield return new WaitForSeconds(0.4f);
			iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.3f, "onupdate", "setAlpha"));
			yield return new WaitForSeconds(0.4f);
		}
		gameObject.SetActive(false);
	}

	public void setAlpha(float f) {
		GetComponent<CanvasGroup>().alpha = f;
	}
}
