// Stands in for NGUI's UIFilledSprite: a sprite drawn filled up to its fillAmount.
public class UIFilledSprite : UISprite
{
    public UIFilledSprite()
    {
        type = Type.Filled;
    }
}
