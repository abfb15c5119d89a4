using UnityEngine;

public class Player : MonoBehaviour
{
    public GameManager.BulletColor myColor;
    public bool isLive = true;
    // True while the player is being dragged to another slot.
    public bool DragTarget;
}
