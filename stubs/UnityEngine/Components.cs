// Stand-in for the Unity engine's 2D, animation, audio and canvas components (UnityEngine).
// No physics and no renderer: they keep the values that the game sets; sounds are printed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public int sortingOrder { get; set; }

        /// <summary>
        /// The sprite's size times the scale, around the position.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                var scale = transform.localScale;
                var width = sprite == null ? 0 : sprite.rect.width / sprite.pixelsPerUnit;
                var height = sprite == null ? 0 : sprite.rect.height / sprite.pixelsPerUnit;
                return new Bounds(transform.position, new Vector3(width * scale.x, height * scale.y, 0));
            }
        }
    }

    public class Collider2D : Component
    {
        public bool isTrigger { get; set; }
    }

    public class CircleCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }

        /// <summary>
        /// For the start, which delivers collisions.
        /// </summary>
        public Collision2D(GameObject other)
        {
            gameObject = other;
        }
    }

    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType { get; set; }
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
    }

    /// <summary>
    /// Keeps its parameters, so that the start can show which panel is open.
    /// </summary>
    public class Animator : Component
    {
        private readonly Dictionary<string, bool> _parameters = new Dictionary<string, bool>();

        public void SetTrigger(string name)
        {
            _parameters[name] = true;
        }

        public void SetBool(string name, bool value)
        {
            _parameters[name] = value;
        }

        /// <summary>
        /// For the start, which shows the open panels.
        /// </summary>
        public bool GetBool(string name)
        {
            return _parameters.TryGetValue(name, out var value) && value;
        }

        public void Rebind()
        {
            _parameters.Clear();
        }
    }

    public class AudioClip : Object
    {
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (AudioListener.volume > 0)
            {
                Console.WriteLine("[sound] " + clip?.name);
            }
        }
    }

    public class Canvas : Component
    {
        public int sortingOrder { get; set; }
    }

    public class RectTransform : Component
    {
        public Vector2 sizeDelta { get; set; }
    }
}
