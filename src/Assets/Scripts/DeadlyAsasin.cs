/*
 * Plays another character's special-attack sequence as one timed coroutine. Start computes damage
 * and launches startAnm. startAnm leaps up throwing a fan of ten knives, dives in a spinning arc,
 * then hides the body while startKnife throws twenty more. startAnm reads each knife2 slot on a
 * beat that trails startKnife's spawns, placing a slash effect and damage number there. It then
 * brings the body back for a final spinning dive with five hits before calling endDeadly and
 * destroying itself; kaiten turns the body during both spins.
 */
using System.Collections;
using UnityEngine;
using BigInteger = System.Numerics.BigInteger;
using TextMesh = TMPro.TextMeshPro;

public class DeadlyAsasin : MonoBehaviour
{
    //　画像
    public Sprite[] sp;
    /// <summary>
    /// Knife prefab used for both the opening fan in knife1 and the thrown volley in knife2.
    /// </summary>
    public GameObject knifr_def;
    //出現時のknife
    GameObject[] knife1 = new GameObject[10];
    //攻撃時のknife
    GameObject[] knife2 = new GameObject[20];

    /// <summary>
    /// Slash effect prefab, spawned once per knife2 hit and five times for the finish.
    /// </summary>
    public GameObject slash_def;
    /// <summary>
    /// Base value for damage numbers, passed to Util.byBigInteger with 0.025f per thrown knife and
    /// 0.1f per finishing hit.
    /// </summary>
    public BigInteger damage;
    // Start is called before the first frame update
    void Start()
    {
        //ダメージ
        damage = Util.byBigInteger(BattleManager.getInstance().getNakamaCltDamage(10), 50);

        //移動
        gameObject.transform.position = new Vector2(140, -240);

        //画像初期化
        gameObject.GetComponent<SpriteRenderer>().sprite = sp[0];
        //animation
        StartCoroutine(startAnm());
    }

    /// <summary>
    /// Uses frames sp[0] to sp[6], so sp needs at least seven entries.
    /// </summary>
    private IEnumerator startAnm()
    {
        yield return new WaitForSeconds(1.0f);
        yield return new WaitForSeconds(0.5f);

        //ボイス
        BattleManager.getInstance().playVoice(2, 11, 2, 2);
        BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(11) + 2] = 1;


        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<SpriteRenderer>().sprite = sp[1];
        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<SpriteRenderer>().sprite = sp[2];
        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<SpriteRenderer>().sprite = sp[3];

        iTween.MoveBy(gameObject, iTween.Hash(
                "time", 0.3f,
                "y", 400
                ));
        //ナイフ出現
        //SE
        BattleManager.getInstance().playSe(25, 2);
        yield return new WaitForSeconds(0.2f);

        int x = -640;
        int y = 600;

        //SE
        BattleManager.getInstance().playSe(23, 2);

        // Fan of ten knives starting 120 units left of the body: knife i turns to -10 + 2·i
        // degrees (-10 to 8) and moves by (-640, 600 - 120·i). So the first knife moves up-left by
        // 600 and the last down-left by 480.
        for (int i = 0; i < 10; i++)
        {
            knife1[i] = Instantiate(knifr_def) as GameObject;
            knife1[i].transform.localScale = new Vector2(3, 3);
            knife1[i].transform.position = new Vector2(gameObject.transform.position.x - 120, gameObject.transform.position.y);
            // Knives are not parented, so the Deadly sorting layer is set on each; order 1000 puts
            // them under the slash effects at 1100.
            knife1[i].GetComponent<SpriteRenderer>().sortingLayerName = "Deadly";
            knife1[i].GetComponent<SpriteRenderer>().sortingOrder = 1000;
            knife1[i].transform.rotation = Quaternion.Euler(0, 0, -10 + i * 2);

            iTween.MoveBy(knife1[i], iTween.Hash(
                "time", 0.8f,
                "x", x,
                "y", y
                ));

            y -= 120;

        }

