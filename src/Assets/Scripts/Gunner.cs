/*
 * Plays the gunner's attack, which is two shots from one firing pose. startAnm runs a frame
 * sequence that moves the "kage" child per pose. It calls startEffect for the first shot and
 * startEffect2 for the second. Each call spawns a muzzle effect at a fixed offset and starts a
 * coroutine that shows three damage numbers 0.1 s apart. Frame waits scale with
 * BattleManager.anm_speed, and damage waits do not.
 */
using System.Collections;
using UnityEngine;

public class Gunner : Nakama
{
    public GameObject effect_def;

    /// <summary>
    /// Slot 0 holds the first shot's effect and slot 1 the second's. Both stay unset when the
    /// effect level is 0.
    /// </summary>
    private GameObject[] effect = new GameObject[2];

    /// <summary>
    /// x and y give the offset of the muzzle effect from the gunner: 380 units left and 48 up.
    /// </summary>
    private int x = -380;

    private int y = 48;

    public Gunner()
    {
    }

    private void Start()
    {
    }

    /// <summary>
    /// The effect object is created only when the effect level is nonzero. Damage is shown in every
    /// case.
    /// </summary>
    public override void startEffect()
    {
        if (BattleManager.getInstance().getEffectKbn() != 0)
        {
            this.effect[0] = Instantiate<GameObject>(this.effect_def);
            this.effect[0].transform.position = new Vector2(base.gameObject.transform.position.x + (float)this.x, base.gameObject.transform.position.y + (float)this.y);
        }
        base.StartCoroutine(showDamage());          
    }

    /// <summary>
    /// The first volley is the only one that adds deadly points (12, once). showDamage2 shows the
    /// same three hits without that call.
    /// </summary>
    private IEnumerator showDamage()
    {
        yield return new WaitForSeconds(0.1f);

        BattleManager.getInstance().addNakamaDeadlyPt(12);
        // Hit x ignores the gunner's x: -180 + Random.Range(-120, 120) gives -300..-61. Hit y is
        // the gunner's y plus -100..99.
        BattleManager.getInstance().showDamage1(12, 0.1f, new Vector2((float)(-180 + Random.Range(-120, 120)), this.gameObject.transform.position.y + (float)Random.Range(-100, 100)));

        yield return new WaitForSeconds(0.1f);
        BattleManager.getInstance().showDamage1(12, 0.1f, new Vector2((float)(-180 + Random.Range(-120, 120)), this.gameObject.transform.position.y + (float)Random.Range(-100, 100)));

        yield return new WaitForSeconds(0.1f);
        // The third hit of each volley passes 0.30 instead of 0.1 as the second argument.
        BattleManager.getInstance().showDamage1(12, 0.30f, new Vector2((float)(-180 + Random.Range(-120, 120)), this.gameObject.transform.position.y + (float)Random.Range(-100, 100)));

        yield break;
    }

    /// <summary>
    /// This method mirrors startEffect but writes effect slot 1 and starts showDamage2.
    /// </summary>
    public void startEffect2()
    {
        if (BattleManager.getInstance().getEffectKbn() != 0)
        {
            this.effect[1] = Instantiate<GameObject>(this.effect_def);
            this.effect[1].transform.position = new Vector2(base.gameObject.transform.position.x + (float)this.x, base.gameObject.transform.position.y + (float)this.y);
        }
        base.StartCoroutine(showDamage2()); 
    }

    private IEnumerator showDamage2()
    {
        yield return new WaitForSeconds(0.1f);
        BattleManager.getInstance().showDamage1(12, 0.1f, new Vector2((float)(-180 + Random.Range(-120, 120)), this.gameObject.transform.position.y + (float)Random.Range(-100, 100)));

        yield return new WaitForSeconds(0.1f);
        BattleManager.getInstance().showDamage1(12, 0.1f, new Vector2((float)(-180 + Random.Range(-120, 120)), this.gameObject.transform.position.y + (float)Random.Range(-100, 100)));

        yield return new WaitForSeconds(0.1f);
        BattleManager.getInstance().showDamage1(12, 0.30f, new Vector2((float)(-180 + Random.Range(-120, 120)), this.gameObject.transform.position.y + (float)Random.Range(-100, 100)));

        yield break;
    }

