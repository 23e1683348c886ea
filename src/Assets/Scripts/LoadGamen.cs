/*
 * Runs a loading screen while the "Main" scene loads in the background. Start picks a character
 * index from a saved count, stores it in PlayerPrefs and starts loadScene. loadScene shows that
 * character's portrait, plays its voice and starts the matching frame-animation coroutine by name.
 * After a two-second pause it fades the portrait canvas through iTween callbacks, tracks the async
 * load on a progress bar, and holds scene activation until about 3.5 more seconds have been
 * counted. The coroutines and the iTween callbacks share the index no and the flags and counters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Linq;

public class LoadGamen : MonoBehaviour
{

    /// <summary>
    /// Portrait sprite for each character index, shown on the Canvas/chara Image; its length also
    /// caps no, so any index at or past its length falls back to 0.
    /// </summary>
    public Sprite[] kyara;

    /// <summary>
    /// Chosen character index, used for the portrait, both voice arrays and the animation coroutine
    /// name, so all of them must agree on the same numbering.
    /// </summary>
    private int no;

    /// <summary>
    /// Frame arrays for the animation coroutines, matched by index rather than by field order:
    /// chara0 hime, 1 meido, 2 sensi, 3 mahou, 4 kakutou, 5 aircher, 6 ninja, 7 kensi, 8 dancer, 9
    /// sinkan, 10 jujutu, 11 asasin, 12 renkin, 13 gunner, 14 madou.
    /// </summary>
    public Sprite[] hime;
    public Sprite[] meido;
    public Sprite[] sensi;
    public Sprite[] mahou;
    public Sprite[] ninja;
    public Sprite[] kakutou;
    public Sprite[] sinkan;
    public Sprite[] aircher;
    public Sprite[] jujutu;
    public Sprite[] kensi;
    public Sprite[] asasin;
    public Sprite[] renkin;
    public Sprite[] gunner;
    public Sprite[] dancer;
    public Sprite[] madou;

    /// <summary>
    /// Highest index that the random pick in Start may return, read from PlayerPrefs.
    /// </summary>
    int load_chara_cnt = 0;
    /// <summary>
    /// Set once the async load passes the 0.85 progress check; only chara0 reads it.
    /// </summary>
    private bool load_ok_flg;
    /// <summary>
    /// Counts finished chara0 cycles; loadScene resets it after the two-second pause, so earlier
    /// cycles do not count.
    /// </summary>
    private int anm_cnt;

    /// <summary>
    /// With chara0's 0.7 s cycle, 12 cycles are about 8.4 s after the reset before that animation
    /// may stop.
    /// </summary>
    private int LOAD_ANM_CNT = 12;

    /// <summary>
    /// Voice switch: 1 plays both the title and load voices, and any other value skips both.
    /// </summary>
    private int saisei_kbn = 1;

    public AudioSource voice_audio;

    /// <summary>
    /// Indexed by no, so it needs an entry for every index that can be chosen.
    /// </summary>
    public AudioClip[] title_voice;

    public AudioClip[] load_voice;

    // Use this for initialization
    void Start()
    {
        // With the default 0, Random.Range(0, 1) always yields 0, so only the first character can
        // appear.
        load_chara_cnt = PlayerPrefs.GetInt("KEY_LOAD_CHARA_SHOW_CNT", 0);

        float title_voice_vol = PlayerPrefs.GetFloat("KEY_LOAD_VOICE_VOL", 0.5f);
        voice_audio.volume = title_voice_vol;

        // The integer overload of Random.Range excludes its upper bound, so no falls in
        // 0..load_chara_cnt inclusive; for example, a count of 3 gives 0, 1, 2 or 3.
        no = Random.Range(0, load_chara_cnt + 1);

        // If the saved count runs past the sprite array, those picks become 0; with 15 portraits
        // and a count of 20, the values 15 to 20 all map to 0.
        if (no >= kyara.Length)
        {
            no = 0;
        }

        saisei_kbn = PlayerPrefs.GetInt("KEY_LOAD_VOICE_KBN", 1);

        // Saves the chosen index and flushes it at once, before the scene switch starts.
        PlayerPrefs.SetInt("KEY_LOAD_CHARA_NO", no);
        PlayerPrefs.Save();

        // Index 11 alone moves the portrait to x = 160 and keeps its current y.
        if (no == 11)
        {
            transform.FindChild("Canvas/chara").transform.position = new Vector2(160f, transform.FindChild("Canvas/chara").transform.position.y);
        }

        AppLovin.InitializeSdk();

        // Everything after setup runs in this coroutine, so Start returns in the first frame.
        StartCoroutine(loadScene());
    }

    IEnumerator loadScene()
    {
        // The "Loading" dots cycle on their own and never stop inside this class.
        StartCoroutine(startLoad());

        AsyncOperation async = SceneManager.LoadSceneAsync("Main");

        // With activation off, Unity stops the load short of switching scenes, so the switch
        // happens only when this flag is set at the end.
        async.allowSceneActivation = false;

        if(saisei_kbn == 1)
        {
            voice_audio.PlayOneShot(title_voice[no]);
        }

        transform.FindChild("Canvas/chara").GetComponent<Image>().sprite = kyara[no];
        // Starts the animation by method name, so no must match an existing charaN method; the
        // indices 0 through 14 have one.
        StartCoroutine("chara" + no);

        yield return new WaitForSeconds(2f);

        // Restarts chara0's cycle count at the two-second mark.
        anm_cnt = 0;

        // Tweens 1 to 0 over one second, sending each value to loadUpdate to fade the Canvas
        // group, then calls startLoadVoice when done.
        iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 1f, "onupdate", "loadUpdate", "oncomplete", "startLoadVoice"));

        // The bar is hidden here and shown again inside the loop, so if progress has already
        // reached 0.85 it stays hidden.
        transform.FindChild("Canvas2/bar_1/bar_2").gameObject.SetActive(false);

        // Started by name so that the StopCoroutine call with the same string can stop it.
        StartCoroutine("checkLoadTime");

        // Unity holds progress at 0.9 while activation is off, so the 0.85 test is the point at
        // which the loop can end.
        while (async.progress < 0.85f)
        {
            transform.FindChild("Canvas2/bar_1/bar_2").gameObject.SetActive(true);

            // Bar width grows with progress on a 246-unit track; progress 0.5 gives a width of
            // 123.
            transform.FindChild("Canvas2/bar_1/bar_2").GetComponent<RectTransform>().sizeDelta = new Vector2(246f * async.progress, 14f);
            yield return new WaitForEndOfFrame();
        }

        StopCoroutine("checkLoadTime");

        load_ok_flg = true;

        // Pads the wait so roughly 3.5 s pass after the two-second pause; if the load took 1.2 s,
        // load_t is about 1.2 and the extra wait is 2.3 s.
        float w = 3.5f - load_t;
        if (w > 0)
        {
            yield return new WaitForSeconds(w);
        }

        // Shows the bar full just before the scene switch.
        transform.FindChild("Canvas2/bar_1/bar_2").GetComponent<RectTransform>().sizeDelta = new Vector2(246f, 14f);

        async.allowSceneActivation = true;
    }

    /// <summary>
    /// Seconds counted by checkLoadTime in 0.1 steps while the progress loop runs.
    /// </summary>
    float load_t;
    IEnumerator checkLoadTime()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            // Counts elapsed waits rather than reading a clock, so the measure is in tenths of a
            // second.
            load_t += 0.1f;
        }
    }

    /// <summary>
    /// Cycles from zero to three dots every 0.5 s, a two-second loop, and keeps running until the
    /// coroutine is stopped with its object.
    /// </summary>
    IEnumerator startLoad()
    {
        while (true)
        {
            transform.FindChild("Canvas2/Loading").GetComponent<Text>().text = "Loading";
            yield return new WaitForSeconds(0.5f);
            transform.FindChild("Canvas2/Loading").GetComponent<Text>().text = "Loading.";
            yield return new WaitForSeconds(0.5f);
            transform.FindChild("Canvas2/Loading").GetComponent<Text>().text = "Loading..";
            yield return new WaitForSeconds(0.5f);
            transform.FindChild("Canvas2/Loading").GetComponent<Text>().text = "Loading...";
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Fades three children from opaque to clear over one second through changeValue; it has no
    /// completion callback.
    /// </summary>
    public void endLoading()
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 1f, "onupdate", "changeValue"));
    }

    public void changeValue(float f)
    {
        // Each object keeps a white tint and only its alpha follows the tween value.
        transform.FindChild("Canvas/Loading").GetComponent<Text>().color = new Color(1f, 1f, 1f, f);
        transform.FindChild("LoadBg").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, f);
        transform.FindChild("chara").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, f);
    }

    public void loadUpdate(float f)
    {
        // Fades the whole Canvas group, including the portrait set in loadScene.
        transform.FindChild("Canvas").GetComponent<CanvasGroup>().alpha = f;
    }


    /// <summary>
    /// Plays five frames, four at 0.05 s and the last held 0.5 s, a 0.7 s cycle; it is the only
    /// animation that can end by itself.
    /// </summary>
    IEnumerator chara0()
    {
        while (true)
        {
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = hime[0];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = hime[1];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = hime[2];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = hime[3];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = hime[4];
            yield return new WaitForSeconds(0.5f);
            anm_cnt++;
            // Both conditions are needed: at least twelve cycles since the reset and a finished
            // load. On exit the last frame stays on screen.
            if (anm_cnt >= LOAD_ANM_CNT && load_ok_flg == true)
            {
                break;
            }
        }
    }

    /// <summary>
    /// checkLoadEnd returns true, so this and the later character loops run until the coroutine
    /// ends with its object.
    /// </summary>
    IEnumerator chara1()
    {
        while (checkLoadEnd())
        {
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = meido[0];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = meido[1];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = meido[2];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = meido[3];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = meido[4];
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Here the 0.5 s hold falls on the fourth frame, not the last, so the cycle ends on a short
    /// fifth frame.
    /// </summary>
    IEnumerator chara2()
    {
        while (checkLoadEnd())
        {
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = sensi[0];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = sensi[1];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = sensi[2];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = sensi[3];
            yield return new WaitForSeconds(0.5f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = sensi[4];
            yield return new WaitForSeconds(0.05f);
        }
    }

    /// <summary>
    /// Eight frames, seven at 0.05 s plus a 0.5 s hold, an 0.85 s cycle.
    /// </summary>
    IEnumerator chara3()
    {
        while (checkLoadEnd())
        {
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = mahou[0];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = mahou[1];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = mahou[2];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = mahou[3];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = mahou[4];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = mahou[5];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = mahou[6];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = mahou[7];
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Six frames, a 0.75 s cycle ending on the held sixth frame.
    /// </summary>
    IEnumerator chara4()
    {
        while (checkLoadEnd())
        {
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = kakutou[0];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = kakutou[1];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = kakutou[2];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = kakutou[3];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = kakutou[4];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = kakutou[5];
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// The hold comes on the fifth frame, and a brief sixth frame follows before the loop repeats.
    /// </summary>
    IEnumerator chara5()
    {
        while (checkLoadEnd())
        {
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = aircher[0];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = aircher[1];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = aircher[2];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = aircher[3];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = aircher[4];
            yield return new WaitForSeconds(0.5f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = aircher[5];
            yield return new WaitForSeconds(0.05f);
        }
    }

    /// <summary>
    /// Six frames with the hold on the last one, a 0.75 s cycle.
    /// </summary>
    IEnumerator chara6()
    {
        while (checkLoadEnd())
        {
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = ninja[0];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = ninja[1];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = ninja[2];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = ninja[3];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = ninja[4];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = ninja[5];
            yield return new WaitForSeconds(0.5f);
        }
    }


    /// <summary>
    /// Seven frames with the hold on the last one, an 0.8 s cycle.
    /// </summary>
    IEnumerator chara7()
    {
        while (checkLoadEnd())
        {
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = kensi[0];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = kensi[1];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = kensi[2];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = kensi[3];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = kensi[4];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = kensi[5];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = kensi[6];
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Same six-frame timing as chara6.
    /// </summary>
    IEnumerator chara8()
    {
        while (checkLoadEnd())
        {
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = dancer[0];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = dancer[1];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = dancer[2];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = dancer[3];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = dancer[4];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = dancer[5];
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Same six-frame timing, using the sinkan frames.
    /// </summary>
    IEnumerator chara9()
    {
        while (checkLoadEnd())
        {
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = sinkan[0];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = sinkan[1];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = sinkan[2];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = sinkan[3];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = sinkan[4];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = sinkan[5];
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Same six-frame timing, using the jujutu frames.
    /// </summary>
    IEnumerator chara10()
    {
        while (checkLoadEnd())
        {
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = jujutu[0];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = jujutu[1];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = jujutu[2];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = jujutu[3];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = jujutu[4];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = jujutu[5];
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Ends by going back to frame 0 for 0.45 s, so the rest pose is frame 0 and the cycle is 0.75
    /// s.
    /// </summary>
    IEnumerator chara11()
    {
        while (checkLoadEnd())
        {
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = asasin[0];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = asasin[1];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = asasin[2];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = asasin[3];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = asasin[4];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = asasin[5];
            yield return new WaitForSeconds(0.05f);
            // Together with the next pass's opening 0.05 s frame, frame 0 is on screen for 0.5 s
            // across the loop wrap.
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = asasin[0];
            yield return new WaitForSeconds(0.45f);
        }
    }

    /// <summary>
    /// Seven frames with a final hold, an 0.8 s cycle.
    /// </summary>
    IEnumerator chara12()
    {
        while (checkLoadEnd())
        {
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = renkin[0];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = renkin[1];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = renkin[2];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = renkin[3];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = renkin[4];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = renkin[5];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = renkin[6];
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Five frames with a final hold, a 0.7 s cycle.
    /// </summary>
    IEnumerator chara13()
    {
        while (checkLoadEnd())
        {
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = gunner[0];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = gunner[1];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = gunner[2];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = gunner[3];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = gunner[4];
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Seven frames with a final hold, an 0.8 s cycle.
    /// </summary>
    IEnumerator chara14()
    {
        while (checkLoadEnd())
        {
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = madou[0];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = madou[1];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = madou[2];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = madou[3];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = madou[4];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = madou[5];
            yield return new WaitForSeconds(0.05f);
            transform.FindChild("Canvas2/chara").GetComponent<SpriteRenderer>().sprite = madou[6];
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// The loop condition for the character animations; returning true keeps them running.
    /// </summary>
    bool checkLoadEnd()
    {
        return true;
    }

    /// <summary>
    /// Called by name as the fade tween's completion callback, so it runs about one second after
    /// the fade starts.
    /// </summary>
    void startLoadVoice()
    {
        // Uses the same voice switch as the title voice, so one setting controls both.
        if(saisei_kbn == 1)
        {
            voice_audio.PlayOneShot(load_voice[no]);
        }
    }

}
