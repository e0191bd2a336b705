/*
 * Checks which screens are open at launch and how a round opens. Ten active, named fighters stand
 * at distinct spawn points, then a countdown starts play between 3.4 s and 4 s.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests
{
    static string[] OpenScreens()
    {
        // Names every screen whose object is active, in the order of the screens list.
        return SceneManager.instance.scenes.Where(s => s.gameObject.activeSelf).Select(s => s.name).ToArray();
    }

    [Fact]
    public void LaunchOpensTitle()
    {
        Play.Start();
        Assert.Equal(new[] { "Title" }, OpenScreens());
        Assert.Contains("TJDK (UnityEngine.GameObject)", Play.Log.ToString());
    }

    [Fact]
    public void RoundShowsTenNamedFightersAtSpawnPointsThenCountsDown()
    {
        Play.Start();
        Play.Run("click SceneManager ChangeTo Game", "wait 3.4");
        List<SJPlayer> players = SJGameCtrl.ins.players;
        Assert.Equal(new[] { "Game" }, OpenScreens());
        Assert.All(players, p => Assert.True(p.gameObject.activeSelf));
        IEnumerable<string> spawns = SJGameCtrl.ins.transforms.Select(t => t.position.ToString());
        // Intersect drops duplicates, so a count of 10 means every fighter stands on a different
        // spawn point.
        Assert.Equal(10, players.Select(p => p.transform.position.ToString()).Intersect(spawns).Count());
        Assert.Equal(NameCreater.GetPlayerName(), players[0].nameText.text);
        Assert.Equal(9, players.Skip(1).Select(p => p.nameText.text).Distinct().Count());
        Assert.False(SJGameCtrl.isStart);

        Play.Run("wait 0.6");
        Assert.True(SJGameCtrl.isStart);
        Assert.False(GameScene.instance.startCroot.activeSelf);
        Assert.Equal("X0", GameScene.instance.killCount.text);
    }
}
