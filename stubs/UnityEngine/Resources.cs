// Stand-in for Unity's UnityEngine.Resources and the assets it loads: Sprite, TextAsset,
// RuntimeAnimatorController. Art is not shipped: sprites and controllers load as blank placeholders
// named after the path; text assets are read from Resources/<path>.json in the output folder (the
// engine is not rebuilt).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; }
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

        // The registered prefab, else the text asset, else (under animations/) a controller; null otherwise.
        public static Object Load(string path)
        {
            if (path == null) return null;
            return (Object)Engine.Prefab(path) ?? (Object)LoadText(path) ?? (path.StartsWith("animations/") ? Placeholder<RuntimeAnimatorController>(path) : null);
        }

        // A sprite or animator controller placeholder, else the text asset.
        public static T Load<T>(string path) where T : Object
        {
            if (path == null) return null;
            if (typeof(T) == typeof(Sprite) || typeof(T) == typeof(RuntimeAnimatorController))
                return Placeholder<T>(path);
            return LoadText(path) as T;
        }

        static TextAsset LoadText(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file)) return null;
            return new TextAsset(File.ReadAllText(file)) { name = LastSegment(path) };
        }

        // The same path gives the same placeholder.
        static T Placeholder<T>(string path) where T : Object
        {
            string key = typeof(T).Name + ":" + path;
            if (!placeholders.TryGetValue(key, out Object asset))
            {
                asset = (Object)Activator.CreateInstance(typeof(T));
                asset.name = LastSegment(path);
                placeholders[key] = asset;
            }
            return (T)asset;
        }

        static string LastSegment(string path) => path.Substring(path.LastIndexOf('/') + 1);
    }
}
