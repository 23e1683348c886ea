/*
 * Plays the assassin's attack. The assassin hops up 180 units, throws four knives and drops back
 * down. startEffect spawns the knives and tweens them left along spreading paths, then starts
 * effectDelete. effectDelete reads each knife's position mid-flight to place hit sparks, sound and
 * damage numbers. Animation waits are divided by BattleManager.anm_speed, but the damage
 * coroutine's waits are not, so damage timing is fixed in real seconds.
 */
using System.Collections;
using UnityEngine;

public class Asasin : Nakama
{
    public GameObject effect_def;
    public GameObject knife_def;
    private int x;
    private int y;
    /// <summary>
    /// Holds the knives from the latest throw. Each startEffect overwrites all four slots, and
    /// effectDelete reads them by index 0..3.
    /// </summary>
    private GameObject[] knife = new GameObject[4];

    public Asasin()
    {
    }

    private void Start()
    {
    }

    /// <summary>
    /// The four knives start at offset (+64, +64) from the assassin. From knife 0 to knife 3, the
    /// rotation rises 0/10/20/30 degrees and the move rises to x -1280/-1536/-1792/-2048 and y
    /// 0/128/256/384. Tween time is 0.6/0.8/1/1 s, so the knives fan upward.
    /// </summary>
    public override void startEffect()
    {
        this.knife[0] = Instantiate<GameObject>(this.knife_def);
        this.knife[0].transform.position = new Vector2(this.gameObject.transform.position.x + 64f, this.gameObject.transform.position.y + 64f);
        iTween.MoveBy(this.knife[0], iTween.Hash(new object[]
        {
        "time", 0.6f,
        "x", -1280,
        "oncomplete", "effectEnd1",
        "oncompletetarget", base.gameObject,
        "easeType", iTween.EaseType.easeOutCirc
        }));

        this.knife[1] = Instantiate<GameObject>(this.knife_def);
        this.knife[1].transform.position = new Vector2(base.gameObject.transform.position.x + 64f, base.gameObject.transform.position.y + 64f);
        this.knife[1].transform.rotation = Quaternion.Euler(0f, 0f, 10f);
        iTween.MoveBy(this.knife[1], iTween.Hash(new object[]
        {
        "time", 0.8f,
        "x", -1536f,
        "y", 128,
        "oncomplete", "effectEnd1",
        "oncompletetarget", base.gameObject,
        "easeType", iTween.EaseType.easeOutCirc
        }));

        this.knife[2] = Instantiate<GameObject>(this.knife_def);
        this.knife[2].transform.position = new Vector2(base.gameObject.transform.position.x + 64f, base.gameObject.transform.position.y + 64f);
        this.knife[2].transform.rotation = Quaternion.Euler(0f, 0f, 20f);
        iTween.MoveBy(this.knife[2], iTween.Hash(new object[]
        {
        "time", 1f,
        "x", -1792f,
        "y", 256,
        "oncomplete", "effectEnd1",
        "oncompletetarget", base.gameObject,
        "easeType", iTween.EaseType.easeOutCirc
        }));

        this.knife[3] = Instantiate<GameObject>(this.knife_def);
        this.knife[3].transform.position = new Vector2(base.gameObject.transform.position.x + 64f, base.gameObject.transform.position.y + 64f);
        this.knife[3].transform.rotation = Quaternion.Euler(0f, 0f, 30f);
        iTween.MoveBy(this.knife[3], iTween.Hash(new object[]
        {
        "time", 1f,
        "x", -2048f,
        "y", 384,
        "oncomplete", "effectEnd1",
        "oncompletetarget", base.gameObject,
        "easeType", iTween.EaseType.easeOutCirc
        }));

        // When the effect level is 0 the knives are hidden, not skipped. effectDelete still needs
        // their transforms to place the damage numbers.
        if (BattleManager.getInstance().getEffectKbn() == 0)
        {
            this.knife[0].GetComponent<SpriteRenderer>().enabled = false;
            this.knife[1].GetComponent<SpriteRenderer>().enabled = false;
            this.knife[2].GetComponent<SpriteRenderer>().enabled = false;
            this.knife[3].GetComponent<SpriteRenderer>().enabled = false;
        }

        base.StartCoroutine(effectDelete());
    }

