// Stand-in for the game engine's services: Time, Input with KeyCode, PlayerPrefs kept in a small file as a
// device keeps them, Application (OpenURL prints the address, Quit tells the example to stop), Debug.Log,
// and the inspector attributes that the scripts carry.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();

        public static void Load(string path)
        {
            file = path;
            if (File.Exists(path))
                foreach (var pair in File.ReadAllLines(path).Select(line => line.Split('=')))
                    values[pair[0]] = int.Parse(pair[1]);
        }

        public static void Save() => File.WriteAllLines(file, values.Select(pair => pair.Key + "=" + pair.Value));
    }

    public static class Application
    {
        public static event Action quitting;
        public static void OpenURL(string url) => Console.WriteLine("open " + url);
        public static void Quit() => quitting?.Invoke();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }
}
