// Stand-in for the Unity engine, not the engine: box colliders, rigidbodies, trigger and collision
// messages and the two physics queries, written from how the game's scripts call them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.AI;

namespace UnityEngine
{
    public class Collider : Component
    {
        private bool on = true;
        public bool isTrigger;

        public bool enabled
        {
            get => on;
            set => Engine.Switch(this, ref on, value);
        }

        internal Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
    }

    /// <summary>
    /// An axis-aligned box at the transform's position plus center; rotation and scale are ignored.
    /// </summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal Vector3 min => transform.position + center - size / 2;
        internal Vector3 max => transform.position + center + size / 2;
    }

    /// <summary>
    /// No gravity and no collision response: forces change the velocity, the velocity the position.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public float mass = 1;
        internal Vector3 force;

        public void AddForce(Vector3 force) => this.force += force;
    }

    /// <summary>
    /// Carries nothing, unlike Unity's Collision, which holds the other collider, the contact
    /// points and the relative velocity.
    /// </summary>
    public class Collision
    {
    }

    public struct RaycastHit
    {
    }

    public static class Physics
    {
        private static Dictionary<(BoxCollider, BoxCollider), bool> contacts = new Dictionary<(BoxCollider, BoxCollider), bool>();

        internal static void Step(float dt)
        {
            foreach (Rigidbody body in Engine.Live<Rigidbody>())
            {
                if (!body.isKinematic)
                {
                    body.velocity += body.force / body.mass * dt;
                    body.transform.position += body.velocity * dt;
                }
                body.force = Vector3.zero;
            }
            foreach (NavMeshAgent agent in Engine.Live<NavMeshAgent>())
            {
                agent.Move(dt);
            }
            SendContacts();
        }

        /// <summary>
        /// Trigger messages while a pair overlaps and OnCollisionEnter when a solid pair starts; a
        /// pair ended by a disabled, destroyed or inactive collider gets no message.
        /// </summary>
        private static void SendContacts()
        {
            // Solid pairs only get OnCollisionEnter, without OnCollisionStay or OnCollisionExit,
            // and kinematic bodies are not checked, unlike Unity, which sends all three and needs
            // a non-kinematic body for collision messages.
            BoxCollider[] all = Enabled(~0);
            Dictionary<(BoxCollider, BoxCollider), bool> now = new Dictionary<(BoxCollider, BoxCollider), bool>();
            for (int i = 0; i < all.Length; i++)
            {
                for (int j = i + 1; j < all.Length; j++)
                {
                    BoxCollider a = all[i], b = all[j];
                    Rigidbody bodyA = a.attachedRigidbody, bodyB = b.attachedRigidbody;
                    if ((bodyA != null || bodyB != null) && !ReferenceEquals(bodyA, bodyB) && Overlap(a, b))
                    {
                        now[(a, b)] = a.isTrigger || b.isTrigger;
                    }
                }
            }
            foreach (((BoxCollider a, BoxCollider b), bool trigger) in contacts)
            {
                if (trigger && !now.ContainsKey((a, b)) && Valid(a) && Valid(b))
                {
                    Send(a, b, "OnTriggerExit");
                }
            }
            foreach (((BoxCollider a, BoxCollider b), bool trigger) in now)
            {
                bool started = !contacts.ContainsKey((a, b));
                if (!Valid(a) || !Valid(b))
                {
                    continue;
                }
                if (trigger && started)
                {
                    Send(a, b, "OnTriggerEnter");
                }
                if (trigger && Valid(a) && Valid(b))
                {
                    Send(a, b, "OnTriggerStay");
                }
                if (!trigger && started)
                {
                    Send(a, b, "OnCollisionEnter");
                }
            }
            contacts = now;
        }

        private static bool Valid(Collider c) => c != null && c.enabled && c.gameObject.activeInHierarchy;

        private static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 minA = a.min, maxA = a.max, minB = b.min, maxB = b.max;
            return minA.x < maxB.x && minB.x < maxA.x && minA.y < maxB.y && minB.y < maxA.y && minA.z < maxB.z && minB.z < maxA.z;
        }

        private static void Send(Collider a, Collider b, string message)
        {
            Deliver(a, message, message == "OnCollisionEnter" ? new Collision() : b);
            Deliver(b, message, message == "OnCollisionEnter" ? new Collision() : a);
        }

        /// <summary>
        /// To the collider's own object and, when it is another, to its attached body's object.
        /// </summary>
        private static void Deliver(Collider collider, string message, object other)
        {
            GameObject own = collider.gameObject;
            Rigidbody body = collider.attachedRigidbody;
            own.SendMessage(message, other);
            if (body != null && body.gameObject != own)
            {
                body.gameObject.SendMessage(message, other);
            }
        }

        private static BoxCollider[] Enabled(int layerMask)
        {
            return Engine.Live<BoxCollider>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0).ToArray();
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return Enabled(layerMask).Where(c =>
            {
                Vector3 min = c.min, max = c.max;
                Vector3 nearest = new Vector3(Math.Clamp(position.x, min.x, max.x), Math.Clamp(position.y, min.y, max.y), Math.Clamp(position.z, min.z, max.z));
                return Vector3.Distance(nearest, position) <= radius;
            }).ToArray();
        }

        /// <summary>
        /// True when the ray within maxDistance passes through a box of the mask grown by radius.
        /// </summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            // The hit stays empty, unlike Unity, which fills in point, normal, distance and
            // collider; boxes the sphere already overlaps at the origin count as hits, while
            // Unity's SphereCast skips them.
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized, grow = Vector3.one * radius;
            return Enabled(layerMask).Any(c =>
            {
                Vector3 min = c.min - grow, max = c.max + grow;
                float near = 0, far = maxDistance;
                return Slab(origin.x, d.x, min.x, max.x, ref near, ref far) && Slab(origin.y, d.y, min.y, max.y, ref near, ref far) && Slab(origin.z, d.z, min.z, max.z, ref near, ref far);
            });
        }

        private static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(direction) < 1e-6f)
            {
                return origin >= min && origin <= max;
            }
            float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }
}
