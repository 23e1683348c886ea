/*
 * Spawns a collectible that bursts out and bounces before it can be picked up. `popDaia` places it
 * randomly near `pos` and uses a delayed zero-length move as a timer for `popDaia2`. `popDaia2`
 * arcs it to a random landing spot, and `popEnd1` adds a smaller bounce. `popEnd2` then marks it
 * collectable and starts `autoGet`. `getDaia` collects it either on a manual pickup when the coin
 * flag allows or automatically via mode 3. `getEnd` then credits one through `addDaia` and
 * destroys the object. `mode` is 9 in flight, 1 landed, 2 collected and 3 auto-collecting.
 */
using UnityEngine;
using System.Collections;

public class Daia : MonoBehaviour
{
    public Material trail_material;


    private TrailRenderer trail;

    /// <summary>
    /// Horizontal step per path segment; `popDaia2` and `popEnd1` share it so the bounce continues
    /// the same direction.
    /// </summary>
    private float x;
    /// <summary>
    /// Landing height shared by both arcs.
    /// </summary>
    private float y;

    // 子アイテムのモード。移動中、取った、死亡
    private int mode;

    // Use this for initialization
    void Start()
    {
    }


    public void popDaia(Vector2 pos, float delay)
    {
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        gameObject.SetActive(true);

        mode = 9;
        // Integer `Random.Range` excludes its upper bound, so the scatter is -36 to 35 on each
        // axis.
        float x1 = pos.x + Random.Range(-36, 36);
        float y1 = pos.y + Random.Range(-36, 36);
        gameObject.transform.position = new Vector2(x1, y1);

        // Zero-time MoveTo acts as a timer: `popDaia2` runs after `delay` with no movement.
        iTween.MoveTo(gameObject, iTween.Hash("delay", delay, "time", 0.0f, "oncomplete", "popDaia2"));

    }

    public void popDaia2()
    {
        gameObject.GetComponent<SpriteRenderer>().enabled = true;


        // 子アイテムを飛ばす
        float x_f = Random.Range(-310, 310) - gameObject.transform.position.x;
        y = Random.Range(-272, -220);
        // The arc covers 4x and the bounce 2x, reaching the random target in total. Example: at x
        // 10 with target 70, x_f is 60 and x is 10, so the arc ends at 50 and the bounce at 70.
        x = x_f / 6f;
        Vector3[] vec3 = new Vector3[3];
        vec3[0] = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y);
        vec3[1] = new Vector2(gameObject.transform.position.x + x * 2, gameObject.transform.position.y + Random.Range(200, 400));
        vec3[2] = new Vector2(gameObject.transform.position.x + x * 4, y);

        iTween.MoveTo(gameObject, iTween.Hash("time", 0.4f + Random.Range(0, 0.3f), "path", vec3, "oncomplete", "popEnd1", "easeType", iTween.EaseType.easeOutSine));
    }

    public void popEnd1()
    {
        Vector3[] vec3 = new Vector3[3];
        vec3[0] = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y);
        vec3[1] = new Vector2(gameObject.transform.position.x + x, gameObject.transform.position.y + Random.Range(64, 128));
        vec3[2] = new Vector2(gameObject.transform.position.x + x * 2, y);

        iTween.MoveTo(gameObject, iTween.Hash("time", 0.2f, "path", vec3, "oncomplete", "popEnd2", "easeType", iTween.EaseType.easeOutSine));
    }

    public void popEnd2()
    {
        mode = 1;
        StartCoroutine(autoGet());
    }



    public void getDaia()
    {
        // `&&` binds tighter than `||`, so this means (landed and coin flag set) or auto-collect.
        // Setting mode 2 below blocks a second collection.
        if (mode == 1 && BattleManager.getInstance().getCoinOkFlg() || mode == 3)
        {
            if (mode == 1)
            {
                // Only manual pickups play the sound.
                BattleManager.getInstance().playSe(6);
            }

            mode = 2;
            BattleManager.getInstance().popCoinGetEffect(new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + 40));
            getEnd();
        }
    }

    public void getEnd()
    {
        Object.Destroy(trail);
        trail = null;
        // アイテムを入手
        BattleManager.getInstance().addDaia(1);

        Object.Destroy(gameObject);
    }


    // 生成して数秒後に自動で入手
    private IEnumerator autoGet()
    {
        yield return new WaitForSeconds(1f + Random.Range(0f, 2f));
        // Does nothing if the item was already picked up; mode 3 bypasses the coin flag and the
        // sound.
        if (mode == 1)
        {
            mode = 3;
            getDaia();
        }
    }
}
