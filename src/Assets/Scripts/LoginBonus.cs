/*
 * Shows a login bonus dialog, grants the reward as soon as it starts, and plays a staged reveal
 * before it can be closed. Start derives the day and amount from login_day_cnt, pays it, and fades
 * and slides the panel in; the slide's completion calls startEnd, whose coroutine animates info_1,
 * spawns the kirakira effect and then reveals the ok button. okTap slides the panel out, and
 * closeEnd either opens an info_def dialog or re-enables attacks, then destroys the effect and the
 * dialog.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoginBonus : MonoBehaviour {
	
    public GameObject info_def;
    public GameObject kirakira_def;
    /// <summary>
    /// Effect instance created in startKiraAnm and destroyed along with the dialog in closeEnd.
    /// </summary>
    private GameObject kirakira;

    bool attack_flg = false;

    private bool b_tap_flg;
    /// <summary>
    /// Set on press and cleared on release so the press sound and grow play once per touch.
    /// </summary>
    private bool tap_flg;

    private bool henkou_flg = true;
	void Start () {
        // Attacks stay disabled from here until closeEnd decides what comes next.
        BattleManager.getInstance().setAttackFlg(false);

        // Read before the increment below: with login_day_cnt 4 the text says day 5, 104 are
        // granted, then the count becomes 5.
        transform.FindChild("Canvas").FindChild("obj").FindChild("info").GetComponent<Text>().text = "ログイン" + (BattleManager.getInstance().getSaveData().login_day_cnt+1).ToString() + "日ボーナス！！";
        transform.FindChild("Canvas").FindChild("obj").FindChild("info2").GetComponent<Text>().text = (100 + BattleManager.getInstance().getSaveData().login_day_cnt).ToString() + "個ゲット！";
        BattleManager.getInstance().addDaia(100 + BattleManager.getInstance().getSaveData().login_day_cnt);
        BattleManager.getInstance().getSaveData().login_day_cnt++;

        // Starts invisible; the fade below takes alpha to 1 over 0.2 s while the slide to y 50
        // waits 0.5 s before moving.
        transform.FindChild("Canvas").FindChild("obj").GetComponent<CanvasGroup>().alpha = 0f;
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.2f, "onupdate", "fade"));
        iTween.MoveTo(transform.FindChild("Canvas").FindChild("obj").gameObject, iTween.Hash("delay", 0.5f, "time", 0.5f, "y", 50, "easeType", iTween.EaseType.easeOutBack,"oncomplete", "startEnd", "oncompletetarget", this.gameObject));
        // Hidden until startKiraAnm reveals them, so the dialog cannot be closed before the reward
        // is shown.
        transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject.SetActive(false);
        transform.FindChild("Canvas").FindChild("obj").FindChild("info2").gameObject.SetActive(false);
        transform.FindChild("Canvas").FindChild("obj").FindChild("Image").gameObject.SetActive(false);
	}

    public void okOnClick() {
        // No BattleManager tap check here; only the local flag prevents a repeated press.
        if (tap_flg == false) {
            tap_flg = true;

            BattleManager.getInstance().playSe(0);

            //拡大
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject, iTween.Hash("time", 0.2f, "x", 1.1f, "y", 1.1f, "easeType", iTween.EaseType.easeOutBack));
        }
    }
    public void okUnClick() {
        if (tap_flg == true) {
            tap_flg = false;
            iTween.Stop(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject);
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject, iTween.Hash("time", 0.2f, "x", 1f, "y", 1f, "easeType", iTween.EaseType.easeOutBack));
        }
    }
    public void okTap() {
        // Hiding ok first keeps a second tap from starting another close animation.
        transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject.SetActive(false);

        iTween.ValueTo(this.gameObject, iTween.Hash("delay", 0.1f, "from", 1f, "to", 0f, "time", 0.2f, "onupdate", "fade"));
        // Slides the panel up to y 1040 while the alpha fades to 0; closeEnd runs on completion.
        iTween.MoveTo(transform.FindChild("Canvas").FindChild("obj").gameObject, iTween.Hash("time", 0.3f, "y", 1040, "easeType", iTween.EaseType.easeInBack, "oncomplete", "closeEnd", "oncompletetarget", this.gameObject));
    }

    public void fade(float f) {
        transform.FindChild("Canvas").FindChild("obj").GetComponent<CanvasGroup>().alpha = f;
    }

    public void startEnd() {
        StartCoroutine(startKiraAnm());
    }
    IEnumerator startKiraAnm() {
        // Drives mojiFade with f from 1 to 0 over 0.3 s, then waits a second before the reward
        // appears.
        iTween.ValueTo(this.gameObject, iTween.Hash("time", 0.3f, "from", 1f, "to", 0f, "onupdate", "mojiFade"));
        yield return new WaitForSeconds(1f);

        BattleManager.getInstance().playSe(12);

        // Placed at info2's position even though info2 is still inactive; its transform is valid
        // either way.
        kirakira = GameObject.Instantiate(kirakira_def);
        kirakira.transform.position = transform.FindChild("Canvas").FindChild("obj").FindChild("info2").transform.position;

        transform.FindChild("Canvas").FindChild("obj").FindChild("info2").gameObject.SetActive(true);
        transform.FindChild("Canvas").FindChild("obj").FindChild("Image").gameObject.SetActive(true);

        // The ok button appears about 2 seconds after the slide-in ends.
        yield return new WaitForSeconds(1f);
        transform.FindChild("Canvas").FindChild("obj").FindChild("ok").gameObject.SetActive(true);
    }

    public void mojiFade(float f) {
        // info_1 is switched on at the first update so it is visible for the whole animation.
        if (transform.FindChild("Canvas").FindChild("obj").FindChild("info_1").gameObject.activeSelf == false) {
            transform.FindChild("Canvas").FindChild("obj").FindChild("info_1").gameObject.SetActive(true);
        }
        // Scale is 3 - 3f: at f = 1 it is 0, at f = 0.5 it is 1.5, at f = 0 it is 3, so the text
        // grows while its alpha f fades out.
        transform.FindChild("Canvas").FindChild("obj").FindChild("info_1").transform.localScale = new Vector2(3f - (3f *f), 3f - (3f *f));
        transform.FindChild("Canvas").FindChild("obj").FindChild("info_1").GetComponent<Text>().color = new Color(1, 1, 1, f);
    }

    public void closeEnd() {
        // getKidouInfoKbn2 is checked first, so when both values are positive the dialog gets
        // param 1; attacks are re-enabled here only when neither is positive.
        if(BattleManager.getInstance().getKidouInfoKbn2() > 0){
            //案内表示あり
            GameObject.Instantiate(info_def).GetComponent<KidouInfo>().setParam(1);
        } else if (BattleManager.getInstance().getKidouInfoKbn() > 0) {
            //案内表示あり
            GameObject.Instantiate(info_def).GetComponent<KidouInfo>().setParam(0);
        } else {
            //案内表示なし
            BattleManager.getInstance().setAttackFlg(true);
        }
        // The effect is a separate object, so it is removed explicitly before the dialog.
        Destroy(kirakira);
        Destroy(this.gameObject);
    }
}
