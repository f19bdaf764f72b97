/*
 * Configures a booster detail popup: Start finds its child widgets by name, then a switch on
 * boosterType fills in the icon, description, tip text, button caption, coin price and the
 * settings of the attached BoosterDescActionButtonScript. The hammer, drill, bomb and hourglass
 * cases always show a layout for buying a pack of three. Each timed continue type instead checks
 * PackageManager stock once and shows either a use layout or a layout for buying one. Update then
 * rewrites only the count label every frame, so the stock number stays current while the layout
 * chosen in Start does not change. BoosterType has to be assigned before Start runs for the layout
 * to match the type.
 */
using UnityEngine;

public class BoosterDescWindow : MonoBehaviour {
	/// <summary>
	/// Widget references, all filled by name lookups in Start and used afterwards without null
	/// checks.
	/// </summary>
	private GameObject iconObj;
	private UISprite iconSprite;
	private UILabel boosterNumLabel;
	private UILabel boosterTimeLabel;
	private UILabel descLabel;
	private UILabel actionButtonLabel;
	private UILabel buyCountLabel;
	private UILabel buttonTipsLabel;
	private GameObject actionButton;
	private GameObject priceObj;
	private UISprite coinsIcon;
	private UILabel priceLabel;
	/// <summary>
	/// Receives the action type, booster type, amount and coin price picked in Start; every case
	/// branch of the switch writes all four of its properties.
	/// </summary>
	private BoosterDescActionButtonScript actionButtonScript;

	//商品类型
	private int boosterType = BoosterManager.BOOSTER_TYPE_HAMER;

	/// <summary>
	/// Write-only. Start reads the value once to build the layout, and Update reads it every frame
	/// for the count. A value assigned after Start therefore changes the count label but not the
	/// texts, prices or button settings. If it is never assigned, the hammer layout is used.
	/// </summary>
	public int BoosterType {
		set {
			this.boosterType = value;
		}
	}

