/*
 * Singleton that tracks the active players and runs the end of a round. Each frame before a win it
 * checks scores against _winningScore and switches to tension music once any player reaches 75% of
 * it. On a win it shows the winner's message and freezes and zeroes every player. Five seconds
 * later it reactivates the spawner, resets the countdown and loads the Menu scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerManager : MonoBehaviour
{
    public List<GameObject> _activePlayers;
    [SerializeField]
    private int _winningScore;
    private bool _gameDone = false;
    [SerializeField] private AudioClip _gameWinningSound;
    public GameObject _spawner;
    private float _waitTime = 5f;

    private bool _closeToWin = false;
    public static PlayerManager Instance { get; private set; }
    private void Awake()
    {
        if(Instance != null && Instance != this)
        {
            Destroy(this);

        }
        else
        {

            Instance = this;
            _closeToWin = false;
        }

    }

    /// <summary>
    /// Matches on ActionReplay.playerID, not on ScoreKeeper's id, and returns null if no player has
    /// that id.
    /// </summary>
    public GameObject ReturnPlayerWithID(int id)
    {
        foreach(var player in _activePlayers)
        {
            if(player.GetComponent<ActionReplay>().playerID == id)
            {
                return player;
            }
        }
        return null;
    }

    public void RegisterPlayer(GameObject player)
    {
        _activePlayers.Add(player);

        // Players stay frozen until HandlePlayerSpawning's countdown ends and turns the controller
        // back on.
        player.GetComponent<CharacterController>().enabled = false;

        RespawnManager.Instance.Respawn(player.transform);
    }

    public void RemovePlayer(GameObject player)
    {
        _activePlayers.Remove(player);
    }



    private void Update()
    {
        if (_gameDone)
        {
            // Waits 5 seconds after the win before leaving for the menu.
            if (_waitTime > 0)
            {
                _waitTime -= Time.deltaTime;
            }
            else
            {
                SoundManager.Instance.StopMusic();
                _gameDone = false;

                _spawner.SetActive(true);

                HandlePlayerSpawning.Instance.ResetTime();
                SceneManager.LoadScene("Menu");
            }
        }
        else
        {
            var winCondition = CheckForWinCondition();

            bool win = winCondition.Item1;

            // Plays the tension music at most once, since nothing here clears _closeToWin after
            // Awake.
            if(_closeToWin == false)
            {
                if (CheckIfCloseToWinning())
                {
                    _closeToWin = true;
                    SoundManager.Instance.StopMusic();
                    SoundManager.Instance.PlayMusic(SoundManager.Instance._closeToWinningSound);
                }

            }

            // The close-to-win check above runs first, so if a score jumps past both thresholds in
            // one frame, the tension music starts and is stopped right here.
            if (win)
            {
                var winningPlayer = winCondition.Item2;

                CameraManager.Instance.GetMyCamera(winningPlayer).GetComponent<CanvasHolder>()._canvas.transform.GetChild(6).GetComponent<TMPro.TextMeshProUGUI>().enabled = true;

                Debug.Log($"Player {winningPlayer.GetComponent<ScoreKeeper>()._playerId} has won");
                
                SoundManager.Instance.StopMusic();
                SoundManager.Instance.PlayEffectForSeconds(3, _gameWinningSound);
                _gameDone = true;
                foreach (var player in _activePlayers) { player.GetComponent<CharacterController>().enabled = false;
                    CameraManager.Instance.GetMyCamera(player).GetComponent<CanvasHolder>()._canvas.transform.GetChild(3).transform.GetComponent<TMPro.TextMeshProUGUI>().enabled = false;
                    player.GetComponent<ScoreKeeper>()._score = 0;
                }
            }
        }
    }

    private bool CheckIfCloseToWinning()
    {
        foreach(var player in _activePlayers)
        {
            // E.g. with _winningScore 1000, a score of 750 counts.
            if(player.GetComponent<ScoreKeeper>()._score >= _winningScore*0.75f)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Players are checked in list order, so on a tie the player registered earlier wins.
    /// </summary>
    private (bool, GameObject) CheckForWinCondition()
    {
        foreach(var player in _activePlayers)
        {
            if(player.GetComponent<ScoreKeeper>()._score >= _winningScore)
            {
                return (true, player);
            }
        }

        return (false, null);
    }
}
