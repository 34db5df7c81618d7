// A plain stand-in for the Unity engine, not Unity: sphere colliders, triggers, collisions and rigidbodies.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Impulse, VelocityChange }
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
        public bool enabled = true;

        // The body that moves this collider: its own object's, or a parent's.
        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body != null) return body;
                }
                return null;
            }
        }

        internal bool Touches(Vector3 centre, float range) => Vector3.Distance(transform.position, centre) < range + radius;
    }

    public class Collision
    {
        public Transform transform;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float drag;

        /// <summary>
        /// The mode and the body's mass are ignored in this stub, and every force is added straight
        /// to velocity. Unity's Impulse mode divides the force by mass.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
        public void AddRelativeForce(Vector3 force, ForceMode mode) => velocity += transform.rotation * force;
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // A disabled collider touches nothing.
        static IEnumerable<Collider> Colliders => Engine.Live<Collider>().Where(c => c.enabled);

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            return Colliders.Where(c => (layerMask & (1 << c.gameObject.layer)) != 0
                && !(c.isTrigger && queryTriggerInteraction == QueryTriggerInteraction.Ignore)
                && c.Touches(position, radius)).ToArray();
        }

        internal static void Step(float deltaTime)
        {
            foreach (Rigidbody body in Engine.Live<Rigidbody>())
            {
                // Bodies here move only by their velocity, with no gravity. Unity pulls each
                // rigidbody down by gravity unless useGravity is off.
                body.transform.position += body.velocity * deltaTime;
                body.velocity *= Math.Max(0f, 1f - body.drag * deltaTime);
            }
            List<Collider> colliders = Colliders.ToList();
            var bodies = colliders.Select(c => c.attachedRigidbody).ToList();
            var centres = colliders.Select(c => c.transform.position).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((bodies[i] != null || bodies[j] != null) && bodies[i] != bodies[j]
                        && Vector3.Distance(centres[i], centres[j]) < a.radius + b.radius)
                    {
                        // The trigger's own scripts hear of it first.
                        now.Add(b.isTrigger && !a.isTrigger ? (b, a) : (a, b));
                    }
                }
            }
            foreach ((Collider a, Collider b) in now)
            {
                bool trigger = a.isTrigger || b.isTrigger;
                if (!touching.Contains((a, b)))
                {
                    Tell(a, b, trigger ? "OnTriggerEnter" : "OnCollisionEnter");
                }
                Tell(a, b, trigger ? "OnTriggerStay" : "OnCollisionStay");
            }
            // Only pairs that include a trigger are told when they part. Unity also sends
            // OnCollisionExit to solid colliders that stop touching.
            foreach ((Collider a, Collider b) in touching.Where(p => !now.Contains(p) && (p.Item1.isTrigger || p.Item2.isTrigger)))
            {
                Tell(a, b, "OnTriggerExit");
            }
            touching = now;
        }

        static void Tell(Collider a, Collider b, string message)
        {
            bool trigger = message.StartsWith("OnTrigger");
            Engine.Send(a.gameObject, message, trigger ? b : new Collision { transform = b.transform });
            Engine.Send(b.gameObject, message, trigger ? a : new Collision { transform = a.transform });
        }
    }
}
