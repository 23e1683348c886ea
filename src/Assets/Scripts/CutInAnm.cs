/*
 * Plays a full-screen cut-in. `startAnm` switches the battle screen mode to 2 and picks a `kyara`
 * sprite, background set, rotation and offset from `mode` and `k_no`. It then starts a flash and
 * snaps the two bars into place. From there iTween completion callbacks chain the steps:
 * `barMove1` opens the bars while the `bg` height grows, `cutinEnd` runs the `cutinEnd2`
 * coroutine, and when `end_flg` is set the bg expands further (`kakudaiEnd`), the object fades and
 * scales up (`changeEnd`), and `trueEnd` destroys it. Alongside this, the `bgAnm` coroutine swaps
 * background frames until the object is destroyed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CutInAnm : MonoBehaviour
{
    /// <summary>
    /// Chooses one of four layouts. The sprite branches send every value other than 0, 1 and 2 to
    /// `bg4`, but the rotation, offset and bar branches act only on exactly 3.
    /// </summary>
    public int mode = 0;
    /// <summary>
    /// Indexed with `k_no + 1`, so passing -1 to `startAnm` shows element 0.
    /// </summary>
    public Sprite[] kyara;
    public Sprite[] bg1;
    public Sprite[] bg2;
    public Sprite[] bg3;
    public Sprite[] bg4;
    /// <summary>
    /// Width used for the bg and both bars, and for the bars' starting offsets.
    /// </summary>
    public int width_val;
    /// <summary>
    /// Height the bg grows to in `barMove1`; the bars separate by the same amount.
    /// </summary>
    public int height_val;

    /// <summary>
    /// Chooses between the expand-and-fade ending and the plain timed destroy in `cutinEnd2`.
    /// </summary>
    private bool end_flg;
    /// <summary>
    /// Used only by the timed-destroy branch, which waits `total_cnt - mode` seconds.
    /// </summary>
    private int total_cnt;
    /// <summary>
    /// Holds `k_no + 1`, so 0 means the caller passed -1; `cutinEnd2` and `trueEnd` both test for
    /// 0.
    /// </summary>
    private int kyara_no;

    /// <summary>
    /// Screen mode in effect before the cut-in; only `trueEnd` puts it back, and only when
    /// `kyara_no` is 0.
    /// </summary>
    private int mae_mode;

    // Use this for initialization
    void Start()
    {

    }


    /// <summary>
    /// Entry point. `bg1` to `bg4` must have an element 0, and `kyara` must hold index `k_no + 1`.
    /// The `bar1`, `bar2`, `bg`, `bg/kyara` and `flash` children must exist.
    /// </summary>
    public void startAnm(int m_no, int k_no, int b_no, int cnt, bool e_flg)
    {
        // Saves the previous mode only if it is not already 2, so a cut-in started while another
        // is running does not save 2 as the mode to restore.
        if (BattleManager.getInstance().getGamenMode() != 2)
        {
            mae_mode = BattleManager.getInstance().getGamenMode();
        }
        BattleManager.getInstance().setGamenMode(2);

        // Shifts -1 to 0 for the sprite index; the branches below subtract 1 again to compare
        // against the caller's value.
        k_no++;
        kyara_no = k_no;
        total_cnt = cnt;
        end_flg = e_flg;
        mode = m_no;

        transform.FindChild("bg").FindChild("kyara").GetComponent<Image>().sprite = kyara[k_no];

        // Resets bg to the world origin before its rotation and size are applied.
        transform.FindChild("bg").position = new Vector2(0, 0);

        if (mode == 0)
        {
            transform.FindChild("bg").GetComponent<Image>().sprite = bg1[0];
        }
        else if (mode == 1)
        {
            transform.FindChild("bg").GetComponent<Image>().sprite = bg2[0];
            // Only mode 1 shifts the whole cut-in up by 100; its bars later target y 100 to match.
            transform.position = new Vector2(0, 100);
        }
        else if (mode == 2)
        {
            transform.FindChild("bg").GetComponent<Image>().sprite = bg3[0];
        }
        else
        {
            transform.FindChild("bg").GetComponent<Image>().sprite = bg4[0];
        }


        // `kaku` rotates bg and both bars, `kaku2` rotates `kyara`, and `kx`/`ky` are `kyara`'s
        // local position inside bg. Each mode sets defaults and then overrides them for specific
        // caller values; values without a branch keep the defaults. Example: mode 0 with `k_no` 2
        // passed in gives index 3, matches `k_no - 1 == 2`, and yields (60, -51) at scale 1.2.
        int kaku = 0;
        int kaku2 = 0;
        int kx = 0;
        int ky = 0;
        // Mode 0 tilts bg and bars to 315 degrees.
        if (mode == 0)
        {
            kaku = 315;
            kaku2 = 0;
            kx = 0;
            ky = -220;
            if (k_no - 1 == -1)
            {
                kx = 300;
                ky = -50;
            }
            else if (k_no - 1 == 0)
            {
                kx = 165;
                ky = -255;
            }
            else if (k_no - 1 == 1)
            {
                kx = 162;
                ky = -163;
            }
            else if (k_no - 1 == 2)
            {
                kx = 60;
                ky = -51;
                // In every mode, only the caller's `k_no` 2 enlarges `kyara`; this class sets its
                // scale nowhere else.
                transform.FindChild("bg").FindChild("kyara").GetComponent<RectTransform>().localScale = new Vector2(1.2f, 1.2f);
            }
            else if (k_no - 1 == 3)
            {
                kx = 60;
                ky = -297;
            }
            else if (k_no - 1 == 4)
            {
                kx = 212;
                ky = -186;
            }
            else if (k_no - 1 == 8)
            {
                kx = 59;
                ky = -375;
            }
            else if (k_no - 1 == 6)
            {
                kx = 173;
                ky = -115;
            }
            else if (k_no - 1 == 9)
            {
                kx = 261;
                ky = -238;
            }
            else if (k_no - 1 == 10)
            {
                kx = 373;
                ky = -51;
            }
            else if (k_no - 1 == 11)
            {
                kx = 200;
                ky = -247;
            }
            else if (k_no - 1 == 12)
            {
                kx = 212;
                ky = -254;
            }
            else if (k_no - 1 == 7)
            {
                kx = 189;
                ky = -145;
            }
            else if (k_no - 1 == 5)
            {
                kx = 116;
                ky = -132;
            }
            else if (k_no - 1 == 13)
            {
                kx = 73;
                ky = -375;
            }
        }
        else if (mode == 1)
        {
            kaku = 0;
            kaku2 = 0;
            kx = 200;
            ky = -220;
            if (k_no - 1 == -1)
            {
                kx = 181;
                ky = -365;
            }
            else if (k_no - 1 == 0)
            {
                kx = -45;
                ky = -349;
            }
            else if (k_no - 1 == 1)
            {
                kx = 50;
                ky = -300;
            }
            else if (k_no - 1 == 2)
            {
                kx = 110;
                ky = -143;
                transform.FindChild("bg").FindChild("kyara").GetComponent<RectTransform>().localScale = new Vector2(1.2f, 1.2f);
            }
            else if (k_no - 1 == 3)
            {
                kx = -164;
                ky = -310;
            }
            else if (k_no - 1 == 4)
            {
                kx = 91;
                ky = -336;
            }
            else if (k_no - 1 == 8)
            {
                kx = -169;
                ky = -370;
            }
            else if (k_no - 1 == 6)
            {
                kx = 58;
                ky = -307;
            }
            else if (k_no - 1 == 9)
            {
                kx = 0;
                ky = -387;
            }
            else if (k_no - 1 == 10)
            {
                kx = 300;
                ky = -400;
            }
            else if (k_no - 1 == 11)
            {
                kx = 85;
                ky = -421;
            }
            else if (k_no - 1 == 12)
            {
                kx = 41;
                ky = -425;
            }
            else if (k_no - 1 == 7)
            {
                kx = 40;
                ky = -309;
            }
            else if (k_no - 1 == 5)
            {
                kx = 26;
                ky = -275;
            }
            else if (k_no - 1 == 13)
            {
                kx = -183;
                ky = -409;
            }
        }
        else if (mode == 2)
        {
            kaku = 45;
            kaku2 = 0;
            kx = 0;
            ky = -380;
            if (k_no - 1 == -1)
            {
                kx = 0;
                ky = -380;
            }
            else if (k_no - 1 == 0)
            {
                kx = -269;
                ky = -213;
            }
            else if (k_no - 1 == 1)
            {
                kx = -138;
                ky = -256;
            }
            else if (k_no - 1 == 2)
            {
                kx = -7;
                ky = -157;
                transform.FindChild("bg").FindChild("kyara").GetComponent<RectTransform>().localScale = new Vector2(1.2f, 1.2f);
            }
            else if (k_no - 1 == 4)
            {
                kx = -162;
                ky = -335;
            }
            else if (k_no - 1 == 3)
            {
                kx = -262;
                ky = -118;
            }
            else if (k_no - 1 == 8)
            {
                kx = -358;
                ky = -139;
            }
            else if (k_no - 1 == 6)
            {
                kx = -98;
                ky = -232;
            }
            else if (k_no - 1 == 9)
            {
                kx = -203;
                ky = -250;
            }
            else if (k_no - 1 == 10)
            {
                kx = -20;
                ky = -472;
            }
            else if (k_no - 1 == 11)
            {
                kx = -180;
                ky = -300;
            }
            else if (k_no - 1 == 12)
            {
                kx = -183;
                ky = -310;
            }
            else if (k_no - 1 == 7)
            {
                kx = -161;
                ky = -243;
            }
            else if (k_no - 1 == 5)
            {
                kx = -155;
                ky = -266;
            }
            else if (k_no - 1 == 13)
            {
                kx = -280;
                ky = -141;
            }
        }
        else if (mode == 3)
        {
            kaku = 90;
            kaku2 = 0;
            kx = 200;
            ky = -220;
            if (k_no - 1 == -1)
            {
                kx = -211;
                ky = -220;
            }
            else if (k_no - 1 == 0)
            {
                kx = -253;
                ky = 47;
            }
            else if (k_no - 1 == 1)
            {
                kx = -190;
                ky = -61;
            }
            else if (k_no - 1 == 2)
            {
                kx = -73;
                ky = -105;
                transform.FindChild("bg").FindChild("kyara").GetComponent<RectTransform>().localScale = new Vector2(1.2f, 1.2f);
            }
            else if (k_no - 1 == 3)
            {
                kx = -181;
                ky = 131;
            }
            else if (k_no - 1 == 4)
            {
                kx = -256;
                ky = -81;
            }
            else if (k_no - 1 == 8)
            {
                kx = -303;
                ky = 163;
            }
            else if (k_no - 1 == 6)
            {
                kx = -221;
                ky = -72;
            }
            else if (k_no - 1 == 9)
            {
                kx = -243;
                ky = -16;
            }
            else if (k_no - 1 == 10)
            {
                kx = -289;
                ky = -328;
            }
            else if (k_no - 1 == 11)
            {
                kx = -287;
                ky = -63;
            }
            else if (k_no - 1 == 12)
            {
                kx = -264;
                ky = -54;
            }
            else if (k_no - 1 == 7)
            {
                kx = -206;
                ky = -104;
            }
            else if (k_no - 1 == 5)
            {
                kx = -159;
                ky = -53;
            }
            else if (k_no - 1 == 13)
            {
                kx = -267;
                ky = 150;
            }
        }

        // 点滅
        transform.FindChild("flash").GetComponent<Image>().color = new Color(1, 1, 1, 0);
        // Alpha rises from 0 to 1 over 0.1 s through `flashValue`, then `flash2` brings it back to
        // 0 over another 0.1 s.
        transform.FindChild("flash").gameObject.SetActive(true);
        iTween.ValueTo(gameObject, iTween.Hash("from", 0.0, "to", 1f, "time", 0.1f, "onupdate", "flashValue", "oncomplete", "flash2", "oncompletetarget", gameObject));


        // bgを設定
        transform.FindChild("bg").GetComponent<RectTransform>().sizeDelta = new Vector2(width_val, 0);
        // Rotation and size are set on bg before `kyara` is placed, because `kyara`'s offset is
        // local to bg.
        transform.FindChild("bg").rotation = Quaternion.Euler(0, 0, kaku);
        transform.FindChild("bg").FindChild("kyara").rotation = Quaternion.Euler(0, 0, kaku2);

        transform.FindChild("bg").FindChild("kyara").localPosition = new Vector2(kx, ky);


        // Both bars receive the same mode so their `Lightning` setup matches the layout.
        transform.FindChild("bar1").gameObject.GetComponent<Lightning>().startAnmSet(mode);
        transform.FindChild("bar2").gameObject.GetComponent<Lightning>().startAnmSet(mode);
        transform.FindChild("bar1").GetComponent<RectTransform>().sizeDelta = new Vector2(width_val, 200);
        transform.FindChild("bar2").GetComponent<RectTransform>().sizeDelta = new Vector2(width_val, 200);

        transform.FindChild("bar1").rotation = Quaternion.Euler(0, 0, kaku);
        transform.FindChild("bar2").rotation = Quaternion.Euler(0, 0, kaku);

        // bar1とbar2に
        if (mode == 0)
        {
            // Starting bar positions are world coordinates derived from `width_val`; the zero-time
            // moves below replace them straight away.
            transform.FindChild("bar1").position = new Vector2(width_val, -width_val);
            transform.FindChild("bar2").position = new Vector2(width_val, -width_val);

        }
        else if (mode == 1)
        {
            transform.FindChild("bar1").position = new Vector2(width_val, 0);
            transform.FindChild("bar2").position = new Vector2(width_val, 0);
        }
        else if (mode == 2)
        {
            transform.FindChild("bar1").position = new Vector2(-width_val, -width_val);
            transform.FindChild("bar2").position = new Vector2(-width_val, -width_val);
        }
        else if (mode == 3)
        {
            transform.FindChild("bar1").position = new Vector2(0, height_val);
            transform.FindChild("bar2").position = new Vector2(0, height_val);
        }


        if (mode == 1)
        {
            // A zero-length MoveTo snaps each bar to the centre, and its oncomplete fires
            // `barMove1` on this object. Only `bar1` carries the callback, so `barMove1` runs
            // once.
            iTween.MoveTo(transform.FindChild("bar1").gameObject, iTween.Hash("time", 0.0f, "x", 0, "y", 100, "oncomplete", "barMove1", "oncompletetarget", gameObject));
            iTween.MoveTo(transform.FindChild("bar2").gameObject, iTween.Hash("time", 0.0f, "x", 0, "y", 100));
        }
        else
        {
            iTween.MoveTo(transform.FindChild("bar1").gameObject, iTween.Hash("time", 0.0f, "x", 0, "y", 0, "oncomplete", "barMove1", "oncompletetarget", gameObject));
            iTween.MoveTo(transform.FindChild("bar2").gameObject, iTween.Hash("time", 0.0f, "x", 0, "y", 0));
        }

        // Runs alongside the tweens and ends only when the object is destroyed.
        StartCoroutine(bgAnm());

        BattleManager.getInstance().playSe(5);

    }

    /// <summary>
    /// Second half of the flash: fades alpha from 1 back to 0 over 0.1 s.
    /// </summary>
    public void flash2()
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", 1.0, "to", 0f, "time", 0.1f, "onupdate", "flashValue"));
    }

    /// <summary>
    /// iTween onupdate target: applies the tweened value as the white flash overlay's alpha.
    /// </summary>
    public void flashValue(float f)
    {
        transform.FindChild("flash").GetComponent<Image>().color = new Color(1, 1, 1, f);
    }


    /// <summary>
    /// Moves the bars apart in opposite directions over 0.5 s while the bg height grows from 0 to
    /// `height_val`. Example with `height_val` 400: in mode 1, bar1 ends at y 300 and bar2 at y
    /// -100, 200 either side of the centre at y 100. In modes 0 and 2 each coordinate moves by 400
    /// * 1.414 / 4 ≈ 141.4.
    /// </summary>
    public void barMove1()
    {
        if (mode == 0)
        {
            iTween.MoveTo(transform.FindChild("bar1").gameObject, iTween.Hash("time", 0.5f, "x", height_val * 1.414f / 4, "y", height_val * 1.414f / 4, "easeType", iTween.EaseType.easeInOutSine));
            iTween.MoveTo(transform.FindChild("bar2").gameObject, iTween.Hash("time", 0.5f, "x", -height_val * 1.414f / 4, "y", -height_val * 1.414f / 4, "easeType", iTween.EaseType.easeInOutSine));
        }
        else if (mode == 1)
        {
            iTween.MoveTo(transform.FindChild("bar1").gameObject, iTween.Hash("time", 0.5f, "y", 100 + height_val / 2, "easeType", iTween.EaseType.easeInOutSine));
            iTween.MoveTo(transform.FindChild("bar2").gameObject, iTween.Hash("time", 0.5f, "y", 100 + -height_val / 2, "easeType", iTween.EaseType.easeInOutSine));
        }
        else if (mode == 2)
        {
            iTween.MoveTo(transform.FindChild("bar1").gameObject, iTween.Hash("time", 0.5f, "x", -height_val * 1.414f / 4, "y", height_val * 1.414f / 4, "easeType", iTween.EaseType.easeInOutSine));
            iTween.MoveTo(transform.FindChild("bar2").gameObject, iTween.Hash("time", 0.5f, "x", height_val * 1.414f / 4, "y", -height_val * 1.414f / 4, "easeType", iTween.EaseType.easeInOutSine));
        }
        else
        {
            iTween.MoveTo(transform.FindChild("bar1").gameObject, iTween.Hash("time", 0.5f, "x", height_val / 2, "easeType", iTween.EaseType.easeInOutSine));
            iTween.MoveTo(transform.FindChild("bar2").gameObject, iTween.Hash("time", 0.5f, "x", -height_val / 2, "easeType", iTween.EaseType.easeInOutSine));
        }

        // The height tween's completion drives the next step, `cutinEnd`, so the bars and bg
        // finish together after 0.5 s.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", height_val, "time", 0.5f, "onupdate", "changeHeight", "oncomplete", "cutinEnd", "oncompletetarget", gameObject, "easeType", iTween.EaseType.easeInOutSine));
    }


    /// <summary>
    /// Width stays at `width_val`; only the bg height follows the tween.
    /// </summary>
    public void changeHeight(int val)
    {
        transform.FindChild("bg").GetComponent<RectTransform>().sizeDelta = new Vector2(width_val, val);
    }


    /// <summary>
    /// iTween callbacks are plain methods, so this starts the coroutine that holds the waits.
    /// </summary>
    public void cutinEnd()
    {
        StartCoroutine(cutinEnd2());
    }

    /// <summary>
    /// After a 0.2 s pause, either expands and fades out (`end_flg`) or waits and destroys the
    /// object.
    /// </summary>
    private IEnumerator cutinEnd2()
    {
        yield return new WaitForSeconds(0.2f);

        if (end_flg)
        {
            // Skipped when the caller passed -1. Otherwise it plays a voice and sets the entry
            // just after `Util.getKyaraVoiceStartNo(kyara_no)` in `voice_kbn` to 1.
            if (kyara_no != 0)
            {
                BattleManager.getInstance().playVoice(2, kyara_no, 1, 2);
                BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(kyara_no) + 1] = 1;
            }

            // 点滅
            transform.FindChild("flash").GetComponent<Image>().color = new Color(1, 1, 1, 0);
            // Repeats the opening flash; the flash child is still active from `startAnm`.
            iTween.ValueTo(gameObject, iTween.Hash("from", 0.0, "to", 1f, "time", 0.1f, "onupdate", "flashValue", "oncomplete", "flash2", "oncompletetarget", gameObject));

            // Waits just under the 0.2 s the two flash halves take before the sound and the
            // expansion.
            yield return new WaitForSeconds(0.19f);


            BattleManager.getInstance().playSe(4);

            // Grows the bg from `height_val` to 1300 over 0.5 s and calls `kakudaiEnd` when done,
            // while the bars below move out over the same 0.5 s.
            iTween.ValueTo(gameObject, iTween.Hash("from", height_val, "to", 1300, "time", 0.5f, "onupdate", "changeHeight", "oncomplete", "kakudaiEnd", "oncompletetarget", gameObject, "easeType", iTween.EaseType.easeInOutSine));


            if (mode == 0)
            {
                iTween.MoveTo(transform.FindChild("bar1").gameObject, iTween.Hash("time", 0.5f, "x", width_val * 1.414f / 4, "y", 459.55f, "easeType", iTween.EaseType.easeInOutSine));
                iTween.MoveTo(transform.FindChild("bar2").gameObject, iTween.Hash("time", 0.5f, "x", -width_val * 1.414f / 4, "y", -459.55f, "easeType", iTween.EaseType.easeInOutSine));
            }
            else if (mode == 1)
            {
                iTween.MoveTo(transform.FindChild("bar1").gameObject, iTween.Hash("time", 0.5f, "y", 650, "easeType", iTween.EaseType.easeInOutSine));
                iTween.MoveTo(transform.FindChild("bar2").gameObject, iTween.Hash("time", 0.5f, "y", -650, "easeType", iTween.EaseType.easeInOutSine));
            }
            else if (mode == 2)
            {
                iTween.MoveTo(transform.FindChild("bar1").gameObject, iTween.Hash("time", 0.5f, "x", -width_val * 1.414f / 4, "y", 459.55f, "easeType", iTween.EaseType.easeInOutSine));
                iTween.MoveTo(transform.FindChild("bar2").gameObject, iTween.Hash("time", 0.5f, "x", width_val * 1.414f / 4, "y", -459.55f, "easeType", iTween.EaseType.easeInOutSine));
            }
            else
            {
                iTween.MoveTo(transform.FindChild("bar1").gameObject, iTween.Hash("time", 0.5f, "x", 650, "easeType", iTween.EaseType.easeInOutSine));
                iTween.MoveTo(transform.FindChild("bar2").gameObject, iTween.Hash("time", 0.5f, "x", -650, "easeType", iTween.EaseType.easeInOutSine));
            }
        }
        else
        {
            // Example: `total_cnt` 3 and `mode` 1 give a 2 s wait. This path destroys the object
            // without `trueEnd`, so the saved screen mode is not restored here.
            yield return new WaitForSeconds(1f * (total_cnt - mode));

            Object.Destroy(gameObject);
        }
    }

    /// <summary>
    /// Runs once the bg has finished expanding. It calls `startDeadly` only when `getDeadlyKbn(0)`
    /// is 0 or more, then waits 0.5 s and fades the cut-in out over 1 s, ending in `trueEnd`.
    /// </summary>
    public void kakudaiEnd()
    {

        // デッドリーを開始
        if (BattleManager.getInstance().getDeadlyKbn(0) >= 0)
        {
            BattleManager.getInstance().startDeadly();
        }

        // 背景のアニメを消す

        iTween.ValueTo(gameObject, iTween.Hash("delay", 0.5f, "from", 1.0, "to", 0f, "time", 1f, "onupdate", "changeEnd", "oncomplete", "trueEnd", "oncompletetarget", gameObject, "easeType", iTween.EaseType.easeInOutSine));
    }


    /// <summary>
    /// `f` goes from 1 to 0, so alpha falls while scale rises from 1 to 3. Example: f = 0.5 gives
    /// alpha 0.5 and scale 2.
    /// </summary>
    public void changeEnd(float f)
    {
        gameObject.GetComponent<CanvasGroup>().alpha = f;

        // Scale is 1 at f = 1 and 3 at f = 0.
        float a = 1f + 2f * (1f - f);

        gameObject.transform.localScale = new Vector2(a, a);
    }

    /// <summary>
    /// Restores the saved screen mode only when the caller passed -1 for `k_no`, then removes the
    /// cut-in.
    /// </summary>
    public void trueEnd()
    {
        if (kyara_no == 0)
        {
            BattleManager.getInstance().setGamenMode(mae_mode);
        }

        Object.Destroy(gameObject);
    }


    /// <summary>
    /// Re-reads `mode` on every tick, so the frame set follows `mode`. It shows one frame every 0.1
    /// s and takes the next index from `Util.getNextNum(no, 5)`.
    /// </summary>
    private IEnumerator bgAnm()
    {
        int no = 0;
        while (true)
        {
            if (mode == 0)
            {
                transform.FindChild("bg").GetComponent<Image>().sprite = bg1[no];
            }
            else if (mode == 1)
            {
                transform.FindChild("bg").GetComponent<Image>().sprite = bg2[no];
            }
            else if (mode == 2)
            {
                transform.FindChild("bg").GetComponent<Image>().sprite = bg3[no];
            }
            else
            {
                transform.FindChild("bg").GetComponent<Image>().sprite = bg4[no];
            }

            no = Util.getNextNum(no, 5);

            yield return new WaitForSeconds(0.1f);
        }
    }

}
