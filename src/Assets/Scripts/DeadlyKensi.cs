/*
 * Plays one special-attack cutscene: after a wait for the screen darkening, the character swaps
 * sprites, dashes off left, reappears from the right while the background and enemy shift, freezes
 * both figures in black under a flash, then strikes once. Start computes damage and launches the
 * startAnm coroutine, which drives every step with timed waits and iTween moves, and at its end
 * calls Deadly.endDeadly before destroying its own object.
 */
using UnityEngine;
using System.Collections;
using BigInteger = System.Numerics.BigInteger;

public class DeadlyKensi : MonoBehaviour {
	public Sprite[] sp;
	public GameObject flash;
	public GameObject effect_def;
	/// <summary>
	/// Set once in Start and passed whole to a single showDamage call, so this one hit carries the
	/// full amount.
	/// </summary>
	public BigInteger damage;
	//瞬間的なフラッシュ効果用
	GameObject flash2;
	// Use this for initialization
	void Start () {
		damage =Util.byBigInteger(BattleManager.getInstance().getNakamaCltDamage(6),50);//ナカマ全体攻撃力の*50
		this.gameObject.transform.position=new Vector2(120,-240);
		this.gameObject.GetComponent<SpriteRenderer>().sprite=sp[0];
		StartCoroutine(startAnm());
	}
	IEnumerator startAnm() {
		yield return new WaitForSeconds(1.0f);//暗転終了待機時間
		BattleManager.getInstance().playVoice(2,7,2,2);
		// Marks the voice just played in the save data's voice_kbn flags; the index is the
		// character's start number plus the same line number passed to playVoice.
		BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(7)+2]=1;
		
		this.gameObject.GetComponent<SpriteRenderer>().sprite=sp[2];
		yield return new WaitForSeconds(1.1f);
		this.gameObject.GetComponent<SpriteRenderer>().sprite=sp[3];
		BattleManager.getInstance().playSe(25,2);
		iTween.MoveBy(this.gameObject,iTween.Hash("time",0.5f,"x",-680,"y",0));
		yield return new WaitForSeconds(1.0f);
		this.gameObject.GetComponent<SpriteRenderer>().enabled=false;
		Deadly.getInstanse().getEnemyObj().transform.position=new Vector2(Deadly.getInstanse().getEnemyObj().transform.position.x+160,Deadly.getInstanse().getEnemyObj().transform.position.y);
		Deadly.getInstanse().moveBg(1.0f,600,0);
		iTween.MoveBy(this.gameObject,iTween.Hash("time",1.0f,"x",600,"y",0));
		yield return new WaitForSeconds(1.0f);
		// Snaps to x=660 wherever the hidden move ended, so the following -860 move always lands
		// at x=-200.
		this.gameObject.transform.position=new Vector2(660,this.gameObject.transform.position.y);
		this.gameObject.GetComponent<SpriteRenderer>().enabled=true;
		BattleManager.getInstance().playSe(25,2);
		iTween.MoveBy(this.gameObject,iTween.Hash("time",0.2f,"x",-860,"y",0,"easeType",iTween.EaseType.linear));
		yield return new WaitForSeconds(0.2f);


		BattleManager.getInstance().playSe(35,2);
		// Both sprites stay tinted black for 1.3 seconds while the flash object is up; the white
		// tint set after that wait restores them.
		this.gameObject.GetComponent<SpriteRenderer>().color=new Color32(0,0,0,255);
		Deadly.getInstanse().getEnemyObj().GetComponent<SpriteRenderer>().color=new Color32(0,0,0,255);
		flash2 = Instantiate(flash) as GameObject;
		flash2.transform.position=new Vector2(0,0);

		flash2.transform.localScale=new Vector2(640,1136);
		BattleManager.getInstance().playVoice(2,7,3,2);
		BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(7)+3]=1;
		yield return new WaitForSeconds(1.3f);
		BattleManager.getInstance().playSe(27,2);
		Deadly.getInstanse().gamenShake(0.5f,60);
 		this.gameObject.GetComponent<SpriteRenderer>().color=new Color32(255,255,255,255);
		Deadly.getInstanse().getEnemyObj().GetComponent<SpriteRenderer>().color=new Color32(255,255,255,255);
		Destroy(flash2);
		// A second -860 move carries the figure from x=-200 to about x=-1060 while the damage
		// number shows.
		iTween.MoveBy(this.gameObject,iTween.Hash("time",0.5f,"x",-860,"y",0,"easeType",iTween.EaseType.linear));
		var effect= Instantiate(effect_def) as GameObject;
		effect.transform.position=new Vector2(0,150);
		effect.transform.localScale=new Vector3(3,1,2);
		Deadly.getInstanse().showDamage(damage,new Vector2(0,128));

		yield return new WaitForSeconds(0.5f);
		Deadly.getInstanse().endDeadly();
		Destroy(this.gameObject);
	}
}
