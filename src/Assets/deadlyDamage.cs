/*
 * Animates a floating damage number on a TextMeshPro UI text in one of two styles, then parks it
 * inactive at (1000,1000) for reuse. showDamage arcs the text along a three-point path while
 * fading it out. showDamage2 shrinks it from scale 2 to 1.2, shakes it, then fades it while it
 * rises. Each style chains its steps through iTween callbacks named by string, and each start
 * calls iTween.Stop so a reused text drops any animation still running.
 */
using UnityEngine;
using TMPro;

public class DeadlyDamage : MonoBehaviour
{
    private const float START_FONT_SIZE = 2f;               //開始時のフォントサイズ
    private const float END_FONT_SIZE = 1.2f;               //最後のフォントサイズ

    private float y;


    void Start ()
    {

    }
	
	public void showDamage(string damage, Vector2 pos)
    {
        gameObject.GetComponent<TextMeshProUGUI>().text = damage;
        gameObject.transform.position = new Vector2(pos.x, pos.y);
        gameObject.SetActive(true);
        gameObject.GetComponent<TextMeshProUGUI>().color = new Color(1, 1, 1, 1);

        iTween.Stop(gameObject);

        Vector3[] path = new Vector3[3];
        path[0] = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y);
        path[1] = new Vector2(gameObject.transform.position.x + 80, gameObject.transform.position.y + 160);
        path[2] = new Vector2(gameObject.transform.position.x + 120, gameObject.transform.position.y + 100);

        // The path climbs to (+80,+160) and then drops to (+120,+100) in 0.3 seconds. completeFade
        // then stops every tween, so the fade, which would run from 0.1 to 0.35 seconds, is cut
        // off at about alpha 0.2.
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.3f, "path", path, "easeType", iTween.EaseType.linear, "oncomplete", "completeFade"));
        iTween.ValueTo(gameObject, iTween.Hash("delay", 0.1f, "from", 1f, "to", 0f, "time", 0.25f, "easeType", "linear", "onUpdate", "updateFade"));
    }

    public void updateFade(float f)
    {
        gameObject.GetComponent<TextMeshProUGUI>().color = new Color(1, 1, 1, f);
    }

    void completeFade()
    {
        iTween.Stop(gameObject);
        gameObject.transform.position = new Vector2(1000, 1000);
        gameObject.SetActive(false);
    }

    //一撃コンボ用のダメージ
    public void showDamage2(string damage, Vector2 pos)
    {
        gameObject.GetComponent<TextMeshProUGUI>().text = damage;
        gameObject.transform.position = new Vector2(pos.x, pos.y);
        gameObject.SetActive(true);
        gameObject.GetComponent<TextMeshProUGUI>().color = new Color(1, 1, 1, 1);

        iTween.Stop(gameObject);

        iTween.ValueTo(gameObject, iTween.Hash("from", START_FONT_SIZE, "to", END_FONT_SIZE, "time", 0.1f, "easeType", "linear", "onUpdate", "updateFontSize2", "oncomplete", "completeFontSize2"));

    }

    void updateFontSize2(float font_size)
    {
        gameObject.transform.localScale = new Vector2(font_size, font_size);
    }

    void completeFontSize2()
    {
        iTween.Stop(gameObject);
        // The base height is captured before the shake so that updateFade2 can rise from a fixed
        // point.
        y = gameObject.transform.position.y;
        iTween.ShakePosition(gameObject, iTween.Hash("time", 0.2f, "x", 40f, "y", 40f, "easeType", iTween.EaseType.linear));
        iTween.ValueTo(gameObject, iTween.Hash("delay", 0.4f, "time", 0.2f, "from", 1f, "to", 0f, "easeType", "linear", "onUpdate", "updateFade2", "oncomplete", "completeFade2"));
    }

    void updateFade2(float a)
    {
        // The offset grows as alpha falls: a = 0.5 gives 26 units up and a = 0 gives the full 52.
        gameObject.transform.position = new Vector2(gameObject.transform.position.x, y + (52 - 52 * a)); ;
        gameObject.GetComponent<TextMeshProUGUI>().color = new Color(1, 1, 1, a);
    }

    void completeFade2()
    {
        iTween.Stop(gameObject);
        gameObject.transform.position = new Vector2(1000, 1000);
        // Scale is reset to 1 because showDamage2 leaves it at 1.2.
        gameObject.transform.localScale = new Vector2(1, 1);
        gameObject.SetActive(false);
    }
}
