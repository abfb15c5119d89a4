using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps one T_ObjPool per prefab name, each on a child of this object.
/// </summary>
public class T_ObjPoolManager : MonoBehaviour
{
    public static T_ObjPoolManager Instance;
    Dictionary<string, T_ObjPool> pools = new Dictionary<string, T_ObjPool>();

    void Awake()
    {
        Instance = this;
    }

    public void ReadyPool(string srcName, int poolnum)
    {
        GameObject poolObj = new GameObject(srcName);
        poolObj.transform.parent = this.transform;
        T_ObjPool pool = poolObj.AddComponent<T_ObjPool>();
        pool.ReadyPool(Resources.Load<GameObject>(srcName), poolnum);
        pools[srcName] = pool;
    }

    public T_ObjPool GetPool(string srcName)
    {
        return pools[srcName];
    }
}
