/*
 * Shows the result popup after the ad bonus has been paid. setParam, called by TakaraKakunin right
 * after instantiation, writes the prize text for no and no2 using only the Japanese strings,
 * blocks taps, and fades and slides the window to y 60; showEnd turns taps back on when the slide
 * ends. tapClose waits 0.1 s, fades the window out and slides it to y 980, then hideEnd re-enables
 * taps and attacks and destroys the popup. The OK button grows and shrinks on press and release,
 * guarded by tap_flg.
 */
using UnityEngine;
using UnityEngine.UI;

//*********************************
// 宝箱追加確認
//*********************************
public class TakaraOk : MonoBehaviour
{
	/// <summary>
	/// Set on OK press and cleared on release, so repeated press events start the grow tween only
	/// once.
	/// </summary>
	private bool tap_flg;				// クリックしたかどうかのフラグ
	/// <summary>
	/// Recomputed here from getTakaraCoin with the same 1000f scaling as the confirmation window
	/// instead of being passed in; it is only displayed, never added.
	/// </summary>
	private System.Numerics.BigInteger coin_one = 0;		// 獲得コイン

	//*********************************
	// 初期化
	//*********************************
	void Start()
	{
	}

	//*********************************
	// 情報の設定
	//*********************************
	public void setParam(int no, int no2)
	{
		// 景品が0(中間邸)の場合
		if(no == 0){
			// 景品がどのキャラの場合
			if(no2 == 0){
				// テキストを変更する
				this.transform.FindChild("Canvas").FindChild("info_bg").FindChild("Image").FindChild("text2").GetComponent<Text>().text = "イーリスのLv+5";
			}else{
				// テキストを変更する
				this.transform.FindChild("Canvas").FindChild("info_bg").FindChild("Image").FindChild("text2").GetComponent<Text>().text = Util.NAKAMA_RANK_STR_JP[no2-1,0]+"のLv+5";
			}
		// 景品が1(コイン)の場合
		}else if(no == 1){
			// もらうコイン
			coin_one = BattleManager.getInstance().getTakaraCoin();
			
			// コインの単位補正
			coin_one = Util.byBigInteger(coin_one,1000f);
			
			// テキストを変更する
			this.transform.FindChild("Canvas").FindChild("info_bg").FindChild("Image").FindChild("text2").GetComponent<Text>().text = "コイン+"+BattleManager.getInstance().getNumber(coin_one);
		// 景品が2(ダイア)の場合
		}else if(no == 2){
			// テキストを変更する
			this.transform.FindChild("Canvas").FindChild("info_bg").FindChild("Image").FindChild("text2").GetComponent<Text>().text = "プリンセスストーン+50";
		// 景品が3(必殺技全回復)の場合
		}else if(no == 3){
			// テキストを変更する
			this.transform.FindChild("Canvas").FindChild("info_bg").FindChild("Image").FindChild("text2").GetComponent<Text>().text = "イーリスの必殺技全回復";
		// 景品が4(オートタップ時間増)の場合
		}else if(no == 4){
			// テキストを変更する
			this.transform.FindChild("Canvas").FindChild("info_bg").FindChild("Image").FindChild("text2").GetComponent<Text>().text = "30分間画面長押しで\nオートタップ攻撃";
		// 景品が5(獲得コイン２倍時間増)の場合
		}else if(no == 5){
			// テキストを変更する
			this.transform.FindChild("Canvas").FindChild("info_bg").FindChild("Image").FindChild("text2").GetComponent<Text>().text = "30分間獲得コイン２倍";
		// 景品が6(追加転生リング)の場合
		}else if(no == 6){
			// テキストを変更する
			this.transform.FindChild("Canvas").FindChild("info_bg").FindChild("Image").FindChild("text2").GetComponent<Text>().text = "転生リング+"+(int)(BattleManager.getInstance().getHituyouKakeraCnt()/10.0f*2);
		}
		
		// モーダルウィンドウの枠を透過状態にしておく
		this.gameObject.transform.FindChild("Canvas").FindChild("info_bg").GetComponent<CanvasGroup>().alpha = 0;
		
		// 画面を動かせないようにする
		BattleManager.getInstance().setTapFlg(false);
		
		// モーダルウィンドウがフェードインする
		iTween.ValueTo(gameObject,iTween.Hash("from",0,"to",1.0f, "time",0.2f, "onupdate","showStart"));
		
		// モーダルウィンドウを画面内に表示
		iTween.MoveTo(this.gameObject.transform.FindChild("Canvas").FindChild("info_bg").gameObject, iTween.Hash("time",0.3f, "y",60, "easeType",iTween.EaseType.easeOutBack, "oncomplete","showEnd", "oncompletetarget" ,this.gameObject));
	}

