/*
 * Plays a special attack built from repeated clack_1_def bursts. startAnm runs the windup, a row
 * of four bursts, the background shift and a ten-burst sweep, then launches the body diagonally.
 * When that iTween move completes, endSlash resets the pose and starts clackStart, which runs the
 * finishing bursts and ends the attack. The damage factors across the sequence add up to 1.0 (5 ×
 * 0.02 + 0.1 + 10 × 0.05 + 0.3).
 */
using System.Collections;
using System.Collections.Generic;
using BigInteger = System.Numerics.BigInteger;
using UnityEngine;
using UnityEngine.SceneManagement;


public class DeadlySensi : MonoBehaviour
{
    public Sprite[] sp;
    public GameObject clack_1_def;
    public BigInteger damage;

    // Start is called before the first frame update
    void Start()
    {
        damage = Util.byBigInteger(BattleManager.getInstance().getNakamaCltDamage(1), 50);
        this.gameObject.transform.position = new Vector2(180, -240);
        this.gameObject.GetComponent<SpriteRenderer>().sprite = sp[0];
        StartCoroutine(startAnm());
    }

    IEnumerator startAnm()
    {
        //白い画面
        yield return new WaitForSeconds(1);
        BattleManager.getInstance().playVoice(2, 2, 2, 2);
        BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(2) + 2] = 1;
        yield return new WaitForSeconds(1);
        this.gameObject.GetComponent<SpriteRenderer>().sprite = sp[1];
        yield return new WaitForSeconds(0.5f);

        this.gameObject.GetComponent<SpriteRenderer>().sprite = sp[2];
        yield return new WaitForSeconds(0.1f);
        this.gameObject.GetComponent<SpriteRenderer>().sprite = sp[3];

        Deadly.getInstanse().gamenShake(0.1f, 30);

        //パチ音
        for (int i = 0; i < 4; i++)
        {
            // Four bursts 120 apart march left from x = -20 to -380, 0.2 s apart, and deal no
            // damage.
            BattleManager.getInstance().playSe(20, 2);
            GameObject clack = Instantiate(clack_1_def) as GameObject;
            clack.transform.position = new Vector2(-20 - i * 120, 120);
            clack.transform.localScale = new Vector2(6, 6);
            yield return new WaitForSeconds(0.2f);
        }



        yield return new WaitForSeconds(1);
        Deadly.getInstanse().moveBg(1, 600, 0);
        iTween.MoveBy(this.gameObject, iTween.Hash("time", 1f, "x", 600, "y", 0));
        yield return new WaitForSeconds(0.5f);

        //本編開始

        //パチ連発
        for (int i = 0; i < 10; i++)
        {
            // The sweep places bursts 120 apart from x = 360 leftward to -720. The fourth burst
            // starts a longer shake.
            if (i == 3)
            {
                Deadly.getInstanse().gamenShake(1f, 20);
            }
            GameObject clack = Instantiate(clack_1_def) as GameObject;
            clack.transform.position = new Vector2(360 - i * 120, 120);
            clack.transform.localScale = new Vector2(6, 6);
            // Only the middle five bursts (i = 2–6, x from 120 to -360) show damage, each at a
            // random offset of up to 64.
            if (i >= 2 && i <= 6)
            {
                Deadly.getInstanse().showDamage(Util.byBigInteger(damage, 0.02f), new Vector2(clack.transform.position.x + UnityEngine.Random.Range(-64, 64), clack.transform.position.y + UnityEngine.Random.Range(-64, 64)));
            }
            BattleManager.getInstance().playSe(20, 2);
            yield return new WaitForSeconds(0.2f);
        }
        BattleManager.getInstance().playVoice(2, 2, 3, 2);
        BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(2) + 3] = 1;
        // The body jumps to (0, 600) tilted 30° and is tweened to (100, -400) in 0.2 s. Its
        // completion calls endSlash, which continues the attack, so startAnm ends here.
        this.gameObject.transform.rotation = Quaternion.Euler(0, 0, 30);
        this.gameObject.GetComponent<SpriteRenderer>().sprite = sp[2];
        this.gameObject.transform.position = new Vector2(0, 600);
        iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.2f, "x", 100, "y", -400, "oncomplete", "endSlash", "oncompletetarget", this.gameObject, "easeType", iTween.EaseType.linear));
    }

    public void endSlash()
    {
        Deadly.getInstanse().gamenShake(0.1f, 30);
        this.gameObject.transform.rotation = Quaternion.Euler(0, 0, 0);
        this.gameObject.GetComponent<SpriteRenderer>().sprite = sp[3];
        StartCoroutine(clackStart());


    }
    /// <summary>
    /// Started by endSlash. It shows one large burst worth 0.1, then ten random bursts worth 0.05
    /// each while the body rises by (400, 400), then a final 0.3 burst before endDeadly and
    /// self-destruction.
    /// </summary>
    IEnumerator clackStart()
    {
        BattleManager.getInstance().playSe(20, 2);
        GameObject obj = Instantiate(clack_1_def) as GameObject;
        obj.transform.position = new Vector2(-160, 150);
        obj.transform.localScale = new Vector2(8, 8);
        Deadly.getInstanse().showDamage(Util.byBigInteger(damage, 0.1f), new Vector2(obj.transform.position.x + UnityEngine.Random.Range(-64, 64), obj.transform.position.y + UnityEngine.Random.Range(-64, 64)));

        yield return new WaitForSeconds(0.4f);
        this.gameObject.GetComponent<SpriteRenderer>().sprite = sp[4];
        yield return new WaitForSeconds(0.1f);
        this.gameObject.GetComponent<SpriteRenderer>().sprite = sp[0];
        yield return new WaitForSeconds(0.1f);
        iTween.MoveBy(this.gameObject, iTween.Hash("time", 0.2f, "x", 400, "y", 400));
        Deadly.getInstanse().gamenShake(1f, 20);
        for (int i = 0; i < 10; i++)
        {
            BattleManager.getInstance().playSe(20, 2);
            GameObject clack = Instantiate(clack_1_def) as GameObject;
            clack.transform.position = new Vector2(-200 + UnityEngine.Random.Range(0, 300), UnityEngine.Random.Range(0, 200));
            // Sort order follows the body's height: at y = -400 it is 1400, and it falls as the
            // MoveBy lifts the body, so later bursts draw beneath earlier ones.
            clack.GetComponent<SpriteRenderer>().sortingOrder = (int)(1000 - this.gameObject.transform.position.y);
            clack.transform.localScale = new Vector2(6, 6);
            // These numbers sit 140 below their burst instead of around it.
            Deadly.getInstanse().showDamage(Util.byBigInteger(damage, 0.05f), new Vector2(clack.transform.position.x + UnityEngine.Random.Range(-64, 64), clack.transform.position.y - 140));
            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForSeconds(0.1f);
        Deadly.getInstanse().gamenShake(0.5f, 60);
        GameObject obj2 = Instantiate(clack_1_def) as GameObject;
        obj2.transform.position = new Vector2(-80, 300);
        obj2.transform.localScale = new Vector2(10, 10);
        Deadly.getInstanse().showDamage(Util.byBigInteger(damage, 0.3f), new Vector2(obj2.transform.position.x + UnityEngine.Random.Range(-64, 64), obj2.transform.position.y + UnityEngine.Random.Range(-64, 64)));
        BattleManager.getInstance().playSe(20, 2);
        Deadly.getInstanse().endDeadly();
        Destroy(this.gameObject);

    }

}
