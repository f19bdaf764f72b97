using UnityEngine;

/// <summary>
/// Options button.
/// </summary>
public class OptionsButton : MonoBehaviour
{
    void OnClick()
    {
    }
}
