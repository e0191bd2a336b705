using Xunit;

public class KitTests
{
    [Fact]
    public void TestScreenLogsChannelAndRunsItsButtons()
    {
        Play.Start("xiaomi", "test");
        Play.Run("wake", "click test Reward", "click test Pay1");
        string[] lines = Play.Log.ToString().Split('\n', System.StringSplitOptions.TrimEntries);
        Assert.Contains("Channel = xiaomi", lines);
        Assert.Contains("ad shown: normal", lines);
        Assert.Contains("ad shown: reward1", lines);
        Assert.Contains("发放奖励", lines);
        Assert.Contains("不发奖励", lines);
    }
}
