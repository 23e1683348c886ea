/*
 * Animates a projectile effect that starts from the object passed in. It copies that object's
 * position and rotation and draws one sorting order above it, then slides 600 units left and y
 * units vertically while cycling 20 sprite frames. Both timings are divided by BattleManager's
 * anm_speed, so the 0.4-second move and the 20 × 0.02-second frame loop stay equal at any speed.
 * The hit is scored on the sixth frame, and whichever ends first, the tween or the loop,
 * deactivates the object.
 */
using UnityEngine;
using System.Collections;

public class ArcherEffect1 : MonoBehaviour
{
    public Sprite[] effects;
    public GameObject yumi;
    public GameObject effect_def;
    private int effect_cnt = 20;
  
    void Start()
    {

    }

    public void startAnm(GameObject wyumi, float y)
    {
        yumi = wyumi;
        // Effect level 0 hides the sprite, but the motion and the hit logic still run.
        if (BattleManager.getInstance().getEffectKbn() != 0)
        {
            gameObject.GetComponent<SpriteRenderer>().enabled = true;
        }
        else
        {
            gameObject.GetComponent<SpriteRenderer>().enabled = false;
        }
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = yumi.GetComponent<SpriteRenderer>().sortingOrder + 1;


        gameObject.transform.position = new Vector2(yumi.transform.position.x, yumi.transform.position.y);
        gameObject.transform.rotation = yumi.transform.rotation;
        iTween.MoveBy(gameObject, iTween.Hash("time", 0.4f / BattleManager.getInstance().anm_speed, "x", -600, "y", y, "easeType", iTween.EaseType.linear, "oncomplete", "anmEnd", "oncompletetarget", gameObject));
        gameObject.SetActive(true);

        StartCoroutine(startAnm2());
    }

    IEnumerator startAnm2()
    {
        gameObject.transform.position =yumi.transform.position;
        gameObject.transform.GetComponent<SpriteRenderer>().sprite = effects[0];

        for (int i = 0; i < effect_cnt; i++)
        {
            gameObject.transform.GetComponent<SpriteRenderer>().sprite = effects[i];
            // Frame index 5 is reached after 5 × 0.02 / anm_speed seconds, for example 0.05
            // seconds at anm_speed 2. The hit adds 4 deadly points and shows damage 4, 64 units
            // above the effect.
            if (i == 5)
            {
                if (BattleManager.getInstance().getEffectKbn() != 0)
                {
                    Instantiate(effect_def).transform.position = gameObject.transform.position;
                }
                BattleManager.getInstance().addNakamaDeadlyPt(4);
                BattleManager.getInstance().showDamage1(4, 1f, new Vector2(transform.position.x, transform.position.y + 64));
            }
            yield return new WaitForSeconds(0.02f / BattleManager.getInstance().anm_speed);
        }
        gameObject.transform.gameObject.SetActive(false);

    }

    public void anmEnd()
    {
        gameObject.SetActive(false);
    }
}
