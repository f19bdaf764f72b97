// Stands in for NGUI's UILabel: a widget showing a text.
public class UILabel : UIWidget
{
    public enum Effect { None, Shadow }

    public string text = string.Empty;

    public Effect effectStyle = Effect.None;
}
