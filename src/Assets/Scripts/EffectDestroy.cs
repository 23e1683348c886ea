/*
 * Destroys its own GameObject d_time seconds after Start, using a coroutine that waits once and
 * then calls Destroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EffectDestroy : MonoBehaviour {

	public float d_time;

	// Use this for initialization
	void Start () {

		StartCoroutine( destroyObject () );

	}

	IEnumerator destroyObject()
	{
		yield return new WaitForSeconds( d_time );

		Destroy (gameObject);
	}
}
