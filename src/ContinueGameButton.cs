/*
 * Decides what the continue click costs. It is free when no stage has been reached or a free
 * continue is available. Otherwise it costs 500 corns, and a purchase window opens instead when
 * the player holds fewer than 500.
 */
using UnityEngine;

public class ContinueGameButton : MonoBehaviour
{

    void Start()
    {
    }

    void Update()
    {
    }

    void OnClick()
    {
        // Continue with no stage played, like if players quit in the first area - do not count corns.
        if (StageManager.HighestStage <= 0)
        {
            MusicManager.GetInstance().PlayButtonClickSound();
            UIManager.GetInstance().ShowView(UIManager.VIEW_MAP);
        }
        else if (PackageManager.GetInstance().IsFreeContinue)
        {
            MusicManager.GetInstance().PlaySE(19, 100, 2);
            UIManager.GetInstance().ShowView(UIManager.VIEW_MAP);
        }
        else if (UserManager.GetInstance().Corns < 500)
        {
            MusicManager.GetInstance().PlayButtonClickSound();
            MessageWindow.GetInstance().PurchaseGoldCorns(1);
        }
        else
        {
            UserManager.GetInstance().UseCorns(500);
            MusicManager.GetInstance().PlaySE(19, 100, 2);
            UIManager.GetInstance().ShowView(UIManager.VIEW_MAP);
            // Only this paid branch reports to Umeng analytics, after the view has been switched.
            Umeng.GA.Use("Continue", 1, 500d);
        }
    }
}
