using UnityEngine;
using Xunit;

// Engine state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    [Fact]
    public void J1_MenuOpensWithDefaultVolumeAndMusic()
    {
        string screen = new Game().Run("show");
        Assert.Contains("volume slider 0.50, listener volume 0.25, menu music playing", screen);
    }
}
