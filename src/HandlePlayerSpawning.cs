/*
 * Gates the start of a round. With fewer than two players it keeps everyone's aiming off and shows
 * a waiting message. With two or more it counts down seven seconds, then enables movement, aiming
 * and replay recording for every active player. The player count only grows here, and BindCamera
 * uses it as each new player's replay id.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class HandlePlayerSpawning : MonoBehaviour
{
    private int _currentPlayerCount = 0;

    public static HandlePlayerSpawning Instance { get; private set; }

    /// <summary>
    /// Seconds left in the start countdown; ResetTime restores it for the next round.
    /// </summary>
    private float _waitTime = 7f;

    public InputAction _startButton;
    private void Awake()
    {
        if(Instance != null && Instance != this)
        {
            Destroy(this);
        }
        else
        {
            Instance = this;
        }
    }

    public void ResetTime()
    {
        _waitTime = 7;
    }
    

    void Update()
    {
       // The countdown runs from the first frame with two players, and players who join later do
       // not restart it.
       if(_currentPlayerCount <= 1)
        {
            foreach (var player in PlayerManager.Instance._activePlayers)
            {
                player.GetComponent<rayCastChecker>().enabled = false;
                CameraManager.Instance.GetMyCamera(player).GetComponent<CanvasHolder>()._canvas.transform.GetChild(4).gameObject.GetComponent<TMPro.TextMeshProUGUI>().text = "Waiting for players, 2 required";
            }
        }
        else if (_waitTime > 0)
        {
            _waitTime -= Time.deltaTime;
            foreach(var player in PlayerManager.Instance._activePlayers)
            {
                player.GetComponent<rayCastChecker>().enabled = false;
                // Shows up to two decimals, e.g. 3.456 as 3.46 and 5.5 as 5.5.
                CameraManager.Instance.GetMyCamera(player).GetComponent<CanvasHolder>()._canvas.transform.GetChild(4).gameObject.GetComponent<TMPro.TextMeshProUGUI>().text = "Waiting for players " + _waitTime.ToString("0.##") + "...";
            }

        }
        else
        {
            // The rest of this frame still runs; the deactivation stops further Update calls until
            // the object is reactivated.
            this.gameObject.SetActive(false);
            foreach(var player in PlayerManager.Instance._activePlayers)
            {
                var canvas = CameraManager.Instance.GetMyCamera(player).GetComponent<CanvasHolder>()._canvas;
                player.GetComponent<CharacterController>().enabled = true;
                canvas.transform.GetChild(3).gameObject.GetComponent<TMPro.TextMeshProUGUI>().enabled = true;
                canvas.transform.GetChild(5).GetComponent<TMPro.TextMeshProUGUI>().enabled = false;
                canvas.transform.GetChild(4).gameObject.GetComponent<TMPro.TextMeshProUGUI>().enabled = false;
                player.GetComponent<rayCastChecker>().enabled = true;
                player.GetComponent<ActionReplay>().enabled = true;
                

            }


        }
    }

    public void IncreasePlayerCount()
    {
        _currentPlayerCount += 1;
    }

    public int GetPlayerCount()
    {
        return _currentPlayerCount;
    }
}
