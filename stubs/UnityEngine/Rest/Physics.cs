// Stand-in for Unity's layers and 2D physics queries (LayerMask, Collider2D, BoxCollider2D, PolygonCollider2D, CapsuleCollider2D, Physics2D, RaycastHit2D) (engine not available here): no bodies move; raycasts are real hit tests against the enabled colliders' outlines.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        // Unity's built-in layers; any other name gets the next free user layer (from 8) the first time it is asked for, as if the project's layer settings held it.
        private static readonly string[] Names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null };

        private int _mask;

        public int value { get => _mask; set => _mask = value; }

        public static implicit operator int(LayerMask mask) => mask._mask;
        public static implicit operator LayerMask(int mask) => new LayerMask { _mask = mask };

        public static int NameToLayer(string layerName)
        {
            int i = System.Array.IndexOf(Names, layerName);
            if (i >= 0 || string.IsNullOrEmpty(layerName)) return i;
            i = System.Array.IndexOf(Names, null, 8);
            if (i >= 0) Names[i] = layerName;
            return i;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int l = NameToLayer(n);
                if (l >= 0) mask |= 1 << l;
            }
            return mask;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset;

        // The collider's outlines in world space.
        internal abstract IEnumerable<Vector2[]> WorldPaths();

        internal Vector2[] ToWorld(Vector2[] local)
        {
            var w = new Vector2[local.Length];
            for (int i = 0; i < local.Length; i++) w[i] = transform.TransformPoint(local[i] + offset);
            return w;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override IEnumerable<Vector2[]> WorldPaths()
        {
            Vector2 h = size * 0.5f;
            yield return ToWorld(new[] { new Vector2(-h.x, -h.y), new Vector2(h.x, -h.y), new Vector2(h.x, h.y), new Vector2(-h.x, h.y) });
        }
    }

    public class CapsuleCollider2D : Collider2D
    {
        /// <summary>
        /// This yields no outline, so raycasts never hit a capsule in this stub. Unity tests rays
        /// against the capsule's shape.
        /// </summary>
        internal override IEnumerable<Vector2[]> WorldPaths() { yield break; }
    }

    public class PolygonCollider2D : Collider2D
    {
        private List<Vector2[]> _paths = new List<Vector2[]> { new Vector2[0] };

        public int pathCount => _paths.Count;

        public Vector2[] points
        {
            get => (Vector2[])_paths[0].Clone();
            set => _paths[0] = (Vector2[])value.Clone();
        }

        public Vector2[] GetPath(int index) => (Vector2[])_paths[index].Clone();

        public void SetPath(int index, Vector2[] points)
        {
            while (_paths.Count <= index) _paths.Add(new Vector2[0]);
            _paths[index] = (Vector2[])points.Clone();
        }

        internal override IEnumerable<Vector2[]> WorldPaths()
        {
            foreach (Vector2[] p in _paths) yield return ToWorld(p);
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        // The nearest hit along the ray; a ray that starts inside a collider hits it at its origin.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            Vector2 d = direction.normalized;
            var best = new RaycastHit2D { distance = float.PositiveInfinity };
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                if (!c.isActiveAndEnabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                foreach (Vector2[] path in c.WorldPaths())
                {
                    float t = Inside(path, origin) ? 0f : Entry(path, origin, d);
                    if (t <= distance && t < best.distance) best = new RaycastHit2D { collider = c, point = origin + d * t, distance = t };
                }
            }
            return best.collider != null ? best : default;
        }

        private static float Cross(Vector2 a, Vector2 b) => a.x * b.y - a.y * b.x;

        private static float Entry(Vector2[] path, Vector2 o, Vector2 d)
        {
            float best = float.PositiveInfinity;
            for (int i = 0; i < path.Length; i++)
            {
                Vector2 a = path[i], e = path[(i + 1) % path.Length] - a;
                float den = Cross(d, e);
                if (Mathf.Abs(den) < 1e-9f) continue;
                float t = Cross(a - o, e) / den, u = Cross(a - o, d) / den;
                if (t >= 0f && u >= 0f && u <= 1f && t < best) best = t;
            }
            return best;
        }

        private static bool Inside(Vector2[] path, Vector2 p)
        {
            bool inside = false;
            for (int i = 0, j = path.Length - 1; i < path.Length; j = i++)
                if ((path[i].y > p.y) != (path[j].y > p.y) && p.x < (path[j].x - path[i].x) * (p.y - path[i].y) / (path[j].y - path[i].y) + path[i].x)
                    inside = !inside;
            return inside;
        }
    }
}
