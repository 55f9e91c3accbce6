// Stand-in for Unity's built-in components (UnityEngine core): Camera, Canvas, Animator, LineRenderer, AudioSource.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A pinhole camera at its transform, over a 1920 x 1080 screen.</summary>
    public class Camera : Behaviour
    {
        const float width = 1920, height = 1080;
        public Rect rect = new Rect(0, 0, 1, 1);
        public float fieldOfView = 60;

        float halfHeight => Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);

        public Vector3 ViewportToWorldPoint(Vector3 p) => transform.position + transform.rotation *
            new Vector3((2 * p.x - 1) * halfHeight * width / height * p.z, (2 * p.y - 1) * halfHeight * p.z, p.z);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3((local.x / (local.z * halfHeight * width / height) + 1) / 2 * width,
                (local.y / (local.z * halfHeight) + 1) / 2 * height, local.z);
        }

        public Ray ScreenPointToRay(Vector3 p) => new Ray(transform.position, transform.rotation *
            new Vector3((2 * p.x / width - 1) * halfHeight * width / height, (2 * p.y / height - 1) * halfHeight, 1));
    }

    public class Canvas : Behaviour { }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class LineRenderer : Component
    {
        public bool enabled = true;
        [SerializeField] private Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    /// <summary>State only: a clip plays until stopped.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}
