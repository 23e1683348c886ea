/*
 * Plays the curse caster's attack. It puts up a magic circle, loops a casting pose and then
 * releases the curse. startEffect rolls three target points into the x and y arrays, then starts a
 * visual coroutine and a damage coroutine that read those points. The cast frames scale with
 * BattleManager.anm_speed, but the damage waits run in fixed seconds.
 */
using System.Collections;
using UnityEngine;

public class Jujutu : Nakama
{
    public GameObject effect_def;
    public GameObject mahoujin_def;
    private GameObject mahoujin;

    /// <summary>
    /// These are target points shared between startEffect and the coroutines. A second startEffect
    /// call overwrites them, and any hits still pending move to the new points.
    /// </summary>
    private int[] x = new int[3];

    private int[] y = new int[3];

    public Jujutu()
    {
    }

    private void Start()
    {
    }

    public override void startEffect()
    {
        for (int i = 0; i < 3; i++)
        {
            // x is -180 + (-120..119), giving -300..-61. y is 100 + (-180..179), giving -80..279.
            this.x[i] = -180 + Random.Range(-120, 120);
            this.y[i] = 100 + Random.Range(-180, 180);
        }
        base.StartCoroutine(showEffect());
        base.StartCoroutine(showDamage1());
    }

    /// <summary>
    /// The loop runs for i = 0 only, so one effect appears at target 0, and only when the effect
    /// level is nonzero.
    /// </summary>
    private IEnumerator showEffect()
    {
        for (int i = 0; i < 1; i++)
        {
            if (BattleManager.getInstance().getEffectKbn() != 0)
            {
                GameObject gameObject = Instantiate<GameObject>(this.effect_def);
                gameObject.transform.position = new Vector2(this.x[i], this.y[i]);
            }
            yield return new WaitForSeconds(0.3f);
        }
        yield break;
    }

    /// <summary>
    /// The coroutine adds 9 deadly points up front, then shows ten hits of 9 around target 0, 0.05
    /// s apart (about 0.45 s in all). Each hit is jittered by x -64..63 and y +64 plus -128..127.
    /// </summary>
    private IEnumerator showDamage1()
    {
        BattleManager.getInstance().addNakamaDeadlyPt(9);

        for (int i = 0; i < 10; i++)
        {
            BattleManager.getInstance().showDamage1(9, 0.1f, new Vector2((float)(this.x[0] + UnityEngine.Random.Range(-64, 64)), (float)(this.y[0] + 64 + UnityEngine.Random.Range(-128, 128))));
            yield return new WaitForSeconds(0.05f);
        }
 
        yield break;
    }

    /// <summary>
    /// This coroutine works on target 1. Three hits with 0.06 land at 0.3, 0.4 and 0.5 s, then a
    /// final unjittered hit passing 0.12 lands at 0.8 s.
    /// </summary>
    private IEnumerator showDamage2()
    {
        yield return new WaitForSeconds(0.3f);
        BattleManager.getInstance().showDamage1(9, 0.06f, new Vector2((float)(this.x[1] + UnityEngine.Random.Range(-64, 64)), (float)(this.y[1] + 64 + UnityEngine.Random.Range(-128, 128))));

        yield return new WaitForSeconds(0.1f);
        BattleManager.getInstance().showDamage1(9, 0.06f, new Vector2((float)(this.x[1] + UnityEngine.Random.Range(-64, 64)), (float)(this.y[1] + 64 + UnityEngine.Random.Range(-128, 128))));

        yield return new WaitForSeconds(0.1f);
        BattleManager.getInstance().showDamage1(9, 0.06f, new Vector2((float)(this.x[1] + UnityEngine.Random.Range(-64, 64)), (float)(this.y[1] + 64 + UnityEngine.Random.Range(-128, 128))));

        yield return new WaitForSeconds(0.3f);
        BattleManager.getInstance().showDamage1(9, 0.12f, new Vector2((float)this.x[1], (float)(this.y[1] + 64)));

        yield break;
    }

