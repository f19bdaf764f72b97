using UnityEngine;

public class ShopViewButton : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnClick()
    {
        UIManager.GetInstance().ShowView(5);
    }
}
