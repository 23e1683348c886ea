/*
 * Plays a spell special attack: after the darkening wait the caster winds up, a magic circle
 * appears, the background scrolls, and twenty small blasts land at random points before one final
 * hit. Start sets damage and launches startAnm, which runs the whole sequence with timed waits and
 * ends by calling endDeadly and destroying this object.
 */
using UnityEngine;
using System.Collections;
using BigInteger = System.Numerics.BigInteger;

public class DeadlyMahou : MonoBehaviour {
	public Sprite[] sp;
	public GameObject mahoujin_def;
	public GameObject mahou_1_def;
	public GameObject mahou_2_def;
	public BigInteger damage;
	// Use this for initialization
	void Start () {
		damage = Util.byBigInteger(BattleManager.getInstance().getNakamaCltDamage(2),50);//ナカマ全体攻撃力の*50
		this.gameObject.transform.position=new Vector2(180,-240);
		this.gameObject.GetComponent<SpriteRenderer>().sprite=sp[0];
		StartCoroutine(startAnm());
	}
	IEnumerator startAnm() {
		yield return new WaitForSeconds(1.0f);//暗転終了待機時間
		BattleManager.getInstance().playVoice(2,3,2,2);
		BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(3)+2]=1;
		this.gameObject.GetComponent<SpriteRenderer>().sprite=sp[3];
		yield return new WaitForSeconds(0.1f);
		this.gameObject.GetComponent<SpriteRenderer>().sprite=sp[7];
		yield return new WaitForSeconds(0.5f);
		var mahoujin=Instantiate(mahoujin_def) as GameObject;
		BattleManager.getInstance().playSe(19,2);
		mahoujin.transform.localScale=new Vector2(4,4);
		mahoujin.transform.position=new Vector2(this.gameObject.transform.position.x,this.gameObject.transform.position.y-340);
		mahoujin.GetComponent<SpriteRenderer>().sortingLayerName="Deadly";
		mahoujin.GetComponent<SpriteRenderer>().sortingOrder=1000;
		yield return new WaitForSeconds(1.3f);
		// Steps through sprites 1 to 7 at 0.1 s each, about 0.7 s in all.
		for(int i=1;i<8;i++) {
			this.gameObject.GetComponent<SpriteRenderer>().sprite=sp[i];
			yield return new WaitForSeconds(0.1f);
		}

		yield return new WaitForSeconds(0.2f);
		Deadly.getInstanse().moveBg(1.0f,600,0);
		iTween.MoveBy(this.gameObject,iTween.Hash("time",1.0f,"x",600,"y",0));
		yield return new WaitForSeconds(0.5f);
		var blast2=Instantiate(mahou_2_def) as GameObject;
		blast2.transform.localPosition=new Vector2(-60,100);
		BattleManager.getInstance().playVoice(2,3,3,2);
		BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(3)+3]=1;
		Deadly.getInstanse().gamenShake(3.0f,10);
		// Twenty hits at 0.03 make 0.6 of damage and the final hit at 0.4 makes up the rest, 1.0
		// in total; each number is drawn 128 units above its blast.
		for(int i=0;i<20;i++) {
			BattleManager.getInstance().playSe(20,2);
			var blast=Instantiate(mahou_1_def) as GameObject;
			// Integer Random.Range excludes its maximum, so blasts fall at x from -300 to 219 and
			// y from -200 to 399.
			blast.transform.position=new Vector2(-180+Random.Range(-120,400),100+Random.Range(-300,300));
			Deadly.getInstanse().showDamage(
				Util.byBigInteger(damage,0.03f)
				,new Vector2(blast.transform.position.x,blast.transform.position.y+128));
			yield return new WaitForSeconds(0.1f);
		}
		yield return new WaitForSeconds(1.5f);
		Deadly.getInstanse().gamenShake(0.5f,60);
		BattleManager.getInstance().playSe(20,2);
		// The last number sits above blast2, the large effect spawned before the loop.
		Deadly.getInstanse().showDamage(
				Util.byBigInteger(damage,0.4f)
				,new Vector2(blast2.transform.position.x,blast2.transform.position.y+128));
		yield return new WaitForSeconds(1.0f);
		Deadly.getInstanse().endDeadly();
		Destroy(this.gameObject);
	}
}
