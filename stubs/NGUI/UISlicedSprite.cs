// Stands in for NGUI's UISlicedSprite: a sprite drawn nine-sliced.
public class UISlicedSprite : UISprite
{
    public UISlicedSprite()
    {
        type = Type.Sliced;
    }
}
