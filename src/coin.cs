/*
 * Drives one coin from spawn to pickup. popCoin jitters the start point, and after the given delay
 * popCoin2 and popEnd1 carry the coin through two linked arcs to a random landing spot, where
 * popEnd2 makes it collectable. getCoin is called directly, or by autoGet after five to six
 * seconds. It flies the coin to a fixed point, and getEnd then passes cnt to BattleManager.addCoin
 * and deactivates the object. The mode field gates these steps: 9 while popping, 1 when it can be
 * picked up, 3 for the automatic pickup, and 2 once it is flying away.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using BigInteger = System.Numerics.BigInteger;

// コインオブジェクト
public class Coin : MonoBehaviour
{
	/// <summary>
	/// Coin value handed to addCoin in getEnd; popCoin passes it through Util.byBigInteger with 2
	/// while getBaiCoinTime is positive.
	/// </summary>
	private BigInteger cnt;				// コイン枚数

	public Material trail_material;		// 軌道用マテリアル
	private TrailRenderer trail;		// 軌道

	/// <summary>
	/// Per-hop horizontal step and landing height, set once in popCoin2 and reused by popEnd1 so
	/// that both arcs share one line.
	/// </summary>
	private float x;					// 出現位置
	private float y;					// 出現位置

	public Sprite[] coin_sp;			// コイン画像配列
	private int anm_cnt;				// アニメーションカウント
	private int mode;					// モード
	public GameObject get_anm_def;		// コイン消滅エフェクト

	void Start()
	{
		transform.position = new Vector2(1000,1000);	//画面外に移動
		cnt = 0;
		mode = 0;

		GetComponent<SpriteRenderer>().sprite = coin_sp[0];
		anm_cnt = 0;

		GetComponent<SpriteRenderer>().enabled = false;
		gameObject.SetActive(false);
	}

	public void popCoin(BigInteger b_int,Vector2 pos,float delay)
	{
		gameObject.SetActive(true);
		mode = 9;
		cnt = b_int;
		if(BattleManager.getInstance().getBaiCoinTime() > 0){
			cnt = Util.byBigInteger(cnt,2);
		}

		transform.position = new Vector2(pos.x + Random.Range(-36,36),pos.y + Random.Range(-36,36));

		// Used only for its delay and oncomplete: with time 0 this tween calls popCoin2 after
		// delay seconds.
		iTween.MoveTo(gameObject,iTween.Hash("delay", delay,
			"time", 0,
			"oncomplete","popCoin2"
		));
	}

	public void popCoin2()
	{
		GetComponent<SpriteRenderer>().enabled = true;
		// The first arc covers x*4 and the second covers x*2, so the coin ends exactly at the
		// random target. Example: from x=100 with target -200, wkx=-300 and x=-50, so the first
		// arc ends at -100 and the second at -200.
		float wkx = (Random.Range(-310,310) - gameObject.transform.position.x);
		y = Random.Range(-272,-220);
		x = wkx / 6;

		Vector3[] paths = new Vector3[3];
		paths[0] = new Vector2(gameObject.transform.position.x,gameObject.transform.position.y);
		paths[1] = new Vector2(gameObject.transform.position.x + x * 2,gameObject.transform.position.y + Random.Range(200,400));
		paths[2] = new Vector2(gameObject.transform.position.x + x * 4,y);

		iTween.MoveTo(gameObject, iTween.Hash(
			"time",0.4f + Random.Range(0.0f,0.3f),
			"path", paths,
			"oncomplete","popEnd1",
			"easeType", iTween.EaseType.linear
		));
	}
	public void popEnd1()
	{
		// Started by name so that getCoin can stop it with StopCoroutine("roopCoin").
		StartCoroutine("roopCoin");

		Vector3[] paths = new Vector3[3];
		paths[0] = new Vector2(gameObject.transform.position.x,gameObject.transform.position.y);
		paths[1] = new Vector2(gameObject.transform.position.x + x,gameObject.transform.position.y + Random.Range(64,128));
		paths[2] = new Vector2(gameObject.transform.position.x + x * 2,y);

		iTween.MoveTo(gameObject, iTween.Hash(
			"time",0.2f,
			"path", paths,
			"oncomplete","popEnd2",
			"easeType", iTween.EaseType.linear
		));
	}
	public void popEnd2()
	{
		mode = 1;

		// When tyutori_no equals 1 no timer is set, and the coin waits for a direct getCoin call.
		if(BattleManager.getInstance().getSaveData().tyutori_no != 1){
			StartCoroutine(autoGet());
		}
	}
	public void getCoin()
	{

		// mode 3 skips the getCoinOkFlg check and the sound. Any other mode, including 2, ignores
		// the call, so a coin is collected only once.
		if((mode == 1 && BattleManager.getInstance().getCoinOkFlg()) || mode == 3){
			if(mode == 1){
				BattleManager.getInstance().playSe(6,1);
			}
			StopCoroutine("roopCoin");
			GetComponent<SpriteRenderer>().sprite = coin_sp[0];

			if(BattleManager.getInstance().getCoinKbn() == 1){
				BattleManager.getInstance().showCoinText(cnt,gameObject.transform.position);
			}

			if(BattleManager.getInstance().getCoinEffectKbn() == 1){
				trail = gameObject.AddComponent<TrailRenderer>();
				trail.GetComponent<TrailRenderer>().material = trail_material;
				trail.GetComponent<TrailRenderer>().time = 0.2f;
				trail.GetComponent<TrailRenderer>().startWidth = 80;
				trail.GetComponent<TrailRenderer>().endWidth = 1;
				trail.GetComponent<TrailRenderer>().sortingOrder = 0;
				trail.GetComponent<TrailRenderer>().sortingLayerName = "Coin";
				BattleManager.getInstance().popCoinGetEffect(new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + 40));
			}

			mode = 2;

			Vector3[] paths = new Vector3[3];
			paths[0] = new Vector2(gameObject.transform.position.x,gameObject.transform.position.y);
			paths[1] = new Vector2(Random.Range(-360,360),Random.Range(-320,500));
			paths[2] = new Vector2(-126,530);

			iTween.MoveTo(gameObject, iTween.Hash(
				"path", paths,
				"time",0.5f,
				"oncomplete","getEnd",
				"easeType", iTween.EaseType.easeInCubic
			));

			// Cleared after each pickup, so further mode-1 coins are refused until
			// setCoinOkFlg(true) is called.
			BattleManager.getInstance().setCoinOkFlg(false);
		}
	}
	public void getEnd()
	{
		// trail was only added when getCoinEffectKbn was 1.
		Destroy(trail);
		trail = null;
		BattleManager.getInstance().addCoin(cnt);
		BattleManager.getInstance().coinAddAnm();

		GetComponent<SpriteRenderer>().enabled = false;
		gameObject.SetActive(false);
	}

	private IEnumerator autoGet()
	{
		yield return new WaitForSeconds(5+Random.Range(0.0f,1));
		// The coin may have been picked up during the wait; only a coin still in mode 1 switches
		// to the automatic path.
		if(mode == 1){
			mode = 3;
			getCoin();
		}
	}

	private IEnumerator roopCoin()
	{
		while(true) {
			yield return new WaitForSeconds(0.1f);
			// Advances the frame every 0.1 seconds until getCoin stops this coroutine.
			anm_cnt = Util.getNextNum(anm_cnt,4);
			gameObject.GetComponent<SpriteRenderer>().sprite = coin_sp[anm_cnt];
		}
	}
}
