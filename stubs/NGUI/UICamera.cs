// Stands in for NGUI's UICamera touch dispatch: a press, a drag and a release are sent to the touched object as NGUI sends them.
using UnityEngine;

public static class UICamera
{
    public static void Press(GameObject go, bool pressed)
    {
        go.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);
    }

    public static void Drag(GameObject go, Vector2 delta)
    {
        go.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
    }
}
