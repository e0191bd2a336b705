// Stand-in for the vendor kit's SDK bridge, billing and remote settings (TJSDKBase, TJIap, TJCfg): logs instead of opening stores and toasts; billing answers unpaid.
using UnityEngine;
using VELMENEX.DevKit;

public class TJSDKBase
{
    public static readonly TJSDKBase Instance = new TJSDKBase();

    public void RateGame(BelviNia.Rate.RateApp.Channel channel)
    {
        Debug.Log("store page: " + channel);
    }

    public void ShowToast(string text)
    {
        Debug.Log("toast: " + text);
    }
}

public static class TJIap
{
    public class Product
    {
        public float price;
        public string name;
        public string description;
    }

    public class Param
    {
        public Product product = new Product();
        public CallbackInfo cbi = new CallbackInfo();
    }

    // Only the tests may make a purchase pay.
    internal static bool pays;

    public static void Purchase(Param param)
    {
        Debug.Log("purchase " + param.product.name + " for " + param.product.price + ": " + (pays ? "paid" : "unpaid"));
        param.cbi.Run(pays ? EventType.发放奖励 : EventType.不发奖励);
    }
}

public static class TJCfg
{
    // The kit's remote setting, here read from PlayerPrefs; 0 when unset.
    public static float GetAdsRatio(string type)
    {
        return PlayerPrefs.GetFloat("TJCfg." + type, 0);
    }
}
