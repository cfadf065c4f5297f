// Stand-in for the game engine's value types, services and built-in components (namespace
// UnityEngine). Not the engine: plain replacements with only the members that the scripts call.
// Output meant for the device (URLs, logs, sound, art) is handed to the host, which prints it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Engine value types and services whose effects are set by the host or recorded in fields and
    /// lists, such as played sounds or the playing animation, with saved values kept in a JSON file
    /// under local application data.
    /// </summary>
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float f)
        {
            return new Vector3(a.x * f, a.y * f, a.z * f);
        }

        public override string ToString()
        {
            return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        internal static Color Lerp(Color from, Color to, float t)
        {
            // Takes t as given, so values outside 0 to 1 extrapolate, whereas Unity's Color.Lerp
            // clamps t first.
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : generator.Next(min, max);
        }

        /// <summary>Both bounds are included.</summary>
        public static float Range(float min, float max)
        {
            return min + (float)generator.NextDouble() * (max - min);
        }
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max)
        {
            return Math.Min(Math.Max(value, min), max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Hand("log " + message);
        }
    }

    /// <summary>Saved values, kept in a JSON file so that they last from one run to the next; saved on quit.</summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;
        static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "game", "playerprefs.json");

        /// <summary>The file that holds the values; setting it drops what was read from the last one.</summary>
        public static string path
        {
            get { return file; }
            set { file = value; store = null; }
        }

        static Store Values
        {
            get
            {
                if (store == null)
                {
                    store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
                }
                return store;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values.ints[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.strings.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values.strings[key] = value;
        }

        public static void DeleteAll()
        {
            store = new Store();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllText(file, JsonSerializer.Serialize(Values));
        }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        public static bool multiTouchEnabled { get; set; }

        /// <summary>True during the one frame after the host pressed the key.</summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keyDown == key;
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        static NetworkReachability? reachability;

        /// <summary>Whether the machine has a network interface up besides loopback, unless a test set it.</summary>
        public static NetworkReachability internetReachability
        {
            get
            {
                // Never yields the carrier value, and unlike Unity's read-only property this one
                // can be set.
                return reachability ?? (NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up
                    && n.NetworkInterfaceType != NetworkInterfaceType.Loopback) ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable);
            }
            set { reachability = value; }
        }

        /// <summary>Hands the URL to the host; nothing opens a browser.</summary>
        public static void OpenURL(string url)
        {
            Engine.Hand("open " + url);
        }

        public static void Quit()
        {
            Engine.Quit();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed, settable sizes of 1080 by 1920, where Unity's width and height are read-only and
        /// report the real display.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The camera on the active object tagged MainCamera.</summary>
        public static Camera main
        {
            // Ignores the Camera's own enabled flag, whereas Unity's Camera.main takes only
            // enabled cameras.
            get { return Engine.objects.Where(g => g.CompareTag("MainCamera") && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }
    }

    public sealed class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    /// <summary>Plays only while its object is active in the hierarchy, and keeps what it played.</summary>
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool playOnAwake;
        public readonly List<string> played = new List<string>();
        bool playing;

        /// <summary>
        /// Stays true until Stop or disable, since clips have no length here; in Unity it turns
        /// false when a clip that does not loop ends.
        /// </summary>
        public bool isPlaying { get { return playing && gameObject.activeInHierarchy; } }

        public void Play()
        {
            if (gameObject.activeInHierarchy)
            {
                playing = true;
                played.Add(clip?.name ?? name);
            }
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            if (gameObject.activeInHierarchy)
            {
                played.Add(oneShot.name);
            }
        }

        public void Stop()
        {
            playing = false;
        }

        void OnEnable()
        {
            if (playOnAwake)
            {
                Play();
            }
        }

        void OnDisable()
        {
            playing = false;
        }
    }

    public enum PlayMode
    {
        StopAll
    }

    /// <summary>Keeps the clip it plays.</summary>
    public sealed class Animation : Behaviour
    {
        public string playing;

        public bool Play(string animation)
        {
            playing = animation;
            // Always succeeds, even for a clip that does not exist, where Unity's Animation.Play
            // returns false.
            return true;
        }

        public void CrossFade(string animation, float fadeLength, PlayMode mode)
        {
            // Switches at once, ignoring fade length and mode, unlike Unity's blended cross-fade.
            playing = animation;
        }

        public void Stop(string animation)
        {
            if (playing == animation)
            {
                playing = null;
            }
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public sealed class ParticleRenderer : Renderer
    {
    }
}
