// Stand-in for the game engine (UnityEngine): values, time, input, random, logging, application,
// preferences and assets as the game's scripts call them. Not the engine; see Engine.cs.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public override string ToString() { return "(" + x + ", " + y + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1f; }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Max(0f, Math.Min(1f, t)); }
    }

    public static class Random
    {
        static System.Random myRandom = new System.Random();
        public static void InitState(int seed) { myRandom = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : myRandom.Next(min, max); }
        /// <summary>
        /// NextDouble stays below 1, so max is never returned here, unlike Unity's float Range,
        /// which includes max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)myRandom.NextDouble() * (max - min); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { None, Return, Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.myKey == key; }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
    }

    public static class Application
    {
        // The client's version; the start or a test may set it.
        public static string version = "1.0.0";
        /// <summary>
        /// A temp folder in this stub, not Unity's per-app persistent folder, so saved files land
        /// in the system temp directory.
        /// </summary>
        public static string persistentDataPath { get { return Path.GetTempPath(); } }
        /// <summary>
        /// Quit only sets Engine.HasQuit and prints; unlike Unity, the process keeps running.
        /// </summary>
        public static void Quit() { Engine.HasQuit = true; Engine.Print("Application.Quit"); }
        /// <summary>
        /// Opens nothing in this stub; it only prints the address.
        /// </summary>
        public static void OpenURL(string url) { Engine.Print("OpenURL: " + url); }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// The machine name in this stub, not Unity's per-device identifier.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 720 by 1280 here whatever the window, unlike Unity, which reports the real
        /// screen.
        /// </summary>
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
    }

    // Kept in memory for the run; the device would keep them on disk.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> myPrefs = new Dictionary<string, object>();
        static T Get<T>(string key, T defaultValue) { object v; return myPrefs.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { myPrefs[key] = value; }
        public static void SetFloat(string key, float value) { myPrefs[key] = value; }
        public static void SetString(string key, string value) { myPrefs[key] = value; }
    }

    // Immediate-mode GUI: layout calls have nothing to draw here; labels are kept for the start's show.
    public static class GUI
    {
        internal static List<string> myLabels = new List<string>();
        public static void BeginGroup(Rect position) { }
        public static void EndGroup() { }
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }
        public static void EndScrollView() { }
        public static void Label(Rect position, string text) { myLabels.Add(text); }
    }

    // No renderer here: a screenshot is the screen as the start's show prints it.
    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename) { File.WriteAllText(filename, Engine.Show()); }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        // Registered assets first, then text files under Resources/ beside the program.
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object _asset;
            if (Engine.myResources.TryGetValue(path, out _asset) && systemTypeInstance.IsInstanceOfType(_asset)) return _asset;
            string _file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) && File.Exists(_file))
                return new TextAsset { name = path, text = File.ReadAllText(_file) };
            return null;
        }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class TextAsset : Object { public string text { get; internal set; } }

    public class AssetBundle : Object
    {
        public byte[] myBytes;
        /// <summary>
        /// Keeps the bytes without reading them, so this stub never returns null, while Unity
        /// returns null for data that is not a bundle.
        /// </summary>
        public static AssetBundle LoadFromMemory(byte[] binary) { return new AssetBundle { myBytes = binary }; }
        public void Unload(bool unloadAllLoadedObjects) { myBytes = null; myDestroyed = true; }
    }

    public class Material : Object
    {
        public void SetTextureOffset(string name, Vector2 value) { Engine.Print("texture offset " + name + " " + value); }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        // Drawn when the camera sees it: its sprite, a tint other than white, its stage position.
        internal override string Describe()
        {
            Vector3 _at = Engine.Position(transform);
            if (!Engine.Sees(_at)) return null;
            string _tint = color.r == 1 && color.g == 1 && color.b == 1 ? "" : color.r == 1 && color.g == 0 && color.b == 0 ? " red" : " rgb(" + color.r + ", " + color.g + ", " + color.b + ")";
            return "[" + (sprite == null ? "" : sprite.name) + "]" + _tint + " at (" + Math.Round(_at.x) + ", " + Math.Round(_at.y) + ")";
        }
    }

    public class Collider : Behaviour { }
    public class Camera : Behaviour { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        float myVolume = 1f;
        public float volume
        {
            get { return myVolume; }
            set { myVolume = value; if (clip) Engine.Print("sound volume " + clip.name + " " + value); }
        }
        public void Play() { if (clip) Engine.Print("sound " + clip.name + (loop ? " loop" : "") + " " + myVolume); }
        public void Stop() { if (clip) Engine.Print("sound stop " + clip.name); }
        public void PlayOneShot(AudioClip clip, float volumeScale) { if (clip) Engine.Print("sound " + clip.name + " " + myVolume * volumeScale); }
    }

    // Plays the clips the start registered by name; SetInteger plays the clip named parameter+value.
    public class Animator : Behaviour
    {
        Engine.Clip myClip;
        float myTime;

        public void Play(string stateName) { Begin(stateName); }
        public void SetInteger(string name, int value) { Begin(name + value); }

        void Begin(string clipName)
        {
            Engine.myClips.TryGetValue(clipName, out myClip);
            myTime = 0;
            if (myClip != null && myClip.myScale > 0) transform.localScale = Vector3.one;
        }

        void Update()
        {
            if (myClip == null) return;
            myTime += Time.deltaTime;
            if (myTime < myClip.myLength) return;
            Engine.Clip _clip = myClip;
            myClip = null;
            if (_clip.myScale < 0) transform.localScale = Vector3.zero;
            if (_clip.myMessage != null) SendMessage(_clip.myMessage);
        }
    }
}
