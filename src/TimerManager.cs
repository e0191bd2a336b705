/*
 * Static Add calls put timers into a list held by one component, created on first use, whose
 * Update checks each due time against Time.time every frame. A one-shot timer is removed before
 * its callback runs. A repeating timer is moved forward by one interval instead. Before any timer
 * is added, Destroy does nothing and IsHaveTimer returns false.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Name-keyed timers on game time. Several timers may share a name; Destroy removes them all.
/// </summary>
public class TimerManager : MonoBehaviour
{
    class Timer
    {
        public string name;
        public float due;
        public float interval;
        public bool repeat;
        public System.Action<object[]> callback;
        public object[] args;
    }

    static TimerManager ins;
    List<Timer> timers = new List<Timer>();

    static void Add(string name, float delay, System.Action<object[]> callback, object[] args, bool repeat)
    {
        // The object that ticks the timers is made on first use.
        if (ins == null)
            ins = new GameObject("TimerManager").AddComponent<TimerManager>();
        // The first delay doubles as the repeat interval: added at time 10 with delay 2, it is due
        // at 12, then 14.
        ins.timers.Add(new Timer { name = name, due = Time.time + delay, interval = delay, repeat = repeat, callback = callback, args = args });
    }

    public static void AddDelayTimer(string name, float delay, System.Action<object[]> callback)
    {
        Add(name, delay, callback, new object[0], false);
    }

    public static void AddTimer(string name, float delay, System.Action<object[]> callback, object[] args)
    {
        Add(name, delay, callback, args, false);
    }

    public static void AddTimerRepeat(string name, float interval, System.Action<object[]> callback)
    {
        Add(name, interval, callback, new object[0], true);
    }

    public static void Destroy(string name)
    {
        if (ins != null)
            ins.timers.RemoveAll(t => t.name == name);
    }

    public static bool IsHaveTimer(string name)
    {
        return ins != null && ins.timers.Exists(t => t.name == name);
    }

    void Update()
    {
        // A callback may add or destroy timers, its own included.
        foreach (Timer timer in timers.ToArray())
        {
            // The Contains check skips timers destroyed by an earlier callback in this frame.
            if (!timers.Contains(timer) || Time.time < timer.due)
                continue;
            if (timer.repeat)
                timer.due += timer.interval;
            else
                timers.Remove(timer);
            timer.callback(timer.args);
        }
    }
}
