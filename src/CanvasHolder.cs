/*
 * Holds a camera object's UI canvas and rendering camera, so other scripts can reach both through
 * it.
 */
using UnityEngine;

public class CanvasHolder : MonoBehaviour
{
    public Canvas _canvas;
    public Camera _camera;
}
