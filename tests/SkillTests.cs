/*
 * Checks BattleAction's combat numbers and the pooled skill objects it spawns. Each scene comes
 * from Helpers.Ready, with isPlay on wherever hits matter. Enemies come from the pool with 1000
 * hp, so every hit shows up as a drop in hp. Attacks go through AttackType using "Circle" or a
 * combo name. Scene time then runs so colliders and animations can act, and results are read back
 * from pool names through Helpers.Active.
 */
using UnityEngine;
using Xunit;
using C = GameManager.BulletColor;

public class SkillTests
{
    [Fact]
    public void CombatNumbersFollowLevelsSocketsAndWave()
    {
        BattleScene scene = Helpers.Ready();
        BattleAction battle = scene.Game.Battle_Action;
        scene.Game.PM.red_lv = 4;
        scene.Game.SL.sorketLv[(int)C.red] = 10;
        // Red level 4 with socket 10 gives 86, and yellow with 5 as the second argument gives 20.
        // A level of -30 and C.end both give the floor of 10.
        Assert.Equal(86, battle.GetDamage(C.red, 0));
        Assert.Equal(20, battle.GetDamage(C.yellow, 5));
        scene.Game.PM.red_lv = -30;
        Assert.Equal(10, battle.GetDamage(C.red, 0));
        Assert.Equal(10, battle.GetDamage(C.end, 0));

        scene.Game.PM.red_lv = 5;
        // The expected cool times are 6.98 for red at level 5, 0.99 for yellow and 3.99 for green
        // at level 2, checked to four digits.
        Assert.Equal(6.98f, battle.ColorCoolTime(C.red), 4);
        Assert.Equal(0.99f, battle.ColorCoolTime(C.yellow), 4);
        scene.Game.PM.green_lv = 2;
        Assert.Equal(3.99f, battle.ColorCoolTime(C.green), 4);

        scene.Game.PM.red_lv = 1;
        scene.Game.SL.sorketLv[(int)C.red] = 0;
        // At red level 1 and socket 0, inputs 0, 2 and 4 give 135, 180 and 0.
        Assert.Equal(135, battle.ResultDoubleDamage(0));
        Assert.Equal(180, battle.ResultDoubleDamage(2));
        Assert.Equal(0, battle.ResultDoubleDamage(4));

        scene.Game.wave = 25;
        // At wave 25, types 0, 1 and 2 have 240, 8400 and 16800 hp; type 2 is exactly twice type
        // 1. The wave holds 50 enemies, and 300 at wave 151.
        Assert.Equal(240, battle.EnemyWaveHp(0));
        Assert.Equal(8400, battle.EnemyWaveHp(1));
        Assert.Equal(16800, battle.EnemyWaveHp(2));
        Assert.Equal(50, battle.WaveEnemyCount());
        scene.Game.wave = 151;
        Assert.Equal(300, battle.WaveEnemyCount());

        // Aiming from (5, 0) at the origin gives 270°, and from (-1, 0) gives 90°.
        Assert.Equal(270f, battle.Angle(new Vector3(5, 0), Vector3.zero).eulerAngles.z, 3);
        Assert.Equal(90f, battle.Angle(new Vector3(-1, 0), Vector3.zero).eulerAngles.z, 3);
        Assert.Equal(Vector3.up, battle.GetTargetDir(Vector3.left));
    }

    [Theory]
    [InlineData(C.red, "Skill_red")]
    [InlineData(C.blue, "Skill_blue")]
    [InlineData(C.green, "Skill_green")]
    public void CircleSpawnsThePooledSkillAtTheStart(C color, string pool)
    {
        BattleScene scene = Helpers.Ready(true);
        EnemyColor enemy = Helpers.Enemy(scene, 0, 300);
        var start = new Vector3(0.1f, 0.2f);

        // Circle with red, blue or green spawns exactly one skill at the start point, flagged
        // isOrizin, and deals no direct damage. Only green also spawns a GreenZone.
        scene.Game.Battle_Action.AttackType(enemy, start, color, "Circle");

        Skill skill = Assert.Single(Helpers.Active<Skill>(pool));
        Assert.Equal(start, skill.transform.position);
        Assert.True(skill.isOrizin);
        Assert.Equal(1000, enemy.hp);
        Assert.Equal(color == C.green ? 1 : 0, Helpers.Active<GreenZone>("GreenZone").Length);
    }

    [Fact]
    public void YellowDamagesTheEnemyDirectlyAndShowsLightning()
    {
        BattleScene scene = Helpers.Ready(true);
        EnemyColor enemy = Helpers.Enemy(scene, 0, 300);

        // Yellow instead takes 20 hp straight away. It places one lightning at local (320, 20)
        // with scale 0.1 and plays the Yellow clip.
        scene.Game.Battle_Action.AttackType(enemy, new Vector3(0.5f, 0), C.yellow, "Circle");

        Assert.Equal(980, enemy.hp);
        Yellow_Lighting lightning = Assert.Single(Helpers.Active<Yellow_Lighting>("Lightining"));
        Assert.Equal(new Vector3(320, 20), lightning.transform.localPosition);
        Assert.Equal(new Vector3(0.1f, 0.1f, 1), lightning.transform.localScale);
        Assert.Equal("Yellow", lightning._audioSource.lastClip.name);
    }