    public override void startAnm()
    {
        base.StartCoroutine(startAnm2());
    }
    private IEnumerator startAnm2()
    {
        // At anm_speed 1 the first shot fires at 0.5 + 0.1 + 0.1 + 0.1 + 0.5 = 1.3 s. The second
        // fires at 1.3 + 0.3 + 1 + 0.5 = 3.1 s.
        yield return new WaitForSeconds(0.5f / BattleManager.getInstance().anm_speed);

        base.gameObject.GetComponent<SpriteRenderer>().sprite = this.sprites[0];
        // Shadow x offsets follow the pose: 50, 38, 0, then 14 for every firing frame, and back to
        // 50 at rest.
        this.gameObject.transform.FindChild("kage").position = new Vector2(this.gameObject.transform.position.x + 50f, this.gameObject.transform.position.y + 6f);

        yield return new WaitForSeconds(0.1f / BattleManager.getInstance().anm_speed);
        base.gameObject.GetComponent<SpriteRenderer>().sprite = this.sprites[1];
        this.gameObject.transform.FindChild("kage").position = new Vector2(this.gameObject.transform.position.x + 38f, this.gameObject.transform.position.y + 6f);

        yield return new WaitForSeconds(0.1f / BattleManager.getInstance().anm_speed);

        base.gameObject.GetComponent<SpriteRenderer>().sprite = this.sprites[2];
        this.gameObject.transform.FindChild("kage").position = new Vector2(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 6f);

        yield return new WaitForSeconds(0.1f / BattleManager.getInstance().anm_speed);

        base.gameObject.GetComponent<SpriteRenderer>().sprite = this.sprites[3];
        this.gameObject.transform.FindChild("kage").position = new Vector2(this.gameObject.transform.position.x + 14f, this.gameObject.transform.position.y + 6f);

        yield return new WaitForSeconds(0.5f / BattleManager.getInstance().anm_speed);
        BattleManager.getInstance().playSe(SEL.battle_se_mecha1, 1);
        startEffect();

        yield return new WaitForSeconds(0.3f / BattleManager.getInstance().anm_speed);
        base.gameObject.GetComponent<SpriteRenderer>().sprite = this.sprites[4];
        this.gameObject.transform.FindChild("kage").position = new Vector2(this.gameObject.transform.position.x + 14f, this.gameObject.transform.position.y + 6f);

        yield return new WaitForSeconds(1f / BattleManager.getInstance().anm_speed);
        // Frame 3 is restored between shots so the second shot plays the same pose-then-recoil
        // pair (3 then 4) as the first.
        base.gameObject.GetComponent<SpriteRenderer>().sprite = this.sprites[3];
        this.gameObject.transform.FindChild("kage").position = new Vector2(this.gameObject.transform.position.x + 14f, this.gameObject.transform.position.y + 6f);

        yield return new WaitForSeconds(0.5f / BattleManager.getInstance().anm_speed);
        BattleManager.getInstance().playSe(SEL.battle_se_mecha1, 1);
        startEffect2();

        yield return new WaitForSeconds(0.3f / BattleManager.getInstance().anm_speed);
        base.gameObject.GetComponent<SpriteRenderer>().sprite = this.sprites[4];
        this.gameObject.transform.FindChild("kage").position = new Vector2(this.gameObject.transform.position.x + 14f, this.gameObject.transform.position.y + 6f);

        yield return new WaitForSeconds(1f / BattleManager.getInstance().anm_speed);
        base.gameObject.GetComponent<SpriteRenderer>().sprite = this.sprites[3];
        this.gameObject.transform.FindChild("kage").position = new Vector2(this.gameObject.transform.position.x + 14f, this.gameObject.transform.position.y + 6f);

        yield return new WaitForSeconds(1f / BattleManager.getInstance().anm_speed);
        base.gameObject.GetComponent<SpriteRenderer>().sprite = this.sprites[0];
        this.gameObject.transform.FindChild("kage").position = new Vector2(this.gameObject.transform.position.x + 50f, this.gameObject.transform.position.y + 6f);

        yield return new WaitForSeconds(0.2f / BattleManager.getInstance().anm_speed);

        this.backJump();

        yield break;
    }
}
