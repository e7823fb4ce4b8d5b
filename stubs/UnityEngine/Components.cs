// Stand-in for the engine's built-in components and assets (renderers, text, sound, particles,
// colliders, cameras, animation, materials). Nothing is drawn or heard: each keeps the state the
// game sets and reads, and reports what a player would see to the host (Engine.Screen).
using System.Collections.Generic;
using System.Linq;
using EngineStandIn;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2, Depth = 3, Nothing = 4 }
    public enum TextAlignment { Left, Center, Right }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }

    /// <summary>Assets have no content here: a mesh, texture or sprite is just a named placeholder.</summary>
    public class Mesh : Object { }
    public class Texture : Object { }
    public class Sprite : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureScale = new Vector2(1, 1);
    }

    public class Font : Object
    {
        public Material material = new Material();
    }

    public class TextAsset : Object
    {
        internal string content;
        public string text { get { return content; } }
        public override string ToString() { return content; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material own;
        public Material material { get { return own ?? (own = new Material()); } set { own = value; } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class TrailRenderer : Renderer
    {
        public float time;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class TextMesh : Component
    {
        string value = string.Empty;
        public string text
        {
            get { return value; }
            set { this.value = value; Engine.Screen.TextSet(this); }
        }
        public Color color = Color.white;
        public Font font;
        public int fontSize;
        public FontStyle fontStyle;
        public float characterSize = 1f;
        public TextAlignment alignment = TextAlignment.Left;
    }

    public class GUIText : Behaviour
    {
        public string text;
        public int fontSize;
        public Material material = new Material();
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public int emitted;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Emit(int count) { emitted += count; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out var v) && v; }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
        public bool interactable = true;
    }

    public class Camera : Behaviour
    {
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public float orthographicSize = 5f;

        /// <summary>The first enabled camera tagged "MainCamera" on an active object.</summary>
        public static Camera main
        {
            get
            {
                return Engine.AllObjects().Where(g => g.activeInHierarchy && g.tag == "MainCamera")
                    .SelectMany(g => g.components.OfType<Camera>()).FirstOrDefault(c => c.enabled);
            }
        }

        public Ray ScreenPointToRay(Vector3 p) { return new Ray(transform.position, Vector3.forward); }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return transform.position + p; }
    }

    public class AnimationState
    {
        internal Animation owner;
        internal float timeValue;
        internal bool playing;
        public string name;
        public float speed = 1f;
        public int layer;
        public WrapMode wrapMode = WrapMode.Default;
        public bool enabled { get { return playing; } set { playing = value; } }

        public float length { get { return Engine.Clips.Length(name); } }

        public float time
        {
            get { return timeValue; }
            set { float before = timeValue; timeValue = value; Engine.Clips.Moved(owner, this, before, false); }
        }

        public float normalizedTime
        {
            get { return timeValue / length; }
            set { time = value * length; }
        }
    }

    /// <summary>One state per clip name, made on first use. A playing state advances by time*speed each
    /// frame and stops at its end (or its start, when the speed is negative) unless it loops; passing the
    /// time of a clip event sends that event's method to the object's scripts.</summary>
    public class Animation : Behaviour
    {
        internal readonly List<AnimationState> states = new List<AnimationState>();

        public AnimationState this[string clipName]
        {
            get
            {
                var s = states.FirstOrDefault(x => x.name == clipName);
                if (s == null)
                {
                    s = new AnimationState { owner = this, name = clipName, wrapMode = Engine.Clips.Wrap(clipName) };
                    states.Add(s);
                }
                return s;
            }
        }

        public bool isPlaying { get { return states.Any(s => s.playing); } }
        public bool IsPlaying(string clipName) { return states.Any(s => s.name == clipName && s.playing); }

        public bool Play()
        {
            string clip = states.Select(s => s.name).FirstOrDefault() ?? gameObject.name;
            return Play(clip);
        }

        /// <summary>Plays that clip from where its time stands, stopping the others of its layer.</summary>
        public bool Play(string clipName)
        {
            var s = this[clipName];
            foreach (var o in states)
                if (o != s && o.layer == s.layer && o.playing) { o.playing = false; o.timeValue = 0; }
            s.playing = true;
            Engine.Screen.ClipPlayed(this, clipName);
            return true;
        }

        public void Stop()
        {
            foreach (var s in states) { s.playing = false; s.timeValue = 0; }
        }

        public void Sample() { }
    }
}
