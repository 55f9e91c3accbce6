/*
 * Marks a respawn point unavailable while a collider enters its trigger and available again on
 * exit; RespawnManager also marks it taken when used.
 */
using UnityEngine;

public class TrackOccupation : MonoBehaviour
{
    public bool _available = true;
    private void OnTriggerEnter(Collider other)
    {
        _available = false;
    }
    private void OnTriggerExit(Collider other)
    {
        _available = true;
    }
    public bool getAvailable()
    {
        return _available;
    }
    internal void setAvailable(bool available)
    {
        _available = available;
    }
}
