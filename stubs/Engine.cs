// Stand-in for the Unity engine's runtime classes (time, input, screen, camera, 2D physics,
// sprites, audio, coroutines, scene loading, logging), so the game's scripts run without Unity.
using System;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>Every frame is 0.02 s of unscaled time.</summary>
        public static float deltaTime => 0.02f * timeScale;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("warning: " + message);
        public static void LogError(object message) => Console.WriteLine("error: " + message);
    }

    public static class Gizmos
    {
        /// <summary>Editor drawing: nothing is drawn here.</summary>
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    /// <summary>An orthographic camera on the 1920×1080 screen.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main => Host.Live<Camera>().FirstOrDefault();

        Vector2 HalfView => new Vector2(orthographicSize * Screen.width / Screen.height, orthographicSize);

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * HalfView.x, c.y + (p.y / Screen.height * 2 - 1) * HalfView.y, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(((p.x - c.x) / HalfView.x + 1) / 2 * Screen.width, ((p.y - c.y) / HalfView.y + 1) / 2 * Screen.height, p.z - c.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
    }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
        public Vector2 velocity;
    }

    /// <summary>A box of the given size around the object's world position.</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 size = Vector2.one;
        public bool isTrigger;

        internal bool Contains(Vector2 p, float radius)
        {
            Vector2 c = transform.position;
            float dx = Math.Max(Math.Abs(p.x - c.x) - size.x / 2, 0), dy = Math.Max(Math.Abs(p.y - c.y) - size.y / 2, 0);
            return dx * dx + dy * dy <= radius * radius;
        }

        internal bool Overlaps(Collider2D o)
        {
            Vector2 a = transform.position, b = o.transform.position;
            return Math.Abs(a.x - b.x) < (size.x + o.size.x) / 2 && Math.Abs(a.y - b.y) < (size.y + o.size.y) / 2;
        }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        /// <summary>Every collider whose box overlaps the circle, frontmost first, the newest first at the same z (the direction is not used).</summary>
        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction) =>
            Enumerable.Reverse(Host.Live<Collider2D>()).Where(c => c.Contains(origin, radius)).OrderBy(c => c.transform.position.z)
                .Select(c => new RaycastHit2D { collider = c }).ToArray();
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    /// <summary>Prints what it plays, stops and pauses.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1, spatialBlend;
        public Audio.AudioMixerGroup outputAudioMixerGroup;
        public bool playOnAwake = true;

        void Awake()
        {
            if (playOnAwake && clip) Play();
        }

        public void Play() => Console.WriteLine("audio: play " + clip?.name);
        public void Stop() => Console.WriteLine("audio: stop " + clip?.name);
        public void Pause() => Console.WriteLine("audio: pause " + clip?.name);
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal System.Collections.IEnumerator routine;
        internal float wait;
        internal int frame;
        internal bool done;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame, by build index.</summary>
        public static void LoadScene(int sceneBuildIndex) => Host.sceneToLoad = sceneBuildIndex;
    }
}
