/*
 * Runs a pickup that arcs onto the field, squashes on landing and then waits to be tapped.
 * setParam(int, Vector2) picks the sprite and starts the arc, and iTween's completion callbacks
 * chain tyakuti, tyakuti2 and tyakuti3, which finally allows taps and starts a 15-second despawn
 * timer. getTakara acts only after that point. In mode 0 it counts the pickup in BattleManager and
 * pours out coins (and sometimes diamonds). Any other mode spawns a confirmation object instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BigInteger = System.Numerics.BigInteger;

public class TakaraTujo : MonoBehaviour
{
    /// <summary>
    /// 0 means the coin-dropping kind; any other value takes the confirmation path in getTakara.
    /// </summary>
    private int mode = 0;

    public GameObject kirakira_def;
    GameObject kirakira;

    /// <summary>
    /// False until the landing squash finishes, and cleared again on the first accepted tap, so a
    /// second tap does nothing.
    /// </summary>
    private bool tap_ok_flg = false;

    public Sprite[] sprite;
    public GameObject takara_kakunin_def;
    // Start is called before the first frame update
    void Start()
    {
        tap_ok_flg = false;
    }
    public void setParam(int wmode,Vector2 pos)
    {
        mode = wmode;
        this.transform.position = pos;

        if (mode == 0)
        {
            this.transform.GetComponent<SpriteRenderer>().sprite = sprite[0];
        }
        else
        {
            this.transform.GetComponent<SpriteRenderer>().sprite = sprite[2];
        }


        // Integer overload, so the offset is 0 to 399. With 200, the peak is 100 left and 400 up,
        // and the landing spot is 200 left and 100 below the start.
        float pos_x = Random.Range(0, 400);

        Vector3 []path =new Vector3[2];
        path[0] = new Vector2(this.transform.position.x - pos_x /2, this.transform.position.y + 400);
        path[1] = new Vector2(this.transform.position.x - pos_x, this.transform.position.y - 100);
        iTween.MoveTo(this.gameObject,
                           iTween.Hash("time", 1.0f,
                            "path", path,
                            "easeType", iTween.EaseType.linear,
                            "oncompletetarget", this.gameObject,
                            "oncomplete", "tyakuti"
                            ));

    }
    /// <summary>
    /// The value stored here is replaced in getTakara by BattleManager's current coin value before
    /// any coins are popped.
    /// </summary>
    public void setParam(BigInteger wcoin)
    {
        coin = wcoin;
    }
    BigInteger coin;
    public void tyakuti()
    {
        // Squashes to 0.3 on y over 0.1 s, then tyakuti2 springs it back to 0.4.
        iTween.ScaleTo(this.gameObject,
                           iTween.Hash("time", 0.1f, "y", 0.3f,
                                        "easeType", iTween.EaseType.easeOutQuad,
                                        "oncompletetarget", this.gameObject,
                                         "oncomplete", "tyakuti2"
                                       ));
    }
    public void tyakuti2()
    {
        iTween.ScaleTo(this.gameObject,
                           iTween.Hash("time", 0.1f, "y", 0.4f,
                                        "easeType", iTween.EaseType.easeOutBounce,
                                        "oncompletetarget", this.gameObject,
                                         "oncomplete", "tyakuti3"
                                       ));
    }

    public void tyakuti3()
    {
        tap_ok_flg = true;
        // Started by name so that getTakara can cancel it with StopCoroutine using the same
        // string.
        StartCoroutine("delTakara");
    }
    public void getTakara()
    {
        if(true == tap_ok_flg)
        {
            if (mode == 0)
            {
                // Cancels the 15-second despawn, since takaraPopCoin now decides when the object
                // is destroyed.
                StopCoroutine("delTakara");
                BattleManager.getInstance().setTakaraCnt(BattleManager.getInstance().getTakaraCnt() + 1);
                tap_ok_flg = false;

                this.gameObject.GetComponent<SpriteRenderer>().sprite = sprite[1];

                coin = BattleManager.getInstance().getTakaraCoin();
                StartCoroutine(takaraPopCoin());
                kirakira = Instantiate(kirakira_def);
                // Sparkle is placed 58 units above the pickup and is destroyed together with it
                // once the coins finish.
                kirakira.transform.position = new Vector2(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 58);
            }
            else
            {
                StopCoroutine("delTakara");
                Instantiate(takara_kakunin_def);
                Destroy(this.gameObject);
            }
        }
    }

    IEnumerator takaraPopCoin()
    {
        Vector2 pop_pos = new Vector2(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 86);

        // Range(0,100) yields 0 to 99, so a rate of 30 triggers on 31 of 100 rolls, and 100 or
        // more always triggers.
        if(BattleManager.getInstance().getTakaraDaiaPasent() >= Random.Range(0,100))
        {
            StartCoroutine(takaraPopDaia());
        }

        int cnt = 30;
        // Upper bound is exclusive, so 20 to 100 coins, taking 1 to 5 seconds at 0.05 s each.
        cnt = Random.Range(20, 101);


        for (int i=0; i< cnt; i++)
        {
            BattleManager.getInstance().playSe(6);
            BattleManager.getInstance().popCoin(coin, 1, pop_pos);
            yield return new WaitForSeconds(0.05f);
        }
        // Destroying the object also ends takaraPopDaia if its loop is still running.
        Destroy(kirakira);
        Destroy(this.gameObject);

    }
    IEnumerator takaraPopDaia()
    {
        Vector2 pop_pos = new Vector2(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 86);
        int cnt = BattleManager.getInstance().getTakaraDaiaCnt();

        for (int i=0; i< cnt; i++)
        {
            BattleManager.getInstance().playSe(6);
            BattleManager.getInstance().popDaia(1, pop_pos);
            yield return new WaitForSeconds(0.05f);
        }

    }
    IEnumerator delTakara()
    {
        yield return new WaitForSeconds(15);
        Destroy(this.gameObject);
    }
}
