using UnityEngine;
using Xunit;

public class WaveTests
{
    [Fact]
    public void Wave1ShotThroughAttackTypeEndsInGameClear()
    {
        BattleScene scene = BattleScene.Build();
        GameManager game = scene.Game;
        scene.Run(0.1f);
        game.isPlay = true;
        scene.Enemies.GameStart();
        Assert.Equal("0/20", game._uiRoot.enemyCount_label.text);

        for (int shot = 0; shot < 200 && game.isPlay; shot++)
        {
            Transform target = scene.Enemies.GetEnemyFromPlayer(Vector3.zero);
            if (target != null)
                game.Battle_Action.AttackType(target.GetComponent<EnemyColor>(), target.position, GameManager.BulletColor.red, "Circle");
            scene.Run(0.25f);
        }

        Assert.Equal("20/20", game._uiRoot.enemyCount_label.text);
        Assert.False(game.isPlay);
        Assert.Equal(2, game.wave);
    }
}
