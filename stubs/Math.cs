// Stand-in for the Unity engine's math types (vectors, rotation, colour, Mathf, Random, Gradient,
// AnimationCurve), so the game's scripts run without Unity.
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    [Serializable]
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 one => new Vector2(1, 1);
        public float magnitude => MathF.Sqrt(x * x + y * y);
        public Vector2 normalized => magnitude > 1e-5f ? this / magnitude : zero;
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => "(" + Mathf.Text(x) + ", " + Mathf.Text(y) + ")";
    }

    [Serializable]
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public override string ToString() => "(" + Mathf.Text(x) + ", " + Mathf.Text(y) + ", " + Mathf.Text(z) + ")";
    }

    /// <summary>Keeps the Euler angles it was made from.</summary>
    [Serializable]
    public struct Quaternion
    {
        [SerializeField] private Vector3 _euler;
        public static Quaternion identity => new Quaternion();
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { _euler = new Vector3(x, y, z) };
        public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
        /// <summary>
        /// The angles given to Euler come back here unchanged apart from wrapping into [0, 360), so
        /// Euler(-90, 0, 0) reads as (270, 0, 0). Unity works the angles out again from the stored
        /// rotation and may return a different but equivalent triple.
        /// </summary>
        public Vector3 eulerAngles => new Vector3(Wrap(_euler.x), Wrap(_euler.y), Wrap(_euler.z));
        static float Wrap(float a) => ((a % 360) + 360) % 360;
    }

    [Serializable]
    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public static Color red => new Color(1, 0, 0);
        /// <summary>
        /// t is not clamped in this stub, so t = 2 extrapolates past y. Unity's Color.Lerp clamps t
        /// to [0, 1].
        /// </summary>
        public static Color Lerp(Color x, Color y, float t) =>
            new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
        public override string ToString() => "(" + string.Join(", ", new[] { r, g, b, a }.Select(Mathf.Text)) + ")";
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180f;
        public static float Max(float a, float b) => Math.Max(a, b);
        public static int Max(int a, int b) => Math.Max(a, b);
        public static int Max(params int[] values) => values.Max();
        public static float Min(float a, float b) => Math.Min(a, b);
        public static float Abs(float f) => Math.Abs(f);
        public static float Sin(float f) => MathF.Sin(f);
        public static float Cos(float f) => MathF.Cos(f);
        public static float Clamp01(float f) => Math.Clamp(f, 0f, 1f);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static bool Approximately(float a, float b) => Math.Abs(b - a) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), 1e-30f);
        /// <summary>Linear between keys in time order, held flat outside them.</summary>
        internal static T Interpolate<T>(float t, (float time, T value)[] keys, Func<T, T, float, T> lerp)
        {
            keys = keys.OrderBy(k => k.time).ToArray();
            if (t <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (t <= keys[i].time)
                    return lerp(keys[i - 1].value, keys[i].value, (t - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
            return keys[keys.Length - 1].value;
        }

        /// <summary>
        /// Rounds to two places and drops trailing zeros, so 1f prints as "1" and 0.5f as "0.5".
        /// Unity's vector and colour strings print a fixed number of decimals instead.
        /// </summary>
        internal static string Text(float f) => (Math.Round(f, 2) + 0.0).ToString("0.##", CultureInfo.InvariantCulture);
    }

    public static class Random
    {
        /// <summary>
        /// Fixed seed, so every run draws the same sequence. Unity seeds its generator differently
        /// at each start.
        /// </summary>
        static readonly System.Random rng = new System.Random(1);
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }

    [Serializable]
    public struct GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color color, float time) { this.color = color; this.time = time; }
    }

    /// <summary>Evaluates linearly between its colour keys (alpha included).</summary>
    [Serializable]
    public class Gradient
    {
        public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0) };

        public Color Evaluate(float t) => Mathf.Interpolate(t, colorKeys.Select(k => (k.time, k.color)).ToArray(), Color.Lerp);
    }

    [Serializable]
    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    /// <summary>Evaluates linearly between its keys; 0 with no keys.</summary>
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public float Evaluate(float t) => keys.Length == 0 ? 0 : Mathf.Interpolate(t, keys.Select(k => (k.time, k.value)).ToArray(), Mathf.Lerp);
    }
}
