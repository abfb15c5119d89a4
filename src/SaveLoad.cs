using UnityEngine;

/// <summary>
/// Saved purchases and socket upgrades.
/// </summary>
public class SaveLoad : MonoBehaviour
{
    // Set by the no-ads purchase, which is not part of these scripts.
    public bool _isNoADS;

    // Socket bonus percent, one entry per BulletColor (end included).
    public int[] sorketLv = new int[5];

    public int SorketLv(GameManager.BulletColor color)
    {
        return sorketLv[(int)color];
    }
}
