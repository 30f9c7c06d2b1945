// Stand-in for Unity's PlayerPrefs and Resources: the saved game in a JSON file, the game's data read from Resources/<name>.json.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        public static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        internal static void Load()
        {
            values = new Dictionary<string, object>();
            if (File.Exists(FilePath))
            {
                foreach (KeyValuePair<string, JToken> pair in JObject.Parse(File.ReadAllText(FilePath)))
                {
                    // Only whole numbers come back as int; every other stored token is read back
                    // as a string.
                    values[pair.Key] = pair.Value.Type == JTokenType.Integer ? (object)pair.Value.Value<int>() : pair.Value.Value<string>();
                }
            }
        }

        static T Get<T>(string key, T defaultValue)
        {
            if (values == null)
            {
                Load();
            }
            object value;
            return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }

        static void Set(string key, object value)
        {
            if (values == null)
            {
                Load();
            }
            values[key] = value;
            // Each set writes the whole file at once, while Unity keeps changes in memory until
            // Save or application quit.
            Save();
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static bool HasKey(string key)
        {
            if (values == null)
            {
                Load();
            }
            return values.ContainsKey(key);
        }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(values, Formatting.Indented));
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file))
            {
                return null;
            }
            JObject root = JObject.Parse(File.ReadAllText(file));
            Type type = null;
            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = type ?? assembly.GetType((string)root["type"]);
            }
            ScriptableObject asset = ScriptableObject.CreateInstance(type);
            JsonSerializer serializer = JsonSerializer.Create(new JsonSerializerSettings { ContractResolver = new SerializedFieldsResolver(), Converters = { new SpriteConverter() } });
            using (JsonReader reader = root["data"].CreateReader())
            {
                serializer.Populate(reader, asset);
            }
            // The asset is named after the whole path given, whereas Unity names a loaded asset
            // after its file name alone.
            asset.name = path;
            return asset;
        }
    }

    class SpriteConverter : JsonConverter<Sprite>
    {
        public override Sprite ReadJson(JsonReader reader, Type objectType, Sprite existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // The sprite carries only the name from the JSON; unlike a Unity sprite it has no
            // texture or size.
            return reader.Value == null ? null : new Sprite { name = (string)reader.Value };
        }

        public override void WriteJson(JsonWriter writer, Sprite value, JsonSerializer serializer)
        {
            writer.WriteValue(value.name);
        }
    }
}
