// Stand-in for Unity's Cinemachine package (Cinemachine): CinemachineVirtualCamera.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public Transform Follow;

        /// <summary>The camera's object takes the followed transform's position and rotation.</summary>
        void LateUpdate()
        {
            if (!Follow) return;
            transform.position = Follow.position;
            transform.rotation = Follow.rotation;
        }
    }
}
