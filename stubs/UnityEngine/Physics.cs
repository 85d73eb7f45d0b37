// Stand-in for the Unity engine: plain physics. Bodies are integrated each fixed step, colliders
// are boxes aligned with the world axes, a moving body's solid boxes stop against other solid
// boxes, triggers fire where boxes of different bodies overlap, and wheels cast down to stand on
// the ground, drive, brake and steer.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public bool useGravity = true;
        public bool isKinematic;
        public Vector3 centerOfMass;
        Vector3 force;
        Vector3 torque;

        public void AddForce(Vector3 f) { force += f; }

        /// <summary>
        /// A torque in the body's own axes; the body's inertia is taken as its mass.
        /// </summary>
        public void AddRelativeTorque(float x, float y, float z) { torque += transform.rotation * new Vector3(x, y, z); }

        internal void Step(float dt)
        {
            if (isKinematic)
            {
                force = torque = Vector3.zero;
                return;
            }
            velocity += (force / mass + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
            angularVelocity += torque / mass * dt;
            force = torque = Vector3.zero;
            velocity *= Mathf.Clamp01(1f - drag * dt);
            angularVelocity *= Mathf.Clamp01(1f - angularDrag * dt);
            WheelCollider[] wheels = GetComponentsInChildren<WheelCollider>().Where(w => w.enabled).ToArray();
            foreach (WheelCollider wheel in wheels)
            {
                wheel.Drive(this, dt);
            }
            transform.position += velocity * dt;
            if (angularVelocity.magnitude > 1E-05f)
            {
                transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
            }
            float lift = 0f;
            foreach (WheelCollider wheel in wheels)
            {
                lift = Mathf.Max(lift, wheel.Depth());
            }
            if (lift > 0f)
            {
                transform.position += Vector3.up * lift;
                if (velocity.y < 0f)
                {
                    velocity.y = 0f;
                }
            }
        }
    }

    /// <summary>
    /// Empty here; Unity's Collision carries the other collider, the contact points and the
    /// relative velocity.
    /// </summary>
    public class Collision
    {
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Colliders other than boxes get a zero-sized box at their position here, while Unity's
        /// bounds follow each collider's real shape.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// The world box that holds the turned, scaled box.
        /// </summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 e = Vector3.Scale(size, transform.lossyScale) * 0.5f;
                Quaternion r = transform.rotation;
                Vector3 ax = r * new Vector3(e.x, 0, 0), ay = r * new Vector3(0, e.y, 0), az = r * new Vector3(0, 0, e.z);
                Vector3 extents = new Vector3(
                    Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x),
                    Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y),
                    Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
                return new Bounds(transform.TransformPoint(center), extents * 2f);
            }
        }
    }

    public struct WheelHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public class WheelCollider : Collider
    {
        /// <summary>
        /// Unity's wheel has a suspension spring and friction curves and applies forces to the
        /// body. Here Drive sets the body's velocity directly, halves the sideways speed each step
        /// and zeroes the angular velocity.
        /// </summary>
        public float radius = 0.5f;
        public float suspensionDistance = 0.3f;
        public float motorTorque;
        public float brakeTorque;
        public float steerAngle;

        public bool isGrounded
        {
            get
            {
                WheelHit hit;
                return GetGroundHit(out hit);
            }
        }

        /// <summary>
        /// The ground under the wheel, cast from the top of its suspension travel down through its
        /// radius, not counting its own body or triggers.
        /// </summary>
        public bool GetGroundHit(out WheelHit hit)
        {
            hit = new WheelHit();
            Vector3 start = transform.position + Vector3.up * suspensionDistance;
            Rigidbody own = attachedRigidbody;
            RaycastHit ray;
            if (Physics.Cast(start, transform.position - Vector3.up * (radius + suspensionDistance), out ray, Physics.DefaultRaycastLayers, c => !c.isTrigger && (own == null || c.attachedRigidbody != own)))
            {
                hit.collider = ray.collider;
                hit.point = ray.point;
                return true;
            }
            return false;
        }

        internal float Depth()
        {
            WheelHit hit;
            return GetGroundHit(out hit) ? hit.point.y - (transform.position.y - radius) : 0f;
        }

        /// <summary>
        /// While grounded: the motor pushes and the brake slows along the body's heading, the tyre
        /// stops sideways sliding, a steered wheel turns the body, and the body settles level.
        /// </summary>
        internal void Drive(Rigidbody body, float dt)
        {
            if (!isGrounded)
            {
                return;
            }
            Transform t = body.transform;
            Vector3 forward = new Vector3(t.forward.x, 0, t.forward.z).normalized;
            Vector3 side = Vector3.Cross(Vector3.up, forward);
            float speed = Vector3.Dot(body.velocity, forward);
            speed += motorTorque / radius / body.mass * dt;
            float brake = brakeTorque / radius / body.mass * dt;
            speed = Mathf.Abs(speed) <= brake ? 0f : speed - Mathf.Sign(speed) * brake;
            body.velocity = forward * speed + Vector3.up * body.velocity.y + side * (Vector3.Dot(body.velocity, side) * 0.5f);
            body.angularVelocity = Vector3.zero;
            if (steerAngle != 0)
            {
                float wheelBase = Mathf.Max(1f, 2f * Mathf.Abs(t.InverseTransformPoint(transform.position).z));
                float yaw = speed * Mathf.Tan(steerAngle * Mathf.Deg2Rad) / wheelBase * Mathf.Rad2Deg * dt;
                t.rotation = Quaternion.AngleAxis(yaw, Vector3.up) * t.rotation;
            }
            Vector3 e = t.eulerAngles;
            t.rotation = Quaternion.Slerp(t.rotation, Quaternion.Euler(0, e.y, 0), dt * 2f);
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// Only box colliders can be hit here, because Cast skips every other kind, while Unity's
        /// Linecast tests every collider shape.
        /// </summary>
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers)
        {
            return Cast(start, end, out hitInfo, layerMask, c => true);
        }

        static IEnumerable<Collider> Colliders()
        {
            return EngineHost.Objects.SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled);
        }

        /// <summary>
        /// The nearest box that the line enters; a box holding the start is not hit, as in Unity.
        /// </summary>
        internal static bool Cast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask, System.Func<Collider, bool> accept)
        {
            hitInfo = new RaycastHit();
            Vector3 d = end - start;
            float best = float.MaxValue;
            foreach (BoxCollider box in Colliders().OfType<BoxCollider>())
            {
                if ((layerMask & (1 << box.gameObject.layer)) == 0 || !accept(box))
                {
                    continue;
                }
                Bounds b = box.bounds;
                float near = 0f, far = 1f;
                bool miss = b.Contains(start);
                for (int i = 0; i < 3 && !miss; i++)
                {
                    if (Mathf.Abs(d[i]) < 1E-07f)
                    {
                        miss = start[i] < b.min[i] || start[i] > b.max[i];
                        continue;
                    }
                    float t1 = (b.min[i] - start[i]) / d[i], t2 = (b.max[i] - start[i]) / d[i];
                    near = Mathf.Max(near, Mathf.Min(t1, t2));
                    far = Mathf.Min(far, Mathf.Max(t1, t2));
                    miss = near > far;
                }
                if (!miss && near < best)
                {
                    best = near;
                    hitInfo = new RaycastHit { point = start + d * near, collider = box };
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>
        /// Each solid box of the body that overlaps another solid box is pushed out along the axis
        /// of least overlap, and the body's velocity into that box stops.
        /// </summary>
        static void Collide(Rigidbody body, BoxCollider[] solid)
        {
            foreach (BoxCollider own in solid.Where(c => c.attachedRigidbody == body))
            {
                foreach (BoxCollider other in solid.Where(c => c.attachedRigidbody != body))
                {
                    Bounds a = own.bounds, b = other.bounds;
                    if (!a.Intersects(b))
                    {
                        continue;
                    }
                    Vector3 push = Vector3.zero;
                    int axis = 0;
                    for (int i = 0; i < 3; i++)
                    {
                        push[i] = b.max[i] - a.min[i] < a.max[i] - b.min[i] ? b.max[i] - a.min[i] : b.min[i] - a.max[i];
                        axis = Mathf.Abs(push[i]) < Mathf.Abs(push[axis]) ? i : axis;
                    }
                    Vector3 shift = Vector3.zero, velocity = body.velocity;
                    shift[axis] = push[axis];
                    body.transform.position += shift;
                    if (velocity[axis] * push[axis] < 0f)
                    {
                        velocity[axis] = 0f;
                        body.velocity = velocity;
                    }
                }
            }
        }

        internal static void Step(float dt)
        {
            Collider[] colliders = Colliders().ToArray();
            BoxCollider[] solid = colliders.OfType<BoxCollider>().Where(c => !c.isTrigger).ToArray();
            foreach (Rigidbody body in EngineHost.Objects.SelectMany(g => g.GetComponents<Rigidbody>()).ToArray())
            {
                body.Step(dt);
                if (!body.isKinematic)
                {
                    // Solid contacts only push the body out and stop it; unlike Unity, no
                    // OnCollisionEnter, OnCollisionStay or OnCollisionExit is ever sent.
                    Collide(body, solid);
                }
            }
            Collider[] all = colliders.Where(c => !(c is WheelCollider)).ToArray();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
            {
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((a.isTrigger || b.isTrigger) && ra != rb && a.bounds.Intersects(b.bounds))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach ((Collider a, Collider b) in now)
            {
                string message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                a.gameObject.SendMessage(message, b);
                b.gameObject.SendMessage(message, a);
            }
            foreach ((Collider a, Collider b) in touching.Where(p => !now.Contains(p)))
            {
                if (a != null && b != null)
                {
                    a.gameObject.SendMessage("OnTriggerExit", b);
                    b.gameObject.SendMessage("OnTriggerExit", a);
                }
            }
            touching = now;
        }
    }
}
