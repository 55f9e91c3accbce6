using TMPro;
using UnityEngine;

/// <summary>Drives the game the way the example does: its scenes, frames and pad messages.</summary>
static class Play
{
    /// <summary>A game in SampleScene whose two players have waited out the countdown; player 1
    /// stands at (0, 0, 0) and player 2 at (8, 0, 8).</summary>
    public static Game Round()
    {
        var game = new Game();
        game.Run("play");
        game.Run("join");
        game.Run("join");
        game.Run("wait 7.2");
        return game;
    }

    public static void Face(GameObject player, Vector3 target)
    {
        Vector3 d = target - player.transform.position;
        player.transform.rotation = Quaternion.LookRotation(new Vector3(d.x, 0, d.z));
    }

    public static Transform Canvas(GameObject player) =>
        CameraManager.Instance.GetMyCamera(player).GetComponent<CanvasHolder>()._canvas.transform;

    public static TextMeshProUGUI Text(GameObject player, int child) => Canvas(player).GetChild(child).GetComponent<TextMeshProUGUI>();

    /// <summary>Player <paramref name="killer"/> (1 unless named) turns to player
    /// <paramref name="victim"/> (2) and shoots it.</summary>
    public static void Kill(Game game, int killer = 1, int victim = 2)
    {
        Face(game.pads[killer - 1], game.pads[victim - 1].transform.position);
        game.Run("wait 0.04");
        game.Run("shoot " + killer);
        game.Run("wait 0.1");
    }
}