    [Fact]
    public void CombosSpawnTheirPairAndUnknownNamesNothing()
    {
        BattleScene scene = Helpers.Ready(true);
        EnemyColor enemy = Helpers.Enemy(scene, 0, 300);
        BattleAction battle = scene.Game.Battle_Action;

        // fire_wind spawns a red explosion and a blue ice but no poison. water_thunder spawns a
        // poison and deals 20.
        battle.AttackType(enemy, Vector3.zero, C.red, "fire_wind");
        Assert.Single(Helpers.Active<Red_Explosion>("Skill_red"));
        Assert.Single(Helpers.Active<Blue_Ice>("Skill_blue"));
        Assert.Empty(Helpers.Active<Green_Poison>("Skill_green"));

        battle.AttackType(enemy, Vector3.zero, C.yellow, "water_thunder");
        Assert.Single(Helpers.Active<Green_Poison>("Skill_green"));
        Assert.Equal(980, enemy.hp);

        // fire_ice spawns nothing new. The single lightning and the 980 hp both come from the
        // water_thunder call.
        battle.AttackType(enemy, Vector3.zero, C.yellow, "fire_ice");
        Assert.Single(Helpers.Active<Green_Poison>("Skill_green"));
        Assert.Single(Helpers.Active<Yellow_Lighting>("Lightining"));
        Assert.Equal(980, enemy.hp);

        battle.CreateDeadEffectAnim(new Vector3(0.3f, 0), 100);
        // GetComponentsInChildren includes the pool's own transform at index 0, so index 1 is the
        // first effect. A value of 100 gives scale 2.
        Transform effect = Helpers.Active<Transform>("DeadEffect")[1];
        Assert.Equal((new Vector3(0.3f, 0), new Vector3(2, 2, 1)), (effect.position, effect.localScale));
    }

    [Theory]
    [InlineData(C.red, 930)]
    [InlineData(C.blue, 970)]
    public void SkillHitsInsideItsCircleWhileItsColliderIsOnThenTurnsOff(C color, int hpAfterHit)
    {
        BattleScene scene = Helpers.Ready(true);
        EnemyColor inside = Helpers.Enemy(scene, 0, 0);
        EnemyColor outside = Helpers.Enemy(scene, 300, 0);
        // The late enemy starts outside and moves into the circle only after 0.6 s. It is never
        // hit, which shows the collider is off by then.
        EnemyColor late = Helpers.Enemy(scene, -300, 0);

        scene.Game.Battle_Action.AttackType(inside, inside.transform.position, color, "Circle");
        scene.Run(0.6f);
        late.transform.localPosition = Vector3.zero;
        scene.Run(0.2f);

        // Red takes 70 hp and blue takes 30. The skill is still active at 0.8 s and gone by 1.2 s.
        Assert.Equal(hpAfterHit, inside.hp);
        Assert.Equal(1000, outside.hp);
        Assert.Equal(1000, late.hp);
        Assert.Single(Helpers.Active<Skill>(Shared.Skill(color)));
        scene.Run(0.4f);
        Assert.Empty(Helpers.Active<Skill>(Shared.Skill(color)));
    }

    [Fact]
    public void SkillsAreSizedByLevelOrGridCount()
    {
        BattleScene scene = Helpers.Ready(true);
        scene.Game.PM.red_lv = 10;
        scene.Game.PM.blue_lv = 20;
        scene.Game.PM.yellow_lv = 40;
        var red = scene.Game.pool_bundle.GetS_Red().GetComponent<Red_Explosion>();
        var blue = scene.Game.pool_bundle.GetS_Blue().GetComponent<Blue_Ice>();
        var yellow = scene.Game.pool_bundle.Get_Lightning().GetComponent<Yellow_Lighting>();

        // At red level 10, SkillAbility(2) gives radius 38, width 114 and levelCount 2.
        // SkillServe(3) shrinks it to radius 11 and height 33, and clears isOrizin.
        red.SkillAbility(2);
        Assert.Equal((38f, 114, 2), (red.GetComponent<CircleCollider2D>().radius, red._sprite.width, red.levelCount));
        red.SkillServe(3);
        Assert.Equal((11f, 33, false), (red.GetComponent<CircleCollider2D>().radius, red._sprite.height, red.isOrizin));

        // At blue level 20, SkillAbility(0) gives radius 33 and a 129×99 sprite. SkillServe(2)
        // keeps the radius and sets 120×120.
        blue.SkillAbility(0);
        Assert.Equal((33f, 129, 99), (blue.GetComponent<CircleCollider2D>().radius, blue._sprite.width, blue._sprite.height));
        blue.SkillServe(2);
        Assert.Equal((33f, 120, 120), (blue.GetComponent<CircleCollider2D>().radius, blue._sprite.width, blue._sprite.height));

        // Yellow height is 90 at level 40, and 100 (width 10) at level 100. SkillServe(2) sets it
        // to 60.
        yellow.SkillAbility(0);
        Assert.Equal(90, yellow._sprite.height);
        scene.Game.PM.yellow_lv = 100;
        yellow.SkillAbility(0);
        Assert.Equal((100, 10), (yellow._sprite.height, yellow._sprite.width));
        yellow.SkillServe(2);
        Assert.Equal(60, yellow._sprite.height);
    }

