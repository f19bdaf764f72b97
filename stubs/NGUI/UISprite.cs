// Stands in for NGUI's UISprite: a widget showing a named sprite of an atlas, optionally filled.
public class UISprite : UIWidget
{
    public enum Type { Simple, Sliced, Filled }

    public string spriteName;

    public Type type = Type.Simple;

    private float _fillAmount = 1f;

    /// <summary>Share of a filled sprite that is shown, kept within 0..1.</summary>
    public float fillAmount
    {
        get { return _fillAmount; }
        set { _fillAmount = value < 0f ? 0f : (value > 1f ? 1f : value); }
    }
}
