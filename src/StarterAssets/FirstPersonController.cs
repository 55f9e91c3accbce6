using UnityEngine;

namespace StarterAssets
{
    /// <summary>
    /// Walks the player along the move stick, turns it (yaw) and its camera target (pitch) with the
    /// look stick, and keeps it on the ground layers with gravity.
    /// </summary>
    public class FirstPersonController : MonoBehaviour
    {
        public float MoveSpeed = 4.0f;
        public float RotationSpeed = 120.0f;
        public float Gravity = -15.0f;
        public float GroundedOffset = -0.14f;
        public float GroundedRadius = 0.5f;
        public float TopClamp = 90.0f;
        public float BottomClamp = -90.0f;

        public bool Grounded = true;
        public LayerMask GroundLayers;
        public GameObject CinemachineCameraTarget;
        public Vector3 moveDir;

        public CharacterController _controller;
        public StarterAssetsInputs _input;

        private float _cinemachineTargetPitch;
        private float _verticalVelocity;

        private void Awake()
        {
            _controller = GetComponent<CharacterController>();
            _input = GetComponent<StarterAssetsInputs>();
        }

        private void Update()
        {
            GroundedCheck();
            CameraRotation();
            Move();
        }

        private void GroundedCheck()
        {
            Vector3 spherePosition = new Vector3(transform.position.x, transform.position.y - GroundedOffset, transform.position.z);
            Grounded = Physics.CheckSphere(spherePosition, GroundedRadius, GroundLayers);
        }

        private void CameraRotation()
        {
            // Without look input the camera target keeps whatever pitch it has.
            if (_input.look.sqrMagnitude < 0.01f)
            {
                return;
            }
            _cinemachineTargetPitch = Mathf.Clamp(_cinemachineTargetPitch - _input.look.y * RotationSpeed * Time.deltaTime, BottomClamp, TopClamp);
            CinemachineCameraTarget.transform.localRotation = Quaternion.Euler(_cinemachineTargetPitch, 0, 0);
            transform.Rotate(Vector3.up * _input.look.x * RotationSpeed * Time.deltaTime);
        }

        private void Move()
        {
            moveDir = transform.right * _input.move.x + transform.forward * _input.move.y;

            if (Grounded)
            {
                // A small downward speed keeps the controller pressed onto the ground.
                if (_verticalVelocity < 0)
                {
                    _verticalVelocity = -2f;
                }
            }
            else
            {
                _verticalVelocity += Gravity * Time.deltaTime;
            }

            _controller.Move(moveDir * MoveSpeed * Time.deltaTime + new Vector3(0, _verticalVelocity, 0) * Time.deltaTime);
        }
    }
}
