// Stand-in for the Unity engine's built-in components: 2D and 3D colliders, audio, line renderer,
// and Resources. No physics engine, sound device or renderer: each keeps what its callers set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        /// <summary>
        /// Unity adds the collider's offset to the object's position; this stub has no offset, so
        /// the centre is the transform position itself.
        /// </summary>
        internal Vector2 Center => transform.position;

        /// <summary>Circles and axis-aligned boxes, in world space.</summary>
        internal bool Overlaps(Collider2D other)
        {
            if (this is CircleCollider2D a && other is CircleCollider2D b)
                return Vector2.Distance(a.Center, b.Center) <= a.WorldRadius + b.WorldRadius;
            if (this is BoxCollider2D && other is CircleCollider2D)
                return other.Overlaps(this);
            Vector2 half = ((BoxCollider2D)other).WorldHalf, c = other.Center;
            if (this is CircleCollider2D circle)
            {
                var nearest = new Vector2(Math.Clamp(Center.x, c.x - half.x, c.x + half.x), Math.Clamp(Center.y, c.y - half.y, c.y + half.y));
                return Vector2.Distance(nearest, Center) <= circle.WorldRadius;
            }
            Vector2 mine = ((BoxCollider2D)this).WorldHalf;
            // Boxes stay axis-aligned here, unlike Unity, which turns a box with its transform.
            return Math.Abs(Center.x - c.x) <= mine.x + half.x && Math.Abs(Center.y - c.y) <= mine.y + half.y;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        /// <summary>
        /// Only the x scale sizes the circle here; Unity uses the larger of the absolute x and y
        /// scales.
        /// </summary>
        internal float WorldRadius => radius * Math.Abs(transform.lossyScale.x);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal Vector2 WorldHalf => new Vector2(Math.Abs(size.x * transform.lossyScale.x) / 2, Math.Abs(size.y * transform.lossyScale.y) / 2);
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class BoxCollider : Behaviour
    {
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class Sprite : Object
    {
    }

    /// <summary>No sound device: keeps the last clip and volume it played.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip lastClip;
        public float lastVolume;

        public void PlayOneShot(AudioClip clip, float volume)
        {
            lastClip = clip;
            lastVolume = volume;
        }
    }

    public class Material
    {
        public Vector2 mainTextureScale = new Vector2(1, 1);
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public static class Resources
    {
        /// <summary>The prefab registered under that path through EngineHost.RegisterPrefab.</summary>
        public static T Load<T>(string path) where T : Object =>
            EngineHost.prefabs.TryGetValue(path, out Object o) ? o as T : null;
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }
}
