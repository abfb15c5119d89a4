using UnityEngine;

/// <summary>
/// Scenes for the tests, built by the example's scene class with its first frames run, so the
/// pools are ready.
/// </summary>
static class Helpers
{
    public static BattleScene Ready(bool isPlay = false, GameManager.BulletColor up = GameManager.BulletColor.red,
        GameManager.BulletColor down = GameManager.BulletColor.yellow)
    {
        Random.InitState(7);
        BattleScene scene = BattleScene.Build(up, down);
        scene.Run(0.1f);
        scene.Game.isPlay = isPlay;
        return scene;
    }

    /// <summary>An enemy from the pool at a position in the root's pixels, not counted in a wave.</summary>
    public static EnemyColor Enemy(BattleScene scene, float x, float y, int hp = 1000)
    {
        EnemyColor enemy = scene.Game.pool_bundle.GetEnemy().GetComponent<EnemyColor>();
        enemy.transform.localScale = Vector3.one;
        enemy.transform.localPosition = new Vector3(x, y);
        enemy.hp = hp;
        return enemy;
    }

    /// <summary>The active objects of a pool that hold a T.</summary>
    public static T[] Active<T>(string pool) => T_ObjPoolManager.Instance.GetPool(pool).GetComponentsInChildren<T>();
}
