/*
 * Builds a list of 17 rows under the child "bg" and slides that panel in and out. Start creates
 * the rows and then calls BattleManager.setDataParam. showData calls setDataParam again and slides
 * the panel in; hideDate slides it out. tap_ok_flg keeps hideDate from acting until the slide-in
 * has finished.
 */
using UnityEngine;

/// <summary>
/// Data object.
/// </summary>
public class DataObj : MonoBehaviour {

    /// <summary>
    /// Data object.
    /// </summary>
    public GameObject data_obj_def;

    /// <summary>
    /// Rows created from data_obj_def in Start.
    /// </summary>
    GameObject[] data_obj = new GameObject[17];

    /// <summary>
    /// Tap ok fgl.
    /// </summary>
    bool tap_ok_flg;

    /// <summary>
    /// Init fgl.
    /// </summary>
    public bool init_flg;

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start() {

        for (int i = 0; i < data_obj.Length; i++) {
            data_obj[i] = Instantiate(data_obj_def);
            data_obj[i].transform.SetParent(gameObject.transform.FindChild("bg"), false);
            // Rows step down 35 units each: row 0 sits at y 320 and row 16 at y -240.
            data_obj[i].transform.position = new Vector2(640, 320 - (35 * i));

            // Each row is named by its index, "0" to "16".
            data_obj[i].name = i.ToString();
        }
        // Set before setDataParam runs, so anything reading init_flg during that call already sees
        // true.
        init_flg = true;

        BattleManager.getInstance().setDataParam();
    }

    /// <summary>
    /// 表示する.
    /// </summary>
    public void showData() {

        // 0.3秒移動中は押せなくする
        tap_ok_flg = false;

        BattleManager.getInstance().setDataParam();
        // Puts the panel at x 600 so the tween can bring it in to x 0.
        this.gameObject.transform.FindChild("bg").position = new Vector2(600, gameObject.transform.position.y);
        this.gameObject.SetActive(true);

        // アニメ
        iTween.MoveTo(gameObject.transform.FindChild("bg").gameObject, iTween.Hash("time", 0.3f, "x", 0, "easeType", iTween.EaseType.easeOutBack, "oncomplete", "showDataEnd", "oncompletetarget", this.gameObject));
    }
    /// <summary>
    /// データ表示終わり.
    /// </summary>
    public void showDataEnd() {
        tap_ok_flg = true;
    }
    /// <summary>
    /// 隠す.
    /// </summary>
    public void hideDate() {

        // Ignored while a slide is still running or before the first slide-in ends.
        if (tap_ok_flg) {

            tap_ok_flg = false;

            // アニメ
            iTween.MoveTo(gameObject.transform.FindChild("bg").gameObject, iTween.Hash("time", 0.3f, "x", 600, "easeType", iTween.EaseType.easeInBack, "oncomplete", "hideDataEnd", "oncompletetarget", this.gameObject));
        }
    }
    /// <summary>
    /// データを隠し終わり.
    /// </summary>
    public void hideDataEnd() {
        this.gameObject.SetActive(false);
    }
}
