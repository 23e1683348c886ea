/*
 * Plays a timed attack sequence from one coroutine: the character cycles frames, a mahoujin_def
 * instance is placed beneath it on the Deadly sorting layer, the character and background shift
 * right, a mahou_1_def instance appears and 20 damage numbers are shown in quick succession before
 * endDeadly is called and the GameObject destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using BigInteger = System.Numerics.BigInteger;

public class DeadlyJujutu : MonoBehaviour
{
    public Sprite[] sp;
    public GameObject mahoujin_def;
    public GameObject mahou_1_def;

    public BigInteger damage;

    // Use this for initialization
    void Start()
    {
        // Base for the 20 hits, from getNakamaCltDamage(9) and 50 via Util.byBigInteger; each hit
        // passes it again with 0.05f.
        damage = Util.byBigInteger(BattleManager.getInstance().getNakamaCltDamage(9), 50);

        gameObject.transform.position = new Vector2(120, -240);
        gameObject.GetComponent<SpriteRenderer>().sprite = sp[0];

        StartCoroutine(startAnm());
    }

    IEnumerator startAnm()
    {
        yield return new WaitForSeconds(1);
        BattleManager.getInstance().playVoice(2, 10, 2, 2);
        BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(10) + 2] = 1;

        gameObject.GetComponent<SpriteRenderer>().sprite = sp[3];
        for (int i = 0; i < 1; i++)
        {
            for (int a = 1; a < 4; a++)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = sp[a];
                yield return new WaitForSeconds(0.1f);
            }
        }

        BattleManager.getInstance().playSe(19, 2);
        GameObject mahoujin = Instantiate(mahoujin_def);
        // Parented to the Deadly instance without keeping world position; the position set two
        // lines later is in world space, 40 right of and 340 below the character.
        mahoujin.transform.SetParent(Deadly.getInstanse().transform, false);
        mahoujin.transform.localScale = new Vector2(4, 4);
        mahoujin.transform.position = new Vector2(gameObject.transform.position.x + 40, gameObject.transform.position.y - 340);
        mahoujin.GetComponent<SpriteRenderer>().sortingLayerName = "Deadly";
        // Order 1000 keeps it beneath the effects these sequences place at 1100 on the same layer.
        mahoujin.GetComponent<SpriteRenderer>().sortingOrder = 1000;


        // Six passes over frames 1 to 3 at 0.1 s each, 1.8 s in all.
        for (int i = 0; i < 6; i++)
        {
            for (int a = 1; a < 4; a++)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = sp[a];
                yield return new WaitForSeconds(0.1f);
            }
        }
        gameObject.GetComponent<SpriteRenderer>().sprite = sp[4];
        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<SpriteRenderer>().sprite = sp[5];

        BattleManager.getInstance().playSe(35, 2);
        yield return new WaitForSeconds(1.8f);

        Deadly.getInstanse().moveBg(1, 600, 0);
       
        iTween.MoveBy(
          gameObject,
          iTween.Hash(
              "time", 1f,
              "x", 600,
              "y", 0));

        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < 1; i++)
        {
            GameObject sozai = Instantiate(mahou_1_def);

            // Placed at a fixed world point, not relative to the character; it is not destroyed
            // here.
            sozai.transform.position = new Vector2(0, 100);
            sozai.transform.localScale = new Vector2(5, 5);

        }
        BattleManager.getInstance().playSe(29, 2);
        yield return new WaitForSeconds(0.5f);
        BattleManager.getInstance().playVoice(2, 10, 3, 2);
        BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(10) + 3] = 1;
        // 20 hits 0.07 s apart (about 1.4 s) at random points with x -240 to 79 and y -50 to 399;
        // only the last, i == 19, uses the stronger 0.5 s, 60 shake.
        for (int i = 0; i < 20; i++)
        {
            BattleManager.getInstance().playSe(27, 2);
            Deadly.getInstanse().showDamage(Util.byBigInteger(damage, 0.05f), new Vector2(-180 + UnityEngine.Random.Range(-60, 260), 100 + UnityEngine.Random.Range(-150, 300)));
            if (i == 19)
            {
                Deadly.getInstanse().gamenShake(0.5f, 60);
            }
            else
            {
                Deadly.getInstanse().gamenShake(0.05f, 10);
            }

            yield return new WaitForSeconds(0.07f);
        }

        yield return new WaitForSeconds(1f);
        Deadly.getInstanse().endDeadly();
        Destroy(gameObject);
    }
}
