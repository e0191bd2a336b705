/*
 * Checks bot fighters in a started round: the ground heading of a carrier and of a bot bounced off
 * a wall, the timing of a swing's hit box, the grab a hit makes, and how a carried fighter is
 * thrown or breaks free. Named timers are destroyed by hand to block one outcome so the other can
 * be watched.
 */
using UnityEngine;
using Xunit;

public class BotTests
{
    /// <summary>
    /// Drops height so angles compare headings on the ground plane only.
    /// </summary>
    static Vector3 Flat(Vector3 v)
    {
        return new Vector3(v.x, 0, v.z);
    }

    [Fact]
    public void HeadingsKeepTheirQuadrant()
    {
        Play.Round();
        SJPlayer carrier = Play.Fighter(1), roamer = Play.Fighter(3);
        carrier.transform.position = new Vector3(1, 0, -5);
        Play.Grab(carrier, Play.Fighter(2));
        roamer.transform.position = new Vector3(2, 0, 6);
        // Taken before the collision, the vector from the wall to the roamer is the direction the
        // bot should turn to.
        Vector3 away = roamer.transform.position - GameObject.Find("Wall").transform.position;
        Play.Run("collide Player3 Wall");

        // A carrier walks away from the centre, also where z < 0.
        Assert.True(Vector3.Angle(Flat(carrier.PlayerRig.velocity), carrier.transform.position - carrier.midPoint.position) < 1);
        // After a wall a bot heads away from the contact, within 45°.
        Assert.True(Vector3.Angle(Flat(roamer.PlayerRig.velocity), away) <= 45.01f);
    }

    [Fact]
    public void SwingOpensTheHitBoxBrieflyAndAHitGrabs()
    {
        Play.Round();
        SJPlayer bot = Play.Fighter(1), target = Play.Fighter(2);
        Play.Run("trigger Player1/NeedAttack Player2");
        Assert.Equal(SJPlayer.PlayerState.Attacking, bot.playerState);
        // The hit box is still shut at 0.14 s, open by 0.24 s and shut again by 0.34 s, when the
        // bot is back to running.
        Play.Run("wait 0.14");
        Assert.False(bot.CheckAttack.activeSelf);
        Play.Run("wait 0.1");
        Assert.True(bot.CheckAttack.activeSelf);
        Play.Run("wait 0.1");
        Assert.False(bot.CheckAttack.activeSelf);
        Assert.Equal(SJPlayer.PlayerState.Running, bot.playerState);

        // A hit grabs only by chance, so the swing is retried up to 20 times. Each try touches the
        // target with the hit box 0.22 s in, which is inside its open window.
        for (int i = 0; i < 20 && bot.hitedPlayer == null; i++)
            Play.Run("trigger Player1/NeedAttack Player2", "wait 0.22", "trigger Player1/CheckAttack Player2", "wait 0.1");
        Assert.Equal(bot.AttackPoint, target.transform.parent);
        Assert.Equal(SJPlayer.PlayerState.haveMan, bot.playerState);
        Assert.Equal(SJPlayer.PlayerState.beAttack, target.playerState);
        Assert.False(target.m_collider.enabled);
    }

    [Fact]
    public void CarrierThrowsPastThrowDistanceAndAHeldBotBreaksFree()
    {
        Play.Round();
        SJPlayer carrier = Play.Fighter(1), thrown = Play.Fighter(2), holder = Play.Fighter(3), escaper = Play.Fighter(4);
        carrier.transform.position = new Vector3(9, 0, 0);
        Play.Grab(carrier, thrown);
        // Destroying these timers stops the thrown fighter from breaking free and the holder from
        // throwing, so each pair shows one outcome.
        TimerManager.Destroy("waitzhengtuo" + thrown.GetInstanceID());
        Play.Grab(holder, escaper);
        TimerManager.Destroy("WaitThrow" + holder.GetInstanceID());

        // Allows the carrier, placed 9 units out, up to 2 s in 0.02 s steps to let go.
        for (int i = 0; i < 100 && carrier.hitedPlayer != null; i++)
            Play.Run("wait 0.02");
        Assert.Equal(carrier.playerRoot, thrown.transform.parent);
        Assert.False(thrown.PlayerRig.isKinematic);
        Assert.False(thrown.m_collider.enabled);
        Play.Run("wait 0.12");
        Assert.True(thrown.m_collider.enabled);

        // Within 3 s the escaper, whose own timer was left running, is free and back under the
        // holder's root.
        Play.Run("wait 3");
        Assert.Null(holder.hitedPlayer);
        Assert.Equal(SJPlayer.PlayerState.Running, escaper.playerState);
        Assert.Equal(holder.playerRoot, escaper.transform.parent);

        // A thrown fighter's break-free timer leaves the next one grabbed alone.
        SJPlayer human = Play.Fighter(0), next = Play.Fighter(5);
        Play.Grab(human, Play.Fighter(6));
        Play.Run("click Player0 PlayerClick");
        Play.Grab(human, next);
        TimerManager.Destroy("waitzhengtuo" + next.GetInstanceID());
        Play.Run("wait 3");
        Assert.Equal(next, human.hitedPlayer);
    }
}
