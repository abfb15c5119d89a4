/*
 * Drives EnemyManager through whole waves. Each run sets the wave and seeds Random, calls
 * GameStart and runs scene time so enemies spawn. Enemies are then killed with GetAttack. The kill
 * counter label, the clear (isPlay off and wave plus one) and the boss UI are checked along the
 * way. Kill drops an enemy to 1 hp first, so a single red hit always finishes it.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using C = GameManager.BulletColor;

public class WaveTests
{
    static BattleScene Start(int wave)
    {
        BattleScene scene = Helpers.Ready(true);
        // The wave is set before GameStart so that the spawn plan follows it.
        scene.Game.wave = wave;
        scene.Enemies.GameStart();
        return scene;
    }

    static void Kill(EnemyColor enemy)
    {
        enemy.hp = 1;
        enemy.GetAttack(C.red, true, 0);
    }

    [Fact]
    public void Wave1ShotThroughAttackTypeEndsInGameClear()
    {
        BattleScene scene = Start(1);
        GameManager game = scene.Game;
        Assert.Equal("0/20", game._uiRoot.enemyCount_label.text);
        scene.Run(2.1f);
        Assert.Equal(20, scene.Enemies._enemys.Count);
        // Wave 1 has spawned all 20 enemies by 2.1 s, all at y 600.
        Assert.All(scene.Enemies._enemys, e => Assert.Equal(600, e.transform.localPosition.y));

        // Each shot targets the enemy nearest the origin, and the label counts kills. The 200-shot
        // cap ends the loop if the wave never clears.
        for (int shot = 0; shot < 200 && game.isPlay; shot++)
        {
            Transform target = scene.Enemies.GetEnemyFromPlayer(Vector3.zero);
            game.Battle_Action.AttackType(target.GetComponent<EnemyColor>(), target.position, C.red, "Circle");
            scene.Run(0.25f);
            if (game.isPlay)
                Assert.Equal($"{20 - scene.Enemies._enemys.Count}/20", game._uiRoot.enemyCount_label.text);
        }

        Assert.Equal("20/20", game._uiRoot.enemyCount_label.text);
        Assert.False(game.isPlay);
        Assert.Equal(2, game.wave);
    }

    // Seeds 1, 3 and 0 roll the unit, line and on-top patterns; wave 7 runs 10 cycles.
    [Theory]
    [InlineData(1, 2, 60)]
    [InlineData(3, 2, 60)]
    [InlineData(0, 2, 60)]
    [InlineData(1, 7, 150)]
    public void SpawnPointWavesClearAfterCyclesTimes15Kills(int seed, int wave, int total)
    {
        BattleScene scene = Helpers.Ready(true);
        scene.Game.wave = wave;
        // Ready seeds 7. Reseeding right before GameStart makes the pattern roll depend on this
        // case's seed.
        Random.InitState(seed);
        scene.Enemies.GameStart();
        int kills = 0;
        for (int frame = 0; frame < 900 && kills < total - 1; frame++)
        {
            scene.Run(BattleScene.FrameTime);
            // The list is copied because each kill removes an enemy from _enemys. Take stops one
            // kill short of the total.
            foreach (EnemyColor enemy in scene.Enemies._enemys.ToList().Take(total - 1 - kills))
            {
                Kill(enemy);
                kills++;
            }
        }
        // Two more seconds must spawn nothing further: exactly one enemy remains and play goes on.
        scene.Run(2f);

        Assert.True(scene.Game.isPlay);
        Assert.Equal($"{total - 1}/{total}", scene.Game._uiRoot.enemyCount_label.text);
        EnemyColor last = Assert.Single(scene.Enemies._enemys);
        // Killing the same enemy twice must still clear only once, so the wave rises by one.
        Kill(last);
        Kill(last);
        Assert.False(scene.Game.isPlay);
        Assert.Equal(wave + 1, scene.Game.wave);
    }

    [Fact]
    public void EveryFifthWaveSpawnsItsRow()
    {
        BattleScene scene = Start(25);
        scene.Run(1f);

        // Wave 25 spawns a row of three at x -100, 0 and 100, each at y 600 with type 3 and 8400
        // hp.
        Assert.Equal(new float[] { -100, 0, 100 }, scene.Enemies._enemys.Select(e => e.transform.localPosition.x));
        Assert.All(scene.Enemies._enemys, e => Assert.Equal((600f, 3, 8400), (e.transform.localPosition.y, e.type, e.hp)));
        Assert.Equal("0/3", scene.Game._uiRoot.enemyCount_label.text);
    }

    [Fact]
    public void BossWaveShowsBannerThenBarAndTheBossDeathClearsAtOnce()
    {
        BattleScene scene = Start(10);
        UIManager ui = scene.Game._uiRoot;
        // The banner shows at once and is gone by 2.1 s. The boss then stands alone at y 640 with
        // 6160 hp, matching the label and BossMaxHp.
        Assert.True(ui.bossBanner.activeSelf);
        scene.Run(2.1f);

        Assert.False(ui.bossBanner.activeSelf);
        EnemyColor boss = Assert.Single(scene.Enemies._enemys);
        Assert.True(boss.isBoss);
        Assert.Equal((6160, "6160", 6160), (boss.hp, ui.bossHp_label.text, scene.Enemies.BossMaxHp));
        Assert.True(ui.bossBar.gameObject.activeSelf);
        Assert.Equal(640, boss.transform.localPosition.y);

        scene.Run(10f);
        // Other enemies keep spawning during the boss wave. A hit lowers both the bar and the
        // label.
        Assert.True(scene.Enemies._enemys.Count > 1);
        boss.GetAttack(C.red, true, 0);
        Assert.True(boss.hp < 6160 && ui.bossBar.fillAmount < 1);
        Assert.Equal(boss.hp.ToString(), ui.bossHp_label.text);
        // Killing the boss clears at once: every enemy is removed, the bar hides and boss_dead
        // plays.
        Kill(boss);
        Assert.False(ui.bossBar.gameObject.activeSelf);
        Assert.Empty(scene.Enemies._enemys);
        Assert.False(boss.gameObject.activeSelf);
        Assert.Equal((false, 11), (scene.Game.isPlay, scene.Game.wave));
        Assert.Equal("boss_dead", scene.Game.GetComponent<AudioSource>().lastClip.name);
    }

    [Fact]
    public void AllDestroyAndResetFreeEnemiesWithoutAClear()
    {
        BattleScene scene = Start(1);
        scene.Run(1f);
        EnemyColor first = scene.Enemies._enemys[0];
        int count = scene.Enemies._enemys.Count;

        // ResetEnemy frees an enemy without counting a kill, so the label stays at 0/20.
        scene.Enemies.ResetEnemy(first);
        Assert.False(first.gameObject.activeSelf);
        Assert.Equal(count - 1, scene.Enemies._enemys.Count);
        Assert.Equal("0/20", scene.Game._uiRoot.enemyCount_label.text);

        EnemyColor[] rest = scene.Enemies._enemys.ToArray();
        // AllDestroyEnemy empties the list and deactivates all enemies without a clear.
        scene.Enemies.AllDestroyEnemy();
        Assert.Empty(scene.Enemies._enemys);
        Assert.All(rest, e => Assert.False(e.gameObject.activeSelf));
        Assert.True(scene.Game.isPlay);
        Assert.Equal(1, scene.Game.wave);
    }

    [Fact]
    public void EnemyWarningShowsOnlyOutsideBossWaves()
    {
        BattleScene scene = Helpers.Ready();
        // Wave 10 is a boss wave and shows no warnings. Wave 3 shows some, and they are gone by
        // 1.1 s.
        scene.Game.wave = 10;
        scene.Enemies.EnemyWarning();
        Assert.DoesNotContain(scene.Enemies._StartTrans, way => way.WarningObj.activeSelf);

        scene.Game.wave = 3;
        scene.Enemies.EnemyWarning();
        Assert.Contains(scene.Enemies._StartTrans, way => way.WarningObj.activeSelf);
        scene.Run(1.1f);
        Assert.DoesNotContain(scene.Enemies._StartTrans, way => way.WarningObj.activeSelf);
    }

    [Fact]
    public void TargetingFindsTheNearestEnemies()
    {
        BattleScene scene = Helpers.Ready();
        EnemyManager enemies = scene.Enemies;
        // With a null argument, or before any enemy is listed, the game's transform is returned.
        // Pooled enemies only count once they are in _enemys.
        Assert.Same(scene.Game.transform, enemies.StraightAttack(null));
        EnemyColor a = Helpers.Enemy(scene, 0, 0), b = Helpers.Enemy(scene, 100, 0), c = Helpers.Enemy(scene, 400, 0);
        Assert.Same(scene.Game.transform, enemies.StraightAttack(a.transform));
        enemies._enemys.AddRange(new[] { a, b, c });

        // From a, the nearest is b at 100. From b, it is a at 100 rather than c at 300.
        Assert.Same(b.transform, enemies.StraightAttack(a.transform));
        Assert.Same(a.transform, enemies.StraightAttack(b.transform));
        Assert.Same(c.transform, enemies.GetEnemyFromPlayer(new Vector3(0.5f, 0)));
        // GetEnemy returns a listed enemy's own transform, and null for a player.
        Assert.Same(b.transform, enemies.GetEnemy(b.transform));
        Assert.Null(enemies.GetEnemy(scene.Players[0].transform));

        a._targetTrans = b._targetTrans = scene.Players[0].transform;
        c._targetTrans = scene.Players[1].transform;
        // Once player 0 is dead, ReTargetting moves every enemy onto player 1, including those
        // that already pointed there.
        scene.Players[0].isLive = false;
        enemies.ReTargetting(scene.Players[0]);
        Assert.All(enemies._enemys, e => Assert.Same(scene.Players[1].transform, e._targetTrans));
    }
}
