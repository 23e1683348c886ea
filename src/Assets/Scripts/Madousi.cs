/*
 * Runs a spell attack. startAnm starts a coroutine that plays a short wind-up, spawns the
 * mahoujin_def prefab under the unit when getEffectKbn() is not 0, loops three sprites seven
 * times, then calls startEffect and holds before backJump. startEffect launches four coroutines at
 * once. Each waits 0.3 s times its index, picks a random point in a fixed area unrelated to the
 * unit's position, and plays sound 34. It then spawns effect_def there if effects are enabled, and
 * 0.1 s later shows 13 damage. Those delays are in unscaled seconds, while the animation waits are
 * divided by anm_speed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Madousi : Nakama {
    public GameObject	effect_def;			//エフェクト
    private GameObject	effect;
	public GameObject	mahoujin_def;			//魔法陣
	private GameObject	mahoujin;			//魔法陣
	/// <summary>
	/// Slot w of x and y belongs to the coroutine with that index, so the four overlapping strikes
	/// never overwrite each other's points.
	/// </summary>
	private int[] x = new int[4]; 
	private int[] y = new int[4]; 

    // Use this for initialization
    void Start () {
	}
	
	public override void startEffect() {
		StartCoroutine(showDamage());
		StartCoroutine(showDamage2());
		StartCoroutine(showDamage3());
		StartCoroutine(showDamage4());
	}
	
	IEnumerator showDamage(){
		int w = 0;
		// The four strikes begin 0.3 s apart: 0, 0.3, 0.6 and 0.9 s after startEffect.
		yield return new WaitForSeconds(0.3f*w);
		// x ranges from -300 to -21 and y from -330 to 29, because the int Random.Range excludes
		// its upper bound. For example, draws 40 and 100 give (-140, -50) and a label at (-140,
		// 14).
		x[w] = -180 + UnityEngine.Random.Range(-120,160);
		y[w] = -150 + UnityEngine.Random.Range(-180,180);
		BattleManager.getInstance().playSe(34	,1);
		if(BattleManager.getInstance().getEffectKbn() != 0){
			GameObject prefab = Instantiate(effect_def) as GameObject;
			prefab.transform.position = new Vector2(x[w],y[w]);
		}

		yield return new WaitForSeconds(0.1f);
		// Only strike 0 adds 13 to addNakamaDeadlyPt; the other three only show damage.
		BattleManager.getInstance().addNakamaDeadlyPt(13);
		BattleManager.getInstance().showDamage1(13,0.25f,new Vector2(x[w],y[w]+64));

	}
	
	IEnumerator showDamage2(){
		int w = 1;
		yield return new WaitForSeconds(0.3f*w);
		x[w] = -180 + UnityEngine.Random.Range(-120,160);
		y[w] = -150 + UnityEngine.Random.Range(-180,180);
		BattleManager.getInstance().playSe(34	,1);
		if(BattleManager.getInstance().getEffectKbn() != 0){
			GameObject prefab = Instantiate(effect_def) as GameObject;
			prefab.transform.position = new Vector2(x[w],y[w]);
		}
		yield return new WaitForSeconds(0.1f);
		BattleManager.getInstance().showDamage1(13,0.25f,new Vector2(x[w],y[w]+64));
		
	}
	
	IEnumerator showDamage3(){
		int w = 2;
		yield return new WaitForSeconds(0.3f*w);
		x[w] = -180 + UnityEngine.Random.Range(-120,160);
		y[w] = -150 + UnityEngine.Random.Range(-180,180);
		BattleManager.getInstance().playSe(34	,1);
		if(BattleManager.getInstance().getEffectKbn() != 0){
			GameObject prefab = Instantiate(effect_def) as GameObject;
			prefab.transform.position = new Vector2(x[w],y[w]);
		}
		yield return new WaitForSeconds(0.1f);
		BattleManager.getInstance().showDamage1(13,0.25f,new Vector2(x[w],y[w]+64));
		
	}
	
	IEnumerator showDamage4(){
		int w = 3;
		yield return new WaitForSeconds(0.3f*w);
		x[w] = -180 + UnityEngine.Random.Range(-120,160);
		y[w] = -150 + UnityEngine.Random.Range(-180,180);
		BattleManager.getInstance().playSe(34	,1);
		if(BattleManager.getInstance().getEffectKbn() != 0){
			GameObject prefab = Instantiate(effect_def) as GameObject;
			prefab.transform.position = new Vector2(x[w],y[w]);
		}
		yield return new WaitForSeconds(0.1f);
		BattleManager.getInstance().showDamage1(13,0.25f,new Vector2(x[w],y[w]+64));
		
	}
	
    public override void startAnm() {
        StartCoroutine(startAnm2());
    }
    IEnumerator startAnm2() {

        yield return new WaitForSeconds(0.5f/BattleManager.getInstance().anm_speed);

        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[0];
        yield return new WaitForSeconds(0.1f/BattleManager.getInstance().anm_speed);

        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[1];
        gameObject.transform.FindChild("kage").position = new Vector2(gameObject.transform.position.x+6,gameObject.transform.position.y+12);
        yield return new WaitForSeconds(0.1f/BattleManager.getInstance().anm_speed);

        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[2];
        gameObject.transform.FindChild("kage").position = new Vector2(gameObject.transform.position.x-8,gameObject.transform.position.y+12);
        yield return new WaitForSeconds(0.1f/BattleManager.getInstance().anm_speed);

        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[3];
        yield return new WaitForSeconds(0.4f/BattleManager.getInstance().anm_speed);
		
		if(BattleManager.getInstance().getEffectKbn() != 0){
			mahoujin = Instantiate(mahoujin_def) as GameObject;
			// SetParent with false keeps the prefab's local transform; the next line then sets the
			// world position 160 units below the unit.
			mahoujin.transform.SetParent(this.gameObject.transform,false);
			mahoujin.transform.position = new Vector2(this.gameObject.transform.position.x,this.gameObject.transform.position.y-160);
			// One above the unit's sorting order, so it draws in front of the unit's sprite.
			mahoujin.GetComponent<SpriteRenderer>().sortingOrder = this.gameObject.GetComponent<SpriteRenderer>().sortingOrder+1;
		}
        BattleManager.getInstance().playSe(19	,1);
        // Seven passes of three 0.1 s frames, which is 2.1 s at anm_speed 1 before the strikes
        // start.
        for(int i=0 ; i<7 ; i++){
            gameObject.GetComponent<SpriteRenderer>().sprite = sprites[4];
            yield return new WaitForSeconds(0.1f/BattleManager.getInstance().anm_speed);

            gameObject.GetComponent<SpriteRenderer>().sprite = sprites[5];
            yield return new WaitForSeconds(0.1f/BattleManager.getInstance().anm_speed);

            gameObject.GetComponent<SpriteRenderer>().sprite = sprites[6];
            yield return new WaitForSeconds(0.1f/BattleManager.getInstance().anm_speed);
        }
        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[1];
        gameObject.transform.FindChild("kage").position = new Vector2(gameObject.transform.position.x+6,gameObject.transform.position.y+12);
        startEffect();
        // This wait is scaled by anm_speed, while the four strikes take a fixed 1.0 s (0.9 s delay
        // plus 0.1 s). Above anm_speed 2 the pose therefore changes before the last label appears.
        yield return new WaitForSeconds(2f/BattleManager.getInstance().anm_speed);

        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[0];
        gameObject.transform.FindChild("kage").position = new Vector2(gameObject.transform.position.x+20,gameObject.transform.position.y+12);
        yield return new WaitForSeconds(1.5f/BattleManager.getInstance().anm_speed);

        backJump();
    }
}
