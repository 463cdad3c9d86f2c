// Stand-in for Unity's engine (UnityEngine): values, assets, audio, resources, JSON, saved
// preferences, time, logging and random numbers, only as far as the game's scripts use them.
// Not Unity's code; the speaker is the console.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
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
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);

        public float this[int index]
        {
            // Any index other than 0 or 1 reads and writes z here, while Unity's Vector3 throws
            // IndexOutOfRangeException for an index outside 0 to 2.
            get => index == 0 ? x : index == 1 ? y : z;
            set
            {
                if (index == 0) x = value;
                else if (index == 1) y = value;
                else z = value;
            }
        }

        /// <summary>Exact at both ends.</summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) =>
            new Vector3(a.x * (1 - t) + b.x * t, a.y * (1 - t) + b.y * t, a.z * (1 - t) + b.z * t);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
    }

    public struct Quaternion
    {
        /// <summary>
        /// Here identity is a struct with no components, unlike Unity's, which is the rotation (0,
        /// 0, 0, 1).
        /// </summary>
        public static Quaternion identity => new Quaternion();
    }

    /// <summary>
    /// deltaTime is a fixed 1/60 second in this stub, while Unity gives the measured time of the
    /// last frame.
    /// </summary>
    public static class Time
    {
        /// <summary>The fixed step of game time of one frame.</summary>
        public static float deltaTime => 1f / 60;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>
        /// A minInclusive above maxExclusive throws here, as System.Random.Next does, while Unity's
        /// Range does not throw.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public class Material : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        /// <summary>The speaker's stand-in: prints the clip; a disabled source plays nothing.</summary>
        public void Play()
        {
            if (enabled) Console.WriteLine("[speaker] " + clip.name);
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Adds an asset that the start makes in place of the project's art.</summary>
        public static void Register(string path, Object asset) => assets[path] = asset;

        /// <summary>A registered asset, else a text file under Resources/ as a TextAsset, else null.</summary>
        public static Object Load(string path)
        {
            if (assets.TryGetValue(path, out var asset)) return asset;
            foreach (var ext in new[] { ".json", ".txt" })
            {
                var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file)) return new TextAsset { name = path, text = File.ReadAllText(file) };
            }
            return null;
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    /// <summary>Kept in a file beside the executable, so saved values survive a restart.</summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
        }

        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
        static Store store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();

        static void Save() => File.WriteAllText(file, JsonSerializer.Serialize(store));

        public static int GetInt(string key) => store.ints.TryGetValue(key, out var value) ? value : 0;

        public static float GetFloat(string key) => store.floats.TryGetValue(key, out var value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            store.ints[key] = value;
            Save();
        }

        public static void SetFloat(string key, float value)
        {
            store.floats[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            store = new Store();
            Save();
        }
    }
}
