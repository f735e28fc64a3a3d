// Stand-in for the Unity engine: sprites (blank placeholders with a name and a size), renderers,
// the orthographic camera, the animator (with host-given animation events), audio and particles.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Vector2 worldSize = Vector2.one;

        /// <summary>Host: a blank placeholder named after what it shows, size in world units.</summary>
        public static Sprite Placeholder(string name, float width = 1, float height = 1)
        {
            return new Sprite { name = name, worldSize = new Vector2(width, height) };
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;

        public virtual Bounds bounds
        {
            // The base renderer reports a zero-size box at its position; Unity's bounds cover what
            // it draws.
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        private Vector2 explicitSize;
        private bool sizeSet;

        public Vector2 size
        {
            get { return sizeSet ? explicitSize : sprite == null ? Vector2.zero : sprite.worldSize; }
            set { explicitSize = value; sizeSet = true; }
        }

        public override Bounds bounds
        {
            get
            {
                Vector2 s = size;
                Vector3 scale = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Math.Abs(s.x * scale.x), Math.Abs(s.y * scale.y), 0));
            }
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                // Falls back to the first camera found when none is tagged MainCamera, and never
                // checks enabled; Unity returns the first enabled camera tagged MainCamera, or
                // null.
                Camera first = null;
                foreach (Camera c in FindObjectsOfType<Camera>())
                {
                    if (c.CompareTag("MainCamera")) return c;
                    if (first == null) first = c;
                }
                return first;
            }
        }

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
                p.y + (position.y / Screen.height - 0.5f) * 2 * orthographicSize, p.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Vector3(((position.x - p.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
                ((position.y - p.y) / (2 * orthographicSize) + 0.5f) * Screen.height, position.z - p.z);
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public bool IsName(string name)
        {
            // Matches the exact state name only; Unity also accepts the name prefixed with its
            // layer.
            return state == name;
        }
    }

    public class Animator : Behaviour
    {
        internal struct PendingEvent
        {
            public Animator animator;
            public string method;
            public float at;
        }

        internal static readonly List<PendingEvent> events = new List<PendingEvent>();
        public string currentState = "";
        /// <summary>Host: state → (method its clip's event calls, clip length in seconds).</summary>
        public Dictionary<string, (string method, float length)> StateEvents = new Dictionary<string, (string, float)>();
        /// <summary>Host: trigger → state it leads to.</summary>
        public Dictionary<string, string> TriggerStates = new Dictionary<string, string>();

        public void Play(string stateName)
        {
            currentState = stateName;
            // Event times use unscaled time and so ignore Time.timeScale; an Animator in Unity's
            // normal update mode runs on scaled time.
            if (StateEvents.TryGetValue(stateName, out var e))
                events.Add(new PendingEvent { animator = this, method = e.method, at = Time.unscaledTime + e.length });
        }

        // Without the controllers (art), parameters lead nowhere; only the host's trigger states do.
        public void SetBool(string name, bool value)
        {
        }

        public void SetTrigger(string name)
        {
            if (TriggerStates.TryGetValue(name, out string state)) Play(state);
        }

        /// <summary>
        /// Empty because SetTrigger has already switched state here; Unity clears a trigger that is
        /// not yet used.
        /// </summary>
        public void ResetTrigger(string name)
        {
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { state = currentState };
        }

        internal static void RunEvents()
        {
            foreach (PendingEvent e in events.ToArray())
            {
                if (e.at > Time.unscaledTime) continue;
                events.Remove(e);
                if (Dead(e.animator) || !e.animator.isActiveAndEnabled) continue;
                foreach (Component c in e.animator.gameObject.components.ToArray()) Engine.Send(c, e.method);
            }
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool playOnAwake = true;
        private float playingUntil = -1;

        public bool isPlaying
        {
            get { return clip != null && (loop ? playingUntil >= 0 : Time.unscaledTime < playingUntil); }
        }

        public void Play()
        {
            if (clip == null) return;
            playingUntil = Time.unscaledTime + clip.length;
            Debug.Log("[sound] " + clip.name);
        }

        // The engine plays the clip by itself each time the source becomes active.
        private void OnEnable()
        {
            if (playOnAwake) Play();
        }
    }

    public class ParticleSystem : Component
    {
        public float startLifetime = 5;
    }
}
