/*
 * Plays another character's special attack in two phases within startAnm. First, ten projectiles
 * are lobbed along arcs off to the left while the body cycles five frames. After the background
 * shift, twenty more fall onto the central area, and each landing spawns an effect and a damage
 * number. iTween's completion callbacks attackEnd and attackEnd2 remove the projectiles, and
 * attackEnd2 also shows the hit, so all damage comes from the second phase. Each projectile's
 * index reaches its callback as a string, and effect1 and effect2 link the spawn site to that
 * callback.
 */
using System.Collections;
using System.Collections.Generic;
using BigInteger = System.Numerics.BigInteger;
using UnityEngine;
using UnityEngine.SceneManagement;


public class DeadlyRenkin : MonoBehaviour
{
    public Sprite[] sp;
    public GameObject bin_1_def;
    public GameObject bin_2_def;
    /// <summary>
    /// Indexed by the kind digit decoded in attackEnd2: 0 for bin_1_def projectiles, 1 for
    /// bin_2_def.
    /// </summary>
    public GameObject[] effect_def;
    /// <summary>
    /// Base damage. Each of the 20 phase-two hits passes it with factor 0.05 to Util.byBigInteger,
    /// 1.0 in total.
    /// </summary>
    public BigInteger damage;
    /// <summary>
    /// Phase one fills indices 0–9 of effect1 and phase two fills 0–19 of effect2, since each
    /// five-frame cycle spawns two.
    /// </summary>
    GameObject[] effect1 = new GameObject[20];
    GameObject[] effect2 = new GameObject[30];

    // Start is called before the first frame update
    void Start()
    {
        damage = Util.byBigInteger(BattleManager.getInstance().getNakamaCltDamage(11), 50);
        this.gameObject.transform.position = new Vector2(180, -240);
        this.gameObject.GetComponent<SpriteRenderer>().sprite = sp[0];
        StartCoroutine(startAnm());
    }
    IEnumerator startAnm()
    {
        //白い画面
        yield return new WaitForSeconds(1);

        yield return new WaitForSeconds(0.1f);
        this.gameObject.GetComponent<SpriteRenderer>().sprite = sp[1];
        BattleManager.getInstance().playVoice(2, 12, 2, 2);
        BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(12) + 2] = 1;
        yield return new WaitForSeconds(0.5f);
        int count = 0;
        // Five cycles of sprites 1–5 at 0.1 s each take 2.5 s. Frame 2 throws a bin_1_def and
        // frame 5 a bin_2_def.
        for (int i = 0; i < 5; i++)
        {
            for (int j = 1; j < 6; j++)
            {
                this.gameObject.GetComponent<SpriteRenderer>().sprite = sp[j];
                if (j == 2)
                {
                    effect1[count] = Instantiate(bin_1_def) as GameObject;
                    effect1[count].transform.position = new Vector2(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 100);
                    Vector2 tempStart = effect1[count].transform.position;
                    int tempX = -820 + UnityEngine.Random.Range(-120, 120);
                    int tempY = 100 + UnityEngine.Random.Range(-180, 180);
                    Vector3[] v = new Vector3[3];
                    v[0] = effect1[count].transform.position;
                    // Apex of the three-point path. Its x is halfway between start and target:
                    // start 180 and target -820 give 180 - 1000/2 = -320. Its y is 512 above the
                    // Util.getBig result for the two heights.
                    v[1] = new Vector2(tempStart.x - (tempStart.x - (tempX)) / 2, Util.getBig(tempStart.y, tempY) + 512);
                    v[2] = new Vector2(tempX, tempY);

                    BattleManager.getInstance().playSe(30, 2);

                    // Passing count as a string lets attackEnd destroy exactly this projectile.
                    // These phase-one throws show no damage.
                    iTween.MoveTo(effect1[count], iTween.Hash("delay", 0f, "time", 0.6f, "path", v, "oncomplete", "attackEnd"
            , "oncompletetarget", this.gameObject, "oncompleteparams", count.ToString(), "easeType", iTween.EaseType.linear));
                    count++;
                }
                else if (j == 5)
                {
                    effect1[count] = Instantiate(bin_2_def) as GameObject;
                    effect1[count].transform.position = new Vector2(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 100);
                    Vector2 tempStart = effect1[count].transform.position;
                    int tempX = -820 + UnityEngine.Random.Range(-120, 120);
                    int tempY = 100 + UnityEngine.Random.Range(-180, 180);
                    Vector3[] v = new Vector3[3];
                    v[0] = effect1[count].transform.position;
                    v[1] = new Vector2(tempStart.x - (tempStart.x - (tempX)) / 2, Util.getBig(tempStart.y, tempY) + 512);
                    v[2] = new Vector2(tempX, tempY);

                    BattleManager.getInstance().playSe(30, 2);

                    iTween.MoveTo(effect1[count], iTween.Hash("delay", 0f, "time", 0.6f, "path", v, "oncomplete", "attackEnd"
            , "oncompletetarget", this.gameObject, "oncompleteparams", count.ToString(), "easeType", iTween.EaseType.linear));
                    count++;
                }
                yield return new WaitForSeconds(0.1f);
            }
        }
        yield return new WaitForSeconds(0.5f);
        Deadly.getInstanse().moveBg(1, 600, 0);
        iTween.MoveBy(this.gameObject, iTween.Hash("time", 1f, "x", 600, "y", 0));
        yield return new WaitForSeconds(0.5f);

