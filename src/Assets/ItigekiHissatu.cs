/*
 * Plays a timed battle cutscene. It turns off BattleManager's tap and attack flags, loops a
 * background sprite animation, and plays a sound and a voice. A chain of iTween callbacks moves
 * the chara child down, then up, then starts itigekiAnm. That coroutine swaps to the Bg child,
 * spawns itigeki_def, calls shopItigeki, fades Bg out and destroys this object.
 */
using UnityEngine;
using System.Collections;

public class ItigekiHissatu : MonoBehaviour {

	public Sprite[] bg_sprite;
	public GameObject itigeki_def;

	// Use this for initialization
	void Start () {
		BattleManager.getInstance().setTapFlg(false);
		BattleManager.getInstance().setAttackFlg(false);

		StartCoroutine("bgAnm");
		StartCoroutine("voiceStart");
		
		iTween.MoveTo(transform.FindChild("chara").gameObject, iTween.Hash(
			"delay",1.0f,
			"time",1.0f,
			"y",-270,
			"oncompletetarget",gameObject,
			"oncomplete","charaMove1"
			));
	}

	IEnumerator voiceStart(){
		yield return new WaitForSeconds(0.6f);
		BattleManager.getInstance().playSe(50,2);
		yield return new WaitForSeconds(0.2f);
		BattleManager.getInstance().playVoice(2,0,Util.getKyaraVoiceStartNo(0)+11,2);
		// Marks the same voice index just played (start number plus 11) with 1 in the save data.
		BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(0)+11] = 1;
	}


	IEnumerator bgAnm(){
		// Cycles the sprites every 0.05 s with no exit of its own; itigekiAnm ends it by name,
		// which works because it was started by string.
		while(true){
			for(int i=0;i<bg_sprite.Length;i++){
				transform.FindChild("Bg2").GetComponent<SpriteRenderer>().sprite = bg_sprite[i];
				yield return new WaitForSeconds(0.05f);
			}
		}
	}

	/// <summary>
	/// Runs when Start's tween finishes, 2 s in (1 s delay plus 1 s move).
	/// </summary>
	public void charaMove1(){
		iTween.MoveTo(transform.FindChild("chara").gameObject, iTween.Hash(
			"delay",0.1f,
			"time",0.5f,
			"y",800,
			"easeType",iTween.EaseType.easeInBack,
			"oncompletetarget",gameObject,
			"oncomplete","charaMove2"
			));
	}
	public void charaMove2(){
		StartCoroutine("itigekiAnm");
	}

	IEnumerator itigekiAnm(){
		yield return new WaitForSeconds(0.5f);
		StopCoroutine("bgAnm");

		transform.FindChild("Bg").gameObject.SetActive(true);
		transform.FindChild("Bg2").gameObject.SetActive(false);
		transform.FindChild("chara").gameObject.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		BattleManager.getInstance().playSe(8,2);
		BattleManager.getInstance().playVoice(2,0,Util.getKyaraVoiceStartNo(0)+5,2);
		Instantiate(itigeki_def);


		yield return new WaitForSeconds(0.5f);
		BattleManager.getInstance().shopItigeki();


		// No oncompletetarget is given, so fadeAnm and fadeEnd are called on this gameObject.
		iTween.ValueTo(gameObject, 
			iTween.Hash("time",0.5f
				,"from",1.0f
				,"to",0.0f
				,"onupdate","fadeAnm"
				,"oncomplete","fadeEnd"
				));
	}

	public void fadeAnm(float f){
		// Bg is tinted black with alpha f, which goes from 1 to 0 over 0.5 s.
		transform.FindChild("Bg").GetComponent<SpriteRenderer>().color = new Color(0,0,0,f);
	}
	public void fadeEnd(){
		Destroy(gameObject);
	}
}
