using UnityEngine;

public class T_ObjPool : MonoBehaviour
{
    public GameObject srcObj;
    public int poolNum = 100;
	public int activeCount;
    /// <summary>
    /// A ring buffer of preallocated instances. Nothing is ever returned to it; slots are reused in
    /// order.
    /// </summary>
    GameObject[] poolingObjs;

    void Awake()
    {
        this.transform.position = Vector3.zero;
        this.transform.rotation = Quaternion.identity;
        this.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    /**
     * 미리 ObjectPool 만들주기
     */
    public void ReadyPool(GameObject srcObj, int poolNum)
    {
        this.srcObj = srcObj;
        this.poolNum = poolNum;
        // Replaces any previous array, and earlier instances stay parented under this object.
        poolingObjs = new GameObject[this.poolNum];

        for (int i = 0; i < poolNum; i++)
        {
            GameObject Obj = Instantiate(this.srcObj, Vector3.zero, Quaternion.identity);
            Obj.SetActive(false);
            // Parenting under the pool keeps the instances together, and this transform was reset
            // in Awake.
            Obj.transform.parent = this.gameObject.transform;
            poolingObjs[i] = Obj;
        }
    }

    /**
     * 미리 만든 Objectpool에서 오브젝트 리턴
     * play모드에 따라 정말 오브젝트가 부족할 가능성 있음
     * 서로 같은 리소스 참조로 인해 파괴는 전혀 걱정안해도됨 이벤트 x, 파괴 x
     * 
     */
    public GameObject NewActive(string itemName)
    {
		if (itemName == Shared.Enemy())
		{
			// A live boss in the next enemy slot is skipped once so it is not recycled; a second
			// boss in the following slot would still be reused.
			EnemyColor _Ec = poolingObjs[activeCount].GetComponent<EnemyColor>();
			if (_Ec.isBoss)
			{
				activeCount++;
				if (activeCount >= poolNum)
				{
					activeCount = 0;
				}
			}
		}
        GameObject activeObj = poolingObjs[activeCount];
        activeObj.SetActive(true);
        if (itemName == Shared.EnemySoul())
        {
            // Souls are handed out inactive, so the caller has to activate them after positioning.
            activeObj.SetActive(false);
        }
        // The cursor wraps, so with more than poolNum objects in play the oldest active instance
        // is taken and reset by its new owner.
        activeCount++;
        if (activeCount >= poolNum)
        {
            // 비지 않는 것들 중에 가장 오래된 것이 움직인다고 가정
            activeCount = 0;
        }

        return activeObj;
    }
}
