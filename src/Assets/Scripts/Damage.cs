/*
 * Reusable floating number. `Start` hides it inactive at (1000, 1000). `showDamage` arcs the text
 * up and right while fading, and `completeFade` hides it when the move completes. `showDamage2`
 * scales the text from 1.5 down to 0.8, then `completeFontSize2` shakes it and, after a delay,
 * raises and fades it through `updateFade2`; `completeFade2` hides it and resets its scale. Both
 * show methods call `iTween.Stop` first, so reusing the object cancels any earlier animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class Damage : MonoBehaviour
{

    /// <summary>
    /// Y before the shake; `updateFade2` raises the text relative to it.
    /// </summary>
    private float y;

    // フォントサイズ（拡大開始時）
    private const float START_FONT_SIZE = 1.5f;

    // フォントサイズ（縮小終了時）
    private const float END_FONT_SIZE = 0.8f;

    // Use this for initialization
    void Start()
    {
        // Parked inactive and off-screen until a show method places it.
        gameObject.SetActive(false);
        gameObject.transform.localScale = new Vector2(0.6f, 0.6f);
        gameObject.transform.position = new Vector2(1000, 1000);

    }

    public void showDamage(string damage, Vector2 pos)
    {
        gameObject.transform.localScale = new Vector2(0.6f, 0.6f);
        gameObject.GetComponent<Text>().text = damage;
        gameObject.transform.position = pos;
        gameObject.SetActive(true);

        gameObject.GetComponent<Text>().color = new Color(1, 1, 1, 1);

        // Cancels tweens from an earlier show so they cannot hide or fade the new text.
        iTween.Stop(gameObject);

        Vector3[] vec3 = new Vector3[3];
        vec3[0] = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y);
        // Path rises 160 while moving right 80, then settles to +100 while reaching +120.
        vec3[1] = new Vector2(gameObject.transform.position.x + 80, gameObject.transform.position.y + 160);
        vec3[2] = new Vector2(gameObject.transform.position.x + 120, gameObject.transform.position.y + 100);

        // The move ends at 0.3 s, but the fade runs from 0.1 s to 0.35 s. At 0.3 s the linear fade
        // is 0.2 of its 0.25 s in, alpha about 0.2, when `completeFade` stops it and hides the
        // text.
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.3f, "path", vec3, "easeType", iTween.EaseType.easeOutSine, "oncomplete", "completeFade"));


        iTween.ValueTo(gameObject, iTween.Hash("delay", 0.1f, "from", 1f, "to", 0f, "time", 0.25f, "easeType", "linear", "onUpdate", "updateFade"));
    }


    public void updateFade(float f)
    {
        gameObject.GetComponent<Text>().color = new Color(1, 1, 1, f);
    }

    private void completeFade()
    {
        iTween.Stop(gameObject);
        gameObject.transform.position = new Vector2(1000, 1000); ;
        gameObject.SetActive(false);
    }


    public void showDamage2(string damage, Vector2 pos)
    {
        gameObject.transform.localScale = new Vector2(0.6f, 0.6f);

        gameObject.GetComponent<Text>().text = damage;
        gameObject.transform.position = pos;
        gameObject.SetActive(true);

        gameObject.GetComponent<Text>().color = new Color(1, 1, 1, 1);

        iTween.Stop(gameObject);

        // Shrinks linearly from 1.5 to 0.8 in 0.1 s, applied as transform scale.
        iTween.ValueTo(gameObject, iTween.Hash("from", START_FONT_SIZE, "to", END_FONT_SIZE, "time", 0.1f, "easeType", "linear", "onUpdate", "updateFontSize2", "oncomplete", "completeFontSize2"));
    }

    private void updateFontSize2(float font_size)
    {
        gameObject.transform.localScale = new Vector2(font_size, font_size);
    }

    private void completeFontSize2()
    {
        iTween.Stop(gameObject);

        // Captured before the shake starts so the later rise uses the unshaken height.
        y = gameObject.transform.position.y;
        iTween.ShakePosition(gameObject, iTween.Hash("time", 0.2f, "x", 40f, "y", 40f, "easeType", iTween.EaseType.easeOutSine));
        // Fade begins 0.4 s later, after the 0.2 s shake has finished.
        iTween.ValueTo(gameObject, iTween.Hash("delay", 0.4f, "time", 0.2f, "from", 1f, "to", 0f, "easeType", "linear", "onUpdate", "updateFade2", "oncomplete", "completeFade2"));
    }

    private void updateFade2(float a)
    {
        // As `a` falls from 1 to 0 the text rises 0 to 52. Example: a = 0.5 lifts it 26.
        gameObject.transform.position = new Vector2(gameObject.transform.position.x, y + 52 - 52 * a);
        gameObject.GetComponent<Text>().color = new Color(1, 1, 1, a);
    }

    private void completeFade2()
    {
        iTween.Stop(gameObject);
        gameObject.transform.position = new Vector2(1000, 1000); ;
        // Scale is reset to 1 here; both show methods set 0.6 again on the next use.
        gameObject.transform.localScale = new Vector2(1, 1); ;
        gameObject.SetActive(false);
    }
}
