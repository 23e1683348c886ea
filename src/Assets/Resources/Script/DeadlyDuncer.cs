/*
 * Plays a timed attack sequence in two phases: a jump phase in which the character and four
 * bunsin_def instances follow one arced path, then a dash phase in which twenty more instances and
 * finally the character cross from right to left while showing damage. Start computes damage and
 * spawns the first instances. startAnm drives the whole timeline, launching jump1 and attackAnm
 * and destroying each instance set once its phase ends. jum1Anm and jum2Anm cycle sprites on the
 * same arrays and stop an instance's loop once its slot compares null. The sequence ends by
 * calling Deadly.getInstanse().endDeadly() and destroying its own GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using BigInteger = System.Numerics.BigInteger;

public class DeadlyDuncer : MonoBehaviour
{
    /// <summary>
    /// Animation frames; index 0 is the pose set in Start, and the cycling coroutines loop over
    /// indices 1 to sp.Length - 1.
    /// </summary>
    public Sprite[] sp;
    public GameObject bunsin_def;
    public GameObject effect_def;
    int cnt;
    public BigInteger damage;

    /// <summary>
    /// Instances for the jump phase, created in Start and destroyed and nulled by startAnm after
    /// three seconds; jum1Anm ends an instance's loop when its slot compares null.
    /// </summary>
    GameObject[] bunsin = new GameObject[4];
    /// <summary>
    /// Instances for the dash phase, filled one per 0.1 s by attackAnm and cleared by startAnm just
    /// before the sequence ends.
    /// </summary>
    GameObject[] bunsin2 = new GameObject[20];

    /// <summary>
    /// Set by startAnm once the jump phase is over; the character's jum1Anm checks it only after a
    /// full frame cycle, so it stops at the end of the cycle in progress.
    /// </summary>
    bool anm_end_flg;

    // Use this for initialization
    void Start()
    {
        // Base for every hit shown later, derived from getNakamaCltDamage(7) and 50 through
        // Util.byBigInteger; each hit passes this value again with 0.2f, 0.15f or 0.02f.
        damage = Util.byBigInteger(BattleManager.getInstance().getNakamaCltDamage(7), 50);
        gameObject.transform.position = new Vector2(0, -240);
        gameObject.GetComponent<SpriteRenderer>().sprite = sp[0];

        // All four instances start stacked on the character, so they only separate once their
        // tweens begin.
        for(int i=0; i<bunsin.Length; i++)
        {
            bunsin[i] = Instantiate(bunsin_def);
            bunsin[i].transform.position = gameObject.transform.position;
        }
        StartCoroutine(startAnm());
    }


    IEnumerator startAnm()
    {
        yield return new WaitForSeconds(1);
        BattleManager.getInstance().playVoice(2, 8, 2, 2);
        // Sets the voice_kbn entry at getKyaraVoiceStartNo(8) + 2 to 1, matching the 2 passed to
        // playVoice just above.
        BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(8) + 2] = 1;

        yield return new WaitForSeconds(0.1f);
        StartCoroutine(jump1());
        yield return new WaitForSeconds(3f);

        for (int i = 0; i < bunsin.Length; i++)
        {
            // Each slot is nulled after Destroy, and jum1Anm checks that slot to end its loop.
            Destroy(bunsin[i]);
            bunsin[i] = null;
        }

        yield return new WaitForSeconds(0.2f);

        Deadly.getInstanse().moveBg(1, 600, 0);
        // The character is made fully transparent rather than disabled, so its jum1Anm can finish
        // its cycle and attackAnm can bring it back by restoring alpha 1.
        gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        anm_end_flg = true;


        yield return new WaitForSeconds(0.1f);
        // attackAnm runs beside this timeline; the 0.5 s and 2.5 s waits below give it 3 s,
        // covering 20 instances at 0.1 s (2 s), its 0.2 s pause and the character's 0.5 s dash.
        StartCoroutine(attackAnm());
        yield return new WaitForSeconds(0.5f);
        BattleManager.getInstance().playVoice(2, 8, 3, 2);
        BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(8) + 3] = 1;
        yield return new WaitForSeconds(2.5f);

        // Destroying the instances ends each jum2Anm(i) loop; the character's jum2Anm(-1) has no
        // exit and stops only when this GameObject is destroyed below, since Unity stops its
        // coroutines then.
        for (int i = 0; i < bunsin2.Length; i++)
        {
            Destroy(bunsin2[i]);
            bunsin2[i] = null;
        }

        Deadly.getInstanse().endDeadly();
        Destroy(gameObject);
    }

    /// <summary>
    /// Builds seven points relative to the start; from (0, -240) they are (-180, -40), (-360,
    /// -240), (180, 60), (360, -240), (-400, 360), (-800, -240), so the path hops left, right, then
    /// far left and lands 800 to the left.
    /// </summary>
    IEnumerator jump1() {
        Vector3[] path = new Vector3[7];
     
        path[0] = gameObject.transform.position;
        path[1] = new Vector2(path[0].x - 180, path[0].y + 200);
        path[2] = new Vector2(path[0].x - 360, path[0].y);
        path[3] = new Vector2(path[0].x + 180, path[0].y + 300);
        path[4] = new Vector2(path[0].x + 360, path[0].y);
        path[5] = new Vector2(path[0].x - 400, path[0].y + 600);
        path[6] = new Vector2(path[0].x - 800, path[0].y);
        iTween.MoveTo(
        gameObject, 
        iTween.Hash(
            "time", 2.5f, 
            "path", path, 
            "islocal", true,
            "easeType", iTween.EaseType.easeInOutQuad));
    
        // -1 selects the character itself in jum1Anm; indices 0 to 3 select bunsin entries.
        StartCoroutine(jum1Anm(-1));

        BattleManager.getInstance().playSe(25, 2);
        // Each instance starts 0.1 s after the previous one on the same path and timing, so the
        // last trails the character by 0.4 s.
        for (int i = 0; i < bunsin.Length; i++)
        {
            yield return new WaitForSeconds(0.1f);
            StartCoroutine(jum1Anm(i));
            iTween.MoveTo(
            bunsin[i],
            iTween.Hash(
                "time", 2.5f,
                "path", path,
                "islocal", true,
                "easeType", iTween.EaseType.easeInOutQuad));
        }       
    }

    /// <summary>
    /// Cycles sp[1] onward every 0.05 s and repeats until its stop condition holds after a full
    /// cycle: anm_end_flg for the character (no == -1), a null slot for instance no.
    /// </summary>
    IEnumerator jum1Anm(int no)
    {
        while (true) {
            if (no == -1)
            {
                for (int i = 1; i < sp.Length; i++)
                {
                    yield return new WaitForSeconds(0.05f);
                    gameObject.GetComponent<SpriteRenderer>().sprite = sp[i];
                }
                if (anm_end_flg)
                {
                    break;
                }            
            }
            else
            {
                for (int i = 1; i < sp.Length; i++)
                {
                    yield return new WaitForSeconds(0.05f);
                    // Guards against startAnm clearing the slot partway through a cycle.
                    if (bunsin[no] != null)
                    {
                        bunsin[no].GetComponent<SpriteRenderer>().sprite = sp[i];
                    }
                }
                if (bunsin[no] == null)
                {
                    break;
                }
            }

        }
    }

    /// <summary>
    /// Spawns 20 bunsin instances, one every 0.1 s, each arcing right to left over 0.5 s on a
    /// randomized path, then sends the character along a fixed arc.
    /// </summary>
    IEnumerator attackAnm()
    {
        for (int i = 0; i < bunsin2.Length; i++)
        {
            // Integer Random.Range excludes the maximum, so off_set runs -64 to 99 and the start y
            // -500 to -1.
            int off_set = UnityEngine.Random.Range(-64, 100);
            Vector3[] path = new Vector3[3];

            path[0] = new Vector2(640+ off_set, UnityEngine.Random.Range(-500, 0));
            // With off_set = 20 and start y = -300 the path is (660, -300), (40, 0), (-700, -300);
            // in general x goes 640 + off_set, 2 * off_set, 2 * off_set - 740.
            path[1] = new Vector2(path[0].x  + off_set - 640, path[0].y + 300);
            path[2] = new Vector2(path[0].x + off_set - 100 - 1280, path[0].y);

            bunsin2[i] = Instantiate(bunsin_def);
            bunsin2[i].transform.localPosition = new Vector2(path[0].x, path[0].y);
       
            BattleManager.getInstance().playSe(25, 2);
            iTween.MoveTo(
            bunsin2[i],
            iTween.Hash(
                "time", 0.5f,
                "path", path,
                "islocal", true,
                "easeType", iTween.EaseType.easeInOutQuad));
            bunsin2[i].GetComponent<SpriteRenderer>().sprite = sp[1];
            StartCoroutine(jum2Anm(i));
            yield return new WaitForSeconds(0.1f);
        }


        yield return new WaitForSeconds(0.2f);
        // Restores the alpha that startAnm set to 0 so the character reappears for its own pass.
        gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        Vector3[] path2 = new Vector3[3];

        // Fixed form of the instance arc: (640, -200) to (0, 100) to (-640, -200).
        path2[0] = new Vector2(640, -200);
        path2[1] = new Vector2(path2[0].x - 640, path2[0].y + 300);
        path2[2] = new Vector2(path2[0].x - 1280, path2[0].y);
        BattleManager.getInstance().playSe(25, 2);
        iTween.MoveTo(
        gameObject,
        iTween.Hash(
            "time", 0.5f,
            "path", path2,
            "islocal", true,
            "easeType", iTween.EaseType.easeInOutQuad));
        gameObject.GetComponent<SpriteRenderer>().sprite = sp[1];
        StartCoroutine(jum2Anm(-1));
    }

    /// <summary>
    /// Cycles sp[1] onward every 0.03 s and counts finished cycles in w, so hits land on chosen
    /// frames of the second and third cycles.
    /// </summary>
    IEnumerator jum2Anm(int no)
    {
        int w = 0;
        while (true) {
            if (no == -1)
            {
                for (int i = 1; i < sp.Length; i++)
                {


                    yield return new WaitForSeconds(0.03f);
                    gameObject.GetComponent<SpriteRenderer>().sprite = sp[i];                 
                    // For the character: a hit on frame 5 of the second cycle (w == 1), which
                    // needs sp to hold at least six sprites, and one each on frames 1 and 2 of the
                    // third cycle.
                    if ((w == 1 && i == 5) ||
                       (w == 2 && i == 1) ||
                    (w == 2 && i == 2))
                    {
                        GameObject go = Instantiate(effect_def);
                        go.transform.localPosition = gameObject.transform.localPosition;
                        go.transform.localScale = new Vector2(4, 4);
                        go.transform.GetComponent<SpriteRenderer>().sortingLayerName = "Deadly";
                        go.transform.GetComponent<SpriteRenderer>().sortingOrder = 1100;

                        // The w == 1 hit adds a 0.5 s, 60 shake, an extra damage number and a
                        // sound on top of what every hit shows.
                        if (w == 1)
                        {
                            Deadly.getInstanse().gamenShake(0.5f, 60);
                            Deadly.getInstanse().showDamage(Util.byBigInteger(damage,0.2f), gameObject.transform.localPosition);
                            BattleManager.getInstance().playSe(27, 2);
                        }
                        // Shown for each of the three character hits, so the w == 1 hit displays
                        // two numbers.
                        Deadly.getInstanse().showDamage(Util.byBigInteger(damage, 0.15f), gameObject.transform.localPosition);
                    }


                }
                
            }
            else
            {
                for (int i = 1; i < sp.Length; i++)
                {
                    yield return new WaitForSeconds(0.03f);
                    if (bunsin2[no] != null)
                    {              
                        bunsin2[no].GetComponent<SpriteRenderer>().sprite = sp[i];
                        // Each instance hits once, on frame 4 of its second cycle, while still
                        // moving; the effect keeps the prefab's scale.
                        if (w == 1 && i == 4)
                        {
                            GameObject go = Instantiate(effect_def);
                            go.transform.localPosition = bunsin2[no].transform.localPosition;
                            go.transform.GetComponent<SpriteRenderer>().sortingLayerName = "Deadly";
                            go.transform.GetComponent<SpriteRenderer>().sortingOrder = 1100;
                            BattleManager.getInstance().playSe(27, 2);
                            Deadly.getInstanse().gamenShake(0.1f, 10);
                            Deadly.getInstanse().showDamage(Util.byBigInteger(damage, 0.02f), bunsin2[no].transform.localPosition);                
                        }
                    }
                        
                }
                // Instances stop once startAnm nulls their slot; the character branch has no such
                // exit.
                if (bunsin2[no] == null)
                {
                    break;
                }
            }


            w++;
        }
    }

}
