/*
 * Pulses this object's scale to 0.25 and back to 0.2, taking 0.05 seconds each way. coin_anm_flg
 * makes coinAddAnm ignore calls until anmEnd2 clears the flag at the end of the second tween.
 */
using UnityEngine;

public class CoinImage : MonoBehaviour {

	private bool coin_anm_flg;

	// Use this for initialization
	void Start ()
	{
		coin_anm_flg = false;
	}

	public void coinAddAnm()
	{
		if(!coin_anm_flg){
			coin_anm_flg = true;
			
			iTween.ScaleTo(gameObject,iTween.Hash(
				"time", (float)(0.05f),
				"x",(float)0.25,
				"y",(float)0.25,
				"easeType", iTween.EaseType.linear,
				"oncomplete", "anmEnd1",
				"oncompletetarget", gameObject));
		}
	}

	public void anmEnd1()
	{
		iTween.ScaleTo(gameObject,iTween.Hash(
			"time", (float)(0.05f),
			"x",(float)0.2,
			"y",(float)0.2,
			"easeType", iTween.EaseType.linear,
			"oncomplete", "anmEnd2",
			"oncompletetarget", gameObject));
	}

	public void anmEnd2()
	{
		coin_anm_flg = false;
	}
}
