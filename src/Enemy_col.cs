/*
 * Hands targets to soldiers. When a collider tagged as a soldier enters or stays in this trigger
 * and its SoldierColor has no target, the soldier gets this enemy's parent EnemyColor transform.
 * The stay handler repeats the check, so a soldier whose target is cleared while it still overlaps
 * picks this enemy up.
 */
using UnityEngine;

    public class Enemy_col : MonoBehaviour {
    private EnemyColor _enemyColor;

    void Awake()
    {
        _enemyColor = GetComponentInParent<EnemyColor>();
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col != null && col.tag == Shared.SoldierColor())
        {
            if (col.GetComponent<SoldierColor>() != null)
            {
                SoldierColor _SoldierColor = col.GetComponent<SoldierColor>();
                if (_SoldierColor.TargetTrans == null)
                {
                    _SoldierColor.TargetTrans = _enemyColor.transform;
                }
            }
        }
    }

    void OnTriggerStay2D(Collider2D col)
    {
        if (col != null && col.tag == Shared.SoldierColor())
        {
            if (col.GetComponent<SoldierColor>() != null)
            {
                SoldierColor _SoldierColor = col.GetComponent<SoldierColor>();
                if (_SoldierColor.TargetTrans == null)
                {
                    _SoldierColor.TargetTrans = _enemyColor.transform;
                }
            }
        }
    }
}
