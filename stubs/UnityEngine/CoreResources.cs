// Stand-in for the Unity engine (UnityEngine): Resources (JSON ScriptableObject assets, png sprites and textures, text assets, registered prefabs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Loads from the Resources folder next to the running assembly. A ScriptableObject asset is PATH.json:
    /// an object of the class's serialized field names (enums by name, other assets by their Resources path);
    /// "$type" names the class when the field's type is a base class.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        private static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        /// <summary>Stand-in only: the prefab at path is built on its first Load, as an asset that gets no messages.</summary>
        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            prefabs[Normalize(path)] = build;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type type)
        {
            path = Normalize(path);
            if (type == typeof(GameObject))
                return LoadPrefab(path);
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                Object asset = LoadScriptable(path, type);
                return type.IsInstanceOfType(asset) ? asset : null;
            }
            if (type == typeof(Texture))
                type = typeof(Texture2D);
            if (type == typeof(Sprite) || type == typeof(Texture2D))
                return LoadFile(path, type, ".png");
            // Only a .txt file becomes a TextAsset here; Unity also accepts text assets with
            // extensions such as .json, .bytes, .xml and .csv.
            if (type == typeof(TextAsset))
                return LoadFile(path, type, ".txt");
            // Any other type gives null here, while Unity also loads audio clips, materials, fonts
            // and other asset types from Resources.
            return null;
        }

        /// <summary>Every ScriptableObject asset of type T in the folder and its subfolders, sorted by name.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var found = new List<T>();
            string dir = Path.Combine(Root, Normalize(path));
            if (Directory.Exists(dir))
            {
                // Only .json files are scanned, so LoadAll here never returns sprites, textures,
                // text assets or prefabs, unlike Unity, which returns every asset of type T under
                // the folder.
                foreach (string file in Directory.GetFiles(dir, "*.json", SearchOption.AllDirectories))
                {
                    string relative = Path.GetRelativePath(Root, file).Replace('\\', '/');
                    T asset = Load<T>(relative.Substring(0, relative.Length - ".json".Length));
                    if (asset != null)
                        found.Add(asset);
                }
            }
            return found.OrderBy(a => a.name, StringComparer.Ordinal).ToArray();
        }

        private static string Normalize(string path)
        {
            return path.Replace('\\', '/').Trim('/');
        }

        private static Object LoadPrefab(string path)
        {
            Object cached;
            if (cache.TryGetValue("prefab:" + path, out cached))
                return cached;
            Func<GameObject> build;
            if (!prefabs.TryGetValue(path, out build))
                return null;
            GameObject prefab;
            Engine.assetDepth++;
            try
            {
                prefab = build();
            }
            finally
            {
                Engine.assetDepth--;
            }
            MarkAsset(prefab);
            prefab.name = path.Substring(path.LastIndexOf('/') + 1);
            cache["prefab:" + path] = prefab;
            return prefab;
        }

        private static void MarkAsset(GameObject g)
        {
            g.isAsset = true;
            Engine.sceneObjects.Remove(g);
            foreach (Transform child in g.transform.children)
                MarkAsset(child.gameObject);
        }

        private static Object LoadFile(string path, Type type, string extension)
        {
            string key = type.Name + ":" + path;
            Object cached;
            if (cache.TryGetValue(key, out cached))
                return cached;
            string file = Path.Combine(Root, path + extension);
            if (!File.Exists(file))
                return null;
            // The png's contents are never read here, so a Sprite or Texture2D holds no image
            // data, unlike Unity, which loads the image.
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = Path.GetFileName(path);
            var text = asset as TextAsset;
            if (text != null)
                text.text = File.ReadAllText(file);
            cache[key] = asset;
            return asset;
        }

        private static Object LoadScriptable(string path, Type type)
        {
            Object cached;
            if (cache.TryGetValue("asset:" + path, out cached))
                return cached;
            string file = Path.Combine(Root, path + ".json");
            if (!File.Exists(file))
                return null;
            using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(file)))
            {
                JsonElement json = document.RootElement;
                Type concrete = AssetType(path, type, json);
                var asset = (ScriptableObject)Activator.CreateInstance(concrete, true);
                asset.name = Path.GetFileName(path);
                Fields.FillDefaults(asset, 0);
                cache["asset:" + path] = asset;     // before the fields, so assets may refer to each other
                Populate(asset, json, path);
                Fields.FillDefaults(asset, 0);
                Messages.Send(asset, "OnEnable");
                return asset;
            }
        }

        // The class of a JSON asset: the subclass of type its "$type" names, else type.
        private static Type AssetType(string path, Type type, JsonElement json)
        {
            JsonElement named;
            if (json.ValueKind != JsonValueKind.Object || !json.TryGetProperty("$type", out named))
                return type;
            Type t = type.Assembly.GetType(named.GetString());
            if (t != null && type.IsAssignableFrom(t))
                return t;
            Console.Error.WriteLine("Resources: " + path + ": unknown $type " + named.GetString());
            return type;
        }

        private static void Populate(object target, JsonElement json, string path)
        {
            if (json.ValueKind != JsonValueKind.Object)
            {
                Console.Error.WriteLine("Resources: " + path + ": expected a JSON object");
                return;
            }
            Type type = target.GetType();
            foreach (JsonProperty property in json.EnumerateObject())
            {
                if (property.Name == "$type")
                    continue;
                FieldInfo field = FindField(type, property.Name);
                if (field == null)
                {
                    Console.Error.WriteLine("Resources: " + path + ": " + type.Name + " has no field " + property.Name);
                    continue;
                }
                field.SetValue(target, Convert(property.Value, field.FieldType, path + "." + property.Name));
            }
        }

        private static FieldInfo FindField(Type type, string name)
        {
            if (Fields.IsEngineType(type))
                return type.GetField(name, BindingFlags.Instance | BindingFlags.Public);
            return Fields.SerializedFields(type).FirstOrDefault(f => f.Name == name);
        }

        private static object Convert(JsonElement json, Type type, string where)
        {
            if (json.ValueKind == JsonValueKind.Null)
            {
                if (type.IsArray)
                    return Array.CreateInstance(type.GetElementType(), 0);
                if (Fields.IsList(type))
                    return Activator.CreateInstance(type);
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type == typeof(string))
                return json.ValueKind == JsonValueKind.String ? json.GetString() : json.GetRawText();
            if (type == typeof(bool))
                return json.GetBoolean();
            if (type.IsEnum)
                return json.ValueKind == JsonValueKind.String ? Enum.Parse(type, json.GetString()) : Enum.ToObject(type, json.GetInt64());
            if (type.IsPrimitive || type == typeof(decimal))
                return System.Convert.ChangeType(json.GetDouble(), type, CultureInfo.InvariantCulture);
            if (typeof(Object).IsAssignableFrom(type))
            {
                Object asset = Load(json.GetString(), type);
                if (asset == null)
                    Console.Error.WriteLine("Resources: " + where + ": no " + type.Name + " at " + json.GetString());
                return asset;
            }
            if (type.IsArray || Fields.IsList(type))
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = json.EnumerateArray().Select(e => Convert(e, element, where)).ToList();
                if (type.IsArray)
                {
                    Array array = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++)
                        array.SetValue(items[i], i);
                    return array;
                }
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in items)
                    list.Add(item);
                return list;
            }
            // Structs (Vector3, Color, ...) and [Serializable] classes: an object of their fields.
            object value = Activator.CreateInstance(type, true);
            Populate(value, json, where);
            return value;
        }
    }
}
