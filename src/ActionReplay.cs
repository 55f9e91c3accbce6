/*
 * Records each living player's body and camera pose into ActionReplayManager under playerID every
 * physics step, and after a death plays two recordings at a position shifted along x. The dead
 * player is moved through the killer's recorded poses, with its camera, while a spawned copy walks
 * through the dead player's own recorded poses. Update starts replay mode when Death._alive turns
 * false and ends it when it turns true again, and FixedUpdate steps one record forward per physics
 * step. Both do nothing when _isKiller is set, so such an object moves only when another instance
 * calls SetTransform on it.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActionReplay : MonoBehaviour
{
    /// <summary>
    /// Set when a replay starts; it stops recording and lets FixedUpdate step the playback.
    /// </summary>
    private bool isInReplayMode = false;
    private Rigidbody rigidbody;
    /// <summary>
    /// Index of the last record shown; FixedUpdate advances it by one per physics step and
    /// SetTransform overwrites it.
    /// </summary>
    private int currentReplayIndex = 0;

    private List<ActionReplayRecord> actionReplayRecords = new List<ActionReplayRecord>();
    /// <summary>
    /// Filled only when a replay starts; if it is empty, the dead player is not moved during
    /// playback.
    /// </summary>
    private List<ActionReplayRecord> actionReplayRecordsKiller = new List<ActionReplayRecord>();

    /// <summary>
    /// Makes the replay start run once per death; it is cleared again once the player is alive.
    /// </summary>
    private bool flipReplay = false;

    public bool _isKiller = false;
    public int playerID;
    public GameObject _killer;
    
    void FixedUpdate()
    {
     
       if (!_isKiller)
       {
        if (isInReplayMode == false)
        {
            ActionReplayManager.Instance.AddRecord(
                playerID,
                new ActionReplayRecord()
                {
                    player_position = transform.position,
                    player_rotation = transform.rotation,
                    camera_position = CameraManager.Instance.GetMyCamera(this.gameObject).transform.position,
                    camera_rotation = CameraManager.Instance.GetMyCamera(this.gameObject).transform.rotation

                }
                );
        }
        else if (this.gameObject.GetComponent<Death>()._alive == false)
        {
            // Each list is bounded on its own, so when one recording runs out its object stays on
            // its last pose while the other keeps going; e.g. with 100 killer records and 240 own
            // records, the dead player stops at index 99 and the copy plays on to 239.
            int next = currentReplayIndex + 1;

            Debug.Log("Replay: " + next);

            if (next < actionReplayRecordsKiller.Count)
            {
                SetTransform(next, false);
                
            }
            if (next < actionReplayRecords.Count)
            {
                _killer.GetComponent<ActionReplay>().SetTransform(next, true);
            }
            currentReplayIndex = next;
        }

       }
       
    }

    /// <summary>
    /// Once a replay has started, actionReplayRecords is the manager's own list for playerID, so
    /// this also empties the manager's recording for that id.
    /// </summary>
    public void ClearReplays()
    {
        actionReplayRecords.Clear();
    }

    // Update is called once per frame
    void Update()
    {
        if (!_isKiller)
        {
        if (this.gameObject.GetComponent<Death>()._alive == false)
        {
            if (flipReplay == false)
            {
                Debug.Log("Replay Start");

                _killer = PlayerReplaySpawner.Instance.SpawnreplayCharacter();
                // The copy gets the manager's stored list itself, not a copy, so the copy's
                // SetTransform and this object's bound check in FixedUpdate read the same list.
                _killer.GetComponent<ActionReplay>().actionReplayRecords = ActionReplayManager.Instance.getRecordsForPlayer(playerID);


                _killer.GetComponent<ActionReplay>().SetTransform(0, true);
                // A copy, so the killer's recording goes on without shifting it, and empty when the
                // killer id has never recorded.
                actionReplayRecordsKiller = new List<ActionReplayRecord>(ActionReplayManager.Instance.getRecordsForPlayer(this.GetComponent<Death>()._killerID) ?? new List<ActionReplayRecord>());

                isInReplayMode = true;
                // Turned off so the controller does not move the player while SetTransform places
                // it; the alive branch turns it back on.
                this.GetComponent<CharacterController>().enabled = false;

                actionReplayRecords = ActionReplayManager.Instance.getRecordsForPlayer(playerID);

                
                // Skipped when the killer has no records, because index 0 would be out of range.
                if (actionReplayRecordsKiller.Count > 0)
                {
                    SetTransform(0, false);
                }

                flipReplay = true;
                
            }
        }
        else
        {
            flipReplay = false;

            // Only turned on again after this script turned it off for a replay, so a controller
            // disabled elsewhere, such as by PlayerManager.RegisterPlayer, is left alone.
            if (isInReplayMode && this.GetComponent<CharacterController>().enabled == false)
            {
                this.GetComponent<CharacterController>().enabled = true;
            }
            isInReplayMode = false;

            
            // Unity's object test is false after the copy is destroyed, so the destroy runs once
            // per replay.
            if (_killer)
            {
                Destroy(_killer);
            }
        }
       }
    }

    /// <summary>
    /// True on the spawned replay copy, which reads its own actionReplayRecords (the dead player's
    /// records); false on the dead player, which follows the killer's records and camera.
    /// </summary>
    private void SetTransform(int index, bool replayCopy)
    {
        currentReplayIndex = index;

        ActionReplayRecord transformData;

        if (replayCopy)
        {
            transformData = actionReplayRecords[index];
        }
        else
        {
            transformData = actionReplayRecordsKiller[index];
            
        }

        
        // Only x gets the replay offset; e.g. a recorded x of 10 is placed at 638.3, with y and z
        // unchanged.
        this.transform.position = new Vector3(
            transformData.player_position.x + ActionReplayManager._MAP_OFFSET_FOR_REPLAY,
            transformData.player_position.y,
            transformData.player_position.z
            );

        this.transform.rotation = transformData.player_rotation;

        // Camera poses are applied only to the dead player; the copy's camera is never looked up.
        if (!replayCopy)
        {
            CameraManager.Instance.GetMyCamera(this.gameObject).transform.position = new Vector3(
            transformData.camera_position.x + ActionReplayManager._MAP_OFFSET_FOR_REPLAY,
            transformData.camera_position.y,
            transformData.camera_position.z
            );

            CameraManager.Instance.GetMyCamera(this.gameObject).transform.rotation = transformData.camera_rotation;
        }
        
    }
}
