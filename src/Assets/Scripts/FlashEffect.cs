/*
 * Plays a sparkle at a given position and sorting layer. It starts at zero scale, and each of
 * count rounds picks a random rotation, grows to full size in half of time, shrinks back in the
 * other half, and waits interval before the next round. After the last round the object is
 * destroyed, and a count of 0 destroys it at once.
 */
using UnityEngine;
using System.Collections;

//=========================================================================================
//ガチャのキラキラ（拡大・縮小をcount回繰り返して消える）
//=========================================================================================
public class FlashEffect : MonoBehaviour
{
    void Start()
    {
    }

    public void startAnm(float time, int count, float interval, Vector2 pos, string sortingLayer)
    {
        gameObject.transform.position = pos;
        gameObject.GetComponent<SpriteRenderer>().sortingLayerName = sortingLayer;
        gameObject.transform.localScale = new Vector2(0, 0);
        StartCoroutine(flash(time, count, interval));
    }

    IEnumerator flash(float time, int count, float interval)
    {
        for (int ix = 0; ix < count; ix++)
        {
            gameObject.transform.rotation = Quaternion.Euler(0, 0, Random.Range(0, 360));
            iTween.ScaleTo(gameObject, iTween.Hash("time", time / 2, "x", 1f, "y", 1f, "easeType", iTween.EaseType.easeOutSine));
            yield return new WaitForSeconds(time / 2);
            iTween.ScaleTo(gameObject, iTween.Hash("time", time / 2, "x", 0f, "y", 0f, "easeType", iTween.EaseType.easeInSine));
            yield return new WaitForSeconds(time / 2 + interval);
        }

        Destroy(gameObject);
    }
}
