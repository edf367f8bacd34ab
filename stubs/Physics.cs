// Stand-in for the Unity engine's physics (UnityEngine), not the engine itself: flat in x-y, no gravity,
// boxes from position and scale, one step in each frame in which time runs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public float mass = 1;
        public bool isKinematic;
        public Vector3 velocity, angularVelocity;

        /// <summary>
        /// A force for one step; the turn is about z.
        /// </summary>
        public void AddTorque(Vector3 torque)
        {
            angularVelocity += torque * (Host.deltaTime / mass);
        }

        /// <summary>
        /// Pushes the body away from position, weaker with distance and not at all beyond radius.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 away = transform.position - explosionPosition;
            if (away.magnitude < explosionRadius)
                velocity += away.normalized * (explosionForce * (1 - away.magnitude / explosionRadius) * Host.deltaTime / mass);
        }
    }

    /// <summary>
    /// A force in the body's own axes, given at every step.
    /// </summary>
    public class ConstantForce : Component
    {
        public Vector3 relativeForce;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
    }

    public static class Physics
    {
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            ignored.Add((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));
        }

        internal static void Reset()
        {
            ignored.Clear();
            touching.Clear();
        }

        /// <summary>
        /// Moves the bodies, pushes a solid body out of the solid boxes it overlaps, and sends
        /// OnTriggerEnter once to both objects of a pair with a trigger in it when they start to overlap.
        /// </summary>
        internal static void Step(List<GameObject> active)
        {
            foreach (Rigidbody body in active.Select(g => g.GetComponent<Rigidbody>()).Where(b => b != null && !b.isKinematic))
            {
                Transform t = body.transform;
                float angle = t.rotation.eulerAngles.z * Mathf.Deg2Rad;
                Vector3 force = body.GetComponent<ConstantForce>()?.relativeForce ?? Vector3.zero;
                body.velocity += new Vector3(force.x * MathF.Cos(angle) - force.y * MathF.Sin(angle), force.x * MathF.Sin(angle) + force.y * MathF.Cos(angle), 0) * (Host.deltaTime / body.mass);
                t.position += body.velocity * Host.deltaTime;
                t.rotation = Quaternion.Euler(0, 0, (angle + body.angularVelocity.z * Host.deltaTime) * Mathf.Rad2Deg);
            }
            List<Collider> boxes = active.SelectMany(g => g.components).OfType<Collider>().ToList();
            foreach (Collider solid in boxes.Where(c => !c.isTrigger && c.GetComponent<Rigidbody>()?.isKinematic == false))
            {
                foreach (Collider other in boxes.Where(c => c != solid && !c.isTrigger && !Ignored(c, solid)))
                {
                    Vector3 push;
                    if (Overlap(solid, other, out push))
                        solid.transform.position += push;
                }
            }
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    Collider a = boxes[i], b = boxes[j];
                    if ((a.isTrigger || b.isTrigger) && !Ignored(a, b) && Overlap(a, b, out _) && now.Add((a, b)) && !touching.Contains((a, b)))
                    {
                        Enter(a, b);
                        Enter(b, a);
                    }
                }
            }
            touching = now;
        }

        static void Enter(Collider self, Collider other)
        {
            foreach (MonoBehaviour script in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                Host.Send(script, "OnTriggerEnter", other);
        }

        static bool Ignored(Collider a, Collider b)
        {
            return ignored.Contains((Math.Min(a.gameObject.layer, b.gameObject.layer), Math.Max(a.gameObject.layer, b.gameObject.layer)));
        }

        /// <summary>
        /// Whether the boxes overlap, and the shortest move in x or y that takes a out of b.
        /// </summary>
        static bool Overlap(Collider a, Collider b, out Vector3 push)
        {
            Vector3 pa = a.transform.position, pb = b.transform.position, sa = a.transform.localScale, sb = b.transform.localScale;
            float x = (Math.Abs(sa.x) + Math.Abs(sb.x)) / 2 - Math.Abs(pa.x - pb.x);
            float y = (Math.Abs(sa.y) + Math.Abs(sb.y)) / 2 - Math.Abs(pa.y - pb.y);
            push = x < y ? new Vector3(pa.x < pb.x ? -x : x, 0, 0) : new Vector3(0, pa.y < pb.y ? -y : y, 0);
            return x > 0 && y > 0;
        }
    }
}