    [Fact]
    public void GreenPoisonEndsWithItsAnimationAndItsZoneHitsFourTimes()
    {
        BattleScene scene = Helpers.Ready(true);
        EnemyColor stays = Helpers.Enemy(scene, 0, 0);
        EnemyColor leaves = Helpers.Enemy(scene, 10, 0);

        scene.Game.Battle_Action.AttackType(stays, stays.transform.position, C.green, "Circle");
        GreenZone zone = Assert.Single(Helpers.Active<GreenZone>("GreenZone"));
        scene.Run(0.2f);
        Assert.Single(Helpers.Active<Green_Poison>("Skill_green"));
        scene.Run(0.2f);
        Assert.Empty(Helpers.Active<Green_Poison>("Skill_green"));
        // The nearby enemy took one 50 hp hit before it moved away. The one that stays ends at
        // 800, four hits of 50, and the zone is then inactive.
        Assert.Equal(950, leaves.hp);
        leaves.transform.localPosition = new Vector3(300, 0);
        scene.Run(2f);

        Assert.Equal(800, stays.hp);
        Assert.Equal(950, leaves.hp);
        Assert.False(zone.gameObject.activeSelf);
    }

    [Fact]
    public void YellowLightningHitsInItsBoxThenTurnsOff()
    {
        BattleScene scene = Helpers.Ready(true);
        EnemyColor inside = Helpers.Enemy(scene, 0, 0);
        EnemyColor outside = Helpers.Enemy(scene, 100, 0);
        // This lightning is taken straight from the pool and placed at the origin. Within 0.1 s it
        // hits only the enemy inside its box, for 20, and it is inactive by 1.1 s.
        Yellow_Lighting lightning = scene.Game.pool_bundle.Get_Lightning().GetComponent<Yellow_Lighting>();
        lightning.transform.localPosition = Vector3.zero;
        lightning.transform.localScale = Vector3.one;

        scene.Run(0.1f);
        Assert.Equal((980, 1000), (inside.hp, outside.hp));
        scene.Run(1f);
        Assert.False(lightning.gameObject.activeSelf);
    }

    [Fact]
    public void PoolsHandOutActiveObjectsInRingOrderOnTheirLayer()
    {
        BattleScene scene = Helpers.Ready();
        T_GameManager pools = scene.Game.pool_bundle;
        foreach (T_ReadyPoolInfo info in pools.PoolList)
            Assert.Equal(info.poolnum, T_ObjPoolManager.Instance.GetPool(info.srcName).poolNum);

        GameObject first = pools.GetS_Red();
        Assert.True(first.activeSelf);
        Assert.Equal(Shared.layerInGame, first.layer);
        // Nine calls return other objects and the eleventh returns the first again, so this pool
        // cycles through ten objects.
        for (int i = 1; i < 10; i++)
            Assert.NotSame(first, pools.GetS_Red());
        Assert.Same(first, pools.GetS_Red());

        // These three pools hand out objects on the UI layer. The soul comes out inactive on the
        // game layer.
        Assert.Equal(Shared.layerUI, pools.Get_DoubleUnit().layer);
        Assert.Equal(Shared.layerUI, pools.Get_PlayerDead().layer);
        Assert.Equal(Shared.layerUI, pools.Get_bossCreateEffect().layer);
        GameObject soul = pools.GetEnemySoul();
        Assert.False(soul.activeSelf);
        Assert.Equal(Shared.layerInGame, soul.layer);
    }

    [Fact]
    public void EnemyPoolSkipsALiveBoss()
    {
        BattleScene scene = Helpers.Ready();
        T_GameManager pools = scene.Game.pool_bundle;
        GameObject boss = pools.GetEnemy();
        boss.GetComponent<EnemyColor>().isBoss = true;
        // After 199 more calls the next one would wrap back to the boss. It is skipped, and the
        // second pooled enemy is returned instead.
        for (int i = 1; i < 200; i++)
            pools.GetEnemy();

        GameObject next = pools.GetEnemy();
        Assert.NotSame(boss, next);
        Assert.Same(next, T_ObjPoolManager.Instance.GetPool("Enemy").GetComponentsInChildren<EnemyColor>()[1].gameObject);
    }
}
