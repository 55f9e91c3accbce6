/*
 * Singleton that keeps, per player id, a rolling list of pose records that ActionReplay appends
 * each physics step; every frame the lists are trimmed to the newest 240. Lists are handed out by
 * reference, so callers see and change the stored data.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ActionReplayManager : MonoBehaviour
{
    public static ActionReplayManager Instance { get; private set; }

    private Dictionary<int, List<ActionReplayRecord>> m_Replays;

    private int _currentID = 0;

    public const float _MAP_OFFSET_FOR_REPLAY = 628.3f;

    private void Awake()
    {
        // A second instance removes only this component, not its GameObject, and never creates a
        // dictionary.
        if (Instance != null && Instance != this)
        {
            Destroy(this);
        }
        else
        {
            Instance = this;

            m_Replays = new Dictionary<int, List<ActionReplayRecord>>();
        }
    }

    private void Update()
    {
        RemoveOutdatedReplays();
    }

    public void RemoveOutdatedReplays()
    {
        for(int i = 0; i < m_Replays.Count; ++i)
        {
            var keyvaluepair = m_Replays.ElementAt(i);

            List<ActionReplayRecord> value = keyvaluepair.Value;

            // Oldest records sit at the front, so removing index 0 keeps the newest 240; at a 0.02
            // s fixed step that is 4.8 seconds.
            while(value.Count > 240)
            {
                value.RemoveAt(0);
            }
        }
    }

    public void AddRecord(int id, ActionReplayRecord record)
    {
        if (m_Replays.ContainsKey(id))
        {
            m_Replays[id].Add(record);
        }
        else
        {
            m_Replays.Add(id, new List<ActionReplayRecord>() { record });
        }
    }

    /// <summary>
    /// Returns the live stored list, or null for an id that has never recorded.
    /// </summary>
    public List<ActionReplayRecord> getRecordsForPlayer(int id)
    {
        if (m_Replays.ContainsKey(id))
        {
            return m_Replays[id];
        }
        else
        {
            return null;
        }
    }
}

/// <summary>
/// One physics-step snapshot of a player's body and camera pose.
/// </summary>
public class ActionReplayRecord
{
    public Vector3 player_position;
    public Quaternion player_rotation;
    public Vector3 camera_position;
    public Quaternion camera_rotation;
}
