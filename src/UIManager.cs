using UnityEngine;

/// <summary>
/// The battle's labels, the boss banner and the boss health bar.
/// </summary>
public class UIManager : MonoBehaviour
{
    public UILabel enemyCount_label;
    public GameObject bossBanner;
    public UISprite bossBar;
    public UILabel bossHp_label;

    public void BossEffect(bool isShow)
    {
        bossBanner.SetActive(isShow);
    }

    // Called once BossMaxHp is set, so the bar starts full.
    public void BossProgressBar(int maxHp)
    {
        BossHpView(maxHp);
    }

    // Shows the boss's hp; the bar hides once the hp is gone.
    public void BossHpView(int hp)
    {
        bossBar.gameObject.SetActive(hp > 0);
        bossBar.fillAmount = (float)hp / Singleton<EnemyManager>.Instance.BossMaxHp;
        bossHp_label.text = hp.ToString();
    }
}
