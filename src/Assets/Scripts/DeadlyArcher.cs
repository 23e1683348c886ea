/*
 * Plays one character's special-attack sequence on the Deadly layer, driven by timed coroutine
 * waits. Start computes damage, places the sprite and launches startAnm. startAnm flips frames,
 * hops between five fixed points leaving DeadlyArcherZanzou clones, and starts startAnm2, which
 * fires arrows while attack_flg is true. It then clears the flag, slides the background and hides
 * the sprite. startYumi and startAttack then run side by side: startYumi fills attack_yumi with
 * arrows and ends the sequence, while startAttack reads those same slots on a matching 0.15-second
 * beat to place hit effects and damage numbers.
 */
using System.Collections;
using UnityEngine;
using BigInteger = System.Numerics.BigInteger;
using TextMesh = TMPro.TextMeshPro;

public class DeadlyArcher : MonoBehaviour
{
    //　画像
    public Sprite[] sp;
    /// <summary>
    /// Prefab that must carry a DeadlyArcherZanzou component; each instance is parented under the
    /// Deadly instance.
    /// </summary>
    public GameObject zanzou_def;
    /// <summary>
    /// Arrow prefab, reused for the looping arrows, the twenty-arrow volley and the single arrow
    /// shown at scale 4.
    /// </summary>
    public GameObject ya_def;

    /// <summary>
    /// Base value for every damage number; the displays pass it to Util.byBigInteger with 0.03f per
    /// volley hit and 0.05f per final hit.
    /// </summary>
    public BigInteger damage;
    public GameObject effect_def;

    //攻撃防止フラグ
    bool attack_flg;

    /// <summary>
    /// Slots 0 to 19 hold the volley arrows and slot 20 the large arrow. startAttack reads these
    /// slots by index, so startYumi must fill each one before it is read.
    /// </summary>
    GameObject[] attack_yumi = new GameObject[21];

    // Start is called before the first frame update
    void Start()
    {
        //攻撃フラグ
        attack_flg = true;

        //ダメージ
        damage = Util.byBigInteger(BattleManager.getInstance().getNakamaCltDamage(4), 50);

        //移動
        gameObject.transform.position = new Vector2(180, -240);

        //画像初期化
        gameObject.GetComponent<SpriteRenderer>().sprite = sp[0];

        //animation
        StartCoroutine(startAnm());
    }

    /// <summary>
    /// Main timeline, using sp[0] to sp[5], so sp needs at least six frames. Timings after Start: 1
    /// s idle, 0.5 s of frames, then five hops of 0.35 s each (0.1 s move plus five 0.05 s frames),
    /// then 1.5 s of arrows before the dash.
    /// </summary>
    private IEnumerator startAnm()
    {
        yield return new WaitForSeconds(1.0f);

        //ボイス
        BattleManager.getInstance().playVoice(2, 5, 2, 2);
        // Sets the save-data voice_kbn entry to 1 at index Util.getKyaraVoiceStartNo(5) + 2, the
        // same 2 passed as the third argument to playVoice above.
        BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(5) + 2] = 1;


        GameObject zanzou;
        zanzou = Instantiate(zanzou_def) as GameObject;
        zanzou.transform.SetParent(Deadly.getInstanse().transform, false);
        // Mode 0 clone: it plays its frames once, then fades out and destroys itself, so it is not
        // kept in obj.
        zanzou.GetComponent<DeadlyArcherZanzou>().anmStart1(gameObject.transform.position, 0.1f, 0.1f, 0);


        // Frames sp[1] to sp[5] at 0.1 s each; the sound plays on the third frame.
        for (int i = 1; i < 6; i++)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = sp[i];

