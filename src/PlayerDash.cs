/*
 * Moves the first-person character quickly along its current move direction for a short time when
 * the dash input is set. Update starts the Dash coroutine, and the _dashing flag keeps a second
 * one from starting until it ends. The coroutine runs two phases of up to dashTime each: the first
 * lifts the character while airborne, and the second runs only while airborne and pushes it down.
 * Each frame both phases fire onDash and keep the laser line's start on the weapon after a shot,
 * and setting _endDash stops either phase early.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class PlayerDash : MonoBehaviour
{   
    private StarterAssets.FirstPersonController moveScript;

    public UnityEvent onDash;
    public float dashSpeed;
    public float dashTime;

    [SerializeField] private Animator _animator;

    private LineRenderer laserLine;

    public Transform weapon;

    public bool _endDash;

    private bool _dashing;

    void Start()
    {
        moveScript = GetComponent<StarterAssets.FirstPersonController>();
    }

    void Awake()
    {
        laserLine = GetComponent<LineRenderer>();
    }

    void Update()
    {
        if(moveScript._input.dash && !_dashing)
        {
            StartCoroutine(Dash());
        }
    }

    IEnumerator Dash()

    {
        _dashing = true;
        // Vertical nudge added to moveDir; it stays zero while grounded.
        Vector3 yOffset = new Vector3(0, 0, 0);

        float startTime = Time.time;

        if (_animator != null)
        {
            _animator.SetBool("jump", true);
        }

        while (Time.time < startTime + dashTime)
        {
            onDash?.Invoke();
          
            if (_endDash)
            {
                break;
            }
            if (!moveScript.Grounded)
            {
                yOffset.y = 0.5f;
            }
            // Motion is dashSpeed units per second along moveDir plus yOffset; with dashSpeed 20
            // at 60 fps, a unit direction moves about 0.33 units per frame.
            moveScript._controller.Move((moveScript.moveDir + yOffset) * dashSpeed * Time.deltaTime);

            if (GetComponent<rayCastChecker>()._shotTaken)
            {
                laserLine.SetPosition(0, weapon.position);
            }
            yield return null;
        }

        // The timer restarts so the downward phase gets its own dashTime.
        startTime = Time.time;

        while (Time.time < startTime + dashTime && !moveScript.Grounded && !moveScript.Grounded) // adding downwards force to avoid silly graphics bug
        {
            onDash?.Invoke();

            if(_endDash)
            {
                break;
            }
            if (!moveScript.Grounded)
            {
                yOffset.y = -0.5f;
            }
            moveScript._controller.Move((moveScript.moveDir + yOffset) * dashSpeed * Time.deltaTime);

            if (GetComponent<rayCastChecker>()._shotTaken)
            {
                laserLine.SetPosition(0, weapon.position);
            }
            yield return null;
        }

        // Cleared only after both phases; until then _dashing keeps Update from starting another
        // dash.
        moveScript._input.dash = false;
        _dashing = false;
    }
}
