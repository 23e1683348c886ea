/*
 * Base behaviour for a party member on the battle screen; subclasses supply the attack through
 * startAnm and startEffect. startAttack starts taiki, which runs a looping breathing tween, waits,
 * and then either waits again or calls attackJump. The jump tween ends in attackJumpEnd, which
 * calls the subclass startAnm. The subclass finishes with backJump, whose tween ends in
 * backJumpEnd and restarts taiki. Jump paths are three-point arcs that peak 128 above the higher
 * end. Sorting order is recomputed from y after each landing.
 */
using UnityEngine;
using System.Collections;

public class Nakama : MonoBehaviour
{
	public int no;//仲間NO
	public int kbn;//左右位置。　0=左　1=右
	public Sprite[] sprites;

	/// <summary>
	/// Gives only the first wait an extra random 0–2 s, which staggers members that start together.
	/// </summary>
	bool start_flg = true;

	void Start()
	{
		gameObject.transform.localScale = new Vector2 (1, 1);
	}

	public void setStartPos(int wno){//ノーマル

		no = wno;

		// Members 0, 1, 3 and 6 get kbn 0; any other number, including negatives, gets 1, which
		// makes attackJump use getAttackJump2.
		if(wno==0 || wno==1 || wno==3 || wno==6){
			kbn = 0;
		}
		else{
			kbn = 1;
		}

		gameObject.transform.localScale = new Vector2 (1, 1);
		gameObject.transform.position = Util.getRandPosition (new Vector2 (120, 0), 100, 300);
		transform.GetComponent<SpriteRenderer> ().flipX = false;
		// Order is 1000 minus y, so y=100 gives 900 and a character lower on screen draws over a
		// higher one.
		gameObject.GetComponent<SpriteRenderer> ().sortingOrder = 1000-(int)gameObject.transform.position.y;
	}

	public void startAttack(){
		
		StartCoroutine (taiki());

	}
	
	IEnumerator taiki(){
		
		gameObject.transform.FindChild ("kage").gameObject.SetActive (true);

		float w = 0;
		if(start_flg){
			w = Random.Range(0f,2f);
			start_flg = false;
		}

		// A member wait of 2, a random 0.5 and a first-time 1.2 give 3.7 s, which anm_speed 2
		// shortens to 1.85 s.
		float taiki_time = BattleManager.getInstance().getNakamaWait(no)+Random.Range(0f,1f)+w;
		
		breath1 ();
		
		yield return new WaitForSeconds (taiki_time/BattleManager.getInstance().anm_speed);

		// Stopping all tweens on this object ends the breath1/breath2 cycle; the scale is then
		// reset so the jump starts at 1.
		iTween.Stop (gameObject);
		gameObject.transform.localScale = new Vector2 (1, 1);

		// While the story flag is set, the member keeps re-entering the wait and never attacks.
		if(BattleManager.getInstance().getGoStoryFlg()){
			StartCoroutine (taiki());
		}else{
			attackJump ();
		}
		
	}

	public void breath1(){
		// breath1 and breath2 each name the other as oncomplete, so y scale swings between 1.02
		// and 0.98 every 1.2 s (divided by anm_speed) until iTween.Stop.
		iTween.ScaleTo(gameObject, iTween.Hash("delay", 0.0f,"time", 1.2f/BattleManager.getInstance().anm_speed, "y", 1.02F, "easeType", iTween.EaseType.linear,"oncomplete", "breath2","oncompletetarget", gameObject));
	}
	
	public void breath2(){
		iTween.ScaleTo(gameObject, iTween.Hash("delay", 0.0f,"time", 1.2f/BattleManager.getInstance().anm_speed, "y", 0.98F, "easeType", iTween.EaseType.linear,"oncomplete", "breath1","oncompletetarget", gameObject));
	}
	
	public void attackJump(){ // ジャンプ攻撃
		
		gameObject.transform.FindChild ("kage").gameObject.SetActive (false);

		if(kbn == 0){
			iTween.MoveTo(gameObject, iTween.Hash("delay", 0.0f,"time", 0.5f/BattleManager.getInstance().anm_speed, "path", getAttackJump1(gameObject.transform.position), "oncomplete", "attackJumpEnd", "easeType", iTween.EaseType.easeOutCirc));
		}
		else{
			iTween.MoveTo(gameObject, iTween.Hash("delay", 0.0f,"time", 0.5f/BattleManager.getInstance().anm_speed, "path", getAttackJump2(gameObject.transform.position), "oncomplete", "attackJumpEnd", "easeType", iTween.EaseType.easeOutCirc));
		}
	}
	
	public void attackJumpEnd(){ // ジャンプ攻撃
		
		gameObject.transform.FindChild ("kage").gameObject.SetActive (true);
		
		gameObject.GetComponent<SpriteRenderer> ().sortingOrder = 1000 - (int)gameObject.transform.position.y;
		
		// The subclass attack starts only after the jump has landed.
		startAnm ();
		
	}
	
	public virtual void startAnm(){}
	
	public virtual void startEffect(){}
	
	public Vector3[] getAttackJump1(Vector2 pos){

		float x = 0;
		float y = 0;
		
		// Landing x is in -120..-1 and y in -180..219; getAttackJump2 widens this to x -60..219
		// and y -240..279.
		y = 20+Random.Range (-200, 200);
		x = -180 + Random.Range (60, 180);
		
		return getAttackJump (pos, x, y);
	}
	
	public Vector3[] getAttackJump2(Vector2 pos){
		
		float x = 0;
		float y = 0;
		
		y = 20+Random.Range (-260, 260);
		x = -180 + Random.Range (120, 400);
		
		return getAttackJump (pos, x, y);
	}
	
	public Vector3[] getAttackJump(Vector2 pos, float x, float y){

		float x1 = x;
		float y1 = y;
	
		Vector3[] p = new Vector3[3];

		p[0] = new Vector2(pos.x,pos.y);
		// The peak sits halfway across: a jump from (100,0) to (-100,50) peaks at (0,178).
		p[1] = new Vector2(pos.x-((pos.x-x1)/2),getBig(pos.y, y1)+128);
		p[2] = new Vector2(x1,y1);
		
		return p;
	}

	public Vector3[] getBackJump(Vector2 pos){//戻りジャンプの着地先
		
		float x = 0;
		float y = 0;
		
		y = Random.Range (-300, 300);
		// Return landing x is in 80..279 and y in -300..299.
		x = 180 + Random.Range (-100, 100);
		
		Vector3[] p = new Vector3[3];
		
		p[0] = new Vector2(pos.x,pos.y);
		p[1] = new Vector2(pos.x-((pos.x-x)/2),getBig(pos.y, y)+128);
		p[2] = new Vector2(x,y);
		
		return p;                                         
	}

	public void backJump(){//戦闘終了後に戻りジャンプ

		gameObject.transform.FindChild ("kage").gameObject.SetActive (false);

		iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f/BattleManager.getInstance().anm_speed, "path", getBackJump(gameObject.transform.position), "oncomplete", "backJumpEnd", "easeType", iTween.EaseType.easeOutCirc));
	}

	public void backJumpEnd(){//戻りジャンプ終了

		gameObject.GetComponent<SpriteRenderer>().sortingOrder = 1000-(int)gameObject.transform.position.y;
		StartCoroutine (taiki ());
	}

	public int getBig(int a, int b){
		if (a > b) {
			return a;
		}
		return b;
	}
	
	public float getBig(float a, float b){
		if (a > b) {
			return a;
		}
		return b;
	}

}
