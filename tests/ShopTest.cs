/*
 * Checks corn purchases. In the real start program the store answers every purchase and restore as
 * failed, so those tests check the logged requests and the messages shown. The in-process test
 * sets Purchasing and calls PurchaseCorns directly to see what a paid pack grants.
 */
using System.Linq;
using Xunit;

public class ShopTest : GameTest
{
    const string Store = "UI Root/Camera/MessageWindow/goldCornsPurchaseWindowPrefab(Clone)/";
    const string OpenStore = "frames 5; click UI Root/Camera/MapView/Bottom/ShopButton; frames 30; click UI Root/Camera/ShopView/CoinsButton; frames 30; ";

    [Fact]
    public void ACornsPackIsAnsweredUnpaidAndGrantsNothing()
    {
        // After the failed purchase the corns label still shows the starting 1000. The chart
        // button then opens the shop view.
        string output = Start(OpenStore + "click " + Store + "CornsTab/PURCHASE_COINS_2000; frames 30; show UI Root/Camera/MessageWindow; "
            + "click " + Store + "CloseButton; frames 30; click UI Root/Camera/ShopView/BackButton; frames 30; show UI Root/Camera/MapView/Top/CornsLabel; "
            + "click UI Root/Camera/MapView/Bottom/ChartButton; frames 30; show UI Root/Camera/ShopView");
        Assert.Contains("ACTIVITY PurchaseItem GPSHCNMi_2000c", output);
        Assert.Contains("PurchaseCorns   callback result=FAIL", output);
        Assert.Contains("Message-Label [label \"购买失败，请检查后重试！\"]", output);
        Assert.Contains("CornsLabel [label \"1000\"]", output);
        Assert.Contains("ShopView\n  CoinsButton", output);
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void ARestoreFindsNothingBought()
    {
        string output = Start(OpenStore + "click " + Store + "OthersTabButton; frames 5; click " + Store + "OthersTab/RestoreButton; frames 40; show UI Root/Camera/MessageWindow");
        Assert.Contains("ACTIVITY RestorePurchase", output);
        Assert.Contains("Message-Label [label \"恢复失败！\"]", output);
    }

    [Fact]
    public void ASecondPurchaseWhileOneIsInProgressIsRefused()
    {
        // The second pack is clicked before any frame runs, while the first request is still
        // pending, so it is refused. After 30 frames the same click is accepted, which makes two
        // purchase requests in all.
        string output = Start("frames 5; click UI Root/Camera/MapView/Top/CoinsButton; frames 30; click " + Store + "CornsTab/PURCHASE_COINS_2000; "
            + "click " + Store + "CornsTab/PURCHASE_COINS_5000; show UI Root/Camera/MessageWindow; frames 30; click " + Store + "CornsTab/PURCHASE_COINS_5000; frames 40");
        Assert.Contains("Message-Label [label \"正在处理上一次购买请求，请稍候！\"]", output);
        Assert.Equal(2, output.Split("ACTIVITY PurchaseItem").Length - 1);
        Assert.Contains("ACTIVITY PurchaseItem GPSHCNMi_5000c", output);
    }

    [Fact]
    public void APaidPackGrantsItsCornsAndBoosters()
    {
        Build();
        Run("frames 5");
        // Purchasing is set as if a request were pending; granting the pack clears it again.
        IAPConnection.GetInstance().Purchasing = true;
        GameEngine.GetInstance().PurchaseCorns("GPSHCNMi_pack1");
        // The starting 1000 corns plus 50000 from the pack.
        Assert.Equal(51000, UserManager.GetInstance().Corns);
        // Select reads the count of boosters 1, 2, 3 and 8 in that order.
        Assert.Equal(new[] { 7, 7, 3, 1 }, new[] { 1, 2, 3, 8 }.Select(PackageManager.GetInstance().GetBoosterNum));
        Assert.False(IAPConnection.GetInstance().Purchasing);
    }
}
