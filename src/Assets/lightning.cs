/*
 * Animates flickering lightning on a UI Image and on its child named "2", using one of four sprite
 * sets chosen by kbn. startAnmSet stores kbn and starts two endless coroutines, one for each
 * image. Each coroutine shows a random frame with random horizontal and vertical flips, then rolls
 * a new combination after anm_speed seconds. They run until the object is disabled or destroyed,
 * and both read and write the same cnt, v_flg and h_flg fields.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Lightning : MonoBehaviour
{
    public Sprite[] sp;
    public Sprite[] sp2;
    public Sprite[] sp3;
    public Sprite[] sp4;
    public float anm_speed;
    /// <summary>
    /// Current frame index and flip signs (1 or −1). These are shared by both coroutines, so each
    /// compares its next roll against whatever either one wrote last.
    /// </summary>
    int cnt;
    int v_flg;
    int h_flg;
    /// <summary>
    /// Sprite set selector: 0 uses sp, 1 uses sp2, 2 uses sp3, and any other value uses sp4.
    /// </summary>
    int kbn;

    void Start()
    {
    }

    public void startAnmSet(int wkbn)
    {
        kbn = wkbn;
        StartCoroutine(startAnm());
        StartCoroutine(startAnm2());
    }

    IEnumerator startAnm()
    {
        cnt = Random.Range(0, sp.Length);
        // Random.Range with int bounds excludes the upper bound, so this yields 0 or 1 for an even
        // choice.
        if (Random.Range(000000000, 2) == 0)
        {
            v_flg = 1;
        }
        else
        {
            v_flg = -1;
        }

        if (Random.Range(000000000, 2) == 0)
        {
            h_flg = 1;
        }
        else
        {
            h_flg = -1;
        }
        while (true)
        {
            if (kbn == 0)
            {
                gameObject.GetComponent<Image>().sprite = sp[cnt];
            }
            else if (kbn == 1)
            {
                gameObject.GetComponent<Image>().sprite = sp2[cnt];
            }
            else if (kbn == 2)
            {
                gameObject.GetComponent<Image>().sprite = sp3[cnt];
            }
            else
            {
                gameObject.GetComponent<Image>().sprite = sp4[cnt];
            }
            // A negative scale mirrors the image: (−1, 1) flips it horizontally and (1, −1) flips
            // it vertically.
            gameObject.transform.localScale = new Vector2(h_flg, v_flg);
            yield return new WaitForSeconds(anm_speed);

            // Rolls again until the frame, horizontal sign or vertical sign differs from the
            // current state, so consecutive draws never repeat exactly. With 1 frame, 3 of the 4
            // flip combinations pass.
            while (true)
            {
                int newCnt = Random.Range(0, sp.Length);
                int newV;
                int newH;

                if (Random.Range(0, 2) == 0)
                {
                    newV = 1;
                }
                else
                {
                    newV = -1;
                }

                if (Random.Range(0, 2) == 0)
                {
                    newH = 1;
                }
                else
                {
                    newH = -1;
                }

                if (!((cnt == newCnt) && (newH == h_flg) && (newV == v_flg)))
                {
                    cnt = newCnt;
                    v_flg = newV;
                    h_flg = newH;
                    break;
                }

            }
        }
    }

    IEnumerator startAnm2()
    {
        cnt = Random.Range(0, sp.Length);
        if (Random.Range(000000000, 2) == 0)
        {
            v_flg = 1;
        }
        else
        {
            v_flg = -1;
        }

        if (Random.Range(000000000, 2) == 0)
        {
            h_flg = 1;
        }
        else
        {
            h_flg = -1;
        }
        while (true)
        {
            if (kbn == 0)
            {
                // Same cycle as startAnm, applied to the child named "2", which is looked up again
                // at every step.
                gameObject.transform.FindChild("2").GetComponent<Image>().sprite = sp[cnt];
            }
            else if (kbn == 1)
            {
                gameObject.transform.FindChild("2").GetComponent<Image>().sprite = sp2[cnt];
            }
            else if (kbn == 2)
            {
                gameObject.transform.FindChild("2").GetComponent<Image>().sprite = sp3[cnt];
            }
            else
            {
                gameObject.transform.FindChild("2").GetComponent<Image>().sprite = sp4[cnt];
            }

            gameObject.transform.FindChild("2").localScale = new Vector2(h_flg, v_flg);
            yield return new WaitForSeconds(anm_speed);

            while (true)
            {
                int newCnt = Random.Range(0, sp.Length);
                int newV;
                int newH;

                if (Random.Range(0, 2) == 0)
                {
                    newV = 1;
                }
                else
                {
                    newV = -1;
                }

                if (Random.Range(0, 2) == 0)
                {
                    newH = 1;
                }
                else
                {
                    newH = -1;
                }

                if (!((cnt == newCnt) && (newH == h_flg) && (newV == v_flg)))
                {
                    cnt = newCnt;
                    v_flg = newV;
                    h_flg = newH;
                    break;
                }

            }
        }
    }
}
