using UnityEngine;
using Xunit;

public class BotTests
{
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
        Vector3 away = roamer.transform.position - GameObject.Find("Wall").transform.position;
        Play.Run("collide Player3 Wall");

        // A carrier walks away from the centre, also where z < 0.
        Assert.True(Vector3.Angle(Flat(carrier.PlayerRig.velocity), carrier.transform.position - carrier.midPoint.position) < 1);
        // After a wall a bot heads away from the contact, within 45°.
        Assert.True(Vector3.Angle(Flat(roamer.PlayerRig.velocity), away) <= 45.01f);
    }
}
