/*
 * Drives an item-summon confirmation dialog: it slides and fades the dialog in, fills in ring
 * counts and localized text, and either slides it back out or opens the summon screen.
 * BattleManager's tap flag works as an input lock. Each opening or closing step clears it, and the
 * iTween completion callbacks set it again once the motion ends. The private tap_flg tracks the
 * pressed look shared by the ok, ok2 and close buttons. The dialog is opened by
 * showItemGetKakunin, then closed by hideGatyaKakuninStart or replaced through showGatyaMain and
 * showGatyaMain2.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Gatya : MonoBehaviour
{
	/// <summary>
	/// Prefab that showGatyaMain2 instantiates as a child of this object once the dialog has slid
	/// away.
	/// </summary>
	public GameObject gatya_main_def;
	/// <summary>
	/// Holds the summon screen instance created by showGatyaMain2; this class never reads it back
	/// or destroys it.
	/// </summary>
	private GameObject  gatya_main_obj;
	/// <summary>
	/// Prefab that tapZenryoku instantiates with no parent, so it appears at the scene root and not
	/// under this dialog.
	/// </summary>
	public GameObject  zenryoku_kakunin_def;

	/// <summary>
	/// True while one of the ok, ok2 or close buttons is drawn enlarged as pressed. Because the
	/// three buttons share it, only one can look pressed at a time.
	/// </summary>
	private bool tap_flg;
	/// <summary>
	/// Ring count needed for one summon, read from BattleManager each time the dialog opens.
	/// </summary>
	private int ring_cnt;

	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// Opens the dialog. It sets the start pose, starts the enter tweens, then writes counts,
	/// labels and the button layout for the current ring total.
	/// </summary>
	public void            showItemGetKakunin(){
		// Ignored while input is locked or while the game is heading to the story, so the dialog
		// can't be opened twice mid-tween.
		if(!BattleManager.getInstance().getTapFlg () || BattleManager.getInstance().getGoStoryFlg()){	return;	}
		BattleManager.getInstance().playSe(0);
		// Clears any pressed state left over from an earlier session so the buttons respond again.
		tap_flg=false;
		BattleManager.getInstance().setTapFlg(false);
		BattleManager.getInstance().setAttackFlg(false);
		gameObject.transform.FindChild("Canvas").GetComponent<CanvasGroup>().alpha=1.0f;
		transform.FindChild("Canvas").FindChild("bg").gameObject.SetActive(true);
		// The dialog starts at y=500 with alpha 0, which is the same pose the hide tweens leave it
		// in, so every opening animates from the same place.
		gameObject.transform.transform.FindChild("Canvas").FindChild("kakunin_dialog").transform.position= new Vector2(0.0f,500.0f);
		gameObject.transform.FindChild("Canvas").FindChild("kakunin_dialog").GetComponent<CanvasGroup>().alpha=0;
		gameObject.SetActive(true);

		gameObject.transform.transform.FindChild("Canvas").FindChild("kakunin_dialog").gameObject.SetActive(true);
		gameObject.transform.transform.FindChild("Canvas").FindChild("kakunin_dialog").FindChild("next").gameObject.SetActive(true);
		gameObject.transform.transform.FindChild("Canvas").FindChild("kakunin_dialog").FindChild("now").gameObject.SetActive(true);
		gameObject.transform.transform.FindChild("Canvas").FindChild("kakunin_dialog").FindChild("yajirusi").gameObject.SetActive(true);

		// Fades the dialog in over 0.2s through showGatyaKakuninStart. At the same time it moves
		// the dialog to y=150, and showGatyaKakuninEnd releases the input lock when the move
		// finishes.
		iTween.ValueTo(gameObject,iTween.Hash("from",0, "to" , 1.0f ,"time", 0.2f, "onupdate", "showGatyaKakuninStart"));
		iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("kakunin_dialog").gameObject,iTween.Hash("y", 150 ,"to" , 0.2f ,"time", 0.3f  , "easeType" , iTween.EaseType.easeOutBack , "oncomplete" , "showGatyaKakuninEnd" ,"oncompletetarget" , gameObject));

		ring_cnt=BattleManager.getInstance().getHituyouKakeraCnt ();
		// "next" shows the ring total after one summon, so it drops below zero when the player has
		// too few rings. In that case the buttons below are hidden.
		gameObject.transform.transform.FindChild("Canvas").FindChild("kakunin_dialog").FindChild("next").FindChild("Text").GetComponent<Text>().text=""+(BattleManager.getInstance().getKakera()-ring_cnt);
		gameObject.transform.transform.FindChild("Canvas").FindChild("kakunin_dialog").FindChild("now").FindChild("Text").GetComponent<Text>().text=""+(BattleManager.getInstance().getKakera());

			// gengo_kbn 1 selects Japanese labels and any other value selects English.
			if(BattleManager.getInstance().getSaveData().gengo_kbn==1){
				gameObject.transform.FindChild("Canvas").FindChild("kakunin_dialog").FindChild("frame").FindChild("title").GetComponent<Text>().text="アイテム召喚";
				gameObject.transform.FindChild("Canvas").FindChild("kakunin_dialog").FindChild("ok").FindChild("Text").GetComponent<Text>().text="召喚する";
				gameObject.transform.FindChild("Canvas").FindChild("kakunin_dialog").FindChild("ok2").FindChild("Text").GetComponent<Text>().text="全力召喚";
			}else{
				gameObject.transform.FindChild("Canvas").FindChild("kakunin_dialog").FindChild("frame").FindChild("title").GetComponent<Text>().text="Item Summon";
				gameObject.transform.FindChild("Canvas").FindChild("kakunin_dialog").FindChild("ok").FindChild("Text").GetComponent<Text>().text="Summon";
				gameObject.transform.FindChild("Canvas").FindChild("kakunin_dialog").FindChild("ok2").FindChild("Text").GetComponent<Text>().text="Full Summon";
			}
			// With enough rings the summon button is shown. Otherwise both buttons are hidden and
			// only the message stays.
			if(BattleManager.getInstance().getKakera() >=ring_cnt){
				if(BattleManager.getInstance().getSaveData().gengo_kbn==1){
					gameObject.transform.FindChild("Canvas").FindChild("kakunin_dialog").FindChild("text").GetComponent<Text>().text="転生リングを消費して\n強力なアイテムを召喚しよう！";
					gameObject.transform.FindChild("Canvas").FindChild("kakunin_dialog").FindChild("ok").FindChild("Text").GetComponent<Text>().text="召喚する";
				}else{
					gameObject.transform.FindChild("Canvas").FindChild("kakunin_dialog").FindChild("text").GetComponent<Text>().text="Consume a reincarnation\nring and summon powerful\nitems!";
					gameObject.transform.FindChild("Canvas").FindChild("kakunin_dialog").FindChild("ok").FindChild("Text").GetComponent<Text>().text="Summon";
				}
				gameObject.transform.FindChild("Canvas").FindChild("kakunin_dialog").FindChild("ok").gameObject.SetActive(true);

				// The second button appears only when both required counts reach their thresholds
				// (at least 600 and at least 2). Then the two buttons sit side by side at x=-140
				// and x=140. Otherwise "ok" is centered.
				if(BattleManager.getInstance().getHituyouKakeraCnt() >=600 && BattleManager.getInstance().getHituyouKakeraCnt2() >= 2){
					gameObject.transform.FindChild("Canvas").FindChild("kakunin_dialog").FindChild("ok2").gameObject.SetActive(true);
					gameObject.transform.FindChild("Canvas").FindChild("kakunin_dialog").FindChild("ok").transform.localPosition= new Vector2(-140.0f,-220.0f);
					gameObject.transform.FindChild("Canvas").FindChild("kakunin_dialog").FindChild("ok2").transform.localPosition= new Vector2(140.0f,-220.0f);
				}else{
					gameObject.transform.FindChild("Canvas").FindChild("kakunin_dialog").FindChild("ok2").gameObject.SetActive(false);
					gameObject.transform.FindChild("Canvas").FindChild("kakunin_dialog").FindChild("ok").transform.localPosition= new Vector2(0.0f,-220.0f);
				}

			}else{
				if(BattleManager.getInstance().getSaveData().gengo_kbn==1){
					gameObject.transform.FindChild("Canvas").FindChild("kakunin_dialog").FindChild("text").GetComponent<Text>().text="アイテム召喚に必要な\n転生リングがたりません。";
				}else{
					gameObject.transform.FindChild("Canvas").FindChild("kakunin_dialog").FindChild("text").GetComponent<Text>().text="There is no reincarnation\nring necessary for item\nsummoning.";
				}
				gameObject.transform.FindChild("Canvas").FindChild("kakunin_dialog").FindChild("ok").gameObject.SetActive(false);
				gameObject.transform.FindChild("Canvas").FindChild("kakunin_dialog").FindChild("ok2").gameObject.SetActive(false);
				// Recenters "ok" so a side-by-side layout from an earlier opening doesn't carry
				// over.
				gameObject.transform.FindChild("Canvas").FindChild("kakunin_dialog").FindChild("ok").transform.localPosition= new Vector2(0.0f,-220.0f);
			}
	}

	/// <summary>
	/// iTween onupdate callback. It receives the tweened value (0 to 1 on show, 1 to 0 on hide) and
	/// uses it as the dialog's alpha.
	/// </summary>
	public void            showGatyaKakuninStart(float f){
		gameObject.transform.FindChild("Canvas").FindChild("kakunin_dialog").GetComponent<CanvasGroup>().alpha=f;
	}
	/// <summary>
	/// Called when the enter move completes. It unlocks input but leaves attacks disabled while the
	/// dialog is open.
	/// </summary>
	public void            showGatyaKakuninEnd(){
		BattleManager.getInstance().setTapFlg(true);
	}

	/// <summary>
	/// Closes the dialog: it locks input, waits 0.1s, fades it out, and slides it back to y=500.
	/// </summary>
	public void            hideGatyaKakuninStart(){
		if(!BattleManager.getInstance().getTapFlg ()){	return;	}
		BattleManager.getInstance().playSe(0);
		BattleManager.getInstance().setTapFlg(false);

		iTween.ValueTo(gameObject,iTween.Hash("delay" , 0.1f , "from",1.0 , "to" , 0.0f ,"time", 0.2f, "onupdate", "showGatyaKakuninStart"));
		iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("kakunin_dialog").gameObject,iTween.Hash("y", 500 ,"to" , 0.2f ,"time", 0.3f  ,  "easeType" , iTween.EaseType.easeInBack , "oncomplete" , "hideGatyaKakuninEnd" ,"oncompletetarget" , gameObject));
	}

	/// <summary>
	/// Called when the exit move completes. It restores tapping and attacking, then deactivates the
	/// whole object, which showItemGetKakunin turns back on.
	/// </summary>
	public void            hideGatyaKakuninEnd(){
		BattleManager.getInstance().setTapFlg(true);
		BattleManager.getInstance().setAttackFlg(true);
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Switches from the dialog to the summon screen. It changes the music, sets screen mode 3, and
	/// marks enemies as not defeatable.
	/// </summary>
	public void            showGatyaMain(){
		if(!BattleManager.getInstance().getTapFlg () || BattleManager.getInstance().getGoStoryFlg()){	return;	}
		BattleManager.getInstance().stopBgm ();
		BattleManager.getInstance().playBgm (13);


		BattleManager.getInstance().playSe(0);
		BattleManager.getInstance().enemy_taosenai_flg=true;
		BattleManager.getInstance().setGamenMode(3);
		BattleManager.getInstance().setTapFlg(false);
		// Uses the same exit tween as hideGatyaKakuninStart but completes into showGatyaMain2, so
		// this object stays active to host the summon screen.
		iTween.ValueTo(gameObject,iTween.Hash("delay" , 0.1f , "from",1.0 , "to" , 0.0f ,"time", 0.2f, "onupdate", "showGatyaKakuninStart"));
		iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("kakunin_dialog").gameObject,iTween.Hash("y", 500 ,"to" , 0.2f ,"time", 0.3f  ,  "easeType" , iTween.EaseType.easeInBack , "oncomplete" , "showGatyaMain2" ,"oncompletetarget" , gameObject));
	}
	/// <summary>
	/// Leaves the input lock set and keeps enemies non-defeatable. Nothing here unlocks input
	/// again.
	/// </summary>
	public void            showGatyaMain2(){
		BattleManager.getInstance().setTapFlg(false);
		BattleManager.getInstance().enemy_taosenai_flg=true;
		gatya_main_obj=(GameObject)Instantiate(gatya_main_def);
		// Passing false keeps the prefab's own local layout under this object instead of its world
		// position.
		gatya_main_obj.transform.SetParent(gameObject.transform, false);
		gatya_main_obj.name="GatyaMain";
		transform.FindChild("Canvas").FindChild("kakunin_dialog").gameObject.SetActive(false);
		transform.FindChild("Canvas").FindChild("bg").gameObject.SetActive(false);
	}

	/// <summary>
	/// Hides the dialog and backdrop at once with no tween, and changes none of the BattleManager
	/// flags.
	/// </summary>
	public void            hideZenryokuGatya(){
		transform.FindChild("Canvas").FindChild("kakunin_dialog").gameObject.SetActive(false);
		transform.FindChild("Canvas").FindChild("bg").gameObject.SetActive(false);
	}

	/// <summary>
	/// Press feedback: enlarges "ok" to 1.1 only when input is unlocked and no other button already
	/// looks pressed.
	/// </summary>
	public void            onOkClick(){
		if(BattleManager.getInstance().getTapFlg () && !tap_flg){
			tap_flg=true;
			iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("kakunin_dialog").FindChild("ok").gameObject , iTween.Hash("time", 0.2f  ,"x", 1.1f ,"y", 1.1f ,  "easeType" , iTween.EaseType.easeOutBack));
		}
	}
	/// <summary>
	/// Release feedback: scales "ok" back to 1 only if something was drawn pressed.
	/// </summary>
	public void            unOkClick(){
		if(tap_flg){
			tap_flg=false;
			iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("kakunin_dialog").FindChild("ok").gameObject , iTween.Hash("time", 0.2f  ,"x",1f ,"y", 1f ,  "easeType" , iTween.EaseType.easeOutBack));
		}
	}


	/// <summary>
	/// Locks input and spawns the full-summon confirmation. The dialog stays visible behind it.
	/// </summary>
	public void            tapZenryoku(){
		if(!BattleManager.getInstance().getTapFlg () || BattleManager.getInstance().getGoStoryFlg()){	return;	}
		BattleManager.getInstance().setTapFlg(false);
		BattleManager.getInstance().playSe(0);
		Instantiate(zenryoku_kakunin_def);
	}

	/// <summary>
	/// Same press handling as onOkClick, applied to the "ok2" button.
	/// </summary>
	public void            onZenryokuClick(){
		if(BattleManager.getInstance().getTapFlg () && !tap_flg){
			tap_flg=true;
			iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("kakunin_dialog").FindChild("ok2").gameObject , iTween.Hash("time", 0.2f  ,"x", 1.1f ,"y", 1.1f ,  "easeType" , iTween.EaseType.easeOutBack));
		}
	}
	/// <summary>
	/// Same release handling as unOkClick, applied to the "ok2" button.
	/// </summary>
	public void            unZenryokuClick(){
		if(tap_flg){
			tap_flg=false;
			iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("kakunin_dialog").FindChild("ok2").gameObject , iTween.Hash("time", 0.2f  ,"x",1f ,"y", 1f ,  "easeType" , iTween.EaseType.easeOutBack));
		}
	}



	/// <summary>
	/// Same press handling as onOkClick, applied to the "close" button.
	/// </summary>
	public void            onCloseClick(){
		if(BattleManager.getInstance().getTapFlg () && !tap_flg){
			tap_flg=true;
			iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("kakunin_dialog").FindChild("close").gameObject , iTween.Hash("time", 0.2f  ,"x", 1.1f ,"y", 1.1f ,  "easeType" , iTween.EaseType.easeOutBack));
		}
	}
	/// <summary>
	/// Same release handling as unOkClick, applied to the "close" button.
	/// </summary>
	public void            unCloseClick(){
		if(tap_flg){
			tap_flg=false;
			iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("kakunin_dialog").FindChild("close").gameObject , iTween.Hash("time", 0.2f  ,"x",1f ,"y", 1f ,  "easeType" , iTween.EaseType.easeOutBack));
		}
	}


}
