// Stand-in for Unity 4's built-in components (UnityEngine): Renderer and Material, Camera, Light, Collider,
// AudioSource and AudioClip, Animation with its states, clips and events. Plain: nothing is drawn or heard;
// sounds played are logged by name, animations keep time and fire their events.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Texture2D : Texture { }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color> { ["_Color"] = Color.white };
        public Texture mainTexture;
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out var c) ? c : Color.black;
        public void SetColor(string propertyName, Color c) => colors[propertyName] = c;
        internal Material Copy()
        {
            var m = new Material { name = name, mainTexture = mainTexture };
            foreach (var kv in colors) m.colors[kv.Key] = kv.Value;
            return m;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = { new Material() };
        public Material material { get => materials[0]; set => materials[0] = value; }
        internal override void CopyFrom(Component original) => materials = ((Renderer)original).materials.Select(m => m.Copy()).ToArray();
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
    }

    public class Light : Behaviour { }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Here Play only logs the clip's name and isPlaying stays true until Stop, whereas in
        /// Unity isPlaying turns false once a non-looping clip has finished.
        /// </summary>
        public void Play() { isPlaying = true; if (clip != null) Debug.Log("[sound] " + clip.name); }
        public void Stop() => isPlaying = false;
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => PlayClipAtPoint(clip, position, 1);
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            if (clip != null) Debug.Log("[sound] " + clip.name);
        }
    }

    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        public float length = 1;
        public WrapMode wrapMode;
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
        public void AddEvent(AnimationEvent e) => events.Add(e);
    }

    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float time;
        public float speed = 1;
        public WrapMode wrapMode;
        public bool enabled;
        public float length => clip.length;
    }

    public class Animation : Behaviour
    {
        internal List<AnimationState> states = new List<AnimationState>();
        public AnimationClip clip;
        public bool playAutomatically = true;
        WrapMode mode;

        public WrapMode wrapMode
        {
            get => mode;
            set { mode = value; foreach (var s in states) s.wrapMode = value; }
        }

        public AnimationState this[string stateName] => states.FirstOrDefault(s => s.name == stateName);
        public bool isPlaying => states.Any(s => s.enabled);

        public void AddClip(AnimationClip newClip, string newName)
        {
            if (newClip == null) { Debug.LogError("AddClip: the animation clip '" + newName + "' is null"); return; }
            states.RemoveAll(s => s.name == newName);
            states.Add(new AnimationState { name = newName, clip = newClip, wrapMode = newClip.wrapMode != WrapMode.Default ? newClip.wrapMode : mode });
        }

        public AnimationClip GetClip(string clipName) => this[clipName]?.clip;

        public bool Play() => clip != null && Play(states.FirstOrDefault(s => s.clip == clip)?.name ?? clip.name);
        public bool Play(string stateName)
        {
            var s = this[stateName];
            if (s == null) { Debug.LogError("The animation state " + stateName + " could not be played because it couldn't be found!"); return false; }
            foreach (var other in states) if (other != s) other.enabled = false;
            s.enabled = true;
            return true;
        }
        /// <summary>
        /// Both overloads switch states at once with no blending, unlike Unity, which fades the
        /// state in over the fade length.
        /// </summary>
        public void CrossFade(string stateName) => Play(stateName);
        public void CrossFade(string stateName, float fadeLength) => Play(stateName);

        public void Stop() { foreach (var s in states) { s.enabled = false; s.time = 0; } }
        public void Rewind() { foreach (var s in states) s.time = 0; }
        public void Rewind(string stateName) { var s = this[stateName]; if (s != null) s.time = 0; }
        public bool IsPlaying(string stateName) => this[stateName]?.enabled == true;

        void Start() { if (playAutomatically && clip != null) Play(); }

        internal void Advance(float dt)
        {
            foreach (var s in states.ToList())
            {
                if (!s.enabled || s.clip == null) continue;
                float from = s.time, to = s.time + dt * s.speed, len = s.clip.length;
                var fire = new List<string>();
                // Only Loop and ClampForever are handled; PingPong is treated like Once in this
                // stub and stops at the clip's end, whereas Unity plays it back and forth.
                if (s.wrapMode == WrapMode.Loop && len > 0)
                {
                    while (to > len) { fire.AddRange(Passed(s.clip, from, len)); from = 0; to -= len; }
                    fire.AddRange(Passed(s.clip, from, to));
                    s.time = to;
                }
                else if (to >= len)
                {
                    fire.AddRange(Passed(s.clip, from, len));
                    if (s.wrapMode == WrapMode.ClampForever) s.time = len;
                    else { s.time = 0; s.enabled = false; }
                }
                else { fire.AddRange(Passed(s.clip, from, to)); s.time = to; }
                foreach (var f in fire) gameObject.SendMessage(f);
            }
        }

        static IEnumerable<string> Passed(AnimationClip c, float from, float to) =>
            c.events.Where(e => (e.time > from || (from == 0 && e.time == 0)) && e.time <= to).Select(e => e.functionName);

        internal override void CopyFrom(Component original)
        {
            var a = (Animation)original;
            states = a.states.Select(s => new AnimationState { name = s.name, clip = s.clip, time = s.time, speed = s.speed, wrapMode = s.wrapMode, enabled = s.enabled }).ToList();
        }
    }
}
