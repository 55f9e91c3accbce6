/*
 * Launches a player who enters the trigger. It disables their FirstPersonController, drives its
 * CharacterController along boostDirection for boostDuration seconds, then re-enables it and fires
 * onBoost. Leaving the trigger rearms the orb ten seconds later, and _active blocks new boosts
 * until then.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class OrbBooster : MonoBehaviour
{
    [SerializeField]
    private Vector3 boostDirection;
    
    [SerializeField]
    private float boostVelocity;

    [SerializeField]
    private float boostDuration;

    GameObject _boostedObject;
    
    [SerializeField]
    private UnityEvent onBoost;

    [SerializeField]
    private UnityEvent onReactivate;

    [SerializeField]
    private AudioClip _boosterSound;

    private bool _active = true;

    private void OnTriggerEnter(Collider other) {
        if(!_active){
            return;
        }
        SoundManager.Instance.Play(_boosterSound);
        StartCoroutine(Boost(other));
    }

    private void OnTriggerExit() {
        StartCoroutine(Reactivate());
    }

    IEnumerator Boost(Collider other){
        // Cleared before moving, so re-entering during the boost does nothing.
        _active = false;
        _boostedObject = other.gameObject;
        _boostedObject.GetComponent<StarterAssets.FirstPersonController>().enabled = false;
        CharacterController controller = _boostedObject.GetComponent<StarterAssets.FirstPersonController>()._controller;
        float startTime = Time.time;
        while(Time.time < startTime + boostDuration){
            // boostDirection is not normalized, so speed is its length times boostVelocity:
            // (0,1,0) with 20 over 0.5 s moves about 10 units up.
            controller.Move(boostDirection*boostVelocity * Time.deltaTime);
            yield return null;
        }
        _boostedObject.GetComponent<StarterAssets.FirstPersonController>().enabled = true;
        onBoost?.Invoke();
    }
    
    IEnumerator Reactivate(){
        yield return new WaitForSeconds(10);
        _active = true;
        onReactivate?.Invoke();
    }
    // Update is called once per frame
    void Update()
    {
        // Keeps the first child pointed along boostDirection.
        transform.GetChild(0).transform.LookAt(transform.position+boostDirection);
    }
}
