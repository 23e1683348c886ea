/*
 * Plays the archer's attack as a timed frame sequence. startAnm starts a coroutine that steps
 * through six sprites and moves the "kage" child to suit each pose. At the fourth frame it plays a
 * sound and calls startEffect to spawn the arrow effect, and it ends by calling backJump after a
 * random pause. Every wait is divided by BattleManager's anm_speed, so a speed of 2 halves each
 * pause.
 */
using System.Collections;
using UnityEngine;

public class Archer : Nakama
{
    public GameObject effect2_def;

    public Archer()
    {
    }

    private void Start()
    {
    }

    public override void startAnm()
    {
        base.StartCoroutine(startAnm2());
    }

    public override void startEffect()
    {
        // Random.Range with int bounds excludes the maximum, so num is 0..199. It is negated when
        // the archer stands above y = 100, then passed as the third argument to
        // ArcherEffect2.startAnm.
        int num = Random.Range(0, 200);
        if (base.gameObject.transform.position.y > 100f)
        {
            num *= -1;
        }
        GameObject gameObject = Instantiate<GameObject>(this.effect2_def);
        // The effect's sorting order is one below the archer's, so it draws behind the archer
        // sprite.
        gameObject.GetComponent<ArcherEffect2>().startAnm(base.gameObject.transform.position, base.gameObject.GetComponent<SpriteRenderer>().sortingOrder - 1, num);
    }

    private IEnumerator startAnm2()
    {
        // At anm_speed 1 the shot lands after 0.5 + 0.1 + 0.1 + 0.4 = 1.1 s. At anm_speed 2 it
        // lands after 0.55 s.
        yield return new WaitForSeconds(0.5f / BattleManager.getInstance().anm_speed);

        base.gameObject.GetComponent<SpriteRenderer>().sprite = this.sprites[0];
        yield return new WaitForSeconds(0.1f / BattleManager.getInstance().anm_speed);

        base.gameObject.GetComponent<SpriteRenderer>().sprite = this.sprites[1];
        this.transform.FindChild("kage").position = new Vector2(this.gameObject.transform.position.x + 6f, this.gameObject.transform.position.y + 6f);
        yield return new WaitForSeconds(0.1f / BattleManager.getInstance().anm_speed);

        base.gameObject.GetComponent<SpriteRenderer>().sprite = this.sprites[2];
        this.transform.FindChild("kage").position = new Vector2(this.gameObject.transform.position.x - 20f, this.gameObject.transform.position.y + 6f);
        yield return new WaitForSeconds(0.4f / BattleManager.getInstance().anm_speed);

        base.gameObject.GetComponent<SpriteRenderer>().sprite = this.sprites[3];
        BattleManager.getInstance().playSe(SEL._bosu_ya, 1);
        startEffect();
        yield return new WaitForSeconds(0.1f / BattleManager.getInstance().anm_speed);

        base.gameObject.GetComponent<SpriteRenderer>().sprite = this.sprites[4];
        yield return new WaitForSeconds(1f / BattleManager.getInstance().anm_speed);

        base.gameObject.GetComponent<SpriteRenderer>().sprite = this.sprites[5];
        this.transform.FindChild("kage").position = new Vector2(this.gameObject.transform.position.x + 6f, this.gameObject.transform.position.y + 6f);
        yield return new WaitForSeconds(0.1f / BattleManager.getInstance().anm_speed);

        base.gameObject.GetComponent<SpriteRenderer>().sprite = this.sprites[0];
        this.transform.FindChild("kage").position = new Vector2(this.gameObject.transform.position.x + 26f, this.gameObject.transform.position.y + 6f);

        // The float Random.Range adds 0 to 0.5 s, so at speed 1 the archer waits 0.4 to 0.9 s
        // before backJump.
        yield return new WaitForSeconds((0.4f + Random.Range(0f, 0.5f)) / BattleManager.getInstance().anm_speed);

        this.backJump();

        yield break;
    }
}
