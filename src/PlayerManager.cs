using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Colour levels, the price of a new unit and the players on the field.
/// </summary>
public class PlayerManager : MonoBehaviour
{
    public int red_lv = 1;
    public int yellow_lv = 1;
    public int green_lv = 1;
    public int blue_lv = 1;

    public int createNeedMoney;
    public List<Player> Players = new List<Player>();

    public int Get_Level(GameManager.BulletColor color)
    {
        switch (color)
        {
            case GameManager.BulletColor.red:
                return red_lv;
            case GameManager.BulletColor.yellow:
                return yellow_lv;
            case GameManager.BulletColor.green:
                return green_lv;
            case GameManager.BulletColor.blue:
                return blue_lv;
        }
        return 0;
    }

    public int GetCreateNeedMoney()
    {
        return createNeedMoney;
    }

    /// <summary>
    /// The nearest live player to the given transform, or null when none lives.
    /// </summary>
    public Transform ClosePlayer(Transform from)
    {
        Transform close = null;
        float shortDist = float.MaxValue;
        foreach (Player _player in Players)
        {
            float dist = Vector2.Distance(_player.transform.position, from.position);
            if (_player.isLive && dist < shortDist)
            {
                shortDist = dist;
                close = _player.transform;
            }
        }
        return close;
    }
}
