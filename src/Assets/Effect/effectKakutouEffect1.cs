/*
 * Plays a five-frame sprite effect at the given position and sorting order, shows damage 3 64
 * units above it on the second frame, then deactivates itself. Each frame lasts 0.1 / anm_speed
 * seconds, so at anm_speed 2 the whole effect takes 0.25 seconds.
 */
using UnityEngine;
using System.Collections;

public class KakutouEffect1 : MonoBehaviour {
    public Sprite[] effects;
    private int effect_cnt = 5;

    void Start()
    {

    }

    public void startAnm(Vector2 pos,int order)
    {
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = order;

        gameObject.transform.position = pos;
        gameObject.SetActive(true);
        StartCoroutine(startAnm2());
    }

    IEnumerator startAnm2()
    {
        gameObject.transform.GetComponent<SpriteRenderer>().sprite = effects[0];

        for (int i = 0; i < effect_cnt; i++)
        {
            gameObject.transform.GetComponent<SpriteRenderer>().sprite = effects[i];
            if (i == 1)
            {
                BattleManager.getInstance().showDamage1(3, 1f, new Vector2(transform.position.x, transform.position.y + 64));
            }
           yield return new WaitForSeconds(0.1f / BattleManager.getInstance().anm_speed);
        }
        gameObject.transform.gameObject.SetActive(false);

    }
}
