/*
 * Checks that Escape calls Quit on an IQuit component when one exists and otherwise requests an
 * app quit. It also checks that the test screen logs its channel, its ad shows and the lines its
 * buttons print.
 */
using UnityEngine;
using Xunit;

public class KitTests
{
    class Quitter : MonoBehaviour, TJApp.IQuit
    {
        public int calls;
        public void Quit() { calls++; }
    }

    [Fact]
    public void EscapeQuitsThroughIQuitElseTheKitTools()
    {
        Play.Start();
        Play.Run("key Escape");
        Assert.True(Application.quitRequested);
        Application.quitRequested = false;
        Quitter quitter = VELMENEX.DevKit.TJDK.GO.AddComponent<Quitter>();
        Play.Run("key Escape");
        Assert.Equal(1, quitter.calls);
        Assert.False(Application.quitRequested);
    }

    [Fact]
    public void TestScreenLogsChannelAndRunsItsButtons()
    {
        Play.Start("xiaomi", "test");
        Play.Run("wake", "click test Reward", "click test Pay1");
        // Lines are trimmed so line endings and padding don't spoil exact matches.
        string[] lines = Play.Log.ToString().Split('\n', System.StringSplitOptions.TrimEntries);
        Assert.Contains("Channel = xiaomi", lines);
        Assert.Contains("ad shown: normal", lines);
        Assert.Contains("ad shown: reward1", lines);
        Assert.Contains("发放奖励", lines);
        Assert.Contains("不发奖励", lines);
    }
}
