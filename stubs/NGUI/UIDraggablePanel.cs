// Stands in for NGUI's UIDraggablePanel: a drag that UICamera sends to the panel moves it along y by the touch's movement.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
    void OnDrag(Vector2 delta)
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(p.x, p.y + delta.y, p.z);
    }
}
