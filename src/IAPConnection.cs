/*
 * Wraps in-app purchases behind a lazily created singleton. The private constructor fetches the
 * current Android activity through UnityPlayer. Each buy method passes that activity and a fixed
 * product id string to the static Java method PurchaseItem, and restore calls RestorePurchase the
 * same way. The native entry points declared for iOS bind to __Internal, but no method in this
 * class calls them. No purchase result comes back through these void calls; Purchasing is a plain
 * flag that callers set and read.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using MiniJSON;

public class IAPConnection
{
    private const int IAP_CONNECTION_TIME_OUT = 60;

    private bool _purchasing = false;

    AndroidJavaObject activity;

#region IOS methods

    /// <summary>
    /// Each declaration maps to a native function of the same name in the app binary.
    /// </summary>
    [DllImport("__Internal", EntryPoint = "CanPurchase")]
    private static extern bool CanPurchase();

    [DllImport("__Internal", EntryPoint = "Buy2000C")]
    private static extern void Buy2000C();

    [DllImport("__Internal", EntryPoint = "Buy5000C")]
    private static extern void Buy5000C();

    [DllImport("__Internal", EntryPoint = "Buy12000C")]
    private static extern void Buy12000C();

    [DllImport("__Internal", EntryPoint = "Buy21000C")]
    private static extern void Buy21000C();

    [DllImport("__Internal", EntryPoint = "Buy32000C")]
    private static extern void Buy32000C();

    [DllImport("__Internal", EntryPoint = "Buy45000C")]
    private static extern void Buy45000C();

    [DllImport("__Internal", EntryPoint = "Buy99999C")]
    private static extern void Buy99999C();

    [DllImport("__Internal", EntryPoint = "Buy199999C")]
    private static extern void Buy199999C();

    [DllImport("__Internal", EntryPoint = "Buy399999C")]
    private static extern void Buy399999C();

    [DllImport("__Internal", EntryPoint = "Buy599999C")]
    private static extern void Buy599999C();

    [DllImport("__Internal", EntryPoint = "Buy2Min")]
    private static extern void Buy2Min();

    [DllImport("__Internal", EntryPoint = "Buy5Min")]
    private static extern void Buy5Min();

    [DllImport("__Internal", EntryPoint = "BuyRemoveAD")]
    private static extern void BuyRemoveAD();

    [DllImport("__Internal", EntryPoint = "BuyPack1")]
    private static extern void BuyPack1();

    [DllImport("__Internal", EntryPoint = "BuyPack2")]
    private static extern void BuyPack2();

    [DllImport("__Internal", EntryPoint = "RestorePurchase")]
    private static extern void RestorePurchase();

#endregion IOS methods

    /// <summary>
    /// Caches the activity once so every purchase call reuses the same object.
    /// </summary>
    private IAPConnection()
    {
        AndroidJavaClass jcplayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        activity = jcplayer.GetStatic<AndroidJavaObject>("currentActivity");
    }

    // Singleton
    private static IAPConnection _instance;

    /// <summary>
    /// Creates the instance on the first call and returns that same instance afterwards.
    /// </summary>
    public static IAPConnection GetInstance()
    {
        if (_instance == null)
        {
            _instance = new IAPConnection();
        }

        return _instance;
    }

    public string GetFURL()
    {
        return String.Empty;
    }

    public string GetFSourceApp()
    {
        return String.Empty;
    }

    public void ReadProductInfo()
    {
    }

    /// <summary>
    /// Always returns true; no connectivity is checked.
    /// </summary>
    public bool NetworkActive()
    {
        return true;
    }

    /// <summary>
    /// Each buy method differs from the others only in its product id string.
    /// </summary>
    public void Buy2000Corns()
    {
        activity.CallStatic("PurchaseItem", activity, "GPSHCNMi_2000c");
    }

    public void Buy5000Corns()
    {
        activity.CallStatic("PurchaseItem", activity, "GPSHCNMi_5000c");
    }

    public void Buy12000Corns()
    {
        activity.CallStatic("PurchaseItem", activity, "GPSHCNMi_12000c");
    }

    public void Buy21000Corns()
    {
        activity.CallStatic("PurchaseItem", activity, "GPSHCNMi_21000c");
    }

    public void Buy32000Corns()
    {
        activity.CallStatic("PurchaseItem", activity, "GPSHCNMi_32000c");
    }

    public void Buy45000Corns()
    {
        activity.CallStatic("PurchaseItem", activity, "GPSHCNMi_45000c");
    }

    public void Buy99999Corns()
    {
        activity.CallStatic("PurchaseItem", activity, "GPSHCNMi_99999c");
    }

    public void Buy199999Corns()
    {
        activity.CallStatic("PurchaseItem", activity, "GPSHCNMi_199999c");
    }

    public void Buy399999Corns()
    {
        activity.CallStatic("PurchaseItem", activity, "GPSHCNMi_399999c");
    }

    public void Buy599999Corns()
    {
        activity.CallStatic("PurchaseItem", activity, "GPSHCNMi_599999c");
    }

    public void Buy2Minutes()
    {
        activity.CallStatic("PurchaseItem", activity, "GPSHCNMi_2min");
    }

    public void Buy5Minutes()
    {
        activity.CallStatic("PurchaseItem", activity, "GPSHCNMi_5min");
    }

    public void BuyPackage1()
    {
        activity.CallStatic("PurchaseItem", activity, "GPSHCNMi_pack1");
    }

    public void BuyPackage2()
    {
        activity.CallStatic("PurchaseItem", activity, "GPSHCNMi_pack2");
    }

    public void BuyDisableAD()
    {
        activity.CallStatic("PurchaseItem", activity, "GPSHCNMi_removead");
    }

    /// <summary>
    /// Asks the Java side to restore earlier purchases, passing only the activity.
    /// </summary>
    public void RestorePurchaseEx()
    {
        activity.CallStatic("RestorePurchase", activity);
    }

    /// <summary>
    /// Has no side effects, and nothing in this class sets it.
    /// </summary>
    public bool Purchasing
    {
        get { return _purchasing; }
        set { _purchasing = value; }
    }
}
