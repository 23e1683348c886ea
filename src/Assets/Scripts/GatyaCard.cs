/*
 * Shows a summoned item card, with the frame sprite chosen by the rarity index and the item sprite
 * taken from the battle manager's item_sp. The card then grows in, and rarer cards also shake.
 */
using UnityEngine;
using System.Collections;

//=========================================================================================
//ガチャで出たアイテムのカード
//=========================================================================================
public class GatyaCard : MonoBehaviour
{
    public Sprite[] card_sp = new Sprite[3];    //レア度ごとの枠（0:★1-2 1:★3-4 2:★5-6）

    void Start()
    {
    }

    public void startAnm(int rare_star, int takara_no)
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = card_sp[rare_star];
        gameObject.transform.FindChild("item").GetComponent<SpriteRenderer>().sprite = BattleManager.getInstance().item_sp[takara_no];

        //小さい所から拡大して、レアほどゆっくり出る
        gameObject.transform.localScale = new Vector2(0, 0);
        // Example: rare_star 2 grows over 1.0 s and shakes for 0.6 s after a 0.5 s delay, while
        // rare_star 0 grows in 0.5 s and does not shake.
        iTween.ScaleTo(gameObject, iTween.Hash("time", 0.5f + rare_star * 0.25f, "x", 1f, "y", 1f, "easeType", iTween.EaseType.easeOutBack));
        if (rare_star >= 1)
        {
            iTween.ShakePosition(gameObject, iTween.Hash("delay", 0.5f, "time", 0.3f * rare_star, "x", 8, "y", 8));
        }
    }
}
