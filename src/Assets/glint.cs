/*
 * Plays the sp frames once from Start, showing each for anm_speed seconds, then destroys its
 * object; with no frames it is destroyed right away.
 */
using UnityEngine;
using System.Collections;

public class Glint : MonoBehaviour
{
    public Sprite[] sp;
    public float anm_speed;

    void Start()
    {
        StartCoroutine(startAnm());
    }

    IEnumerator startAnm()
    {
        for (int i = 0; i < sp.Length; i++)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = sp[i];

            yield return new WaitForSeconds(anm_speed);
        }

        Destroy(gameObject);
    }
    
}
