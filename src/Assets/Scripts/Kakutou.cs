/*
 * Plays a two-hit attack animation for a unit. startAnm runs a coroutine that steps through the
 * sprites frames, moves the child named kage for each pose, plays sounds, and calls startEffect
 * and startEffect2 on two of the frames. Each of those picks a jittered point near the unit and
 * spawns its effect prefab there when getEffectKbn() is not 0. It then starts a coroutine that
 * shows a 3-point damage label 0.1 s later. Animation waits are divided by BattleManager's
 * anm_speed, but the 0.1 s damage delay is not, and the sequence ends by calling backJump.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Kakutou : Nakama {
    public GameObject	effect_def;			//エフェクト

	public GameObject  effect_def2;			//エフェクト
	/// <summary>
	/// Point of the first hit, written by startEffect and read by showDamage when it resumes; the
	/// second hit keeps its own pair in x2 and y2.
	/// </summary>
	private int x;
	private int y;
	private int x2;
	private int y2;

    // Use this for initialization
    void Start () {
	}
	
	public override void startEffect() {
		// Random.Range with ints excludes the upper bound, so the jitter is -64 to 63. For
		// example, a unit at (200, -100) with draws 10 and -20 gives (90, -56), and the label
		// appears at (90, 8).
		x = (int)this.gameObject.transform.position.x - 120 + UnityEngine.Random.Range(-64,64);
		y = (int)this.gameObject.transform.position.y + 64 + UnityEngine.Random.Range(-64,64);

		// The effect prefab is skipped when getEffectKbn() returns 0, but the damage coroutine
		// still runs.
		if(BattleManager.getInstance().getEffectKbn() != 0){
			GameObject prefab = Instantiate(effect_def) as GameObject;
			prefab.transform.position = new Vector2(x,y);
		}
		StartCoroutine(showDamage());
	}

	IEnumerator showDamage(){
		yield return new WaitForSeconds(0.1f);
		// Only the first hit adds to addNakamaDeadlyPt; showDamage2 shows the same 3 without
		// adding.
		BattleManager.getInstance().addNakamaDeadlyPt(3);
		BattleManager.getInstance().showDamage1(3,0.5f,new Vector2(x,y+64));
	}
	
	public void startEffect2() {
		x2 = (int)this.gameObject.transform.position.x - 64 + UnityEngine.Random.Range(-64,64);
		y2 = (int)this.gameObject.transform.position.y + 100 + 32 + UnityEngine.Random.Range(-64,64);

		if(BattleManager.getInstance().getEffectKbn() != 0){
			GameObject prefab = Instantiate(effect_def2) as GameObject;
			prefab.transform.position = new Vector2(x2,y2);
		}
		StartCoroutine(showDamage2());
	}

	IEnumerator showDamage2(){
		yield return new WaitForSeconds(0.1f);
		BattleManager.getInstance().showDamage1(3,0.5f,new Vector2(x2,y2+64));
	}

    public override void startAnm() {
        StartCoroutine(startAnm2());
    }
    IEnumerator startAnm2() {

        // Every animation wait is divided by anm_speed, so at anm_speed 2 this 0.5 s lead-in lasts
        // 0.25 s.
        yield return new WaitForSeconds(0.5f/BattleManager.getInstance().anm_speed);

        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[0];
        yield return new WaitForSeconds(0.1f/BattleManager.getInstance().anm_speed);

        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[1];
        gameObject.transform.FindChild("kage").position = new Vector2(gameObject.transform.position.x-16,gameObject.transform.position.y+5);
        BattleManager.getInstance().playSe(21	,1);
        startEffect();
        yield return new WaitForSeconds(0.1f/BattleManager.getInstance().anm_speed);

        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[2];
        gameObject.transform.FindChild("kage").position = new Vector2(gameObject.transform.position.x-16,gameObject.transform.position.y+5);
        yield return new WaitForSeconds(0.1f/BattleManager.getInstance().anm_speed);

        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[3];
        yield return new WaitForSeconds(0.1f/BattleManager.getInstance().anm_speed);

        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[4];
        gameObject.transform.FindChild("kage").position = new Vector2(gameObject.transform.position.x+2,gameObject.transform.position.y+5);
        BattleManager.getInstance().playSe(22,1);
        startEffect2();
        yield return new WaitForSeconds(0.1f/BattleManager.getInstance().anm_speed);

        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[5];
        yield return new WaitForSeconds(0.1f/BattleManager.getInstance().anm_speed);

        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[0];
        gameObject.transform.FindChild("kage").position = new Vector2(gameObject.transform.position.x-7,gameObject.transform.position.y+5);
        yield return new WaitForSeconds(0.2f/BattleManager.getInstance().anm_speed);

        backJump();
    }
}
