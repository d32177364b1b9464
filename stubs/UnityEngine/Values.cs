// A stand-in for the Unity engine: its values, input, services and 2D physics, with only the
// members that the scripts in src/ and the console host call. Not Unity's own code.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
    public struct Vector2 {
        public float x, y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static float Distance(Vector3 a, Vector3 b) {
            return (float)System.Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        }

        public override string ToString() {
            return $"({x:F2}, {y:F2}, {z:F2})";
        }
    }

    public struct Bounds {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size) {
            this.center = center;
            this.size = size;
        }

        public Vector3 min => new Vector3(center.x - size.x / 2, center.y - size.y / 2, center.z - size.z / 2);
    }

    public static class Random {
        static System.Random generator = new System.Random();

        public static float Range(float min, float max) {
            return min + (float)generator.NextDouble() * (max - min);
        }

        public static int Range(int min, int max) {
            return generator.Next(min, max);
        }
    }

    public static class Time {
        /// <summary>
        /// Fixed at 1/60 s in this stub, so every frame is the same length; Unity measures the real
        /// time of each frame.
        /// </summary>
        public static float deltaTime => 1f / 60;
    }

    public static class Input {
        internal static bool down, up;
        public static Vector3 mousePosition;

        public static bool GetMouseButtonDown(int button) {
            return button == 0 && down;
        }

        public static bool GetMouseButtonUp(int button) {
            return button == 0 && up;
        }
    }

    public static class Screen {
        /// <summary>
        /// Fixed at 1920 x 1080 in this stub; Unity reports the real size of the window or display.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
        public static bool fullScreen = true;
    }

    public static class Debug {
        public static void Log(object message) {
            System.Console.Error.WriteLine(message);
        }
    }

    public static class Application {
        /// <summary>
        /// No browser here: prints the address.
        /// </summary>
        public static void OpenURL(string url) {
            System.Console.WriteLine("OpenURL " + url);
        }
    }

    /// <summary>
    /// Keeps its ints in a plain file, key=value a line, in the working directory.
    /// </summary>
    public static class PlayerPrefs {
        public const string file = "playerprefs.txt";
        internal static Dictionary<string, int> ints;

        static Dictionary<string, int> load() {
            return ints ??= File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
        }

        public static bool HasKey(string key) {
            return load().ContainsKey(key);
        }

        public static int GetInt(string key) {
            return load().GetValueOrDefault(key);
        }

        public static void SetInt(string key, int value) {
            load()[key] = value;
        }

        public static void Save() {
            File.WriteAllLines(file, load().Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Resources {
        internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        public static Object Load(string path) {
            return prefabs.GetValueOrDefault(path);
        }
    }

    public enum ForceMode2D { Impulse }

    public class Rigidbody2D : Component {
        /// <summary>
        /// No physics runs in this stub: there is no gravity, and velocity changes only when it is
        /// set or AddForce is called, unlike Unity, which simulates the body on every physics step.
        /// </summary>
        public Vector2 velocity;

        /// <summary>
        /// An impulse on a body of mass 1 adds the force to the velocity.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode) {
            // The mode is ignored, so every force is applied as an impulse.
            velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
        }
    }

    public class BoxCollider2D : Component {
        public Vector2 size = new Vector2(1, 1);

        public Bounds bounds => new Bounds(transform.position, new Vector3(size.x, size.y));
    }

    public class Collision2D {
        public GameObject gameObject;
    }
}

namespace UnityEngine.UI {
    public class Text : Component {
        public string text;
    }
}

// Named by the scripts' using directives; nothing in them is called.
namespace UnityEngine.SceneManagement { }
namespace UnityEngine.Events { }
namespace UnityEngine.EventSystems { }
