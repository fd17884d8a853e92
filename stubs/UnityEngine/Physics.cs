// Plain stand-in for the Unity engine's physics: no physics engine, only trigger overlaps of
// world-aligned boxes, a CharacterController that stands on the ground plane y = 0, OverlapSphere
// and a Raycast against that ground.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;

        /// <summary>Local center and half size of the box the collider takes.</summary>
        internal virtual void LocalBox(out Vector3 center, out Vector3 half) { center = Vector3.zero; half = Vector3.zero; }

        internal void WorldBounds(out Vector3 min, out Vector3 max)
        {
            LocalBox(out var c, out var e);
            Quaternion q = transform.rotation;
            Vector3 wc = transform.position + q * c;
            Vector3 ax = q * new Vector3(e.x, 0, 0), ay = q * new Vector3(0, e.y, 0), az = q * new Vector3(0, 0, e.z);
            var h = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
            min = wc - h; max = wc + h;
        }

        internal bool live { get { return !destroyed && gameObject.activeInHierarchy; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override void LocalBox(out Vector3 c, out Vector3 half) { c = center; half = size / 2; }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override void LocalBox(out Vector3 c, out Vector3 half) { c = center; half = Vector3.one * radius; }
    }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float height = 2;
        public float radius = 0.5f;
        public bool isGrounded { get; private set; }

        internal override void LocalBox(out Vector3 c, out Vector3 half) { c = center; half = new Vector3(radius, height / 2, radius); }

        /// <summary>Moves the transform; the ground y = 0 stops it from below.</summary>
        public void Move(Vector3 motion)
        {
            transform.position += motion;
            float bottom = transform.position.y + center.y - height / 2;
            isGrounded = bottom <= 0.0001f;
            if (bottom < 0) transform.position += new Vector3(0, -bottom, 0);
        }
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static IEnumerable<Collider> Live() { return PlayerLoop.components.OfType<Collider>().Where(c => c.live); }

        /// <summary>
        /// Enter once, Stay each step and Exit on parting, for pairs of which one at least is a
        /// trigger, sent to the behaviours on each one's GameObject with the other collider.
        /// </summary>
        internal static void Step()
        {
            var cols = Live().Select(c => { c.WorldBounds(out var min, out var max); return (c, min, max); }).OrderBy(b => b.min.x).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count && cols[j].min.x <= cols[i].max.x; j++)
                {
                    var (a, amin, amax) = cols[i]; var (b, bmin, bmax) = cols[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject
                        && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z)
                        now.Add(a.order < b.order ? (a, b) : (b, a));
                }
            var previous = new HashSet<(Collider, Collider)>(contacts);
            contacts.Clear();
            foreach (var pair in previous)
                if (!now.Contains(pair) && pair.Item1.live && pair.Item2.live) Notify(pair, "OnTriggerExit");
            foreach (var pair in now.OrderBy(p => p.Item1.order).ThenBy(p => p.Item2.order))
            {
                if (!pair.Item1.live || !pair.Item2.live) continue;
                contacts.Add(pair);
                Notify(pair, previous.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            }
        }

        static void Notify((Collider a, Collider b) pair, string message)
        {
            foreach (var mb in pair.a.gameObject.GetComponents<MonoBehaviour>())
                if (pair.a.live && pair.b.live && mb.awoken) PlayerLoop.Send(mb, message, pair.b);
            foreach (var mb in pair.b.gameObject.GetComponents<MonoBehaviour>())
                if (pair.a.live && pair.b.live && mb.awoken) PlayerLoop.Send(mb, message, pair.a);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Live().Where(c =>
            {
                c.WorldBounds(out var min, out var max);
                float dx = Math.Max(Math.Max(min.x - position.x, 0), position.x - max.x);
                float dy = Math.Max(Math.Max(min.y - position.y, 0), position.y - max.y);
                float dz = Math.Max(Math.Max(min.z - position.z, 0), position.z - max.z);
                return dx * dx + dy * dy + dz * dz <= radius * radius;
            }).ToArray();
        }

        /// <summary>Hits the ground plane y = 0 within maxDistance; nothing else is solid here.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            Vector3 d = direction.normalized;
            return d.y < 0 && origin.y >= 0 && origin.y / -d.y <= maxDistance;
        }
    }
}