    /// <summary>
    /// This is the completion target named by every knife tween's oncomplete, and its body does
    /// nothing.
    /// </summary>
    public void effectEnd1()
    {
    }

    /// <summary>
    /// The coroutine first adds 10 deadly points once, 0.1 s after the throw. It then walks the
    /// knives in order, 0.03 s apart, so hits land at about 0.10, 0.13, 0.16 and 0.19 s. Each knife
    /// is still early in its tween at that moment.
    /// </summary>
    private IEnumerator effectDelete()
    {
        yield return new WaitForSeconds(0.1f);

        BattleManager.getInstance().addNakamaDeadlyPt(10);
        for (int i = 0; i < 4; i++)
        {
            if (BattleManager.getInstance().getEffectKbn() != 0)
            {
                GameObject levelUpEff = Instantiate<GameObject>(this.effect_def);
                levelUpEff.transform.position = this.knife[i].transform.position;
                levelUpEff.transform.localScale = new Vector2(2.5f, 2.5f);
                // The int Random.Range gives a whole-degree spin from 0 to 359.
                levelUpEff.transform.Rotate(new Vector3(0f, 0f, Random.Range(0, 360)));
            }

            BattleManager.getInstance().playSe(SEL.sln, 1);
            BattleManager.getInstance().showDamage1(10, 0.25f, new Vector2(this.knife[i].transform.position.x, this.knife[i].transform.position.y + 64f));

            yield return new WaitForSeconds(0.03f);
        }

        yield break;
    }

    public override void startAnm()
    {
        base.StartCoroutine(startAnm2());
    }

    private IEnumerator startAnm2()
    {
        // At anm_speed 1 the knives leave after 0.5 + 0.1 + 0.1 + 0.1 + 0.05 = 0.85 s.
        yield return new WaitForSeconds(0.5f / BattleManager.getInstance().anm_speed);
        base.gameObject.GetComponent<SpriteRenderer>().sprite = this.sprites[0];

        yield return new WaitForSeconds(0.1f / BattleManager.getInstance().anm_speed);
        base.gameObject.GetComponent<SpriteRenderer>().sprite = this.sprites[1];

        yield return new WaitForSeconds(0.1f / BattleManager.getInstance().anm_speed);
        base.gameObject.GetComponent<SpriteRenderer>().sprite = this.sprites[2];

        yield return new WaitForSeconds(0.1f / BattleManager.getInstance().anm_speed);
        // This +180 rise is paired with the -180 tween below, so the assassin ends at its starting
        // height.
        iTween.MoveBy(base.gameObject, iTween.Hash(new object[]
        {
        "time", 0.1f / BattleManager.getInstance().anm_speed,
        "y", 180
        }));
        base.gameObject.GetComponent<SpriteRenderer>().sprite = this.sprites[3];
        // The shadow is hidden while the assassin is in the air and shown again once the descent
        // frame has played.
        this.gameObject.transform.FindChild("kage").gameObject.SetActive(false);

        yield return new WaitForSeconds(0.05f / BattleManager.getInstance().anm_speed);
        BattleManager.getInstance().playSe(SEL._bosu_ya, 1);
        startEffect();
        yield return new WaitForSeconds(0.05f / BattleManager.getInstance().anm_speed);
        base.gameObject.GetComponent<SpriteRenderer>().sprite = this.sprites[4];

        yield return new WaitForSeconds(0.1f / BattleManager.getInstance().anm_speed);
        base.gameObject.GetComponent<SpriteRenderer>().sprite = this.sprites[5];
        iTween.MoveBy(base.gameObject, iTween.Hash(new object[]
        {
        "time", 0.1f / BattleManager.getInstance().anm_speed,
        "y", -180
        }));

        yield return new WaitForSeconds(0.1f / BattleManager.getInstance().anm_speed);
        base.gameObject.GetComponent<SpriteRenderer>().sprite = this.sprites[0];
        this.gameObject.transform.FindChild("kage").gameObject.SetActive(true);

        yield return new WaitForSeconds(1f / BattleManager.getInstance().anm_speed);

        this.backJump();

        yield break;
    }
}
