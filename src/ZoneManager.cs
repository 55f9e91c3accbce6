/*
 * Shows one randomly chosen object tagged Zone at a time and moves it every _zoneAppearTime
 * seconds. Awake hides all zones and activates one. Update counts down, and on reaching zero it
 * plays a sound, resets the timer, picks an inactive zone, hides the others and shows the pick.
 */
using UnityEngine;

public class ZoneManager : MonoBehaviour
{
    private float countDown;
    [SerializeField] private float _zoneAppearTime;

    GameObject[] zones;

    [SerializeField] private AudioClip _moveZoneSound;
    void Awake()
    {
        countDown = _zoneAppearTime; 
        // Zones are found before being deactivated, because FindGameObjectsWithTag skips inactive
        // objects.
        zones = GameObject.FindGameObjectsWithTag("Zone");
        foreach (GameObject g in zones)
        {
            g.SetActive(false);
        }
        int zoneToGoFirst = Random.Range(0, zones.Length);
        zones[zoneToGoFirst].SetActive(true);
    }

    void Update()
    {
        if(countDown > 0)
        {
            countDown -= Time.deltaTime; 
        }
        else
        {
            Debug.Log("Swapping Zone");
            SoundManager.Instance.Play(_moveZoneSound);
            countDown = _zoneAppearTime;
            int zoneNumber;
            // Draws until it lands on an inactive zone; a single zone is drawn again.
            do
            {
                zoneNumber = Random.Range(0, zones.Length);
            } while (zones[zoneNumber].activeSelf && zones.Length > 1);

            foreach (GameObject g in zones)
            {
                if (g.activeSelf)
                {
                    g.SetActive(false);
                }
            }
            zones[zoneNumber].SetActive(true);
        }

    }
}