        count = 0;
        // The delay between frames starts at 0.07 s and drops by 0.01 after each of the ten
        // five-frame volleys, so the barrage speeds up.
        float wait = 0.07f;
        for (int i = 0; i < 10; i++)
        {
            if (i == 1)
            {
                BattleManager.getInstance().playVoice(2, 12, 3, 2);
                BattleManager.getInstance().getSaveData().voice_kbn[Util.getKyaraVoiceStartNo(12) + 3] = 1;
            }
            for (int j = 1; j < 6; j++)
            {
                if (j == 2)
                {
                    effect2[count] = Instantiate(bin_1_def) as GameObject;
                    // Phase-two projectiles all start at (640, 100) and land at random points near
                    // the centre. Random.Range with ints excludes its upper bound.
                    effect2[count].transform.position = new Vector2(640, 100);
                    Vector2 tempStart = effect2[count].transform.position;
                    int tempX = UnityEngine.Random.Range(-250, 200);
                    int tempY = UnityEngine.Random.Range(-300, 200);
                    Vector3[] v = new Vector3[3];
                    v[0] = effect2[count].transform.position;
                    v[1] = new Vector2(tempStart.x - (tempStart.x - (tempX)) / 2, Util.getBig(tempStart.y, tempY) + 512);
                    v[2] = new Vector2(tempX, tempY);

                    // The parameter packs index and kind as count * 10 + kind. For example, the
                    // 8th projectile (count 7) of kind bin_2 sends "71".
                    iTween.MoveTo(effect2[count], iTween.Hash("delay", 0f, "time", 0.6f, "path", v, "oncomplete", "attackEnd2"
            , "oncompletetarget", this.gameObject, "oncompleteparams", (count*10).ToString(), "easeType", iTween.EaseType.linear));
                    count++;
                }
                else if (j == 5)
                {
                    effect2[count] = Instantiate(bin_2_def) as GameObject;
                    effect2[count].transform.position = new Vector2(640, 100);
                    Vector2 tempStart = effect2[count].transform.position;
                    int tempX = UnityEngine.Random.Range(-200, 200);
                    int tempY = UnityEngine.Random.Range(-300, 400);
                    Vector3[] v = new Vector3[3];
                    v[0] = effect2[count].transform.position;
                    v[1] = new Vector2(tempStart.x - (tempStart.x - (tempX)) / 2, Util.getBig(tempStart.y, tempY) + 512);
                    v[2] = new Vector2(tempX, tempY);

                    iTween.MoveTo(effect2[count], iTween.Hash("delay", 0f, "time", 0.6f, "path", v, "oncomplete", "attackEnd2"
            , "oncompletetarget", this.gameObject, "oncompleteparams", (count * 10+1).ToString(), "easeType", iTween.EaseType.linear));
                    count++;
                }
                yield return new WaitForSeconds(wait);
            }
            wait -= 0.01f;
        }
        yield return new WaitForSeconds(1);
        Deadly.getInstanse().endDeadly();

        Destroy(this.gameObject);

    }

    public void attackEnd(string s)
    {
        int count = int.Parse(s);
        Destroy(effect1[count]);
    }
    public void attackEnd2(string s)
    {
        // Decodes count * 10 + kind: "71" gives a = 1, so effect_def[1] is used, and count = 7.
        int n = int.Parse(s);
        int a = n % 10;
        int count = n / 10;
        GameObject effect = Instantiate(effect_def[a]) as GameObject;
        // The effect appears 300 above where the projectile landed, and the damage number appears
        // at the effect.
        effect.transform.localPosition = new Vector2(effect2[count].transform.localPosition.x, effect2[count].transform.localPosition.y + 300);
        BattleManager.getInstance().playSe(20, 2);
        Deadly.getInstanse().showDamage(Util.byBigInteger(damage, 0.05f), effect.transform.position);
        // count 19 is the last of the twenty landings, so it gets the long, strong shake. Every
        // other landing gets a short, light one.
        if (count == 19)
        {
            Deadly.getInstanse().gamenShake(0.5f, 60);
        }
        else
        {
            Deadly.getInstanse().gamenShake(0.1f, 10);
        }
        Destroy(effect2[count]);
    }

}
