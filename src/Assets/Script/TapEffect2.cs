/*
 * Spawns a one-shot tap flash at a random size of 1.3 to 1.7 and a random rotation, steps through
 * each sprite in sp every 0.02 s, then destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TapEffect2 : MonoBehaviour
{
    // Start is called before the first frame update
    public Sprite []sp;
    void Start()
    {
        float size = Random.Range(1.3f, 1.7f);
        this.transform.localScale = new Vector2(size, size);
        this.transform.Rotate(new Vector3(0, 0, (float)UnityEngine.Random.Range(0, 360)));
        StartCoroutine(startAnm());
    }

    IEnumerator startAnm()
    {

        for(; ; )
        {
            for (int i = 0; i < sp.Length; i++)
            {
                this.gameObject.GetComponent<SpriteRenderer>().sprite = this.sp[i];
                yield return new WaitForSeconds(0.02f);
            }

            Destroy(this.gameObject);
        }
    }

}
