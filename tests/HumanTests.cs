/*
 * Plays the human fighter through its taps. A tap swings or throws, and while the human is held,
 * taps fill a strength bar that drains over time until the human breaks free. The tests also check
 * that stored shields absorb grabs, which knockouts count, that a round ends when all bots or the
 * human fall, and that the camera follows.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HumanTests
{
    [Fact]
    public void TapsSwingThrowAndStruggleFree()
    {
        Play.Round();
        SJPlayer human = Play.Fighter(0), bot = Play.Fighter(1), grabber = Play.Fighter(2);
        Play.Run("click Player0 PlayerClick");
        Assert.Equal(SJPlayer.PlayerState.Attacking, human.playerState);
        Play.Run("wait 0.4");
        // After a 0.4 s swing, a grab and one tap throw the held bot onto the human's root.
        Play.Grab(human, bot);
        Play.Run("click Player0 PlayerClick");
        Assert.Null(human.hitedPlayer);
        Assert.Equal(human.playerRoot, bot.transform.parent);

        Play.Grab(grabber, human);
        // With the grabber's throw timer gone, the human stays held so the bar can be watched.
        TimerManager.Destroy("WaitThrow" + grabber.GetInstanceID());
        Image bar = GameScene.instance.qiliImage;
        Play.Run("click Player0 PlayerClick", "wait 0.3");
        float filled = bar.fillAmount;
        Assert.True(filled > 0);
        // Two seconds without taps drain the bar below its earlier fill.
        Play.Run("wait 2");
        Assert.True(bar.fillAmount < filled);
        // Tapping is retried up to 20 times. Breaking free leaves the grabber empty and hides the
        // bar's root.
        for (int i = 0; i < 20 && human.playerState == SJPlayer.PlayerState.beAttack; i++)
            Play.Run("click Player0 PlayerClick");
        Assert.Equal(SJPlayer.PlayerState.Running, human.playerState);
        Assert.Null(grabber.hitedPlayer);
        Assert.False(GameScene.instance.qiliRoot.activeSelf);

        // Strength left when thrown doesn't carry over to the next grab.
        Play.Grab(grabber, human);
        // Three taps build strength before the throw. After landing and a fresh grab, one tap
        // leaves the bar below 0.3 with the human still held, so the fill was reset.
        Play.Run("click Player0 PlayerClick", "click Player0 PlayerClick", "click Player0 PlayerClick");
        grabber.ThrowPlayer();
        Play.Run("collide Player0 Ground");
        Play.Grab(grabber, human);
        Play.Run("click Player0 PlayerClick", "wait 0.3");
        Assert.Equal(SJPlayer.PlayerState.beAttack, human.playerState);
        Assert.True(bar.fillAmount < 0.3f);
    }

    [Fact]
    public void AStoredShieldAbsorbsAGrab()
    {
        Play.Start();
        PlayerPrefs.SetInt("hudunCount", 2);
        Play.Run("click SceneManager ChangeTo Game", "wait 4");
        SJPlayer human = Play.Fighter(0), bot = Play.Fighter(1);
        Assert.Equal("X2", human.hudunCount.text);
        // A grab lands only by chance, so up to 50 tries run until one is absorbed and the stored
        // count drops. The absorbed grab leaves the human free.
        for (int i = 0; i < 50 && PlayerPrefs.GetInt("hudunCount") == 2; i++)
            bot.AttackSuccess(human);
        Assert.Equal("X1", human.hudunCount.text);
        Assert.Null(bot.hitedPlayer);
        Assert.Equal(SJPlayer.PlayerState.Running, human.playerState);
        for (int i = 0; i < 50 && PlayerPrefs.GetInt("hudunCount") == 1; i++)
            bot.AttackSuccess(human);
        // With no shields left, the shield display's parent is hidden and a grab holds.
        Assert.False(human.hudunCount.transform.parent.gameObject.activeSelf);
        Play.Grab(bot, human);
        Assert.Equal(SJPlayer.PlayerState.beAttack, human.playerState);
    }

    [Fact]
    public void KnockoutsCountForTheHumanAndEndTheRound()
    {
        Play.Round();
        SJPlayer human = Play.Fighter(0), landed = Play.Fighter(3);
        GameObject finish = SceneManager.instance.scenes[(int)SceneManager.SceneName.Finish].gameObject;
        Play.Grab(human, landed);
        Play.Run("click Player0 PlayerClick", "collide Player3 Ground");
        Assert.Equal(SJPlayer.PlayerState.Running, landed.playerState);
        Assert.True(landed.m_collider.enabled);
        Assert.True(landed.transform.position.magnitude < 0.1f);

        Play.Grab(human, Play.Fighter(1));
        // Only fighter 1, the one the human threw, counts. Fighter 2 falling too leaves the count
        // at X1.
        Play.Run("click Player0 PlayerClick", "collide Player1 KillZone", "collide Player2 KillZone");
        Assert.Equal("X1", GameScene.instance.killCount.text);
        // Fighters 3 to 9 fall, so all nine bots are out and the Finish screen opens.
        for (int i = 3; i < 10; i++)
            Play.Run("collide Player" + i + " KillZone");
        Assert.True(finish.activeSelf);
        Assert.False(SJGameCtrl.isStart);

        // In a fresh round, the human falling ends it just as well.
        Play.Run("click SceneManager ChangeTo Game", "wait 4", "collide Player0 KillZone");
        Assert.True(finish.activeSelf);
        Assert.False(SJGameCtrl.isStart);
        Assert.False(human.gameObject.activeSelf);
    }

    [Fact]
    public void CameraFollowsTheHuman()
    {
        Play.Round();
        Play.Fighter(0).transform.position = new Vector3(3, 0, -2);
        Play.Run("wait 0.02");
        // The camera keeps the human's x and z and sits 20 units above.
        Assert.Equal(new Vector3(3, 20, -2), Camera.main.transform.position);
    }
}
