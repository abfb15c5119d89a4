/*
 * An enemy takes hits through GetAttack. The damage that BattleAction.GetDamage gives for the
 * colour and level comes off hp, a boss's bar is redrawn, and at zero or below EnemyManager
 * destroys the enemy.
 */
using UnityEngine;

/// <summary>
/// An enemy: its health, and the player it chases.
/// </summary>
public class EnemyColor : MonoBehaviour
{
    public int hp;
    public bool isBoss;
    public int type;
    public UISprite _childSprite;
    public Transform _targetTrans;

    public void GetAttack(GameManager.BulletColor color, bool isOrizin, int levelCount)
    {
        hp -= Singleton<GameManager>.Instance.Battle_Action.GetDamage(color, levelCount);
        if (isBoss)
        {
            Singleton<GameManager>.Instance._uiRoot.BossHpView(hp);
        }
        if (hp <= 0)
        {
            Singleton<EnemyManager>.Instance.DestroyEnemy(this, true);
        }
    }
}
