/*
 * Tests of the main menu. They cover the default volume, and how a slider value is squared into
 * AudioListener.volume, saved under "soundVolume" and restored after a game. They also cover
 * "play", "start" and "exit", the dropdown sample and the digits-only field.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Engine state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    [Fact]
    public void MenuOpensWithDefaultVolumeAndMusic()
    {
        string screen = new Game().Run("show");
        // By default the slider is 0.5 and the listener volume is 0.5² = 0.25.
        Assert.Contains("volume slider 0.50, listener volume 0.25, menu music playing", screen);
    }

    [Fact]
    public void VolumeIsAppliedSquaredStoredAndShownAgainAfterAGame()
    {
        var game = new Game();
        game.Run("volume 0.8");
        // A slider value of 0.8 gives 0.64 on the listener, checked to three decimals; PlayerPrefs
        // stores the unsquared 0.8.
        Assert.Equal(0.64f, AudioListener.volume, 3);
        Assert.Equal(0.8f, PlayerPrefs.GetFloat("soundVolume"));
        game.Run("play");
        // Loading Menu again and waiting a frame must restore the slider from the stored
        // preference.
        SceneManager.LoadScene("Menu");
        game.Run("wait 0.04");
        Assert.Contains("volume slider 0.80, listener volume 0.64", game.Run("show"));
    }

    [Fact]
    public void PlayAndStartLoadTheArenaAndStopTheMenuMusic()
    {
        var game = new Game();
        // Game.Get reads the menu's private "_musicSource" field.
        AudioSource music = Game.Get<AudioSource>(game.mainMenu, "_musicSource");
        game.Run("play");
        Assert.Equal("SampleScene", Engine.scene);
        Assert.False(music.isPlaying);
        // "start" on a fresh menu loads the same arena as "play".
        new Game().Run("start");
        Assert.Equal("SampleScene", Engine.scene);
    }

    [Fact]
    public void ExitStopsTheMusicAndEndsTheGame()
    {
        var game = new Game();
        AudioSource music = Game.Get<AudioSource>(game.mainMenu, "_musicSource");
        Assert.Equal("the game has ended\n", game.Run("exit"));
        Assert.True(game.over);
        Assert.False(music.isPlaying);
    }

    [Fact]
    public void DropdownSampleShowsTheSelectionOrAnError()
    {
        var game = new Game();
        // A second value of -1 means nothing is selected, which shows the error; "2 0" shows both
        // values.
        game.Run("dropdown 1 -1");
        Assert.Equal("Error: Please make a selection", game.dropdownResult.text);
        game.Run("dropdown 2 0");
        Assert.Equal("Selected values:\n2 - 0", game.dropdownResult.text);
    }

    [Fact]
    public void DigitsFieldKeepsOnlyDigits()
    {
        var game = new Game();
        // The letter is dropped, so "12a3" becomes "123".
        game.Run("digits 12a3");
        Assert.Contains("digits field: 123\n", game.Run("show"));
    }
}
