// Stand-in for the Unity engine's value types, input, physics, graphics, audio, animation, device and
// PlayerPrefs, with only the members the game's scripts call. There is no renderer and no sound.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);

        public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString() => $"RGBA({r:0.###}, {g:0.###}, {b:0.###}, {a:0.###})";
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class Mathf
    {
        public static int Min(params int[] values) => values.Min();
        public static float Clamp01(float v) => v < 0 ? 0 : v > 1 ? 1 : v;
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        public static void InitState(int seed) => rng = new System.Random(seed);
    }

    public class AnimationCurve
    {
        /// <summary>
        /// Returns an empty curve; the arguments are dropped, where Unity builds a two-key curve
        /// from them.
        /// </summary>
        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) => new AnimationCurve();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        /// <summary>
        /// Prints only the type and message, without the stack trace that Unity logs.
        /// </summary>
        public static void LogException(Exception e) => Console.WriteLine(e.GetType().Name + ": " + e.Message);
    }

    public enum RuntimePlatform { Android, IPhonePlayer, OSXPlayer }

    public static class Application
    {
        /// <summary>
        /// Always Android, whatever machine runs it.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;

        /// <summary>The data folder: the setting GAME_DATA, so that two folders are two players.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA") ?? Path.Combine(Environment.CurrentDirectory, "data");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        /// <summary>
        /// Only logs the address; nothing is opened.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    public static class Screen
    {
        public static int width = 480;
        public static int height = 800;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        internal static bool mouseDown, mouseUp;

        /// <summary>Set by the host: the pointer goes down or up in the next frame.</summary>
        public static void Press(bool down)
        {
            if (down)
            {
                mouseDown = true;
            }
            else
            {
                mouseUp = true;
            }
        }

        /// <summary>
        /// Only button 0 is ever down or up; other buttons always give false.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
    }

    public class Camera
    {
        public static Camera main { get; } = new Camera();
        /// <summary>
        /// Returns the point unchanged, with no camera projection as in Unity.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(16, 16);
    }

    public struct RaycastHit2D
    {
        public Transform transform;
        public Vector2 point;
    }

    public static class Physics2D
    {
        /// <summary>
        /// The direction is ignored: only box colliders that contain the origin point count, the
        /// last created first, with no scale or rotation, unlike Unity's ray cast along the
        /// direction.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            foreach (var o in Engine.objects.AsEnumerable().Reverse())
            {
                var box = o.GetComponent<BoxCollider2D>();
                var p = o.transform.position;
                if (box != null && box.enabled && o.activeInHierarchy && Math.Abs(origin.x - p.x) <= box.size.x / 2 && Math.Abs(origin.y - p.y) <= box.size.y / 2)
                {
                    return new RaycastHit2D { transform = o.transform, point = origin };
                }
            }
            return new RaycastHit2D();
        }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public enum TextureFormat { RGB24, RGBA32 }

    public class Texture2D : Texture
    {
        internal byte[] pixels;

        public Texture2D(int width, int height, TextureFormat format = TextureFormat.RGBA32, bool mipChain = false)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 3];
        }

        /// <summary>There is no renderer, so the screen reads as black. A rectangle outside the screen or the texture is an error, as in the engine.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            if (source.x < 0 || source.y < 0 || source.x + source.width > Screen.width || source.y + source.height > Screen.height || destX + source.width > width || destY + source.height > height)
            {
                Debug.LogError("Trying to read pixels out of bounds");
            }
            Array.Clear(pixels);
        }

        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            var ms = new MemoryStream();
            new StbImageWriteSharp.ImageWriter().WritePng(pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlue, ms);
            return ms.ToArray();
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name = "Sprite")
        {
            this.name = name;
        }

        /// <summary>
        /// The rect, pivot and pixelsPerUnit are ignored.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite(texture.name ?? "Sprite");
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name = "AudioClip")
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        public void Play()
        {
            if (!isPlaying)
            {
                Debug.Log("[audio] " + name + " plays");
            }
            isPlaying = true;
        }

        public void Stop()
        {
            if (isPlaying)
            {
                Debug.Log("[audio] " + name + " stops");
            }
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip) => Debug.Log("[audio] " + clip);
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
    }

    public static class SystemInfo
    {
        /// <summary>One identifier a data folder, kept in the folder.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "device-id");
                if (!File.Exists(file))
                {
                    File.WriteAllText(file, Guid.NewGuid().ToString("N"));
                }
                return File.ReadAllText(file);
            }
        }
    }

    /// <summary>Kept in prefs.json in the data folder, read again when the folder changes.</summary>
    public static class PlayerPrefs
    {
        static string loadedFrom;
        static Dictionary<string, string> strings;
        static Dictionary<string, int> ints;

        static string File => Path.Combine(Application.persistentDataPath, "prefs.json");

        static void Load()
        {
            if (loadedFrom == File)
            {
                return;
            }
            loadedFrom = File;
            strings = new Dictionary<string, string>();
            ints = new Dictionary<string, int>();
            if (System.IO.File.Exists(File))
            {
                var doc = JsonDocument.Parse(System.IO.File.ReadAllText(File)).RootElement;
                strings = doc.GetProperty("strings").Deserialize<Dictionary<string, string>>();
                ints = doc.GetProperty("ints").Deserialize<Dictionary<string, int>>();
            }
        }

        public static bool HasKey(string key)
        {
            Load();
            return strings.ContainsKey(key) || ints.ContainsKey(key);
        }

        public static string GetString(string key)
        {
            Load();
            return strings.TryGetValue(key, out string v) ? v : "";
        }

        public static int GetInt(string key)
        {
            Load();
            return ints.TryGetValue(key, out int v) ? v : 0;
        }

        public static void SetString(string key, string value)
        {
            Load();
            ints.Remove(key);
            strings[key] = value;
        }

        public static void SetInt(string key, int value)
        {
            Load();
            strings.Remove(key);
            ints[key] = value;
        }

        /// <summary>
        /// Nothing reaches the file unless Save is called; Unity also writes prefs when the
        /// application quits.
        /// </summary>
        public static void Save()
        {
            Load();
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(new { strings, ints }));
        }
    }
}
