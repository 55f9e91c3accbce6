using UnityEngine;

public class RespawnManager : MonoBehaviour
{
    private GameObject[] zones;
    public static RespawnManager Instance { get; private set; }
    private void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(this);
            return;
        }
        Instance = this;

        // get respawn points, assign them to this manager
        zones = GameObject.FindGameObjectsWithTag("Respawn");
    }
    // To respawn a player with a script call this method

    public void Respawn(Transform player)
    {
        int zoneNumber;
        bool found = false;
        // At least one point tagged Respawn must be free, or this loop keeps drawing.
        do
        {
            zoneNumber = Random.Range(0, zones.Length);
            found = zones[zoneNumber].GetComponent<TrackOccupation>().getAvailable();
        } while (!found); // keeps looking for a respawn until it finds one

        // Marked taken at once so another respawn picks a different point; the trigger exit frees
        // it again.
        zones[zoneNumber].GetComponent<TrackOccupation>().setAvailable(false);
        player.position = zones[zoneNumber].transform.position;
    }

}
