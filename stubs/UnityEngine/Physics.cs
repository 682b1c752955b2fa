// Part of the engine stand-in (not the engine's physics): rigidbodies move by their velocity (wheels drive
// it), box colliders report trigger and collision messages when they start to overlap, stay and part, and rays
// meet the nearest box. No forces, gravity or contact response.
using System;
using System.Collections.Generic;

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
                for (var t = transform; t != null; t = t.parent) { var rb = t.GetComponent<Rigidbody>(); if (rb) return rb; }
                return null;
            }
        }
        internal virtual Vector3 Size { get { return Vector3.one; } }

        // The world box: centre, rotation and half extents.
        internal void World(out Vector3 c, out Quaternion r, out Vector3 h)
        {
            c = transform.position;
            r = transform.rotation;
            var s = transform.lossyScale;
            h = new Vector3(Mathf.Abs(Size.x * s.x), Mathf.Abs(Size.y * s.y), Mathf.Abs(Size.z * s.z)) * 0.5f;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 Size { get { return size; } }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 centerOfMass;
        public float mass = 1f;
        public bool isKinematic;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        class Box
        {
            public Collider col; public Rigidbody rb; public Vector3 c, h, min, max; public Quaternion r; public Vector3[] axes;
        }

        static List<(Collider, Collider)> touching = new List<(Collider, Collider)>();

        static List<Box> Boxes()
        {
            var boxes = new List<Box>();
            foreach (var go in Engine.Objects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (var comp in go.components)
                {
                    if (!(comp is Collider col) || !col.enabled) continue;
                    var b = new Box { col = col, rb = col.attachedRigidbody };
                    col.World(out b.c, out b.r, out b.h);
                    b.axes = new[] { b.r * Vector3.right, b.r * Vector3.up, b.r * Vector3.forward };
                    var e = new Vector3(Extent(b, 0), Extent(b, 1), Extent(b, 2));
                    b.min = b.c - e;
                    b.max = b.c + e;
                    boxes.Add(b);
                }
            }
            return boxes;
        }

        static float Extent(Box b, int world)
        {
            float sum = 0f;
            for (int i = 0; i < 3; i++) sum += Mathf.Abs(b.axes[i][world]) * b.h[i];
            return sum;
        }

        // Moves the rigidbodies, then sends the trigger and collision messages of the pairs that changed.
        internal static void Step()
        {
            foreach (var go in Engine.Objects())
            {
                var rb = go.GetComponent<Rigidbody>();
                if (!rb || rb.isKinematic || !go.activeInHierarchy) continue;
                var wheels = go.GetComponentsInChildren<WheelCollider>();
                if (wheels.Length > 0) Roll(rb, wheels);
                go.transform.position += rb.velocity * Time.deltaTime;
            }
            var boxes = Boxes();
            var now = new List<(Collider, Collider)>();
            var moving = boxes.FindAll(b => b.rb != null);
            foreach (var a in moving)
                foreach (var b in boxes)
                {
                    if (a.rb == b.rb && b.rb != null) continue;
                    if (b.rb != null && a.col.id > b.col.id) continue;
                    if (Overlap(a, b)) now.Add((a.col, b.col));
                }
            var was = new HashSet<(Collider, Collider)>(touching);
            var still = new HashSet<(Collider, Collider)>(now);
            foreach (var pair in now)
            {
                bool trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
                bool stay = was.Contains(pair);
                // Solid pairs get only OnCollisionEnter, on the first step they overlap; Unity
                // also sends OnCollisionStay and OnCollisionExit, which this stub never sends.
                if (trigger) Send(pair, stay ? "OnTriggerStay" : "OnTriggerEnter");
                else if (!stay) Send(pair, "OnCollisionEnter");
            }
            foreach (var pair in touching)
                if (!still.Contains(pair) && pair.Item1 && pair.Item2
                    && (pair.Item1.isTrigger || pair.Item2.isTrigger))
                    Send(pair, "OnTriggerExit");
            touching = now;
        }

        // Wheels drive their body: their net torque speeds it along its forward, the most steered one turns it
        // (a 2.5 m wheelbase).
        static void Roll(Rigidbody rb, WheelCollider[] wheels)
        {
            float force = 0f, steer = 0f;
            foreach (var w in wheels)
            {
                force += (w.motorTorque - w.brakeTorque) / (w.radius * wheels.Length);
                if (Mathf.Abs(w.steerAngle) > Mathf.Abs(steer)) steer = w.steerAngle;
            }
            var t = rb.transform;
            // Forward speed is floored at zero, so wheel torque can slow a body but never drive it
            // backward, whereas Unity wheels reverse under negative motor torque; any sideways
            // velocity is also dropped when velocity is rebuilt along forward.
            float v = Mathf.Max(0f, Vector3.Dot(rb.velocity, t.forward) + force / rb.mass * Time.deltaTime);
            t.Rotate(0f, steer * v / 2.5f * Time.deltaTime, 0f);
            rb.velocity = t.forward * v;
        }

        static void Send((Collider a, Collider b) pair, string message)
        {
            Deliver(pair.a, pair.b, message);
            Deliver(pair.b, pair.a, message);
        }

        static void Deliver(Collider to, Collider other, string message)
        {
            if (!to || !other || !to.gameObject.activeInHierarchy) return;
            object arg = message == "OnCollisionEnter" ? new Collision { collider = other } : (object)other;
            var targets = new List<GameObject> { to.gameObject };
            var rb = to.attachedRigidbody;
            if (rb && rb.gameObject != to.gameObject) targets.Add(rb.gameObject);
            foreach (var go in targets)
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed) mb.Call(message, arg, true);
        }

        static bool Overlap(Box a, Box b)
        {
            if (a.max.x < b.min.x || b.max.x < a.min.x || a.max.y < b.min.y || b.max.y < a.min.y || a.max.z < b.min.z || b.max.z < a.min.z) return false;
            var d = b.c - a.c;
            var tests = new List<Vector3>(a.axes);
            tests.AddRange(b.axes);
            foreach (var x in a.axes) foreach (var y in b.axes) { var n = Vector3.Cross(x, y); if (n.sqrMagnitude > 1e-6f) tests.Add(n.normalized); }
            foreach (var axis in tests)
            {
                float ra = 0f, rb = 0f;
                for (int i = 0; i < 3; i++) { ra += Mathf.Abs(Vector3.Dot(a.axes[i], axis)) * a.h[i]; rb += Mathf.Abs(Vector3.Dot(b.axes[i], axis)) * b.h[i]; }
                if (Mathf.Abs(Vector3.Dot(d, axis)) > ra + rb) return false;
            }
            return true;
        }

        // Distance along the ray to the box, or -1; a box that holds the origin is not met.
        static float Hit(Box b, Vector3 origin, Vector3 dir, float radius)
        {
            var inv = Quaternion.Inverse(b.r);
            var o = inv * (origin - b.c);
            var d = inv * dir;
            float near = 0f, far = float.MaxValue;
            bool inside = true;
            for (int i = 0; i < 3; i++)
            {
                float h = b.h[i] + radius;
                if (Mathf.Abs(o[i]) > h) inside = false;
                if (Mathf.Abs(d[i]) < 1e-8f) { if (Mathf.Abs(o[i]) > h) return -1f; continue; }
                float t1 = (-h - o[i]) / d[i], t2 = (h - o[i]) / d[i];
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
            }
            return inside || near > far ? -1f : near;
        }

        static bool Cast(Vector3 origin, Vector3 direction, float radius, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            var dir = direction.normalized;
            float best = maxDistance;
            foreach (var b in Boxes())
            {
                float t = Hit(b, origin, dir, radius);
                if (t >= 0f && t <= best) { best = t; hit = new RaycastHit { collider = b.col, point = origin + dir * t, distance = t }; }
            }
            return hit.collider != null;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) { return Cast(origin, direction, 0f, out _, maxDistance); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Cast(origin, direction, 0f, out hitInfo, Mathf.Infinity); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Cast(origin, direction, 0f, out hitInfo, maxDistance); }
        /// <summary>
        /// The radius only widens each box by that amount along every local axis, and hit.point is
        /// the point on the ray at the hit distance; Unity's SphereCast sweeps a real sphere and
        /// reports the contact point on the collider surface.
        /// </summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Cast(origin, direction, radius, out hitInfo, maxDistance); }
    }
}
