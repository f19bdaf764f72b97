// Stands in for NGUI's UIRoot: the top of the UI, whose height in virtual pixels is manualHeight.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;
}
