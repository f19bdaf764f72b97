// Stands in for NGUI's UICamera touch dispatch: a press, release and click are sent to the touched object as NGUI sends them.
using UnityEngine;

public static class UICamera
{
    public static void Press(GameObject go, bool pressed)
    {
        go.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);
    }

    public static void Click(GameObject go)
    {
        Press(go, true);
        Press(go, false);
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }
}
