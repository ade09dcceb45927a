// Stand-in for the engine's drawing, animation, sound and camera components: they draw and play nothing and
// keep what is set on them (the state played, the clip, the line's points); the camera maps screen pixels to
// world units with a fixed orthographic view.
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material shared;
        bool ownsMaterial;

        public bool enabled { get; set; } = true;

        /// <summary>Reading gives this renderer its own copy of the material, as the engine does.</summary>
        public Material material
        {
            get
            {
                if (!ownsMaterial)
                {
                    shared = shared == null ? new Material { name = "Default-Material" } : new Material(shared) { name = shared.name + " (Instance)" };
                    ownsMaterial = true;
                }
                return shared;
            }
            set { shared = value; ownsMaterial = false; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer { }

    public class TrailRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = { Vector3.zero, new Vector3(0f, 0f, 1f) };

        public int positionCount
        {
            get => positions.Length;
            set { var p = positions; System.Array.Resize(ref p, Mathf.Max(0, value)); positions = p; }
        }

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= positions.Length) { Debug.LogError("LineRenderer.SetPosition index out of bounds!"); return; }
            positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            if (index < 0 || index >= positions.Length) { Debug.LogError("LineRenderer.GetPosition index out of bounds!"); return Vector3.zero; }
            return positions[index];
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>The state last started by Play (there is no controller to run it).</summary>
        public string state { get; private set; } = "";
        /// <summary>The triggers that are set, in the order first set (no transition consumes them).</summary>
        public List<string> triggers = new List<string>();

        public void Play(string stateName) => state = stateName;

        public void SetTrigger(string name)
        {
            if (!triggers.Contains(name)) triggers.Add(name);
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool playOnAwake = true;
        bool playing;

        /// <summary>The clip last started by Play or PlayOneShot.</summary>
        public AudioClip lastPlayed { get; private set; }

        /// <summary>There is no sound, so a started clip plays until Stop.</summary>
        public bool isPlaying => playing && isActiveAndEnabled;

        public void Play()
        {
            if (!isActiveAndEnabled) return;
            playing = true;
            lastPlayed = clip;
        }

        public void Stop() => playing = false;

        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (isActiveAndEnabled) lastPlayed = clip;
        }
    }

    public class ParticleSystem : Component
    {
        float duration = 5f;
        bool loop;
        MinMaxGradient startColor = Color.white;
        bool playing;
        double startedAt;

        /// <summary>Plays for its duration, or until Stop when it loops.</summary>
        public bool isPlaying => playing && (loop || Engine.Clock < startedAt + duration);

        public void Play() { playing = true; startedAt = Engine.Clock; }

        public void Stop() => playing = false;

        public MainModule main => new MainModule(this);

        /// <summary>A view of the system's main settings: its setters write into the system.</summary>
        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }

            public float duration { get => system.duration; set => system.duration = value; }
            public bool loop { get => system.loop; set => system.loop = value; }
            public MinMaxGradient startColor { get => system.startColor; set => system.startColor = value; }
        }

        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) { this.color = color; }
            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;

        /// <summary>The first active camera tagged MainCamera, else the first active camera; with none, a new
        /// placeholder camera at (0, 0, -10).</summary>
        public static Camera main
        {
            get
            {
                var cameras = Runtime.FindObjects(typeof(Camera)).Cast<Camera>().ToList();
                var found = cameras.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? cameras.FirstOrDefault();
                if (found != null) return found;
                var go = new GameObject("Main Camera") { tag = "MainCamera", placeholder = true };
                go.transform.position = new Vector3(0f, 0f, -10f);
                return go.AddComponent<Camera>();
            }
        }

        /// <summary>Screen pixels (Screen.width x Screen.height) to world units: the view is orthographicSize
        /// units above and below the camera; z is the distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float half = orthographicSize, aspect = (float)Screen.width / Screen.height;
            var local = new Vector3((position.x / Screen.width * 2f - 1f) * half * aspect, (position.y / Screen.height * 2f - 1f) * half, position.z);
            return transform.position + transform.rotation * local;
        }

        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane)), transform.rotation * new Vector3(0f, 0f, 1f));
    }
}
