/*
 * Animates the princess character. She breathes in a loop of Y-scale tweens. Each startAnm call
 * plays a short attack clip, and successive calls chain into a three-step combo. Now and then she
 * also dashes to a random spot and plays a voice. now_no picks the clip, move_flg blocks new clips
 * during a dash, and attack_flg gates the dash. attackAnm resets the combo and restarts breathing
 * when it finishes.
 */
using System.Collections;
using UnityEngine;

public class Hime : MonoBehaviour
{
    private int now_no;
    public Sprite[] hime_sp;
    private int hime_attack_cnt;
    private bool attack_flg = true;
    private bool move_flg;
    /// <summary>
    /// These are shadow offsets indexed by sprite frame, so hime_sp must hold at least these 14
    /// frames (0..13).
    /// </summary>
    private int[] kage_x = new int[] {
        14,  32,  32,  12,  12,  12,  12,  26,  26,  38,  30,   4,   4, 4
    };
    private int[] kage_y = new int[] {
        -8,  -8,  -8,  -8,  -8,  -8,  -8,  -8,  -8,  -8,  -8,  -8,  -8, -8
    };

    public Hime()
    {
    }

    private void Start()
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = this.hime_sp[0];
        this.now_no = 0;
        // Lower positions draw in front. For example, y = -100 gives order 1100 and y = 140 gives
        // 860.
        this.GetComponent<SpriteRenderer>().sortingOrder = 1000 - (int)this.transform.position.y;
        breath1();
    }

    /// <summary>
    /// breath1 and breath2 name each other as oncomplete, so Y scale swings 1.02 ↔ 0.98 every 1.2 s
    /// until iTween.Stop breaks the chain.
    /// </summary>
    public void breath1()
    {
        iTween.ScaleTo(this.gameObject, iTween.Hash(new object[]
        {
        "delay", 0f,
        "time", 1.2f,
        "y", 1.02f, 
        "easeType", iTween.EaseType.easeInOutSine,
        "oncomplete", "breath2",
        "oncompletetarget", base.gameObject
        }));
    }

    public void breath2()
    {
        iTween.ScaleTo(this.gameObject, iTween.Hash(new object[]
        {
        "delay", 0f,
        "time", 1.2f,
        "y", 0.98f,
        "easeType", iTween.EaseType.easeInOutSine,
        "oncomplete", "breath1",
        "oncompletetarget", base.gameObject
        }));
    }

    public void startAnm()
    {
        if (BattleManager.getInstance().getGoStoryFlg())
        {
            return;
        }

        // Restarting advances the combo: now_no 1 plays frames 1-4, 2 plays 5-8, and 3 plays 9-13
        // and wraps to 0. A call during the 1.2-1.25 s clip moves on to the next step. iTween.Stop
        // also halts breathing, which is why the scale is reset here.
        if (!this.move_flg)
        {
            iTween.Stop(this.gameObject);
            StopCoroutine("attackAnm");
            this.gameObject.transform.localScale = new Vector2(1f, 1f);
            this.now_no++;

            StartCoroutine("attackAnm");
        }

        this.hime_attack_cnt++;
        // After 10 calls, each further call has a 1-in-15 chance (Random.Range(0, 15) == 0) to
        // re-arm the dash.
        if (this.hime_attack_cnt >= 10 && UnityEngine.Random.Range(0, 15) == 0)
        {
            this.attack_flg = true;
        }

        if (this.attack_flg)
        {
            BattleManager.getInstance().himeAttackVoice();
            this.attack_flg = false;
            this.move_flg = true;
            this.hime_attack_cnt = 0;
            // The dash targets x -60..59 and y -180..139. moveEnd clears move_flg and re-sorts by
            // the new y.
            iTween.MoveTo(this.gameObject, iTween.Hash(new object[]
            {
            "time", 0.2f,
            "x", Random.Range(-60, 60),
            "y", Random.Range(-180, 140),
            "oncomplete", "moveEnd",
            }));
        }
    }

    public void moveEnd()
    {
        this.move_flg = false;
        this.GetComponent<SpriteRenderer>().sortingOrder = 1000 - (int)this.transform.position.y;
    }

    private IEnumerator attackAnm()
    {
        int start_no = 0;
        int anm_cnt = 0;

        if (now_no == 1)
        {
            start_no = 1;
            anm_cnt = 4;
        }
        else if (now_no == 2)
        {
            start_no = 5;
            anm_cnt = 4;
        }
        else
        {
            start_no = 9;
            anm_cnt = 5;
            this.now_no = 0;
        }

        for (int i = 0; i < anm_cnt; i++)
        {
            GetComponent<SpriteRenderer>().sprite = this.hime_sp[start_no + i];
            transform.FindChild("kage").transform.localPosition = new Vector2(this.kage_x[start_no + i], this.kage_y[start_no + i] + 40);
            yield return new WaitForSeconds(0.05f);
        }
        yield return new WaitForSeconds(1f);

        // A finished clip re-arms the dash, resets the combo to its first step and returns to
        // frame 0 with breathing.
        iTween.Stop(this.gameObject);
        StopCoroutine("attackAnm");
        this.attack_flg = true;

        this.now_no = 0;
        GetComponent<SpriteRenderer>().sprite = this.hime_sp[0];
        transform.FindChild("kage").transform.localPosition = new Vector2(this.kage_x[0], this.kage_y[0] + 40);
        breath1();
    }
}
