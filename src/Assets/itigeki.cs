/*
 * Plays a ten-frame sprite animation at (-80,340) with scale 8, showing each frame for 0.05
 * seconds (0.5 seconds in all), then moves the object to (2000,2000) and deactivates it.
 */
using UnityEngine;
using System.Collections;

public class Itigeki : MonoBehaviour
{
    public Sprite[] sprites;
    private int cnt = 10;
    void Start()
    {

    }

    public void startAnm()
    {
        // Activation comes first because a coroutine cannot start on an inactive object.
        gameObject.SetActive(true);
        StartCoroutine("startAnm2");
    }

    IEnumerator startAnm2()
    {
        gameObject.transform.position = new Vector2(-80, 340);
        gameObject.transform.localScale = new Vector2(8, 8);
        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[0];

        for (int i = 0; i < cnt; i++)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = sprites[i];
            yield return new WaitForSeconds(0.05f);
        }
        gameObject.transform.position = new Vector2(2000, 2000);
        gameObject.SetActive(false);
    }


}
