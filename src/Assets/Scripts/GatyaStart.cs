/*
 * Runs the reward-draw scene for one item. Start does all the bookkeeping at once: it draws an
 * item number, spends the shard cost, raises that item's level, rebuilds the menus and saves.
 * After that, coroutines chained to iTween callbacks play the presentation. A 2.5 s delay enables
 * the crystal tap, and daiaTap starts flashEffect, which hands off to dropDaia. Both tweens in
 * dropDaia call dropEnd, which runs once and leads through kaihuuAnm2 to kaihuuAnm3. That last
 * step lays out stars and rarity text and, through endAnm2, arms end_tap_flg so the next press in
 * Update calls gatyaEnd.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;


//=========================================================================================
//ガチャ開始
//=========================================================================================
public class GatyaStart : MonoBehaviour
{
    

	// Use this for initialization
    void Start()
    {
        

        // The chance list is rebuilt first so that getPrincessChanceAddAll below reads current
        // values before they are added to the shard total.
        BattleManager.getInstance().setPrincessChanceList();
        BattleManager.getInstance().addKakera(BattleManager.getInstance().getPrincessChanceAddAll());

        // takara_no drives every later branch. Star tiers come in blocks of five (0–4, 5–9, …, 25
        // and up), and rarity tiers come in blocks of ten (below 10, below 20, the rest).
        takara_no = BattleManager.getInstance().getGatyaDropNo();

        // Only item numbers 25 and above, the six-star tier in getTakaraStart, set the review
        // flag. Every other draw clears it.
        if(takara_no >= 25)
        {
            BattleManager.getInstance().setReviewFlg(true);
        }
        else
        { 
            BattleManager.getInstance().setReviewFlg(false);
        }

        // The star count is fixed here and later drives how many flashes play and which drop
        // background and voice chances apply. For example, item 17 gives 4 stars.
        takara_star = getTakaraStart(takara_no);

        // The cost is subtracted while the old required count still holds. setHituyouKakeraCnt,
        // called further down, recomputes it after the level rises, so swapping these steps would
        // charge the next draw's price instead.
        BattleManager.getInstance().addKakera(-BattleManager.getInstance().getHituyouKakeraCnt());

        wlv = BattleManager.getInstance().getItemLv(takara_no);
        // The level is read, incremented and written straight into the save data's item_lv array.
        // A level of 0 therefore becomes 1 on the first draw of an item.
        wlv++;

        BattleManager.getInstance().getSaveData().item_lv[takara_no] = wlv;

        // After the increment, a level of exactly 1 means the item was just obtained for the first
        // time, so its menu entry is added only then. Repeat draws only refresh the entry through
        // setItemMenu.
        if (BattleManager.getInstance().getItemLv(takara_no) == 1)
        {
            BattleManager.getInstance().addItemMenu(takara_no);
        }

        // Effect parameters, item info and the item's menu entry are rebuilt from the new level
        // before the shard requirement and the other menus are refreshed.
        BattleManager.getInstance().setKoukaParam();
        BattleManager.getInstance().setItemInfo();
        BattleManager.getInstance().setItemMenu(takara_no);


        BattleManager.getInstance().setHituyouKakeraCnt();
        BattleManager.getInstance().setHimeMenuAll();
        BattleManager.getInstance().setNakamaMenuAll();


        // The save is committed here, before any animation runs, so the draw result and shard
        // spend are stored even if the scene is left early.
        BattleManager.getInstance().saveComit();


        BattleManager.getInstance().setTapFlg(false);

        BattleManager.getInstance().setAttackFlg(true);

        // These three battle flags are set as the scene opens. Nothing later in this class resets
        // them.
        BattleManager.getInstance().enemy_taosenai_flg = true;


        // Both tap gates start closed. startBg opens the crystal tap, and endAnm2 opens the
        // closing tap.
        daia_tap_flg = false;
        end_tap_flg = false;



        StartCoroutine(startBg());

	}



    /// <summary>
    /// Waits 2.5 seconds, then shows the tap prompt in the chosen language and opens the crystal
    /// tap gate.
    /// </summary>
    IEnumerator startBg()
    {
        yield return new WaitForSeconds(2.5f);


        // A gengo_kbn value of 1 selects the Japanese prompt. Any other value falls back to
        // English.
        if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
        {
            transform.FindChild("Canvas").FindChild("Text").GetComponent<Text>().text = "クリスタルをタップ";
        }
        else
        {
            transform.FindChild("Canvas").FindChild("Text").GetComponent<Text>().text = "Tap the crystal";
        }


        daia_tap_flg = true;
    }



    /// <summary>
    /// Polls every frame. Once end_tap_flg is set, holding the primary mouse button or touching the
    /// screen ends the scene.
    /// </summary>
    void Update()
    {
        if (end_tap_flg)
            if (Input.GetMouseButton(0))
            {
                // The flag is cleared before gatyaEnd so a held button cannot call showGatyaChance
                // again on later frames.
                end_tap_flg = false;
                gatyaEnd(); 
            }

    }


	/// <summary>
	/// Starts the reveal when the crystal button is pressed, but only after startBg has opened the
	/// gate. daia_tap_flg is never cleared afterwards, so making the button non-interactable is
	/// what blocks a second tap.
	/// </summary>
	public void daiaTap()
	{
        if (daia_tap_flg == true)
        {
            StartCoroutine(flashEffect());

            transform.FindChild("Canvas").FindChild("Text").gameObject.SetActive(false);

			// Stops the button's running iTween animation so it does not fight the MoveBy that
			// flashEffect later applies to the same object.
			iTween.Stop ( transform.FindChild("Canvas").FindChild("Button").gameObject);

            transform.FindChild("Canvas").FindChild("Button").GetComponent<Button>().interactable=false;

        }
	}




    /// <summary>
    /// Plays a run of flashes whose length grows with takara_star. Then it hides the crystal image,
    /// sends the button upward and starts dropDaia.
    /// </summary>
    IEnumerator flashEffect()
    {
        // There is always one flash. Each star beyond the first adds another with chance 71 in
        // 100, since Random.Range(0, 100) yields 0–99 and 71 of those are at or below 70. A 4-star
        // item therefore gets 1 to 4 flashes.
        int cnt = 1;

        for (int ix = 1; ix < takara_star; ix++)
        {
            if (Random.Range(0, 100) <= 70)
            {
                cnt++;
            }
        }

        for (int ix = 0; ix < cnt; ix++)
        {
            BattleManager.getInstance().playSe(12, 3);

            GameObject flash_effect;
            flash_effect = (GameObject)Instantiate(flash_effect_def);
            // Each flash lands at a random point, x from -100 to 99 and y from -80 to 279. The
            // flashes are spaced 0.15 s apart.
            flash_effect.GetComponent<FlashEffect>().startAnm(0.18f, 3, 0.1f, new Vector2(Random.Range(-100, 100), Random.Range(-180, 180) + 100), "Info");
            yield return new WaitForSeconds(0.15f);
        }

        yield return new WaitForSeconds(0.1f);

        transform.FindChild("Canvas").FindChild("Image").gameObject.SetActive(false);


        BattleManager.getInstance().playSe(50, 3);

        GameObject flash2 = (GameObject)Instantiate(flash);
        flash2.transform.position = gameObject.transform.FindChild("Canvas").FindChild("Button").gameObject.transform.position;

        // MoveBy shifts the button 800 units up over 1.5 s, taking the crystal child with it off
        // the top.
        iTween.MoveBy(gameObject.transform.FindChild("Canvas").FindChild("Button").gameObject, iTween.Hash(new object[]{"time",1.5f,"y",800}));

        StartCoroutine(dropDaia());

    }



    /// <summary>
    /// Drives the drop scene through timed fades of the black overlay bg2. Changes are made while
    /// the screen is dark: the drop background and dropped crystal are spawned, and later the
    /// background sprite is swapped. It ends by tweening two objects to y 60, and each tween calls
    /// dropEnd.
    /// </summary>
    IEnumerator dropDaia()
    {
        BattleManager.getInstance().playBgm(15);


        yield return new WaitForSeconds(1f);
        

        // The overlay is made fully transparent before it is activated so fadeBg(0) can take it
        // from clear to black without a flash.
        gameObject.transform.FindChild("bg2").GetComponent<SpriteRenderer>().color = new Color(0,0,0,0);
        gameObject.transform.FindChild("bg2").gameObject.SetActive(true);

        fadeBg(0);

        yield return new WaitForSeconds(0.4f);

        // The sibling GatyaMain object is restored to scale 1 while the screen is dark.
        transform.root.transform.FindChild("Gatya").FindChild("GatyaMain").transform.localScale = new Vector2(1,1);

        gameObject.transform.FindChild("Canvas").FindChild("Button").FindChild("daia").gameObject.GetComponent<SpriteRenderer>().enabled = false;

        // The background choice depends on the star tier. At 1–2 stars it is always 0. At 3 stars
        // it is 1 with chance 59/100. At 4 stars it is 1 at 49/100, else 2 at 49/100 of the
        // remainder, else 0. At 5–6 stars each step needs a roll above 60 (39/100), chained toward
        // 3.
        int bg_no = 0;

        if (takara_star <= 2)
        {
            bg_no = 0;
        }else if (takara_star <= 3)
        {
            if (Random.Range(0, 100) > 40)
            {
                bg_no = 1;
            }
            else
            {
                bg_no = 0;
            }
        }else if (takara_star <= 4)
        {
            // Each else-if makes a fresh Random.Range call, so the later odds apply only to the
            // cases that failed the earlier roll.
            if (Random.Range(0, 100) > 50)
            {
                bg_no = 1;
            }else if (Random.Range(0, 100) > 50)
            {
                bg_no = 2;
            }else 
            {
                bg_no = 0;
            }
        }else 
        {
            if (Random.Range(0, 100) > 60)
            {
                bg_no = 1;
            }else if (Random.Range(0, 100) > 60)
            {
                bg_no = 2;
            }else if (Random.Range(0, 100) > 60)
            {
                bg_no = 3;
            }else 
            {
                bg_no = 0;
            }
        }


        // bg_no can reach 3, so gatya_drop_bg must hold at least four prefabs.
        GameObject drop_bg = (GameObject)Instantiate(gatya_drop_bg[bg_no]);

        GameObject drop_daia_ = (GameObject)Instantiate(drop_daia);

        // Passing false keeps each prefab's local transform, so the spawned objects sit relative
        // to this scene object.
        drop_bg.transform.SetParent(this.gameObject.transform,false);
        drop_daia_.transform.SetParent(this.gameObject.transform,false);




        transform.FindChild("Canvas").FindChild("Text").gameObject.SetActive(false);


        // The crystal child is parked at y -800. Its position is copied to the dropped crystal
        // later, so both rise from the same point.
        transform.FindChild("Canvas").FindChild("Button").FindChild("daia").transform.position = new Vector2(0, -800);

        fadeBg(1);




        yield return new WaitForSeconds(0.5f);



        // A 3-star item never plays the voice. At 4, 5 and 6 stars it plays with chances 11, 21
        // and 31 in 100, and entry 32 of voice_kbn is marked as 1 in the save data each time it
        // plays.
        if (takara_star == 3)
        {
        }
        else if (takara_star == 4)
        {
            if (Random.Range(0, 100) <= 10)
            {
                BattleManager.getInstance().playVoice(4, 0, 32, 3);
                BattleManager.getInstance().getSaveData().voice_kbn[32] = 1;

            }

        }
        else if (takara_star == 5)
        {
            if (Random.Range(0, 100) <= 20)
            {
                BattleManager.getInstance().playVoice(4, 0, 32, 3);
                BattleManager.getInstance().getSaveData().voice_kbn[32] = 1;

            }


        }
        else if (takara_star == 6)
        {
            if (Random.Range(0, 100) <= 30)
            {
                BattleManager.getInstance().playVoice(4, 0, 32, 3);
                BattleManager.getInstance().getSaveData().voice_kbn[32] = 1;
            }
        }

       BattleManager.getInstance().playSe(50, 3);

        yield return new WaitForSeconds(1.8f);

        BattleManager.getInstance().playSe(50, 3);

        yield return new WaitForSeconds(1.2f);

        // A second fade to black hides the swap from the drop background to the kekka_bg result
        // sprite. The spawned drop background is destroyed at the same time.
        fadeBg(0);

        yield return new WaitForSeconds(0.4f);


        transform.FindChild("bg").gameObject.GetComponent<SpriteRenderer>().sprite = kekka_bg;

        Destroy(drop_bg);

        fadeBg(1);


        yield return new WaitForSeconds(1f);

        BattleManager.getInstance().playSe(50, 3);


        // The dropped crystal starts where the hidden crystal child was moved at -800, so the two
        // MoveTo tweens below run in step.
        drop_daia_.transform.position = transform.FindChild("Canvas").FindChild("Button").FindChild("daia").transform.position;

        // Both tweens name dropEnd as their completion callback, so it is invoked twice. The
        // drop_end_flg guard in dropEnd makes only the first call act.
        iTween.MoveTo(drop_daia_.gameObject, iTween.Hash(new object[] { "time", 0.3f, "y", 60,"oncompletetarget",this.gameObject,"oncomplete","dropEnd","easeType", iTween.EaseType.linear}));

        iTween.MoveTo(transform.FindChild("Canvas").FindChild("Button").FindChild("daia").gameObject, iTween.Hash(new object[] { "time", 0.3f, "y", 60, "oncompletetarget", this.gameObject, "oncomplete", "dropEnd", "easeType", iTween.EaseType.linear }));

    }



    /// <summary>
    /// Runs once when the crystal lands. It snaps the crystal and button to y 60, bursts a flash,
    /// hides the crystal and spawns the card. It then picks sound and sparkle count by rarity tier
    /// and schedules the result text.
    /// </summary>
    public void dropEnd()
    {
        if (drop_end_flg) return;
        drop_end_flg = true;

        gameObject.transform.FindChild("Canvas").FindChild("Button").FindChild("daia").gameObject.transform.position = new Vector2(0, 60);
        // The button is moved to the crystal's position, and the flash, card and sparkles below
        // are all placed at the button. This makes y 60 the common point for the reveal.
        gameObject.transform.FindChild("Canvas").FindChild("Button").gameObject.transform.position = gameObject.transform.FindChild("Canvas").FindChild("Button").FindChild("daia").gameObject.transform.position;

        GameObject flash2 = (GameObject)Instantiate(flash);
        flash2.transform.position = gameObject.transform.FindChild("Canvas").FindChild("Button").gameObject.transform.position;

        gameObject.transform.FindChild("Canvas").FindChild("Button").FindChild("daia").gameObject.SetActive(false);


        GameObject card2 = (GameObject)Instantiate(card);
        card2.transform.SetParent(this.gameObject.transform, false);

        card2.transform.position = gameObject.transform.FindChild("Canvas").FindChild("Button").gameObject.transform.position;


        int rare_star = 0;

        BattleManager.getInstance().playSe(12, 3);

       
        // Rarity tiers come in blocks of ten. Items 0–9 get tier 0, 10–19 tier 1, and 20 and up
        // tier 2, and each tier has its own sound. For example, item 23 plays sound 51 with tier
        // 2.
        if (takara_no < 10)
        {
            BattleManager.getInstance().playSe(21, 3);
           
            rare_star = 0;
        }
        else if (takara_no < 20)
        {
            BattleManager.getInstance().playSe(49, 3);
           
            rare_star = 1;
        }
        else
        {
            BattleManager.getInstance().playSe(51, 3);
           
            rare_star = 2;
        }



        card2.GetComponent<GatyaCard>().startAnm(rare_star, takara_no);


        // One sparkle is spawned per rarity tier plus one, so tier 2 gives three. Each is parented
        // under the button without keeping world position and then placed on it.
        for (int ix = 0; ix < rare_star + 1; ix++)
        {
            GameObject kirakira2 = (GameObject)Instantiate(gatya_kirakira);
            kirakira2.transform.SetParent(this.gameObject.transform.FindChild("Canvas").FindChild("Button"), false);
            kirakira2.transform.position = gameObject.transform.FindChild("Canvas").FindChild("Button").gameObject.transform.position;
        }

        StartCoroutine(kaihuuAnm2());

    }

    /// <summary>
    /// Holds for 1, 1.5 or 2 seconds by rarity tier so the card animation can play before the stars
    /// and text appear.
    /// </summary>
    IEnumerator kaihuuAnm2()
    {
        float wait = 1f;

        //アイテムゲット
        if (takara_no < 10)
        {
            wait = 1f;
        }
        else if (takara_no < 20)
        {
            wait = 1.5f;
        }
        else
        {
            wait = 2f;
        }

        yield return new WaitForSeconds(wait);

        kaihuuAnm3();
    }

    /// <summary>
    /// Lays out the star row and fills in the item text. It then schedules the timed iTween
    /// callbacks that reveal stars, rarity marks and item info, and that finally open the closing
    /// tap.
    /// </summary>
    public void kaihuuAnm3()
    {
        int rare_star = 0;

        //アイテムゲット
        if (takara_no < 10)
        {
            rare_star = 0;
        }
        else if (takara_no < 20)
        {
            rare_star = 1;
        }
        else
        {
            rare_star = 2;
        }


        // Every star starts transparent at scale 3, so the starOn callbacks can grow them in from
        // invisible.
        for (int ix = 0; ix < 6; ix++)
        {
            gameObject.transform.FindChild("star" + (ix + 1)).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            gameObject.transform.FindChild("star" + (ix + 1)).transform.localScale = new Vector2(3, 3);

            gameObject.transform.FindChild("star1").transform.position = new Vector2(gameObject.transform.FindChild("star1").transform.position.x, 300);
        }



        // This local star count shadows the field of the same name. It is recomputed from
        // takara_no with the same blocks of five as getTakaraStart.
        int takara_star = 1;

        if (takara_no < 5)
        {

            takara_star = 1;

            gameObject.transform.FindChild("star1").transform.position = new Vector2(0, gameObject.transform.FindChild("star1").transform.position.y);

            gameObject.transform.FindChild("star1").gameObject.SetActive(true);
            gameObject.transform.FindChild("star2").gameObject.SetActive(false);
            gameObject.transform.FindChild("star3").gameObject.SetActive(false);
            gameObject.transform.FindChild("star4").gameObject.SetActive(false);
            gameObject.transform.FindChild("star5").gameObject.SetActive(false);
            gameObject.transform.FindChild("star6").gameObject.SetActive(false);
        }
        else if (takara_no < 10)
        {


            takara_star = 2;

            // Active stars are spaced 90 units apart and centred on x 0. For n stars, star i sits
            // at (i − (n−1)/2) × 90, so two stars sit at -45 and 45 and five stars run from -180
            // to 180. Every star takes its y from star1.
            gameObject.transform.FindChild("star1").transform.position = new Vector2(-45, gameObject.transform.FindChild("star1").transform.position.y);
            gameObject.transform.FindChild("star2").transform.position = new Vector2(45, gameObject.transform.FindChild("star1").transform.position.y);

            gameObject.transform.FindChild("star1").gameObject.SetActive(true);
            gameObject.transform.FindChild("star2").gameObject.SetActive(true);
            gameObject.transform.FindChild("star3").gameObject.SetActive(false);
            gameObject.transform.FindChild("star4").gameObject.SetActive(false);
            gameObject.transform.FindChild("star5").gameObject.SetActive(false);
            gameObject.transform.FindChild("star6").gameObject.SetActive(false);

        }
        else if (takara_no < 15)
        {

            takara_star = 3;

            gameObject.transform.FindChild("star1").transform.position = new Vector2(-90, gameObject.transform.FindChild("star1").transform.position.y);
            gameObject.transform.FindChild("star2").transform.position = new Vector2(0, gameObject.transform.FindChild("star1").transform.position.y);
            gameObject.transform.FindChild("star3").transform.position = new Vector2(90, gameObject.transform.FindChild("star1").transform.position.y);

            gameObject.transform.FindChild("star1").gameObject.SetActive(true);
            gameObject.transform.FindChild("star2").gameObject.SetActive(true);
            gameObject.transform.FindChild("star3").gameObject.SetActive(true);
            gameObject.transform.FindChild("star4").gameObject.SetActive(false);
            gameObject.transform.FindChild("star5").gameObject.SetActive(false);
            gameObject.transform.FindChild("star6").gameObject.SetActive(false);

        }
        else if (takara_no < 20)
        {

            takara_star = 4;

            gameObject.transform.FindChild("star1").transform.position = new Vector2(-135, gameObject.transform.FindChild("star1").transform.position.y);
            gameObject.transform.FindChild("star2").transform.position = new Vector2(-45, gameObject.transform.FindChild("star1").transform.position.y);
            gameObject.transform.FindChild("star3").transform.position = new Vector2(45, gameObject.transform.FindChild("star1").transform.position.y);
            gameObject.transform.FindChild("star4").transform.position = new Vector2(135, gameObject.transform.FindChild("star1").transform.position.y);

            gameObject.transform.FindChild("star1").gameObject.SetActive(true);
            gameObject.transform.FindChild("star2").gameObject.SetActive(true);
            gameObject.transform.FindChild("star3").gameObject.SetActive(true);
            gameObject.transform.FindChild("star4").gameObject.SetActive(true);
            gameObject.transform.FindChild("star5").gameObject.SetActive(false);
            gameObject.transform.FindChild("star6").gameObject.SetActive(false);

        }
        else if (takara_no < 25)
        {

            takara_star = 5;

            gameObject.transform.FindChild("star1").transform.position = new Vector2(-180, gameObject.transform.FindChild("star1").transform.position.y);
            gameObject.transform.FindChild("star2").transform.position = new Vector2(-90, gameObject.transform.FindChild("star1").transform.position.y);
            gameObject.transform.FindChild("star3").transform.position = new Vector2(0, gameObject.transform.FindChild("star1").transform.position.y);
            gameObject.transform.FindChild("star4").transform.position = new Vector2(90, gameObject.transform.FindChild("star1").transform.position.y);
            gameObject.transform.FindChild("star5").transform.position = new Vector2(180, gameObject.transform.FindChild("star1").transform.position.y);

            gameObject.transform.FindChild("star1").gameObject.SetActive(true);
            gameObject.transform.FindChild("star2").gameObject.SetActive(true);
            gameObject.transform.FindChild("star3").gameObject.SetActive(true);
            gameObject.transform.FindChild("star4").gameObject.SetActive(true);
            gameObject.transform.FindChild("star5").gameObject.SetActive(true);
            gameObject.transform.FindChild("star6").gameObject.SetActive(false);

        }
        else
        {

            takara_star = 6;

            gameObject.transform.FindChild("star1").transform.position = new Vector2(-225, gameObject.transform.FindChild("star1").transform.position.y);
            gameObject.transform.FindChild("star2").transform.position = new Vector2(-135, gameObject.transform.FindChild("star1").transform.position.y);
            gameObject.transform.FindChild("star3").transform.position = new Vector2(-45, gameObject.transform.FindChild("star1").transform.position.y);
            gameObject.transform.FindChild("star4").transform.position = new Vector2(45, gameObject.transform.FindChild("star1").transform.position.y);
            gameObject.transform.FindChild("star5").transform.position = new Vector2(135, gameObject.transform.FindChild("star1").transform.position.y);
            gameObject.transform.FindChild("star6").transform.position = new Vector2(225, gameObject.transform.FindChild("star1").transform.position.y);

            gameObject.transform.FindChild("star1").gameObject.SetActive(true);
            gameObject.transform.FindChild("star2").gameObject.SetActive(true);
            gameObject.transform.FindChild("star3").gameObject.SetActive(true);
            gameObject.transform.FindChild("star4").gameObject.SetActive(true);
            gameObject.transform.FindChild("star5").gameObject.SetActive(true);
            gameObject.transform.FindChild("star6").gameObject.SetActive(true);

        }

        // Star i, counted from 0, starts 1.2 + 0.1·i seconds from now and takes 0.2 s. Six stars
        // finish by 1.9 s. The callback name is built as "starOn" plus i + 1, so the star methods
        // must keep those names.
        for (int ix = 0; ix < takara_star; ix++)
        {
            iTween.ValueTo(gameObject, iTween.Hash("delay", ix * 0.1f + 1.2f, "time", 0.2f, "from", 0f, "to", 1f, "onupdate", "starOn" + (ix + 1)));

        }



        if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
        {
            // Row takara_no of the item tables gives the name in column 0, the text before the
            // value in column 1 and the text after it in column 5. Row 27 and row 28 also use
            // column 2 for a second line.
            gameObject.transform.FindChild("Canvas").FindChild("item_info").FindChild("item_name").GetComponent<Text>().text = Util.ITEM_INFO_JP[takara_no, 0];
            gameObject.transform.FindChild("Canvas").FindChild("item_info").FindChild("next_text").GetComponent<Text>().text = "画面タップで次へ";
        }
        else
        {
            gameObject.transform.FindChild("Canvas").FindChild("item_info").FindChild("item_name").GetComponent<Text>().text = Util.ITEM_INFO_ENG[takara_no, 0];
            gameObject.transform.FindChild("Canvas").FindChild("item_info").FindChild("next_text").GetComponent<Text>().text = "Tap to next";
        }

        gameObject.transform.FindChild("Canvas").FindChild("item_info").FindChild("item_lv").GetComponent<Text>().text = "Lv:" + BattleManager.getInstance().getItemLv(takara_no);

        // The shown value is base plus step per level above 1, read from columns 3 and 4 of the
        // Japanese table for both languages. Those cells must parse as integers. For example, base
        // 10, step 5 and level 3 give 10 + 2·5 = 20.
        int lv = int.Parse(Util.ITEM_INFO_JP[takara_no, 3]) + (BattleManager.getInstance().getItemLv(takara_no) - 1) * int.Parse(Util.ITEM_INFO_JP[takara_no, 4]);

        if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
        {
            // Items 27 and 28 show two lines. Each line uses the same computed value with its own
            // prefix.
            if (takara_no == 27 || takara_no == 28)
            {
                gameObject.transform.FindChild("Canvas").FindChild("item_info").FindChild("item_info").GetComponent<Text>().text = Util.ITEM_INFO_JP[takara_no, 1] + lv.ToString() + Util.ITEM_INFO_JP[takara_no, 5]
                    + "\n" + Util.ITEM_INFO_JP[takara_no, 2] + lv.ToString() + Util.ITEM_INFO_JP[takara_no, 5];
            }
            else
            {
                gameObject.transform.FindChild("Canvas").FindChild("item_info").FindChild("item_info").GetComponent<Text>().text = Util.ITEM_INFO_JP[takara_no, 1] + lv.ToString() + Util.ITEM_INFO_JP[takara_no, 5];
            }
        }
        else
        {
            if (takara_no == 27 || takara_no == 28)
            {
                gameObject.transform.FindChild("Canvas").FindChild("item_info").FindChild("item_info").GetComponent<Text>().text = Util.ITEM_INFO_ENG[takara_no, 1] + lv.ToString() + Util.ITEM_INFO_ENG[takara_no, 5]
                    + "\n" + Util.ITEM_INFO_ENG[takara_no, 2] + lv.ToString() + Util.ITEM_INFO_ENG[takara_no, 5];
            }
            else
            {
                gameObject.transform.FindChild("Canvas").FindChild("item_info").FindChild("item_info").GetComponent<Text>().text = Util.ITEM_INFO_ENG[takara_no, 1] + lv.ToString() + Util.ITEM_INFO_ENG[takara_no, 5];
            }
        }





        BattleManager.getInstance().playSe(53, 3);
        BattleManager.getInstance().playSe(54, 3);

        GameObject moji = (GameObject)Instantiate(gatya_item_effect_def);
        moji.transform.SetParent(this.gameObject.transform, false);
        moji.transform.position = gameObject.transform.FindChild("Canvas").FindChild("Button").transform.position;
      


        // next_anm is the delay before the item info appears. It is set per tier to fall after the
        // last rarity fade-out ends.
        float next_anm = 1f;

        if (rare_star == 0)
        {
            gameObject.transform.FindChild("Canvas").FindChild("rare_moji1").transform.position = new Vector2(0f, gameObject.transform.FindChild("Canvas").FindChild("rare_moji1").transform.position.y);
            // Tier 0 example with 2 stars: rare_moji1 lands at 1.7 s, the rare mark fades from 1.9
            // s to 2.2 s, and next_anm is 1.5 + 0.4 + 0.2 + 0.5 = 2.6 s.
            iTween.ValueTo(gameObject, iTween.Hash("delay", 1.3f + takara_star * 0.2f, "time", 0.1f, "from", 0f, "to", 1f, "onupdate", "showItemName1_1", "oncomplete", "tyakuti"));
            iTween.ValueTo(gameObject, iTween.Hash("delay", 1.3f + takara_star * 0.2f + 0.2f, "time", 0.3f, "from", 1f, "to", 0f, "onupdate", "showItemName1_2"));

            next_anm = 1.5f + takara_star * 0.2f + 0.2f + 0.5f;
        }
        else if (rare_star == 1)
        {

            // Tier 1 places two marks, at x -140 and x 90, and uses rare_geki[0] for the second.
            // Tier 2 places three and uses rare_geki[1].
            gameObject.transform.FindChild("Canvas").FindChild("rare_moji1").transform.position = new Vector2(90, gameObject.transform.FindChild("Canvas").FindChild("rare_moji1").transform.position.y);
            gameObject.transform.FindChild("Canvas").FindChild("rare_moji2").GetComponent<SpriteRenderer>().sprite = rare_geki[0];
            gameObject.transform.FindChild("Canvas").FindChild("rare_moji2").transform.position = new Vector2(-140, gameObject.transform.FindChild("Canvas").FindChild("rare_moji2").transform.position.y);

            // Marks land 0.1 s apart, right to left, and each landing plays the tyakuti sound
            // through the oncomplete callback.
            iTween.ValueTo(gameObject, iTween.Hash("delay", 1.3f + takara_star * 0.2f, "time", 0.1f, "from", 0f, "to", 1f, "onupdate", "showItemName2_1", "oncomplete", "tyakuti"));

            iTween.ValueTo(gameObject, iTween.Hash("delay", 1.4f + takara_star * 0.2f, "time", 0.1f, "from", 0f, "to", 1f, "onupdate", "showItemName1_1", "oncomplete", "tyakuti"));

            iTween.ValueTo(gameObject, iTween.Hash("delay", 1.4f + takara_star * 0.2f + 0.2f, "time", 0.3f, "from", 1f, "to", 0f, "onupdate", "showItemName2_2"));

            next_anm = 1.6f + takara_star * 0.2f + 0.2f + 0.5f;

        }
        else
        {

            gameObject.transform.FindChild("Canvas").FindChild("rare_moji1").transform.position = new Vector2(150, gameObject.transform.FindChild("Canvas").FindChild("rare_moji1").transform.position.y);
            gameObject.transform.FindChild("Canvas").FindChild("rare_moji2").GetComponent<SpriteRenderer>().sprite = rare_geki[1];
            gameObject.transform.FindChild("Canvas").FindChild("rare_moji2").transform.position = new Vector2(-60, gameObject.transform.FindChild("Canvas").FindChild("rare_moji2").transform.position.y);
            gameObject.transform.FindChild("Canvas").FindChild("rare_moji3").transform.position = new Vector2(-200, gameObject.transform.FindChild("Canvas").FindChild("rare_moji3").transform.position.y);

            // Tier 2 example with 6 stars: the marks land at 2.5, 2.6 and 2.7 s, the rare fade
            // starts at 2.9 s, and next_anm is 1.7 + 1.2 + 0.2 + 0.5 = 3.6 s.
            iTween.ValueTo(gameObject, iTween.Hash("delay", 1.3f + takara_star * 0.2f, "time", 0.1f, "from", 0f, "to", 1f, "onupdate", "showItemName3_1", "oncomplete", "tyakuti"));

            iTween.ValueTo(gameObject, iTween.Hash("delay", 1.4f + takara_star * 0.2f, "time", 0.1f, "from", 0f, "to", 1f, "onupdate", "showItemName2_1", "oncomplete", "tyakuti"));

            iTween.ValueTo(gameObject, iTween.Hash("delay", 1.5f + takara_star * 0.2f, "time", 0.1f, "from", 0f, "to", 1f, "onupdate", "showItemName1_1", "oncomplete", "tyakuti"));

            iTween.ValueTo(gameObject, iTween.Hash("delay", 1.5f + takara_star * 0.2f + 0.2f, "time", 0.3f, "from", 1f, "to", 0f, "onupdate", "showItemName3_2"));

            next_anm = 1.7f + takara_star * 0.2f + 0.2f + 0.5f;

        }

        iTween.ValueTo(gameObject, iTween.Hash("delay", next_anm, "time", 0.1f, "from", 0, "to", 1f, "onupdate", "showItemName", "oncomplete", "tyakuti"));

        // The "next" prompt grows in 0.5 s after the item info. Its completion calls endAnm2,
        // which opens the closing tap. In the 6-star example that is 4.2 s after this method runs.
        iTween.ValueTo(gameObject, iTween.Hash("delay", next_anm + 0.5f, "time", 0.1f, "from", 0f, "to", 1f, "onupdate", "endAnm", "oncompletetarget", this.gameObject, "oncomplete", "endAnm2"));

        // With no delay, the result background dims from full brightness to 0.6 over 0.5 s as the
        // reveal begins.
        iTween.ValueTo(gameObject, iTween.Hash("time", 0.5f, "from", 1f, "to", 0.6f, "onupdate", "changeBgColor"));


    }

    public void tyakuti()
    {
       
        BattleManager.getInstance().playSe(15, 3);
    }

    /// <summary>
    /// Sets the background's red, green and blue equally to f and leaves it opaque.
    /// </summary>
    public void changeBgColor(float f)
    {
        transform.FindChild("bg").GetComponent<SpriteRenderer>().color = new Color(f, f, f, 1);
    }

    /// <summary>
    /// Each starOn callback plays the star sound only on its first update, tracked by its own flag.
    /// It then scales the star from 3 down to 1.5 and fades it from clear to opaque as f rises from
    /// 0 to 1. The flags are never reset.
    /// </summary>
    public void starOn1(float f)
    {
        if (star_flg1 == false)
        {
            star_flg1 = true;
            BattleManager.getInstance().playSe(12, 3);
        }

        gameObject.transform.FindChild("star1").transform.localScale = new Vector2(3 - 1.5f * f, 3 - 1.5f * f);
        gameObject.transform.FindChild("star1").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, f);
    }

    public void starOn2(float f)
    {
        if (star_flg2 == false)
        {
            star_flg2 = true;
            BattleManager.getInstance().playSe(12, 3);
        }

        gameObject.transform.FindChild("star2").transform.localScale = new Vector2(3 - 1.5f * f, 3 - 1.5f * f);
        gameObject.transform.FindChild("star2").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, f);
    }

    public void starOn3(float f)
    {
        if (star_flg3 == false)
        {
            star_flg3 = true;
            BattleManager.getInstance().playSe(12, 3);
        }

        gameObject.transform.FindChild("star3").transform.localScale = new Vector2(3 - 1.5f * f, 3 - 1.5f * f);
        gameObject.transform.FindChild("star3").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, f);
    }

    public void starOn4(float f)
    {
        if (star_flg4 == false)
        {
            star_flg4 = true;
            BattleManager.getInstance().playSe(12, 3);
        }

        gameObject.transform.FindChild("star4").transform.localScale = new Vector2(3 - 1.5f * f, 3 - 1.5f * f);
        gameObject.transform.FindChild("star4").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, f);
    }

    public void starOn5(float f)
    {
        if (star_flg5 == false)
        {
            star_flg5 = true;
            BattleManager.getInstance().playSe(12, 3);
        }

        gameObject.transform.FindChild("star5").transform.localScale = new Vector2(3 - 1.5f * f, 3 - 1.5f * f);
        gameObject.transform.FindChild("star5").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, f);
    }

    public void starOn6(float f)
    {
        if (star_flg6 == false)
        {
            star_flg6 = true;
            BattleManager.getInstance().playSe(12, 3);
        }

        gameObject.transform.FindChild("star6").transform.localScale = new Vector2(3 - 1.5f * f, 3 - 1.5f * f);
        gameObject.transform.FindChild("star6").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, f);
    }

    /// <summary>
    /// On the first update it shows the item info panel and hides its "next" text, which stays
    /// hidden until endAnm shows it. The name, level and info text then grow from 0.7 to 1 as f
    /// goes from 0 to 1.
    /// </summary>
    public void showItemName(float f)
    {
        if (gameObject.transform.FindChild("Canvas").FindChild("item_info").gameObject.activeSelf == false)
        {
            gameObject.transform.FindChild("Canvas").FindChild("item_info").gameObject.SetActive(true);
            gameObject.transform.FindChild("Canvas").FindChild("item_info").FindChild("next_text").gameObject.SetActive(false);
        }

        gameObject.transform.FindChild("Canvas").FindChild("item_info").FindChild("item_name").transform.localScale = new Vector2(0.7f + 0.3f * f, 0.7f + 0.3f * f);
        gameObject.transform.FindChild("Canvas").FindChild("item_info").FindChild("item_lv").transform.localScale = new Vector2(0.7f + 0.3f * f, 0.7f + 0.3f * f);

        gameObject.transform.FindChild("Canvas").FindChild("item_info").FindChild("item_info").transform.localScale = new Vector2(0.7f + 0.3f * f, 0.7f + 0.3f * f);

        
    }

    /// <summary>
    /// This and the other _1 callbacks activate their mark on the first update, then shrink it from
    /// 3 to 1 while fading it in.
    /// </summary>
    public void showItemName1_1(float f)
    {
        if (gameObject.transform.FindChild("Canvas").FindChild("rare_moji1").gameObject.activeSelf == false)
        {
            gameObject.transform.FindChild("Canvas").FindChild("rare_moji1").gameObject.SetActive(true);
        }

        gameObject.transform.FindChild("Canvas").FindChild("rare_moji1").transform.localScale = new Vector2(3 - 2 * f, 3 - 2 * f);
        gameObject.transform.FindChild("Canvas").FindChild("rare_moji1").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, f);
    }

    /// <summary>
    /// The _2 callbacks receive f falling from 1 to 0. On first use each "rare" overlay is placed
    /// on its matching mark. It then grows from 1 to 2 while its alpha drops to 0, giving an
    /// expanding fade.
    /// </summary>
    public void showItemName1_2(float f)
    {
        if (gameObject.transform.FindChild("Canvas").FindChild("rare").gameObject.activeSelf == false)
        {
            gameObject.transform.FindChild("Canvas").FindChild("rare").gameObject.SetActive(true);
            gameObject.transform.FindChild("Canvas").FindChild("rare").transform.position = gameObject.transform.FindChild("Canvas").FindChild("rare_moji1").transform.position;
        }

       gameObject.transform.FindChild("Canvas").FindChild("rare").transform.localScale = new Vector2(2 - 1 * f, 2 - 1 * f);
        gameObject.transform.FindChild("Canvas").FindChild("rare").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, f);
    }

    public void showItemName2_1(float f)
    {
        if (gameObject.transform.FindChild("Canvas").FindChild("rare_moji2").gameObject.activeSelf == false)
        {
            gameObject.transform.FindChild("Canvas").FindChild("rare_moji2").gameObject.SetActive(true);
        }

        gameObject.transform.FindChild("Canvas").FindChild("rare_moji2").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, f);

        gameObject.transform.FindChild("Canvas").FindChild("rare_moji2").transform.localScale = new Vector2(3 - 2 * f, 3 - 2 * f);
    }

    /// <summary>
    /// The tier 1 version also positions and fades a second overlay, rare2, on rare_moji2. The tier
    /// 2 version below adds a third, rare3.
    /// </summary>
    public void showItemName2_2(float f)
    {
        if (gameObject.transform.FindChild("Canvas").FindChild("rare").gameObject.activeSelf == false)
        {
            gameObject.transform.FindChild("Canvas").FindChild("rare").gameObject.SetActive(true);
            gameObject.transform.FindChild("Canvas").FindChild("rare").transform.position = gameObject.transform.FindChild("Canvas").FindChild("rare_moji1").transform.position;

            gameObject.transform.FindChild("Canvas").FindChild("rare2").gameObject.SetActive(true);
            gameObject.transform.FindChild("Canvas").FindChild("rare2").transform.position = gameObject.transform.FindChild("Canvas").FindChild("rare_moji2").transform.position;

        }

        gameObject.transform.FindChild("Canvas").FindChild("rare").transform.localScale = new Vector2(2 - 1 * f, 2 - 1 * f);
        gameObject.transform.FindChild("Canvas").FindChild("rare").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, f);

        gameObject.transform.FindChild("Canvas").FindChild("rare2").transform.localScale = new Vector2(2 - 1 * f, 2 - 1 * f);
        gameObject.transform.FindChild("Canvas").FindChild("rare2").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, f);
    }

    public void showItemName3_1(float f)
    {
        if (gameObject.transform.FindChild("Canvas").FindChild("rare_moji3").gameObject.activeSelf == false)
        {
            gameObject.transform.FindChild("Canvas").FindChild("rare_moji3").gameObject.SetActive(true);
        }

        gameObject.transform.FindChild("Canvas").FindChild("rare_moji3").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, f);

        gameObject.transform.FindChild("Canvas").FindChild("rare_moji3").transform.localScale = new Vector2(3 - 2 * f, 3 - 2 * f);
    }

    public void showItemName3_2(float f)
    {
        if (gameObject.transform.FindChild("Canvas").FindChild("rare").gameObject.activeSelf == false)
        {
            gameObject.transform.FindChild("Canvas").FindChild("rare").gameObject.SetActive(true);
            gameObject.transform.FindChild("Canvas").FindChild("rare").transform.position = gameObject.transform.FindChild("Canvas").FindChild("rare_moji1").transform.position;

            gameObject.transform.FindChild("Canvas").FindChild("rare2").gameObject.SetActive(true);
            gameObject.transform.FindChild("Canvas").FindChild("rare2").transform.position = gameObject.transform.FindChild("Canvas").FindChild("rare_moji2").transform.position;

            gameObject.transform.FindChild("Canvas").FindChild("rare3").gameObject.SetActive(true);
            gameObject.transform.FindChild("Canvas").FindChild("rare3").transform.position = gameObject.transform.FindChild("Canvas").FindChild("rare_moji3").transform.position;

        }

        gameObject.transform.FindChild("Canvas").FindChild("rare").transform.localScale = new Vector2(2 - 1 * f, 2 - 1 * f);
        gameObject.transform.FindChild("Canvas").FindChild("rare").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, f);

        gameObject.transform.FindChild("Canvas").FindChild("rare2").transform.localScale = new Vector2(2 - 1 * f, 2 - 1 * f);
        gameObject.transform.FindChild("Canvas").FindChild("rare2").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, f);

        gameObject.transform.FindChild("Canvas").FindChild("rare3").transform.localScale = new Vector2(2 - 1 * f, 2 - 1 * f);
        gameObject.transform.FindChild("Canvas").FindChild("rare3").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, f);
    }

    /// <summary>
    /// Works on the Text components of rare and rare2 rather than SpriteRenderers. The font size
    /// drops from 300 to 100 over 0.1 s, and the completion then starts the rare2 flash.
    /// </summary>
    public void showRareStart()
    {

        gameObject.transform.FindChild("Canvas").FindChild("rare").gameObject.SetActive(true);
        gameObject.transform.FindChild("Canvas").FindChild("rare").GetComponent<Text>().fontSize = 300;

        iTween.ValueTo(gameObject, iTween.Hash("from", 300f, "to", 100f, "time", 0.1f, "onupdate", "rareSize", "oncomplete", "rareTyakuti", "oncompletetarget", gameObject));
    }

    public void rareSize(float f)
    {
        gameObject.transform.FindChild("Canvas").FindChild("rare").GetComponent<Text>().fontSize = (int)f;
    }

    public void rareTyakuti()
    {

        gameObject.transform.FindChild("Canvas").FindChild("rare2").gameObject.SetActive(true);

        // rare2's font grows from 100 to 180 over 0.5 s while rareTyakutiFlash sets its alpha to
        // (180 − f)/100. That is 0.8 at the start and 0 at 180.
        iTween.ValueTo(gameObject, iTween.Hash("from", 100f, "to", 180f, "time", 0.5f, "onupdate", "rareTyakutiFlash"));
    }

    public void rareTyakutiFlash(float f)
    {
        gameObject.transform.FindChild("Canvas").FindChild("rare2").GetComponent<Text>().fontSize = (int)f;
        gameObject.transform.FindChild("Canvas").FindChild("rare2").GetComponent<Text>().color = new Color(1, 1, 1, (180 - f) / 100);
    }

    /// <summary>
    /// Shows the "next" text on the first update, since showItemName hid it, and grows it from 0.7
    /// to 1.
    /// </summary>
    public void endAnm(float f)
    {
        if (gameObject.transform.FindChild("Canvas").FindChild("item_info").FindChild("next_text").gameObject.activeSelf == false)
        {
            gameObject.transform.FindChild("Canvas").FindChild("item_info").FindChild("next_text").gameObject.SetActive(true);
        }

        gameObject.transform.FindChild("Canvas").FindChild("item_info").FindChild("next_text").transform.localScale = new Vector2(0.7f + 0.3f * f, 0.7f + 0.3f * f);
    }

    /// <summary>
    /// Called when the "next" prompt's tween completes. It is the only place that opens the closing
    /// tap checked in Update.
    /// </summary>
    public void endAnm2()
    {
        end_tap_flg = true;
    }


    public void gatyaEnd()
    {
        BattleManager.getInstance().showGatyaChance();
    }

    /// <summary>
    /// A kbn of 0 fades the black overlay in from alpha 0 to 1 over 0.2 s, darkening the screen.
    /// Any other value fades it out from 1 to 0.
    /// </summary>
    public void fadeBg(int kbn)
    {
        if (kbn == 0)
        {
            iTween.ValueTo(this.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.2f, "onupdate", "fadeValue"));
        }
        else
        {
            iTween.ValueTo(this.gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.2f, "onupdate", "fadeValue"));
        }
    }


    /// <summary>
    /// The overlay's color stays black. Only its alpha follows the tween value.
    /// </summary>
    public void fadeValue(float f)
    {
        gameObject.transform.FindChild("bg2").GetComponent<SpriteRenderer>().color = new Color(0,0,0, f);
    }


    /// <summary>
    /// Maps an item number to a star count in blocks of five: 0–4 gives 1 and 20–24 gives 5.
    /// Anything 25 or above gives 6, and anything below 5, negatives included, gives 1. For
    /// example, 12 gives 3.
    /// </summary>
    public int getTakaraStart(int no)
    {
        int star = 0;

        if (no < 5)
        {
            star = 1;
        }
        else if (no < 10)
        {
            star = 2;
        }
        else if (no < 15)
        {
            star = 3;
        }
        else if (no < 20)
        {
            star = 4;
        }
        else if (no < 25)
        {
            star = 5;
        }
        else
        {
            star = 6;
        }

        return star;
    }



    public GameObject flash;

    /// <summary>
    /// Indexed by bg_no, 0 to 3, in dropDaia.
    /// </summary>
    public GameObject[] gatya_drop_bg;

    public GameObject drop_daia;
    public GameObject card;

    public GameObject gatya_kirakira;
    public GameObject gatya_item_effect_def;

    /// <summary>
    /// Index 0 is used for rarity tier 1 and index 1 for tier 2, as the sprite of the second rarity
    /// mark.
    /// </summary>
    public Sprite[] rare_geki;


    /// <summary>
    /// Set once in Start from the draw. The star tier, rarity tier, text rows and level lookups all
    /// derive from it.
    /// </summary>
    private int takara_no;
    /// <summary>
    /// Set in Start and read by flashEffect and dropDaia. kaihuuAnm3 uses its own local copy
    /// instead.
    /// </summary>
    private int takara_star;

    /// <summary>
    /// Opened by startBg after its delay. daiaTap does nothing until then.
    /// </summary>
    private bool daia_tap_flg = false;

    /// <summary>
    /// Opened only by endAnm2 and cleared by Update when the closing tap fires.
    /// </summary>
    bool end_tap_flg = false;

    public Sprite daiya2;

    public Sprite kekka_bg;


    public GameObject flash_effect_def;

    int wlv = 0;

    bool review_flg = false;

    /// <summary>
    /// Guards dropEnd against its second call from the paired MoveTo tweens in dropDaia.
    /// </summary>
    private bool drop_end_flg = false;

    /// <summary>
    /// One flag per star. Each makes its starOn callback play the sound on the first tween update
    /// only.
    /// </summary>
    private bool star_flg1;
    private bool star_flg2;
    private bool star_flg3;
    private bool star_flg4;
    private bool star_flg5;
    private bool star_flg6;
}
