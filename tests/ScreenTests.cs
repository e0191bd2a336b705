/*
 * Covers taps ignored while a screen fades in, the kill banner's timing, the arrow pointing to a
 * far fighter, shop buys under each payment outcome and channel, and the rate screen's store link
 * and shields. Lines counts the log lines that begin with a prefix.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests
{
    static SceneCtrl Screen(SceneManager.SceneName name)
    {
        return SceneManager.instance.scenes[(int)name];
    }

    static int Lines(string start)
    {
        return Play.Log.ToString().Split('\n').Count(l => l.StartsWith(start));
    }

    [Fact]
    public void AnOpenedScreenTakesTapsOnlyOnceFadedIn()
    {
        Play.Start();
        // The Close tap right after opening is logged as ignored and the shop stays open. After
        // 0.2 s the same tap closes it.
        Play.Run("click SceneManager OpenScene Shop", "click Shop Close");
        Assert.Equal(1, Lines("ignored: Shop"));
        Assert.True(Screen(SceneManager.SceneName.Shop).gameObject.activeSelf);
        Play.Run("wait 0.2", "click Shop Close");
        Assert.False(Screen(SceneManager.SceneName.Shop).gameObject.activeSelf);
    }

    [Fact]
    public void KillBannerAndOffScreenArrow()
    {
        Play.Round();
        GameScene game = GameScene.instance;
        Play.Run("click Game ShowKillInfo Player1/Name Player2/Name", "wait 2");
        Assert.Equal(Play.Fighter(1).nameText.text, game.aName.text);
        Assert.Equal(1f, game.killRoot.transform.localScale.x);
        // A second kill while the banner shows keeps it up 2 s later. It only shrinks to 0 another
        // 1.5 s on.
        Play.Run("click Game ShowKillInfo Player3/Name Player2/Name", "wait 2");
        Assert.Equal(1f, game.killRoot.transform.localScale.x);
        Play.Run("wait 1.5");
        Assert.Equal(0f, game.killRoot.transform.localScale.x);
        Play.Run("click Game ShowSizeUp", "wait 0.6", "click Game ShowSizeUp", "wait 0.6");
        Assert.True(game.SizeUp.activeSelf);

        RectTransform arrow = (RectTransform)new GameObject("Arrow", typeof(RectTransform)).transform;
        Transform target = Play.Fighter(5).transform;
        target.position = Play.Fighter(0).transform.position + new Vector3(1, 0, 1);
        // A fighter one unit off diagonally is on screen and gets no arrow. One offset by (20, 5)
        // gets an arrow at (360, 90), the same 4:1 ratio as the offset.
        game.SyncPos(arrow, target.gameObject);
        Assert.False(arrow.gameObject.activeSelf);
        target.position = Play.Fighter(0).transform.position + new Vector3(20, 0, 5);
        game.SyncPos(arrow, target.gameObject);
        Assert.True(arrow.gameObject.activeSelf);
        Assert.Equal(360f, arrow.anchoredPosition3D.x, 3);
        Assert.Equal(90f, arrow.anchoredPosition3D.y, 3);
    }

    [Fact]
    public void ShopSellsThroughTheStore()
    {
        Play.Start("tianzi");
        ShopScene shop = (ShopScene)Screen(SceneManager.SceneName.Shop);
        // With the store refusing payment, one failure toast is logged, the coins stay at 0 and
        // the remove-ads button stays.
        Play.Run("click SceneManager OpenScene Shop", "wait 0.3", "click Shop Pay 0");
        Assert.Equal(1, Lines("toast: 支付失败"));
        Assert.Equal("0", shop.coinUnit.coinText.text);
        Assert.True(shop.RemoveAdBtn.activeSelf);

        TJIap.pays = true;
        // With payment allowed, the three buys end with 300 coins on the main screen's counter,
        // log no further toast, turn freeAd off and hide the remove-ads button.
        Play.Run("click Shop Pay 0", "click Shop Pay 9", "click Shop Pay 4", "click Shop Close");
        Assert.Equal("300", shop.mainScenecoinUnit.coinText.text);
        Assert.Equal(1, Lines("toast:"));
        Assert.False(TJAds.freeAd);
        Assert.False(shop.RemoveAdBtn.activeSelf);

        // On the xiaomi channel the shop opens without that button, even with saved data cleared.
        Environment.SetEnvironmentVariable("KIT_CHANNEL", "xiaomi");
        PlayerPrefs.DeleteAll();
        Play.Run("click SceneManager OpenScene Shop");
        Assert.False(shop.RemoveAdBtn.activeSelf);
    }

    [Fact]
    public void RatingOpensTheChannelsStorePageAndGivesTwoShields()
    {
        Play.Start("xiaomi");
        // On xiaomi, rating opens that channel's store page once and gives two shields 0.6 s
        // later, closing the screen.
        Play.Run("click SceneManager OpenScene Rate", "wait 0.3", "click Rate RateUS");
        Assert.Equal(1, Lines("store page: xiaomi"));
        Play.Run("wait 0.6");
        Assert.Equal(2, PlayerPrefs.GetInt("hudunCount"));
        Assert.False(Screen(SceneManager.SceneName.Rate).gameObject.activeSelf);

        Environment.SetEnvironmentVariable("KIT_CHANNEL", "elsewhere");
        // On another channel no store page line appears, yet the two shields are still given.
        Play.Run("click SceneManager OpenScene Rate", "wait 0.3", "click Rate RateUS", "wait 0.6");
        Assert.Equal(1, Lines("store page:"));
        Assert.Equal(4, PlayerPrefs.GetInt("hudunCount"));
    }
}
