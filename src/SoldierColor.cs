using UnityEngine;

/// <summary>
/// A soldier of two combined colours, spawned by a Color_LineCreate.
/// </summary>
public class SoldierColor : MonoBehaviour
{
    public Transform TargetTrans;
    public Color_LineCreate color_Line;
    public GameManager.BulletColor[] myColors;
    // Counts in order red, yellow, blue, green.
    public int[] colorCounts;

    public void SetColor(GameManager.BulletColor[] colors, int[] counts)
    {
        myColors = colors;
        colorCounts = counts;
    }

    /// <summary>
    /// Drops the target and goes back to the pool.
    /// </summary>
    public void Reset()
    {
        TargetTrans = null;
        gameObject.SetActive(false);
    }
}
