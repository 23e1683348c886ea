/*
 * Fires a one-shot projectile from 68 units above pos and slides it 700 units left over 0.4 /
 * anm_speed seconds, after which anmEnd destroys it. Independently, startEffect scores two hits
 * 0.07 seconds apart, starting 0.1 seconds in. These waits are not scaled by anm_speed.
 */
using UnityEngine;
using System.Collections;

public class ArcherEffect2 : MonoBehaviour {
    public GameObject effect_def;

    void Start()
    {

    }

    public void startAnm(Vector2 pos, int order, float y)
    {
        if (BattleManager.getInstance().getEffectKbn() != 0)
        {
            gameObject.GetComponent<SpriteRenderer>().enabled = true;
        }
        else
        {
            gameObject.GetComponent<SpriteRenderer>().enabled = false;
        }
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = order;


        gameObject.transform.position =new Vector2(pos.x,pos.y+68);
        gameObject.SetActive(true);


        // The angle of the line from pos toward (pos.x − 500, pos.y + y) is shifted by 180 degrees
        // and then used as the z rotation.
        float kakudo = Util.getAngle(pos, new Vector2(pos.x - 500, pos.y + y))-180;

        gameObject.transform.rotation = Quaternion.Euler(0, 0, kakudo);

        iTween.MoveBy(gameObject, iTween.Hash("time", 0.4f / BattleManager.getInstance().anm_speed, "x", -700, "y", y, "easeType", iTween.EaseType.linear, "oncomplete", "anmEnd", "oncompletetarget", gameObject));

        StartCoroutine(startEffect());
    }
    
    IEnumerator startEffect()
    {
        yield return new WaitForSeconds(0.1f);

        // Deadly points are added only on the first hit; the second hit repeats only the sound,
        // the damage number and the effect spawn.
        BattleManager.getInstance().addNakamaDeadlyPt(4);
            BattleManager.getInstance().playSe(24,1);
        BattleManager.getInstance().showDamage1(4, 0.5f, new Vector2(transform.position.x, transform.position.y + 64));
        if (BattleManager.getInstance().getEffectKbn() != 0)
        {
            GameObject a = Instantiate(effect_def);
            a.transform.localPosition = transform.localPosition;
        }
        yield return new WaitForSeconds(0.07f);
        BattleManager.getInstance().playSe(24, 1);
        BattleManager.getInstance().showDamage1(4, 0.5f, new Vector2(transform.position.x, transform.position.y + 64));
        if (BattleManager.getInstance().getEffectKbn() != 0)
        {
            GameObject a = Instantiate(effect_def);
            a.transform.localPosition = transform.localPosition;
        }

    }

    public void anmEnd()
    {
        Destroy(gameObject);
    }
}
