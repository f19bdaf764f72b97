// Stands in for the game's Android activity: billing always answers unpaid, ad calls are printed and the MI ads are reported loaded, or failed with no network (Player.BaseUrl empty), each answer on a later frame.
namespace UnityEngine
{
    internal class UnityPlayerActivity : AndroidJavaObject
    {
        /// <summary>Objects the Java side sends its answers to, as UnitySendMessage would.</summary>
        private const string PURCHASE_RECEIVER = "GameEngine";

        private const string ADS_RECEIVER = "Managers";

        /// <summary>Frames the billing dialog stays up before its answer (about a second).</summary>
        private const int BILLING_DIALOG_FRAMES = 30;

        internal static readonly UnityPlayerActivity Current = new UnityPlayerActivity();

        private UnityPlayerActivity() : base("com.unity3d.player.UnityPlayerActivity")
        {
        }

        public override void Call(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "ShowMiBanner":
                    Print(methodName, args);
                    if (string.IsNullOrEmpty(Player.BaseUrl)) SendLater(ADS_RECEIVER, "NotifyMiBannerFailed", "no network");
                    break;
                case "ShowBaiduBanner":
                case "showBanner":
                case "hideMiBanner":
                case "hideBaiduBanner":
                case "hideBanner":
                case "showMiInterstitial":
                case "loadOppoInterstitial":
                    Print(methodName, args);
                    break;
                case "loadMiInterstitial":
                    Print(methodName, args);
                    if (string.IsNullOrEmpty(Player.BaseUrl)) SendLater(ADS_RECEIVER, "NotifyMiInterstitialFailed", "no network");
                    else SendLater(ADS_RECEIVER, "NotifyMiInterstitialLoaded", "mi");
                    break;
                default:
                    base.Call(methodName, args);
                    break;
            }
        }

        /// <summary>PurchaseItem(activity, productId): there is no billing service, so every purchase fails; RestorePurchase(activity) finds nothing bought.</summary>
        public override void CallStatic(string methodName, params object[] args)
        {
            if (methodName == "PurchaseItem")
            {
                Print(methodName, new object[] { args[1] });
                SendLater(PURCHASE_RECEIVER, "PurchaseCorns", "FAIL", BILLING_DIALOG_FRAMES);
                return;
            }
            if (methodName == "RestorePurchase")
            {
                Print(methodName, new object[0]);
                SendLater(PURCHASE_RECEIVER, "PurchaseCorns", "RESTORE-F", BILLING_DIALOG_FRAMES);
                return;
            }
            base.CallStatic(methodName, args);
        }

        private static void Print(string methodName, object[] args)
        {
            Debug.Log(("ACTIVITY " + methodName + " " + string.Join(" ", args)).TrimEnd());
        }

        private static void SendLater(string objectName, string methodName, string arg, int frames = 1)
        {
            Player.OnNextFrame(() => {
                if (frames > 1) { SendLater(objectName, methodName, arg, frames - 1); return; }
                GameObject go = GameObject.Find(objectName);
                if (go != null) go.SendMessage(methodName, arg);
            });
        }
    }
}
