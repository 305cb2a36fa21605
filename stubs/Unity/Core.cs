// Stand-in for the Unity engine (not the engine): logging, PlayerPrefs, the data path, input and time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public static class Debug
    {
        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine(exception);
        }
    }

    public static class Application
    {
        /// <summary> PERSISTENT_DATA_PATH, or a folder beside the program; made if missing. </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
                    ?? Path.Combine(AppContext.BaseDirectory, "PersistentData");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    /// <summary> Kept in a JSON file under the persistent data path, so values outlive a restart. </summary>
    public static class PlayerPrefs
    {
        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        private static Dictionary<string, string> Load()
        {
            return File.Exists(FilePath)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                : new Dictionary<string, string>();
        }

        public static bool HasKey(string key)
        {
            return Load().ContainsKey(key);
        }

        public static string GetString(string key)
        {
            return Load().TryGetValue(key, out string value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            Dictionary<string, string> prefs = Load();
            prefs[key] = value;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs));
        }

        public static void DeleteAll()
        {
            File.Delete(FilePath);
        }
    }

    /// <summary> The example sets the left button and the mouse's x axis before each frame. </summary>
    public static class Input
    {
        private static bool held;
        private static bool heldLastFrame;
        private static float mouseX;

        public static void SetMouse(bool leftButtonHeld, float axisX)
        {
            held = leftButtonHeld;
            mouseX = axisX;
        }

        internal static void EndFrame()
        {
            heldLastFrame = held;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && held;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && heldLastFrame && !held;
        }

        public static float GetAxis(string axisName)
        {
            return axisName == "Mouse X" ? mouseX : 0f;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }
}
