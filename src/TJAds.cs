/*
 * Chooses among ad providers to show banner, interstitial and reward ads on Android and iPhone.
 * Providers are Api components obtained from TJDK. ReadyAds keeps the ones that report ready,
 * ShowAds sorts them by a per-type count held in a static dictionary, and QueueShowAd tries them
 * in that order, moving to the next when one reports no ad. Each exposure raises the shown
 * provider's count by its AdsCounter, so providers with smaller counters come first more often. A
 * freeAd flag in PlayerPrefs can block banner and normal ads.
 */
using System;
using System.Collections.Generic;
using VELMENEX.DevKit;
using UnityEngine;

public static class TJAds
{

    #region 广告
    /// <summary>
    /// Describes one show request. Its cbi holds the caller's event handlers; QueueShowAd adds to
    /// it and may swap it out.
    /// </summary>
    public class Param
    {
        public string id = null;
        public Place place;
        public CallbackInfo cbi = new CallbackInfo();
        public bool extraAd = true;
    }

    /// <summary>
    /// Base defaults: counter 1, never ready, and show and remove do nothing. Providers override
    /// these methods.
    /// </summary>
    public class Api : KBI<Api>
    {
        public virtual float AdsCounter(Type type)
        {
            return 1;
        }

        public virtual bool ADReady(Param param, Type type)
        {
            return false;
        }

        public virtual void ShowAD(Param param, Type type)
        {
        }

        public virtual void RemoveAD(Param param, Type type)
        {
        }
    }

    public enum Place
    {
        LEFT = 3,
        CENTER = 17,
        RIGHT = 5,//右边
        TOP = 48,//上方
        BOTTOM = 80,//下方
    }

    public enum Type
    {
        banner,
        normal,
        reward1,
        reward2,
        reward3
    }

    /// <summary>
    /// Keyed by "type:instanceID". Because the dictionary is static, counts last across requests
    /// for the whole run, even though AdsCount objects are rebuilt on each request.
    /// </summary>
    private static Dictionary<string, float> AdsDic = new Dictionary<string, float>();
    private class AdsCount
    {
        private string type;
        public Api ads;

        public AdsCount(string type, Api ads)
        {
            this.type = type;
            this.ads = ads;
        }

        /// <summary>
        /// A missing key reads as 0; setting the value writes through to AdsDic.
        /// </summary>
        public float count
        {
            get
            {
                string key = type + ":" + ads.GetInstanceID();
                if (AdsDic.ContainsKey(key))
                {
                    return AdsDic[key];
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                string key = type + ":" + ads.GetInstanceID();
                AdsDic[key] = value;
            }
        }
    }

    public static float CfgRatio2Counter(Type type)
    {
        return Ratio2Counter(TJCfg.GetAdsRatio(type.ToString()));
    }

    /// <summary>
    /// Clamps the ratio to 0–1 and returns 1/(1−r) − 1: 0 gives 0, 0.5 gives 1, 0.75 gives 3. A
    /// ratio of 1 gives −1, which elsewhere means the provider sorts last.
    /// </summary>
    public static float Ratio2Counter(float ratio)
    {
        ratio = Mathf.Clamp01(ratio);
        if (ratio < 1f)
        {
            return 1f / (1f-ratio) - 1;
        }
        return -1;
    }

    

    //有哪些广告可以显示
    private static List<AdsCount> ReadyAds(Param param, Type type)
    {
        Api[] all = TJDK.GetComponentsWithInit<Api>();

        List<AdsCount> temp = new List<AdsCount>();
        for (int i = 0; i < all.Length; i++)
        {
            Api now = all[i];
            bool ready = now.ADReady(param, type);
            Debug.LogWarning(now.GetType() + " ready = " + ready);
            if (ready)
            {
                AdsCount c = new AdsCount(type.ToString(), now);
                float counter = now.AdsCounter(type);
                // A counter of 0 pins the stored count to −1, so that provider sorts first. A
                // counter of −1 pins it to 999, so it sorts last. Both overwrite the count kept in
                // AdsDic.
                if (counter == 0)
                {
                    c.count = -1;
                }
                if (counter == -1)
                {
                    c.count = 999;
                }
                temp.Add(c);
            }
        }
        return temp;
    }

    //默认的显示广告方法
    private static void ShowAds(Param param, Type type)
    {
        // Banner and normal requests stop here when freeAd is false; reward types always go on.
        switch (type)
        {
            case Type.banner:
            case Type.normal:
                if (!freeAd)
                {
                    Debug.Log("freeAd = " + freeAd);
                    return;
                }
                break;
            default:
                break;
        }
        List<AdsCount> readies = ReadyAds(param, type);
        // Ascending sort, so the provider with the lowest count is tried first.
        readies.Sort((AdsCount a, AdsCount b) =>
        {
            if (a.count > b.count)
            {
                return 1;
            }
            else if (a.count < b.count)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        });
        foreach (var item in readies)
        {
            Debug.LogWarning(item.ads.GetType() + " = " + item.count);
        }
        QueueShowAd(readies, param, type);
    }

