using UnityEngine;

/// <summary>
/// Gives the live T of the scene; the kept one is looked up again once it has been destroyed.
/// </summary>
public class Singleton<T> where T : MonoBehaviour
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = Object.FindObjectOfType<T>();
            }
            return instance;
        }
    }
}
