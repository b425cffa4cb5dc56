// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI): math types, the clock, assets and
// the components the project uses. Plain: nothing is drawn or heard, and the physics step only
// moves simulated bodies by their velocity.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float _x, float _y) { x = _x; y = _y; }
        public static Vector2 zero => new Vector2(0f, 0f);
        public static Vector2 operator +(Vector2 _a, Vector2 _b) => new Vector2(_a.x + _b.x, _a.y + _b.y);
        public static Vector2 operator *(Vector2 _a, float _d) => new Vector2(_a.x * _d, _a.y * _d);
        public static implicit operator Vector3(Vector2 _v) => new Vector3(_v.x, _v.y, 0f);
        public static implicit operator Vector2(Vector3 _v) => new Vector2(_v.x, _v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float _x, float _y, float _z) { x = _x; y = _y; z = _z; }
        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 one => new Vector3(1f, 1f, 1f);
        public static Vector3 operator +(Vector3 _a, Vector3 _b) => new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z);
        public static Vector3 operator -(Vector3 _a, Vector3 _b) => new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z);
        public static Vector3 operator *(Vector3 _a, float _d) => new Vector3(_a.x * _d, _a.y * _d, _a.z * _d);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float _r, float _g, float _b, float _a) { r = _r; g = _g; b = _b; a = _a; }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public static float Abs(float _f) => Math.Abs(_f);
        public static float Sin(float _f) => (float)Math.Sin(_f);
        public static float Clamp(float _value, float _min, float _max) => Math.Max(_min, Math.Min(_max, _value));
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();
        public static float Range(float _min, float _max) => _min + (float)rng.NextDouble() * (_max - _min);
        /// <summary>
        /// The maximum is excluded.
        /// </summary>
        public static int Range(int _min, int _max) => _max <= _min ? _min : rng.Next(_min, _max);
    }

    /// <summary>
    /// The simulated clock: time advances by fixedDeltaTime each frame.
    /// </summary>
    public static class Time
    {
        public static float time { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public class Logger
    {
        public bool logEnabled { get; set; } = true;
    }

    /// <summary>
    /// Logs go to standard error, so the host's screen on standard output stays clean.
    /// </summary>
    public static class Debug
    {
        public static Logger logger { get; } = new Logger();
        public static void Log(object _message)
        {
            if (logger.logEnabled) Console.Error.WriteLine(_message);
        }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
        public static string persistentDataPath => Path.Combine(Environment.CurrentDirectory, "save");
    }

    /// <summary>
    /// Assets the host registered by path.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static void Register(string _path, Object _asset) { assets[_path] = _asset; }
        public static Object Load(string _path) => assets.TryGetValue(_path, out var a) ? a : null;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public class Texture2D : Object { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool simulated = true;
        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class Collider2D : Component { }

    public class Collision2D
    {
        public Collider2D collider;
    }

    /// <summary>
    /// Orthographic, pixelWidth x pixelHeight pixels over 2 x orthographicSize units of height.
    /// </summary>
    public class Camera : Component
    {
        public float orthographicSize = 6.4f;
        public int pixelWidth = 720, pixelHeight = 1280;
        float scale => pixelHeight / (2f * orthographicSize);

        public Vector3 WorldToScreenPoint(Vector3 _p)
        {
            var c = transform.position;
            return new Vector3((_p.x - c.x) * scale + pixelWidth / 2f, (_p.y - c.y) * scale + pixelHeight / 2f, _p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 _p)
        {
            var c = transform.position;
            return new Vector3((_p.x - pixelWidth / 2f) / scale + c.x, (_p.y - pixelHeight / 2f) / scale + c.y, c.z + _p.z);
        }
    }

    /// <summary>
    /// A blank placeholder with a length.
    /// </summary>
    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string _name, float _length) { name = _name; length = _length; }
    }

    /// <summary>
    /// Plays a clip for its length on the simulated clock.
    /// </summary>
    public class AudioSource : Component
    {
        /// <summary>
        /// Names of the clips started, oldest first, for the host to read and clear.
        /// </summary>
        public static readonly List<string> startedClips = new List<string>();

        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        bool _playing;
        float _until;

        public bool isPlaying => _playing && (loop || Time.time < _until);

        public void Play() => PlayOneShot(clip);

        public void PlayOneShot(AudioClip _clip)
        {
            if (_clip == null) return;
            _playing = true;
            _until = Time.time + _clip.length;
            startedClips.Add(_clip.name);
        }

        public void Stop() { _playing = false; }
    }

    public class ParticleSystem : Component
    {
        public MinMaxCurve emissionRate = new MinMaxCurve { constantMin = 10f, constantMax = 10f };
        public EmissionModule emission => new EmissionModule { system = this };

        public struct EmissionModule
        {
            internal ParticleSystem system;
            public MinMaxCurve rate { get => system.emissionRate; set => system.emissionRate = value; }
        }

        public struct MinMaxCurve
        {
            public float constantMin, constantMax;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}
