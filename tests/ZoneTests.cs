/*
 * Tests of the score zone, the win and SoundManager. Exactly one object tagged "Zone" is expected
 * at a time. A player scores 100 on entering it and 10 for each second inside. A player who
 * reaches 1000 wins, and the game returns to the menu a few seconds later.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ZoneTests
{
    /// <summary>
    /// Single throws when there is no zone or more than one.
    /// </summary>
    static GameObject ActiveZone() => GameObject.FindGameObjectsWithTag("Zone").Single();

    [Fact]
    public void TheActiveZonePaysOnEnteringAndEachSecondThenMoves()
    {
        Game game = Play.Round();
        GameObject player = game.pads[0], zone = ActiveZone();
        player.transform.position = zone.transform.position;
        game.Run("wait 3.01");
        // 100 on entering plus 3 × 10 for three seconds inside gives 130.
        Assert.Equal(130, player.GetComponent<ScoreKeeper>()._score);
        player.transform.position = Vector3.zero;
        game.Run("wait 2");
        // Nothing is paid once the player has left.
        Assert.Equal(130, player.GetComponent<ScoreKeeper>()._score);
        game.Run("wait 11");
        // About 16 s after the round starts, a different zone is active and the "zone moved"
        // effect has played.
        Assert.NotSame(zone, ActiveZone());
        Assert.Equal("zone moved", SoundManager.Instance.EffectsSource.clip.name);
    }

    [Fact]
    public void TheWinnerIsShownAndTheMenuReturns()
    {
        Game game = Play.Round();
        GameObject winner = game.pads[0];
        winner.GetComponent<ScoreKeeper>().increaseScore(750);
        game.Run("wait 0.04");
        // At 750 the music switches to "close to winning"; another 250 brings the score to 1000
        // and the win.
        Assert.Equal("close to winning", SoundManager.Instance.MusicSource.clip.name);
        winner.GetComponent<ScoreKeeper>().increaseScore(250);
        game.Run("wait 0.02");
        // The win shows canvas child 6, hides child 3, stops the music, plays "win", resets the
        // score to 0 and freezes the player.
        Assert.True(Play.Text(winner, 6).enabled);
        Assert.False(Play.Text(winner, 3).enabled);
        Assert.False(SoundManager.Instance.MusicSource.isPlaying);
        Assert.Equal("win", SoundManager.Instance.EffectsSource.clip.name);
        Assert.Equal(0, winner.GetComponent<ScoreKeeper>()._score);
        Assert.False(winner.GetComponent<CharacterController>().enabled);
        game.Run("wait 3");
        Assert.False(SoundManager.Instance.EffectsSource.isPlaying);
        game.Run("wait 2.1");
        // The win effect ends within 3 s, and the Menu scene loads about 5.1 s after the win.
        Assert.Equal("Menu", Engine.scene);
    }

    [Fact]
    public void SoundManagerPlaysAndStopsClips()
    {
        Play.Round();
        SoundManager sound = SoundManager.Instance;
        AudioClip a = new AudioClip { name = "a" }, b = new AudioClip { name = "b" };
        sound.RandomSoundEffect(a, b);
        Assert.Contains(sound.EffectsSource.clip, new[] { a, b });
        // The random effect is one of the two clips, played with a pitch within ±0.05 of 1.
        Assert.InRange(sound.EffectsSource.pitch, 0.95f, 1.05f);
        sound.PlayMusic(b);
        Assert.Same(b, sound.MusicSource.clip);
        sound.StopAll();
        Assert.False(sound.MusicSource.isPlaying || sound.EffectsSource.isPlaying);
        // The clip plays for 0.5 s: it is still playing at 0.3 s and stopped by 0.6 s.
        sound.PlayEffectForSeconds(0.5f, a);
        Engine.Frame(0.3f);
        Assert.True(sound.EffectsSource.isPlaying);
        Engine.Frame(0.3f);
        Assert.False(sound.EffectsSource.isPlaying);
    }

    [Fact]
    public void AZoneCountsAPlayerOnceAndADisabledZoneStopsPaying()
    {
        Game game = Play.Round();
        GameObject player = game.pads[0], zone = ActiveZone();
        zone.SendMessage("OnTriggerEnter", player.GetComponent<CharacterController>());
        zone.SendMessage("OnTriggerEnter", player.GetComponent<CharacterController>());
        // Two entries without leaving count once, for 100.
        Assert.Equal(100, player.GetComponent<ScoreKeeper>()._score);
        zone.SetActive(false);
        zone.SetActive(true);
        game.Run("wait 2");
        // Turning the zone off and on again stops the per-second pay.
        Assert.Equal(100, player.GetComponent<ScoreKeeper>()._score);
    }

    [Fact]
    public void TheFirstPlayerInJoinOrderAtTheWinningScoreWins()
    {
        Game game = Play.Round();
        // Both pads are at or above 1000, but pad 1 wins because pads are checked in join order,
        // not by highest score.
        game.pads[1].GetComponent<ScoreKeeper>()._score = 1200;
        game.pads[0].GetComponent<ScoreKeeper>()._score = 1000;
        game.Run("wait 0.02");
        Assert.True(Play.Text(game.pads[0], 6).enabled);
        Assert.False(Play.Text(game.pads[1], 6).enabled);
    }
}
