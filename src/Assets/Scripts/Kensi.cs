/*
 * Runs a three-slash attack. startAnm starts a coroutine that changes sprites, repositions the
 * child kage for each pose, and on three frames plays sound 27 and calls startEffect, startEffect2
 * and startEffect3 in that order. Each of those stores its point in its own slot of x and y and,
 * when getEffectKbn() is not 0, starts a SlashCross animation there, passing slot index 0, 1 or 2.
 * Each also starts a coroutine that shows 6 damage 0.1 s later. Before the last slash the unit is
 * moved 200 units left with iTween, and the sequence ends with backJump.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Kensi : Nakama {
	public GameObject  		effect_def;			//エフェクト
	/// <summary>
	/// One slot per slash, so each delayed damage coroutine reads its own point.
	/// </summary>
	private int[] x = new int[3];
	private int[] y = new int[3];

    // Use this for initialization
    void Start () {
	}

    public override void startEffect() {
		// Random.Range(-120,0) yields -120 to -1 and Range(0,100) yields 0 to 99. The point
		// therefore lies 101 to 220 units left of the unit and 0 to 99 above it.
		x[0] = (int)this.gameObject.transform.position.x - 100 + UnityEngine.Random.Range(-120,0);
		y[0] = (int)this.gameObject.transform.position.y + UnityEngine.Random.Range(0,100);
		if(BattleManager.getInstance().getEffectKbn() != 0){
			GameObject prefab = Instantiate(effect_def) as GameObject;
			prefab.GetComponent<SlashCross>().startAnm(new Vector2(x[0],y[0]),0);
		}
		StartCoroutine(effectDelete());
    }
	
	public void startEffect2() {
		x[1] = (int)this.gameObject.transform.position.x - 100 + UnityEngine.Random.Range(-120,0);
		y[1] = (int)this.gameObject.transform.position.y + UnityEngine.Random.Range(0,100);
		if(BattleManager.getInstance().getEffectKbn() != 0){
			GameObject prefab = Instantiate(effect_def) as GameObject;
			prefab.GetComponent<SlashCross>().startAnm(new Vector2(x[1],y[1]),1);
		}
		StartCoroutine(effectDelete2());
	}

	public void startEffect3() {
		// The third slash uses a fixed offset with no random jitter.
		x[2] = (int)this.gameObject.transform.position.x - 100;
		y[2] = (int)this.gameObject.transform.position.y + 60;
		if(BattleManager.getInstance().getEffectKbn() != 0){
			GameObject prefab = Instantiate(effect_def) as GameObject;
			prefab.GetComponent<SlashCross>().startAnm(new Vector2(x[2],y[2]),2);
		}
		StartCoroutine(effectDelete3());
	}

	/// <summary>
	/// This coroutine destroys nothing; it only shows damage, and it is the only one of the three
	/// that adds to addNakamaDeadlyPt.
	/// </summary>
	IEnumerator effectDelete(){
		yield return new WaitForSeconds(0.1f);
		BattleManager.getInstance().addNakamaDeadlyPt(6);
		BattleManager.getInstance().showDamage1(6,0.3f,new Vector2(x[0],y[0]+64));
	}

	IEnumerator effectDelete2(){
		yield return new WaitForSeconds(0.1f);
		BattleManager.getInstance().showDamage1(6,0.3f,new Vector2(x[1],y[1]+64));
	}

	IEnumerator effectDelete3(){
		yield return new WaitForSeconds(0.1f);
		BattleManager.getInstance().showDamage1(6,0.4f,new Vector2(x[2],y[2]+64));
	}

    public override void startAnm() {
       StartCoroutine(startAnm2());
    }
    IEnumerator startAnm2() {

		// kage offsets are written as -10 plus a per-pose amount; the same -10+42 is restored when
		// the attack ends.
		gameObject.transform.FindChild("kage").position = new Vector2(gameObject.transform.position.x-10+42,gameObject.transform.position.y+6);
        yield return new WaitForSeconds(0.5f/BattleManager.getInstance().anm_speed);

        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[0];
        yield return new WaitForSeconds(0.1f/BattleManager.getInstance().anm_speed);

        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[1];
        gameObject.transform.FindChild("kage").position = new Vector2(gameObject.transform.position.x-10+54,gameObject.transform.position.y+6);
        yield return new WaitForSeconds(0.1f/BattleManager.getInstance().anm_speed);

        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[3];
        gameObject.transform.FindChild("kage").position = new Vector2(gameObject.transform.position.x-10+26,gameObject.transform.position.y+6);
        BattleManager.getInstance().playSe(27	,1);
        startEffect();
        yield return new WaitForSeconds(0.1f/BattleManager.getInstance().anm_speed);

        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[4];
        gameObject.transform.FindChild("kage").position = new Vector2(gameObject.transform.position.x-10+0,gameObject.transform.position.y+6);
        yield return new WaitForSeconds(0.1f/BattleManager.getInstance().anm_speed);

        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[5];
        gameObject.transform.FindChild("kage").position = new Vector2(gameObject.transform.position.x-10+18,gameObject.transform.position.y+6);
        BattleManager.getInstance().playSe(27	,1);
        startEffect2();
        yield return new WaitForSeconds(0.1f/BattleManager.getInstance().anm_speed);

        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[6];
        gameObject.transform.FindChild("kage").position = new Vector2(gameObject.transform.position.x-10+24,gameObject.transform.position.y+6);
        yield return new WaitForSeconds(0.1f/BattleManager.getInstance().anm_speed);

        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[3];
        gameObject.transform.FindChild("kage").position = new Vector2(gameObject.transform.position.x-10+26,gameObject.transform.position.y+6);

		// The move takes a fixed 0.1 s that is not scaled by anm_speed, and kage positions set
		// afterwards are based on the moved position.
		iTween.MoveBy(this.gameObject,iTween.Hash("time",0.1f,"x",-200));

        BattleManager.getInstance().playSe(27	,1);
        startEffect3();
        // Longest hold of the sequence: 1.0 s at anm_speed 1, 0.5 s at anm_speed 2.
        yield return new WaitForSeconds(1.0f/BattleManager.getInstance().anm_speed);

        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[0];
        gameObject.transform.FindChild("kage").position = new Vector2(gameObject.transform.position.x-10+42,gameObject.transform.position.y+6);

        backJump();
    }
}
