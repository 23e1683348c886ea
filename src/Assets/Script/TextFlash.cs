/*
 * Shows a short text pop that grows from one font size to another while fading out over 0.3
 * seconds, then destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

// 文字が大きくなりながら消える(コンボ数)
public class TextFlash : MonoBehaviour
{
    private int font_size, font_size2;

    void Start()
    {
    }

    public void startAnm(string text, int fontSize, int size2, Vector2 pos, Transform parent, string layer)
    {
        // Passing false keeps the local transform, so pos is taken relative to the new parent.
        transform.SetParent(parent, false);
        transform.localPosition = pos;
        font_size = fontSize;
        font_size2 = size2;
        GetComponent<Text>().text = text;
        GetComponent<Text>().fontSize = fontSize;
        GetComponent<Canvas>().sortingLayerName = layer;
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.3f, "onupdate", "changeAnm", "oncomplete", "endAnm"));
    }

    public void changeAnm(float f)
    {
        // Linear blend: going from 40 to 80, f 0.5 gives size 60 and alpha 0.5.
        GetComponent<Text>().fontSize = (int)(font_size + (font_size2 - font_size) * f);
        GetComponent<Text>().color = new Color(1f, 1f, 1f, 1f - f);
    }

    public void endAnm()
    {
        Destroy(gameObject);
    }
}
