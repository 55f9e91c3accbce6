// Stand-in for Unity's physics (UnityEngine core), kept plain: every collider is its world-axis box,
// rotation ignored. Colliders, CharacterController, Rigidbody, LayerMask, Physics queries and triggers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;

        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

        internal virtual Vector3 halfSize => Vector3.zero;
        internal Vector3 min => transform.position + center - halfSize;
        internal Vector3 max => transform.position + center + halfSize;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        internal override Vector3 halfSize => size / 2;
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f, height = 2;
        internal override Vector3 halfSize => new Vector3(radius, Mathf.Max(height / 2, radius), radius);
    }

    public class ControllerColliderHit
    {
        public Collider collider;
        public Vector3 moveDirection;
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f, height = 2;
        public bool isGrounded { get; private set; }
        internal readonly List<Collider> triggers = new List<Collider>();
        internal override Vector3 halfSize => new Vector3(radius, Mathf.Max(height / 2, radius), radius);

        /// <summary>Moves, then is pushed out of the solid colliders of other objects; each one met gets
        /// OnControllerColliderHit, with the side or the vertical part of the motion as its direction.</summary>
        public void Move(Vector3 motion)
        {
            if (!enabled) return;
            transform.position += motion;
            isGrounded = false;
            foreach (Collider c in Physics.Colliders().Where(c => !c.isTrigger && !Physics.Within(c.transform, transform)))
            {
                Vector3 push = Physics.PushOut(this, c);
                if (push.sqrMagnitude == 0) continue;
                transform.position += push;
                if (push.y > 0) isGrounded = true;
                Vector3 dir = push.y != 0 ? new Vector3(0, motion.y, 0) : new Vector3(motion.x, 0, motion.z);
                gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = c, moveDirection = dir.normalized });
            }
        }
    }

    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
        public float mass = 1;

        public void AddForce(Vector3 force, ForceMode mode) =>
            velocity += force / mass * (mode == ForceMode.Impulse ? 1 : Time.deltaTime);
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
        static readonly Dictionary<int, string> named = new Dictionary<int, string>();

        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        /// <summary>The host names its own layers, as a project's settings do.</summary>
        public static void SetLayerName(int layer, string name) => named[layer] = name;

        public static int NameToLayer(string name)
        {
            int i = Array.IndexOf(names, name);
            return i >= 0 ? i : named.Where(p => p.Value == name).Select(p => p.Key).DefaultIfEmpty(-1).First();
        }

        /// <summary>An unknown name adds nothing.</summary>
        public static int GetMask(params string[] layerNames) =>
            layerNames.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (m, l) => m | 1 << l);
    }

    public static class Physics
    {
        internal static IEnumerable<Collider> Colliders() => Engine.objects.Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();

        internal static bool Within(Transform t, Transform root)
        {
            for (; t != null; t = t.parent) if (t == root) return true;
            return false;
        }

        /// <summary>The shortest move that takes a out of b, or zero when they don't overlap.</summary>
        internal static Vector3 PushOut(Collider a, Collider b)
        {
            float[] depth = new float[3];
            float[] aMin = { a.min.x, a.min.y, a.min.z }, aMax = { a.max.x, a.max.y, a.max.z };
            float[] bMin = { b.min.x, b.min.y, b.min.z }, bMax = { b.max.x, b.max.y, b.max.z };
            int axis = 0;
            for (int i = 0; i < 3; i++)
            {
                depth[i] = Mathf.Min(aMax[i], bMax[i]) - Mathf.Max(aMin[i], bMin[i]);
                if (depth[i] <= 0) return Vector3.zero;
                if (depth[i] < depth[axis]) axis = i;
            }
            float[] push = new float[3];
            push[axis] = aMin[axis] + aMax[axis] < bMin[axis] + bMax[axis] ? -depth[axis] : depth[axis];
            return new Vector3(push[0], push[1], push[2]);
        }

        static IEnumerable<Collider> Solid(int layerMask) =>
            Colliders().Where(c => !c.isTrigger && (layerMask & 1 << c.gameObject.layer) != 0);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) =>
            SphereCast(origin, 0, direction, out hitInfo, maxDistance, layerMask);

        /// <summary>The nearest hit; a collider that overlaps the sphere at its start is skipped.</summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            Vector3 d = direction.normalized, r = new Vector3(radius, radius, radius);
            float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z };
            bool found = false;
            foreach (Collider c in Solid(layerMask))
            {
                Vector3 lo = c.min - r, hi = c.max + r;
                float[] min = { lo.x, lo.y, lo.z }, max = { hi.x, hi.y, hi.z };
                if (Holds(c, origin, radius)) continue;
                float near = 0, far = float.MaxValue;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (Mathf.Abs(dir[i]) < 1e-6f)
                    {
                        if (o[i] < min[i] || o[i] > max[i]) far = -1;
                        continue;
                    }
                    float t1 = (min[i] - o[i]) / dir[i], t2 = (max[i] - o[i]) / dir[i];
                    near = Mathf.Max(near, Mathf.Min(t1, t2));
                    far = Mathf.Min(far, Mathf.Max(t1, t2));
                }
                if (near > far || near > maxDistance || found && near >= hitInfo.distance) continue;
                found = true;
                hitInfo = new RaycastHit { collider = c, distance = near, point = origin + d * near };
            }
            return found;
        }

        public static bool CheckSphere(Vector3 position, float radius, int layerMask) =>
            Solid(layerMask).Any(c => Holds(c, position, radius));

        /// <summary>Whether the collider's box, grown by the radius, holds the point.</summary>
        static bool Holds(Collider c, Vector3 p, float radius) =>
            p.x > c.min.x - radius && p.x < c.max.x + radius
            && p.y > c.min.y - radius && p.y < c.max.y + radius
            && p.z > c.min.z - radius && p.z < c.max.z + radius;

        /// <summary>One physics step: bodies move by their velocity, then each enabled CharacterController
        /// sends OnTriggerEnter and OnTriggerExit for the triggers it newly overlaps or left, to both objects.</summary>
        internal static void Step(float deltaTime)
        {
            foreach (Rigidbody body in Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
                if (!body.isKinematic) body.transform.position += body.velocity * deltaTime;
            List<Collider> all = Colliders().ToList();
            foreach (CharacterController cc in all.OfType<CharacterController>())
            {
                List<Collider> now = all.Where(c => c.isTrigger && PushOut(cc, c).sqrMagnitude > 0).ToList();
                foreach (Collider t in cc.triggers.Except(now).ToList())
                {
                    cc.triggers.Remove(t);
                    Tell("OnTriggerExit", cc, t);
                }
                foreach (Collider t in now.Except(cc.triggers).ToList())
                {
                    cc.triggers.Add(t);
                    Tell("OnTriggerEnter", cc, t);
                }
            }
        }

        static void Tell(string message, Collider a, Collider b)
        {
            if (b && b.gameObject.activeInHierarchy) b.gameObject.SendMessage(message, a);
            if (a && a.gameObject.activeInHierarchy) a.gameObject.SendMessage(message, b);
        }
    }
}