        gameObject.GetComponent<SpriteRenderer>().sprite = sp[4];

        iTween.MoveBy(gameObject, iTween.Hash(
                "time", 0.3f,
                "y", -400
                ));

        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<SpriteRenderer>().sprite = sp[5];
        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<SpriteRenderer>().sprite = sp[1];
        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<SpriteRenderer>().sprite = sp[0];
        yield return new WaitForSeconds(0.2f);
        gameObject.GetComponent<SpriteRenderer>().sprite = sp[1];
        yield return new WaitForSeconds(0.2f);
        gameObject.GetComponent<SpriteRenderer>().sprite = sp[6];


        //fadeknifeに突進
        Vector3[] path;
        path = new Vector3[3];
        path[0] = gameObject.transform.position;
        // Three-point path from the current position: first (-640, +900), then (-1280, +500),
        // covered in 0.5 s with ease-in.
        path[1] = new Vector2(path[0].x - 640, path[0].y + 900);
        path[2] = new Vector2(path[0].x - 1280, path[0].y + 500);

        iTween.MoveTo(gameObject, iTween.Hash(
            "time", 0.5f,
            "path", path,
            "easeType", iTween.EaseType.easeInQuad
            ));

        iTween.ValueTo(gameObject, iTween.Hash(
"time", 0.5f,
"from", 0,
"to", 360,
"onupdate", "kaiten"
));
        //SE
        BattleManager.getInstance().playSe(25, 2);

        //背景もスライド
        //fadeknifeに衝突
        yield return new WaitForSeconds(1.0f);

        //1本目のナイフを消去
        for (int i = 0; i < 10; i++)
        {
            Destroy(knife1[i]);
        }

        Deadly.getInstanse().moveBg(1.0f, 600, 0);

