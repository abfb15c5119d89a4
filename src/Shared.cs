/*
 * Pool and tag names come from methods returning fixed strings, so a prefab, its pool and its tag
 * share one spelling. The colour helpers map each BulletColor to a tint, a sprite name and a size.
 */
using UnityEngine;

/// <summary>
/// Names that are both pool names and tags, the layers, and each colour's tint and icon.
/// </summary>
public static class Shared
{
    /// <summary>
    /// In Unity, layer 5 is the built-in UI layer and 8 is the first user layer.
    /// </summary>
    public static int layerUI = 5;
    public static int layerInGame = 8;

    public static string Enemy() { return "Enemy"; }
    public static string SoldierColor() { return "SoldierColor"; }
    public static string EnemySoul() { return "EnemySoul"; }
    /// <summary>
    /// Adds the enum name to "Skill_": blue gives "Skill_blue", and end gives "Skill_end".
    /// </summary>
    public static string Skill(GameManager.BulletColor color) { return "Skill_" + color; }
    public static string RedZone() { return "RedZone"; }
    public static string GreenZone() { return "GreenZone"; }
    public static string Lightining() { return "Lightining"; }
    public static string Healing() { return "Healing"; }
    public static string PlayerDead() { return "PlayerDead"; }
    public static string DoubleUnit() { return "DoubleUnit"; }
    public static string bossCreateEffect() { return "bossCreateEffect"; }

    public static Color GetColor(GameManager.BulletColor color)
    {
        switch (color)
        {
            case GameManager.BulletColor.red:
                return Color.red;
            case GameManager.BulletColor.yellow:
                return Color.yellow;
            case GameManager.BulletColor.green:
                return Color.green;
            case GameManager.BulletColor.blue:
                return Color.blue;
        }
        // end, or any other value outside the four colours, gives white.
        return Color.white;
    }

    // "red", "yellow", ...
    public static string GetColorSpriteName(GameManager.BulletColor color)
    {
        return color.ToString();
    }

    public static Vector2 GetColorSpriteSize(GameManager.BulletColor color)
    {
        // Every colour gets the same 70 by 70 size.
        return new Vector2(70, 70);
    }
}
