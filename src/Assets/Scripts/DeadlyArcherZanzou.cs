/*
 * Animates one afterimage clone spawned by DeadlyArcher: anmStart1 places it and starts a frame
 * loop that fires an arrow on frame 3 while attack_flg is true. Mode 0 plays the frames once, then
 * fades the sprite to transparent and destroys the object. Any other mode repeats the frames every
 * 0.5 s until the object is destroyed from outside.
 */
using System.Collections;
using System.Collections.Generic;
using BigInteger = System.Numerics.BigInteger;
using UnityEngine;
using TextMesh = TMPro.TextMeshPro;

public class DeadlyArcherZanzou : MonoBehaviour
{
    public Sprite[] sp;

    //位置
    Vector2 pos;

    float wait;
    float move_time;
    int mode;
    public GameObject ya_def;
    /// <summary>
    /// Set to true in Start and cleared by DeadlyArcher to stop new arrows. Start runs before the
    /// first check on frame 3, 0.15 s in, so it does not undo a later clear.
    /// </summary>
    public bool attack_flg;

    // Start is called before the first frame update
    void Start()
    {
        attack_flg = true;
    }

    public void anmStart1(Vector2 w_pos, float w_wait, float w_move_time, int w_mode)
    {
        mode = w_mode;
        gameObject.transform.position = w_pos;
        gameObject.GetComponent<SpriteRenderer>().sprite = sp[0];
        StartCoroutine(anmStart1_2());

    }

    private IEnumerator anmStart1_2()
    {
        for (int i = 1; i < 5; i++)
        {
            yield return new WaitForSeconds(0.05f);
            gameObject.GetComponent<SpriteRenderer>().sprite = sp[i];

                if (i == 3 && attack_flg == true)
                {
                    GameObject obj;
                    //矢アニメ
                    obj = Instantiate(ya_def) as GameObject;
                    // Arrows are children of the clone, so destroying the clone also removes
                    // arrows still in flight.
                    obj.transform.SetParent(gameObject.transform, false);
                    obj.transform.position = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + 160);

                    iTween.MoveBy(obj, iTween.Hash(
                   "time", 0.6f,
                   "x", -3600,
                   "easeType", iTween.EaseType.easeInQuad
                   ));
                }

            


            if (i == 4)
            {
                if (mode == 0)
                {
                    // Fades alpha from 1 to 0 over 1 s through changeValue, then anmEnd1 destroys
                    // the object.
                    iTween.ValueTo(gameObject, iTween.Hash(
                "time", 1.0f,
                "from", 1.0f,
                "to", 0.0f,
                "onupdate", "changeValue",
                "oncomplete", "anmEnd1",
                "oncmpletetarget", gameObject
                ));
                }
                else
                {
                    yield return new WaitForSeconds(0.5f);
                    // Set to 0 so the loop's increment restarts at frame 1; in this mode the loop
                    // has no exit and ends only when the object is destroyed.
                    i = 0;
                }


            }
        }
    }

    public void changeValue(float f)
    {
        gameObject.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, f);
    }
    //フェードアウト
    public void anmEnd1()
    {
        Destroy(gameObject);
    }
}
