using Xunit;

public class AdsTests
{
    [Fact]
    public void Ratio2CounterTurnsAShareIntoAShowCounter()
    {
        Assert.Equal(1f, TJAds.Ratio2Counter(0.5f));
        Assert.Equal(3f, TJAds.Ratio2Counter(0.75f));
        Assert.Equal(-1f, TJAds.Ratio2Counter(1f));
        Assert.Equal(-1f, TJAds.Ratio2Counter(2f));
        Assert.Equal(0f, TJAds.Ratio2Counter(-0.5f));
    }
}
