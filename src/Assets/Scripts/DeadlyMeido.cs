/*
 * Plays a melee special attack on a UI Image, chained through iTween completion callbacks rather
 * than one coroutine: startAnm dashes off, moveEnd1 hides the image and runs anm2 to scroll the
 * background and dash back in, moveEnd2 runs anm3 for the first strike and spin, backJump's path
 * ends in attackRenda for ten rapid slashes, and that path ends in slashAnm for the finishing
 * blow. lastDamage, running beside lastSlash, is the step that calls endDeadly and destroys the
 * object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using BigInteger = System.Numerics.BigInteger;
public class DeadlyMeido : MonoBehaviour {
	public Sprite[] sp;
	public GameObject wind_def;
	public GameObject slash_def;
	public BigInteger damage;
	// Use this for initialization
	void Start () {
		damage = Util.byBigInteger(BattleManager.getInstance().getNakamaCltDamage(0),50);//ナカマ全体攻撃力の*50
		// Centers the pivot so the position set next puts the image's middle at the origin; anm3
		// later moves the pivot for the spin.
		this.gameObject.GetComponent<RectTransform>().pivot=new Vector2(0.5f,0.5f);
		this.gameObject.transform.position=new Vector2(0,0);
 		this.gameObject.GetComponent<Image>().sprite=sp[0];
		StartCoroutine(startAnm());
	}
	IEnumerator startAnm() {
		yield return new WaitForSeconds(1.0f);//暗転終了待機時間
		BattleManager.getInstance().playVoice(2,1,2,2);
		BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(1)+2]=1;
		this.gameObject.GetComponent<Image>().sprite=sp[1];
		yield return new WaitForSeconds(0.1f);
		this.gameObject.GetComponent<Image>().sprite=sp[2];
		yield return new WaitForSeconds(1.5f);
		var wind=Instantiate(wind_def) as GameObject;
		wind.transform.position=new Vector2(-200,0);
		wind.transform.rotation=Quaternion.Euler(0,0,-10);
		this.gameObject.transform.rotation=Quaternion.Euler(0,0,10);
		yield return new WaitForSeconds(0.05f);
		BattleManager.getInstance().playSe(25,2);
		// oncomplete names a method that iTween invokes by message on oncompletetarget, so
		// moveEnd1 must keep this exact name.
		iTween.MoveBy(this.gameObject,iTween.Hash("time",0.2f,"x",-600,"y",300,"oncomplete","moveEnd1","oncompletetarget",this.gameObject));
	}
	public void moveEnd1() {
		gameObject.GetComponent<Image>().enabled=false;
		StartCoroutine(anm2());
	}
	IEnumerator anm2() {
		yield return new WaitForSeconds(0.5f);
		Deadly.getInstanse().moveBg(1.0f,600,0);
		yield return new WaitForSeconds(0.5f);
		this.gameObject.transform.position=new Vector2(600,-100);
		this.gameObject.GetComponent<Image>().enabled=true;
		// Moves from (600,-100) to (0,60) in 0.2 s, then moveEnd2 continues the chain.
		iTween.MoveTo(this.gameObject,iTween.Hash("time",0.2f,"x",0,"y",60,"oncomplete","moveEnd2","oncompletetarget",this.gameObject,"easeType",iTween.EaseType.linear));
		var wind=Instantiate(wind_def) as GameObject;
		wind.transform.position=new Vector2(380,6);
	}
	public void moveEnd2() {
		StartCoroutine(anm3());
	}
	IEnumerator anm3() {
		this.gameObject.transform.rotation=Quaternion.Euler(0,0,0);
		this.gameObject.GetComponent<Image>().sprite=sp[3];
		Deadly.getInstanse().showFlash(0,0.2f);
		// Damage factors in this class sum to 1.0: 0.1 here, ten slashes at 0.05 (0.5) and five
		// final hits at 0.08 (0.4).
		Deadly.getInstanse().showDamage(
			Util.byBigInteger(damage,0.1f)
			,new Vector2(gameObject.transform.position.x-100,gameObject.transform.position.y+100));
		BattleManager.getInstance().playSe(17,2);
		Deadly.getInstanse().gamenShake(0.1f,30);
		yield return new WaitForSeconds(0.1f);
		this.gameObject.GetComponent<Image>().sprite=sp[2];
		// Shifting the pivot off-centre makes the 360-to-0 spin driven through changeRotate turn
		// around that point rather than the middle.
		gameObject.GetComponent<RectTransform>().pivot=new Vector2(0.7f,0.4f);
		iTween.ValueTo(this.gameObject,iTween.Hash("time",0.4f,"from",360f,"to",0f,"onupdate","changeRotate"));
		backJump();
	}
	public void changeRotate(float r) {
		base.gameObject.transform.rotation = Quaternion.Euler(0,0,r);
	}
	/// <summary>
	/// Three-point path: up to 100 right and 256 high, then landing 200 right and 100 below the
	/// start; with no oncompletetarget, iTween calls attackRenda on this same object.
	/// </summary>
	public void backJump() {
		Vector3[] path=new Vector3[3];
		path[0]=base.gameObject.transform.position;
		path[1]=new Vector2(base.gameObject.transform.position.x+100,base.gameObject.transform.position.y+256);
		path[2]=new Vector2(base.gameObject.transform.position.x+200,base.gameObject.transform.position.y-100);

		iTween.MoveTo(base.gameObject,iTween.Hash("time",0.5f,
			"path",path,"oncomplete","attackRenda","easeType",iTween.EaseType.linear));
	}
	public void attackRenda() {
		StartCoroutine(attackRenda2());
	}
	IEnumerator attackRenda2() {
		yield return new WaitForSeconds(0.5f);
		// Each of ten cycles takes 0.2 s; slashes land at x from -204 to -77 and y from -64 to 63,
		// rotated 0 to 59 degrees.
		for(int i=0;i<10;i++) {
			this.gameObject.GetComponent<Image>().sprite=sp[2];
			yield return new WaitForSeconds(0.1f);
			this.gameObject.GetComponent<Image>().sprite=sp[3];
			var slash=Instantiate(slash_def) as GameObject;
			slash.transform.localScale=new Vector2(15,15);
			slash.transform.position=new Vector2(-140+Random.Range(-64,64),Random.Range(-64,64));
			slash.transform.rotation=Quaternion.Euler(0,0,Random.Range(0,60));
			Deadly.getInstanse().showDamage(
				Util.byBigInteger(damage,0.05f)
				,new Vector2(slash.transform.position.x,slash.transform.position.y+100));
			BattleManager.getInstance().playSe(17,2);
			Deadly.getInstanse().gamenShake(0.1f,10);
			yield return new WaitForSeconds(0.1f);

		}
		this.gameObject.GetComponent<Image>().sprite=sp[1];
		Vector3[] path=new Vector3[3];
		path[0]=this.gameObject.transform.position;
		path[1]=new Vector2(this.gameObject.transform.position.x-64,this.gameObject.transform.position.y+256);
		path[2]=new Vector2(this.gameObject.transform.position.x-80,this.gameObject.transform.position.y+256);
		iTween.MoveTo(this.gameObject,iTween.Hash("time",0.5f,
			"path",path,"oncomplete","slashAnm","easeType",iTween.EaseType.easeOutCirc));

		BattleManager.getInstance().playVoice(2,1,3,2);
		BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(1)+3]=1;

	}
	public void slashAnm() {
		//とどめの一撃時の演出
		gameObject.GetComponent<Image>().sprite=sp[3];
		gameObject.transform.rotation=Quaternion.Euler(0,0,45);
		iTween.MoveTo(this.gameObject,iTween.Hash("time",0.6f,"x",-520,"y",-500));
		Deadly.getInstanse().showFlash(0,0.2f);
		Deadly.getInstanse().gamenShake(0.5f,60);
		// Both coroutines start together; lastSlash spawns its second slash after 0.2 s, before
		// lastDamage's five 0.05-second steps finish and destroy this object.
		StartCoroutine(lastSlash());
		StartCoroutine(lastDamage());
	}
	IEnumerator lastSlash() {
		var slash=Instantiate(slash_def) as GameObject;
		slash.transform.localScale=new Vector2(20,20);
		slash.transform.position=new Vector2(0,160);
		slash.transform.rotation=Quaternion.Euler(0,0,45);
		yield return new WaitForSeconds(0.2f);
		var slash2=Instantiate(slash_def) as GameObject;
		slash2.transform.localScale=new Vector2(20,20);
		slash2.transform.position=new Vector2(0,0);
		slash2.transform.rotation=Quaternion.Euler(0,0,135);
	}
	IEnumerator lastDamage() {
		// The start position is read once, before the MoveTo begun in slashAnm shifts the object;
		// each hit then steps 64 left and 64 down, so i=2 lands near (x-128, y-28) plus up to 40
		// of jitter.
		int x = (int)gameObject.transform.position.x-60;
		int y = (int)gameObject.transform.position.y;
		for(int i=0;i<5;i++) {
			BattleManager.getInstance().playSe(17,2);
			Deadly.getInstanse().showDamage(
				Util.byBigInteger(damage,0.08f)
				,
				new Vector2(x-64*i+Random.Range(-40,40),y+100-64*i+Random.Range(-40,40)));
			yield return new WaitForSeconds(0.05f);
		}
		Deadly.getInstanse().endDeadly();
		Destroy(this.gameObject);
	}
}
