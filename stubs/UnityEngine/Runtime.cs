// Stand-in for the Unity engine's services: Time, Application (level loads, OpenURL), PlayerPrefs
// (in memory for the process), Input (button states that the host sets), Debug (to the console),
// Handheld (a device: Vibrate does nothing) and Random.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return (float)Engine.now; } }
        public static float deltaTime { get { return (float)Engine.frameTime; } }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        // No browser here: the address is printed and kept for the host to read.
        public static string lastURL { get; internal set; }

        public static void LoadLevel(string name) { Engine.LoadScene(name); }

        public static void OpenURL(string url)
        {
            lastURL = url;
            Console.WriteLine("OpenURL " + url);
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static bool HasKey(string key) { return ints.ContainsKey(key); }
        public static int GetInt(string key) { return ints.TryGetValue(key, out int v) ? v : 0; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Input
    {
        internal static readonly Dictionary<string, int> buttons = new Dictionary<string, int>();

        // Host side: presses (from the next frame on) or releases a virtual button.
        public static void SetButton(string buttonName, bool down)
        {
            if (!down) buttons.Remove(buttonName);
            else if (!buttons.ContainsKey(buttonName)) buttons[buttonName] = Engine.frames + 1;
        }

        public static bool GetButton(string buttonName) { return buttons.ContainsKey(buttonName); }
        public static bool GetButtonDown(string buttonName) { return buttons.TryGetValue(buttonName, out int f) && f == Engine.frames; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Handheld
    {
        public static void Vibrate() { }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed) { rng = new System.Random(seed); }
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
    }
}
