/*
 * Prepares object pools from PoolList in Start and hands out pooled objects by name. Each getter
 * looks up its pool through T_ObjPoolManager, takes the next object from NewActive and sets its
 * layer, so Start must run before any getter is called.
 */
using System.Collections.Generic;
using UnityEngine;

public class T_GameManager : MonoBehaviour
{
    public List<T_ReadyPoolInfo> PoolList = new List<T_ReadyPoolInfo>();
    /// <summary>
    /// Scratch slot that every getter overwrites; it carries nothing between calls.
    /// </summary>
    T_ObjPool objpool;

    void Start()
    {
        // Each entry's srcName and poolnum ready one pool; the getters below find pools by those
        // names or by Shared names, which must match an entry here.
        for (int i = 0; i < PoolList.Count; i++)
        {
            T_ObjPoolManager.Instance.ReadyPool(PoolList[i].srcName, PoolList[i].poolnum);
        }
    }

    public GameObject GetSoldierColor()
    {
        // These three getters depend on PoolList order in the Inspector, using entries 1, 2 and 3,
        // so the list needs at least four entries.
        objpool = T_ObjPoolManager.Instance.GetPool(PoolList[1].srcName);
        // NewActive hands out slots in turn and wraps to the first after poolNum, reusing the
        // oldest; for the enemy pool it steps past a slot whose EnemyColor is a boss.
        GameObject returnObj = objpool.NewActive(PoolList[1].srcName);
        returnObj.layer = Shared.layerInGame;
        return returnObj;
    }
    public GameObject GetStraightObj()
    {
        objpool = T_ObjPoolManager.Instance.GetPool(PoolList[2].srcName);
        GameObject returnObj = objpool.NewActive(PoolList[2].srcName);
        returnObj.layer = Shared.layerInGame;
        return returnObj;
    }
    public GameObject GetDeadAnim()
    {
        objpool = T_ObjPoolManager.Instance.GetPool(PoolList[3].srcName);
        GameObject returnObj = objpool.NewActive(PoolList[3].srcName);
        returnObj.layer = Shared.layerInGame;
        return returnObj;
    }
    public GameObject GetEnemy()
    {
        // The enemy, soul, skill, zone and effect pools are found by Shared names rather than by
        // list position.
        objpool = T_ObjPoolManager.Instance.GetPool(Shared.Enemy());
        GameObject returnObj = objpool.NewActive(Shared.Enemy());
        returnObj.layer = Shared.layerInGame;
        return returnObj;
    }
    public GameObject GetEnemySoul()
    {
        objpool = T_ObjPoolManager.Instance.GetPool(Shared.EnemySoul());
        // NewActive deactivates soul objects right after activating them, so this getter returns
        // them inactive.
        GameObject returnObj = objpool.NewActive(Shared.EnemySoul());
        returnObj.layer = Shared.layerInGame;
        return returnObj;
    }
    public GameObject GetS_Red()
    {
        objpool = T_ObjPoolManager.Instance.GetPool(Shared.Skill(GameManager.BulletColor.red));
        GameObject returnObj = objpool.NewActive(Shared.Skill(GameManager.BulletColor.red));
        returnObj.layer = Shared.layerInGame;
        return returnObj;
    }
    public GameObject GetS_Yellow()
    {
        objpool = T_ObjPoolManager.Instance.GetPool(Shared.Skill(GameManager.BulletColor.yellow));
        GameObject returnObj = objpool.NewActive(Shared.Skill(GameManager.BulletColor.yellow));
        returnObj.layer = Shared.layerInGame;
        return returnObj;
    }
    public GameObject GetS_Blue()
    {
        objpool = T_ObjPoolManager.Instance.GetPool(Shared.Skill(GameManager.BulletColor.blue));
        GameObject returnObj = objpool.NewActive(Shared.Skill(GameManager.BulletColor.blue));
        returnObj.layer = Shared.layerInGame;
        return returnObj;
    }
    public GameObject GetS_Green()
    {
        objpool = T_ObjPoolManager.Instance.GetPool(Shared.Skill(GameManager.BulletColor.green));
        GameObject returnObj = objpool.NewActive(Shared.Skill(GameManager.BulletColor.green));
        returnObj.layer = Shared.layerInGame;
        return returnObj;
    }
    public GameObject Get_RedZone()
    {
        objpool = T_ObjPoolManager.Instance.GetPool(Shared.RedZone());
        GameObject returnObj = objpool.NewActive(Shared.RedZone());
        returnObj.layer = Shared.layerInGame;
        return returnObj;
    }
    public GameObject Get_GreenZone()
    {
        objpool = T_ObjPoolManager.Instance.GetPool(Shared.GreenZone());
        GameObject returnObj = objpool.NewActive(Shared.GreenZone());
        returnObj.layer = Shared.layerInGame;
        return returnObj;
    }
    public GameObject Get_Lightning()
    {
        objpool = T_ObjPoolManager.Instance.GetPool(Shared.Lightining());
        GameObject returnObj = objpool.NewActive(Shared.Lightining());
        returnObj.layer = Shared.layerInGame;
        return returnObj;
    }
    public GameObject Get_Healing()
    {
        objpool = T_ObjPoolManager.Instance.GetPool(Shared.Healing());
        GameObject returnObj = objpool.NewActive(Shared.Healing());
        returnObj.layer = Shared.layerInGame;
        return returnObj;
    }
    public GameObject Get_PlayerDead()
    {
        objpool = T_ObjPoolManager.Instance.GetPool(Shared.PlayerDead());
        GameObject returnObj = objpool.NewActive(Shared.PlayerDead());
        // Player death, double unit and boss effect objects go to the UI layer; every other getter
        // uses the in-game layer.
        returnObj.layer = Shared.layerUI;
        return returnObj;
    }
    public GameObject Get_DoubleUnit()
    {
        objpool = T_ObjPoolManager.Instance.GetPool(Shared.DoubleUnit());
        GameObject returnObj = objpool.NewActive(Shared.DoubleUnit());
        returnObj.layer = Shared.layerUI;
        return returnObj;
    }
    public GameObject Get_bossCreateEffect()
    {
        objpool = T_ObjPoolManager.Instance.GetPool(Shared.bossCreateEffect());
        GameObject returnObj = objpool.NewActive(Shared.bossCreateEffect());
        returnObj.layer = Shared.layerUI;
        return returnObj;
    }
    void OnDestroy()
    {
        Debug.Log("T_GameManager OnDestroy");
    }
}
