/*
 * Plays the effect sprites as a flipbook, waits a second and then calls BattleManager.startTensei.
 * It then fades the object out over 2 s, and at the end counts the tensei in save data and turns
 * tapping and the tensei button back on before removing itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tensei : MonoBehaviour
{
    // Start is called before the first frame update

    public Sprite []effect;
    void Start()
    {
        StartCoroutine(startAnm());

    }

    IEnumerator startAnm()
    {
        // Stops one short of the end, so the last sprite in effect is never shown; an empty array
        // skips the loop.
        for(int i=0; i< effect.Length-1; i++)
        {
            this.gameObject.GetComponent<SpriteRenderer>().sprite = effect[i];
            yield return new WaitForSeconds(0.05f);
        }

        yield return new WaitForSeconds(1.0f);
        BattleManager.getInstance().startTensei();

        // oncompletetarget points tenseiEnd at this object once the 2 s fade from opaque to clear
        // ends.
        iTween.ValueTo(this.gameObject,
                    iTween.Hash("time", 2.0f,
                                "from", 1.0f, "to", 0.0f,
                                "onupdate", "fade",
                                "oncomplete", "tenseiEnd",
                                "oncompletetarget", this.gameObject
                                ));


    }

    public void fade(float f)
    {
        this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, f);
    }
    public void tenseiEnd()
    {
        BattleManager.getInstance().getSaveData().tensei_cnt++;
        BattleManager.getInstance().setTapFlg(true);
        BattleManager.getInstance().setTenseiButtonFlg(true);
        Destroy(this.gameObject);
    }

}
