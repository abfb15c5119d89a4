// Stand-in for NGUI's widgets (UIWidget, UISprite, UILabel, UI2DSprite, UI2DSpriteAnimation):
// they keep what their callers set; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int width = 100;
    public int height = 100;
    public Color color = Color.white;
    public float alpha = 1f;
}

public class UISprite : UIWidget
{
    public string spriteName;
    public float fillAmount = 1f;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UI2DSprite : UIWidget
{
}

/// <summary>While enabled, moves one frame every 1/20 s, back to 0 after the last.</summary>
public class UI2DSpriteAnimation : MonoBehaviour
{
    public Sprite[] frames = new Sprite[0];
    public int frameIndex;
    float elapsed;

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < 1f / 20f || frames.Length == 0)
            return;
        elapsed = 0;
        frameIndex = (frameIndex + 1) % frames.Length;
    }
}