    private static void QueueShowAd(List<AdsCount> readies, Param param, Type type)
    {
        if (readies.Count > 0)
        {
            AdsCount show = readies[0];
            readies.RemoveAt(0);
            // The clone is taken before the exposure handler is added, so a failover can restore
            // the caller's handlers without this provider's handler.
            CallbackInfo callback = param.cbi.Clone();
            param.cbi.Add(VELMENEX.DevKit.EventType.曝光, () =>
            {
                float temp = show.ads.AdsCounter(type);
                show.count += temp < 0 ? 999 : temp;
                Debug.LogWarning(show.ads.GetType() + " 曝光" + " counter = " + temp);
            });

            // When this provider reports no ad, the saved handlers are restored and the rest of
            // the list is tried. The list shrinks each step, so the recursion ends.
            param.cbi.Set(VELMENEX.DevKit.EventType.没有广告, () =>
            {
                param.cbi = callback;
                QueueShowAd(readies, param, type);
            });
            Debug.LogWarning(show.ads.GetType() + " show ad");
            if (type == Type.banner)
            {
                // The chosen banner provider is remembered so RemoveBanner can ask that same
                // provider to remove it.
                lastBannerApi = show.ads;
            }
            show.ads.ShowAD(param, type);
        }
        else
        {
            Debug.LogWarning(type + " no ads");
            // With no provider left, the caller's no-ad handler runs.
            param.cbi.Run(VELMENEX.DevKit.EventType.没有广告);
        }
    }

    static Api lastBannerApi = null;
    //展示banner
    public static void ShowBanner()
    {
        ShowBanner(new Param());
    }

    //展示banner
    public static void ShowBanner(Param param)
    {
        Debug.LogWarning("TJAds.ShowBanner");
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
            case RuntimePlatform.IPhonePlayer:
                {
                    // Any banner already showing is removed before a new one is requested.
                    RemoveBanner(param);
                    ShowAds(param, Type.banner);
                }
                break;
            default:
                break;
        }
    }

    //关闭banner
    public static void RemoveBanner()
    {
        RemoveBanner(new Param());
    }

    //关闭banner
    public static void RemoveBanner(Param param)
    {
        Debug.LogWarning("TJAds.RemoveBanner");
        if (lastBannerApi != null)
        {
            lastBannerApi.RemoveAD(param, Type.banner);
            lastBannerApi = null;
        }
    }

    //有展示插屏广告么
    public static bool NormalReady()
    {
        return NormalReady(new Param());
    }

    //有展示插屏广告么
    public static bool NormalReady(Param param)
    {
        // This check does not read freeAd, so it can be true while ShowNormal shows nothing.
        return ReadyAds(param, Type.normal).Count > 0;
    }

    //展示插屏广告
    public static void ShowNormal()
    {
        ShowNormal(new Param());
    }

    //展示插屏广告
    public static void ShowNormal(Param param)
    {
        Debug.LogWarning("TJAds.ShowNormal");
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
            case RuntimePlatform.IPhonePlayer:
                {
                    ShowAds(param, Type.normal);
                }
                break;
            default:
                break;
        }
    }

    //有展示奖励广告么
    public static bool RewardReady()
    {
        return RewardReady(new Param());
    }

    //有展示奖励广告么
    public static bool RewardReady(Param param)
    {
        return ReadyAds(param, Type.reward1).Count > 0 || ReadyAds(param, Type.reward2).Count > 0 || ReadyAds(param, Type.reward3).Count > 0;
    }

    public static void ShowReward()
    {
        ShowReward(new Param());
    }

    //展示奖励广告
    public static void ShowReward(Param param)
    {
        Debug.LogWarning("TJAds.ShowReward");
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
            case RuntimePlatform.IPhonePlayer:
                {
                    // The first reward slot with a ready provider shows; with none ready, reward3's
                    // empty queue gives the caller no-ad.
                    if (ReadyAds(param, Type.reward1).Count > 0)
                        ShowAds(param, Type.reward1);
                    else if (ReadyAds(param, Type.reward2).Count > 0)
                        ShowAds(param, Type.reward2);
                    else
                        ShowAds(param, Type.reward3);
                }
                break;
            default:
                break;
        }
    }

    public static bool freeAd
    {
        // Stored as a string; a missing key reads as "True".
        get { return bool.Parse(PlayerPrefs.GetString(typeof(TJAds).FullName + ".freeAd", bool.TrueString)); }
        set { PlayerPrefs.SetString(typeof(TJAds).FullName + ".freeAd", value.ToString()); }
    }

    private static CallbackInfo wakeUpActions = new CallbackInfo();
    //收到wakeup事件
    public static void OnWakeUp()
    {
        // Runs the handlers registered under event key 0 by RegisterWakeUpAction.
        wakeUpActions.Run(0);
    }

    //注册wakeup时间
    public static void RegisterWakeUpAction(Action action)
    {
        wakeUpActions.Add(0, action);
    }
    #endregion
}
