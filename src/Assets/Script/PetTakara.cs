/*
 * Animates a traveller that walks in from x 420 to x 200 over 2 seconds and drops a treasure chest
 * at its current spot through the oncomplete callback. It then walks off to x -420 over 6 seconds
 * and destroys itself.
 */
using UnityEngine;

// 宝箱を運んでくる旅人
public class PetTakara : MonoBehaviour
{
    public GameObject takara_tujo_def;  // 落とす宝箱
    public Sprite[] pet_sp;             // 0:いつもの宝箱 1:動画の宝箱
    private int mode;

    void Start()
    {
    }

    public void setParam(int kbn)
    {
        mode = kbn;
        // kbn indexes pet_sp directly, so only 0 and 1 are valid.
        GetComponent<SpriteRenderer>().sprite = pet_sp[mode];
        transform.position = new Vector2(420, -120);
        iTween.MoveTo(gameObject, iTween.Hash("time", 2.0f, "x", 200, "easeType", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "dropTakara"));
    }

    // 宝箱を落とす
    public void dropTakara()
    {
        BattleManager.getInstance().playSe(Const.SE_POP, 1);
        GameObject t = Instantiate(takara_tujo_def);
        t.GetComponent<TakaraTujo>().setParam(mode, transform.position);
        iTween.MoveTo(gameObject, iTween.Hash("time", 6.0f, "x", -420, "easeType", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "moveEnd"));
    }

    public void moveEnd()
    {
        Destroy(gameObject);
    }
}
