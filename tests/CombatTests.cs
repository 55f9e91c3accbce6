using System.Linq;
using Cinemachine;
using StarterAssets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CombatTests
{
    [Fact]
    public void AimingSwapsTheCrosshairAndAShotKillsAndScores()
    {
        Game game = Play.Round();
        GameObject shooter = game.pads[0], target = game.pads[1];
        Play.Face(shooter, target.transform.position);
        game.Run("wait 0.04");
        Assert.True(Play.Canvas(shooter).GetChild(1).gameObject.activeSelf);
        Assert.False(Play.Canvas(shooter).GetChild(0).gameObject.activeSelf);
        game.Run("shoot 1");
        game.Run("wait 0.04");
        Assert.True(shooter.GetComponent<LineRenderer>().enabled);
        game.Run("wait 0.06");
        Assert.False(shooter.GetComponent<LineRenderer>().enabled);
        Assert.False(target.GetComponent<Death>()._alive);
        Assert.Equal("score: 100", Play.Text(shooter, 3).text);
        Assert.Equal("enemy hit", SoundManager.Instance.EffectsSource.clip.name);
    }

    [Fact]
    public void TheVictimSeesADeathScreenThenRespawnsOnAFreePoint()
    {
        Game game = Play.Round();
        GameObject killer = game.pads[0], victim = game.pads[1];
        Play.Kill(game);
        Assert.False(victim.GetComponent<FirstPersonController>().enabled);
        Assert.Equal(new Vector3(8, 0, 8), killer.transform.position);
        Assert.True(Play.Text(victim, 2).enabled);
        Assert.Equal("killed by player: 1", Play.Text(victim, 2).text);
        Assert.False(Play.Canvas(victim).GetChild(0).GetComponent<Image>().enabled);
        game.Run("wait 4");
        Assert.False(Play.Text(victim, 2).enabled);
        Assert.Equal("killed by", Play.Text(victim, 2).text);
        Assert.True(victim.GetComponent<Death>()._alive);
        Assert.True(victim.GetComponent<FirstPersonController>().enabled);
        Assert.Contains(GameObject.FindGameObjectsWithTag("Respawn"), p => p.transform.position.Equals(victim.transform.position));
    }

    [Fact]
    public void AReplayCopyReEnactsTheVictimUntilItRespawns()
    {
        Game game = Play.Round();
        GameObject victim = game.pads[1];
        Vector3 first = ActionReplayManager.Instance.getRecordsForPlayer(2)[0].player_position;
        Play.Kill(game);
        GameObject copy = GameObject.FindGameObjectsWithTag("Replay").Single();
        Assert.Equal(first.x + ActionReplayManager._MAP_OFFSET_FOR_REPLAY, copy.transform.position.x, 3);
        Assert.Equal(ActionReplayManager._MAP_OFFSET_FOR_REPLAY, victim.transform.position.x, 3);
        game.Run("wait 1");
        // The killer's recorded past, not where it has been moved since.
        Assert.Equal(ActionReplayManager._MAP_OFFSET_FOR_REPLAY, victim.transform.position.x, 3);
        game.Run("wait 3.5");
        Assert.Empty(GameObject.FindGameObjectsWithTag("Replay"));

        // Killed again soon after the respawn, the victim has fewer records than the killer, who
        // stood at x 8 and then at x 2 for the last 1.5 s before the kill.
        game.pads[0].transform.position = new Vector3(2, 0, -2);
        game.Run("wait 1.5");
        Play.Kill(game);
        game.Run("wait 3.7");
        Assert.Equal(2 + ActionReplayManager._MAP_OFFSET_FOR_REPLAY, victim.transform.position.x, 3);
        // The respawn stays on the map, where the replay does not move it again.
        game.Run("wait 0.4");
        Assert.Contains(GameObject.FindGameObjectsWithTag("Respawn"), p => p.transform.position.Equals(victim.transform.position));

        // A killer that has never recorded: one copy, which still re-enacts the victim.
        game = Play.Round();
        victim = game.pads[1];
        game.Run("move 2 0 1");
        game.Run("wait 0.5");
        game.Run("move 2 0 0");
        game.Run("join");
        Play.Kill(game, 3, 2);
        game.Run("wait 1.9");
        Assert.False(victim.GetComponent<Death>()._alive);
        copy = GameObject.FindGameObjectsWithTag("Replay").Single();
        Assert.Equal(victim.transform.position.z, copy.transform.position.z, 3);
    }

    [Fact]
    public void AimAssistTurnsTowardAnEnemyAhead()
    {
        Game game = Play.Round();
        GameObject player = game.pads[0];
        player.transform.rotation = Quaternion.Euler(0, 35, 0);
        game.Run("wait 0.5");
        Assert.InRange(Vector3.Angle(player.transform.forward, new Vector3(1, 0, 1)), 0, 2);
    }

    [Fact]
    public void ReplayManagerKeepsTheLast240RecordsAPlayer()
    {
        Play.Round();
        for (int i = 0; i < 300; i++)
            ActionReplayManager.Instance.AddRecord(9, new ActionReplayRecord { player_position = new Vector3(i, 0, 0) });
        ActionReplayManager.Instance.RemoveOutdatedReplays();
        var records = ActionReplayManager.Instance.getRecordsForPlayer(9);
        Assert.Equal(240, records.Count);
        Assert.Equal(60, records[0].player_position.x);
    }

    [Fact]
    public void AShotAtOnesOwnCapsuleOrByTheDeadKillsNobody()
    {
        Game game = Play.Round();
        GameObject shooter = game.pads[0], target = game.pads[1];
        GameObject camera = CameraManager.Instance.GetMyCamera(shooter);
        camera.GetComponent<CinemachineVirtualCamera>().Follow = null;
        camera.transform.position = new Vector3(0, 1.6f, 3);
        camera.transform.rotation = Quaternion.Euler(0, 180, 0);
        game.Run("shoot 1");
        game.Run("wait 0.1");
        Assert.Equal(0, shooter.GetComponent<ScoreKeeper>()._score);

        game = Play.Round();
        shooter = game.pads[0];
        target = game.pads[1];
        shooter.GetComponent<Death>()._alive = false;
        Play.Kill(game);
        Assert.True(target.GetComponent<Death>()._alive);
        Assert.Equal(0, shooter.GetComponent<ScoreKeeper>()._score);
    }
}
