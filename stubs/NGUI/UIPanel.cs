// Stands in for NGUI's UIPanel: the group of widgets drawn together, clipped to clipRange (centre x, y, width, height).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public Vector4 clipRange;
}