	//*********************************
	// モーダルウィンドウの表示
	//*********************************
	public void showStart(float f)
	{
		// モーダルウィンドウの枠のα地を変更する
		this.gameObject.transform.FindChild("Canvas").FindChild("info_bg").GetComponent<CanvasGroup>().alpha = f;
	}
	
	//*********************************
	// モーダルウィンドウ表示の終了
	//*********************************
	public void showEnd()
	{
		// クリック出来るようにする
		BattleManager.getInstance().setTapFlg(true);
	}

	//*********************************
	// ボタンがタップされた
	//*********************************
	public void tapClose()
	{
		// ボタンが押せる状態の場合
		if(BattleManager.getInstance().getTapFlg() == true){
			// 押せないようにしておく
			BattleManager.getInstance().setTapFlg(false);
			
			// モーダルウィンドウがフェードアウトする
			iTween.ValueTo(gameObject,iTween.Hash("delay",0.1f,"from",1.0,"to",0.0f, "time",0.2f, "onupdate","showStart"));
			
			// モーダルウィンドウを画面外に移動
			iTween.MoveTo(this.gameObject.transform.FindChild("Canvas").FindChild("info_bg").gameObject, iTween.Hash("time",0.3f, "y",980, "easeType",iTween.EaseType.easeInBack, "oncomplete","hideEnd", "oncompletetarget" ,this.gameObject));
			
			// 効果音鳴らす
			BattleManager.getInstance().playSe(0);
		}
	}

	//*********************************
	// OKボタンをクリックした時
	//*********************************
	public void onOkClick()
	{
		// ボタンが押せる状態の場合
		if(BattleManager.getInstance().getTapFlg() == true){
			// フラグがOFFの場合
			if(tap_flg == false){
				// フラグをONにする
				tap_flg = true;
				
				// ボタンのアニメーションを止める
				iTween.Stop(this.gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("ok").gameObject);
				
				// Stopping first keeps an unfinished shrink from overriding the grow to 1.1.
				iTween.ScaleTo(this.gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("ok").gameObject, iTween.Hash("time",0.2f, "x",1.1f, "y",1.1f, "easeType",iTween.EaseType.easeOutBack));
			}
		}
	}

	//*********************************
	// OKボタンをクリックから戻ってきた時
	//*********************************
	public void unOkClick()
	{
		// フラグがONの場合
		if(tap_flg == true){
			// フラグをOFFにする
			tap_flg = false;
			
			// ボタンのアニメーションを止める
			iTween.Stop(this.gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("ok").gameObject);
			
			// Returns to scale 1 over 0.2 s with the same easing as the grow.
			iTween.ScaleTo(this.gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("ok").gameObject, iTween.Hash("time",0.2f, "x",1f, "y",1f, "easeType",iTween.EaseType.easeOutBack));
		}
	}
	
	//*********************************
	// モーダルウィンドウ表示終了
	//*********************************
	public void hideEnd()
	{
		// クリック出来るようにする
		BattleManager.getInstance().setTapFlg(true);
		// Attacks stay off from the confirmation window's Start until this point, because that
		// window is destroyed without running its own hideEnd.
		BattleManager.getInstance().setAttackFlg(true);
		
		// モーダルウィンドウを消す
		Destroy(this.gameObject);
	}
}
