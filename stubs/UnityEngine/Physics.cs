// Stand-in for Unity's 2D physics: colliders, Rigidbody2D, layers and the overlap queries. There is no
// collision response; OverlapCircle tests each active, enabled collider's box against the circle.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's 2D physics with no simulation. Colliders only answer overlap queries, and
    /// Rigidbody2D values are stored without moving anything.
    /// </summary>
    public enum CapsuleDirection2D { Vertical, Horizontal }

    [Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezePosition = 3, FreezeRotation = 4, FreezeAll = 7 }

    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset;

        internal abstract Vector2 Size { get; }

        /// <summary>As in Unity, a collider added beside a sprite takes the sprite's size.</summary>
        internal override void OnAdded()
        {
            SpriteRenderer renderer = GetComponent<SpriteRenderer>();
            if (renderer == null || renderer.sprite == null) return;
            Bounds b = renderer.sprite.bounds;
            FitTo(b.size);
            offset = b.center;
        }

        internal abstract void FitTo(Vector2 size);

        /// <summary>
        /// Every collider, a capsule too, counts as an axis-aligned box of its scaled size, so its
        /// rotation and any rounded ends are ignored, unlike Unity.
        /// </summary>
        internal bool Overlaps(Vector2 point, float radius)
        {
            Vector3 center = transform.TransformPoint(offset);
            Vector3 scale = transform.lossyScale;
            float halfX = Math.Abs(Size.x * scale.x) * 0.5f, halfY = Math.Abs(Size.y * scale.y) * 0.5f;
            float dx = Math.Max(Math.Abs(point.x - center.x) - halfX, 0f);
            float dy = Math.Max(Math.Abs(point.y - center.y) - halfY, 0f);
            return dx * dx + dy * dy <= radius * radius;
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Vector2 Size { get { return size; } }

        internal override void FitTo(Vector2 fit) { size = fit; }
    }

    public sealed class CapsuleCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public CapsuleDirection2D direction;

        internal override Vector2 Size { get { return size; } }

        internal override void FitTo(Vector2 fit) { size = fit; }
    }

    public sealed class Rigidbody2D : Component
    {
        public float mass = 1f;
        public RigidbodyConstraints2D constraints;
    }

    public struct LayerMask
    {
        static readonly string[] names = new string[32];

        /// <summary>A project setting: the start names the layers the scripts use.</summary>
        public static void Define(int layer, string name) { names[layer] = name; }

        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(names, layerName);
        }
    }

    public static class Physics2D
    {
        public const int AllLayers = -1;

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = AllLayers)
        {
            List<Collider2D> hits = new List<Collider2D>();
            foreach (Collider2D collider in Engine.colliders)
            {
                if (collider.destroyed || !collider.enabledFlag || (layerMask & (1 << collider.gameObject.layer)) == 0) continue;
                if (!collider.gameObject.activeInHierarchy || !Engine.InScene(collider.gameObject)) continue;
                if (collider.Overlaps(point, radius)) hits.Add(collider);
            }
            return hits.ToArray();
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = AllLayers)
        {
            Collider2D[] hits = OverlapCircleAll(point, radius, layerMask);
            return hits.Length > 0 ? hits[0] : null;
        }
    }
}
