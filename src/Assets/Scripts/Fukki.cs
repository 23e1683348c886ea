/*
 * Fades in a return-bonus button. A tap after the fade pays idle coins for the seconds away,
 * capped at four hours, then hides the button.
 */
using UnityEngine;

// 復帰ボーナス(離れていた時間分のコイン)のボタン
public class Fukki : MonoBehaviour
{
    public int keika_time;      // 離れていた秒数

    void Start()
    {
    }

    public void setParam(int keika_time)
    {
        this.keika_time = keika_time;
        GetComponent<CanvasGroup>().alpha = 0;
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.5f, "onupdate", "changeAlpha"));
    }

    public void changeAlpha(float f)
    {
        GetComponent<CanvasGroup>().alpha = f;
    }

    // ボタンを押した(最大4時間分)
    public void fukkiTap()
    {
        // Taps before the fade-in is nearly complete are ignored.
        if (BattleManager.getInstance().getTapFlg() && GetComponent<CanvasGroup>().alpha >= 0.98f)
        {
            int fukki_time = keika_time;
            // The cap is 14400 seconds, so 20000 seconds away pays the same as 14400.
            if (fukki_time >= 4 * 60 * 60)
            {
                fukki_time = 4 * 60 * 60;
            }
            BattleManager.getInstance().playSe(Const.SE_COIN);
            // Coins are the idle rate from getTaikiCoin multiplied by the capped seconds.
            BattleManager.getInstance().addCoin(Util.byBigInteger(BattleManager.getInstance().getTaikiCoin(), fukki_time));
            BattleManager.getInstance().coinAddAnm();
            keika_time = 0;
            gameObject.SetActive(false);
        }
    }
}
