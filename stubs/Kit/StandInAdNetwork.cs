// Stand-in for an ad network of the vendor kit: ready for every ad type, logs each ad instead of showing it.
using UnityEngine;
using VELMENEX.DevKit;

public class StandInAdNetwork : TJAds.Api
{
    public override bool ADReady(TJAds.Param param, TJAds.Type type)
    {
        return true;
    }

    public override void ShowAD(TJAds.Param param, TJAds.Type type)
    {
        Debug.Log("ad shown: " + type + (type == TJAds.Type.banner ? " at " + param.place : ""));
        param.cbi.Run(EventType.曝光);
        if (type >= TJAds.Type.reward1)
            param.cbi.Run(EventType.发放奖励);
    }

    public override void RemoveAD(TJAds.Param param, TJAds.Type type)
    {
        Debug.Log("ad removed: " + type);
    }
}
