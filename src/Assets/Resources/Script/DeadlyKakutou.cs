/*
 * Plays a timed attack sequence split across coroutines chained by iTween completion callbacks.
 * startAnm raises a cube_def effect and sends the character leaping up-left; moveEnd1 hides it and
 * starts anm2, which shifts the background and brings the character back in from the right.
 * moveEnd2 then starts startAttack, which delivers ten small hits, a wave hit and a fire hit. The
 * steps share only damage and the GameObject's transform and renderer, and they run in order only
 * because each one starts the next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using BigInteger = System.Numerics.BigInteger;

public class DeadlyKakutou : MonoBehaviour
{
    public Sprite[] sp;
    public GameObject cube_def;
    public GameObject lash_effect_def;
    public GameObject wave_effect_def;
    public GameObject fire_def;
    public BigInteger damage;

    // Use this for initialization
    void Start()
    {
        // Base for all hits, from getNakamaCltDamage(3) and 50 via Util.byBigInteger; the small
        // hits pass 0.02f, the wave and fire hits 0.4f.
        damage = Util.byBigInteger(BattleManager.getInstance().getNakamaCltDamage(3), 50);
        gameObject.transform.position = new Vector2(180, -240);
        gameObject.GetComponent<SpriteRenderer>().sprite = sp[0];


        StartCoroutine(startAnm());
       
    }

    IEnumerator startAnm()
    {
        yield return new WaitForSeconds(1);
        gameObject.GetComponent<SpriteRenderer>().sprite = sp[3];
        yield return new WaitForSeconds(0.1f);

        BattleManager.getInstance().playVoice(2, 4, 2, 2);
        BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(4) + 2] = 1;

        gameObject.GetComponent<SpriteRenderer>().sprite = sp[2];
        GameObject cube = Instantiate(cube_def);
        BattleManager.getInstance().playSe(20, 2);
        Deadly.getInstanse().gamenShake(0.1f, 20);
        cube.transform.localScale = new Vector2(6, 6);
        // From the start point (180, -240) this puts the cube at (136, 128).
        cube.transform.position = new Vector2(gameObject.transform.position.x - 44, gameObject.transform.position.y + 368);

        yield return new WaitForSeconds(1);
        gameObject.GetComponent<SpriteRenderer>().sprite = sp[0];
        gameObject.transform.rotation = Quaternion.Euler(0, 0, 10);
        // The leap runs 0.2 s to (-420, 60) with a 10 degree tilt; iTween calls moveEnd1 by name
        // on this GameObject when it ends, so renaming the method breaks the chain.
        iTween.MoveBy(
         gameObject,
         iTween.Hash(
             "time", 0.2f,
             "x", -600,
             "y", 300,
             "oncomplete", "moveEnd1",
             "oncompletetarget", gameObject));
        BattleManager.getInstance().playSe(25, 2);
    }
    /// <summary>
    /// Hides the character at the end of its leap and hands control to anm2.
    /// </summary>
    public void moveEnd1()
    {
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        StartCoroutine(anm2());
    }

    IEnumerator anm2()
    {
        yield return new WaitForSeconds(0.5f);
        Deadly.getInstanse().moveBg(1, 600, 0);
        yield return new WaitForSeconds(0.5f);
        // Resets position and rotation before showing the sprite again, so the return does not
        // start from the leap's end point or tilt.
        gameObject.transform.position = new Vector2(600, -100);
        gameObject.transform.rotation = Quaternion.Euler(0, 0, 0);
        gameObject.GetComponent<SpriteRenderer>().enabled = true;
        // Moves to (200, -260) in 0.2 s, after which iTween calls moveEnd2 by name.
        iTween.MoveTo(
        gameObject,
        iTween.Hash(
            "time", 0.2f,
            "x", 200,
            "y", -260,
            "oncomplete", "moveEnd2",
            "oncompletetarget", gameObject,
            "easeType", iTween.EaseType.easeInOutQuad));
    }
    public void moveEnd2()
    {
        StartCoroutine(startAttack());
    }


    /// <summary>
    /// Five rounds of two hits each, 0.3 s per round; each round first steps the character 20 left,
    /// so it ends at x 100 after starting at 200.
    /// </summary>
    IEnumerator startAttack()
    {
        for (int i = 0; i < 5; i++)
        {
            gameObject.transform.position = new Vector2(gameObject.transform.position.x - 20, gameObject.transform.position.y);
            gameObject.GetComponent<SpriteRenderer>().sprite = sp[2];
            yield return new WaitForSeconds(0.06f);
            gameObject.GetComponent<SpriteRenderer>().sprite = sp[1];

            GameObject lash_1 = Instantiate(lash_effect_def);
            Deadly.getInstanse().gamenShake(0.1f, 10);
            // The effect lands 200 left of and 160 above the character, jittered by -100 to 99 on
            // each axis; its damage number sits 140 higher.
            lash_1.transform.position = new Vector2(gameObject.transform.position.x - 200 + UnityEngine.Random.Range(-100, 100), gameObject.transform.position.y + 160 + UnityEngine.Random.Range(-100, 100));
            Deadly.getInstanse().showDamage(Util.byBigInteger(damage, 0.02f), new Vector2(lash_1.transform.position.x, lash_1.transform.position.y + 140));
            BattleManager.getInstance().playSe(21, 2);
            yield return new WaitForSeconds(0.06f);
            gameObject.GetComponent<SpriteRenderer>().sprite = sp[3];
            yield return new WaitForSeconds(0.06f);
            gameObject.GetComponent<SpriteRenderer>().sprite = sp[4];

            GameObject lash_2 = Instantiate(lash_effect_def);
            lash_2.transform.position = new Vector2(gameObject.transform.position.x - 200 + UnityEngine.Random.Range(-100, 100), gameObject.transform.position.y + 160 + UnityEngine.Random.Range(-100, 100));
            Deadly.getInstanse().showDamage(Util.byBigInteger(damage, 0.02f), new Vector2(lash_2.transform.position.x, lash_2.transform.position.y + 140));
            BattleManager.getInstance().playSe(22, 2);
            yield return new WaitForSeconds(0.06f);
            gameObject.GetComponent<SpriteRenderer>().sprite = sp[6];
            yield return new WaitForSeconds(0.06f);
        }

        gameObject.GetComponent<SpriteRenderer>().sprite = sp[2];
        yield return new WaitForSeconds(0.5f);
        gameObject.GetComponent<SpriteRenderer>().sprite = sp[1];

        // With the character at (100, -260) after the rounds, the wave appears at (-160, -60) and
        // its number at (-60, 140).
        GameObject wave = Instantiate(wave_effect_def);
        wave.transform.localScale = new Vector2(4, 4);
        wave.transform.position = new Vector2(gameObject.transform.position.x - 260, gameObject.transform.position.y + 200);
        Deadly.getInstanse().showDamage(Util.byBigInteger(damage, 0.4f), new Vector2(wave.transform.position.x + 100, wave.transform.position.y + 200));
        BattleManager.getInstance().playSe(21, 2);
        Deadly.getInstanse().gamenShake(0.2f, 60);

        BattleManager.getInstance().playVoice(2, 4, 3, 2);
        BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(4) + 3] = 1;

        yield return new WaitForSeconds(1f);

        gameObject.GetComponent<SpriteRenderer>().sprite = sp[5];
        GameObject fire = Instantiate(fire_def);
        BattleManager.getInstance().playSe(20, 2);
        Deadly.getInstanse().gamenShake(0.5f, 60);
        // Fixed world position, unlike the other effects, which are placed relative to the
        // character.
        fire.transform.position = new Vector2(-280, 860);
        fire.transform.localScale = new Vector2(6, 6);
        fire.transform.rotation = Quaternion.Euler(0, 0, 20);
        gameObject.transform.rotation = Quaternion.Euler(0, 0, -10);
        Deadly.getInstanse().showDamage(Util.byBigInteger(damage, 0.4f), new Vector2(gameObject.transform.position.x -200, gameObject.transform.position.y + 520));
        // Moves up-left over 1 s; endDeadly and Destroy follow 0.8 s later.
        iTween.MoveBy(
           gameObject,
           iTween.Hash(
               "time", 1f,
               "x", -700,
               "y", 700));
        yield return new WaitForSeconds(0.8f);
        Deadly.getInstanse().endDeadly();
        Destroy(gameObject);

    }

}
