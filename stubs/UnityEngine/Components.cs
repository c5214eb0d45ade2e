// Stand-in for Unity (not the engine): components that only hold state. Nothing is played, drawn or
// simulated; what the scripts set can be read back.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        private bool playing;
        private double startedAt;

        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public float pitch = 1f;

        /// <summary>True from Play until the clip's length has passed, or until Stop for a looping clip.</summary>
        public bool isPlaying
        {
            get { return playing && clip != null && (loop || Engine.realTime - startedAt < clip.length); }
        }

        public void Play()
        {
            playing = true;
            startedAt = Engine.realTime;
        }

        public void Stop() { playing = false; }

        /// <summary>
        /// Plays nothing in this stub, while Unity creates a temporary object with an AudioSource
        /// that plays the clip at that position and then removes itself.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public float speed = 1f;
        public AnimatorUpdateMode updateMode;

        public void SetBool(string name, bool value) { bools[name] = value; }

        /// <summary>A trigger is a bool parameter that stays set, as no animation consumes it here.</summary>
        public void SetTrigger(string name) { bools[name] = true; }

        public void SetInteger(string name, int value) { ints[name] = value; }

        public bool GetBool(string name)
        {
            bool v;
            return bools.TryGetValue(name, out v) && v;
        }

        public int GetInteger(string name)
        {
            int v;
            return ints.TryGetValue(name, out v) ? v : 0;
        }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Always reports success here, while Unity's Play returns false when there is no clip to
        /// play.
        /// </summary>
        public bool Play()
        {
            isPlaying = true;
            return true;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class LineRenderer : Renderer
    {
        private readonly Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }

        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
    }

    public class Collider2D : Behaviour { }

    public class Collision2D
    {
        public Collision2D(GameObject gameObject) { this.gameObject = gameObject; }

        public GameObject gameObject { get; private set; }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 totalForce;

        public void AddForce(Vector2 force) { totalForce = totalForce + force; }
    }

    public class CanvasGroup : Behaviour
    {
        public bool blocksRaycasts = true;
    }
}
