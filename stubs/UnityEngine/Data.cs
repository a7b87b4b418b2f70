// Stand-in for PlayerPrefs (in memory, loaded from and written to the file the host names),
// Resources (src/Resources JSON assets and the host's registered prefabs), JsonUtility, RemoteSettings (a local file) and WWW (file:// only).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        /// <summary>
        /// Each type has its own dictionary, so one key can hold an int, a float and a string at
        /// once. In Unity a key holds one value, and setting another type replaces it.
        /// </summary>
        static Dictionary<string, int> ints = new Dictionary<string, int>();
        static Dictionary<string, float> floats = new Dictionary<string, float>();
        static Dictionary<string, string> strings = new Dictionary<string, string>();

        /// <summary>The file the host names; loaded at launch, written by Save and at quit.</summary>
        public static string FilePath { get; private set; }

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static float GetFloat(string key, float defaultValue = 0) => floats.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetFloat(string key, float value) => floats[key] = value;
        public static string GetString(string key, string defaultValue = "") => strings.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetString(string key, string value) => strings[key] = value;

        public static void DeleteAll() => Clear();

        public static void Save()
        {
            if (FilePath == null) return;
            var all = new Dictionary<string, object> { ["ints"] = ints, ["floats"] = floats, ["strings"] = strings };
            File.WriteAllText(FilePath, JsonSerializer.Serialize(all));
        }

        public static void Load(string path)
        {
            FilePath = path;
            if (!File.Exists(path)) return;
            var doc = JsonDocument.Parse(File.ReadAllText(path)).RootElement;
            ints = JsonSerializer.Deserialize<Dictionary<string, int>>(doc.GetProperty("ints").GetRawText());
            floats = JsonSerializer.Deserialize<Dictionary<string, float>>(doc.GetProperty("floats").GetRawText());
            strings = JsonSerializer.Deserialize<Dictionary<string, string>>(doc.GetProperty("strings").GetRawText());
        }

        internal static void Clear()
        {
            ints = new Dictionary<string, int>(); floats = new Dictionary<string, float>(); strings = new Dictionary<string, string>();
        }

        internal static void Forget() { Clear(); FilePath = null; }
    }

    public class Sprite : Object
    {
        /// <summary>
        /// Only the texture's name is carried over: rect and pivot are ignored and the sprite has
        /// no image.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = texture.name };
    }

    public class AudioClip : Object { }

    public class Texture2D : Object
    {
        public int width, height;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            if (loaded.TryGetValue(path, out var o)) return o as T;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file) || !typeof(ScriptableObject).IsAssignableFrom(typeof(T))) return null;
            var asset = ScriptableObject.CreateInstance(typeof(T));
            asset.name = Path.GetFileName(path);
            JsonUtility.FromJsonOverwrite(File.ReadAllText(file), asset);
            loaded[path] = asset;
            return (T)(Object)asset;
        }

        public static T[] LoadAll<T>(string path) where T : Object =>
            Engine.ResourceFolders.TryGetValue(path, out var list) ? list.OfType<T>().ToArray() : new T[0];

        internal static void Clear() => loaded.Clear();
    }

    /// <summary>Public and [SerializeField] fields, lists and nested [Serializable] classes; a Sprite or AudioClip is given by name.</summary>
    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => (T)Read(Parse(json), typeof(T), null);
        public static void FromJsonOverwrite(string json, object target) => Read(Parse(json), target.GetType(), target);

        static JsonElement Parse(string json)
        {
            try { return JsonDocument.Parse(json).RootElement; }
            catch (JsonException) { throw new ArgumentException("JSON parse error: Invalid value."); }
        }
        public static string ToJson(object obj) => JsonSerializer.Serialize(Write(obj));

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized) yield return f;
        }

        static object Read(JsonElement e, Type type, object into)
        {
            if (e.ValueKind == JsonValueKind.Null) return null;
            if (type == typeof(string)) return e.GetString();
            if (type == typeof(int)) return e.GetInt32();
            if (type == typeof(float)) return e.GetSingle();
            if (type == typeof(bool)) return e.GetBoolean();
            // An enum may be given by name or by number, while Unity's JsonUtility reads enums
            // only as numbers.
            if (type.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(type, e.GetString()) : Enum.ToObject(type, e.GetInt32());
            if (type == typeof(Vector2)) return new Vector2(e.GetProperty("x").GetSingle(), e.GetProperty("y").GetSingle());
            if (typeof(Sprite).IsAssignableFrom(type) || typeof(AudioClip).IsAssignableFrom(type))
            {
                var asset = (Object)Activator.CreateInstance(type);
                asset.name = e.GetString();
                return asset;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type) && into == null) return Resources.Load<ScriptableObject>(e.GetString());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in e.EnumerateArray()) list.Add(Read(item, type.GetGenericArguments()[0], null));
                return list;
            }
            var obj = into ?? Activator.CreateInstance(type);
            foreach (var f in Fields(type))
                if (e.TryGetProperty(f.Name, out var value)) f.SetValue(obj, Read(value, f.FieldType, null));
            return obj;
        }

        static object Write(object value)
        {
            if (value == null || value is string || value.GetType().IsPrimitive) return value;
            if (value is Enum) return Convert.ToInt32(value);
            // A Unity object is written as its name, so it reads back as a new, empty Sprite or
            // AudioClip of that name. Unity's JsonUtility writes an instance ID instead.
            if (value is Object o) return o.name;
            if (value is IList list) return list.Cast<object>().Select(Write).ToList();
            return Fields(value.GetType()).ToDictionary(f => f.Name, f => Write(f.GetValue(value)));
        }
    }

    /// <summary>Key/values from the local JSON file that the host names; Updated is raised once after launch.</summary>
    public static class RemoteSettings
    {
        public delegate void UpdatedEventHandler();
        public static event UpdatedEventHandler Updated;
        static Dictionary<string, string> values = new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) ? v : defaultValue;

        public static void Load(string path)
        {
            foreach (var p in JsonDocument.Parse(File.ReadAllText(path)).RootElement.EnumerateObject())
                values[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText();
        }

        internal static void RaiseUpdated() => Engine.Guard(() => Updated?.Invoke());
        internal static void Clear() { values = new Dictionary<string, string>(); Updated = null; }
    }

    /// <summary>Reads file:// URLs and local paths; any other address fails, as there is no network here.</summary>
    public class WWW
    {
        public bool isDone { get; }
        public string error { get; }
        readonly byte[] bytes;
        readonly string url;

        /// <summary>
        /// The file is read inside the constructor, so isDone is already true and error or the
        /// bytes are set before the caller first checks. A real WWW downloads in the background.
        /// </summary>
        public WWW(string url)
        {
            this.url = url;
            string path = url.StartsWith("file://") ? url.Substring(7) : url.StartsWith("/") ? url : null;
            if (path == null) error = "Cannot resolve destination host: " + url;
            else if (!File.Exists(path)) error = "Cannot open " + url;
            else bytes = File.ReadAllBytes(path);
            isDone = true;
        }

        public Texture2D texture
        {
            get
            {
                var t = new Texture2D { name = Path.GetFileNameWithoutExtension(url) };
                if (bytes != null && bytes.Length >= 24)
                {
                    // Only a size is taken, as two big-endian 32-bit integers from bytes 16 to 23.
                    // No pixels are decoded, and fewer than 24 bytes leave the texture at 0 by 0.
                    t.width = (bytes[16] << 24) | (bytes[17] << 16) | (bytes[18] << 8) | bytes[19];
                    t.height = (bytes[20] << 24) | (bytes[21] << 16) | (bytes[22] << 8) | bytes[23];
                }
                return t;
            }
        }
    }
}
