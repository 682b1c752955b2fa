// Part of the engine stand-in: replaces the engine's plain components, assets, attributes, Debug, PlayerPrefs and KeyCode; it stores values and draws or plays nothing.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { }

    public class AudioClip : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        private Dictionary<string, Color> colors = new Dictionary<string, Color>();
        internal Renderer owner;

        public Material() { }

        public Material(Material source)
        {
            if (source == null) return;
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
            colors = new Dictionary<string, Color>(source.colors);
        }

        public void SetColor(string name, Color c)
        {
            if (name == "_Color") { color = c; return; }
            colors[name] = c;
        }

        public Color GetColor(string name)
        {
            if (name == "_Color") return color;
            Color c;
            return colors.TryGetValue(name, out c) ? c : default(Color);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        internal Material current;

        // Each renderer gets its own copy the first time its material is asked for, clones included.
        public Material material
        {
            get
            {
                if (current == null || current.owner != this)
                    current = new Material(current) { owner = this };
                return current;
            }
            set { current = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public float startWidth = 1f;
        public float endWidth = 1f;
        internal List<Vector3> positions = new List<Vector3>();

        public void SetVertexCount(int count)
        {
            if (count < 0) count = 0;
            if (positions.Count > count) positions.RemoveRange(count, positions.Count - count);
            while (positions.Count < count) positions.Add(default(Vector3));
        }

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= positions.Count)
            {
                Debug.LogError("LineRenderer.SetPosition index out of bounds: " + index);
                return;
            }
            positions[index] = position;
        }

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float farClipPlane = 1000f;

        public static Camera main
        {
            get
            {
                foreach (var o in Object.FindObjectsOfType(typeof(Camera)))
                {
                    Camera c = o as Camera;
                    if (c != null && c.isActiveAndEnabled && c.tag == "MainCamera") return c;
                }
                return null;
            }
        }
    }

    public class AudioSource : Behaviour
    {
        private bool playing;
        private float startedAt;

        public static AudioClip LastClipAtPoint { get; set; }

        public bool isPlaying { get { return playing; } }

        // Seconds played since the last Play.
        public float time { get { return playing ? Time.time - startedAt : 0f; } }

        public void Play() { playing = true; startedAt = Time.time; }

        public void Stop() { playing = false; }

        /// <summary>
        /// Unity plays the clip from a temporary object at the position, but this stub only records
        /// it in LastClipAtPoint and ignores position and volume.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
        {
            LastClipAtPoint = clip;
        }
    }

    public class AudioListener : Behaviour
    {
        public static bool pause;
        public static float volume = 1f;
    }

    [Serializable]
    public class AnimationState
    {
        public string name;
    }

    public class Animation : Behaviour, IEnumerable
    {
        internal List<AnimationState> states = new List<AnimationState>();

        public string playing { get; private set; }

        public bool isPlaying { get { return playing != null; } }

        public AnimationState this[string name]
        {
            get
            {
                foreach (AnimationState s in states)
                    if (s.name == name) return s;
                return null;
            }
        }

        public AnimationState AddState(string name)
        {
            AnimationState s = this[name];
            if (s == null)
            {
                s = new AnimationState { name = name };
                states.Add(s);
            }
            return s;
        }

        public bool Play()
        {
            if (states.Count == 0) return false;
            return Play(states[0].name);
        }

        /// <summary>
        /// Here an unknown name still becomes playing, so isPlaying turns true while Play returns
        /// false, where Unity plays nothing. Nothing ever ends playback in this stub.
        /// </summary>
        public bool Play(string name)
        {
            playing = name;
            return this[name] != null;
        }

        /// <summary>
        /// The stub switches at once, without Unity's blend over fadeLength.
        /// </summary>
        public void CrossFade(string name, float fadeLength = 0.3f) { Play(name); }

        public bool IsPlaying(string name) { return playing != null && playing == name; }

        public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        private bool playing = true;

        public bool isPlaying { get { return playing; } }

        private ParticleSystem[] Systems(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };
        }

        public void Play(bool withChildren = true)
        {
            foreach (ParticleSystem ps in Systems(withChildren)) ps.playing = true;
        }

        public void Stop(bool withChildren = true)
        {
            foreach (ParticleSystem ps in Systems(withChildren)) ps.playing = false;
        }

        public bool IsAlive(bool withChildren = true)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
                if (ps.playing) return true;
            return false;
        }
    }

    public class WheelCollider : Component
    {
        public float steerAngle;
        public float motorTorque;
        public float brakeTorque;
        public float radius = 0.5f;
    }

    public static class Gizmos
    {
        public static Color color = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }

    [Serializable]
    public class GUIStyle { }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public class PropertyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header) { }
    }

    public static class Debug
    {
        private static string Format(object message) { return message == null ? "Null" : message.ToString(); }

        private static void Write(string kind, string text)
        {
            // Messages go to standard error with a [Log], [Warning] or [Error] prefix, and with no
            // stack trace.
            Console.Error.WriteLine("[" + kind + "] " + text);
        }

        public static void Log(object message) { Write("Log", Format(message)); }
        public static void LogWarning(object message) { Write("Warning", Format(message)); }
        public static void LogError(object message) { Write("Error", Format(message)); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live in memory only and are gone when the process ends, unlike Unity, which saves
        /// them between runs.
        /// </summary>
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        private static void Set(string key, object value) { lock (values) values[key] = value; }

        private static T Get<T>(string key, T defaultValue)
        {
            lock (values)
            {
                object v;
                return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
            }
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only these fourteen keys exist, unlike Unity's full key list, so Program accepts no
        /// other key names.
        /// </summary>
        Alpha1, Alpha2, Alpha3, B, C, E, H, I, L, Q, T, V, X, Z
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
