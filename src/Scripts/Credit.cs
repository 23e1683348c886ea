/*
 * Builds a four-row credits panel and slides it on and off screen with iTween. Start clones one
 * template row four times under "bg", then showData slides "bg" in from x 600 to 0, and hideDate
 * slides it back out before deactivating the object. The tap_ok_flg field gates hiding, so a hide
 * request counts only once the slide-in has finished.
 */
using UnityEngine;

public class Credit : MonoBehaviour
{
    public GameObject credit_obj_def;
    /// <summary>
    /// Fixed at four slots; Start loops over Length, and the if-chain fills text for indexes 0 to 3
    /// only.
    /// </summary>
    private GameObject[] credit_obj = new GameObject[4];
    private bool tap_ok_flg;

    void Start()
    {
        for (int i = 0; i < credit_obj.Length; i++)
        {
            credit_obj[i] = (GameObject)Instantiate(credit_obj_def);
            // Passing false keeps the template's local values rather than its world placement; the
            // next line then overrides the position in world space.
            credit_obj[i].transform.SetParent(this.gameObject.transform.FindChild("bg"), false);
            // Rows step down by 70 from y 220, so i = 0 to 3 gives y 220, 150, 80 and 10, all at x
            // 640.
            credit_obj[i].transform.position = new Vector2(640,220- (70 * i));
            credit_obj[i].name = i.ToString();
            // Even rows hold headings with an empty url line, and odd rows hold a name with its
            // address.
            if (i == 0)
            {
                credit_obj[i].transform.FindChild("str").GetComponent<UnityEngine.UI.Text>().text = "-画像-";
                credit_obj[i].transform.FindChild("url").GetComponent<UnityEngine.UI.Text>().text = string.Empty;
            }
            else if (i == 1)
            {
                credit_obj[i].transform.FindChild("str").GetComponent<UnityEngine.UI.Text>().text = "サンプル画像工房";
                credit_obj[i].transform.FindChild("url").GetComponent<UnityEngine.UI.Text>().text = "http://image-artist.example/";
            }
            else if (i == 2)
            {
                credit_obj[i].transform.FindChild("str").GetComponent<UnityEngine.UI.Text>().text = "BGM";
                credit_obj[i].transform.FindChild("url").GetComponent<UnityEngine.UI.Text>().text = string.Empty;
            }
            else if (i == 3)
            {
                credit_obj[i].transform.FindChild("str").GetComponent<UnityEngine.UI.Text>().text = "SAMPLE.SOUND";
                credit_obj[i].transform.FindChild("url").GetComponent<UnityEngine.UI.Text>().text = "http://sound-artist.example/";
            }            
        }
    }

    public void showData()
    {
        // Cleared before the slide starts, so a hide call made during the 0.3 s slide-in is
        // ignored.
        this.tap_ok_flg = false;
        BattleManager.getInstance().setDataParam();
        // Puts "bg" at x 600 so the tween slides it in to x 0, keeping the object's current y.
        this.gameObject.transform.FindChild("bg").position = new Vector2(600f, this.gameObject.transform.position.y);
        this.gameObject.SetActive(true);
        iTween.MoveTo(
                this.gameObject.transform.FindChild("bg").gameObject,
                iTween.Hash(
                        "time", 0.3f,
                        "x", 0,
                        "easeType", iTween.EaseType.easeOutBack,
                        "oncomplete", "showDataEnd",
                        "oncompletetarget", this.gameObject
                    )
            );
    }

    /// <summary>
    /// Called by iTween by name when the slide-in completes; this is the only place that allows
    /// hiding.
    /// </summary>
    public void showDataEnd()
    {
        this.tap_ok_flg = true;
    }

    public void hideDate()
    {
        // Clearing the flag at once also drops a second hide request made while the slide-out is
        // running.
        if (this.tap_ok_flg)
        {
            this.tap_ok_flg = false;
            iTween.MoveTo(
                    this.gameObject.transform.FindChild("bg").gameObject,
                    iTween.Hash(
                            "time", 0.3f,
                            "x", 600,
                            "easeType", iTween.EaseType.easeInBack,
                            "oncomplete", "hideDataEnd",
                            "oncompletetarget", this.gameObject
                        )
                );
        }
    }

    public void hideDataEnd()
    {
        // Called by name when the slide-out completes; showData sets the object active again
        // before the next slide.
        this.gameObject.SetActive(false);
    }
}
