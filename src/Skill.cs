using UnityEngine;

/// <summary>
/// Shared base for coloured skills; isOrizin tells the enemy whether the hit came from SkillAbility
/// (true) or SkillServe (false).
/// </summary>
public class Skill : MonoBehaviour {

    public float range;
    public float lifeTime;
    public bool isOrizin;

    public int gridCount;
    public int levelCount;

    public AudioSource _audioSource;

    public virtual void SkillAbility(int gridCount)
    {
    }
    public virtual void SkillServe(int gridCount)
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
