// Stand-in for the Unity engine: time, the console log, the play mode flag, message options and
// loading prefabs from the Resources folders.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// Set by EngineLoop.RunFrame, scaled by timeScale.
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Debug
    {
        public static bool isDebugBuild => true;
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception exception, Object context) => Console.WriteLine("Exception: " + exception + " (" + context + ")");
    }

    public static class Application
    {
        public static bool isPlaying => true;
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public static class Resources
    {
        private static readonly System.Collections.Generic.Dictionary<string, Object> loaded =
            new System.Collections.Generic.Dictionary<string, Object>();

        /// Unity's prefab files can't be read here: a prefab is Resources/PATH.prefab beside the
        /// program, one component type name a line. It is no part of the scene and isn't awake.
        /// Each is read once, and the same asset is returned after, as in Unity.
        public static Object Load(string path)
        {
            if (!loaded.TryGetValue(path, out var asset)) loaded[path] = asset = Read(path);
            return asset;
        }

        private static Object Read(string path)
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab");
            if (!File.Exists(file)) return null;
            var prefab = new GameObject(Path.GetFileName(path), false);
            foreach (var line in File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l != ""))
            {
                var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(line) ?? a.GetType("UnityEngine." + line))
                    .First(t => t != null);
                prefab.Attach((Component)Activator.CreateInstance(type));
            }
            return prefab;
        }
    }
}
