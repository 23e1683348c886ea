/*
 * Moves one collectible that pops out near a given point, arcs and bounces to a random spot low on
 * the screen, and then waits to be collected. mode tracks the stage: 9 while delayed and flying, 1
 * once landed, 3 when collected automatically, 2 once collected. popRing starts the chain, iTween
 * completion callbacks run popRing2, popEnd1 and popEnd2 in turn, and autoGet collects the item
 * after one to three seconds if no tap did. Collecting adds one to BattleManager's kakera count
 * and destroys the object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using System.Collections;

public class Ring : MonoBehaviour {

    //トレイル用マテリアル
    public  Material trail_material;
    TrailRenderer trail;

    float x;
    float y;
    int mode = 0;

    // Use this for initialization
    void Start () { 
	}

    //出現
    public void popRing(Vector2 pos, float delay)
    {
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        gameObject.SetActive(true);
        mode = 9;

        //今マウス座標からやや散開
        gameObject.transform.position = new Vector2(pos.x + UnityEngine.Random.Range(-36, 36), pos.y + UnityEngine.Random.Range(-36, 36));

        //ここでinvokeかなんかで1ターン遅延
        iTween.MoveTo(this.gameObject, iTween.Hash(
             "delay", delay,
             "time", 0,
             "oncomplete", "popRing2"
           ));
    }

    public void popRing2()
    {
        gameObject.GetComponent<SpriteRenderer>().enabled = true;

        //　移動先行
        float tx = UnityEngine.Random.Range(-310, 310) - gameObject.transform.position.x;
        // y is the random landing height, shared by the arc and the bounce.
        y = UnityEngine.Random.Range(-272, -220);
        // x is one sixth of the distance to a random target; the arc covers four sixths and the
        // bounce two. Example: tx 120 gives x 20, landing at +80 and then at +120.
        x = tx / 6;

        Vector3[] path = new Vector3[3];
        path[0] = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y);
        path[1] = new Vector2(gameObject.transform.position.x + x * 2, gameObject.transform.position.y + UnityEngine.Random.Range(200, 400));
        path[2] = new Vector2(gameObject.transform.position.x + x * 4, y);
       
        iTween.MoveTo(this.gameObject, iTween.Hash(
            "time", 0.4f + UnityEngine.Random.Range(0, 0.3f),
            "path", path,
            "oncomplete", "popEnd1",
            "easeType", iTween.EaseType.linear
          ));
    }

    public void popEnd1()
    {

        Vector3[] path = new Vector3[3];
        path[0] = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y);
        path[1] = new Vector2(gameObject.transform.position.x + x, gameObject.transform.position.y +  UnityEngine.Random.Range(64, 128));
        path[2] = new Vector2(gameObject.transform.position.x + x * 2, y);


        iTween.MoveTo(this.gameObject, iTween.Hash(
            "time", 0.2f,
            "path", path,
            "oncomplete", "popEnd2",
            "easeType", iTween.EaseType.linear
          ));
    }

    public void popEnd2()
    {
        mode = 1;
        StartCoroutine(autoGet());
    }
 
    //タップしたら獲得演出の後回収
    public void getRing()
    {
        // A tap counts only after landing and when BattleManager allows coin pickup; mode 3, the
        // automatic path, skips that check and the sound. Mode 2 then blocks a second collection.
        if ((mode == 1 && BattleManager.getInstance().getCoinOkFlg()) || mode == 3)
        {

            if (mode == 1)
            {
                BattleManager.getInstance().playSe(6);
            }
            mode = 2;
            BattleManager.getInstance().popCoinGetEffect(new Vector2(gameObject.transform.position.x, gameObject.transform.position.y+ 40));
            getEnd();
        }
      
    }

    public void getEnd()
    {
        Destroy(trail);
        trail = null;

        BattleManager.getInstance().addKakera(1);
        Destroy(this.gameObject);

    }

    IEnumerator autoGet()
    {
        yield return new WaitForSeconds(1 + UnityEngine.Random.Range(0f, 2f)); // 3秒停止

        if (mode == 1)
        {
            //ボタン押せる状態ならコイン獲得
            mode = 3;
            getRing();
        }


    }
}