	// Use this for initialization
	void Start () {
		// Each lookup uses an exact child name under this object, the icon object, the action
		// button or the price object. If a child is missing, FindChild returns null and the next
		// member access throws, ending Start before any text is set.
		iconObj = transform.FindChild ("boosterIcon").gameObject;
		iconSprite = iconObj.transform.FindChild("icon").GetComponent(typeof(UISprite)) as UISprite;
		boosterNumLabel = iconObj.transform.FindChild("bNum").GetComponent(typeof(UILabel)) as UILabel;
		boosterTimeLabel = iconObj.transform.FindChild("timeLabel").GetComponent(typeof(UILabel)) as UILabel;
		descLabel = transform.FindChild ("Message-Label").GetComponent(typeof(UILabel)) as UILabel;
		buyCountLabel = transform.FindChild ("buyCountLabel").GetComponent(typeof(UILabel)) as UILabel;
		buttonTipsLabel = transform.FindChild ("buttonTipsLabel").GetComponent(typeof(UILabel)) as UILabel;
		actionButton = transform.FindChild ("ActionButton").gameObject;
		actionButtonLabel = actionButton.transform.FindChild("Label").GetComponent(typeof(UILabel)) as UILabel;
		// The button script sits on the ActionButton object itself; if the component is absent,
		// the as-cast leaves actionButtonScript null and the first write to it in the switch
		// throws.
		actionButtonScript = actionButton.GetComponent (typeof(BoosterDescActionButtonScript)) as BoosterDescActionButtonScript;
		priceObj = actionButton.transform.FindChild ("PriceObj").gameObject;
		coinsIcon = priceObj.transform.FindChild ("coinsIcon").GetComponent(typeof(UISprite)) as UISprite;
		priceLabel = priceObj.transform.FindChild ("priceLabel").GetComponent(typeof(UILabel)) as UILabel;

		// A value matching no case leaves every widget and the button script as they were before
		// Start, while Update still shows that type's stock count.
		switch (boosterType) {
		// The hammer, drill, bomb and hourglass cases differ only in sprite name, description and
		// price (600, 900, 900, 360). Each hides the time label, shows "+3" and gives the button
		// script BuyNum 3 and a CoinsPrice equal to the displayed price. A price change must
		// therefore be made in both priceLabel and CoinsPrice.
		case BoosterManager.BOOSTER_TYPE_HAMER:
			// Alpha 0 hides the duration text, which only the timed continue types show.
			boosterTimeLabel.alpha = 0;
			iconSprite.spriteName = "GameBooster1";
			// Moves the icon to x = -60 while keeping y and z, leaving room for the visible buy
			// count; the use layout centres it at x = 0 instead.
			iconObj.transform.localPosition = new Vector3(-60, iconObj.transform.localPosition.y, iconObj.transform.localPosition.z);
			buyCountLabel.alpha = 1;
			buyCountLabel.text = "+3";
			descLabel.text = "锤头，帮助你清除一个宝石";
			buttonTipsLabel.text = "点击购买";
			actionButtonLabel.text = "购买";
			// Shifts the button caption left to x = -43 to make room for the price shown inside
			// the same button; the use layout returns it to x = 0 once the price object is hidden.
			actionButtonLabel.transform.localPosition = new Vector3(-43, actionButtonLabel.transform.localPosition.y, actionButtonLabel.transform.localPosition.z);
			coinsIcon.alpha = 1;
			priceLabel.text = 600.ToString();
			// ActionType 1 goes with every buy layout in this switch, and 3 with every use layout.
			actionButtonScript.ActionType = 1;
			actionButtonScript.BoosterType = boosterType;
			// BuyNum matches the "+3" shown in buyCountLabel, so the two must change together.
			actionButtonScript.BuyNum = 3;
			actionButtonScript.CoinsPrice = 600;
			break;
		case BoosterManager.BOOSTER_TYPE_ZUAN:
			boosterTimeLabel.alpha = 0;
			iconSprite.spriteName = "GameBooster2";
			iconObj.transform.localPosition = new Vector3(-60, iconObj.transform.localPosition.y, iconObj.transform.localPosition.z);
			buyCountLabel.alpha = 1;
			buyCountLabel.text = "+3";
			descLabel.text = "钻头，帮助你清除一行宝石";
			buttonTipsLabel.text = "点击购买";
			actionButtonLabel.text = "购买";
			actionButtonLabel.transform.localPosition = new Vector3(-43, actionButtonLabel.transform.localPosition.y, actionButtonLabel.transform.localPosition.z);
			coinsIcon.alpha = 1;
			priceLabel.text = 900.ToString();
			actionButtonScript.ActionType = 1;
			actionButtonScript.BoosterType = boosterType;
			actionButtonScript.BuyNum = 3;
			actionButtonScript.CoinsPrice = 900;
			break;
		case BoosterManager.BOOSTER_TYPE_BOMB:
			boosterTimeLabel.alpha = 0;
			iconSprite.spriteName = "GameBooster3";
			iconObj.transform.localPosition = new Vector3(-60, iconObj.transform.localPosition.y, iconObj.transform.localPosition.z);
			buyCountLabel.alpha = 1;
			buyCountLabel.text = "+3";
			descLabel.text = "炸弹，清除一个3x3范围的九颗宝石";
			buttonTipsLabel.text = "点击购买";
			actionButtonLabel.text = "购买";
			actionButtonLabel.transform.localPosition = new Vector3(-43, actionButtonLabel.transform.localPosition.y, actionButtonLabel.transform.localPosition.z);
			coinsIcon.alpha = 1;
			priceLabel.text = 900.ToString();
			actionButtonScript.ActionType = 1;
			actionButtonScript.BoosterType = boosterType;
			actionButtonScript.BuyNum = 3;
			actionButtonScript.CoinsPrice = 900;
			break;
		case BoosterManager.BOOSTER_TYPE_CLOCK:
			boosterTimeLabel.alpha = 0;
			iconSprite.spriteName = "GameBooster4";
			iconObj.transform.localPosition = new Vector3(-60, iconObj.transform.localPosition.y, iconObj.transform.localPosition.z);
			buyCountLabel.alpha = 1;
			buyCountLabel.text = "+3";
			descLabel.text = "沙漏，增加60秒的时间";
			buttonTipsLabel.text = "点击购买";
			actionButtonLabel.text = "购买";
			actionButtonLabel.transform.localPosition = new Vector3(-43, actionButtonLabel.transform.localPosition.y, actionButtonLabel.transform.localPosition.z);
			coinsIcon.alpha = 1;
			priceLabel.text = 360.ToString();
			actionButtonScript.ActionType = 1;
			actionButtonScript.BoosterType = boosterType;
			actionButtonScript.BuyNum = 3;
			actionButtonScript.CoinsPrice = 360;
			break;
		// The timed continue cases share one pattern: a visible time label with fixed text, the
		// shared "GameBooster5" sprite, and a layout chosen from the stock read here. For example,
		// with one or more of this type in PackageManager, the button is set up to use one (BuyNum
		// 1, CoinsPrice 0). With zero in stock, it offers one for 2000 coins.
		case BoosterManager.BOOSTER_TYPE_FREE_CONTINUE_30MIN:
			boosterTimeLabel.alpha = 1;
			boosterTimeLabel.text = "30 Min";
			iconSprite.spriteName = "GameBooster5";
			descLabel.text = "30分钟内可以免费继续游戏";
			// Stock is checked only at this moment. If it changes while the window stays open,
			// Update refreshes the count, but the buttons keep the layout picked here.
			if (PackageManager.GetInstance().GetBoosterNum(boosterType) > 0) {
				iconObj.transform.localPosition = new Vector3(0, iconObj.transform.localPosition.y, iconObj.transform.localPosition.z);
				// The count label is hidden and the icon centred, since nothing is bought in this
				// layout.
				buyCountLabel.alpha = 0;
				buttonTipsLabel.text = "点击使用";
				actionButtonLabel.text = "使用";
				actionButtonLabel.transform.localPosition = new Vector3(0, actionButtonLabel.transform.localPosition.y, actionButtonLabel.transform.localPosition.z);
				// The price object is deactivated, and its coin icon and label are also made
				// transparent, so the price stays invisible even if the object is activated again
				// later.
				priceObj.gameObject.SetActive(false);
				coinsIcon.alpha = 0;
				priceLabel.alpha = 0;
				actionButtonScript.ActionType = 3;
				actionButtonScript.BoosterType = boosterType;
				actionButtonScript.BuyNum = 1;
				actionButtonScript.CoinsPrice = 0;
			} else {
				// Layout for buying a single unit, with "+1" in place of the "+3" used by the
				// in-game boosters.
				iconObj.transform.localPosition = new Vector3(-60, iconObj.transform.localPosition.y, iconObj.transform.localPosition.z);
				buyCountLabel.alpha = 1;
				buyCountLabel.text = "+1";
				buttonTipsLabel.text = "点击购买";
				actionButtonLabel.text = "购买";
				actionButtonLabel.transform.localPosition = new Vector3(-43, actionButtonLabel.transform.localPosition.y, actionButtonLabel.transform.localPosition.z);
				coinsIcon.alpha = 1;
				// Each branch writes the shown price text and CoinsPrice as the same literal.
				// Across the timed cases the prices rise from 2000 here to 120000 for case 13.
				priceLabel.text = 2000.ToString();
				actionButtonScript.ActionType = 1;
				actionButtonScript.BoosterType = boosterType;
				actionButtonScript.BuyNum = 1;
				actionButtonScript.CoinsPrice = 2000;
			}
			break;
		case BoosterManager.BOOSTER_TYPE_FREE_CONTINUE_60MIN:
			boosterTimeLabel.alpha = 1;
			boosterTimeLabel.text = "1 Hour";
			iconSprite.spriteName = "GameBooster5";
			descLabel.text = "1小时内可以免费继续游戏";
			if (PackageManager.GetInstance().GetBoosterNum(boosterType) > 0) {
				iconObj.transform.localPosition = new Vector3(0, iconObj.transform.localPosition.y, iconObj.transform.localPosition.z);
				buyCountLabel.alpha = 0;
				buttonTipsLabel.text = "点击使用";
				actionButtonLabel.text = "使用";
				actionButtonLabel.transform.localPosition = new Vector3(0, actionButtonLabel.transform.localPosition.y, actionButtonLabel.transform.localPosition.z);
				priceObj.gameObject.SetActive(false);
				coinsIcon.alpha = 0;
				priceLabel.alpha = 0;
				actionButtonScript.ActionType = 3;
				actionButtonScript.BoosterType = boosterType;
				actionButtonScript.BuyNum = 1;
				actionButtonScript.CoinsPrice = 0;
			} else {
				iconObj.transform.localPosition = new Vector3(-60, iconObj.transform.localPosition.y, iconObj.transform.localPosition.z);
				buyCountLabel.alpha = 1;
				buyCountLabel.text = "+1";
				buttonTipsLabel.text = "点击购买";
				actionButtonLabel.text = "购买";
				actionButtonLabel.transform.localPosition = new Vector3(-43, actionButtonLabel.transform.localPosition.y, actionButtonLabel.transform.localPosition.z);
				coinsIcon.alpha = 1;
				priceLabel.text = 4000.ToString();
				actionButtonScript.ActionType = 1;
				actionButtonScript.BoosterType = boosterType;
				actionButtonScript.BuyNum = 1;
				actionButtonScript.CoinsPrice = 4000;
			}
			break;
		case BoosterManager.BOOSTER_TYPE_FREE_CONTINUE_2HOUR:
			boosterTimeLabel.alpha = 1;
			boosterTimeLabel.text = "2 Hours";
			iconSprite.spriteName = "GameBooster5";
			descLabel.text = "2小时内可以免费继续游戏";
			if (PackageManager.GetInstance().GetBoosterNum(boosterType) > 0) {
				iconObj.transform.localPosition = new Vector3(0, iconObj.transform.localPosition.y, iconObj.transform.localPosition.z);
				buyCountLabel.alpha = 0;
				buttonTipsLabel.text = "点击使用";
				actionButtonLabel.text = "使用";
				actionButtonLabel.transform.localPosition = new Vector3(0, actionButtonLabel.transform.localPosition.y, actionButtonLabel.transform.localPosition.z);
				priceObj.gameObject.SetActive(false);
				coinsIcon.alpha = 0;
				priceLabel.alpha = 0;
				actionButtonScript.ActionType = 3;
				actionButtonScript.BoosterType = boosterType;
				actionButtonScript.BuyNum = 1;
				actionButtonScript.CoinsPrice = 0;
			} else {
				iconObj.transform.localPosition = new Vector3(-60, iconObj.transform.localPosition.y, iconObj.transform.localPosition.z);
				buyCountLabel.alpha = 1;
				buyCountLabel.text = "+1";
				buttonTipsLabel.text = "点击购买";
				actionButtonLabel.text = "购买";
				actionButtonLabel.transform.localPosition = new Vector3(-43, actionButtonLabel.transform.localPosition.y, actionButtonLabel.transform.localPosition.z);
				coinsIcon.alpha = 1;
				priceLabel.text = 7500.ToString();
				actionButtonScript.ActionType = 1;
				actionButtonScript.BoosterType = boosterType;
				actionButtonScript.BuyNum = 1;
				actionButtonScript.CoinsPrice = 7500;
			}
			break;
		case BoosterManager.BOOSTER_TYPE_FREE_CONTINUE_3HOUR:
			boosterTimeLabel.alpha = 1;
			boosterTimeLabel.text = "3 Hours";
			iconSprite.spriteName = "GameBooster5";
			descLabel.text = "3小时内可以免费继续游戏";
			if (PackageManager.GetInstance().GetBoosterNum(boosterType) > 0) {
				iconObj.transform.localPosition = new Vector3(0, iconObj.transform.localPosition.y, iconObj.transform.localPosition.z);
				buyCountLabel.alpha = 0;
				buttonTipsLabel.text = "点击使用";
				actionButtonLabel.text = "使用";
				actionButtonLabel.transform.localPosition = new Vector3(0, actionButtonLabel.transform.localPosition.y, actionButtonLabel.transform.localPosition.z);
				priceObj.gameObject.SetActive(false);
				coinsIcon.alpha = 0;
				priceLabel.alpha = 0;
				actionButtonScript.ActionType = 3;
				actionButtonScript.BoosterType = boosterType;
				actionButtonScript.BuyNum = 1;
				actionButtonScript.CoinsPrice = 0;
			} else {
				iconObj.transform.localPosition = new Vector3(-60, iconObj.transform.localPosition.y, iconObj.transform.localPosition.z);
				buyCountLabel.alpha = 1;
				buyCountLabel.text = "+1";
				buttonTipsLabel.text = "点击购买";
				actionButtonLabel.text = "购买";
				actionButtonLabel.transform.localPosition = new Vector3(-43, actionButtonLabel.transform.localPosition.y, actionButtonLabel.transform.localPosition.z);
				coinsIcon.alpha = 1;
				priceLabel.text = 10000.ToString();
				actionButtonScript.ActionType = 1;
				actionButtonScript.BoosterType = boosterType;
				actionButtonScript.BuyNum = 1;
				actionButtonScript.CoinsPrice = 10000;
			}
			break;
		case BoosterManager.BOOSTER_TYPE_FREE_CONTINUE_1DAY:
			boosterTimeLabel.alpha = 1;
			boosterTimeLabel.text = "6 Hours";
			iconSprite.spriteName = "GameBooster5";
			descLabel.text = "6小时内可以免费继续游戏";
			if (PackageManager.GetInstance().GetBoosterNum(boosterType) > 0) {
				iconObj.transform.localPosition = new Vector3(0, iconObj.transform.localPosition.y, iconObj.transform.localPosition.z);
				buyCountLabel.alpha = 0;
				buttonTipsLabel.text = "点击使用";
				actionButtonLabel.text = "使用";
				actionButtonLabel.transform.localPosition = new Vector3(0, actionButtonLabel.transform.localPosition.y, actionButtonLabel.transform.localPosition.z);
				priceObj.gameObject.SetActive(false);
				coinsIcon.alpha = 0;
				priceLabel.alpha = 0;
				actionButtonScript.ActionType = 3;
				actionButtonScript.BoosterType = boosterType;
				actionButtonScript.BuyNum = 1;
				actionButtonScript.CoinsPrice = 0;
			} else {
				iconObj.transform.localPosition = new Vector3(-60, iconObj.transform.localPosition.y, iconObj.transform.localPosition.z);
				buyCountLabel.alpha = 1;
				buyCountLabel.text = "+1";
				buttonTipsLabel.text = "点击购买";
				actionButtonLabel.text = "购买";
				actionButtonLabel.transform.localPosition = new Vector3(-43, actionButtonLabel.transform.localPosition.y, actionButtonLabel.transform.localPosition.z);
				coinsIcon.alpha = 1;
				priceLabel.text = 18000.ToString();
				actionButtonScript.ActionType = 1;
				actionButtonScript.BoosterType = boosterType;
				actionButtonScript.BuyNum = 1;
				actionButtonScript.CoinsPrice = 18000;
			}
			break;
		case BoosterManager.BOOSTER_TYPE_FREE_CONTINUE_2DAY:
			boosterTimeLabel.alpha = 1;
			boosterTimeLabel.text = "12 Hours";
			iconSprite.spriteName = "GameBooster5";
			descLabel.text = "12小时内可以免费继续游戏";
			if (PackageManager.GetInstance().GetBoosterNum(boosterType) > 0) {
				iconObj.transform.localPosition = new Vector3(0, iconObj.transform.localPosition.y, iconObj.transform.localPosition.z);
				buyCountLabel.alpha = 0;
				buttonTipsLabel.text = "点击使用";
				actionButtonLabel.text = "使用";
				actionButtonLabel.transform.localPosition = new Vector3(0, actionButtonLabel.transform.localPosition.y, actionButtonLabel.transform.localPosition.z);
				priceObj.gameObject.SetActive(false);
				coinsIcon.alpha = 0;
				priceLabel.alpha = 0;
				actionButtonScript.ActionType = 3;
				actionButtonScript.BoosterType = boosterType;
				actionButtonScript.BuyNum = 1;
				actionButtonScript.CoinsPrice = 0;
			} else {
				iconObj.transform.localPosition = new Vector3(-60, iconObj.transform.localPosition.y, iconObj.transform.localPosition.z);
				buyCountLabel.alpha = 1;
				buyCountLabel.text = "+1";
				buttonTipsLabel.text = "点击购买";
				actionButtonLabel.text = "购买";
				actionButtonLabel.transform.localPosition = new Vector3(-43, actionButtonLabel.transform.localPosition.y, actionButtonLabel.transform.localPosition.z);
				coinsIcon.alpha = 1;
				priceLabel.text = 32000.ToString();
				actionButtonScript.ActionType = 1;
				actionButtonScript.BoosterType = boosterType;
				actionButtonScript.BuyNum = 1;
				actionButtonScript.CoinsPrice = 32000;
			}
			break;
		case BoosterManager.BOOSTER_TYPE_FREE_CONTINUE_1WEEK:
			boosterTimeLabel.alpha = 1;
			boosterTimeLabel.text = "1 Day";
			iconSprite.spriteName = "GameBooster5";
			descLabel.text = "1天内可以免费继续游戏";
			if (PackageManager.GetInstance().GetBoosterNum(boosterType) > 0) {
				iconObj.transform.localPosition = new Vector3(0, iconObj.transform.localPosition.y, iconObj.transform.localPosition.z);
				buyCountLabel.alpha = 0;
				buttonTipsLabel.text = "点击使用";
				actionButtonLabel.text = "使用";
				actionButtonLabel.transform.localPosition = new Vector3(0, actionButtonLabel.transform.localPosition.y, actionButtonLabel.transform.localPosition.z);
				priceObj.gameObject.SetActive(false);
				coinsIcon.alpha = 0;
				priceLabel.alpha = 0;
				actionButtonScript.ActionType = 3;
				actionButtonScript.BoosterType = boosterType;
				actionButtonScript.BuyNum = 1;
				actionButtonScript.CoinsPrice = 0;
			} else {
				iconObj.transform.localPosition = new Vector3(-60, iconObj.transform.localPosition.y, iconObj.transform.localPosition.z);
				buyCountLabel.alpha = 1;
				buyCountLabel.text = "+1";
				buttonTipsLabel.text = "点击购买";
				actionButtonLabel.text = "购买";
				actionButtonLabel.transform.localPosition = new Vector3(-43, actionButtonLabel.transform.localPosition.y, actionButtonLabel.transform.localPosition.z);
				coinsIcon.alpha = 1;
				priceLabel.text = 45000.ToString();
				actionButtonScript.ActionType = 1;
				actionButtonScript.BoosterType = boosterType;
				actionButtonScript.BuyNum = 1;
				actionButtonScript.CoinsPrice = 45000;
			}
			break;
		case BoosterManager.BOOSTER_TYPE_FREE_CONTINUE_INFI:
			boosterTimeLabel.alpha = 1;
			boosterTimeLabel.text = "1 Week";
			iconSprite.spriteName = "GameBooster5";
			descLabel.text = "1周内可以免费继续游戏";
			if (PackageManager.GetInstance().GetBoosterNum(boosterType) > 0) {
				iconObj.transform.localPosition = new Vector3(0, iconObj.transform.localPosition.y, iconObj.transform.localPosition.z);
				buyCountLabel.alpha = 0;
				buttonTipsLabel.text = "点击使用";
				actionButtonLabel.text = "使用";
				actionButtonLabel.transform.localPosition = new Vector3(0, actionButtonLabel.transform.localPosition.y, actionButtonLabel.transform.localPosition.z);
				priceObj.gameObject.SetActive(false);
				coinsIcon.alpha = 0;
				priceLabel.alpha = 0;
				actionButtonScript.ActionType = 3;
				actionButtonScript.BoosterType = boosterType;
				actionButtonScript.BuyNum = 1;
				actionButtonScript.CoinsPrice = 0;
			} else {
				iconObj.transform.localPosition = new Vector3(-60, iconObj.transform.localPosition.y, iconObj.transform.localPosition.z);
				buyCountLabel.alpha = 1;
				buyCountLabel.text = "+1";
				buttonTipsLabel.text = "点击购买";
				actionButtonLabel.text = "购买";
				actionButtonLabel.transform.localPosition = new Vector3(-43, actionButtonLabel.transform.localPosition.y, actionButtonLabel.transform.localPosition.z);
				coinsIcon.alpha = 1;
				priceLabel.text = 68000.ToString();
				actionButtonScript.ActionType = 1;
				actionButtonScript.BoosterType = boosterType;
				actionButtonScript.BuyNum = 1;
				actionButtonScript.CoinsPrice = 68000;
			}
			break;
		// Matched by the literal value 13, which PackageManager is also queried with. It follows
		// the same use-or-buy pattern as the other timed cases, with "Unlimited" as the time text
		// and a 120000-coin price.
		case 13:
			boosterTimeLabel.alpha = 1;
			boosterTimeLabel.text = "Unlimited";
			iconSprite.spriteName = "GameBooster5";
			descLabel.text = "永久免费继续游戏";
			if (PackageManager.GetInstance().GetBoosterNum(boosterType) > 0) {
				iconObj.transform.localPosition = new Vector3(0, iconObj.transform.localPosition.y, iconObj.transform.localPosition.z);
				buyCountLabel.alpha = 0;
				buttonTipsLabel.text = "点击使用";
				actionButtonLabel.text = "使用";
				actionButtonLabel.transform.localPosition = new Vector3(0, actionButtonLabel.transform.localPosition.y, actionButtonLabel.transform.localPosition.z);
				priceObj.gameObject.SetActive(false);
				coinsIcon.alpha = 0;
				priceLabel.alpha = 0;
				actionButtonScript.ActionType = 3;
				actionButtonScript.BoosterType = boosterType;
				actionButtonScript.BuyNum = 1;
				actionButtonScript.CoinsPrice = 0;
			} else {
				iconObj.transform.localPosition = new Vector3(-60, iconObj.transform.localPosition.y, iconObj.transform.localPosition.z);
				buyCountLabel.alpha = 1;
				buyCountLabel.text = "+1";
				buttonTipsLabel.text = "点击购买";
				actionButtonLabel.text = "购买";
				actionButtonLabel.transform.localPosition = new Vector3(-43, actionButtonLabel.transform.localPosition.y, actionButtonLabel.transform.localPosition.z);
				coinsIcon.alpha = 1;
				priceLabel.text = 120000.ToString();
				actionButtonScript.ActionType = 1;
				actionButtonScript.BoosterType = boosterType;
				actionButtonScript.BuyNum = 1;
				actionButtonScript.CoinsPrice = 120000;
			}
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Rewrites the count every frame from PackageManager for the stored type, so purchases or
		// uses made elsewhere show without reopening the window. It relies on boosterNumLabel
		// being filled by Start, which Unity runs before the first Update.
		boosterNumLabel.text = PackageManager.GetInstance ().GetBoosterNum (boosterType).ToString();
	}
}