        // The body is parked at local (0, 500) and made fully transparent during the knife volley;
        // only its color changes, so this coroutine keeps running.
        gameObject.transform.localPosition = new Vector2(0, 500);
        gameObject.transform.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);

        yield return new WaitForSeconds(0.5f);



        //通常knife投げ
        StartCoroutine(startKnife());

        GameObject[] slash = new GameObject[knife2.Length];
        // The 0.12 s lead keeps this loop behind startKnife: knife i is created at 0.08·i s and
        // read at 0.12 + 0.08·i s, so knife2[i] is already set and 0.12 s into its 0.2 s flight.
        yield return new WaitForSeconds(0.12f);
        for (int i = 0; i < knife2.Length; i++)
        {
            // The second voice line plays on the eleventh of the twenty hits.
            if (i == 10)
            {
                //ボイス
                BattleManager.getInstance().playVoice(2, 11, 3, 2);
                BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(11) + 3] = 1;
            }
            //SE
            BattleManager.getInstance().playSe(24, 2);
            Deadly.getInstanse().gamenShake(0.1f, 10);
            slash[i] = Instantiate(slash_def) as GameObject;
            slash[i].transform.position = knife2[i].transform.position;
            slash[i].transform.localScale = new Vector2(3, 3);
            slash[i].transform.Rotate(new Vector3(0, 0, Random.Range(0, 360)));
            slash[i].transform.GetComponent<SpriteRenderer>().sortingLayerName = "Deadly";
            slash[i].transform.GetComponent<SpriteRenderer>().sortingOrder = 1100;


            //ダメージ表示
            Deadly.getInstanse().showDamage(Util.byBigInteger(damage, 0.025f), new Vector2(knife2[i].transform.position.x, knife2[i].transform.position.y));

            yield return new WaitForSeconds(0.08f);
        }
        yield return new WaitForSeconds(0.5f);

        //2本目のナイフを消去
        for (int i = 0; i < knife2.Length; i++)
        {
            Destroy(knife2[i]);
        }

        // Reappears at local (500, 0) and dives along a path of (-640, +300) and then (-1280,
        // -600).
        gameObject.transform.localPosition = new Vector2(500, 0);
        gameObject.transform.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        Vector3[] path2;
        path2 = new Vector3[3];
        path2[0] = gameObject.transform.position;
        path2[1] = new Vector2(path2[0].x - 640, path2[0].y + 300);
        path2[2] = new Vector2(path2[0].x - 1280, path2[0].y - 600);

        iTween.MoveTo(gameObject, iTween.Hash(
            "time", 0.5f,
            "path", path2,
            "easeType", iTween.EaseType.easeInQuad
            ));

        iTween.ValueTo(gameObject, iTween.Hash(
"time", 0.5f,
"from", 0,
"to", 360,
"onupdate", "kaiten"
));
        //SE
        BattleManager.getInstance().playSe(25, 2);


        //ダメージ
        yield return new WaitForSeconds(0.15f);
        Deadly.getInstanse().gamenShake(0.5f, 60);
        // Five hits 0.03 s apart, each at the body's position at that moment, so they trail along
        // the dive path.
        for (int i = 0; i < 5; i++)
        {

            //SE
            BattleManager.getInstance().playSe(24, 2);
            GameObject w_effect = Instantiate(slash_def) as GameObject;
            w_effect.transform.position = gameObject.transform.position;
            w_effect.transform.localScale = new Vector2(4, 4);
            w_effect.transform.Rotate(new Vector3(0, 0, Random.Range(0, 360)));
            w_effect.transform.GetComponent<SpriteRenderer>().sortingLayerName = "Deadly";
            w_effect.transform.GetComponent<SpriteRenderer>().sortingOrder = 1100;
            //ダメージ表示
            Deadly.getInstanse().showDamage(Util.byBigInteger(damage, 0.1f), new Vector2(w_effect.transform.position.x, w_effect.transform.position.y));
            yield return new WaitForSeconds(0.03f);
        }

        yield return new WaitForSeconds(1.0f);

        Deadly.getInstanse().endDeadly();
        Destroy(gameObject);

    }

    public void endSlash()
    {
    }

    /// <summary>
    /// Waits 0.4 s, then calls endDeadly and destroys this object.
    /// </summary>
    private IEnumerator clackStart()
    {
        yield return new WaitForSeconds(0.4f);
        //背景を止める
        Deadly.getInstanse().endDeadly();

        Destroy(gameObject);
    }

    /// <summary>
    /// Knife i starts at x 410 to 809 and y -200 to 259 with no rotation, and moves to x -500 in
    /// 0.2 s, keeping its y. One knife is thrown every 0.08 s, 1.6 s in all.
    /// </summary>
    private IEnumerator startKnife()
    {
        //通常ナイフ投げ
        for (int i = 0; i < knife2.Length; i++)
        {
            //ナイフ生成
            knife2[i] = Instantiate(knifr_def) as GameObject;
            knife2[i].transform.localScale = new Vector2(3, 3);
            knife2[i].transform.position = new Vector2(410 + Random.Range(0, 400), Random.Range(-200, 260));
            knife2[i].GetComponent<SpriteRenderer>().sortingLayerName = "Deadly";
            knife2[i].GetComponent<SpriteRenderer>().sortingOrder = 1000;
            knife2[i].transform.rotation = Quaternion.Euler(0, 0, 0);

            //SE
            BattleManager.getInstance().playSe(23, 2);
            iTween.MoveTo(knife2[i], iTween.Hash(
       "time", 0.2f,
       "x", -500,
       "easeType", iTween.EaseType.easeInQuad
       ));

            yield return new WaitForSeconds(0.08f);
        }
    }

    /// <summary>
    /// Rotate is relative, so each call adds f degrees to the current angle instead of setting it;
    /// the total turn is the sum of every value received during the tween.
    /// </summary>
    public void kaiten(int f)
    {
        gameObject.transform.Rotate(new Vector3(0, 0, f));
    }
}
