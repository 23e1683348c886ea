/*
 * Shows a text at a position, then over 0.2 seconds raises it 52 units while fading its alpha from
 * 1 to 0, and finally destroys the object.
 */
using UnityEngine;

public class Cointext : MonoBehaviour {

	private float y;

	void Start()
	{
	}

	public void showCoin(string damage,Vector2 pos)
	{
		gameObject.GetComponent<UnityEngine.UI.Text>().text = damage;
		gameObject.transform.position = pos;
		gameObject.SetActive(true);

		y = gameObject.transform.position.y;

		iTween.ValueTo(gameObject,iTween.Hash(
			"time", (float)(0.2f),
			"from", (float)(1.0f),
			"to", (float)(0.0f),
			"easeType", "linear",
			"onUpdate", "updateFade",
			"oncomplete","completeFade"
			));
	}

	/// <summary>
	/// a runs from 1 down to 0; at a=0.5 the text sits 26 units above the y captured in showCoin.
	/// </summary>
	private void updateFade(float a)
	{
		gameObject.transform.position = new Vector2(gameObject.transform.position.x,y + (52 - 52 * a));
		gameObject.GetComponent<UnityEngine.UI.Text>().color = new Color(1.0f,1.0f,1.0f,a);
	}

	private void completeFade()
	{
		Destroy(gameObject);
	}
}
