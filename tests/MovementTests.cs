/*
 * Tests of movement in a round. They check how far one dash carries a player and that the laser
 * line starts at child 3. They also check the booster pad at (0, 0, -20), which throws a player to
 * about x 10, hides the orb and then waits ten seconds after the player leaves. The last test
 * walks a player into a box to push it.
 */
using UnityEngine;
using Xunit;

public class MovementTests
{
    [Fact]
    public void OneDashCarriesThePlayerDashSpeedTimesDashTimeAndTheLaserFollowsTheWeapon()
    {
        Game game = Play.Round();
        GameObject player = game.pads[0];
        player.GetComponent<rayCastChecker>()._shotTaken = true;
        game.Run("move 1 0 1");
        game.Run("dash 1");
        game.Run("wait 0.5");
        // 0.5 s of walking at 4 a second, and one dash of 10 a second for 0.2 s.
        Assert.InRange(player.transform.position.z, 3.9f, 4.1f);
        // The LineRenderer's first point must sit exactly on child 3.
        Assert.Equal(player.transform.GetChild(3).position, player.GetComponent<LineRenderer>().GetPosition(0));
    }

    [Fact]
    public void TheBoosterCarriesThePlayerThenWaitsTenSecondsAfterAnExit()
    {
        Game game = Play.Round();
        GameObject player = game.pads[0];
        // Standing on the booster for 0.6 s throws the player to x 9–11 and hides the orb.
        player.transform.position = new Vector3(0, 0, -20);
        game.Run("wait 0.6");
        Assert.Equal("booster", SoundManager.Instance.EffectsSource.clip.name);
        Assert.InRange(player.transform.position.x, 9, 11);
        Assert.False(game.orb.activeSelf);
        // A second try right away does nothing, so x stays exactly 0.
        player.transform.position = new Vector3(0, 0, -20);
        game.Run("wait 0.6");
        Assert.Equal(0, player.transform.position.x);
        // The player leaves the pad and the ten seconds pass; the orb returns and the booster
        // throws again.
        player.transform.position = Vector3.zero;
        game.Run("wait 10");
        Assert.True(game.orb.activeSelf);
        player.transform.position = new Vector3(0, 0, -20);
        game.Run("wait 0.6");
        Assert.InRange(player.transform.position.x, 9, 11);
    }

    [Fact]
    public void WalkingIntoABoxPushesItSideways()
    {
        Game game = Play.Round();
        GameObject player = game.pads[0];
        // The player starts at (-17, 0, -15) and walks in +x into the box. The box moves past x
        // -15 but keeps its height of 0.5.
        player.transform.position = new Vector3(-17, 0, -15);
        game.Run("move 1 1 0");
        game.Run("wait 1");
        Vector3 box = game.box.transform.position;
        Assert.True(box.x > -15);
        Assert.Equal(0.5f, box.y);
    }
}
