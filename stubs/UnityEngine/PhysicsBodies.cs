// Stand-in for the Unity engine (UnityEngine): Rigidbody, colliders (as axis-aligned boxes), Collision and RaycastHit.
namespace UnityEngine
{
    /// <summary>A body moved by Physics.Simulate unless kinematic; it has no collision response.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public bool useGravity = true;
        public float mass = 1f;

        // Explosion forces act over the next physics step.
        internal Vector3 pendingAcceleration;

        /// <summary>Pushes away from the point, fading linearly to nothing at the radius (radius 0: no fading).</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            if (isKinematic)
            {
                return;
            }
            Vector3 d = transform.position - explosionPosition;
            float distance = d.magnitude;
            if (explosionRadius > 0f && distance > explosionRadius)
            {
                return;
            }
            float fade = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
            Vector3 dir = distance > 1e-5f ? d / distance : Vector3.up;
            pendingAcceleration += dir * explosionForce * fade / mass;
        }
    }

    /// <summary>Every collider counts as an axis-aligned box at its world position and scale; rotation is ignored.</summary>
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        /// <summary>The Rigidbody on this object or the nearest parent that has one.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody r = t.GetComponent<Rigidbody>();
                    if (r != null)
                    {
                        return r;
                    }
                }
                return null;
            }
        }

        public Bounds bounds { get { return WorldBounds(); } }

        internal abstract Bounds WorldBounds();

        internal Vector3 AbsoluteScale
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Bounds WorldBounds()
        {
            return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, AbsoluteScale));
        }
    }

    /// <summary>Treated as the box around the sphere.</summary>
    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override Bounds WorldBounds()
        {
            Vector3 s = AbsoluteScale;
            float d = radius * 2f * Mathf.Max(s.x, Mathf.Max(s.y, s.z));
            return new Bounds(transform.TransformPoint(center), new Vector3(d, d, d));
        }
    }

    /// <summary>What a collision message tells one side about the other side.</summary>
    public class Collision
    {
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody { get; internal set; }

        /// <summary>The other side's body object if it has one, else its collider's object.</summary>
        public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
        public Transform transform { get { return gameObject.transform; } }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public float distance { get; set; }
    }
}
