/*
 * Keeps the pad's latest input in public fields, each overwritten by its Input System message,
 * while FirstPersonController reads move and look every frame to walk, turn and pitch the player.
 */
using UnityEngine;
using UnityEngine.InputSystem;

namespace StarterAssets
{
    /// <summary>
    /// Holds the pad's input for this player; the pad's messages set it.
    /// </summary>
    public class StarterAssetsInputs : MonoBehaviour
    {
        public Vector2 move;
        public Vector2 look;
        public bool dash;
        public bool shoot;

        public void OnMove(InputValue value)
        {
            move = value.Get<Vector2>();
        }

        public void OnLook(InputValue value)
        {
            look = value.Get<Vector2>();
        }

        public void OnDash(InputValue value)
        {
            // isPressed is true only for a true bool value, so a release message clears dash.
            dash = value.isPressed;
        }

        public void OnShoot(InputValue value)
        {
            shoot = value.isPressed;
        }
    }
}
