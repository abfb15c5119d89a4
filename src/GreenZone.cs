/*
 * Damage area placed by Green_Poison. Enemies entering its trigger are tracked in ZoneInEnemts and
 * removed when they leave. Enabling it restarts E_GreenZone, which each frame sets the collider
 * radius to half the sprite width. It pulses a green hit on every tracked enemy whenever
 * SkillActiveTime, which runs at three times game-speed-scaled time, passes 1. After the fourth
 * pulse, or once play stops, it deactivates, and OnDisable then clears the list and recentres the
 * object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GreenZone : MonoBehaviour
{
    public int levelCount;
    public UISprite _sprite;
    public CircleCollider2D col;
    public List<EnemyColor> ZoneInEnemts = new List<EnemyColor>();

    void OnEnable()
    {
        StopAllCoroutines();
        StartCoroutine(E_GreenZone());
    }

    IEnumerator E_GreenZone()
    {
        float rateTime = 0;
        float SkillActiveTime = 0;
        int attackCount = 0;
        bool isActive = true;
        while (isActive.Equals(true))
        {
            yield return null;

            // Width is an int, so the halving truncates: width 71 gives radius 35.
            col.radius = _sprite.width / 2;

            rateTime = rateTime + Time.deltaTime * Singleton<GameManager>.Instance.GameSpeed;
            SkillActiveTime = SkillActiveTime + Time.deltaTime * Singleton<GameManager>.Instance.GameSpeed * 3;

            // A pulse needs a little over a third of a scaled second, so GameSpeed 1 gives four
            // pulses in roughly 1.33 seconds.
            if (SkillActiveTime > 1)
            {                
                SkillActiveTime = 0;
                attackCount++;
                if (ZoneInEnemts.Count > 0)
                {
                    for(int i = 0; i < ZoneInEnemts.Count;i++)
                    {
                        ZoneInEnemts[i].GetAttack(GameManager.BulletColor.green, true, levelCount);
                    }
                }
            }


            if (attackCount > 3)
            {
                isActive = false;
            }
            if (SkillActiveTime > 3)
            {
                isActive = false;
            }
            if (Singleton<GameManager>.Instance.isPlay == false)
            {
                isActive = false;
            }

        }

        this.gameObject.SetActive(false);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<EnemyColor>())
        {
            EnemyColor _enemyClosed = other.GetComponent<EnemyColor>();
            // Each enemy is tracked at most once, so a pulse hits it only once however often its
            // trigger fires.
            if (ZoneInEnemts.Contains(_enemyClosed).Equals(false))
            {
                ZoneInEnemts.Add(_enemyClosed);
            }
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.GetComponent<EnemyColor>())
        {
            EnemyColor _enemyClosed = other.GetComponent<EnemyColor>();
            if (ZoneInEnemts.Contains(_enemyClosed).Equals(true))
            {
                ZoneInEnemts.Remove(_enemyClosed);
            }
        }
    }

    void OnDisable()
    {
        ZoneInEnemts.Clear();
        this.gameObject.transform.localPosition = Vector3.zero;
    }
}
