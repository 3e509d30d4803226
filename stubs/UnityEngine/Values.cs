// Stand-in for the Unity engine's value types and static services: vectors, maths, random
// numbers, time, screen, application, log and saved preferences.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Values.cs has no numbered first line, so it gets no overview.
    /// </summary>
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 right => new Vector2(1f, 0f);

        public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0f);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }
    }

    /// <summary>
    /// Carried, never applied.
    /// </summary>
    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        /// <summary>
        /// Halves round to the even neighbour: 0.5 gives 0, 1.5 gives 2.
        /// </summary>
        public static float Round(float f)
        {
            return MathF.Round(f);
        }

        public static int RoundToInt(float f)
        {
            return (int)MathF.Round(f);
        }

        public static int CeilToInt(float f)
        {
            return (int)MathF.Ceiling(f);
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        /// <summary>
        /// Excludes 1, because NextDouble does, whereas Unity's Random.value can return 1 as well
        /// as 0.
        /// </summary>
        public static float value => (float)generator.NextDouble();

        /// <summary>
        /// The maximum is excluded.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            return generator.Next(minInclusive, maxExclusive);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// A frame lasts 0.02 s of real time, scaled by timeScale for game time.
    /// </summary>
    public static class Time
    {
        public static float timeScale = 1f;

        public static float deltaTime => 0.02f * timeScale;
    }

    public static class Screen
    {
        /// <summary>
        /// Plain fields that read 0 until something sets them; in Unity, width and height are
        /// read-only and report the real screen.
        /// </summary>
        public static int width, height;
    }

    public static class Application
    {
        /// <summary>
        /// Fixed values here, whatever the machine; Unity reports the platform the player really
        /// runs on.
        /// </summary>
        public static bool isEditor => true;

        public static bool isMobilePlatform => false;

        /// <summary>
        /// PERSISTENT_DATA_PATH, else the folder save under the working directory.
        /// </summary>
        public static string persistentDataPath => Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Path.Combine(Directory.GetCurrentDirectory(), "save");

        /// <summary>
        /// Clears Engine.running here; Unity ignores Quit in the editor, which isEditor above
        /// claims to be.
        /// </summary>
        public static void Quit()
        {
            Engine.running = false;
        }
    }

    /// <summary>
    /// Kept in the plain text file PlayerPrefs.txt in persistentDataPath, one "key type value" a
    /// line, tab separated.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        internal static void Load()
        {
            prefs = new Dictionary<string, object>();
            if (!File.Exists(FilePath))
                return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] part = line.Split('\t', 3);
                if (part[1] == "int")
                    prefs[part[0]] = int.Parse(part[2], CultureInfo.InvariantCulture);
                else if (part[1] == "float")
                    prefs[part[0]] = float.Parse(part[2], CultureInfo.InvariantCulture);
                else
                    prefs[part[0]] = part[2];
            }
        }

        static T Get<T>(string key, T missing)
        {
            if (prefs == null)
                Load();
            return prefs.TryGetValue(key, out object value) && value is T found ? found : missing;
        }

        /// <summary>
        /// Rewrites the whole file on every set, where Unity keeps changes in memory until
        /// PlayerPrefs.Save or quitting.
        /// </summary>
        static void Set(string key, object value)
        {
            if (prefs == null)
                Load();
            prefs[key] = value;
            var lines = new List<string>();
            foreach (KeyValuePair<string, object> pref in prefs)
            {
                string type = pref.Value is int ? "int" : pref.Value is float ? "float" : "string";
                lines.Add(pref.Key + "\t" + type + "\t" + Convert.ToString(pref.Value, CultureInfo.InvariantCulture));
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, lines);
        }

        public static int GetInt(string key)
        {
            return Get(key, 0);
        }

        public static float GetFloat(string key)
        {
            return Get(key, 0f);
        }

        public static string GetString(string key)
        {
            return Get(key, string.Empty);
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        public static void DeleteAll()
        {
            prefs = new Dictionary<string, object>();
            if (File.Exists(FilePath))
                File.Delete(FilePath);
        }
    }
}
