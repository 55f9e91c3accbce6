/*
 * Handles a player's aiming and hit-scan shooting from the centre of their camera. Each frame
 * Update casts a ray up to 1000 units from the viewport centre along the camera's forward
 * direction, skipping the ignore layers, and swaps to the second crosshair on hitting an object
 * named Capsule. When the shoot input is set, Update consumes it, flashes the laser line and casts
 * again. A hit on a living Capsule with another player id, while the shooter is alive, marks the
 * target dead with the shooter's replay id as killer, adds 100 score and starts its respawn.
 */
using System.Collections;
using System.Collections.Generic;
using StarterAssets;
using UnityEngine;
using UnityEngine.InputSystem;

public class rayCastChecker : MonoBehaviour
{
    public GameObject _crosshair;
    public GameObject _crosshair2;
    public InputAction _shootAction;
    public Camera _camera;
    public LayerMask ignore;

    private LineRenderer laserLine;

    public Transform weapon;
    public bool _shotTaken; 

    [SerializeField] private AudioClip _enemyHitSound;

    private Vector3 rayOrigin;

    void Awake()
    {
        // Viewport point (0.5, 0.5) at depth zero is the world point at the centre of the screen
        // on the camera's near side; Update recomputes it each frame as the camera moves.
        rayOrigin = _camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0));
        _shootAction.Enable();
        laserLine = GetComponent<LineRenderer>();
    } 

    void OnDestroy()
    {
        _shootAction.Disable();
    }

    void Update()
    {
        Ray ray = _camera.ScreenPointToRay(_camera.WorldToScreenPoint(_camera.transform.position + _camera.transform.forward));
        rayOrigin = _camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0));

        if (Physics.Raycast(rayOrigin, _camera.transform.forward, out RaycastHit hit, 1000f, ~ignore ))
        {
            
            // An own-id capsule ends Update here, so the crosshairs keep last frame's state and
            // any pending shoot input stays set.
            if (hit.collider.gameObject.name == "Capsule" && hit.collider.GetComponentInParent<ScoreKeeper>()._playerId == gameObject.GetComponent<ScoreKeeper>()._playerId) // stop the script from treating friendlies as hit
            {
                return;
            }
             
            if (hit.collider.gameObject.name == "Capsule")
            {
                
                _crosshair.SetActive(false);
                _crosshair2.SetActive(true);
               
            }
            else
            {
                _crosshair.SetActive(true);
                _crosshair2.SetActive(false);
            }
        }
        else
        {
            _crosshair.SetActive(true);
            _crosshair2.SetActive(false);
        }

        // Nothing in this class clears _shotTaken, so after the first shot the line start follows
        // the weapon every frame.
        if (_shotTaken)
        {
            laserLine.SetPosition(0, weapon.position);
        }

        if (GetComponent<FirstPersonController>()._input.shoot)
        {
            _shotTaken = true;
            // Clearing the input flag makes one press fire once.
            GetComponent<FirstPersonController>()._input.shoot = false;
            StartCoroutine(ShotEffect());
            if (Physics.Raycast(rayOrigin, _camera.transform.forward, out RaycastHit raycast, 1000f, ~ignore))
            {
                Debug.DrawRay(transform.position, raycast.collider.transform.position - transform.position, Color.red);
                if (raycast.collider.gameObject.name == "Capsule" && raycast.collider.GetComponentInParent<ScoreKeeper>()._playerId == gameObject.GetComponent<ScoreKeeper>()._playerId) // stop the script from treating friendlies as hit
                {
                    return;
                }
                if (_shotTaken)
                {
                    laserLine.SetPosition(1, raycast.point);
                }

                // Both shooter and target must be alive, and the target's _alive is set false at
                // once, so later shots cannot score it again before it respawns.
                if (raycast.collider.gameObject.name == "Capsule" && 
                    gameObject.GetComponent<Death>()._alive &&
                    raycast.collider.GetComponentInParent<Death>()._alive) // prevents the enemy getting hit multiple times
                {
                    raycast.collider.GetComponentInParent<Death>()._alive = false;
                    raycast.collider.GetComponentInParent<Death>()._killerID = gameObject.GetComponent<ActionReplay>().playerID;
                    GetComponent<ScoreKeeper>().increaseScore(100);
                    // RespawnAfterTime is looked up in the target's parents; the hit sound and
                    // respawn happen only if one exists, while the kill and score apply either
                    // way.
                    RespawnAfterTime rT = raycast.collider.gameObject.GetComponentInParent<RespawnAfterTime>();
                    if (rT)
                    {
                        SoundManager.Instance.Play(_enemyHitSound);
                        rT.Respawn(gameObject);
                        return;
                    }
                }

                
            }
            else
            {
                // With no hit, the line ends 10000 units ahead along the view direction.
                laserLine.SetPosition(1, rayOrigin + _camera.transform.forward * 10000);
                
            }
        }
    }

    /// <summary>
    /// Shows the laser for 0.07 seconds; each shot starts its own coroutine, so an earlier one can
    /// hide a later shot's laser early.
    /// </summary>
    private IEnumerator ShotEffect()
    {
        laserLine.enabled = true; 
        yield return new WaitForSeconds(0.07f); 
        laserLine.enabled = false;
    }
}
