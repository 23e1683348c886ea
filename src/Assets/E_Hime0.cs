/*
 * Plays a short sprite effect at a given point and then hides itself for reuse. Start shows frame
 * 0, parks the object at (1000,1000) and deactivates it. startEffect resets frame 0, moves and
 * activates the object, and starts the attack coroutine, which steps through frames 1 to 4 every
 * 0.08 seconds.
 */
using UnityEngine;
using System.Collections;

public class E_Hime0 : MonoBehaviour
{
    public Sprite[] sprites;

    void Start()
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[0];
        gameObject.transform.position = new Vector2(1000, 1000);
        gameObject.SetActive(false);
    }
    
    public void startEffect(Vector2 pos)
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[0];
        gameObject.transform.position = pos;
        // Activation must come before StartCoroutine, because Unity cannot start a coroutine on an
        // inactive object.
        gameObject.SetActive(true);

        StartCoroutine(attack());
    }

    IEnumerator attack()
    {
        yield return new WaitForSeconds(0.08f);
        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[1];

        yield return new WaitForSeconds(0.08f);
        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[2];

        yield return new WaitForSeconds(0.08f);
        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[3];

        yield return new WaitForSeconds(0.08f);
        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[4];

        yield return new WaitForSeconds(0.08f);
        // After the last frame the object is hidden again, so one effect lasts 5 × 0.08 = 0.4
        // seconds.
        gameObject.SetActive(false);
        gameObject.transform.position = new Vector2(1000, 1000);
        
    }
    

}
