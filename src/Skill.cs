using UnityEngine;

/// <summary>
/// Shared base for coloured skills; isOrizin tells the enemy whether the hit came from SKillAbility
/// (true) or SKillServe (false).
/// </summary>
public class Skill : MonoBehaviour {

    public float range;
    public float lifeTime;
    public bool isOrizin;

    public int gridCount;
    public int levelCount;

    public AudioSource _audioSource;

    public virtual void SKillAbility(int gridCount)
    {
    }
    public virtual void SKillServe(int gridCount)
    {
    }

    /// <summary>
    /// Resets the position so a pooled skill restarts at its parent.
    /// </summary>
    private void OnDisable()
    {
        this.transform.localPosition = Vector3.zero;
    }
}
