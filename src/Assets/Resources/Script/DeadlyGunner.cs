/*
 * Plays a timed attack sequence from one coroutine: the character runs a short pose change and
 * moves right with the background, then a target_def instance travels a random path to a point
 * near the enemy, turns red, is hidden and becomes the centre of a 50-hit barrage. Start sets
 * damage and position and starts startAnm, which ends by calling endDeadly and destroying the
 * GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using BigInteger = System.Numerics.BigInteger;

public class DeadlyGunner : MonoBehaviour
{
    public Sprite[] sp;
    public GameObject target_def;
    public GameObject[] effect_def;
    public BigInteger damage;

    GameObject target;

    // Use this for initialization
    void Start()
    {
        // Base for every hit, from getNakamaCltDamage(12) and 50 via Util.byBigInteger; each of
        // the 50 hits passes it again with 0.02f.
        damage = Util.byBigInteger(BattleManager.getInstance().getNakamaCltDamage(12), 50);

        gameObject.transform.position = new Vector2(120, -240);
        gameObject.GetComponent<SpriteRenderer>().sprite = sp[0];

        StartCoroutine(startAnm());
    }

    IEnumerator startAnm()
    {
        yield return new WaitForSeconds(1);
        BattleManager.getInstance().playSe(36, 2);
        // Frames play in the order 1, 2, 4, 3, 0.1 s apart.
        gameObject.GetComponent<SpriteRenderer>().sprite = sp[1];
        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<SpriteRenderer>().sprite = sp[2];
        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<SpriteRenderer>().sprite = sp[4];
        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<SpriteRenderer>().sprite = sp[3];
        yield return new WaitForSeconds(1f);
        Deadly.getInstanse().moveBg(1, 600, 0);
        iTween.MoveBy(
          gameObject,
          iTween.Hash(
              "time", 1f,
              "x", 600,
              "y", 0));
        yield return new WaitForSeconds(1f);


        target = Instantiate(target_def);
        target.transform.position = new Vector2(400, 0);

        // The first point is the target's spawn, the middle five are random (x -320 to 319, y -300
        // to 499 after the +100), and the last sits 50 right of the enemy at y 106, so the 3 s
        // tween always ends at the enemy.
        Vector3[] path = new Vector3[7];
        path[0] = new Vector2(target.transform.position.x, target.transform.position.y);
        for (int i = 1; i < path.Length - 1; i++)
        {
            path[i] = new Vector2(UnityEngine.Random.Range(-320, 320), UnityEngine.Random.Range(-400, 400) + 100);
        }
        path[path.Length-1] = new Vector2(Deadly.getInstanse().getEnemyObj().transform.position.x + 50, 106);

        iTween.MoveTo(
        target,
        iTween.Hash(
            "time", 3f,
            "path", path,
            "easeType", iTween.EaseType.easeInOutQuad));
        yield return new WaitForSeconds(0.5f);
        BattleManager.getInstance().playVoice(2, 13, 2, 2);
        BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(13) + 2] = 1;

        // 0.5 s plus 2.8 s puts the sound after the 3 s tween has finished.
        yield return new WaitForSeconds(2.8f);

        BattleManager.getInstance().playSe(35, 2);
        yield return new WaitForSeconds(0.2f);
        target.GetComponent<SpriteRenderer>().color = new Color(1,0,0);


        yield return new WaitForSeconds(0.5f);
        // Only the renderer is hidden; the target object stays alive because the barrage reads its
        // position, and it is destroyed after the loop.
        target.GetComponent<SpriteRenderer>().enabled = false;
        Deadly.getInstanse().showFlash(0f,0.1f);
        BattleManager.getInstance().playVoice(2, 13, 3, 2);
        BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(13) + 3] = 1;


        // 50 hits 0.05 s apart, about 2.5 s; each effect gets a random rotation and an offset of x
        // -160 to 239, y -360 to 299 from the target, and its damage number is drawn 80 above it.
        for (int i = 0; i < 50; i++)
        {    
            BattleManager.getInstance().playSe(24, 2);
            GameObject go = Instantiate(effect_def[0]);
            go.transform.GetComponent<SpriteRenderer>().sortingLayerName = "Deadly";
            go.transform.GetComponent<SpriteRenderer>().sortingOrder = 1100;
            go.transform.Rotate(new Vector3(0, 0, UnityEngine.Random.Range(0,360)));
            go.transform.localScale = new Vector2(2, 2);
            go.transform.position = new Vector2(target.transform.position.x + UnityEngine.Random.Range(-160, 240) , 
                target.transform.position.y + UnityEngine.Random.Range(-360, 300));
            Deadly.getInstanse().showDamage(Util.byBigInteger(damage, 0.02f), new Vector2(go.transform.position.x, go.transform.position.y + 80));
            Deadly.getInstanse().gamenShake(0.1f, 10);
            yield return new WaitForSeconds(0.05f);
        }

        yield return new WaitForSeconds(0.5f);
        Destroy(target);
        Deadly.getInstanse().endDeadly();
        Destroy(gameObject);
    }
}
