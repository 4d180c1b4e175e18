// Plain stand-in for the Unity engine's 2D physics (namespace UnityEngine), so the game's scripts
// run here. A collider is an axis-aligned box on its object; bodies fall, move by their velocity,
// are stopped by solid boxes and push the bodies they walk into; a hinged body only turns.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezeRotation = 4
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct JointMotor2D
    {
        public float motorSpeed;
        public float maxMotorTorque;
    }

    /// <summary>Holds its body in place; with the motor on it turns the body at motorSpeed (degrees a second).</summary>
    public sealed class HingeJoint2D : Behaviour
    {
        public bool useMotor;
        public JointMotor2D motor;
    }

    public sealed class Collision2D
    {
        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
        internal Collision2D(Collider2D collider) { this.collider = collider; }
    }

    /// <summary>A box of size around the object's position plus offset (the offset turns with the object).</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 size = Vector2.one;
        public Vector2 offset;
        public bool isTrigger;
        public Rigidbody2D attachedRigidbody => GetComponent<Rigidbody2D>();

        internal Vector2 center
        {
            get
            {
                double a = transform.eulerAngles.z * Math.PI / 180;
                var p = transform.position;
                return new Vector2((float)(p.x + offset.x * Math.Cos(a) - offset.y * Math.Sin(a)),
                                   (float)(p.y + offset.x * Math.Sin(a) + offset.y * Math.Cos(a)));
            }
        }

        /// <summary>How far the two boxes overlap on each axis (negative: the gap between them).</summary>
        internal (float x, float y) Overlap(Collider2D other)
        {
            Vector2 a = center, b = other.center;
            return ((size.x + other.size.x) / 2 - Math.Abs(a.x - b.x), (size.y + other.size.y) / 2 - Math.Abs(a.y - b.y));
        }
    }

    public sealed class Rigidbody2D : Component
    {
        const float Gravity = -9.81f, AngularDrag = 0.05f;
        public Vector2 velocity;
        public float angularVelocity;
        public bool isKinematic;
        public float gravityScale = 1;
        public RigidbodyConstraints2D constraints;

        /// <summary>Mass 1; the moment of inertia is its box's around the object's position (1 without a box).</summary>
        public void AddTorque(float torque)
        {
            var box = GetComponent<Collider2D>();
            float inertia = box == null ? 1 : (box.size.x * box.size.x + box.size.y * box.size.y) / 12 + box.offset.x * box.offset.x + box.offset.y * box.offset.y;
            angularVelocity += torque / inertia * Time.deltaTime * 180 / (float)Math.PI;
        }

        internal void Step(float dt)
        {
            var hinge = GetComponent<HingeJoint2D>();
            if ((constraints & RigidbodyConstraints2D.FreezeRotation) != 0) angularVelocity = 0;
            else if (hinge != null && hinge.useMotor) angularVelocity = hinge.motor.motorSpeed;
            else if (hinge != null && !isKinematic && GetComponent<Collider2D>() is Collider2D c && c.offset.magnitude > 0)
            {
                // A pendulum hanging from the hinge, its weight at the collider's centre.
                double a = transform.eulerAngles.z * Math.PI / 180;
                angularVelocity += (float)(Gravity * gravityScale / c.offset.magnitude * Math.Sin(a) * 180 / Math.PI) * dt;
                angularVelocity /= 1 + dt * AngularDrag;
            }
            transform.Rotate(0, 0, angularVelocity * dt);
            if (hinge != null) return;
            if (isKinematic)
            {
                transform.position += (Vector3)(velocity * dt);
                return;
            }
            velocity.y += Gravity * gravityScale * dt;
            Move(0, velocity.x * dt, true);
            Move(1, velocity.y * dt, true);
        }

        /// <summary>
        /// Moves along one axis (0: x, 1: y), then steps back out of every solid box it entered; a box
        /// entered less deeply in y than in x is left to the y move.
        /// </summary>
        void Move(int axis, float distance, bool push)
        {
            var p = transform.position;
            if (axis == 0) p.x += distance; else p.y += distance;
            transform.position = p;
            var me = GetComponent<Collider2D>();
            if (me == null || !me.enabled || me.isTrigger) return;
            foreach (var other in Physics2D.Colliders().Where(c => !c.isTrigger && c.gameObject != gameObject))
            {
                float shift = Shift(me, other, axis);
                var body = other.attachedRigidbody;
                if (shift != 0 && push && axis == 0 && body != null && !body.isKinematic && body.GetComponent<HingeJoint2D>() == null)
                {
                    body.Move(0, -shift, false);
                    shift = Shift(me, other, axis);
                }
                if (shift == 0) continue;
                transform.position += axis == 0 ? new Vector3(shift, 0) : new Vector3(0, shift);
                float v = axis == 0 ? velocity.x : velocity.y;
                if (v * shift < 0)
                {
                    if (axis == 0) velocity.x = 0; else velocity.y = 0;
                }
            }
        }

        static float Shift(Collider2D me, Collider2D other, int axis)
        {
            var (x, y) = me.Overlap(other);
            if (x <= 1e-4f || y <= 1e-4f || (axis == 0 && y < x)) return 0;
            float depth = axis == 0 ? x : y;
            float mine = axis == 0 ? me.center.x : me.center.y, theirs = axis == 0 ? other.center.x : other.center.y;
            return mine >= theirs ? depth : -depth;
        }
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static IEnumerable<Collider2D> Colliders() =>
            Engine.Live().SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled);

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            Colliders().FirstOrDefault(c =>
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) return false;
                Vector2 m = c.center;
                float dx = Math.Max(Math.Abs(point.x - m.x) - c.size.x / 2, 0), dy = Math.Max(Math.Abs(point.y - m.y) - c.size.y / 2, 0);
                return dx * dx + dy * dy <= radius * radius;
            });

        internal static void Reset() => contacts.Clear();

        /// <summary>Moves every body, then tells both sides of each pair of boxes that began or stopped touching.</summary>
        internal static void Step(float dt)
        {
            foreach (var body in Engine.Live().SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList())
                if (!body.destroyed) body.Step(dt);
            var all = Colliders().ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject || (a.attachedRigidbody == null && b.attachedRigidbody == null)) continue;
                    var (x, y) = a.Overlap(b);
                    if (x > -0.01f && y > -0.01f) now.Add(a.id < b.id ? (a, b) : (b, a));
                }
            foreach (var (a, b) in now.Where(p => !contacts.Contains(p)).ToList())
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
                    Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    Engine.Send(a.gameObject, "OnCollisionEnter2D", new Collision2D(b));
                    Engine.Send(b.gameObject, "OnCollisionEnter2D", new Collision2D(a));
                }
            }
            foreach (var (a, b) in contacts.Where(p => !now.Contains(p)).ToList())
            {
                if (!a.isTrigger && !b.isTrigger) continue;
                Engine.Send(a.gameObject, "OnTriggerExit2D", b);
                Engine.Send(b.gameObject, "OnTriggerExit2D", a);
            }
            contacts = now;
        }
    }
}
