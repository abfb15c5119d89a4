using UnityEngine;

/// <summary>
/// Holds the battle's managers and state: whether a wave is being played, its number, speed and
/// money.
/// </summary>
public class GameManager : MonoBehaviour
{
    // end: no colour
    public enum BulletColor { red, yellow, green, blue, end }

    public PlayerManager PM;
    public SaveLoad SL;
    public SoundManager SoundManager;
    public BattleAction Battle_Action;
    public T_GameManager pool_bundle;
    public UIManager _uiRoot;

    public bool isPlay;
    public float GameSpeed = 1;
    public int wave = 1;
    public int money;

    /// <summary>
    /// The wave is won: play stops and the next wave comes up.
    /// </summary>
    public void GameClear()
    {
        isPlay = false;
        wave++;
    }

    public void EnemyDeadCountView(int dead, int total)
    {
        _uiRoot.enemyCount_label.text = string.Format("{0}/{1}", dead, total);
    }

    // 1500 -> "1,500"
    public static string getCommaPrice(int price)
    {
        return string.Format("{0:#,0}", price);
    }
}
