using System.Collections;
using UnityEngine;

/// <summary>
/// A spawn point of EnemyManager. Each pattern spawns cycleCount rounds of five enemies, a round a
/// second, and stops when play stops.
/// </summary>
public class CreateEnemy_Way : MonoBehaviour
{
    public bool isCreate;
    public GameObject WarningObj;

    // Gap between the enemies of an on-top row.
    const float onTopDistance = 60f;

    // Shows the warning for one second.
    public void Warning()
    {
        StartCoroutine(E_Warning());
    }

    IEnumerator E_Warning()
    {
        WarningObj.SetActive(true);
        yield return new WaitForSeconds(1f);
        WarningObj.SetActive(false);
    }

    // Five side by side, distance apart.
    public void CreateUnityEnemy(int cycleCount, float distance)
    {
        StartCoroutine(E_CreateEnemy(cycleCount, 0, distance, false));
    }

    // Five at this point, speed seconds apart.
    public void CreateLineEnemy(int cycleCount, float speed)
    {
        StartCoroutine(E_CreateEnemy(cycleCount, speed, 0, false));
    }

    // Five side by side on the top edge, above this point.
    public void CreateOnTopEnemy(int cycleCount)
    {
        StartCoroutine(E_CreateEnemy(cycleCount, 0, onTopDistance, true));
    }

    IEnumerator E_CreateEnemy(int cycleCount, float interval, float distance, bool onTop)
    {
        isCreate = true;
        for (int cycle = 0; cycle < cycleCount; cycle++)
        {
            if (cycle > 0)
            {
                yield return new WaitForSeconds(1f);
            }
            for (int i = 0; i < 5; i++)
            {
                if (!Singleton<GameManager>.Instance.isPlay)
                {
                    isCreate = false;
                    yield break;
                }
                EnemyColor _mNormal = Singleton<EnemyManager>.Instance.CreateEnemyObject();
                _mNormal.hp = Singleton<GameManager>.Instance.Battle_Action.EnemyWaveHp(0);
                _mNormal.isBoss = false;

                _mNormal.transform.position = this.transform.position;
                Vector3 StartPos = _mNormal.transform.localPosition;
                StartPos.x += (i - 2) * distance;
                if (onTop)
                {
                    StartPos.y = Screen.height / 2;
                }
                _mNormal.transform.localPosition = StartPos;
                if (interval > 0)
                {
                    yield return new WaitForSeconds(interval);
                }
            }
        }
        isCreate = false;
    }
}
