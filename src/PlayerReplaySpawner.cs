/*
 * Keeps one spawner reachable through Instance, destroying any later duplicate component, and
 * creates a copy of the prefab on request, returning that copy's GameObject.
 */
using StarterAssets;
using UnityEngine;

public class PlayerReplaySpawner : MonoBehaviour 
{
    public Transform prefab;
    public static PlayerReplaySpawner Instance {get; private set;}
    private void Awake()
    {
        if(Instance != null && Instance != this)
        {
            Destroy(this);
            return;
        }
        Instance = this;
    }
    public GameObject SpawnreplayCharacter()
    {
        Transform spawnee = Instantiate (prefab);
        return spawnee.gameObject;
    }
}
