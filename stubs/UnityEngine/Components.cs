// Stand-in for the Unity engine (UnityEngine): renderers, audio, canvas and 2D physics. They keep their values and
// draw or play nothing; AudioSource remembers the clip it last played, which the start's `show` prints.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
        public bool flipX, flipY;
    }

    public class TrailRenderer : Renderer
    {
        public float time, startWidth, endWidth;
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        internal AudioClip last_played;

        public void PlayOneShot(AudioClip c) { last_played = c; }
        public void Play() { last_played = clip; }
        public void Stop() { }
    }

    public class Collider2D : Behaviour { }

    public static class Physics2D
    {
        // How near a touch must be to an object's position to hit its collider (the scene's colliders are not here).
        public const float HIT_RADIUS = 48f;

        // The topmost active collider at p: highest sorting order, then the newest.
        public static Collider2D OverlapPoint(Vector2 p)
        {
            Collider2D hit = null;
            int hit_order = int.MinValue;
            foreach (Collider2D c in Host.colliders.ToArray())
            {
                if (c.destroyed || !c.enabled || !c.gameObject.inScene || !c.gameObject.activeInHierarchy) continue;
                Vector3 pos = c.transform.position;
                float dx = pos.x - p.x, dy = pos.y - p.y;
                if (dx * dx + dy * dy > HIT_RADIUS * HIT_RADIUS) continue;
                SpriteRenderer sr = (SpriteRenderer)c.gameObject.FindComponent(typeof(SpriteRenderer));
                int order = sr == null ? 0 : sr.sortingOrder;
                if (order >= hit_order) { hit = c; hit_order = order; }
            }
            return hit;
        }
    }

    // Screen and world coordinates are one here.
    public class Camera : Behaviour
    {
        static readonly Camera main_camera = new Camera();
        public static Camera main { get { return main_camera; } }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
    }
}
