/*
 * Stands in for Unity's engine: its value types, static services, audio, camera, displays and
 * resources, with only the members that the game's scripts and the player in example/ call.
 */
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white
        {
            get { return new Color(1, 1, 1); }
        }
        public static Color black
        {
            get { return new Color(0, 0, 0); }
        }
    }

    public static class Mathf
    {
        public static float Round(float f)
        {
            return (float)Math.Round(f);
        }
    }

    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            return generator.Next(minInclusive, maxExclusive);
        }

        /// <summary>
        /// NextDouble stays below 1, so maxInclusive itself is never returned, unlike Unity's float
        /// Range, which can return it.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
        }
    }

    public static class Time
    {
        public static int frameCount { get; internal set; }
        /// <summary>
        /// Returns a fixed 0.02 s step, unlike Unity, where deltaTime is the measured length of the
        /// last frame. time is the frame count times this step.
        /// </summary>
        public static float deltaTime
        {
            get { return 0.02f; }
        }
        public static float time
        {
            get { return frameCount * deltaTime; }
        }
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }

        /// <summary>
        /// Takes effect at once and ignores fullscreen and refresh rate, unlike Unity, which
        /// applies the change when the frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    /// <summary>
    /// A monitor; the player sets how many there are. Nothing is drawn, so turning one on and
    /// setting its resolution change nothing.
    /// </summary>
    public class Display
    {
        public static Display[] displays = { new Display() };

        public void Activate(int width, int height, int refreshRate)
        {
        }

        public void SetRenderingResolution(int width, int height)
        {
        }
    }

    public class Camera : Behaviour
    {
        public int targetDisplay;
    }

    /// <summary>
    /// A blank placeholder: a sound is just its name.
    /// </summary>
    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Plays no sound: a clip plays from Play until Stop.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public static class Application
    {
        public static event Action quitting;

        /// <summary>
        /// Only raises quitting. Unlike Unity, the program keeps running, and Player ends its loop
        /// on that event.
        /// </summary>
        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    /// <summary>
    /// Reads the Resources folder copied beside the program; a file's asset is named after it
    /// without its extension.
    /// </summary>
    public static class Resources
    {
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0];
            return files.OrderBy(file => file, StringComparer.Ordinal)
                .Select(file => new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) })
                .OfType<T>().ToArray();
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}
