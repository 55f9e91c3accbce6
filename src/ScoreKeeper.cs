/*
 * Holds a player's score, kill count and id; increaseScore adds to the score and writes "score: N"
 * to the fourth child of that player's canvas.
 */
using TMPro;
using UnityEngine;


public class ScoreKeeper : MonoBehaviour
{
    public int _score;
    public int _playersKilled;
    public int _playerId;

    public void increaseScore(int amount)
    {
        _score += amount;
        CameraManager.Instance.GetMyCamera(gameObject).GetComponent<CanvasHolder>()._canvas.transform.GetChild(3).GetComponent<TextMeshProUGUI>().text = "score: " + _score.ToString();
    }
}
