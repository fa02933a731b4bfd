// Stand-in for UnityEngine's Animator, audio and sprite rendering, written from the game's calls.
// Animator clips (set up by the scene) have a parameter, a length and events that call the named
// method on the Animator's GameObject, as animation events do.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [Serializable]
        public class ClipEvent
        {
            public float time;
            public string method;
        }

        [Serializable]
        public class Clip
        {
            public string parameter;
            public float length;
            public bool loop;       // plays again while its bool stays true
            public bool onEnable;   // plays whenever the object becomes active
            public List<ClipEvent> events = new List<ClipEvent>();
        }

        [SerializeField] List<Clip> clips = new List<Clip>();
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        Clip playing;
        float clipTime;
        bool fresh;
        [field: SerializeField] public float speed { get; set; } = 1;

        /// <summary>Scene setup: a clip started by <paramref name="parameter"/>, with (time, method) events.</summary>
        public Clip AddClip(string parameter, float length, bool loop = false, bool onEnable = false, params (float time, string method)[] events)
        {
            var clip = new Clip { parameter = parameter, length = length, loop = loop, onEnable = onEnable };
            clip.events.AddRange(events.Select(e => new ClipEvent { time = e.time, method = e.method }));
            clips.Add(clip);
            return clip;
        }

        public void SetTrigger(string name)
        {
            // The trigger is stored as true and never reset, whereas Unity resets a trigger once a
            // transition uses it.
            parameters[name] = true;
            Play(clips.FirstOrDefault(c => c.parameter == name));
        }

        public void SetBool(string name, bool value)
        {
            bool old = GetBool(name);
            parameters[name] = value;
            if (value && !old) Play(clips.FirstOrDefault(c => c.parameter == name));
        }

        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
        /// <summary>
        /// Only stored; here no clip starts from an integer.
        /// </summary>
        public void SetInteger(string name, int value) => parameters[name] = value;

        void Play(Clip clip)
        {
            if (clip == null) return;
            playing = clip;
            clipTime = 0;
            fresh = true;
        }

        internal override void OnEngineEnable() => Play(clips.FirstOrDefault(c => c.onEnable));
        internal override void OnEngineDisable() => playing = null;

        internal void Step(float dt)
        {
            var clip = playing;
            if (clip == null) return;
            float from = clipTime, to = clipTime + dt * speed;
            foreach (var e in clip.events.OrderBy(e => e.time).ToList())
            {
                if ((fresh ? e.time >= from : e.time > from) && e.time <= to && to > from)
                {
                    foreach (var mb in gameObject.GetComponents<MonoBehaviour>()) Engine.Send(mb, e.method);
                    if (playing != clip || destroyed) return;
                }
            }
            if (to > from) fresh = false;
            clipTime = to;
            if (clipTime >= clip.length && playing == clip)
            {
                playing = null;
                if (clip.loop && GetBool(clip.parameter)) Play(clip);
            }
        }
    }

    public class AudioClip : Object
    {
        public float length { get; }
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        float until, remaining;
        bool paused;
        [field: SerializeField] public float volume { get; set; } = 1;
        public bool isPlaying => !paused && Time.unscaledTime < until;

        /// <summary>
        /// Plays nothing: logs the clip name and only marks the source busy for the clip's length
        /// in unscaled time.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
            Engine.Log("sound " + clip.name);
            until = Math.Max(until, Time.unscaledTime + clip.length);
        }

        public void Pause()
        {
            if (paused) return;
            paused = true;
            remaining = until - Time.unscaledTime;
        }

        public void UnPause()
        {
            if (!paused) return;
            paused = false;
            until = Time.unscaledTime + remaining;
        }

        public void Stop()
        {
            paused = false;
            until = 0;
        }
    }

    public class Sprite : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Material(string name) { this.name = name; }
        public Material(Material source)
        {
            name = source.name;
            foreach (var kv in source.floats) floats[kv.Key] = kv.Value;
        }
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0;
    }

    public class Renderer : Component
    {
        [SerializeField] Material m_Material;
        bool own;
        // Like the engine, reading material gives this renderer its own copy.
        public Material material
        {
            get
            {
                if (!own && m_Material != null) m_Material = new Material(m_Material);
                own = true;
                return m_Material;
            }
            set { m_Material = value; own = true; }
        }
        public Material sharedMaterial { get => m_Material; set => m_Material = value; }
    }

    public class SpriteRenderer : Renderer
    {
        [field: SerializeField] public Sprite sprite { get; set; }
        [field: SerializeField] public Color color { get; set; } = Color.white;
        [field: SerializeField] public bool flipX { get; set; }
        [field: SerializeField] public int sortingOrder { get; set; }
    }
}

namespace UnityEngine.Rendering
{
    // Present so that the namespace exists for the game's using directive.
    public class SortingGroup : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    // Present so that the namespace exists for the game's using directives.
    public class EventSystem : MonoBehaviour { }
}

namespace Unity.Profiling
{
    // Present so that the namespace exists for the game's using directive.
    public struct ProfilerMarker { }
}
