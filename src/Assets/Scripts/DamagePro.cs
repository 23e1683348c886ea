/*
 * Shows a damage number as a TextMeshPro label in one of two animations, then hides it by parking
 * it off-screen and deactivating it. showDamage moves the label along a short curved path while
 * fading it, and completeFade hides it. showDamage2 chains three stages through iTween callbacks:
 * a shrink (updateFontSize2, then completeFontSize2), a shake, and a rising fade (updateFade2)
 * that ends in completeFade2. The field y carries the baseline height from completeFontSize2 into
 * every updateFade2 call. Both show methods call iTween.Stop first, so a label reused
 * mid-animation restarts from a known state.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// ダメージ表示Pro.
/// </summary>
public class DamagePro : MonoBehaviour {

    /// <summary>
    /// Scale factors, not font sizes: showDamage2 starts the label at twice its size and shrinks it
    /// to 1.2 times.
    /// </summary>
    private const float START_FONT_SIZE = 2.0F;
    private const float END_FONT_SIZE = 1.2F;
    
    /// <summary>
    /// Baseline y captured in completeFontSize2, so the fade in updateFade2 rises from where the
    /// shake left the label.
    /// </summary>
    float y;

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start () {
        // Starts hidden and parked at (1000, 1000), the same spot both complete methods return the
        // label to.
        this.gameObject.SetActive(false);
        this.gameObject.transform.position = new Vector2(1000F, 1000F);
    }

    /// <summary>
    /// 表示する.
    /// </summary>
    /// <param name="damage">Damage.</param>
    /// <param name="pos">Position.</param>
    public void showDamage(string damage, Vector2 pos) {
        this.gameObject.GetComponent<TextMeshProUGUI>().text = damage;
        this.gameObject.transform.position = pos;
        this.gameObject.SetActive(true);

        // Restores full opacity, since an earlier fade may have left alpha at or near 0.
        this.gameObject.GetComponent<TextMeshProUGUI>().color = new Color(1F, 1F, 1F, 1F);
        iTween.Stop(gameObject);

        // Three path points: the start, up-right by (80, 160), then down to (120, 100), so the
        // label arcs up and falls back.
        Vector3[] vec = new Vector3[3];
        vec[0] = new Vector2(this.gameObject.transform.position.x, this.gameObject.transform.position.y);
        vec[1] = new Vector2(this.gameObject.transform.position.x + 80.0F, this.gameObject.transform.position.y + 160.0F);
        vec[2] = new Vector2(this.gameObject.transform.position.x + 120.0F, this.gameObject.transform.position.y + 100.0F);

        iTween.MoveTo(gameObject, iTween.Hash(
            "time", 0.3f,
            "path", vec,
            "easeType", iTween.EaseType.easeOutExpo,
            "oncomplete", "completeFade"
        ));

        // The fade is scheduled from 0.1 s to 0.35 s, but the move ends at 0.3 s and completeFade
        // stops all tweens then, so the label is hidden at about alpha 1 - 0.2 / 0.25 = 0.2.
        iTween.ValueTo(gameObject, iTween.Hash("delay", 0.1f, "from", 1.0F, "to", 0F, "time", 0.25f, "easeType", "linear", "onUpdate", "updateFade"));
    }
    /// <summary>
    /// Updates the fade.
    /// </summary>
    /// <param name="f">The floating point number.</param>
    public void updateFade(float f) {
        // Keeps the colour white and changes only alpha, which runs from 1 to 0.
        this.gameObject.GetComponent<TextMeshProUGUI>().color = new Color(1F, 1F, 1F, f);
    }
    /// <summary>
    /// Completes the fade.
    /// </summary>
    void completeFade() {
        // Stops the fade that is still running before hiding, so it cannot change the label
        // afterwards.
        iTween.Stop(gameObject);
        this.gameObject.transform.position = new Vector2(1000F, 1000F);
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// ページを切り替える時の表示...
    /// </summary>
    /// <param name="damage">Damage.</param>
    public void showDamage2(string damage, Vector2 pos) {
        this.gameObject.GetComponent<TextMeshProUGUI>().text = damage;
        this.gameObject.transform.position = pos;
        this.gameObject.SetActive(true);

        this.gameObject.GetComponent<TextMeshProUGUI>().color = new Color(1F, 1F, 1F, 1F);
        iTween.Stop(gameObject);
        // Shrinks the scale from 2.0 to 1.2 over 0.1 s; completeFontSize2 then starts the next
        // stage.
        iTween.ValueTo(gameObject, iTween.Hash("from", START_FONT_SIZE, "to", END_FONT_SIZE, "time", 0.1f, "easeType", "linear", "onUpdate", "updateFontSize2", "oncomplete", "completeFontSize2"));
    }
    /// <summary>
    /// Updates the size of the font2.
    /// </summary>
    /// <param name="font_size">Font size.</param>
    void updateFontSize2(float font_size) {
        // Sets transform scale, not the TextMeshPro font size.
        this.gameObject.transform.localScale = new Vector2(font_size, font_size);
    }
    /// <summary>
    /// Completes the size of the font2.
    /// </summary>
    void completeFontSize2() {
        iTween.Stop(gameObject);

        // Read before the shake starts. The shake lasts 0.2 s and the fade waits 0.4 s, so the two
        // never overlap.
        y = this.gameObject.transform.position.y;

        iTween.ShakePosition(gameObject, iTween.Hash("time", 0.2f, "x", 40.0F, "y", 40.0F, "easeType", iTween.EaseType.easeOutExpo));

        iTween.ValueTo(gameObject, iTween.Hash("delay", 0.4f, "time", 0.2f, "from", 1.0F, "to", 0F, "easeType", "linear", "onUpdate", "updateFade2", "oncomplete", "completeFade2"));
    }
    /// <summary>
    /// Updates the fade2.
    /// </summary>
    /// <param name="a">The alpha component.</param>
    void updateFade2(float a) {
		// Lifts the label by 52 * (1 - a) above the baseline: a = 1 gives y, a = 0.5 gives y + 26,
		// a = 0 gives y + 52. x keeps its current value.
		this.gameObject.transform.position = new Vector2(this.gameObject.transform.position.x, y + (52f - 52f * a));
        this.gameObject.GetComponent<TextMeshProUGUI>().color = new Color(1F, 1F, 1F,a);
    }
    /// <summary>
    /// Completes the fade2.
    /// </summary>
    void completeFade2() {
        iTween.Stop(gameObject);
        this.gameObject.transform.position = new Vector2(1000F, 1000F);
        // Undoes the 1.2 scale left by the shrink stage, because showDamage never sets scale
        // itself.
        this.gameObject.transform.localScale = new Vector2(1F, 1F);
        this.gameObject.SetActive(false);
    }
}
