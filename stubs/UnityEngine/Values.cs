// Stand-in of the Unity engine, not the engine: vectors, maths, time, input, resources and saved preferences.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public Vector3(float x, float y) : this(x, y, 0) { }

        public static Vector3 zero => new Vector3();

        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;

        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        public override bool Equals(object other) => other is Vector3 v && this == v;

        public override int GetHashCode() => (x, y, z).GetHashCode();
    }

    public struct Quaternion { }

    public static class Mathf
    {
        public static float Max(float a, float b) => Math.Max(a, b);

        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public static class Random
    {
        static System.Random _random = new System.Random();

        public static void InitState(int seed)
        {
            _random = new System.Random(seed);
        }

        /// <summary>
        /// An int from min up to, not including, max.
        /// </summary>
        public static int Range(int min, int max) => _random.Next(min, max);

        public static float value => (float)_random.NextDouble();
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { Space }

    /// <summary>
    /// A key or button pressed by the host is down for one frame.
    /// </summary>
    public static class Input
    {
        internal static readonly HashSet<string> pressed = new HashSet<string>();

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key.ToString());

        public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);
    }

    /// <summary>
    /// One asset for each file in Resources/path beside the program, named by the file's name.
    /// </summary>
    public static class Resources
    {
        public static T[] LoadAll<T>(string path) where T : Object, new()
        {
            return Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", path)).Order()
                .Select(file => new T { name = Path.GetFileNameWithoutExtension(file) }).ToArray();
        }
    }

    /// <summary>
    /// Kept as key=value lines in PlayerPrefs.txt beside the program; a missing key reads 0.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly string _file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, int> _prefs;

        static Dictionary<string, int> Prefs => _prefs ??= File.Exists(_file)
            ? File.ReadAllLines(_file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Prefs.GetValueOrDefault(key);

        public static void SetInt(string key, int value)
        {
            Prefs[key] = value;
            File.WriteAllLines(_file, _prefs.Select(pair => $"{pair.Key}={pair.Value}"));
        }
    }
}