    /// <summary>
    /// This coroutine matches showDamage2 for target 2, shifted 0.3 s later to start at 0.6 s.
    /// </summary>
    private IEnumerator showDamage3()
    {
        yield return new WaitForSeconds(0.6f);
        BattleManager.getInstance().showDamage1(9, 0.06f, new Vector2((float)(this.x[2] + UnityEngine.Random.Range(-64, 64)), (float)(this.y[2] + 64 + UnityEngine.Random.Range(-128, 128))));

        yield return new WaitForSeconds(0.1f);
        BattleManager.getInstance().showDamage1(9, 0.06f, new Vector2((float)(this.x[2] + UnityEngine.Random.Range(-64, 64)), (float)(this.y[2] + 64 + UnityEngine.Random.Range(-128, 128))));

        yield return new WaitForSeconds(0.1f);
        BattleManager.getInstance().showDamage1(9, 0.06f, new Vector2((float)(this.x[2] + UnityEngine.Random.Range(-64, 64)), (float)(this.y[2] + 64 + UnityEngine.Random.Range(-128, 128))));

        yield return new WaitForSeconds(0.3f);
        BattleManager.getInstance().showDamage1(9, 0.12f, new Vector2((float)this.x[2], (float)(this.y[2] + 64)));

        yield break;
    }

    public override void startAnm()
    {
        base.StartCoroutine(startAnm2());
    }
    private IEnumerator startAnm2()
    {
        yield return new WaitForSeconds(0.5f / BattleManager.getInstance().anm_speed);
        base.gameObject.GetComponent<SpriteRenderer>().sprite = this.sprites[0];

        yield return new WaitForSeconds(0.1f / BattleManager.getInstance().anm_speed);
        BattleManager.getInstance().playSe(SEL.battle_se_jujutu, 1);

        if (BattleManager.getInstance().getEffectKbn() != 0)
        {
            // The circle is parented without keeping its world position, then placed in world
            // space at (+24, -160). Its sorting order is one above the caster so it draws in
            // front.
            this.mahoujin = Instantiate<GameObject>(this.mahoujin_def);
            this.mahoujin.transform.SetParent(this.gameObject.transform, false);
            this.mahoujin.transform.position = new Vector2(this.gameObject.transform.position.x + 24f, this.gameObject.transform.position.y - 160f);
            this.mahoujin.GetComponent<SpriteRenderer>().sortingOrder = this.gameObject.GetComponent<SpriteRenderer>().sortingOrder + 1;
        }

        // Five loops of frames 1-2-3 take 1.5 s at speed 1. The curse is released at 0.5 + 0.1 +
        // 1.5 + 0.2 + 0.1 = 2.4 s.
        for (int i = 0; i < 5; i++)
        {
            base.gameObject.GetComponent<SpriteRenderer>().sprite = this.sprites[1];
            yield return new WaitForSeconds(0.1f / BattleManager.getInstance().anm_speed);
            base.gameObject.GetComponent<SpriteRenderer>().sprite = this.sprites[2];
            yield return new WaitForSeconds(0.1f / BattleManager.getInstance().anm_speed);
            base.gameObject.GetComponent<SpriteRenderer>().sprite = this.sprites[3];
            yield return new WaitForSeconds(0.1f / BattleManager.getInstance().anm_speed);
        }

        base.gameObject.GetComponent<SpriteRenderer>().sprite = this.sprites[1];
        yield return new WaitForSeconds(0.1f / BattleManager.getInstance().anm_speed);
        base.gameObject.GetComponent<SpriteRenderer>().sprite = this.sprites[2];
        yield return new WaitForSeconds(0.1f / BattleManager.getInstance().anm_speed);

        base.gameObject.GetComponent<SpriteRenderer>().sprite = this.sprites[4];
        yield return new WaitForSeconds(0.1f / BattleManager.getInstance().anm_speed);
        base.gameObject.GetComponent<SpriteRenderer>().sprite = this.sprites[5];
        BattleManager.getInstance().playSe(SEL.battle_se_mahou2, 1);

        // startEffect rolls fresh target points on every cast, after the release sound has played.
        startEffect();

        yield return new WaitForSeconds(1.5f / BattleManager.getInstance().anm_speed);
        base.gameObject.GetComponent<SpriteRenderer>().sprite = this.sprites[0];
        this.gameObject.transform.FindChild("kage").position = new Vector2(this.gameObject.transform.position.x + 20f, this.gameObject.transform.position.y + 8f);

        
        yield return new WaitForSeconds(1f / BattleManager.getInstance().anm_speed);

        this.backJump();

        yield break;
    }
}
