/*
 * Steers the view toward objects named "Capsule" ahead of the player. Each frame it sphere casts
 * along the camera's forward direction. On a hit, it turns the body about the vertical axis and
 * tilts the camera target up or down by a share of the remaining angle, so the aim eases in over
 * several frames.
 */
using StarterAssets;
using UnityEngine;
using UnityEngine.InputSystem;

public class AutoAimAssist : MonoBehaviour
{
    [SerializeField]
    private float _maxDistance;
    
    public LayerMask ignore;

    public Camera _cam;

    CharacterController controller;

    private void Awake() {
        // Cached once, because Update reads its height every frame as the sphere radius.
        controller = GetComponent<CharacterController>();
    }
    // Update is called once per frame
    void Update()
    {
        RaycastHit hit;
        Vector3 position = transform.position;

        if(!_cam){
            return;
        }

        // Casts against every layer except those in ignore, using the controller's height as the
        // sphere radius.
        if(Physics.SphereCast(position, controller.height, _cam.transform.forward, out hit, _maxDistance, ~ignore)){
            Debug.DrawRay(transform.position,hit.collider.transform.position - transform.position,Color.red);
            if(hit.collider.gameObject.name == "Capsule"){
                Vector3 dirToTarget = (hit.collider.transform.position - transform.position).normalized;
                Vector3 targetDirection = Vector3.ProjectOnPlane(dirToTarget, Vector3.up);
                Vector3 towardsDir = Vector3.ProjectOnPlane(_cam.transform.forward, Vector3.up);
                // Negated so a positive result turns the body toward the target. The turn per
                // frame is angle × 10 × deltaTime, so 30 degrees at 0.02 s turns 6 degrees.
                float angle = Vector3.SignedAngle(targetDirection, towardsDir, Vector3.up) * -1;
                
                if(angle >= 1 || angle <= -1){
                    GetComponent<FirstPersonController>().transform.Rotate(Vector3.up * angle * Time.deltaTime*10);
                }

                Vector3 dirToTarget2 = Vector3.ProjectOnPlane(dirToTarget, _cam.transform.right);
                Vector3 towardsDir2 = Vector3.ProjectOnPlane(_cam.transform.forward, _cam.transform.right);
                float angle2 = Vector3.SignedAngle(dirToTarget2, towardsDir2, _cam.transform.right);
                
                // Pitch is only corrected past 2.2 degrees, and only for hits farther than 5
                // units.
                if(angle2 >= 2.2 || angle2 <= -2.2){
                    if(hit.distance > 5){
                        GetComponent<FirstPersonController>().CinemachineCameraTarget.transform.Rotate(Vector3.left * angle2 * Time.deltaTime*5);
                    }
                }
            }
        }
    }
}
