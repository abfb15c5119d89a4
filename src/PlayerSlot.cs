using UnityEngine;

public class PlayerSlot : MonoBehaviour
{
    public Player player;

    // Null while the slot is empty.
    public Player GetPlayer()
    {
        return player;
    }
}
