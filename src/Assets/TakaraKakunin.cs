/*
 * Offers one random bonus for watching a video ad. Start localizes the buttons and message, draws
 * a prize kind into no (and, for character levels, a target into no2), writes the prize text,
 * blocks taps and attacks, and fades and slides the window in; showEnd re-enables taps when the
 * slide finishes. OK hides the window, calls showMovie2, and one second later addMovieBonus opens
 * a TakaraOk popup with the same no and no2, pays the prize and destroys this window. No and close
 * both go through tapClose, whose hideEnd restores taps and attacks before destroying the window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//*********************************
// 宝箱追加確認
//*********************************
public class TakaraKakunin : MonoBehaviour
{
	/// <summary>
	/// Prize kind 0..6 drawn once in Start; the same value selects the text here, the payout and
	/// the TakaraOk text.
	/// </summary>
	private int no;		// 獲得項目の判断
	/// <summary>
	/// Used only when no is 0: value 0 targets himeAddLv(0), and a value k of 1 or more targets
	/// companion index k-1.
	/// </summary>
	private int no2;	// 中間邸の時、キャラクターの絶対番号
	/// <summary>
	/// Filled only for prize 1 and reused at payout, so the coins added equal the amount shown.
	/// </summary>
	private System.Numerics.BigInteger coin_one = 0;		// 獲得コイン
	/// <summary>
	/// One flag shared by the OK, no and close buttons, so while one is held down the others skip
	/// their grow animation.
	/// </summary>
	private bool tap_flg;				// クリックしたかどうかのフラグ
	/// <summary>
	/// Prefab expected to carry a TakaraOk component; it is instantiated in addMovieBonus.
	/// </summary>
	public GameObject ok_def;			// OKボタンのプレファブ

	//*********************************
	// 初期化
	//*********************************
	void Start()
	{
		// 日本語フラグの場合
		if(BattleManager.getInstance().getSaveData().gengo_kbn == 1){
			// OKボタンのテキストを変更する
			this.transform.FindChild("Canvas").FindChild("info_bg").FindChild("ok").FindChild("Text").GetComponent<Text>().text = "動画広告を見る";
			
			// NOボタンのテキストを変更する
			this.transform.FindChild("Canvas").FindChild("info_bg").FindChild("no").FindChild("Text").GetComponent<Text>().text = "閉じる";
			
			// テキストを変更する
			this.transform.FindChild("Canvas").FindChild("info_bg").FindChild("Image").FindChild("text").GetComponent<Text>().text = "動画広告を見るとボーナス！！\n(動画は30秒程度)";
		}else{
			// OKボタンのテキストを変更する
			this.transform.FindChild("Canvas").FindChild("info_bg").FindChild("ok").FindChild("Text").GetComponent<Text>().text = "Watch video ads";
			
			// NOボタンのテキストを変更する
			this.transform.FindChild("Canvas").FindChild("info_bg").FindChild("no").FindChild("Text").GetComponent<Text>().text = "Close";
			
			// テキストを変更する
			this.transform.FindChild("Canvas").FindChild("info_bg").FindChild("Image").FindChild("text").GetComponent<Text>().text = "Watching movie ads bonus! It is!\n(Movie is about 30 seconds)";
		}

		// ランダムの確立を決める
		int rn = 0;

		// 景品を決める
		no = 0;
		// Every branch ends in break, so only the first draw counts. Because no starts at 0, a
		// branch that declines its prize leaves prize 0.
		for(int i=0; i<10;i++){
			// Range's upper bound is exclusive, so rn runs 0..9999 and each band below is a count
			// out of 10000.
			rn = Random.Range(0,10000);	// 0.01%単位
			if(rn < 2000){				// 20%
				no = 0;					// 中間邸
				break;
			}else if(rn < 3500){		// 15%
				no = 1;					// コイン
				break;
			}else if(rn < 5000){		// 15%
				no = 2;					// プリンセスストーン
				break;
			}else if(rn < 6500){		// 15%
				// Full skill recovery is given only when getCoolSkillCnt is above 0; e.g. rn 6000
				// with a count of 0 keeps no at 0, and the level prize is shown instead.
				int s_skill_cnt = BattleManager.getInstance().getCoolSkillCnt();
				if(s_skill_cnt > 0){	
					no = 3;				// 必殺技全回復
				}
				break;
			}else if(rn < 7500){		// 10%
				// オートタップ時間が残っている場合は抜ける
				if( BattleManager.getInstance().getAutoTapTime() > 0 ){
					// Auto-tap time is not stacked: with time still left, e.g. rn 7000, the loop
					// exits with no still 0.
					break;
				}else{
					// Prizes 4 and 5 later call setAutoTapTime or setBaiCoinTime with 60 * 30,
					// which is 1800.
					no = 4;				// オート時間増
					break;
				}
			}else if(rn < 8500){		// 10%
				// 獲得コインアップ時間が残っている場合は抜ける
				if( BattleManager.getInstance().getBaiCoinTime() > 0 ){
					// Same rule for double coins: with time still left, rn 8000 falls back to
					// prize 0.
					break;
				}else{
					no = 5;				// 獲得コイン２倍時間増
					break;
				}
			}else{						// 15%
				// Prize 6 shows and later adds (int)(getHituyouKakeraCnt()/10.0f*2), a fifth
				// truncated: a count of 23 gives 4.6, shown as 4. The count is read again at
				// payout.
				no = 6;					// 覚醒石
				break;
			}
		}
		
		// 景品が0(中間邸)の場合
		if(no == 0){
			// 解放した中間邸のキャラを取得する
			int cnt = 0;
			// cnt ends one past the highest index whose level is 1 or more, not the number of such
			// indices: levels at indices 0 and 5 give cnt 6, so lower indices can be drawn even at
			// level 0. no2 is then drawn from 0..cnt inclusive, e.g. cnt 6 gives 7 equal outcomes.
			for(int i=0; i < 14; i++){
				// Lvが1以上の場合
				if( BattleManager.getInstance().getNakamaLv(i) >= 1 ){
					// 加算する
					cnt = i+1;
				}
			}
			
			// ランダムでゲットするキャラクターを求める(イーリスも含む)
			no2 = Random.Range(0,cnt+1);
			
			// 範囲外のときはイーリスにする
			if(no2 > cnt){
				no2 = 0;
			}
			
			// キャラの場合
			if(no2 == 0){		// 0の場合はイーリス
				// 日本語フラグの場合
				if(BattleManager.getInstance().getSaveData().gengo_kbn == 1){
					// テキストを変更する
					this.transform.FindChild("Canvas").FindChild("info_bg").FindChild("Image").FindChild("text2").GetComponent<Text>().text = "イーリスのLv+5";
				}else{
					// テキストを変更する
					this.transform.FindChild("Canvas").FindChild("info_bg").FindChild("Image").FindChild("text2").GetComponent<Text>().text = "Iris Lv+5";
				}
			}else{
				// 日本語フラグの場合
				if(BattleManager.getInstance().getSaveData().gengo_kbn == 1){
					// テキストを変更する
					this.transform.FindChild("Canvas").FindChild("info_bg").FindChild("Image").FindChild("text2").GetComponent<Text>().text = Util.NAKAMA_RANK_STR_JP[no2-1,0]+"のLv+5";
				}else{
					// テキストを変更する
					this.transform.FindChild("Canvas").FindChild("info_bg").FindChild("Image").FindChild("text2").GetComponent<Text>().text = Util.NAKAMA_RANK_STR_ENG[no2-1,0]+" Lv+5";
				}
			}

		// 景品が1(コイン)の場合
		}else if(no == 1){
			// もらうコイン
			coin_one = BattleManager.getInstance().getTakaraCoin();
			
			// コインの単位補正
			coin_one = Util.byBigInteger(coin_one,1000f);
			
			// 日本語フラグの場合
			if(BattleManager.getInstance().getSaveData().gengo_kbn == 1){
				// テキストを変更する
				this.transform.FindChild("Canvas").FindChild("info_bg").FindChild("Image").FindChild("text2").GetComponent<Text>().text = "コイン+"+BattleManager.getInstance().getNumber(coin_one);
			}else{
				// テキストを変更する
				this.transform.FindChild("Canvas").FindChild("info_bg").FindChild("Image").FindChild("text2").GetComponent<Text>().text = "Coin+"+BattleManager.getInstance().getNumber(coin_one);
			}

		// 景品が2(ダイア)の場合
		}else if(no == 2){
			// 日本語フラグの場合
			if(BattleManager.getInstance().getSaveData().gengo_kbn == 1){
				// テキストを変更する
				this.transform.FindChild("Canvas").FindChild("info_bg").FindChild("Image").FindChild("text2").GetComponent<Text>().text = "プリンセスストーン+50";
			}else{
				// テキストを変更する
				this.transform.FindChild("Canvas").FindChild("info_bg").FindChild("Image").FindChild("text2").GetComponent<Text>().text = "Princess Stone+50";
			}
		// 景品が3(必殺技全回復)の場合
		}else if(no == 3){
			// 日本語フラグの場合
			if(BattleManager.getInstance().getSaveData().gengo_kbn == 1){
				// テキストを変更する
				this.transform.FindChild("Canvas").FindChild("info_bg").FindChild("Image").FindChild("text2").GetComponent<Text>().text = "イーリスの必殺技全回復";
			}else{
				// テキストを変更する
				this.transform.FindChild("Canvas").FindChild("info_bg").FindChild("Image").FindChild("text2").GetComponent<Text>().text = "Iris' full skill recovery";
			}
		// 景品が4(オートタップ時間増)の場合
		}else if(no == 4){
			// 日本語フラグの場合
			if(BattleManager.getInstance().getSaveData().gengo_kbn == 1){
				// テキストを変更する
				this.transform.FindChild("Canvas").FindChild("info_bg").FindChild("Image").FindChild("text2").GetComponent<Text>().text = "30分間画面長押しで\nオートタップ攻撃";
			}else{
				// テキストを変更する
				this.transform.FindChild("Canvas").FindChild("info_bg").FindChild("Image").FindChild("text2").GetComponent<Text>().text = "Auto tap attack with\nscreen long press\nfor 30 minutes";
			}
		// 景品が5(獲得コイン２倍時間増)の場合
		}else if(no == 5){
			// 日本語フラグの場合
			if(BattleManager.getInstance().getSaveData().gengo_kbn == 1){
				// テキストを変更する
				this.transform.FindChild("Canvas").FindChild("info_bg").FindChild("Image").FindChild("text2").GetComponent<Text>().text = "30分間獲得コイン２倍";
			}else{
				// テキストを変更する
				this.transform.FindChild("Canvas").FindChild("info_bg").FindChild("Image").FindChild("text2").GetComponent<Text>().text = "Earn 30 minutes\nDouble coins";
			}
		// 景品が6(追加転生リング)の場合
		}else if(no == 6){
			// 日本語フラグの場合
			if(BattleManager.getInstance().getSaveData().gengo_kbn == 1){
				// テキストを変更する
				this.transform.FindChild("Canvas").FindChild("info_bg").FindChild("Image").FindChild("text2").GetComponent<Text>().text = "転生リング+"+(int)(BattleManager.getInstance().getHituyouKakeraCnt()/10.0f*2);
			}else{
				// テキストを変更する
				this.transform.FindChild("Canvas").FindChild("info_bg").FindChild("Image").FindChild("text2").GetComponent<Text>().text = "Reinforcing ring\n+"+(int)(BattleManager.getInstance().getHituyouKakeraCnt()/10.0f*2);
			}
		}
		
		// モーダルウィンドウの枠を透過状態にしておく
		this.gameObject.transform.FindChild("Canvas").FindChild("info_bg").GetComponent<CanvasGroup>().alpha = 0;
		
		// 画面を動かせないようにする
		BattleManager.getInstance().setTapFlg(false);
		
		// 攻撃を出来ないようにする
		BattleManager.getInstance().setAttackFlg(false);
		
		// モーダルウィンドウがフェードインする
		iTween.ValueTo(gameObject,iTween.Hash("from",0,"to",1.0f, "time",0.2f, "onupdate","showStart"));
		
		// モーダルウィンドウを画面内に表示
		iTween.MoveTo(this.gameObject.transform.FindChild("Canvas").FindChild("info_bg").gameObject, iTween.Hash("time",0.3f, "y",60, "easeType",iTween.EaseType.easeOutBack, "oncomplete","showEnd", "oncompletetarget" ,this.gameObject));
	}

	//*********************************
	// 動画広告を見た時の処理
	//*********************************
	private IEnumerator addMovieBonus()
	{
		// 1秒待つ
		yield return new WaitForSeconds(1.0f);
		
		// OK確認
		GameObject take_ok = Instantiate(ok_def);
		// Built before the payout with the same no and no2, so its text describes the reward
		// applied just below.
		take_ok.GetComponent<TakaraOk>().setParam(no,no2);
		
		// 中間邸の場合
		if(no == 0){
			// 中間邸の解放
			if(no2 == 0){
				// 5段階アップする
				for(int i=0;i<5;i++){
					// Five single-level calls give the +5 promised in the text.
					BattleManager.getInstance().himeAddLv(0);
				}
			}else{
				// 5段階アップする
				for(int i=0;i<5;i++){
					// no2-1 turns the drawn 1..cnt back into the 0-based index used by getNakamaLv
					// and the name table, e.g. no2 3 raises index 2.
					BattleManager.getInstance().nakamaAddLv(no2-1);
				}
			}
		}else if(no == 1){
			// コイン
			BattleManager.getInstance().addCoin(coin_one);
		}else if(no == 2){
			// ダイア
			BattleManager.getInstance().addDaia(50);
		}else if(no == 3){
			// 必殺技全回復
			BattleManager.getInstance().skillAllKaihuku();
		}else if(no == 4){
			// オートタップ時間を延長
			BattleManager.getInstance().setAutoTapTime(60 * 30);
		}else if(no == 5){
			// 獲得コイン２倍時間を延長
			BattleManager.getInstance().setBaiCoinTime(60 * 30);
		}else if(no == 6){
			// 転生リングにプラスする
			BattleManager.getInstance().addKakera((int)(BattleManager.getInstance().getHituyouKakeraCnt()/10.0f*2));
		}
		
		// Destroyed without hideEnd, so taps and attacks stay off here; TakaraOk turns taps back
		// on in its showEnd and restores both in its hideEnd.
		Destroy(this.gameObject);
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
	// OKをタップした
	//*********************************
	public void okTap()
	{
		// 画面が押せるようになっていた場合
		if(BattleManager.getInstance().getTapFlg() == true){
			// フラグをOFFにしておく
			tap_flg = false;
			
			// モーダルウィンドウを非表示にする
			this.transform.FindChild("Canvas").FindChild("info_bg").gameObject.SetActive(false);
			
			// 動画広告を出す
			BattleManager.getInstance().showMovie2();
			
			// タイマー
			StartCoroutine(addMovieBonus());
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
				
				// iTween.Stop runs first so an unfinished shrink cannot override this grow to 1.1
				// over 0.2 s.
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
			
			// Returns the OK button to scale 1; okTap clears tap_flg itself before hiding the
			// window.
			iTween.ScaleTo(this.gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("ok").gameObject, iTween.Hash("time",0.2f, "x",1f, "y",1f, "easeType",iTween.EaseType.easeOutBack));
		}
	}

	//*********************************
	// NOボタンをタップした
	//*********************************
	public void noTap()
	{
		// ボタンが押せる状態の場合
		if(BattleManager.getInstance().getTapFlg() == true){
			// モーダルウィンドウの表示を消す
			tapClose();
		}
	}
	
	//*********************************
	// noボタンをクリックした時
	//*********************************
	public void onNoClick()
	{
		// ボタンが押せる状態の場合
		if(BattleManager.getInstance().getTapFlg() == true){
			// フラグがOFFの場合
			if(tap_flg == false){
				// フラグをONにする
				tap_flg = true;
				
				// ボタンのアニメーションを止める
				iTween.Stop(this.gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("no").gameObject);
				
				// Same stop-then-grow pattern, applied to the no button.
				iTween.ScaleTo(this.gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("no").gameObject, iTween.Hash("time",0.2f, "x",1.1f, "y",1.1f, "easeType",iTween.EaseType.easeOutBack));
			}
		}
	}
	
	//*********************************
	// noボタンをクリックから戻ってきた時
	//*********************************
	public void unNoClick()
	{
		// フラグがONの場合
		if(tap_flg == true){
			// フラグをOFFにする
			tap_flg = false;
			
			// ボタンのアニメーションを止める
			iTween.Stop(this.gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("no").gameObject);
			
			// Shrinks the no button back to 1 with the same easing as the grow.
			iTween.ScaleTo(this.gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("no").gameObject, iTween.Hash("time",0.2f, "x",1f, "y",1f, "easeType",iTween.EaseType.easeOutBack));
		}
	}

	//*********************************
	// closeボタンをタップした
	//*********************************
	public void closeTap()
	{
		// ボタンが押せる状態の場合
		if(BattleManager.getInstance().getTapFlg() == true){
			// モーダルウィンドウの表示を消す
			tapClose();
		}
	}

	//*********************************
	// closeボタンをクリックした時
	//*********************************
	public void onCloseClick()
	{
		// ボタンが押せる状態の場合
		if(BattleManager.getInstance().getTapFlg() == true){
			// フラグがOFFの場合
			if(tap_flg == false){
				// フラグをONにする
				tap_flg = true;
				
				// ボタンのアニメーションを止める
				iTween.Stop(this.gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("close").gameObject);
				
				// Same stop-then-grow pattern, applied to the close button.
				iTween.ScaleTo(this.gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("close").gameObject, iTween.Hash("time",0.2f, "x",1.1f, "y",1.1f, "easeType",iTween.EaseType.easeOutBack));
			}
		}
	}
	
	//*********************************
	// closeボタンをクリックから戻ってきた時
	//*********************************
	public void unCloseClick()
	{
		// フラグがONの場合
		if(tap_flg == true){
			// フラグをOFFにする
			tap_flg = false;
			
			// ボタンのアニメーションを止める
			iTween.Stop(this.gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("close").gameObject);
			
			// Shrinks the close button back to 1 after release.
			iTween.ScaleTo(this.gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("close").gameObject, iTween.Hash("time",0.2f, "x",1f, "y",1f, "easeType",iTween.EaseType.easeOutBack));
		}
	}
	
	//*********************************
	// モーダルウィンドウ表示終了
	//*********************************
	public void hideEnd()
	{
		// クリック出来るようにする
		BattleManager.getInstance().setTapFlg(true);
		// Attacks come back only on this close path; Start turned them off when the window opened.
		BattleManager.getInstance().setAttackFlg(true);
		
		// モーダルウィンドウを消す
		Destroy(this.gameObject);
	}
}
