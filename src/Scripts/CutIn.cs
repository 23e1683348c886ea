/*
 * Plays a short cut-in: two bars sweep in, split apart to reveal a masked panel, hold, then close
 * and destroy the whole object. The chain is driven by iTween oncomplete callbacks on bar1 only:
 * startCutIn, then barMove1End, then barMove2End, then endStart, and finally endCutIn. bar2 has no
 * callbacks and just runs on the same 0.1 s timings. Callbacks are found by name through iTween,
 * so renaming a method, including cahngeSize, breaks the chain unless its string is changed to
 * match. From the start, the timed steps add up to about 1.3 s before Destroy.
 */
using UnityEngine;
using System.Collections;

public class CutIn : MonoBehaviour
{

    /// <summary>
    /// Set to 0 in startCutIn, so the first frame of cut_in_bg_1 is shown.
    /// </summary>
    private int bg_no;

    public Sprite[] cut_in_bg_1 = new Sprite[5];
    public Sprite[] cut_in_bg_2 = new Sprite[5];
    public Sprite[] cut_in_bg_3 = new Sprite[5];

    public Sprite[] chara_sp;

    void Start()
    {

    }

    /// <summary>
    /// Resets the mask, character and bars to their starting poses before any tween runs, so the
    /// object can start from whatever state its prefab was in.
    /// </summary>
    public void startCutIn(int wno, int wkbn)
    {
        this.bg_no = 0;
        this.gameObject.transform.FindChild("masuk").FindChild("cut_in_bg").GetComponent<UnityEngine.UI.Image>().sprite = this.getBgSprite(this.bg_no, 0);
        // The mask starts 1 unit tall and inactive; barMove1End shows it and grows it to 400.
        this.gameObject.transform.FindChild("masuk").GetComponent<RectTransform>().sizeDelta = new Vector2(640f, 1f);
        this.gameObject.transform.FindChild("masuk").gameObject.SetActive(false);
        // The character starts at x 500 and slides to x 30 over 0.5 s after a 0.1 s delay, so it
        // keeps moving while the bars split.
        this.gameObject.transform.FindChild("masuk").FindChild("chara").position = new Vector2(500f, -200f);
        this.gameObject.transform.FindChild("bar").FindChild("bar1").position = new Vector2(640f, 0f);
        this.gameObject.transform.FindChild("bar").FindChild("bar2").position = new Vector2(640f, 0f);
        iTween.MoveTo(
                this.gameObject.transform.FindChild("masuk").FindChild("chara").gameObject,
                iTween.Hash(
                        "delay", 0.1f,
                        "time", 0.5f,
                        "x", 30
                    )
            );
        iTween.MoveTo(
                this.gameObject.transform.FindChild("bar").FindChild("bar1").gameObject,
                iTween.Hash(
                        "time", 0.1f,
                        "x", 0,
                        "oncomplete", "barMove1End",
                        "oncompletetarget", this.gameObject,
                        "easeType", iTween.EaseType.linear
                    )
            );
        iTween.MoveTo(
                this.gameObject.transform.FindChild("bar").FindChild("bar2").gameObject,
                iTween.Hash(
                        "time", 0.1f,
                        "x", 0,
                        "easeType", iTween.EaseType.linear
                    )
            );

        this.StartCoroutine("anmBg");

    }

    /// <summary>
    /// Runs when bar1 reaches x 0; it moves the bars apart vertically, to y 200 and -200, while the
    /// mask grows from 1 to 400 in the same 0.1 s.
    /// </summary>
    public void barMove1End()
    {
        iTween.MoveTo(
                this.gameObject.transform.FindChild("bar").FindChild("bar1").gameObject,
                iTween.Hash(
                        "delay", 0f,
                        "time", 0.1f,
                        "y", 200,
                        "oncomplete", "barMove2End",
                        "oncompletetarget", this.gameObject,
                        "easeType", iTween.EaseType.linear
                    )
            );

        iTween.MoveTo(
                this.gameObject.transform.FindChild("bar").FindChild("bar2").gameObject,
                iTween.Hash(
                        "delay", 0f,
                        "time", 0.1f,
                        "y", -200,
                        "easeType", iTween.EaseType.linear
                    )
            );

        this.gameObject.transform.FindChild("masuk").gameObject.SetActive(true);
        iTween.ValueTo(
                this.gameObject,
                iTween.Hash(
                        "delay", 0f,
                        "time", 0.1f,
                        "from", 1f,
                        "to", 400f,
                        "onupdate", "cahngeSize",
                        "easeType", iTween.EaseType.linear
                    )
            );
    }

    /// <summary>
    /// The iTween onupdate target; it keeps the width at 640 and sets only the mask height to each
    /// interpolated value.
    /// </summary>
    public void cahngeSize(float f)
    {
        
        this.gameObject.transform.FindChild("masuk").GetComponent<RectTransform>().sizeDelta = new Vector2(640f, f);
    }

    public void barMove2End()
    {
        // A MoveBy of x 0 does not move the object; it acts as a 1 s hold whose only effect is to
        // fire endStart when it ends.
        iTween.MoveBy(
                this.gameObject,
                iTween.Hash(
                        "time", 1f,
                        "x", 0,
                        "oncomplete", "endStart",
                        "oncompletetarget", this.gameObject
                    )
            );
    }

    /// <summary>
    /// Cycles cnt through 0 to 4 every 0.05 s with no exit; Unity stops the coroutine when this
    /// object is destroyed in endCutIn.
    /// </summary>
    IEnumerator anmBg()
    {
        int cnt = 0;
        while (true)
        {
            cnt++;
            if (cnt >= 5)
            {
                cnt = 0;
            }
            yield return new WaitForSeconds(0.05f);
        }
    }

    /// <summary>
    /// w 0 picks set 1, w 1 picks set 2, and any other value, negative ones included, falls to set
    /// 3; cnt must be below that array's length, or indexing throws.
    /// </summary>
    public Sprite getBgSprite(int w, int cnt)
    {
        if (w == 0)
        {
            return cut_in_bg_1[cnt];
        }
        else if (w == 1)
        {
            return cut_in_bg_2[cnt];
        }
        else
        {
            return cut_in_bg_3[cnt];
        }
    }

    public void endStart()
    {
        // Brings the bars back to y 0 and shrinks the mask from 400 to 1 in the same 0.1 s, and
        // bar1's completion ends the cut-in.
        iTween.MoveTo(this.gameObject.transform.FindChild("bar").FindChild("bar1").gameObject,
                iTween.Hash(
                        "time", 0.1f,
                        "y", 0,
                        "oncomplete", "endCutIn",
                        "oncompletetarget", this.gameObject,
                        "easeType", iTween.EaseType.linear
                    )
            );
        iTween.MoveTo(
                this.gameObject.transform.FindChild("bar").FindChild("bar2").gameObject,
                iTween.Hash(
                        "time", 0.1f,
                        "y", 0,
                        "easeType", iTween.EaseType.linear
                    )
            );

        iTween.ValueTo(
                this.gameObject,
                iTween.Hash(
                        "time", 0.1f,
                        "from", 400f,
                        "to", 1f,
                        "onupdate", "cahngeSize",
                        "easeType", iTween.EaseType.linear
                    )
            );
    }

    public void endCutIn()
    {
        // Destroys the whole cut-in object, which also stops the anmBg coroutine and any tweens on
        // it.
        Destroy(this.gameObject);
    }
}
