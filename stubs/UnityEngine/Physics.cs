// Stand-in for Unity's physics: box colliders as axis-aligned world boxes, trigger messages and
// raycasts. There is no motion simulation; objects move only where scripts move them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; !(t is null); t = t.parent)
                {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body) return body;
                }
                return null;
            }
        }

        internal virtual void Bounds(out Vector3 min, out Vector3 max) { min = max = transform.position; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// For a rotated box this is the axis-aligned box around its eight corners, so triggers and
        /// raycasts in this stub can hit space outside the box, unlike Unity, which tests the
        /// rotated box itself.
        /// </summary>
        internal override void Bounds(out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            for (int i = 0; i < 8; i++)
            {
                var corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
                Vector3 p = transform.TransformPoint(center + Vector3.Scale(corner, size));
                min = Vector3.Min(min, p);
                max = Vector3.Max(max, p);
            }
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders()
        {
            return Engine.LiveObjects().SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled).OrderBy(c => c.id).ToList();
        }

        static bool Overlap(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax)
        {
            return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
        }

        /// <summary>
        /// As in Unity: a pair needs a trigger and a Rigidbody, colliders of one Rigidbody never
        /// meet, and messages go to each collider's object and to its Rigidbody's object. A
        /// collider that is disabled or destroyed while touching gets no exit message.
        /// </summary>
        internal static void Simulate()
        {
            List<Collider> colliders = Colliders();
            int count = colliders.Count;
            var bodies = new Rigidbody[count];
            var min = new Vector3[count];
            var max = new Vector3[count];
            for (int i = 0; i < count; i++)
            {
                bodies[i] = colliders[i].attachedRigidbody;
                colliders[i].Bounds(out min[i], out max[i]);
            }
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < count; i++)
                for (int j = i + 1; j < count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = bodies[i], rb = bodies[j];
                    if ((!a.isTrigger && !b.isTrigger) || (!ra && !rb) || (ra && ra == rb) || !Overlap(min[i], max[i], min[j], max[j])) continue;
                    now.Add((a, b));
                    Deliver(a, b, touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
                }
            var enabled = new HashSet<Collider>(colliders);
            foreach (var (a, b) in touching)
                if (!now.Contains((a, b)) && enabled.Contains(a) && enabled.Contains(b)) Deliver(a, b, "OnTriggerExit");
            touching = now;
        }

        static void Deliver(Collider a, Collider b, string message)
        {
            foreach (var (self, other) in new[] { (a, b), (b, a) })
            {
                if (!self || !other) continue;
                self.gameObject.SendMessage(message, other);
                Rigidbody body = self.attachedRigidbody;
                if (body && body.gameObject != self.gameObject) body.gameObject.SendMessage(message, other);
            }
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            Vector3 d = direction.normalized;
            foreach (Collider c in Colliders())
            {
                c.Bounds(out Vector3 min, out Vector3 max);
                // Starting near at zero counts a box that contains the origin as a hit in this
                // stub, unlike Unity, whose raycasts miss colliders they start inside.
                float near = 0, far = maxDistance;
                bool hit = true;
                for (int axis = 0; axis < 3 && hit; axis++)
                {
                    float o = axis == 0 ? origin.x : axis == 1 ? origin.y : origin.z;
                    float v = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
                    float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z;
                    float hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
                    if (System.Math.Abs(v) < 1e-8f) hit = o >= lo && o <= hi;
                    else
                    {
                        float t1 = (lo - o) / v, t2 = (hi - o) / v;
                        near = System.Math.Max(near, System.Math.Min(t1, t2));
                        far = System.Math.Min(far, System.Math.Max(t1, t2));
                        hit = near <= far;
                    }
                }
                if (hit) return true;
            }
            return false;
        }
    }
}
