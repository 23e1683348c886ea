/*
 * These tests boot a Game from an edited save and drive it with text commands (wait, send, show).
 * They then check save fields, the battle manager bm and UI objects. Each test gets a battle-ready
 * game from start, then checks how companion attacks, princess skills and the deadly combo change
 * enemy hp, gauges, counters and cooldowns. Three of the tests also require Host.Errors to stay
 * empty.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using BigInteger = System.Numerics.BigInteger;

// Companions' attacks, princess skills, the companions' deadly combo.
public class SkillTests
{
    // Starts the game on a save past the tutorial, as `change` prepares it, and waits for the battle.
    static Game start(Action<SaveData> change)
    {
        // change runs after these defaults, so a test may override any of them.
        Game g = new Game(Game.saved(s => { s.login_day = 0; s.user_name_flg = 1; s.user_name = "t"; change(s); }));
        g.cmd("wait 8");
        return g;
    }

    /// <summary>
    /// hp is saved as a decimal string; parsing to BigInteger lets tests use values like 10^40.
    /// </summary>
    static BigInteger hp(Game g) { return BigInteger.Parse(g.save.hp); }

    static SkillButton skill(Game g, int no)
    {
        // Buttons are found by index under statu_obj; index 6 is the deadly gauge button, the
        // others are princess skills.
        return g.root("Main").transform.FindChild("statu_obj/skill" + no).GetComponent<SkillButton>();
    }

    [Fact]
    public void HiredCompanionsAttackOnTheirOwnAndFillTheDeadlyGauge()
    {
        // Meido (0) shows the gauge; Makensi (7) strikes five times for 0.2 of its damage each.
        using (Game g = start(s => { s.nakama_lv[0] = 1; s.nakama_lv[7] = 1; s.hp = s.hp_max = BigInteger.Pow(10, 40).ToString(); }))
        {
            BigInteger before = hp(g);
            // Polls in 0.1 s steps, at most 150 times (15 s), until companion 7 has earned deadly
            // points, which marks its first attack.
            for (int i = 0; i < 150 && g.save.nakama_deadly_pt[7] == 0; i++) g.cmd("wait 0.1");
            g.cmd("wait 1");
            BigInteger one = g.bm.getNakamaDamage(7);
            // The range allows for more hits during the extra second: with one = 2000, hp loss
            // must lie between 2000 and 4000.
            Assert.InRange(before - hp(g), one, one * 3 / 2 + 1000);
            Assert.Equal(100, g.save.nakama_deadly_pt[7]);
            Assert.True(skill(g, 6).transform.FindChild("skill").GetComponent<Image>().fillAmount > 0f);
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void PrincessSkillRunsItsEffectForItsTimeThenCools()
    {
        using (Game g = start(s => s.hime_lv[3] = 1))
        {
            g.cmd("send Main/statu_obj/skill2 startSkill");
            Assert.Contains(g.cmd("show Main/cut_in_layer"), l => l.Contains("[CutInAnm]"));
            g.cmd("wait 4");
            Assert.Equal(1, g.save.skill_cnt);
            // After 4 s of waiting, the remaining effect time must lie between 25 and 30.
            Assert.InRange(g.save.kakusei_time, 25, 30);
            Assert.Equal(2f, g.bm.anm_speed);

            // Its time runs on the clock: let the 33 s of Awakening pass.
            skill(g, 2).hatudou_time = DateTime.Now.AddSeconds(-40);
            g.cmd("wait 1.1");
            // -1 and speed 1 show the effect ended; mode 3 is the same mode a cooling skill
            // reports below.
            Assert.Equal(-1, g.save.kakusei_time);
            Assert.Equal(1f, g.bm.anm_speed);
            Assert.Equal(3, skill(g, 2).getMode());
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void ACoolingSkillIsRefusedAndKeepsItsSavedCooldown()
    {
        DateTime used = DateTime.Now.AddMinutes(-1);
        using (Game g = start(s => { s.hime_lv[1] = 1; s.hime_skill_hatudou[0] = used; }))
        {
            Assert.Equal(3, skill(g, 0).getMode());
            g.cmd("send Main/statu_obj/skill0 startSkill", "wait 1");
            Assert.Equal(0, g.save.skill_cnt);
            // The press was refused without rewriting the saved use time, so the cooldown still
            // counts from a minute ago.
            Assert.Equal(used, g.save.hime_skill_hatudou[0]);
        }
    }

    [Fact]
    public void FullGaugesLaunchTheDeadlyComboThatHitsTheEnemy()
    {
        // Meido's deadly deals 50 × her critical damage; Sensi joins the combo with 50 × hers.
        using (Game g = start(s =>
        {
            s.nakama_lv[0] = s.nakama_lv[1] = 1;
            // 30000 points fills both gauges so skill6 can start the combo at once.
            s.nakama_deadly_pt[0] = s.nakama_deadly_pt[1] = 30000;
            s.deadly_cnt[1] = 1;
            s.hp = s.hp_max = BigInteger.Pow(10, 40).ToString();
        }))
        {
            BigInteger before = hp(g);
            g.cmd("send Main/statu_obj/skill6 startSkill");
            Assert.True(g.bm.enemy_taosenai_flg);
            // Both counters rise by one: 0 to 1 and 1 to 2.
            Assert.Equal(new[] { 1, 2 }, new[] { g.save.deadly_cnt[0], g.save.deadly_cnt[1] });
            Assert.True(g.save.nakama_deadly_pt[0] < 30000 && g.save.nakama_deadly_pt[1] < 30000);
            Assert.Contains(g.cmd("wait 5", "show deadly_obj(Clone)"), l => l.Contains("[DeadlyMeido]"));
            g.cmd("wait 30");
            Assert.Null(g.root("deadly_obj(Clone)"));
            Assert.False(g.bm.enemy_taosenai_flg);
            // With critical damages of 100 and 200, the expected total is 300 × 50 = 15000.
            BigInteger deadly = (g.bm.getNakamaCltDamage(0) + g.bm.getNakamaCltDamage(1)) * 50;
            Assert.Equal(deadly.ToString(), g.save.max_damage);
            // At least, since auto attacks may also land during the wait.
            Assert.True(before - hp(g) >= deadly);
            Assert.Null(g.root("orver_kill_obj(Clone)"));
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void DeadlyComboBeyondTheEnemysHpIsAnOverkill()
    {
        // hp keeps its save default here, so the combo's damage exceeds it.
        using (Game g = start(s => { s.nakama_lv[0] = 1; s.nakama_deadly_pt[0] = 30000; }))
        {
            g.cmd("send Main/statu_obj/skill6 startSkill", "wait 35");
            Assert.Equal("7500", g.save.max_damage);
            Assert.NotNull(g.root("orver_kill_obj(Clone)"));
        }
    }
}
