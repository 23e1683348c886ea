/*
 * Places the object at a given position, shows each sprite in anm for 0.02 seconds, then destroys
 * the object; anm needs at least one sprite because anm[0] is read first.
 */
using UnityEngine;
using System.Collections;

public class CoinGetEffect : MonoBehaviour {

	public Sprite[] anm;

	void Start()
	{
	}

	public void startAnm(Vector2 pos)
	{
		transform.position = pos;
		transform.GetComponent<SpriteRenderer>().sprite = anm[0];
		transform.gameObject.SetActive(true);
		StartCoroutine(startAnm2());
	}

	private IEnumerator startAnm2()
	{
		for(int i = 0;i < anm.Length;++i){
			transform.GetComponent<SpriteRenderer>().sprite = anm[i];
			yield return new WaitForSeconds(0.02f);
		}
		Destroy(this.gameObject);
	}
}
