/*
 * Plays a special attack in the single coroutine startAnm. The body cycles sprite frames, a
 * mahoujin_def object appears, and after the background shift one large blast is followed by
 * twenty damage numbers scattered over the field. The attack ends with endDeadly and the object
 * destroying itself. The twenty hits use factor 0.05 each, 1.0 in total.
 */
using System.Collections;
using System.Collections.Generic;
using BigInteger = System.Numerics.BigInteger;
using UnityEngine;
using UnityEngine.SceneManagement;


public class DeadlySinkan : MonoBehaviour
{
    public Sprite[] sp;
    public GameObject mahoujin_def;
    public GameObject mahou_1_def;
    public BigInteger damage;

    // Start is called before the first frame update
    void Start()
    {
        damage = Util.byBigInteger(BattleManager.getInstance().getNakamaCltDamage(8), 50);
        this.gameObject.transform.position = new Vector2(180, -240);
        this.gameObject.GetComponent<SpriteRenderer>().sprite = sp[0];
        StartCoroutine(startAnm());
    }

    IEnumerator startAnm()
    {
        //白い画面
        yield return new WaitForSeconds(1);


        this.gameObject.GetComponent<SpriteRenderer>().sprite = sp[3];

        // Four cycles of sprites 1–3 at 0.1 s take 1.2 s, and the first voice plays at the start
        // of the third cycle.
        for (int i = 0; i < 4; i++)
        {
            if (i == 2)
            {
                BattleManager.getInstance().playVoice(2, 9, 2, 2);
                BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(9) + 2] = 1;
            }
            for (int j = 1; j < 4; j++)
            {
                this.gameObject.GetComponent<SpriteRenderer>().sprite = sp[j];
                yield return new WaitForSeconds(0.1f);
            }
        }
        for (int i = 0; i < 3; i++)
        {
            for (int j = 1; j < 4; j++)
            {
                this.gameObject.GetComponent<SpriteRenderer>().sprite = sp[j];
                // Spawned once, on the first frame of the second cycle, 50 left of and 340 below
                // the body. Its order of 1000 in the Deadly layer sits under the 1100 used for the
                // ninja slashes.
                if (i == 1 && j == 1)
                {
                    BattleManager.getInstance().playSe(19, 2);
                    GameObject mahoujin = Instantiate(mahoujin_def) as GameObject;
                    mahoujin.transform.localScale = new Vector2(4, 4);
                    mahoujin.transform.position = new Vector2(this.gameObject.transform.position.x - 50, this.gameObject.transform.position.y - 340);
                    mahoujin.GetComponent<SpriteRenderer>().sortingLayerName = "Deadly";
                    mahoujin.GetComponent<SpriteRenderer>().sortingOrder = 1000;
                }

                yield return new WaitForSeconds(0.1f);
            }
        }
        this.gameObject.GetComponent<SpriteRenderer>().sprite = sp[4];
        yield return new WaitForSeconds(0.1f);
        this.gameObject.GetComponent<SpriteRenderer>().sprite = sp[5];


        yield return new WaitForSeconds(2);


        Deadly.getInstanse().moveBg(1, 600, 0);
        iTween.MoveBy(this.gameObject, iTween.Hash("time", 1f, "x", 600, "y", 0));
        yield return new WaitForSeconds(0.8f);
        BattleManager.getInstance().playVoice(2, 9, 3, 2);
        BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(9) + 3] = 1;
        yield return new WaitForSeconds(0.2f);

        GameObject blast = Instantiate(mahou_1_def) as GameObject;
        blast.transform.position = new Vector2(0, 400);
        blast.transform.localScale = new Vector2(7, 7);
        yield return new WaitForSeconds(0.05f);
        // The flash and heavy shake come 0.05 s after the blast appears.
        Deadly.getInstanse().showFlash(0, 0.1f);
        Deadly.getInstanse().gamenShake(0.5f, 60);
        yield return new WaitForSeconds(0.05f);
        for (int i = 0; i < 20; i++)
        {
            BattleManager.getInstance().playSe(17, 2);
            // Each number lands at x in [-120, 140) and y in [-300, 500), one every 0.14 s for
            // about 2.8 s.
            Deadly.getInstanse().showDamage(Util.byBigInteger(damage, 0.05f), new Vector2(-180 + UnityEngine.Random.Range(60, 320), 100 + UnityEngine.Random.Range(-400, 400)));
            yield return new WaitForSeconds(0.14f);
        }
        yield return new WaitForSeconds(1);
        Deadly.getInstanse().endDeadly();

        Destroy(this.gameObject);


    }
}
