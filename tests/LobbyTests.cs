/*
 * Tests of the lobby. Each test drives a fresh Game through text commands such as "play", "join",
 * "show" and "wait". It then reads the joined pads, their components, canvas texts and cameras.
 * Play.Round gives a two-player game that is already past the countdown. The tests share static
 * state: the CameraManager and RespawnManager singletons, and objects found by tag.
 */
using System.Linq;
using Cinemachine;
using UnityEngine;
using Xunit;

public class LobbyTests
{
    /// <summary>
    /// Only x and z are compared, with exact float equality, so a player counts as on a point at
    /// any height.
    /// </summary>
    static bool OnRespawnPoint(GameObject player) =>
        GameObject.FindGameObjectsWithTag("Respawn").Any(p => p.transform.position.x == player.transform.position.x && p.transform.position.z == player.transform.position.z);

    [Fact]
    public void EachPadBecomesAPlayerWithItsOwnCameraUpToFour()
    {
        var game = new Game();
        game.Run("play");
        Assert.Equal("player 1 joined\n", game.Run("join"));
        GameObject first = game.pads[0];
        // Player IDs start at 1, and the ActionReplay and ScoreKeeper components both receive the
        // same ID.
        Assert.Equal(1, first.GetComponent<ActionReplay>().playerID);
        Assert.Equal(1, first.GetComponent<ScoreKeeper>()._playerId);
        // Canvas child 5 holds the join message.
        Assert.Equal("Player Joins the Fight", Play.Text(first, 5).text);
        // The player's camera follows the player's first child transform.
        Assert.Same(first.transform.GetChild(0), CameraManager.Instance.GetMyCamera(first).GetComponent<CinemachineVirtualCamera>().Follow);
        Assert.True(OnRespawnPoint(first));
        game.Run("join");
        // With two players, player 1 has the top half of the screen, from (0, 0.5) to (1, 1).
        Assert.Contains("player 1: view (0, 0.5)-(1, 1)", game.Run("show"));
        game.Run("join");
        game.Run("join");
        // A fifth join is refused, and the four existing pads keep IDs 1 to 4.
        Assert.Equal("no pad can join now\n", game.Run("join"));
        Assert.Equal(4, game.pads[3].GetComponent<ScoreKeeper>()._playerId);
        string screen = game.Run("show");
        // With four players the screen splits into quarters: player 1 is top-left and player 4 is
        // bottom-right.
        Assert.Contains("player 1: view (0, 0.5)-(0.5, 1)", screen);
        Assert.Contains("player 4: view (0.5, 0)-(1, 0.5)", screen);
    }

    [Fact]
    public void TwoPlayersStartTheRoundAfterASevenSecondCountdown()
    {
        var game = new Game();
        game.Run("play");
        game.Run("join");
        // Canvas child 4 shows the waiting text; a single player only sees the requirement.
        Assert.Equal("Waiting for players, 2 required", Play.Text(game.pads[0], 4).text);
        game.Run("join");
        // The second join starts the countdown, and the text already shows the remaining seconds.
        Assert.StartsWith("Waiting for players 6.9", Play.Text(game.pads[0], 4).text);
        // Shooting stays disabled until the countdown ends.
        Assert.False(game.pads[0].GetComponent<rayCastChecker>().enabled);
        // 7.1 s clears the seven-second countdown with a small margin.
        game.Run("wait 7.1");
        GameObject player = game.pads[1];
        // Once the round starts, child 3 shows, and the waiting text (4) and join message (5)
        // hide.
        Assert.True(Play.Text(player, 3).enabled);
        Assert.False(Play.Text(player, 4).enabled);
        Assert.False(Play.Text(player, 5).enabled);
        Assert.True(player.GetComponent<CharacterController>().enabled);
        Assert.True(player.GetComponent<rayCastChecker>().enabled);
        Assert.True(player.GetComponent<ActionReplay>().enabled);
    }

    [Fact]
    public void SticksWalkAndTurnThePlayerOnTheFloor()
    {
        Game game = Play.Round();
        GameObject player = game.pads[0];
        // Pad 1 pushes its stick straight forward; after 1 s, z lands near 4 at the walking speed
        // of 4 a second.
        game.Run("move 1 0 1");
        game.Run("wait 1");
        Vector3 at = player.transform.position;
        Assert.InRange(at.z, 3.5f, 4.5f);
        Assert.InRange(at.y, -0.05f, 0.05f);
        Assert.True(player.GetComponent<StarterAssets.FirstPersonController>().Grounded);
        game.Run("move 1 0 0");
        // Turning the look stick right for 0.5 s swings the facing at least as far as forward.x
        // 0.7.
        game.Run("look 1 1 0");
        game.Run("wait 0.5");
        Assert.InRange(player.transform.forward.x, 0.7f, 1);
    }

    [Fact]
    public void CameraSwapFollowsAnotherPlayerAndResets()
    {
        Game game = Play.Round();
        GameObject one = game.pads[0], two = game.pads[1];
        // The 0.04 s wait gives the swapped camera a frame to move onto player two's first child.
        CameraManager.Instance.SwapCameraForPlayer(one, two);
        game.Run("wait 0.04");
        Assert.Equal(two.transform.GetChild(0).position, CameraManager.Instance.GetMyCamera(one).transform.position);
        CameraManager.Instance.ResetCameraForPlayer(one);
        game.Run("wait 0.04");
        Assert.Equal(one.transform.GetChild(0).position, CameraManager.Instance.GetMyCamera(one).transform.position);
    }

    [Fact]
    public void RespawnSkipsOccupiedPointsAndAPointFreesWhenLeft()
    {
        Game game = Play.Round();
        GameObject[] points = GameObject.FindGameObjectsWithTag("Respawn");
        // Exactly one point is left available, so the respawn has only one place it can choose.
        GameObject free = points.First(p => p.GetComponent<TrackOccupation>().getAvailable());
        foreach (GameObject p in points.Where(p => p != free)) p.GetComponent<TrackOccupation>()._available = false;
        GameObject player = game.pads[0];
        RespawnManager.Instance.Respawn(player.transform);
        Assert.Equal(free.transform.position, player.transform.position);
        // Respawning onto a point marks that point occupied.
        Assert.False(free.GetComponent<TrackOccupation>().getAvailable());
        // Walking away for 1 s frees the point again.
        game.Run("move 1 0 1");
        game.Run("wait 1");
        Assert.True(free.GetComponent<TrackOccupation>().getAvailable());
    }

    [Fact]
    public void CameraManagerHasNoFifthCamera()
    {
        var game = new Game();
        game.Run("play");
        for (int i = 0; i < 4; i++) game.Run("join");
        // After four joins every camera is taken, so getAvailableCamera returns (null, 0).
        Assert.Equal(((GameObject)null, 0), CameraManager.Instance.getAvailableCamera());
    }
}
