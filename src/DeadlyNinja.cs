/*
 * Plays one character's special attack as a timed coroutine: the body dashes up, splits into eight
 * clones, and then a speeding run of 40 random slashes and a final crossing double slash show
 * damage numbers before everything is destroyed and Deadly is told the attack ended. startAnm
 * drives the timeline, while iTween calls startBunsin, changeValue and changeValue2 by name. The
 * clone array w_bunsin is shared state. Only startBunsin fills it, and the 0.8 s dash triggers
 * startBunsin, so the coroutine's 1.5 s wait keeps every later read after that fill.
 */
using System.Collections;
using System.Collections.Generic;
using BigInteger = System.Numerics.BigInteger;
using UnityEngine;
using UnityEngine.SceneManagement;


public class DeadlyNinja : MonoBehaviour
{
    /// <summary>
    /// Index 0 is shown at start and 1 from the dash onward and on every clone. Indices 4 and 5 are
    /// used only on clones 0 and 1 in the finish.
    /// </summary>
    public Sprite[] sp;
    public GameObject bunsin;
    public GameObject effect_def;
    /// <summary>
    /// Base damage set in Start. Each hit passes it with a factor to Util.byBigInteger, and the
    /// factors add up to 1.0 (40 × 0.02 + 2 × 0.1).
    /// </summary>
    public BigInteger damage;
    /// <summary>
    /// Filled by startBunsin and destroyed near the end of startAnm. changeValue touches all eight,
    /// so it may only run after they exist.
    /// </summary>
    GameObject[] w_bunsin = new GameObject[8];
    GameObject flash2;

    // Start is called before the first frame update
    void Start()
    {
        damage = Util.byBigInteger(BattleManager.getInstance().getNakamaCltDamage(5), 50);
        this.gameObject.transform.position = new Vector2(120, -240);
        this.gameObject.GetComponent<SpriteRenderer>().sprite = sp[0];
        StartCoroutine(startAnm());
    }

    IEnumerator startAnm()
    {
        //白い画面
        yield return new WaitForSeconds(1);

        BattleManager.getInstance().playVoice(2, 6, 2, 2);
        BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(6) + 2] = 1;
        yield return new WaitForSeconds(1);

        // The oncomplete callback runs startBunsin when the 0.8 s dash ends, so the clones spawn
        // from the dash's end point.
        iTween.MoveBy(this.gameObject, iTween.Hash("time", 0.8f, "x", -200, "y", 120, "easeType", iTween.EaseType.easeOutCirc, "oncomplete", "startBunsin", "oncompletetarget", this.gameObject));
        this.gameObject.GetComponent<SpriteRenderer>().sprite = sp[1];

        yield return new WaitForSeconds(1.5f);

        Deadly.getInstanse().moveBg(1, 600, 0);
        iTween.MoveBy(this.gameObject, iTween.Hash("time", 1f, "x", 600, "y", 0));
        yield return new WaitForSeconds(1);



