/// <summary>
/// Handles a click on the action button of the booster description window; write-only properties
/// set up what the click does. Buying with coins charges coinsPrice when the balance allows and
/// adds buyNum boosters of boosterType, otherwise it opens the coin purchase prompt. Using spends a
/// booster for free-continue mode unless that mode is already on.
/// </summary>
public class BoosterDescActionButtonScript : UnityEngine.MonoBehaviour {
    public const int ACTION_TYPE_BUY_COINS = 1;
    public const int ACTION_TYPE_BUY_MONEY = 2;
    public const int ACTION_TYPE_USE = 3;

    private int boosterType = 1;
    private int actionType = ACTION_TYPE_BUY_COINS;
    private int buyNum = 1;
    private int coinsPrice = 300;

    public int BoosterType {
        set {
            this.boosterType = value;
        }
    }
    public int ActionType {
        set {
            this.actionType = value;
        }
    }
    public int BuyNum {
        set {
            this.buyNum = value;
        }
    }
    public int CoinsPrice {
        set {
            this.coinsPrice = value;
        }
    }

    void Start() {

    }

    void Update() {

    }
    /**
	 * 点击
	 * */
    private void OnClick() {

        MusicManager.GetInstance().PlayButtonClickSound();
        // ACTION_TYPE_BUY_MONEY does nothing beyond the click sound.
        switch (this.actionType) {
        case ACTION_TYPE_BUY_COINS:
            // The test is strictly less than, so a balance equal to the price still buys.
            if (UserManager.GetInstance().Corns < this.coinsPrice) {
                MessageWindow.GetInstance().PurchaseGoldCorns(1);

            } else {
                UserManager.GetInstance().UseCorns(this.coinsPrice);
                PackageManager.GetInstance().AddBooster(this.boosterType, this.buyNum);

                MessageWindow.GetInstance().CloseBoosterDescWindow();
                MessageWindow.GetInstance().ShowWarning("购买成功，请点击背包查看物品详情！");
            }
            break;

        //购买金币
        case ACTION_TYPE_BUY_MONEY:
            break;
        //使用
        case ACTION_TYPE_USE:
            // Returns early so a booster is not spent while free-continue mode is already active.
            if (PackageManager.GetInstance().IsFreeContinue) {
                MessageWindow.GetInstance().ShowWarning("你已经是“免费继续”的游戏模式了！");
                return;
            }
            PackageManager.GetInstance().UseBooster(this.boosterType);
            MessageWindow.GetInstance().CloseBoosterDescWindow();
            MessageWindow.GetInstance().ShowWarning("现在你可以免费继续游戏啦！!");
            break;
        }
    }
}
