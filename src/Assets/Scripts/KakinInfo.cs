/*
 * Shows a purchase dialog whose labels setParam fills from an item number and the save data's
 * gengo_kbn value, then animates the dialog in and out. setParam blocks taps and attacks through
 * BattleManager, fades info_bg in through showStart and slides it to y 60; showEnd allows taps
 * again once the slide ends. The ok and no buttons scale up while held and back down on release,
 * tracked by tap_flg. okTap and noTap both close through tapClose, which fades info_bg out, slides
 * it to y 980 and ends in hideEnd, which restores taps and attacks and destroys the dialog.
 */
using UnityEngine;

public class KakinInfo : MonoBehaviour
{
    /// <summary>
    /// Item number given to setParam: the values 8 to 14 pick the text branches below, and no - 8
    /// is passed to Purchaser.Start2.
    /// </summary>
    private int no;
    /// <summary>
    /// Set while the ok or no button is held, so a press scales a button up only once and a release
    /// scales back only after a recorded press; both buttons share this one flag.
    /// </summary>
    private bool tap_flg;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// iTween calls this on every update of a ValueTo, passing the current tweened value, which
    /// becomes info_bg's alpha; the open tween runs 0 to 1 and the close tween 1 to 0, so f stays
    /// within 0..1.
    /// </summary>
    public void showStart(float f)
    {
        gameObject.transform.FindChild("Canvas").FindChild("info_bg").GetComponent<CanvasGroup>().alpha = f;
    }

    /// <summary>
    /// oncomplete callback of the opening MoveTo; taps stay blocked until the slide-in has
    /// finished, so no button reacts while the panel is still moving.
    /// </summary>
    public void showEnd()
    {
        BattleManager.getInstance().setTapFlg(true);
    }

    /// <summary>
    /// Start is empty, so the text and the opening animation appear only once this is called on a
    /// new instance; the method fills the labels and starts both tweens in one pass.
    /// </summary>
    public void setParam(int wno)
    {
        no = wno;

        // Alpha goes to 0 before the fade starts, so the panel is not drawn at its prefab opacity
        // for the frame before the first showStart update.
        gameObject.transform.FindChild("Canvas").FindChild("info_bg").GetComponent<CanvasGroup>().alpha = 0;

        // Taps come back in showEnd, after the slide-in, but attacks stay off until hideEnd, when
        // the dialog is destroyed.
        BattleManager.getInstance().setTapFlg(false);
        BattleManager.getInstance().setAttackFlg(false);
        // The fade (0.2 s) and the slide (0.3 s) run in parallel, so the alpha has reached 1
        // before showEnd fires at the end of the slide.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1f, "time", 0.2f, "onupdate", "showStart"));
        // easeOutBack overshoots past y 60 before settling there; oncompletetarget sends the
        // showEnd callback to this object rather than to info_bg, the object being moved.
        iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("info_bg").gameObject, iTween.Hash("time", 0.3f, "y", 60, "easeType", iTween.EaseType.easeOutBack, "oncomplete", "showEnd", "oncompletetarget", gameObject));

        // Shifts the item number to a zero-based value: no 8 passes 0 and no 14 passes 6, the same
        // 0 to 6 range that KakinOk.setParam branches on.
        gameObject.GetComponent<CompleteProject.Purchaser>().Start2(no - 8);
        // A gengo_kbn of 1 selects the Japanese texts; any other value, 0 included, falls through
        // to the English ones. Every item block below repeats this test.
        if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
        {
			// The tyui notice and the two button captions depend only on the language; just title,
			// kekka and kingaku change with no.
			gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("tyui").GetComponent<UnityEngine.UI.Text> ().text = "購入には実際のお金がかかります。未成年の方は必ず保護者の方の許可を得てから\n購入するようにしてください。\nプリンセスストーンは購入した分から先に使用されます。\n未課金を前提としたゲームバランスになっています。\nできるだけ購入せずにプレイすることをおすすめします。\nプリンセスストーンはログインボーナスやSNSへ投稿する、動画広告を見る、宝箱からランダムなどでも入手することができます。\n購入前に必ず設定画面のその他から利用規約を確認してください。";
            gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("ok").FindChild("Text").GetComponent<UnityEngine.UI.Text>().text = "購入";
            gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("no").FindChild("Text").GetComponent<UnityEngine.UI.Text>().text = "キャンセル";
        }
        else
        {
			gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("tyui").GetComponent<UnityEngine.UI.Text> ().text = "It costs real money to purchase. Parents who underage must obtain the permission of the guardian before purchasing. It is used from the purchase amount first. Game balance with premium charge. Recommend play without purchasing. Be sure to check the terms of use before purchasing.Terms of use are other on the setting screen.";
            gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("ok").FindChild("Text").GetComponent<UnityEngine.UI.Text>().text = "Buy";
            gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("no").FindChild("Text").GetComponent<UnityEngine.UI.Text>().text = "Cancel";

        }