            //SE
            if (i == 3)
            {
                BattleManager.getInstance().playSe(23, 2);
            }
            yield return new WaitForSeconds(0.1f);
        }

        //残像
        GameObject[] obj = new GameObject[4];


        // Five hops to fixed points. A clone is left at the landing point after only the first
        // four hops, which fills obj[0] to obj[3], the slots read later.
        for (int i = 0; i < 5; i++)
        {

            float wait = 0.1f;
            Vector2 pos2 = new Vector2(0, 0);
            if (i == 0)
            {
                pos2 = new Vector2(-80, 120);
            }
            else if (i == 1)
            {
                pos2 = new Vector2(220, -460);
            }
            else if (i == 2)
            {
                pos2 = new Vector2(-80, -320);
            }
            else if (i == 3)
            {
                pos2 = new Vector2(220, 180);
            }
            else if (i == 4)
            {
                pos2 = new Vector2(120, -140);
            }
            iTween.MoveTo(gameObject, iTween.Hash(
   "time", wait,
   "x", pos2.x,
   "y", pos2.y
   ));
            // Waiting the full tween time means gameObject has reached pos2 when the clone below
            // copies its position.
            yield return new WaitForSeconds(wait);
            if (i != 4)
            {
                obj[i] = Instantiate(zanzou_def) as GameObject;
                obj[i].transform.SetParent(Deadly.getInstanse().transform, false);
                // Mode 1 clone: it loops its frames and fires arrows while its attack_flg is true,
                // and it keeps running until it is destroyed below.
                obj[i].GetComponent<DeadlyArcherZanzou>().anmStart1(gameObject.transform.position, 0.1f, 0.1f, 1);
            }


            for (int j = 1; j < 6; j++)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = sp[j];
                //SE
                if (j == 3)
                {
                    BattleManager.getInstance().playSe(23, 2);
                }
                yield return new WaitForSeconds(0.05f);
            }
        }

        //ボイス
        BattleManager.getInstance().playVoice(2, 5, 3, 2);
        BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(5) + 3] = 1;

        // Runs in parallel with the rest of this coroutine and fires an arrow every 0.25 s while
        // attack_flg stays true. Its 2.5 s of frames outlast the 1.5 s wait below.
        StartCoroutine(startAnm2());

        //fadearrowに向けて突進
        yield return new WaitForSeconds(1.5f);
        // Clearing these flags stops new arrows from this object and from all four clones; arrows
        // already in flight keep moving.
        attack_flg = false;
        for (int i = 0; i < 4; i++)
        {
            obj[i].GetComponent<DeadlyArcherZanzou>().attack_flg = false;
        }

        Deadly.getInstanse().moveBg(1.0f, 600, 0);

        // Dash 600 units right over 1 s, matching the background slide started just above.
        iTween.MoveBy(gameObject, iTween.Hash(
                   "time", 1.0f,
                   "x", 600,
                   "y", 0
            ));
        //残像移動
        for (int i = 0; i < 4; i++)
        {

            iTween.MoveBy(obj[i], iTween.Hash(
                       "time", 1.0f,
                       "x", 600,
                        "y", 0
                           ));


        }
        //残像consoleError防止
        for (int i = 0; i < 4; i++)
        {
            // The clones are destroyed right after their tweens are created, so their looping
            // coroutines stop here as well.
            Destroy(obj[i]);
        }

        //本体非表示
        gameObject.GetComponent<SpriteRenderer>().enabled = false;

        yield return new WaitForSeconds(0.5f);

        //突進後矢

        StartCoroutine(startYumi());

        //最後の攻撃
        StartCoroutine(startAttack());
    }

    /// <summary>
    /// Arrow i is spawned 0.15·i s after the call, at x 1000 to 1239 and y -350 to 349, and flies
    /// 3600 units left in 0.6 s. The large arrow follows at 3.5 s, and endDeadly is called at 4.0
    /// s.
    /// </summary>
    private IEnumerator startYumi()
    {
        //通常矢
        for (int i = 0; i < 20; i++)
        {
            //矢生成
            attack_yumi[i] = Instantiate(ya_def) as GameObject;
            attack_yumi[i].transform.SetParent(Deadly.getInstanse().transform, false);
            attack_yumi[i].transform.position = new Vector2(1000 + Random.Range(0, 240), Random.Range(-350, 350));

            iTween.MoveBy(attack_yumi[i], iTween.Hash(
                "time", 0.6f,
                "x", -3600,
                "easeType", iTween.EaseType.easeInQuad
                ));

                //SE
                BattleManager.getInstance().playSe(23, 2);
                yield return new WaitForSeconds(0.15f);
        }
        yield return new WaitForSeconds(0.5f);

        //次は大きい矢
        BattleManager.getInstance().playSe(23, 2);
        attack_yumi[20] = Instantiate(ya_def) as GameObject;
        attack_yumi[20].transform.SetParent(Deadly.getInstanse().transform, false);
        attack_yumi[20].transform.position = new Vector2(1160, 100);
        attack_yumi[20].transform.localScale = new Vector2(4, 4);

        iTween.MoveBy(attack_yumi[20], iTween.Hash(
                "time", 0.6f,
                "x", -3600,
                "easeType", iTween.EaseType.easeInQuad
                ));


        yield return new WaitForSeconds(0.5f);
        Deadly.getInstanse().endDeadly();

    }

    /// <summary>
    /// Ten cycles of frames sp[1] to sp[5] at 0.05 s each. At the start of each cycle an arrow
    /// leaves from 160 units above the body, but only while attack_flg is true.
    /// </summary>
    private IEnumerator startAnm2()
    {
        //アニメ
        for (int i = 0; i < 10; i++)
        {
            for (int j = 1; j < 6; j++)
            {

                if (j == 1 && attack_flg == true)
                {
                    //矢アニメ
                    GameObject obj = Instantiate(ya_def) as GameObject;
                    //SE
                    BattleManager.getInstance().playSe(23, 2);
                    obj.transform.SetParent(Deadly.getInstanse().transform, false);
                    obj.transform.position = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + 160);

                    iTween.MoveBy(obj, iTween.Hash(
                   "time", 0.6f,
                   "x", -3600,
                   "easeType", iTween.EaseType.easeInQuad
                   ));
                }
                gameObject.GetComponent<SpriteRenderer>().sprite = sp[j];
                yield return new WaitForSeconds(0.05f);
            }
        }
    }

    /// <summary>
    /// Started together with startYumi but 0.2 s behind it, so hit i at 0.2 + 0.15·i s reads an
    /// attack_yumi[i] that has been set for 0.2 s. attack_yumi[20] is read at 3.7 s, after
    /// startYumi sets it at 3.5 s. Shortening the first wait or lengthening the spawn interval in
    /// startYumi would read slots not yet filled.
    /// </summary>
    private IEnumerator startAttack()
    {
        yield return new WaitForSeconds(0.2f);

        //通常ダメージ
        for (int i = 0; i < 20; i++)
        {
            GameObject effect;

            //エフェクト生成
            effect = Instantiate(effect_def) as GameObject;
            // Effects are not parented, so position and the Deadly sorting layer are set by hand;
            // order 1100 draws them above Deadly-layer sprites with a lower order.
            effect.transform.position = attack_yumi[i].transform.position;
            effect.transform.GetComponent<SpriteRenderer>().sortingLayerName = "Deadly";
            effect.transform.GetComponent<SpriteRenderer>().sortingOrder = 1100; ;
            effect.transform.localScale = new Vector2(4, 4);
            Deadly.getInstanse().gamenShake(0.1f, 10);

            // The number is placed 64 units above the arrow's current position, which is 0.2 s
            // into its flight.
            Deadly.getInstanse().showDamage(Util.byBigInteger(damage, 0.03f), new Vector2(attack_yumi[i].transform.position.x, attack_yumi[i].transform.position.y + 64));

            //SE
            BattleManager.getInstance().playSe(24, 2);
            yield return new WaitForSeconds(0.15f);
        }

        yield return new WaitForSeconds(0.5f);

        //最後の攻撃(大きい矢の部分)
        Vector2 f_pos = attack_yumi[20].transform.position;
        Deadly.getInstanse().gamenShake(0.5f, 60);
        for (int i = 0; i < 8; i++)
        {
            // Eight hits scattered at random over x -300 to 99 and y -400 to 399, one every 0.05
            // s, each passing 0.05f to Util.byBigInteger.
            int wx = Random.Range(-300, 100);
            int wy = Random.Range(-400, 400);
            GameObject m_effect;

            //エフェクト生成
            m_effect = Instantiate(effect_def) as GameObject;
            m_effect.transform.position = new Vector2(wx, wy);
            m_effect.transform.GetComponent<SpriteRenderer>().sortingLayerName = "Deadly";
            m_effect.transform.GetComponent<SpriteRenderer>().sortingOrder = 1100; ;
            m_effect.transform.localScale = new Vector2(5, 5);

            //ダメージ表示
            Deadly.getInstanse().showDamage(Util.byBigInteger(damage, 0.05f), new Vector2(m_effect.transform.position.x, m_effect.transform.position.y + 64));
            //SE
            BattleManager.getInstance().playSe(24, 2);
            yield return new WaitForSeconds(0.05f);
        }

    }
}
