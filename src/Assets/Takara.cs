/*
 * Runs one treasure chest from its drop to its payout. Start places it at a random x in -256..255
 * at y 600 and tweens it down to a random y in -160..-1. The iTween completion chain tyakuti,
 * tyakuti2, tyakuti3 plays a squash and bounce and then enables taps. Mode 0 waits for a tap under
 * a 15-second removal timer, while any other mode opens at once through getTakara. Opening bumps
 * the chest count, swaps the sprite, spawns the sparkle and starts takaraPopCoin, which pops coins
 * every 0.05 s and finally destroys the sparkle and the chest.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//*********************************
// 宝箱
//*********************************
public class Takara : MonoBehaviour
{
	/// <summary>
	/// Prefab copied once per opening; the copy is kept in kirakira so takaraPopCoin can destroy it
	/// at the end.
	/// </summary>
	public GameObject kirakira_def;		// キラキラのプレファブ
	private GameObject kirakira;		// キラキラの格納場所
	/// <summary>
	/// False while falling and again after opening, so getTakara ignores taps before landing and
	/// runs at most once per chest.
	/// </summary>
	private bool tap_ok_flg;			// 画面をタップ出来るかどうかのフラグ
	public Sprite open_sprite;			// 宝箱を開けた後の画像

	/// <summary>
	/// Read by tyakuti3 and takaraPopCoin, so setParam must run before the landing chain ends; if
	/// never set it stays 0. Only mode 0 can also roll diamonds: a percentage p passes against
	/// Random.Range(0,100) for p+1 of the 100 values, e.g. p 10 gives 11%.
	/// </summary>
	private int mode;	// 宝箱のモード(0:タップで開ける宝箱　それ以外:自動で開く宝箱)
	/// <summary>
	/// Amount passed to each popCoin call; mode 0 pops it a random 20..100 times, any other mode
	/// exactly 25 times.
	/// </summary>
	private System.Numerics.BigInteger coin;	// 獲得したコイン

	//*********************************
	// 初期化
	//*********************************
	void Start()
	{
		// 画面をタップ出来ないようにしておく
		tap_ok_flg = false;

		// 画面の上の方からランダムな位置で出現する
		this.gameObject.transform.position = new Vector2(Random.Range(-256,256),600);

		// ふわっと降りてくる
		iTween.MoveTo(gameObject, iTween.Hash("time",0.5f, "y",Random.Range(-160,0), "easeType",iTween.EaseType.linear, "oncompletetarget",this.gameObject, "oncomplete","tyakuti"));
	}

	//*********************************
	// 情報の設定
	//*********************************
	public void setParam(int wmode, System.Numerics.BigInteger wcoin)
	{
		// Stored only; nothing else happens until the landing chain reads these values.
		mode = wmode;
		coin = wcoin;
	}

	//*********************************
	// 着地した時の判定
	//*********************************
	public void tyakuti()
	{
		// 着地のアニメーション
		iTween.ScaleTo(gameObject, iTween.Hash("time",0.1f, "y",0.3f, "easeType",iTween.EaseType.easeOutQuad, "oncompletetarget",this.gameObject, "oncomplete","tyakuti2"));
	}

	//*********************************
	// 着地した時の判定
	//*********************************
	public void tyakuti2()
	{
		// 着地のアニメーション
		iTween.ScaleTo(gameObject, iTween.Hash("time",0.1f, "y",0.4f, "easeType",iTween.EaseType.easeOutBounce, "oncompletetarget",this.gameObject, "oncomplete","tyakuti3"));
	}

	//*********************************
	// 着地した時の判定
	//*********************************
	public void tyakuti3()
	{
		// モードが0の場合(基本の宝箱)
		if(mode == 0){
			// 画面をタップ出来るようにする
			tap_ok_flg = true;
			
			// タイマー
			StartCoroutine("delTakara");
		}else{
			// 画面をタップ出来るようにする
			tap_ok_flg = true;

			// 自動で開ける
			getTakara();
		}
	}

	//*********************************
	// 宝箱をタップした時の判定
	//*********************************
	public void getTakara()
	{
		// 画面をタップ出来る状態の場合
		if(tap_ok_flg == true){
			// モードが0の場合(基本の宝箱)
			if(mode == 0){
				// タイマー停止
				StopCoroutine("delTakara");
			}

			// 開けた宝箱数を増
			BattleManager.getInstance().setTakaraCnt(BattleManager.getInstance().getTakaraCnt()+1);
			
			// 画面をタップ出来ない状態にする
			tap_ok_flg = false;
			
			// 開けた宝箱に画像を差し替える
			this.gameObject.GetComponent<SpriteRenderer>().sprite = open_sprite;
			
			// コイン吹き出しタイマー
			StartCoroutine(takaraPopCoin());
			
			// キラキラのエフェクトを出す
			kirakira = Instantiate(kirakira_def);
			// The sparkle sits 58 units above the chest, just below the coin spout at +86.
			kirakira.transform.position = new Vector2(this.gameObject.transform.position.x,this.gameObject.transform.position.y+58);
		}
	}

	//*********************************
	// コインを次々と吹き出す
	//*********************************
	private IEnumerator takaraPopCoin()
	{
		// コインを吹き出す場所
		Vector2 pop_pos = new Vector2(this.gameObject.transform.position.x,this.gameObject.transform.position.y+86);
		
		// モードが0で宝箱パーセントが乱数以上だった場合
		if( mode == 0 && BattleManager.getInstance().getTakaraDaiaPasent() >= Random.Range(0,100) ){
			// 宝箱からダイアを出す
			StartCoroutine(takaraPopDaia());
		}
		
		// コインを吹き出す回数
		int cnt = 25;
		
		// モードが0の場合(基本の宝箱)
		if(mode == 0){
			// コインを吹き出す回数を20〜100回にする
			cnt = Random.Range(20,101);
		}
		
		// モードが0の場合(基本の宝箱)
		if(mode == 0){
			// コインを吹き出す回数分
			for(int i = 0; i < cnt; i++){
				// 偶数の場合
				if(i%2 == 0){
					// 効果音鳴らす
					BattleManager.getInstance().playSe(6);
				}
				
				// コイン吹き出し
				BattleManager.getInstance().popCoin(coin, 1, pop_pos);
				
				// 次々と吹き出させる
				yield return new WaitForSeconds(0.05f);
			}
		}else{
			// コインを吹き出す回数分
			for(int i = 0; i < cnt; i++){
				// 偶数の場合
				if(i%2 == 0){
					// 効果音鳴らす
					BattleManager.getInstance().playSe(6);
				}
				
				// コイン吹き出し
				BattleManager.getInstance().popCoin(coin, 1, pop_pos);
				
				// 次々と吹き出させる
				yield return new WaitForSeconds(0.05f);
			}
		}
		
		// 消える
		Destroy(kirakira);
		// Destroying the chest also stops takaraPopDaia, since it runs on this object, so any
		// diamonds still queued at this point are never popped.
		Destroy(this.gameObject);
	}

	//*********************************
	// 宝箱からダイアを吹き出す
	//*********************************
	private IEnumerator takaraPopDaia()
	{
		// ダイアを吹き出す場所
		Vector2 pop_pos = new Vector2(this.gameObject.transform.position.x,this.gameObject.transform.position.y+86);
		
		// 吹き出す数を取得する
		int cnt = BattleManager.getInstance().getTakaraDaiaCnt();
		
		// 吹き出す数分
		for(int i = 0; i < cnt; i++){
			// ダイアを吹き出す
			BattleManager.getInstance().popDaia(1, pop_pos);
			
			// 次々と吹き出させる
			yield return new WaitForSeconds(0.05f);
		}
	}

	//*********************************
	// 宝箱を消す
	//*********************************
	private IEnumerator delTakara()
	{
		// 待つ
		yield return new WaitForSeconds(15.0f);
		
		// 消す
		Destroy(this.gameObject);
	}
}
