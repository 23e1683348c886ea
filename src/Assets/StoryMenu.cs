/*
 * Shows one chapter entry of a story list and opens that chapter's story when tapped. setParam
 * fills the "name" label and the caption under LvUpButton from no and the saved language flag (1
 * means Japanese, anything else English). onTap runs only when BattleManager allows taps and no
 * story is already starting; it then blocks further taps, attacks and enemy defeat before calling
 * showStory. onClick and unClick scale LvUpButton to 1.1 and back, with tap_flg making each tween
 * start once per press.
 */
using UnityEngine;
using UnityEngine.UI;

//*********************************
// ストーリーメニュー
//*********************************
public class StoryMenu : MonoBehaviour
{
	/// <summary>
	/// Index into both title arrays; it also picks the label form in setParam and the story number
	/// in onTap.
	/// </summary>
	public int no;		// 章の番号
	/// <summary>
	/// Set by onClick and cleared by unClick, so repeated press events do not restart the scale
	/// tween.
	/// </summary>
	public bool tap_flg;	// ボタンを押したかどうかのフラグ

	//*********************************
	// 初期化
	//*********************************
	void Start()
	{
	}

	//*********************************
	// 表示切り替え
	//*********************************
	public void setParam()
	{
		// 日本語フラグの場合
		if(BattleManager.getInstance().getSaveData().gengo_kbn == 1){
			// 第12章と13章以降は章の表示を変える
			if(no >= 13){
				// Values 13 and above get the side-story prefix but still index the title array by
				// no itself, not by a shifted number.
				this.gameObject.transform.FindChild("name").GetComponent<Text>().text = "外伝 "+Util.story_title_jp[no];
			}else if(no == 12){
				this.gameObject.transform.FindChild("name").GetComponent<Text>().text = "終章 "+Util.story_title_jp[no];
			}else{
				// The ordinal is no+1, so no 0 shows as chapter 1 and no 11 as chapter 12.
				this.gameObject.transform.FindChild("name").GetComponent<Text>().text = "第"+(no+1)+"章 "+Util.story_title_jp[no];
			}
			this.transform.FindChild("LvUpButton").FindChild("up").GetComponent<Text>().text = "見る";
		}else{
			// 第12章と13章以降は章の表示を変える
			if(no >= 13){
				this.gameObject.transform.FindChild("name").GetComponent<Text>().text = "Side Story\n"+Util.story_title_eng[no];
			}else if(no == 12){
				this.gameObject.transform.FindChild("name").GetComponent<Text>().text = "Final Chapter\n"+Util.story_title_eng[no];
			}else{
				// No space follows "Chapter": no 4 gives "Chapter5", a newline, then the title.
				this.gameObject.transform.FindChild("name").GetComponent<Text>().text = "Chapter"+(no+1)+"\n"+Util.story_title_eng[no];
			}
			this.transform.FindChild("LvUpButton").FindChild("up").GetComponent<Text>().text = "start";
		}
	}

	//*********************************
	// クリック
	//*********************************
	public void onTap()
	{
		// 画面がタップ出来る状態の場合
		if(BattleManager.getInstance().getTapFlg() == true && BattleManager.getInstance().getGoStoryFlg() == false){
			// 画面をタップ出来ないようにする
			BattleManager.getInstance().setTapFlg(false);
			// 攻撃をしないようにする
			BattleManager.getInstance().setAttackFlg(false);
			// 敵が倒せないようにする
			BattleManager.getInstance().enemy_taosenai_flg = true;

			// ストーリーの番号を指定してストーリーを表示する
			if(no >= 13 && no < 100){
				// Values 13..99 are shifted by 6 before showStory, e.g. no 13 opens story 19;
				// values from 100 up, like 0..12, pass through unchanged.
				BattleManager.getInstance().showStory(no+6,true);
			}else{
				BattleManager.getInstance().showStory(no,true);
			}

			// 効果音鳴らす
			BattleManager.getInstance().playSe(0);
		}
	}

	//*********************************
	// クリック
	//*********************************
	public void onClick()
	{
		// 画面がタップ出来る状態の場合
		if(BattleManager.getInstance().getTapFlg() == true){
			// フラグがOFFの場合
			if(tap_flg == false){
				// フラグをONにする
				tap_flg = true;
				
				// ボタンを大きくする
				iTween.ScaleTo(this.gameObject.transform.FindChild("LvUpButton").gameObject, iTween.Hash("time",0.2f, "x",1.1f, "y",1.1f, "easeType",iTween.EaseType.easeOutBack));
			}
		}
	}

	//*********************************
	// クリックから戻ってきた
	//*********************************
	public void unClick()
	{
		// フラグがONの場合
		if(tap_flg == true){
			// フラグをOFFにする
			tap_flg = false;
			
			// ボタンを小さくする
			iTween.ScaleTo(this.gameObject.transform.FindChild("LvUpButton").gameObject, iTween.Hash("time",0.2f, "x",1f, "y",1f, "easeType",iTween.EaseType.easeOutBack));
		}
	}
}
