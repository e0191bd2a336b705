// Stand-in for the vendor kit's core (VELMENEX.DevKit): the kit's object, its component singletons, callbacks and app settings.
using System;
using System.Collections.Generic;
using UnityEngine;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace VELMENEX.DevKit
{
    public enum EventType { 发放奖励, 不发奖励, 曝光, 没有广告 }

    public static class TJDK
    {
        static GameObject go;

        // The kit's object, made on first use with the kit's ad network.
        public static GameObject GO
        {
            get
            {
                if (go == null)
                {
                    go = new GameObject("TJDK");
                    go.AddComponent<StandInAdNetwork>();
                }
                return go;
            }
        }

        public static T[] GetComponentsWithInit<T>()
        {
            return GO.GetComponents<T>();
        }
    }

    // One instance of T, on the kit's object.
    public class KBI<T> : MonoBehaviour where T : KBI<T>
    {
        public static T instance
        {
            get
            {
                T found = TJDK.GO.GetComponent<T>();
                return found != null ? found : TJDK.GO.AddComponent<T>();
            }
        }
    }

    public class CallbackInfo
    {
        Dictionary<EventType, Action> actions = new Dictionary<EventType, Action>();

        public void Add(EventType type, Action action)
        {
            actions.TryGetValue(type, out Action before);
            actions[type] = before + action;
        }

        public void Set(EventType type, Action action)
        {
            actions[type] = action;
        }

        public void Run(EventType type)
        {
            if (actions.TryGetValue(type, out Action action) && action != null)
                action();
        }

        public CallbackInfo Clone()
        {
            return new CallbackInfo { actions = new Dictionary<EventType, Action>(actions) };
        }
    }
}

namespace VELMENEX.DevKit.APP
{
    public class Manager : KBI<Manager>
    {
        // The store channel the build was made for, from the setting KIT_CHANNEL.
        public string channel
        {
            get { return Environment.GetEnvironmentVariable("KIT_CHANNEL") ?? ""; }
        }
    }
}
