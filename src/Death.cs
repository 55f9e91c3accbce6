/*
 * Marks a player object alive on Awake and stores the id of whoever killed it.
 */
using UnityEngine;

public class Death : MonoBehaviour
{
    public bool _alive { get; set; }
    public int _killerID { get; set; }

    private void Awake()
    {
        _alive = true;
    }
}
