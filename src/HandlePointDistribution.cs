/*
 * Scoring zone: a ScoreKeeper entering the trigger gets 100 points once, then 10 points about
 * every second while it stays inside.
 */
using System.Collections.Generic;
using UnityEngine;

public class HandlePointDistribution : MonoBehaviour
{
    ScoreKeeper _keeper;
    List<ScoreKeeper> _keepers;
    public ZoneManager manager;
    public float perSecondScore;
    

    private void Awake()
    {
        _keepers = new List<ScoreKeeper>();
        perSecondScore = 1;

    }

    private void OnTriggerEnter(Collider other)
    {
       
        _keeper = other.transform.GetComponent<ScoreKeeper>();
        // The Contains check blocks a second entry bonus while the keeper is still listed; after
        // it leaves, entering again pays 100 again.
        if (_keeper != null && _keepers.Contains(_keeper) == false)
        {
            _keeper.increaseScore(100);
            _keepers.Add(_keeper);
        }


    }

    void Update()
    {
       if(perSecondScore > 0)
        {
            // Points are awarded on the frame after the timer reaches zero and any overshoot is
            // dropped, so each interval is a little over one second.
            perSecondScore -= Time.deltaTime;
        }
       else
        {
            foreach(var keeper in _keepers)
            {
                keeper.increaseScore(10);
            }

            perSecondScore = 1;
        }
       
    }
    private void OnTriggerExit(Collider other)
    {
        _keeper = other.transform.GetComponent<ScoreKeeper>();
        _keepers.Remove(_keeper);
    }

    /// <summary>
    /// Emptied so that no one keeps scoring while the zone is inactive.
    /// </summary>
    private void OnDisable()
    {
        _keepers.Clear();

    }

}
