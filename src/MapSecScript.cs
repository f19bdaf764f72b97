/*
 * On every press release, tells MapPanel to recompute which stage markers are visible.
 */
using UnityEngine;

public class MapSecScript : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    void OnPress(bool press)
    {
        if (!press)
        {
            MapPanel.GetInstance().UpdateStageVisibility();
        }
    }
}
