// Stands in for NGUI's UITexture: a widget showing a texture, through its material when it has one.
using UnityEngine;

public class UITexture : UIWidget
{
    public Material material;

    private Texture _texture;

    public Texture mainTexture
    {
        get { return material != null ? material.mainTexture : _texture; }
        set
        {
            if (material != null) material.mainTexture = value;
            else _texture = value;
        }
    }
}
