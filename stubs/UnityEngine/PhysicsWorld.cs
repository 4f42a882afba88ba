// Stand-in for the Unity engine (UnityEngine): Physics (gravity, raycasts, the per-frame step with trigger and collision messages).
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        // Longest distance a body travels between two path samples; each piece is swept, so this
        // only keeps the curved path close, it is not what stops tunnelling.
        private const float SampleLength = 0.25f;
        private const int MaxSamples = 64;

        // Touching pairs of the last step, with whether the pair is a trigger pair.
        private static Dictionary<Pair, bool> touching = new Dictionary<Pair, bool>();

        /// <summary>
        /// Nearest enabled collider on an active object of the mask's layers (triggers included) that
        /// the ray enters within maxDistance; a ray starting inside a collider does not hit it.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 origin = ray.origin;
            Vector3 dir = ray.direction.normalized;
            bool found = false;
            foreach (Collider c in Engine.Active<Collider>())
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                Bounds b = c.bounds;
                if (!Sweep(origin - b.center, dir, b.extents, maxDistance, out float distance, out int axis) || axis < 0)
                {
                    continue;
                }
                if (found && distance >= hitInfo.distance)
                {
                    continue;
                }
                hitInfo = new RaycastHit { point = origin + dir * distance, distance = distance };
                found = true;
            }
            return found;
        }

        /// <summary>
        /// Does the path o + d * t, t from 0 to maxT, touch the box of half size h around the origin?
        /// t is where it first does (0 if it starts inside), axis the face crossed (-1 if inside).
        /// </summary>
        private static bool Sweep(Vector3 o, Vector3 d, Vector3 h, float maxT, out float t, out int axis)
        {
            float enter = 0f, exit = maxT;
            axis = -1;
            for (int i = 0; i < 3; i++)
            {
                float oi = i == 0 ? o.x : i == 1 ? o.y : o.z;
                float di = i == 0 ? d.x : i == 1 ? d.y : d.z;
                float hi = i == 0 ? h.x : i == 1 ? h.y : h.z;
                if (di == 0f)
                {
                    if (oi < -hi || oi > hi)
                    {
                        t = 0f;
                        return false;
                    }
                    continue;
                }
                float t1 = (-hi - oi) / di, t2 = (hi - oi) / di;
                if (t1 > t2)
                {
                    float s = t1; t1 = t2; t2 = s;
                }
                if (t1 >= enter)
                {
                    enter = t1;
                    axis = i;
                }
                if (t2 < exit)
                {
                    exit = t2;
                }
                if (enter > exit)
                {
                    t = 0f;
                    return false;
                }
            }
            t = enter;
            return true;
        }

        /// <summary>
        /// One physics step, run by the frame loop: moves non-kinematic bodies along their exact
        /// path under gravity (no collision response), then sends OnTrigger/OnCollision Enter, Stay
        /// and Exit to both sides of every pair that touched somewhere along the step.
        /// </summary>
        internal static void Simulate(float dt)
        {
            if (dt <= 0f)
            {
                return;
            }

            // Colliders and where they start.
            var colliders = new List<Collider>();
            var start = new List<Bounds>();
            foreach (Collider c in Engine.Active<Collider>())
            {
                if (c.enabled)
                {
                    colliders.Add(c);
                    start.Add(c.bounds);
                }
            }

            // Move the bodies; remember each one's start velocity and acceleration for its path.
            var paths = new Dictionary<Rigidbody, (Vector3 v, Vector3 a)>();
            int samples = 1;
            foreach (Rigidbody r in Engine.Active<Rigidbody>())
            {
                if (r.isKinematic)
                {
                    r.pendingAcceleration = Vector3.zero;
                    continue;
                }
                Vector3 a = r.pendingAcceleration + (r.useGravity ? gravity : Vector3.zero);
                Vector3 v = r.velocity;
                r.pendingAcceleration = Vector3.zero;
                r.transform.position += v * dt + a * (dt * dt * 0.5f);
                r.velocity = v + a * dt;
                float spin = r.angularVelocity.magnitude;
                if (spin > 0f)
                {
                    r.transform.rotation = Quaternion.AngleAxis(spin * dt * Mathf.Rad2Deg, r.angularVelocity) * r.transform.rotation;
                }
                paths[r] = (v, a);
                float length = v.magnitude * dt + a.magnitude * dt * dt * 0.5f;
                samples = Mathf.Max(samples, Mathf.Min(MaxSamples, Mathf.CeilToInt(length / SampleLength)));
            }

            // Centre offsets of each collider at every sample time (null when it does not move).
            int n = colliders.Count;
            var bodies = new Rigidbody[n];
            var offsets = new Vector3[n][];
            var swept = new Bounds[n];
            for (int i = 0; i < n; i++)
            {
                bodies[i] = colliders[i].attachedRigidbody;
                swept[i] = start[i];
                if (bodies[i] == null || !paths.TryGetValue(bodies[i], out var path))
                {
                    continue;
                }
                offsets[i] = new Vector3[samples + 1];
                Vector3 lo = start[i].min, hi = start[i].max;
                for (int k = 0; k <= samples; k++)
                {
                    float t = dt * k / samples;
                    Vector3 o = path.v * t + path.a * (t * t * 0.5f);
                    offsets[i][k] = o;
                    lo = new Vector3(Mathf.Min(lo.x, start[i].min.x + o.x), Mathf.Min(lo.y, start[i].min.y + o.y), Mathf.Min(lo.z, start[i].min.z + o.z));
                    hi = new Vector3(Mathf.Max(hi.x, start[i].max.x + o.x), Mathf.Max(hi.y, start[i].max.y + o.y), Mathf.Max(hi.z, start[i].max.z + o.z));
                }
                swept[i] = new Bounds((lo + hi) * 0.5f, hi - lo);
            }

            // Pairs that touch during this step.
            var now = new Dictionary<Pair, bool>();
            var order = new List<Pair>();
            for (int i = 0; i < n; i++)
            {
                for (int j = i + 1; j < n; j++)
                {
                    Rigidbody ri = bodies[i], rj = bodies[j];
                    if (ri == null && rj == null || ReferenceEquals(ri, rj))
                    {
                        continue;
                    }
                    bool trigger = colliders[i].isTrigger || colliders[j].isTrigger;
                    if (!trigger && !(ri != null && !ri.isKinematic) && !(rj != null && !rj.isKinematic))
                    {
                        continue;
                    }
                    if (!swept[i].Intersects(swept[j]) || !Touch(start[i], offsets[i], start[j], offsets[j], samples))
                    {
                        continue;
                    }
                    var pair = new Pair(colliders[i], colliders[j]);
                    now[pair] = trigger;
                    order.Add(pair);
                }
            }

            // Messages: Enter or Stay for touching pairs, Exit for pairs that came apart. A pair
            // whose collider was disabled, deactivated or destroyed is dropped without a message.
            var messages = new List<(Pair pair, bool trigger, string phase)>();
            foreach (Pair p in order)
            {
                bool trigger = now[p];
                bool had = touching.TryGetValue(p, out bool was);
                if (had && was != trigger)
                {
                    messages.Add((p, was, "Exit"));
                    had = false;
                }
                messages.Add((p, trigger, had ? "Stay" : "Enter"));
            }
            foreach (var entry in touching)
            {
                if (!now.ContainsKey(entry.Key) && Live(entry.Key.a) && Live(entry.Key.b))
                {
                    messages.Add((entry.Key, entry.Value, "Exit"));
                }
            }
            touching = now;

            foreach (var m in messages)
            {
                Send(m.pair.a, m.pair.b, m.trigger, m.phase);
                Send(m.pair.b, m.pair.a, m.trigger, m.phase);
            }
        }

        // Whether two boxes, each moving along its sampled offsets (null: still), touch at any time.
        private static bool Touch(Bounds a, Vector3[] pathA, Bounds b, Vector3[] pathB, int samples)
        {
            Vector3 h = a.extents + b.extents;
            if (pathA == null && pathB == null)
            {
                return a.Intersects(b);
            }
            for (int k = 0; k < samples; k++)
            {
                Vector3 oa = pathA != null ? pathA[k] : Vector3.zero, ea = pathA != null ? pathA[k + 1] : Vector3.zero;
                Vector3 ob = pathB != null ? pathB[k] : Vector3.zero, eb = pathB != null ? pathB[k + 1] : Vector3.zero;
                Vector3 o = a.center + oa - (b.center + ob);
                if (Sweep(o, (ea - oa) - (eb - ob), h, 1f, out float t, out int axis))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool Live(Collider c)
        {
            return c != null && c.enabled && c.gameObject.activeInHierarchy;
        }

        // Sends the message to the collider's object and, if elsewhere, to its body's object.
        private static void Send(Collider self, Collider other, bool trigger, string phase)
        {
            object arg = other;
            if (!trigger)
            {
                Rigidbody theirs = other.attachedRigidbody;
                arg = new Collision { collider = other, rigidbody = theirs };
            }
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
            GameObject target = self.gameObject;
            if (target != null && target.activeInHierarchy)
            {
                target.SendMessage(message, arg);
            }
            Rigidbody body = self.attachedRigidbody;
            if (body != null && !ReferenceEquals(body.gameObject, target) && body.gameObject.activeInHierarchy)
            {
                body.gameObject.SendMessage(message, arg);
            }
        }

        // An unordered pair of colliders, compared by reference.
        private readonly struct Pair : System.IEquatable<Pair>
        {
            public readonly Collider a, b;

            public Pair(Collider a, Collider b)
            {
                this.a = a;
                this.b = b;
            }

            public bool Equals(Pair o)
            {
                return ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b) || ReferenceEquals(a, o.b) && ReferenceEquals(b, o.a);
            }

            public override bool Equals(object o)
            {
                return o is Pair p && Equals(p);
            }

            public override int GetHashCode()
            {
                return RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b);
            }
        }
    }
}
