// Stands in for NGUI's UIWidget, the base of every drawn widget: depth, colour and alpha kept as data for the headless screen.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int depth;

    public Color color = Color.white;

    /// <summary>The alpha is the colour's alpha.</summary>
    public float alpha
    {
        get { return color.a; }
        set { color = new Color(color.r, color.g, color.b, value); }
    }

    /// <summary>Nothing is cached for drawing here: the screen reads the fields as they are.</summary>
    public void MarkAsChanged()
    {
    }

    /// <summary>Nothing to rebuild here, for the reason given at MarkAsChanged.</summary>
    public void Update()
    {
    }

    /// <summary>Snaps the widget to whole pixels: position and size are rounded.</summary>
    public void MakePixelPerfect()
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(Round(p.x), Round(p.y), p.z);
        Vector3 s = transform.localScale;
        transform.localScale = new Vector3(Round(s.x), Round(s.y), s.z);
    }

    private static float Round(float v)
    {
        return (float)System.Math.Round(v, System.MidpointRounding.AwayFromZero);
    }
}