        //切り裂く連撃
        float t = 0.5f;
        // Each of the 40 hits waits t, which starts at 0.5 s and shrinks by 10% per hit with a
        // 0.05 s floor: 0.5, 0.45, 0.405 and so on. From the 23rd hit (i = 22) onward every wait
        // is 0.05 s, so the slashes speed up into a steady flurry.
        for (int i = 0; i < 40; i++)
        {
            GameObject effect = Instantiate(effect_def) as GameObject;
            effect.transform.position = new Vector2(UnityEngine.Random.Range(-200, 150), UnityEngine.Random.Range(-260, 340));
            effect.transform.rotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(0, 360));
            effect.transform.localScale = new Vector2(10, 10);
            effect.GetComponent<SpriteRenderer>().sortingLayerName = "Deadly";
            effect.GetComponent<SpriteRenderer>().sortingOrder = 1100;
            Deadly.getInstanse().showDamage(Util.byBigInteger(damage, 0.02f), new Vector2(effect.transform.position.x, effect.transform.position.y + 128));
            BattleManager.getInstance().playSe(25, 2);
            BattleManager.getInstance().playSe(26, 2);
            Deadly.getInstanse().gamenShake(0.1f, 10);
            // The second voice line plays on the 35th of the 40 hits.
            if (i == 34)
            {
                BattleManager.getInstance().playVoice(2, 6, 3, 2);
                BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(6) + 3] = 1;
            }
                
            yield return new WaitForSeconds(t);
            t *= 0.9f;
            if (t < 0.05f)
            {
                t = 0.05f;
            }
        }
        yield return new WaitForSeconds(0.5f);
        // Clones 0 and 1 start off-screen at opposite top corners and cross the screen diagonally
        // in 0.8 s, forming an X. Clone 1 is mirrored by flipX.
        w_bunsin[0].transform.position = new Vector2(800, 660);
        w_bunsin[1].transform.position = new Vector2(-800, 660);
        w_bunsin[0].GetComponent<SpriteRenderer>().sprite = sp[4];
        w_bunsin[1].GetComponent<SpriteRenderer>().sprite = sp[4];
        w_bunsin[1].GetComponent<SpriteRenderer>().flipX = true;
        iTween.MoveTo(w_bunsin[0], iTween.Hash("time", 0.8f, "x", -800, "y", -800));
        iTween.MoveTo(w_bunsin[1], iTween.Hash("time", 0.8f, "x", 800, "y", -800));
        // changeValue left these two clones at alpha 0. This 0.02 s tween restores them through
        // changeValue2, while the other six stay invisible.
        iTween.ValueTo(this.gameObject, iTween.Hash("time", 0.02f, "from", 0f, "to", 1f, "onupdate", "changeValue2", "easeType", iTween.EaseType.linear));
        // Two large slashes at (0, 100). i = 0 is at 45° with its number 128 to the left, and i =
        // 1 is at 135° with its number 128 to the right.
        for (int i = 0; i < 2; i++)
        {
            GameObject effect = Instantiate(effect_def) as GameObject;
            effect.transform.position = new Vector2(0, 100);
            BattleManager.getInstance().playSe(25, 2);
            if (i == 0)
            {
                BattleManager.getInstance().playSe(26, 2);
                effect.transform.rotation = Quaternion.Euler(0, 0, 45);
                Deadly.getInstanse().showDamage(Util.byBigInteger(damage, 0.1f), new Vector2(effect.transform.position.x - 128, effect.transform.position.y + 128));
            }
            else
            {
                BattleManager.getInstance().playSe(26, 2);
                effect.transform.rotation = Quaternion.Euler(0, 0, 135);
                Deadly.getInstanse().showDamage(Util.byBigInteger(damage, 0.1f), new Vector2(effect.transform.position.x + 128, effect.transform.position.y + 128));
            }
            effect.transform.localScale = new Vector2(15, 15);
            effect.GetComponent<SpriteRenderer>().sortingLayerName = "Deadly";
            effect.GetComponent<SpriteRenderer>().sortingOrder = 1100;
        }
        Deadly.getInstanse().gamenShake(0.5f, 60);
        yield return new WaitForSeconds(0.2f);
        w_bunsin[0].GetComponent<SpriteRenderer>().sprite = sp[5];
        w_bunsin[1].GetComponent<SpriteRenderer>().sprite = sp[5];
        yield return new WaitForSeconds(0.5f);

        for (int i = 0; i < 8; i++)
        {
            Destroy(w_bunsin[i]);
        }
        //最後の空白時間
        yield return new WaitForSeconds(0.1f);
        Deadly.getInstanse().endDeadly();

        Destroy(this.gameObject);


    }

    //分身が出てくる演出
    public void startBunsin()
    {
        int tempX = -128;
        int tempY = -128;
        BattleManager.getInstance().playSe(25, 2);
        // Each clone starts at the body's position and moves by an offset chosen by its index,
        // giving a ring of eight: 0 (-180, 180), 1 (-180, 0), 2 (-180, -180), 3 (0, -180), 4 (180,
        // -180), 5 (180, 0), 6 (180, 180), 7 (0, 180).
        for (int i = 0; i < 8; i++)
        {
            w_bunsin[i] = Instantiate(bunsin) as GameObject;
            w_bunsin[i].GetComponent<SpriteRenderer>().sprite = sp[1];
            w_bunsin[i].transform.position = this.gameObject.transform.position;
            if (i == 0 || i == 1 || i == 2)
            {
                tempX = -180;
            }
            else if (i == 3 || i == 7)
            {
                tempX = 0;
            }
            else
            {
                tempX = 180;
            }
            if (i == 0 || i == 6 || i == 7)
            {
                tempY = 180;
            }
            else if (i == 1 || i == 5)
            {
                tempY = 0;
            }
            else
            {
                tempY = -180;
            }
            iTween.MoveBy(w_bunsin[i], iTween.Hash("time", 0.3f, "x", tempX, "y", tempY));

        }
        //本体の透過をさせていく
        iTween.ValueTo(this.gameObject, iTween.Hash("time", 0.2f, "from", 1f, "to", 0f, "onupdate", "changeValue", "oncomplete", "endChangeValue", "oncompletetarget", this.gameObject, "easeType", iTween.EaseType.linear));
    }

    /// <summary>
    /// Called on each update of the 1 → 0 ValueTo started in startBunsin. It fades the body and all
    /// eight clones together.
    /// </summary>
    public void changeValue(float f)
    {
        this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, f);
        for (int i = 0; i < 8; i++)
        {

            w_bunsin[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, f);
        }
            
    }

    public void changeValue2(float f)
    {
        w_bunsin[0].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, f);
        w_bunsin[1].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, f);
    }
}
