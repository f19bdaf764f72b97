/*
 * Restarts the current stage from the pause menu for 500 corns, or for free when PackageManager
 * reports a free continue. Without enough corns it opens the gold-corn purchase window instead. A
 * restart closes the pause and failure windows, charges and records the spend, rebuilds the stage
 * and shows the game view.
 */
using UnityEngine;

public class PauseRestartButton : MonoBehaviour
{

    public PauseRestartButton()
	{
    }

    void OnClick()
    {
        if (!PackageManager.GetInstance().IsFreeContinue && UserManager.GetInstance().Corns < 500)
        {
            //弹出黄金玉米购买界面 与 通知购买按钮
            MusicManager.GetInstance().PlayButtonClickSound();
            MessageWindow.GetInstance().PurchaseGoldCorns(1);
        }
        else
        {
            MessageWindow.GetInstance().ClosePauseWindow();
            MessageWindow.GetInstance().StageFailedClose();
            MusicManager.GetInstance().PlaySE(19, 100, 2);
            if (PackageManager.GetInstance().IsFreeContinue == false)
            {
                UserManager.GetInstance().UseCorns(500);
                Umeng.GA.Use("Continue", 1, 500);
            }

            // The running game is torn down before the stage data for UserManager's current stage
            // is re-initialised and the panels are refreshed.
            GameEngine.GetInstance().GameDestroy();
            StageManager.GetInstance().ReInitStageData(UserManager.GetInstance().Stage);
            StageDescPanel.GetInstance().PanelPreload();
            StageTargetObj.GetInstance().UpdateTarget();
            UIManager.GetInstance().ShowView(UIManager.VIEW_GAME);

            //关卡界面广告
            AdBannerManager.GetInstance().ShowInterstitialAD();
        }
    }
}
