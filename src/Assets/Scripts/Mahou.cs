/*
 * Runs a spell attack. startAnm starts a coroutine that steps through sprites and spawns
 * mahoujin_def under the unit when getEffectKbn() is not 0. Later it plays sound 20 and calls
 * startEffect twice, 0.1 s apart scaled by anm_speed. Each startEffect call picks a random point
 * in a fixed area independent of the unit's position, spawns effect_def there if effects are
 * enabled, and starts showDamage. showDamage waits 0.1 s, then adds 2 to addNakamaDeadlyPt and
 * shows 2 damage. Both calls write the same x and y fields that showDamage reads, and the sequence
 * ends with backJump.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Mahou : Nakama {
    public GameObject	effect_def;			//エフェクト
	private int x;
	private int y;
	public GameObject	mahoujin_def;			//魔法陣
	private GameObject	mahoujin;			//魔法陣

    // Use this for initialization
    void Start () {
	}

    public override void startEffect() {
        // x spans -300 to -61 and y spans -80 to 279, because the int Random.Range excludes its
        // upper bound. For example, draws 20 and -30 give (-160, 70) and a label at (-160, 134).
        x = -180 + UnityEngine.Random.Range(-120,120);
        y = 100 + UnityEngine.Random.Range(-180,180);
		if(BattleManager.getInstance().getEffectKbn() != 0){
			GameObject prefab = Instantiate(effect_def) as GameObject;
			prefab.transform.position = new Vector2(x,y);
		}
		StartCoroutine(showDamage());
    }
   
	IEnumerator showDamage(){
		yield return new WaitForSeconds(0.1f);
		// Runs once per startEffect call, so one attack adds 4 in total.
		BattleManager.getInstance().addNakamaDeadlyPt(2);
		BattleManager.getInstance().showDamage1(2,1,new Vector2(x,y+64));
	}

    public override void startAnm() {
        StartCoroutine(startAnm2());
    }
    IEnumerator startAnm2() {

        yield return new WaitForSeconds(0.5f/BattleManager.getInstance().anm_speed);

        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[0];
        gameObject.transform.FindChild("kage").position = new Vector2(gameObject.transform.position.x-10,gameObject.transform.position.y+8);
        yield return new WaitForSeconds(0.1f/BattleManager.getInstance().anm_speed);

        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[3];
        gameObject.transform.FindChild("kage").position = new Vector2(gameObject.transform.position.x+6,gameObject.transform.position.y+8);
        yield return new WaitForSeconds(0.1f/BattleManager.getInstance().anm_speed);

        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[7];
        BattleManager.getInstance().playSe(19	,1);
		if(BattleManager.getInstance().getEffectKbn() != 0){
			mahoujin = Instantiate(mahoujin_def) as GameObject;
			mahoujin.transform.SetParent(this.gameObject.transform,false);
			// Placed 160 units below the unit after parenting, and drawn one sorting order above
			// it.
			mahoujin.transform.position = new Vector2(this.gameObject.transform.position.x,this.gameObject.transform.position.y-160);
			mahoujin.GetComponent<SpriteRenderer>().sortingOrder = this.gameObject.GetComponent<SpriteRenderer>().sortingOrder+1;
		}
        // Holds sprites[7] for 1 s at anm_speed 1, or 0.5 s at anm_speed 2.
        yield return new WaitForSeconds(1f/BattleManager.getInstance().anm_speed);

        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[3];
        yield return new WaitForSeconds(0.1f/BattleManager.getInstance().anm_speed);

        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[1];
        yield return new WaitForSeconds(0.1f/BattleManager.getInstance().anm_speed);

        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[2];
        yield return new WaitForSeconds(0.1f/BattleManager.getInstance().anm_speed);

        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[4];
        yield return new WaitForSeconds(0.1f/BattleManager.getInstance().anm_speed);

        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[5];
        BattleManager.getInstance().playSe(20	,1);
        // Two volleys, each with sound 20 and a new random point, with one 0.1 s frame between
        // them.
        startEffect();
        yield return new WaitForSeconds(0.1f/BattleManager.getInstance().anm_speed);
        BattleManager.getInstance().playSe(20	,1);
        startEffect();
        yield return new WaitForSeconds(0.1f/BattleManager.getInstance().anm_speed);

        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[6];
        yield return new WaitForSeconds(0.1f/BattleManager.getInstance().anm_speed);

        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[7];
        yield return new WaitForSeconds(1f/BattleManager.getInstance().anm_speed);

        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[0];
        gameObject.transform.FindChild("kage").position = new Vector2(gameObject.transform.position.x-10,gameObject.transform.position.y+8);
        yield return new WaitForSeconds(1f/BattleManager.getInstance().anm_speed);

        backJump();
    }
}
