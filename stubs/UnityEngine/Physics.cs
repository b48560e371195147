// Stand-in for the Unity engine's physics: box colliders, raycasts, trigger messages, and bodies
// that their wheels drive along their forward axis. Only what the scripts in src/ rely on.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger;

        /// <summary>The Rigidbody on this object or the nearest one above it.</summary>
        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.rigidbody != null) return t.rigidbody;
                return null;
            }
        }
    }

    /// <summary>An axis-aligned box: center and size scaled by the object's lossyScale, not rotated.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        Vector3 Min => transform.position + Vector3.Scale(center, transform.lossyScale) - Half;
        Vector3 Max => transform.position + Vector3.Scale(center, transform.lossyScale) + Half;
        Vector3 Half
        {
            get
            {
                Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2;
                return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            }
        }

        /// <summary>The distance at which a ray enters the box; a ray that starts inside does not.</summary>
        internal bool Enter(Vector3 origin, Vector3 direction, out float distance)
        {
            Vector3 min = Min, max = Max;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(direction[i]) < 1e-7f)
                {
                    if (origin[i] < min[i] || origin[i] > max[i]) near = float.NaN;
                    continue;
                }
                float a = (min[i] - origin[i]) / direction[i], b = (max[i] - origin[i]) / direction[i];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            distance = near;
            return near >= 0 && near <= far;
        }

        internal bool Overlaps(BoxCollider other)
        {
            Vector3 min = Min, max = Max, otherMin = other.Min, otherMax = other.Max;
            for (int i = 0; i < 3; i++)
                if (max[i] < otherMin[i] || otherMax[i] < min[i]) return false;
            return true;
        }
    }

    /// <summary>A wheel: raycasts pass through it; the physics step reads its torques and sets its rpm.</summary>
    public class WheelCollider : Collider
    {
        public float motorTorque, brakeTorque, steerAngle, rpm;
        public float radius = 0.5f;
    }

    public struct WheelHit { }
    public class Collision { }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public float mass = 1, drag;
        public Vector3 centerOfMass;
        public RigidbodyConstraints constraints;
        /// <summary>Speed along the forward axis.</summary>
        internal float speed;
    }

    public static class Physics
    {
        internal static HashSet<(BoxCollider body, BoxCollider trigger)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);

        /// <summary>The nearest enabled box collider of an active object that the ray enters.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            direction = direction.normalized;
            foreach (BoxCollider box in Host.Components().OfType<BoxCollider>())
                if (box.enabled && box.Enter(origin, direction, out float distance) && distance <= maxDistance && (hitInfo.collider == null || distance < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = box, distance = distance, point = origin + direction * distance };
            return hitInfo.collider != null;
        }

        /// <summary>
        /// Moves each body that is not kinematic along its forward axis: its wheels' motor torque
        /// speeds it up and their brake torque slows it to a stop, both divided by its mass; it turns
        /// by their mean steer angle in proportion to its speed, and frozen axes hold. Then sends the
        /// trigger messages.
        /// </summary>
        internal static void Step()
        {
            float dt = Time.deltaTime;
            foreach (Rigidbody body in Host.Components().OfType<Rigidbody>())
            {
                WheelCollider[] wheels = body.gameObject.InChildren().OfType<WheelCollider>().ToArray();
                if (body.isKinematic) body.speed = 0;
                else if (wheels.Length > 0)
                {
                    body.speed += wheels.Sum(w => w.motorTorque) / body.mass * dt;
                    float slowing = (wheels.Sum(w => w.brakeTorque) / body.mass + body.drag * Math.Abs(body.speed)) * dt;
                    body.speed = Math.Abs(body.speed) <= slowing ? 0 : body.speed - Math.Sign(body.speed) * slowing;
                    Transform t = body.transform;
                    if ((body.constraints & RigidbodyConstraints.FreezeRotationY) == 0)
                        t.rotation = t.rotation * Quaternion.Euler(0, wheels.Average(w => w.steerAngle) * body.speed * dt, 0);
                    Vector3 move = t.forward * body.speed * dt;
                    if ((body.constraints & RigidbodyConstraints.FreezePositionX) != 0) move.x = 0;
                    if ((body.constraints & RigidbodyConstraints.FreezePositionY) != 0) move.y = 0;
                    if ((body.constraints & RigidbodyConstraints.FreezePositionZ) != 0) move.z = 0;
                    t.position = t.position + move;
                }
                foreach (WheelCollider wheel in wheels) wheel.rpm = body.speed / (2 * MathF.PI * wheel.radius) * 60;
            }
            Triggers();
        }

        /// <summary>OnTriggerEnter, Stay and Exit to both sides when a body's box overlaps a trigger box.</summary>
        static void Triggers()
        {
            List<BoxCollider> boxes = Host.Components().OfType<BoxCollider>().Where(b => b.enabled).ToList();
            Dictionary<BoxCollider, Rigidbody> bodyOf = boxes.ToDictionary(b => b, b => b.attachedRigidbody);
            var now = new HashSet<(BoxCollider body, BoxCollider trigger)>();
            foreach (BoxCollider body in boxes.Where(b => bodyOf[b] != null))
                foreach (BoxCollider trigger in boxes)
                    if (trigger.isTrigger && bodyOf[trigger] != bodyOf[body] && body.Overlaps(trigger)) now.Add((body, trigger));
            foreach (var pair in now) Send(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToList()) Send(pair, "OnTriggerExit");
            touching = now;
        }

        static void Send((BoxCollider body, BoxCollider trigger) pair, string message)
        {
            Host.SendAll(pair.body.attachedRigidbody.gameObject, message, pair.trigger);
            Host.SendAll(pair.trigger.gameObject, message, pair.body);
        }
    }
}
