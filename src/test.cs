/*
 * Exercises the SDK wrappers by hand. Start logs the SDK objects and the channel and registers a
 * wake-up action that shows an interstitial, and Escape quits. The public methods request a top
 * banner, an interstitial, a reward ad, and test purchases at prices 1, 2 and 3, logging each
 * callback.
 */
using VELMENEX.DevKit;
using UnityEngine;

public class test : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Debug.Log(TJSDKBase.Instance);
        Debug.Log(VELMENEX.DevKit.TJDK.GO);
        Debug.Log("Channel = " + TJApp.channel);

        // Each time TJAds.OnWakeUp runs, an interstitial is requested.
        TJAds.RegisterWakeUpAction(() =>
        {
            TJAds.ShowNormal();
        });
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            TJApp.Quit();
        }
    }

    public void Banner()
    {
        TJAds.ShowBanner(new TJAds.Param { place = TJAds.Place.TOP });
    }

    public void Normal()
    {
        TJAds.Param param = new TJAds.Param();
        TJAds.ShowNormal(param);
    }

    public void Reward()
    {
        TJAds.Param param = new TJAds.Param();
        // Handlers for the reward and no-ad events log which outcome the ad request reached.
        param.cbi.Add(VELMENEX.DevKit.EventType.发放奖励, () =>
        {
            Debug.Log("发放奖励");
        });
        param.cbi.Add(VELMENEX.DevKit.EventType.没有广告, () =>
        {
            Debug.Log("没有广告");
        });
        TJAds.ShowReward(param);
    }

    public void Pay1()
    {
        Pay(1);
    }

    public void Pay2()
    {
        Pay(2);
    }

    public void Pay3()
    {
        Pay(3);
    }

    // Buys one test product at that price and logs the outcome.
    void Pay(int price)
    {
        TJIap.Param param = new TJIap.Param();
        param.product.price = price;
        param.product.name = "测试" + price;
        param.product.description = "测试" + price;
        param.cbi.Add(VELMENEX.DevKit.EventType.发放奖励, () =>
        {
            Debug.Log("发放奖励");
        });
        param.cbi.Add(VELMENEX.DevKit.EventType.不发奖励, () =>
        {
            Debug.Log("不发奖励");
        });
        TJIap.Purchase(param);
    }
}
