/*
 * Drives TJAds through two fake ad networks added beside the kit's object. It checks how
 * Ratio2Counter maps a share to a counter, how show requests spread between networks and fall back
 * when one has nothing, how freeAd gates each ad kind, and that registered wake actions run.
 */
using UnityEngine;
using VELMENEX.DevKit;
using Xunit;
using Object = UnityEngine.Object;

public class AdsTests
{
    /// <summary>
    /// Always reports ready and counts shows and removals. It answers each show at once through the
    /// request's callback, with either event chosen by fills.
    /// </summary>
    class Network : TJAds.Api
    {
        public bool fills = true;
        public int shown, removed;

        public override bool ADReady(TJAds.Param param, TJAds.Type type) { return true; }
        public override void RemoveAD(TJAds.Param param, TJAds.Type type) { removed++; }

        public override void ShowAD(TJAds.Param param, TJAds.Type type)
        {
            shown++;
            param.cbi.Run(fills ? EventType.曝光 : EventType.没有广告);
        }
    }

    /// <summary>
    /// Counts the no-ad callbacks from one normal request. Reading the count straight after the
    /// call works because Network fires the callback inside ShowAD.
    /// </summary>
    static int NoAdsHeard()
    {
        int heard = 0;
        TJAds.Param param = new TJAds.Param();
        param.cbi.Add(EventType.没有广告, () => heard++);
        TJAds.ShowNormal(param);
        return heard;
    }

    [Fact]
    public void Ratio2CounterTurnsAShareIntoAShowCounter()
    {
        Assert.Equal(1f, TJAds.Ratio2Counter(0.5f));
        Assert.Equal(3f, TJAds.Ratio2Counter(0.75f));
        // Shares of 1 or more give -1, and a negative share gives 0.
        Assert.Equal(-1f, TJAds.Ratio2Counter(1f));
        Assert.Equal(-1f, TJAds.Ratio2Counter(2f));
        Assert.Equal(0f, TJAds.Ratio2Counter(-0.5f));
    }

    [Fact]
    public void AdsGoToTheLeastShownNetworkAndFallBack()
    {
        Play.Start();
        // The existing network component goes first, so only the two fakes take requests.
        Object.DestroyImmediate(TJDK.GO.GetComponent<TJAds.Api>());
        Network a = TJDK.GO.AddComponent<Network>(), b = TJDK.GO.AddComponent<Network>();
        TJAds.ShowNormal();
        TJAds.ShowNormal();
        Assert.Equal(1, a.shown);
        Assert.Equal(1, b.shown);

        a.fills = false;
        // With a empty, the request still ends on b, so no no-ad event reaches the caller. Only
        // with both empty is one heard.
        Assert.Equal(0, NoAdsHeard());
        Assert.Equal(2, b.shown);
        b.fills = false;
        Assert.Equal(1, NoAdsHeard());

        a.fills = b.fills = true;
        TJAds.freeAd = false;
        int shown = a.shown + b.shown;
        TJAds.ShowBanner();
        TJAds.ShowNormal();
        Assert.Equal(shown, a.shown + b.shown);
        TJAds.ShowReward();
        Assert.Equal(shown + 1, a.shown + b.shown);

        TJAds.freeAd = true;
        TJAds.ShowBanner();
        TJAds.ShowBanner();
        Assert.Equal(1, a.removed + b.removed);

        int woken = 0;
        TJAds.RegisterWakeUpAction(() => woken++);
        Play.Run("wake");
        Assert.Equal(1, woken);
    }
}
