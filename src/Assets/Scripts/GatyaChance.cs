/*
 * Runs a timed bonus sequence. A curtain and title animation open onto a number display whose
 * digits spin until stopNumber is called. Each stop adds a randomly multiplied amount to a running
 * total, shows a tinted frame, and then either spins again or finishes. Start derives the per-stop
 * amount from BattleManager and launches startMaku, while the background circle "jin" changes
 * color endlessly through anmMahoujin1 and anmMahoujin2, each calling the other through iTween
 * callbacks. The first stop always leads to another spin; after that, chanceEnd arms a tap that
 * Update turns into gatyaEnd, which fades the scene out and hands control back to BattleManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ガチャチャンス
/// </summary>
public class GatyaChance : MonoBehaviour
{
    /// <summary>
    /// Curtain animation frames. startMaku plays them forward, then plays indices 10 down to 0
    /// backward, so the array needs at least 11 sprites.
    /// </summary>
    public Sprite[] maku_sp;
    /// <summary>
    /// Base amount added per stop, derived once in Start; addNumber multiplies it by 1, 2, 3 or 10.
    /// </summary>
    private int ring_cnt;
    /// <summary>
    /// Running total shown on screen; its digit count selects the layout in showNumber, numberUp
    /// and numberUpEnd.
    /// </summary>
    private int get_cnt;
    /// <summary>
    /// Number of visible digit slots, set by showNumber and read by startNumber to know how many
    /// digits to spin.
    /// </summary>
    private int number_cnt;
    public GameObject frame_def;
    private GameObject frame_obj;
    /// <summary>
    /// True until the first numberUpEnd, which clears it and forces a second round.
    /// </summary>
    private bool keizoku_flg;
    /// <summary>
    /// Set only in the 1% branch of numberUpEnd, just before chanceEnd runs.
    /// </summary>
    private bool fukkatu_flg;
    public GameObject kirakira;
    private GameObject kirakira_obj;
    /// <summary>
    /// Set by chanceEnd once the result is on screen; while true, Update waits for a press to start
    /// gatyaEnd.
    /// </summary>
    private bool end_tap_flg;

    /// <summary>
    /// Per-channel (r, g, b) picks for the darkening pass, filled by anmMahoujin2 and read by
    /// anmMahoujinA.
    /// </summary>
    private bool[] color_flg = new bool[3];
    /// <summary>
    /// Per-channel picks for the brightening pass, filled by anmMahoujin1 and read by anmMahoujinB.
    /// </summary>
    private bool[] color_flg2 = new bool[3];
    /// <summary>
    /// Displayed digits, most significant first in index 0; slot "1" shows number[0], slot "2"
    /// shows number[1], and so on.
    /// </summary>
    private int[] number = new int[4];
    /// <summary>
    /// Scale that numberUpEnd returns the digit slots to after numberUp enlarges them to 5.
    /// </summary>
    private float number_def_scale = 2f;
    /// <summary>
    /// Resting y of the digit slots; numberUp lifts them to this value plus 100.
    /// </summary>
    private int number_def_y = 170;

    // Use this for initialization
    void Start()
    {
        // Taps are ignored until chanceEnd sets this flag, so nothing can end the sequence early.
        end_tap_flg = false;
        // Starting true guarantees one extra round after the first stop.
        keizoku_flg = true;
        fukkatu_flg = false;
        BattleManager.getInstance().setTapFlg(false);

        get_cnt = 0;
        // Example: a required count of 120 gives (120 - 20) * 0.1 = 10 per stop, while 25 gives
        // 0.5, which the int cast truncates to 0.
        ring_cnt = BattleManager.getInstance().getHituyouKakeraCnt() - 20;
        ring_cnt = (int)(ring_cnt * 0.1f);

        StartCoroutine(startMaku());
    }

    // Update is called once per frame
    void Update()
    {
        if (end_tap_flg)
        {
            // GetMouseButton stays true while the button is held, so clearing the flag on the next
            // line is what keeps gatyaEnd from starting again every frame.
            if (Input.GetMouseButton(0))
            {
                end_tap_flg = false;
                StartCoroutine(gatyaEnd());
            }
        }
    }

    private IEnumerator startMaku()
    {
        // The curtain is shown and stepped forward one sprite about every 16 ms.
        gameObject.transform.FindChild("maku").gameObject.SetActive(true);
        for (int no = 0; no < maku_sp.Length; no++)
        {
            gameObject.transform.FindChild("maku").GetComponent<SpriteRenderer>().sprite = maku_sp[no];
            yield return new WaitForSeconds(0.016f);
        }

        yield return new WaitForSeconds(0.4f);

        // Plays a voice, then sets save-data entry 43 of voice_kbn to 1; chanceEnd follows the
        // same pattern with entry 31.
        BattleManager.getInstance().playVoice(4, 0, 43, 3);
        BattleManager.getInstance().getSaveData().voice_kbn[43] = 1;

        yield return new WaitForSeconds(0.1f);

        // Both title parts start at 4x scale so the ScaleTo back to 1 reads as a slam-in. moji2
        // follows 0.2 s later and triggers mojiFlash when it lands.
        gameObject.transform.FindChild("moji1").localScale = new Vector2(4, 4);
        gameObject.transform.FindChild("moji2").localScale = new Vector2(4, 4);
        gameObject.transform.FindChild("moji1").gameObject.SetActive(true);
        iTween.ScaleTo(gameObject.transform.FindChild("moji1").gameObject, iTween.Hash("time", 0.2f, "x", 1f, "y", 1f));

        yield return new WaitForSeconds(0.2f);

        gameObject.transform.FindChild("moji2").gameObject.SetActive(true);
        iTween.ScaleTo(gameObject.transform.FindChild("moji2").gameObject, iTween.Hash("time", 0.2f, "x", 1f, "y", 1f, "oncomplete", "mojiFlash", "oncompletetarget", gameObject));

        yield return new WaitForSeconds(1f);

        gameObject.transform.FindChild("Canvas").FindChild("info").gameObject.SetActive(true);
        // With get_cnt still 0, this sets number_cnt to 1, so the spinner animates only the first
        // slot.
        showNumber();

        //数字ルーレット
        for (int i = 0; i < 4; i++)
        {
            number[i] = 0;
        }
        // Starting the coroutine by its string name is what allows stopNumber to stop it with
        // StopCoroutine("startNumber") and reStart to start it again.
        StartCoroutine("startNumber");

        gameObject.transform.FindChild("jin").gameObject.SetActive(true);
        // Begins the endless color cycle on "jin" with a darkening pass.
        anmMahoujin2();

        gameObject.transform.FindChild("bg").gameObject.SetActive(true);
        // Plays the curtain backward from index 10 to 0 to open the scene.
        for (int no = 10; no >= 0; no--)
        {
            gameObject.transform.FindChild("maku").GetComponent<SpriteRenderer>().sprite = maku_sp[no];
            yield return new WaitForSeconds(0.02f);
        }
        gameObject.transform.FindChild("maku").gameObject.SetActive(false);

        // Fades both title sprites out over 0.2 s through mojiFlash3.
        iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.2f, "onupdate", "mojiFlash3"));

        yield return new WaitForSeconds(0.8f);

        // The stop button appears only here, so the first spin cannot be stopped before the intro
        // finishes.
        showStopButton();
    }

    /// <summary>
    /// iTween calls this when moji2 finishes scaling in. It shows the overlay copies and runs two
    /// parallel 0.2 s tweens: one grows them from 1 to 4 through mojiFlash1, and the other fades
    /// their alpha from 1 to 0 through mojiFlash2, giving an expanding afterglow.
    /// </summary>
    public void mojiFlash()
    {
        gameObject.transform.FindChild("moji1_2").gameObject.SetActive(true);
        gameObject.transform.FindChild("moji2_2").gameObject.SetActive(true);
        iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 4f, "time", 0.2f, "onupdate", "mojiFlash1"));
        iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.2f, "onupdate", "mojiFlash2"));
    }
    /// <summary>
    /// Update receiver that applies f as a uniform scale to both overlay sprites.
    /// </summary>
    public void mojiFlash1(float f)
    {
        gameObject.transform.FindChild("moji1_2").transform.localScale = new Vector2(f, f);
        gameObject.transform.FindChild("moji2_2").transform.localScale = new Vector2(f, f);
    }
    /// <summary>
    /// Update receiver that sets the overlays' alpha to f and keeps their tint white.
    /// </summary>
    public void mojiFlash2(float f)
    {
        gameObject.transform.FindChild("moji1_2").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, f);
        gameObject.transform.FindChild("moji2_2").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, f);

    }
    /// <summary>
    /// Receives startMaku's 1-to-0 tween and fades the main title sprites.
    /// </summary>
    public void mojiFlash3(float f)
    {
        gameObject.transform.FindChild("moji1").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, f);
        gameObject.transform.FindChild("moji2").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, f);

    }

    /// <summary>
    /// Copies number[0..3] into the Text slots "1" to "4". It then sets number_cnt from the digit
    /// count of get_cnt and shows exactly that many slots, spaced 160 apart and centered on x 0.
    /// Example: 57 gives two slots at -80 and 80, and 340 gives three at -160, 0 and 160. It sets
    /// transform.position, which is a world coordinate.
    /// </summary>
    public void showNumber()
    {
        for (int i = 0; i < 4; i++)
        {
            gameObject.transform.FindChild("Canvas").FindChild((i + 1).ToString()).GetComponent<Text>().text = number[i].ToString();
        }

        // A get_cnt below 0 also falls into this one-slot branch.
        if (get_cnt < 10)
        {
            number_cnt = 1;
            gameObject.transform.FindChild("Canvas").FindChild("1").gameObject.SetActive(true);
            gameObject.transform.FindChild("Canvas").FindChild("2").gameObject.SetActive(false);
            gameObject.transform.FindChild("Canvas").FindChild("3").gameObject.SetActive(false);
            gameObject.transform.FindChild("Canvas").FindChild("4").gameObject.SetActive(false);

            gameObject.transform.FindChild("Canvas").FindChild("1").gameObject.transform.position = new Vector2(0, number_def_y);
        }
        else if (get_cnt < 100)
        {
            number_cnt = 2;
            gameObject.transform.FindChild("Canvas").FindChild("1").gameObject.SetActive(true);
            gameObject.transform.FindChild("Canvas").FindChild("2").gameObject.SetActive(true);
            gameObject.transform.FindChild("Canvas").FindChild("3").gameObject.SetActive(false);
            gameObject.transform.FindChild("Canvas").FindChild("4").gameObject.SetActive(false);

            gameObject.transform.FindChild("Canvas").FindChild("1").gameObject.transform.position = new Vector2(-80, number_def_y);
            gameObject.transform.FindChild("Canvas").FindChild("2").gameObject.transform.position = new Vector2(80, number_def_y);
        }
        else if (get_cnt < 1000)
        {
            number_cnt = 3;
            gameObject.transform.FindChild("Canvas").FindChild("1").gameObject.SetActive(true);
            gameObject.transform.FindChild("Canvas").FindChild("2").gameObject.SetActive(true);
            gameObject.transform.FindChild("Canvas").FindChild("3").gameObject.SetActive(true);
            gameObject.transform.FindChild("Canvas").FindChild("4").gameObject.SetActive(false);

            gameObject.transform.FindChild("Canvas").FindChild("1").gameObject.transform.position = new Vector2(-160, number_def_y);
            gameObject.transform.FindChild("Canvas").FindChild("2").gameObject.transform.position = new Vector2(0, number_def_y);
            gameObject.transform.FindChild("Canvas").FindChild("3").gameObject.transform.position = new Vector2(160, number_def_y);
        }
        else
        {
            number_cnt = 4;
            gameObject.transform.FindChild("Canvas").FindChild("1").gameObject.SetActive(true);
            gameObject.transform.FindChild("Canvas").FindChild("2").gameObject.SetActive(true);
            gameObject.transform.FindChild("Canvas").FindChild("3").gameObject.SetActive(true);
            gameObject.transform.FindChild("Canvas").FindChild("4").gameObject.SetActive(true);

            gameObject.transform.FindChild("Canvas").FindChild("1").gameObject.transform.position = new Vector2(-240, number_def_y);
            gameObject.transform.FindChild("Canvas").FindChild("2").gameObject.transform.position = new Vector2(-80, number_def_y);
            gameObject.transform.FindChild("Canvas").FindChild("3").gameObject.transform.position = new Vector2(80, number_def_y);
            gameObject.transform.FindChild("Canvas").FindChild("4").gameObject.transform.position = new Vector2(240, number_def_y);
        }

    }


    /// <summary>
    /// Brightening pass. A channel counts as high when it is at or above 0.9. Random channels are
    /// picked and redrawn until at least one is picked and the pick is not identical to the current
    /// high pattern. anmMahoujinB then raises the picked channels from 0 to 1 over 2 s, and
    /// completion hands over to anmMahoujin2.
    /// </summary>
    public void anmMahoujin1()
    {
        //黒になることを防ぐ
        bool rflg = false;
        bool gflg = false;
        bool bflg = false;
        int chk_cnt = 0;

        if (gameObject.transform.FindChild("jin").GetComponent<SpriteRenderer>().color.r >= 0.9f)
        {
            rflg = true;
        }
        if (gameObject.transform.FindChild("jin").GetComponent<SpriteRenderer>().color.g >= 0.9f)
        {
            gflg = true;
        }
        if (gameObject.transform.FindChild("jin").GetComponent<SpriteRenderer>().color.b >= 0.9f)
        {
            bflg = true;
        }

        do
        {
            for (int i = 0; i < 3; i++)
            {
                // Random.Range with ints returns 0 to 99, so testing for even values gives each
                // channel about a 50% chance.
                if (Random.Range(0, 100) % 2 == 0)
                {
                    color_flg2[i] = true;
                }
                else
                {
                    color_flg2[i] = false;
                }
            }
            //１つも光追加しないを防ぐ
            if (color_flg2[0] == false && color_flg2[1] == false && color_flg2[2] == false)
            {
                continue;
            }
            //同じにはしない
            chk_cnt = 0;
            // chk_cnt counts channels whose pick equals their high flag. Example: color (1, 0, 0)
            // gives flags (true, false, false), so picking red alone matches all three and is
            // redrawn, since raising an already bright red would change nothing.
            if (color_flg2[0] == rflg)
            {
                chk_cnt++;
            }
            if (color_flg2[1] == gflg)
            {
                chk_cnt++;
            }
            if (color_flg2[2] == bflg)
            {
                chk_cnt++;
            }
            if (chk_cnt >= 3)
            {
                continue;
            }

            break;
        } while (true);

        iTween.ValueTo(gameObject, iTween.Hash("time", 2f, "from", 0f, "to", 1f, "onupdate", "anmMahoujinB" ,"oncomplete", "anmMahoujin2", "easeType", iTween.EaseType.easeInSine));

    }

    /// <summary>
    /// Darkening pass. A channel counts as lit unless it is at or below 0.1. Picks are redrawn when
    /// all three channels are chosen, when every channel would end dark, when none is chosen, or
    /// when the pick differs from the lit pattern on every channel. anmMahoujinA then lowers the
    /// picked channels from 1 to 0, and completion hands back to anmMahoujin1, so the two passes
    /// alternate forever.
    /// </summary>
    public void anmMahoujin2()
    {
        //黒になることを防ぐ
        bool rflg = true;
        bool gflg = true;
        bool bflg = true;
        int chk_cnt = 0;

        if (gameObject.transform.FindChild("jin").GetComponent<SpriteRenderer>().color.r <= 0.1f)
        {
            rflg = false;
        }
        if (gameObject.transform.FindChild("jin").GetComponent<SpriteRenderer>().color.g <= 0.1f)
        {
            gflg = false;
        }
        if (gameObject.transform.FindChild("jin").GetComponent<SpriteRenderer>().color.b <= 0.1f)
        {
            bflg = false;
        }

        do{
            for (int i = 0; i < 3; i++)
            {
                if (Random.Range(0, 100) % 2 == 0)
                {
                    color_flg[i] = true;
                }
                else
                {
                    color_flg[i] = false;
                }
            }
            if (color_flg[0] == true && color_flg[1] == true && color_flg[2] == true)
            {
                continue;
            }
            chk_cnt = 0;
            // This counts channels that will be dark afterward, either because they are picked or
            // because they are already dark. Example: color (1, 1, 0.05) gives lit flags (true,
            // true, false). Picking red and green scores 3 and is redrawn because the circle would
            // go black, while picking only red scores 2 and passes.
            if (color_flg[0] == true || rflg == false)
            {
                chk_cnt++;
            }
            if (color_flg[1] == true || gflg == false)
            {
                chk_cnt++;
            }
            if (color_flg[2] == true || bflg == false)
            {
                chk_cnt++;
            }
            if (chk_cnt >= 3)
            {
                continue;
            }
            if (color_flg[0] == false && color_flg[1] == false && color_flg[2] == false)
            {
                continue;
            }
            chk_cnt = 0;
            // With lit flags (true, true, false), picking only blue differs on all three channels.
            // It would only darken blue, which is already dark, so it is redrawn.
            if (color_flg[0] != rflg)
            {
                chk_cnt++;
            }
            if (color_flg[1] != gflg)
            {
                chk_cnt++;
            }
            if (color_flg[2] != bflg)
            {
                chk_cnt++;
            }
            if (chk_cnt >= 3)
            {
                continue;
            }
            
            break;
        } while (true);


        iTween.ValueTo(gameObject, iTween.Hash("time", 2f, "from", 1f, "to", 0f, "onupdate", "anmMahoujinA" ,"oncomplete", "anmMahoujin1", "easeType", iTween.EaseType.easeInSine));

    }

    /// <summary>
    /// Receives f falling from 1 to 0 and reads the current color on every call. Picked channels
    /// follow f, but a picked channel already at or below 0.1 is held at 0 so it does not jump up
    /// to f when the tween starts. Unpicked channels keep their value, and alpha is forced to 1.
    /// </summary>
    public void anmMahoujinA(float f)
    {
        float r = f;
        float g = f;
        float b = f;
        if (color_flg[0] == false)
        {
            r = gameObject.transform.FindChild("jin").GetComponent<SpriteRenderer>().color.r;
        }
        else
        {
            if (gameObject.transform.FindChild("jin").GetComponent<SpriteRenderer>().color.r <= 0.1f)
            {
                r = 0;
            }
        }
        if (color_flg[1] == false)
        {
            g = gameObject.transform.FindChild("jin").GetComponent<SpriteRenderer>().color.g;
        }
        else
        {
            if (gameObject.transform.FindChild("jin").GetComponent<SpriteRenderer>().color.g <= 0.1f)
            {
                g = 0;
            }
        }
        if (color_flg[2] == false)
        {
            b = gameObject.transform.FindChild("jin").GetComponent<SpriteRenderer>().color.b;
        }
        else
        {
            if (gameObject.transform.FindChild("jin").GetComponent<SpriteRenderer>().color.b <= 0.1f)
            {
                b = 0;
            }
        }
        gameObject.transform.FindChild("jin").GetComponent<SpriteRenderer>().color = new Color(r, g, b, 1f);
    }
    /// <summary>
    /// Mirror of anmMahoujinA for f rising from 0 to 1. A picked channel already at or above 0.9 is
    /// held at 1 so it does not drop to 0 when the tween starts; unpicked channels keep their
    /// value.
    /// </summary>
    public void anmMahoujinB(float f)
    {
        float r = f;
        float g = f;
        float b = f;
        if (color_flg2[0] == false)
        {
            r = gameObject.transform.FindChild("jin").GetComponent<SpriteRenderer>().color.r;
        }
        else
        {
            if (gameObject.transform.FindChild("jin").GetComponent<SpriteRenderer>().color.r >= 0.9f)
            {
                r = 1;
            }
        }
        if (color_flg2[1] == false)
        {
            g = gameObject.transform.FindChild("jin").GetComponent<SpriteRenderer>().color.g;
        }
        else
        {
            if (gameObject.transform.FindChild("jin").GetComponent<SpriteRenderer>().color.g >= 0.9f)
            {
                g = 1;
            }
        }
        if (color_flg2[2] == false)
        {
            b = gameObject.transform.FindChild("jin").GetComponent<SpriteRenderer>().color.b;
        }
        else
        {
            if (gameObject.transform.FindChild("jin").GetComponent<SpriteRenderer>().color.b >= 0.9f)
            {
                b = 1;
            }
        }
        gameObject.transform.FindChild("jin").GetComponent<SpriteRenderer>().color = new Color(r, g, b, 1f);
    }

    /// <summary>
    /// Every 0.02 s, replaces each of the first number_cnt digits with a random 0 to 9 that differs
    /// from the one shown, so every slot visibly changes on each tick. The values also go into
    /// number, which holds spinning values until addNumber overwrites them. It runs until stopped
    /// by name.
    /// </summary>
    private IEnumerator startNumber()
    {
        while (true)
        {
            for (int i = 0; i < number_cnt; i++)
            {
                int ran;

                do
                {
                    // Redraws whenever the draw repeats the current digit, which happens on about
                    // one draw in ten.
                    ran = Random.Range(0, 10);
                    if (ran >= 10)
                    {
                        ran = 0;
                    }
                    if (number[i] != ran)
                    {
                        gameObject.transform.FindChild("Canvas").FindChild((i + 1).ToString()).GetComponent<Text>().text = ran.ToString();
                        number[i] = ran;
                        break;
                    }
                } while (true);
            }


            yield return new WaitForSeconds(0.02f);
        }
    }
    /// <summary>
    /// addNumber runs first so the final total is written into number and the slots; the spinner is
    /// stopped last. Coroutines do not resume in the middle of this method, so the spinner gets no
    /// chance to overwrite the result. addNumber may also raise number_cnt, which widens the next
    /// spin.
    /// </summary>
    public void stopNumber()
    {
        gameObject.transform.FindChild("Canvas").FindChild("info").gameObject.SetActive(false);
        gameObject.transform.FindChild("Canvas").FindChild("stop_button").gameObject.SetActive(false);
        int no = addNumber();
        showFrame(no);
        numberUp();

        StopCoroutine("startNumber");
    }

    /// <summary>
    /// Shows the info text and the stop button; startMaku and reStart use this to open each round.
    /// </summary>
    public void showStopButton()
    {
        gameObject.transform.FindChild("Canvas").FindChild("info").gameObject.SetActive(true);
        gameObject.transform.FindChild("Canvas").FindChild("stop_button").gameObject.SetActive(true);
    }

    /// <summary>
    /// Creates a copy of frame_def and tints it by the tier that addNumber returned. Tier 0 keeps
    /// the prefab's own color. The copy is kept in frame_obj until numberUpEnd destroys it.
    /// </summary>
    public void showFrame(int no)
    {
        frame_obj = Instantiate(frame_def);
        if (no == 0)
        {
            //初期色
        }
        else if (no == 1)
        {
            //緑
            frame_obj.GetComponent<SpriteRenderer>().color = new Color(0, 1, 0, 1);
        }
        else if (no == 2)
        {
            //赤
            frame_obj.GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 1);
        }
        else if (no == 3)
        {
            //黄
            frame_obj.GetComponent<SpriteRenderer>().color = new Color(1, 1, 0, 1);
        }

    }

    /// <summary>
    /// Rolls 0 to 99. Rolls 0 to 74 (75%) add ring_cnt as tier 0, 75 to 93 (19%) add double as tier
    /// 1, 94 to 98 (5%) add triple as tier 2, and 99 (1%) adds ten times as tier 3. The amount is
    /// added to get_cnt, which is split into decimal digits with the most significant in number[0].
    /// The display is refreshed and the tier is returned for showFrame.
    /// </summary>
    public int addNumber()
    {
        int no = 0;
        int add_cnt = ring_cnt;

        int ran = Random.Range(0, 100);

        if (ran < 75)
        {
            add_cnt = ring_cnt;
            no = 0;
        }
        else if (ran < 94)
        {
            add_cnt = ring_cnt * 2;
            no = 1;
        }
        else if (ran < 99)
        {
            add_cnt = ring_cnt * 3;
            no = 2;
        }
        else
        {
            add_cnt = ring_cnt * 10;
            no = 3;
        }
        // Example: ring_cnt 10, get_cnt 30 and a roll of 80 add 20, giving 50, so number[0]
        // becomes 5 and number[1] becomes 0.
        get_cnt += add_cnt;


        if (get_cnt < 10)
        {
            number[0] = get_cnt;
        }
        else if (get_cnt < 100)
        {
            number[1] = get_cnt % 10;
            number[0] = get_cnt / 10;
        }
        else if (get_cnt < 1000)
        {
            number[2] = get_cnt % 10;
            number[1] = get_cnt / 10 % 10;
            number[0] = get_cnt / 100;
        }
        else
        {
            // At 10000 or more, number[0] holds get_cnt / 1000, which has several digits, so slot
            // "1" shows more than one character.
            number[3] = get_cnt % 10;
            number[2] = get_cnt / 10 % 10;
            number[1] = get_cnt / 100 % 10;
            number[0] = get_cnt / 1000;
        }

        showNumber();

        return no;
    }

    public void numberUp()
    {
        // ran is the shake duration in seconds and r is the shake amount on both x and y.
        float ran = 1.8f;
        int r = 40;

        //自動で次へ
        iTween.MoveBy(gameObject, iTween.Hash("time", 2f, "x", 0, "oncomplete", "numberUpEnd", "oncompletetarget", gameObject));

        if (get_cnt < 10)
        {
            // Each visible slot grows from 2 to 5 in 0.1 s and rises 100 above its rest y. Slots
            // are spread 380 apart so the enlarged digits do not overlap, then shake for 1.8 s
            // after a 0.1 s delay. The branches follow the same digit-count split as showNumber.
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("1").gameObject,
            iTween.Hash("time", 0.1f, "x", 5f, "y", 5f));
            iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("1").gameObject,
                iTween.Hash("time", 0.1f, "x", 0, "y", number_def_y + 100f));
            iTween.ShakePosition(gameObject.transform.FindChild("Canvas").FindChild("1").gameObject,
                iTween.Hash("delay", 0.1f, "time", ran, "y", r, "x", r, "easeType", iTween.EaseType.easeInSine));
        }
        else if (get_cnt < 100)
        {
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("1").gameObject,
                iTween.Hash("time", 0.1f, "x", 5f, "y", 5f));
            iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("1").gameObject,
                iTween.Hash("time", 0.1f, "x", -190, "y", number_def_y + 100f));
            iTween.ShakePosition(gameObject.transform.FindChild("Canvas").FindChild("1").gameObject,
                iTween.Hash("delay", 0.1f, "time", ran, "y", r, "x", r, "easeType", iTween.EaseType.easeInSine));

            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("2").gameObject,
                iTween.Hash("time", 0.1f, "x", 5f, "y", 5f));
            iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("2").gameObject,
                iTween.Hash("time", 0.1f, "x", 190, "y", number_def_y + 100f));
            iTween.ShakePosition(gameObject.transform.FindChild("Canvas").FindChild("2").gameObject,
                iTween.Hash("delay", 0.1f, "time", ran, "y", r, "x", r, "easeType", iTween.EaseType.easeInSine));
        }
        else if (get_cnt < 1000)
        {
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("1").gameObject,
                iTween.Hash("time", 0.1f, "x", 5f, "y", 5f));
            iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("1").gameObject,
                iTween.Hash("time", 0.1f, "x", -380, "y", number_def_y + 100f));
            iTween.ShakePosition(gameObject.transform.FindChild("Canvas").FindChild("1").gameObject,
                iTween.Hash("delay", 0.1f, "time", ran, "y", r, "x", r, "easeType", iTween.EaseType.easeInSine));

            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("2").gameObject,
                iTween.Hash("time", 0.1f, "x", 5f, "y", 5f));
            iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("2").gameObject,
                iTween.Hash("time", 0.1f, "x", 0, "y", number_def_y + 100f));
            iTween.ShakePosition(gameObject.transform.FindChild("Canvas").FindChild("2").gameObject,
                iTween.Hash("delay", 0.1f, "time", ran, "y", r, "x", r, "easeType", iTween.EaseType.easeInSine));

            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("3").gameObject,
                iTween.Hash("time", 0.1f, "x", 5f, "y", 5f));
            iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("3").gameObject,
                iTween.Hash("time", 0.1f, "x", 380, "y", number_def_y + 100f));
            iTween.ShakePosition(gameObject.transform.FindChild("Canvas").FindChild("3").gameObject,
                iTween.Hash("delay", 0.1f, "time", ran, "y", r, "x", r, "easeType", iTween.EaseType.easeInSine));
        }
        else
        {
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("1").gameObject,
                iTween.Hash("time", 0.1f, "x", 5f, "y", 5f));
            iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("1").gameObject,
                iTween.Hash("time", 0.1f, "x", -570, "y", number_def_y + 100f));
            iTween.ShakePosition(gameObject.transform.FindChild("Canvas").FindChild("1").gameObject,
                iTween.Hash("delay", 0.1f, "time", ran, "y", r, "x", r, "easeType", iTween.EaseType.easeInSine));

            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("2").gameObject,
                iTween.Hash("time", 0.1f, "x", 5f, "y", 5f));
            iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("2").gameObject,
                iTween.Hash("time", 0.1f, "x", -190, "y", number_def_y + 100f));
            iTween.ShakePosition(gameObject.transform.FindChild("Canvas").FindChild("2").gameObject,
                iTween.Hash("delay", 0.1f, "time", ran, "y", r, "x", r, "easeType", iTween.EaseType.easeInSine));

            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("3").gameObject,
                iTween.Hash("time", 0.1f, "x", 5f, "y", 5f));
            iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("3").gameObject,
                iTween.Hash("time", 0.1f, "x", 190, "y", number_def_y + 100f));
            iTween.ShakePosition(gameObject.transform.FindChild("Canvas").FindChild("3").gameObject,
                iTween.Hash("delay", 0.1f, "time", ran, "y", r, "x", r, "easeType", iTween.EaseType.easeInSine));

            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("4").gameObject,
                iTween.Hash("time", 0.1f, "x", 5f, "y", 5f));
            iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("4").gameObject,
                iTween.Hash("time", 0.1f, "x", 570, "y", number_def_y + 100f));
            iTween.ShakePosition(gameObject.transform.FindChild("Canvas").FindChild("4").gameObject,
                iTween.Hash("delay", 0.1f, "time", ran, "y", r, "x", r, "easeType", iTween.EaseType.easeInSine));
        }

    }

    /// <summary>
    /// Destroys the tier frame and tweens the slots back to number_def_scale and the showNumber
    /// layout. It then decides whether to spin again or finish.
    /// </summary>
    public void numberUpEnd()
    {
        Destroy(frame_obj);
        frame_obj = null;
        if (get_cnt < 10)
        {
            // In the one-digit branch only y is restored, because numberUp already moved this slot
            // to x 0.
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("1").gameObject,
                iTween.Hash("time", 0.1f, "x", number_def_scale, "y", number_def_scale));
            iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("1").gameObject,
                iTween.Hash("time", 0.1f, "y", number_def_y));
        }
        else if (get_cnt < 100)
        {
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("1").gameObject,
                iTween.Hash("time", 0.1f, "x", number_def_scale, "y", number_def_scale));
            iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("1").gameObject,
                iTween.Hash("time", 0.1f, "x", -80, "y", number_def_y));

            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("2").gameObject,
                iTween.Hash("time", 0.1f, "x", number_def_scale, "y", number_def_scale));
            iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("2").gameObject,
                iTween.Hash("time", 0.1f, "x", 80, "y", number_def_y));
        }
        else if (get_cnt < 1000)
        {
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("1").gameObject,
                iTween.Hash("time", 0.1f, "x", number_def_scale, "y", number_def_scale));
            iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("1").gameObject,
                iTween.Hash("time", 0.1f, "x", -160, "y", number_def_y));

            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("2").gameObject,
                iTween.Hash("time", 0.1f, "x", number_def_scale, "y", number_def_scale));
            iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("2").gameObject,
                iTween.Hash("time", 0.1f, "x", 0, "y", number_def_y));

            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("3").gameObject,
                iTween.Hash("time", 0.1f, "x", number_def_scale, "y", number_def_scale));
            iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("3").gameObject,
                iTween.Hash("time", 0.1f, "x", 160, "y", number_def_y));
        }
        else
        {
            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("1").gameObject,
                iTween.Hash("time", 0.1f, "x", number_def_scale, "y", number_def_scale));
            iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("1").gameObject,
                iTween.Hash("time", 0.1f, "x", -240, "y", number_def_y));

            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("2").gameObject,
                iTween.Hash("time", 0.1f, "x", number_def_scale, "y", number_def_scale));
            iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("2").gameObject,
                iTween.Hash("time", 0.1f, "x", -80, "y", number_def_y));

            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("3").gameObject,
                iTween.Hash("time", 0.1f, "x", number_def_scale, "y", number_def_scale));
            iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("3").gameObject,
                iTween.Hash("time", 0.1f, "x", 80, "y", number_def_y));

            iTween.ScaleTo(gameObject.transform.FindChild("Canvas").FindChild("4").gameObject,
                iTween.Hash("time", 0.1f, "x", number_def_scale, "y", number_def_scale));
            iTween.MoveTo(gameObject.transform.FindChild("Canvas").FindChild("4").gameObject,
                iTween.Hash("time", 0.1f, "x", 240, "y", number_def_y));
        }




        // The first pass through here always continues, using up the guaranteed extra round.
        if (keizoku_flg)
        {
            keizoku_flg = false;
            StartCoroutine(reStart());
        }
        else
        {
            // Values 0 to 50 are 51 of the 100 outcomes, so the chance to continue is 51%. Within
            // that, 1 in 100 ends anyway with fukkatu_flg set, about 0.51% overall. After the
            // guaranteed round, each stop therefore leads to another about 50.5% of the time.
            if (Random.Range(0, 100) <= 50)
            {
                //継続
                if (Random.Range(0, 100) < 1)
                {
                    //1%で終了時復活
                    fukkatu_flg = true;
                    StartCoroutine(chanceEnd());
                }
                else
                {
                    StartCoroutine(reStart());
                }
            }
            else
            {
                //終了
                StartCoroutine(chanceEnd());
            }
        }
    }

    /// <summary>
    /// The 1 s pause lets the 0.1 s return tweens finish before the digits spin again. number_cnt
    /// from the latest showNumber decides how many slots spin, and the stop button appears 0.5 s
    /// after spinning resumes.
    /// </summary>
    private IEnumerator reStart()
    {
        yield return new WaitForSeconds(1f);

        StartCoroutine("startNumber");

        yield return new WaitForSeconds(0.5f);

        showStopButton();

    }

    /// <summary>
    /// After 1 s, plays a voice and sets voice_kbn entry 31 to 1. A kirakira copy is placed at x 0,
    /// 60 below slot "1", and "total" slams in from 5x scale. One second later info2 appears, and
    /// end_tap_flg lets Update react to a press.
    /// </summary>
    private IEnumerator chanceEnd()
    {
        yield return new WaitForSeconds(1f);

        BattleManager.getInstance().playVoice(4, 0, 31, 3);
        BattleManager.getInstance().getSaveData().voice_kbn[31] = 1;

        //エフェクト
        kirakira_obj = Instantiate(kirakira);
        // Slot "1" is read 1 s after numberUpEnd began its 0.1 s return tween, so its y has
        // normally settled at number_def_y.
        kirakira_obj.transform.position = new Vector2(0, gameObject.transform.FindChild("Canvas").FindChild("1").gameObject.transform.position.y - 60);

        gameObject.transform.FindChild("total").gameObject.transform.localScale = new Vector2(5f, 5f);
        gameObject.transform.FindChild("total").gameObject.SetActive(true);
        iTween.ScaleTo(gameObject.transform.FindChild("total").gameObject, iTween.Hash("time", 0.2f, "x", 1f, "y", 1f));

        yield return new WaitForSeconds(1f);

        gameObject.transform.FindChild("Canvas").FindChild("info2").gameObject.SetActive(true);

        end_tap_flg = true;
    }

    /// <summary>
    /// gatyaEnd2 runs as its own coroutine, so the 0.5 s wait here holds back nothing in it.
    /// </summary>
    private IEnumerator gatyaEnd()
    {
        StartCoroutine(gatyaEnd2());
        yield return new WaitForSeconds(0.5f);
    }
    /// <summary>
    /// bg2 is set to transparent black before it is shown, so it fades in from 0 instead of
    /// appearing at its previous alpha. The 0.5 s wait outlasts the 0.2 s fade, so everything is
    /// hidden behind the opaque cover before the cover fades back out. BattleManager.gatyaEnd is
    /// called 0.3 s later, leaving bg2 active at alpha 0.
    /// </summary>
    private IEnumerator gatyaEnd2()
    {
        Destroy(kirakira_obj);

        gameObject.transform.FindChild("bg2").GetComponent<SpriteRenderer>().color = new Color(0,0,0,0);
        gameObject.transform.FindChild("bg2").gameObject.SetActive(true);
        fadeBg(0);

        yield return new WaitForSeconds(0.5f);

        gameObject.transform.FindChild("total").gameObject.SetActive(false);
        gameObject.transform.FindChild("moji1").gameObject.SetActive(false);
        gameObject.transform.FindChild("moji2").gameObject.SetActive(false);
        gameObject.transform.FindChild("moji1_2").gameObject.SetActive(false);
        gameObject.transform.FindChild("moji2_2").gameObject.SetActive(false);
        gameObject.transform.FindChild("jin").gameObject.SetActive(false);
        gameObject.transform.FindChild("bg").gameObject.SetActive(false);
        gameObject.transform.FindChild("Canvas").gameObject.SetActive(false);
        fadeBg(1);

        yield return new WaitForSeconds(0.3f);

        BattleManager.getInstance().gatyaEnd();
    }

    /// <summary>
    /// kbn 0 fades bg2's alpha from 0 to 1 over 0.2 s; any other value fades it from 1 to 0. Both
    /// directions drive fadeValue.
    /// </summary>
    public void fadeBg(int kbn)
    {
        if (kbn == 0)
        {
            iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.2f, "onupdate", "fadeValue"));
        }
        else
        {
            iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.2f, "onupdate", "fadeValue"));
        }

    }

    /// <summary>
    /// Keeps bg2 black and sets its alpha to the tweened value.
    /// </summary>
    public void fadeValue(float f)
    {
        gameObject.transform.FindChild("bg2").GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, f);


    }
}