        // Item 8 is a fixed pack whose quantities and price are literal text; items 9 to 14 read
        // Util.kakin_daiya1, Util.kakin_daiya2 and Util.kakin_kingaku at index no - 9. A no
        // outside 8..14 leaves these three labels as they were in the prefab.
        if (no == 8)
        {
            if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
            {
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("title").GetComponent<UnityEngine.UI.Text>().text = "初心者パック 購入";
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("kekka").GetComponent<UnityEngine.UI.Text>().text = "プリンセスストーン:1000個\n（500+500プレゼント！）\n転生リング:300個プレゼント\nエクスカリバー:１個プレゼント\n- エクスカリバーの効果 -\nタップダメージ + 1000%\n仲間のダメージ + 1000%";
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("kingaku").GetComponent<UnityEngine.UI.Text>().text = "600円";
            }
            else
            {
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("title").GetComponent<UnityEngine.UI.Text>().text = "Beginner Pack";
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("kekka").GetComponent<UnityEngine.UI.Text>().text = "Princess Stone: 1000\n(500 and 500 Present!)\nReinforcing ring: 300 Present\nExcalibur: 1 Present\n- Effect of Excalibur -\nTap damage + 1000 %\nFellow damage + 1000 %";
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("kingaku").GetComponent<UnityEngine.UI.Text>().text = "600JPY";
            }
        }
        else if (no == 9)
        {
            if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
            {
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("title").GetComponent<UnityEngine.UI.Text>().text = "プリンセスストーン 購入";
                // The parentheses make the two counts add as numbers before string concatenation;
                // without them, values of 500 and 500 would be appended as text and read "500500"
                // instead of "1000". Item 9 shows only the total, with no breakdown.
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("kekka").GetComponent<UnityEngine.UI.Text>().text = "プリンセスストーン:" + (Util.kakin_daiya1[0] + Util.kakin_daiya2[0]) + "個";
                // The price is the plain array value followed by a yen suffix; the English branch
                // appends "JPY" to the same element, so both languages show the same amount.
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("kingaku").GetComponent<UnityEngine.UI.Text>().text = Util.kakin_kingaku[0] + "円";
            }
            else
            {
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("title").GetComponent<UnityEngine.UI.Text>().text = "Princess Stone";
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("kekka").GetComponent<UnityEngine.UI.Text>().text = "Princess Stone:" + (Util.kakin_daiya1[0] + Util.kakin_daiya2[0]);
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("kingaku").GetComponent<UnityEngine.UI.Text>().text = Util.kakin_kingaku[0] + "JPY";
            }
        }
        else if (no == 10)
        {
            if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
            {
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("title").GetComponent<UnityEngine.UI.Text>().text = "プリンセスストーン 購入";
                // Items 10 to 12 also list the two parts: with kakin_daiya1[1] = 300 and
                // kakin_daiya2[1] = 30, kekka would show a total of 330 and then "(300+30" plus
                // the bonus text.
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("kekka").GetComponent<UnityEngine.UI.Text>().text = "プリンセスストーン:" + (Util.kakin_daiya1[1] + Util.kakin_daiya2[1]) + "個\n（" + Util.kakin_daiya1[1] + "+" + Util.kakin_daiya2[1] + "プレゼント！）\n広告削除(動画広告はオプション)";
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("kingaku").GetComponent<UnityEngine.UI.Text>().text = Util.kakin_kingaku[1] + "円";
            }
            else
            {
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("title").GetComponent<UnityEngine.UI.Text>().text = "Princess Stone";
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("kekka").GetComponent<UnityEngine.UI.Text>().text = "Princess Stone:" + (Util.kakin_daiya1[1] + Util.kakin_daiya2[1]) + "\n（" + Util.kakin_daiya1[1] + "+" + Util.kakin_daiya2[1] + "Present!）\nDelete ad (other video bonus ad)";
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("kingaku").GetComponent<UnityEngine.UI.Text>().text = Util.kakin_kingaku[1] + "JPY";

            }
        }
        else if (no == 11)
        {
            if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
            {
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("title").GetComponent<UnityEngine.UI.Text>().text = "プリンセスストーン 購入";
                // Index 2 here because no 11 - 9 = 2; the same offset of 9 holds in every branch
                // from item 9 to item 14.
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("kekka").GetComponent<UnityEngine.UI.Text>().text = "プリンセスストーン:" + (Util.kakin_daiya1[2] + Util.kakin_daiya2[2]) + "個\n（" + Util.kakin_daiya1[2] + "+" + Util.kakin_daiya2[2] + "プレゼント！）\n広告削除(動画広告はオプション)";
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("kingaku").GetComponent<UnityEngine.UI.Text>().text = Util.kakin_kingaku[2] + "円";
            }
            else
            {
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("title").GetComponent<UnityEngine.UI.Text>().text = "Princess Stone";
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("kekka").GetComponent<UnityEngine.UI.Text>().text = "Princess Stone:" + (Util.kakin_daiya1[2] + Util.kakin_daiya2[2]) + "\n（" + Util.kakin_daiya1[2] + "+" + Util.kakin_daiya2[2] + "Present!）\nDelete ad (other video bonus ad)";
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("kingaku").GetComponent<UnityEngine.UI.Text>().text = Util.kakin_kingaku[2] + "JPY";

            }
        }
        else if (no == 12)
        {
            if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
            {
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("title").GetComponent<UnityEngine.UI.Text>().text = "プリンセスストーン 購入";
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("kekka").GetComponent<UnityEngine.UI.Text>().text = "プリンセスストーン:" + (Util.kakin_daiya1[3] + Util.kakin_daiya2[3]) + "個\n（" + Util.kakin_daiya1[3] + "+" + Util.kakin_daiya2[3] + "プレゼント！）\n広告削除(動画広告はオプション)";
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("kingaku").GetComponent<UnityEngine.UI.Text>().text = Util.kakin_kingaku[3] + "円";
            }
            else
            {
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("title").GetComponent<UnityEngine.UI.Text>().text = "Princess Stone";
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("kekka").GetComponent<UnityEngine.UI.Text>().text = "Princess Stone:" + (Util.kakin_daiya1[3] + Util.kakin_daiya2[3]) + "\n（" + Util.kakin_daiya1[3] + "+" + Util.kakin_daiya2[3] + "Present!）\nDelete ad (other video bonus ad)";
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("kingaku").GetComponent<UnityEngine.UI.Text>().text = Util.kakin_kingaku[3] + "JPY";

            }
        }
        else if (no == 13)
        {
            if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
            {
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("title").GetComponent<UnityEngine.UI.Text>().text = "プリンセスストーン 購入";
                // Items 13 and 14 differ from 10 to 12 only in the ad note appended after the
                // breakdown; item 13 reads element 4.
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("kekka").GetComponent<UnityEngine.UI.Text>().text = "プリンセスストーン:" + (Util.kakin_daiya1[4] + Util.kakin_daiya2[4]) + "個\n（" + Util.kakin_daiya1[4] + "+" + Util.kakin_daiya2[4] + "プレゼント！）\n広告削除(動画広告スキップ)\n※動画広告を見ずに\nボーナスを受け取れます";
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("kingaku").GetComponent<UnityEngine.UI.Text>().text = Util.kakin_kingaku[4] + "円";
			} else
			{
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("title").GetComponent<UnityEngine.UI.Text>().text = "Princess Stone";
				gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("kekka").GetComponent<UnityEngine.UI.Text>().text = "Princess Stone:" + (Util.kakin_daiya1[4] + Util.kakin_daiya2[4]) + "\n（" + Util.kakin_daiya1[4] + "+" + Util.kakin_daiya2[4] + "Present!）\nDelete ad (video ad skip)\n※Get a bonus without \nlooking at video ad";
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("kingaku").GetComponent<UnityEngine.UI.Text>().text = Util.kakin_kingaku[4] + "JPY";

			}
        }
        else if (no == 14)
        {
            if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
            {
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("title").GetComponent<UnityEngine.UI.Text>().text = "プリンセスストーン 購入";
                // Last handled item: no 14 reads element 5 of each Util array, so these arrays
                // need at least six elements.
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("kekka").GetComponent<UnityEngine.UI.Text>().text = "プリンセスストーン:" + (Util.kakin_daiya1[5] + Util.kakin_daiya2[5]) + "個\n（" + Util.kakin_daiya1[5] + "+" + Util.kakin_daiya2[5] + "プレゼント！）\n広告削除(動画広告スキップ)\n※動画広告を見ずに\nボーナスを受け取れます";
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("kingaku").GetComponent<UnityEngine.UI.Text>().text = Util.kakin_kingaku[5] + "円";
			} else
			{
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("title").GetComponent<UnityEngine.UI.Text>().text = "Princess Stone";
				gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("kekka").GetComponent<UnityEngine.UI.Text>().text = "Princess Stone:" + (Util.kakin_daiya1[5] + Util.kakin_daiya2[5]) + "\n（" + Util.kakin_daiya1[5] + "+" + Util.kakin_daiya2[5] + "Present!）\nDelete ad (video ad skip)\n※Get a bonus without \nlooking at video ad";
                gameObject.transform.FindChild("Canvas").FindChild("info_bg").FindChild("kingaku").GetComponent<UnityEngine.UI.Text>().text = Util.kakin_kingaku[5] + "JPY";

			}
        }
    }

    /// <summary>
    /// Acts only while taps are allowed, so it does nothing during either animation; it starts the
    /// close through tapClose, plays sound effect 0 and then opens an external URL with
    /// Application.OpenURL.
    /// </summary>
    public void okTap()
    {
        if (BattleManager.getInstance().getTapFlg())
        {
            tapClose();
            BattleManager.getInstance().playSe(0);
            Application.OpenURL("https://store.example/url/pack.html");
        }
    }

    /// <summary>
    /// Ignored while taps are blocked or while a press is already recorded; iTween.Stop cancels any
    /// unfinished scale tween on the button so the 1.1 scale-up does not compete with a release
    /// tween.
    /// </summary>
    public void onOkClick()
    {
        if (BattleManager.getInstance().getTapFlg() && !tap_flg)
        {
            tap_flg = true;
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("info_bg").transform.FindChild("ok").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("info_bg").transform.FindChild("ok").gameObject, iTween.Hash("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
        }
    }

    /// <summary>
    /// Checks only tap_flg, not the BattleManager tap flag, so a button pressed just before the
    /// close starts can still return to scale 1 while the panel slides out.
    /// </summary>
    public void unOkClick()
    {
        if (tap_flg)
        {
            tap_flg = false;
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("info_bg").transform.FindChild("ok").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("info_bg").transform.FindChild("ok").gameObject, iTween.Hash("time", 0.2f, "x", 1f, "y", 1f, "easeType", iTween.EaseType.easeOutBack));
        }
    }

    /// <summary>
    /// Clears the tap flag first so a second tap during the slide-out is ignored; the fade waits
    /// 0.1 s and runs 0.2 s, ending together with the 0.3 s slide.
    /// </summary>
    public void tapClose()
    {
        if (BattleManager.getInstance().getTapFlg())
        {
            BattleManager.getInstance().setTapFlg(false);
            iTween.ValueTo(gameObject, iTween.Hash("delay", 0.1f, "from", 1d, "to", 0f, "time", 0.2f, "onupdate", "showStart"));
            // easeInBack pulls the panel back slightly before it rises to y 980; on arrival,
            // hideEnd is called on this object.
            iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("info_bg").gameObject, iTween.Hash("time", 0.3f, "y", 980, "easeType", iTween.EaseType.easeInBack, "oncomplete", "hideEnd", "oncompletetarget", gameObject));
            BattleManager.getInstance().playSe(0);
        }
    }

    /// <summary>
    /// Cancel path: closes without opening anything; tapClose repeats this flag check itself.
    /// </summary>
    public void noTap()
    {
        if (BattleManager.getInstance().getTapFlg())
        {
            tapClose();
        }
    }

    /// <summary>
    /// Same press behaviour as onOkClick, applied to the no button.
    /// </summary>
    public void onNoClick()
    {
        if (BattleManager.getInstance().getTapFlg() && !tap_flg)
        {
            tap_flg = true;
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("info_bg").transform.FindChild("no").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("info_bg").transform.FindChild("no").gameObject, iTween.Hash("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
        }
    }

    /// <summary>
    /// Release counterpart of onNoClick; like unOkClick it tests only tap_flg.
    /// </summary>
    public void unNoClick()
    {
        if (tap_flg)
        {
            tap_flg = false;
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("info_bg").transform.FindChild("no").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("info_bg").transform.FindChild("no").gameObject, iTween.Hash("time", 0.2f, "x", 1f, "y", 1f, "easeType", iTween.EaseType.easeOutBack));
        }
    }

    /// <summary>
    /// Last step of every close: it restores both flags that setParam cleared and destroys the
    /// dialog, so showing it again takes a new instance and a new setParam call.
    /// </summary>
    public void hideEnd()
    {
        BattleManager.getInstance().setTapFlg(true);
        BattleManager.getInstance().setAttackFlg(true);
        Destroy(gameObject);
    }
}
