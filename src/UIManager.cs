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

    public void BossProgressBar(int maxHp)
    {
        bossBar.gameObject.SetActive(true);
        bossBar.fillAmount = 1;
        bossHp_label.text = maxHp.ToString();
    }

    // Shows the boss's hp after a hit; the bar hides once the hp is gone.
    public void BossHpView(int hp)
    {
        bossBar.gameObject.SetActive(hp > 0);
        bossBar.fillAmount = (float)hp / Singleton<EnemyManager>.Instance.BossMaxHp;
        bossHp_label.text = hp.ToString();
    }
}
