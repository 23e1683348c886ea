/*
 * Plays a magic special attack: a circle appears under the caster, a charging blast loops for ten
 * animation cycles, a larger blast and screen shake follow, then the background scrolls and an
 * explosion grows and slides while fifty small damage numbers play. Start computes damage and
 * starts startAnm; startAnm spawns the effects and starts damageStart partway through, while a
 * ValueTo tween calls bakuhaAnm each frame to scale the explosion. After a white-out, startAnm
 * destroys the explosion, calls endDeadly and destroys this object.
 */
using UnityEngine;
using System.Collections;
using BigInteger = System.Numerics.BigInteger;

public class DeadlyMadou : MonoBehaviour {
	public Sprite[] sp;
	public GameObject mahoujin_def;
	public GameObject mahou_1_def;
	public GameObject mahou_2_def;
	GameObject blast3;
	GameObject bakuha;
	public GameObject bakuha_def;
	public Sprite[] effect_sp;
	public BigInteger damage;
	// Use this for initialization
	void Start () {
		damage = Util.byBigInteger(BattleManager.getInstance().getNakamaCltDamage(13),50);//ナカマ全体攻撃力の*50
		this.gameObject.transform.position=new Vector2(240,-140);
 		this.gameObject.GetComponent<SpriteRenderer>().sprite=sp[0];
		StartCoroutine(startAnm());
	}
	IEnumerator startAnm() {
		yield return new WaitForSeconds(1.0f);//暗転終了待機時間
		BattleManager.getInstance().playVoice(2,14,2,2);
		BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(14)+2]=1;
		yield return new WaitForSeconds(0.2f);
		this.gameObject.GetComponent<SpriteRenderer>().sprite=sp[0];
		yield return new WaitForSeconds(0.1f);
		this.gameObject.GetComponent<SpriteRenderer>().sprite=sp[1];
		yield return new WaitForSeconds(0.1f);
		this.gameObject.GetComponent<SpriteRenderer>().sprite=sp[2];
		yield return new WaitForSeconds(0.1f);
		this.gameObject.GetComponent<SpriteRenderer>().sprite=sp[3];
		BattleManager.getInstance().playSe(19,2);
		var mahoujin=Instantiate(mahoujin_def) as GameObject;
		// Parented to the Deadly object without keeping its world position, then placed in world
		// space 340 units below the caster and drawn at order 1000 on the Deadly layer.
		mahoujin.transform.SetParent(Deadly.getInstanse().transform,false);
		mahoujin.transform.localScale=new Vector2(4,4);
		mahoujin.transform.position=new Vector2(this.gameObject.transform.position.x,this.gameObject.transform.position.y-340);
		mahoujin.GetComponent<SpriteRenderer>().sortingLayerName="Deadly";
		mahoujin.GetComponent<SpriteRenderer>().sortingOrder=1000;
		yield return new WaitForSeconds(0.4f);
		BattleManager.getInstance().playSe(37,2);
		var blast=Instantiate(mahou_1_def) as GameObject;
		blast.transform.position=new Vector2(-100,40);
		blast.transform.localScale=new Vector2(4,4);
		// Ten cycles of three 0.1-second frames last about 3 seconds; the second voice line fires
		// on the eighth cycle, when i is 7.
		for(int i=0;i<10;i++) {
			this.gameObject.GetComponent<SpriteRenderer>().sprite=sp[4];
			yield return new WaitForSeconds(0.1f);
			this.gameObject.GetComponent<SpriteRenderer>().sprite=sp[5];
			yield return new WaitForSeconds(0.1f);
			this.gameObject.GetComponent<SpriteRenderer>().sprite=sp[6];
			yield return new WaitForSeconds(0.1f);
			if(i==7) {
				BattleManager.getInstance().playVoice(2,14,3,2);
				BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(14)+3]=1;
				}

		}
		this.gameObject.GetComponent<SpriteRenderer>().sprite=sp[1];
		Deadly.getInstanse().gamenShake(0.5f,60);
		BattleManager.getInstance().playSe(34,2);
		var blast2=Instantiate(mahou_2_def) as GameObject;

		blast2.transform.position=new Vector2(-400,40);
		blast2.transform.localScale=new Vector2(4,4);
		blast2.GetComponent<SpriteRenderer>().sortingLayerName="Deadly";
		// Order 1100 draws this blast above the circle's 1000.
		blast2.GetComponent<SpriteRenderer>().sortingOrder=1100;
		Destroy(blast);
		Deadly.getInstanse().showFlash(0,0.2f);
		yield return new WaitForSeconds(0.1f);
		yield return new WaitForSeconds(0.1f);
		yield return new WaitForSeconds(0.4f);
		if(blast2!=null)Destroy(blast2);
		Destroy(mahoujin);
		Deadly.getInstanse().moveBg(1.0f,600,0);
		iTween.MoveBy(this.gameObject,iTween.Hash("time",1.0f,"x",600,"y",0));
		yield return new WaitForSeconds(0.5f);
		BattleManager.getInstance().playSe(38,2);
		bakuha=Instantiate(bakuha_def) as GameObject;
		bakuha.transform.localPosition = new Vector2(-138,-77);
		bakuha.transform.localScale=new Vector2(5,5);
		yield return new WaitForSeconds(1.0f);
		// iTween sends each value from 5 to 14 to bakuhaAnm on this object, so bakuha must already
		// be instantiated before this tween starts.
		iTween.ValueTo(this.gameObject,iTween.Hash("time",2.0f,"from",5.0f,"to",14.0f,"onupdate","bakuhaAnm","easeType",iTween.EaseType.linear,"islocal",true));
		iTween.MoveTo(bakuha.gameObject,iTween.Hash("time",2.0f,"x",-1921,"y",-347,"easeType",iTween.EaseType.linear,"islocal",true));
		yield return new WaitForSeconds(1.0f);
		// Started one second into the two-second explosion tween; startAnm then waits 2 s and 1 s
		// more before destroying this object, which leaves room for damageStart's 50 hits of 0.05
		// s (2.5 s) to finish.
		StartCoroutine(damageStart());
		yield return new WaitForSeconds(2.0f);
		Deadly.getInstanse().gamenSiro();
		yield return new WaitForSeconds(1.0f);
		Destroy(bakuha);
		Deadly.getInstanse().endDeadly();
		Destroy(this.gameObject);
	}
	public void changeValue(float f) {
		blast3.transform.localScale=new Vector2(f,f);
	}
	public void changeValue2(float f) {
		blast3.GetComponent<SpriteRenderer>().color =new Color(1f,1f,1f,f);
	}
	public void bakuhaAnm(float f) {
		bakuha.transform.localScale=new Vector2(f,f);
	}
	public void bakuhaAnm2(float f) {
		bakuha.transform.localPosition=new Vector2(f,-77);
	}
	IEnumerator damageStart() {
		// The factor 0.02 over 50 hits adds up to 1.0 of damage; each number lands at a random
		// point, x from -200 to 49 and y from -300 to 299, since integer Random.Range excludes its
		// maximum.
		for(int i=0;i<50;i++) {
			BattleManager.getInstance().playSe(34,2);
			Deadly.getInstanse().showDamage(
					Util.byBigInteger(damage,0.02f)
					,
				new Vector2(Random.Range(-200,50),Random.Range(-300,300)));
			yield return new WaitForSeconds(0.05f);
		}
	}
}
