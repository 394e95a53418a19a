// Stand-in for Unity's rendering side: Sprite, Renderer, SpriteRenderer, Camera, Screen, Canvas and
// ParticleSystem. Nothing is drawn; bounds, the camera's view and the canvas scale are worked out so the
// scripts and the visibility messages see what Unity would.
using System;

namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        Vector2 size;
        Vector2 pivot;

        /// <summary>A blank placeholder sprite of a size in world units, pivot in 0..1 of that size.</summary>
        public static Sprite Create(string name, Vector2 size, Vector2 pivot)
        {
            return new Sprite { name = name, size = size, pivot = pivot };
        }

        internal Vector2 Pivot { get { return pivot; } }

        public Bounds bounds
        {
            get { return new Bounds(new Vector3((0.5f - pivot.x) * size.x, (0.5f - pivot.y) * size.y, 0f), new Vector3(size.x, size.y, 0f)); }
        }
    }

    public abstract class Renderer : Behaviour
    {
        [NonSerialized] internal bool isVisible, hasReceivers;
        [NonSerialized] internal int receiverCheckCount = -1;

        public abstract Bounds bounds { get; }

        /// <summary>World bounds of a local rectangle under this renderer's transform.</summary>
        protected Bounds WorldBounds(Vector2 center, Vector2 size)
        {
            Vector3 min = new Vector3(float.MaxValue, float.MaxValue, 0f), max = new Vector3(float.MinValue, float.MinValue, 0f);
            for (int i = 0; i < 4; i++)
            {
                Vector3 corner = transform.TransformPoint(new Vector3(center.x + size.x * ((i & 1) == 0 ? -0.5f : 0.5f), center.y + size.y * ((i & 2) == 0 ? -0.5f : 0.5f), 0f));
                min = new Vector3(Math.Min(min.x, corner.x), Math.Min(min.y, corner.y), 0f);
                max = new Vector3(Math.Max(max.x, corner.x), Math.Max(max.y, corner.y), 0f);
            }
            float z = transform.position.z;
            return new Bounds(new Vector3((min.x + max.x) * 0.5f, (min.y + max.y) * 0.5f, z), new Vector3(max.x - min.x, max.y - min.y, 0f));
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
        bool hasSize;
        Vector2 drawSize;

        /// <summary>The drawn size: the sprite's own, unless set (a tiled sprite such as a wall).</summary>
        public Vector2 size
        {
            get { return hasSize || sprite == null ? drawSize : (Vector2)sprite.bounds.size; }
            set { hasSize = true; drawSize = value; }
        }

        public override Bounds bounds
        {
            get
            {
                if (sprite == null) return new Bounds(transform.position, Vector3.zero);
                Vector2 drawn = size;
                Vector2 pivot = sprite.Pivot;
                return WorldBounds(new Vector2((0.5f - pivot.x) * drawn.x, (0.5f - pivot.y) * drawn.y), drawn);
            }
        }
    }

    public static class Screen
    {
        /// <summary>A portrait phone.</summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera camera in Engine.cameras)
                    if (!camera.destroyed && camera.enabledFlag && camera.CompareTag("MainCamera") && Engine.InScene(camera.gameObject) && camera.gameObject.activeInHierarchy)
                        return camera;
                return null;
            }
        }

        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x / Screen.width - 0.5f) * 2f * HalfWidth,
                               c.y + (position.y / Screen.height - 0.5f) * 2f * orthographicSize,
                               c.z + position.z);
        }

        internal bool Sees(Bounds bounds)
        {
            Vector3 c = transform.position;
            return bounds.max.x >= c.x - HalfWidth && bounds.min.x <= c.x + HalfWidth
                && bounds.max.y >= c.y - orthographicSize && bounds.min.y <= c.y + orthographicSize;
        }
    }

    /// <summary>A canvas drawn by a camera: its scale follows the camera so one canvas unit is one screen pixel.</summary>
    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera;

        internal void Fit()
        {
            if (worldCamera == null || !enabledFlag) return;
            Vector3 c = worldCamera.transform.position;
            transform.localPosition = new Vector3(c.x, c.y, 0f);
            transform.localScale = Vector3.one * (2f * worldCamera.orthographicSize / Screen.height);
        }
    }

    public sealed class ParticleSystem : Component
    {
        [NonSerialized] bool playing;

        public bool isPlaying { get { return playing; } }

        public void Play() { playing = true; }

        public void Stop() { playing = false; }
    }
}
