// Stand-in for the rest of the Unity engine that the scripts call (not Unity's code): values, Debug, Time,
// Application, PlayerPrefs, Texture2D with a real PNG encoder, audio, particles and Analytics.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3();
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion
    {
        /// <summary>
        /// This stub gives an all-zero quaternion, while Unity's identity is (0, 0, 0, 1).
        /// </summary>
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public enum TextureFormat { ARGB32 }

    public static class Debug
    {
        public static void Log(object message)
        {
            Host.log.Add(message.ToString());
            Console.WriteLine(message);
        }

        /// <summary>
        /// Unity logs an error as its own log type without adding text; this stub logs it as a
        /// plain message prefixed with "ERROR: ".
        /// </summary>
        public static void LogError(object message) => Log("ERROR: " + message);
    }

    public static class Time
    {
        public static float realtimeSinceStartup => Host.time;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Application
    {
        static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UnityStandIn");

        public static string persistentDataPath
        {
            get => Directory.CreateDirectory(dataPath).FullName;
            // Unity's persistentDataPath is read-only; this stub adds a setter, and its getter
            // creates the folder when it reads it.
            set => dataPath = value;
        }

        /// <summary>
        /// This stub always returns false, unlike Unity, where it is true inside the Editor.
        /// </summary>
        public static bool isEditor => false;
        public static int loadedLevel => Host.loadedLevel;
        public static bool isLoadingLevel => Host.pendingLevel >= 0;
        public static void LoadLevel(int index) => Host.pendingLevel = index;
        public static void LoadLevel(string name) => LoadLevel(Host.scenes.FindIndex(s => s.Key == name));
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    }

    // Kept in prefs.txt under persistentDataPath: a line a key, its type (int or string) and its value, tab-separated.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> values;

        static Dictionary<string, object> Values => values ??= File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(f => f.Length == 3).ToDictionary(f => f[0], f => f[1] == "int" ? (object)int.Parse(f[2]) : f[2])
            : new Dictionary<string, object>();

        static string FilePath => Path.Combine(Application.persistentDataPath, "prefs.txt");

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key) => Values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static string GetString(string key) => Values.TryGetValue(key, out object v) ? v as string ?? string.Empty : string.Empty;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value;
        public static void DeleteAll() => Values.Clear();

        public static void Save() =>
            File.WriteAllLines(FilePath, Values.Select(kv => kv.Key + "\t" + (kv.Value is int ? "int" : "string") + "\t" + kv.Value));
    }

    public class Texture2D : Object
    {
        Color[] pixels;
        public int width { get; }
        public int height { get; }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, false) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public Color[] GetPixels() => (Color[])pixels.Clone();

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int j = 0; j < blockHeight; j++)
                Array.Copy(colors, j * blockWidth, pixels, (y + j) * width + x, blockWidth);
        }

        /// <summary>
        /// This stub does nothing; Unity's Apply uploads the changed pixels to the graphics card.
        /// </summary>
        public void Apply() { }

        // An RGBA PNG, top row first (Unity's rows run bottom to top).
        public byte[] EncodeToPNG()
        {
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
                for (int y = height - 1; y >= 0; y--) {
                    z.WriteByte(0);
                    for (int x = 0; x < width; x++) {
                        Color c = pixels[y * width + x];
                        foreach (float f in new[] { c.r, c.g, c.b, c.a })
                            z.WriteByte((byte)Math.Round(Math.Clamp(f, 0, 1) * 255));
                    }
                }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", BigEndian(width).Concat(BigEndian(height)).Concat(new byte[] { 8, 6, 0, 0, 0 }).ToArray());
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static byte[] BigEndian(int n) => new[] { (byte)(n >> 24), (byte)(n >> 16), (byte)(n >> 8), (byte)n };

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] body = type.Select(ch => (byte)ch).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body) {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (0 - (crc & 1)));
            }
            s.Write(BigEndian(data.Length));
            s.Write(body);
            s.Write(BigEndian((int)~crc));
        }
    }

    public class AudioSource : Component
    {
        public void PlayDelayed(float delay) => Debug.Log("AudioSource " + name + " plays in " + delay + " s");
    }

    public class ParticleEmitter : Component
    {
        public bool emit;
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName) => Debug.Log("Analytics: " + customEventName);
    }
}
