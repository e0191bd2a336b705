using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Starts the program afresh, as a new run of the app, keeps what it logs and types its commands.
static class Play
{
    public static StringWriter Log;

    public static void Start(string channel = "", params string[] args)
    {
        PlayerPrefs.DeleteAll();
        SJGameCtrl.isStart = false;
        Application.quitRequested = false;
        TJIap.pays = false;
        Environment.SetEnvironmentVariable("KIT_CHANNEL", channel);
        UnityEngine.Random.InitState(7);
        Console.SetOut(Log = new StringWriter());
        Program.Start(args);
    }

    public static void Run(params string[] lines)
    {
        foreach (string line in lines)
            Program.Run(line);
    }

    public static void Round()
    {
        Start();
        Run("click SceneManager ChangeTo Game", "wait 4");
    }

    public static SJPlayer Fighter(int index)
    {
        return SJGameCtrl.ins.players[index];
    }

    // Tries the grab until the half chance lets it through.
    public static void Grab(SJPlayer by, SJPlayer target)
    {
        for (int i = 0; i < 50 && by.hitedPlayer != target; i++)
            by.AttackSuccess(target);
    }
}
