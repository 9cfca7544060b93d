// Stand-in for the Unity engine's Resources, TextAsset, Application, PlayerPrefs and Debug (own code,
// not Unity's): text resources are read from <Application.dataPath>/Resources, prefs kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        string content;
        internal TextAsset(string name, string text) { this.name = name; content = text; }
        public string text { get { return content; } }
    }

    public static class Resources
    {
        /// <summary>
        /// Any matching file other than a .meta file loads as a TextAsset here. Unity also loads
        /// prefabs, textures and other assets as their own types.
        /// </summary>
        public static Object Load(string path)
        {
            if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(Application.dataPath)) return null;
            var full = Path.Combine(Application.dataPath, "Resources", path);
            var dir = Path.GetDirectoryName(full);
            var stem = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            var files = Directory.GetFiles(dir, stem + ".*");
            Array.Sort(files, StringComparer.Ordinal);
            foreach (var f in files)
                if (Path.GetFileNameWithoutExtension(f) == stem && !f.EndsWith(".meta"))
                    return new TextAsset(stem, File.ReadAllText(f, Encoding.UTF8));
            return null;
        }
    }

    public static class Application
    {
        static string path = "";
        public static string dataPath { get { return path; } set { path = value; } }
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
        public static void Quit() { Host.QuitRequested = true; }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs = new Dictionary<string, object>();
        static T Get<T>(string key, T def) { return prefs.TryGetValue(key, out var v) && v is T t ? t : def; }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static void SetFloat(string key, float value) { prefs[key] = value; }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
    }

    public enum FontStyle { Normal, Bold }
}
