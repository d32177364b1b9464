// A stand-in for the Unity engine: its scene objects, components and frames, with only the
// members that the scripts in src/ and the console host call. Not Unity's own code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;

        /// <summary>
        /// Clones a GameObject with its children, tags, positions and components' field values; the
        /// clone is in the scene and its scripts wake at once.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object {
            GameObject clone = GameObject.copy((GameObject)(Object)original, null);
            clone.name += "(Clone)";
            clone.wake();
            return (T)(Object)clone;
        }

        public static T[] FindObjectsOfType<T>() where T : Component {
            return GameObject.scene().SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool prefab;
        bool active = true;
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        /// <summary>
        /// Active in the hierarchy of the scene: a prefab's objects never are.
        /// </summary>
        internal bool live => active && (transform.parent == null ? !prefab : transform.parent.gameObject.live);

        internal static IEnumerable<GameObject> scene() {
            return all.ToArray().Where(o => o.live);
        }

        internal static GameObject copy(GameObject original, Transform parent) {
            GameObject clone = new GameObject(original.name) { tag = original.tag, active = original.active };
            clone.transform.position = original.transform.position;
            clone.transform.parent = parent;
            foreach (Component component in original.components.Skip(1)) {
                Component copy = component.copy();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            foreach (Transform child in original.transform.children.ToArray()) copy(child.gameObject, clone.transform);
            return clone;
        }

        /// <summary>
        /// Calls Awake once on each script of this object and its children that is now in the scene.
        /// </summary>
        internal void wake() {
            if (!live) return;
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().Where(s => !s.awoken)) {
                script.awoken = true;
                script.call("Awake");
            }
            foreach (Transform child in transform.children.ToArray()) child.gameObject.wake();
        }

        public void SetActive(bool value) {
            active = value;
            if (value) wake();
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new() {
            T component = new T { gameObject = this };
            components.Add(component);
            if (transform != null) wake();
            return component;
        }

        public void SendMessage(string methodName, object value) {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray()) script.call(methodName, value);
        }

        public static GameObject Find(string name) {
            return scene().FirstOrDefault(o => o.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) {
            return scene().Where(o => o.tag == tag).ToArray();
        }
    }

    public class Component : Object {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        internal Component copy() {
            return (Component)MemberwiseClone();
        }
    }

    public class Transform : Component {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 position;

        public Transform parent {
            get { return parentTransform; }
            set {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken, started;

        /// <summary>
        /// Calls a script's message by name, public or private, as Unity does; an exception is
        /// logged and the game goes on.
        /// </summary>
        internal void call(string methodName, params object[] arguments) {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try {
                method?.Invoke(this, arguments);
            } catch (TargetInvocationException e) {
                Debug.Log(e.InnerException);
            }
        }
    }

    public class Camera : Behaviour {
        public float orthographicSize;

        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    /// <summary>
    /// Not Unity's: the calls the console host makes to play the engine's part.
    /// </summary>
    public static class Engine {
        /// <summary>
        /// One frame: Start once for each enabled script that is in the scene and hasn't started,
        /// then Update for each enabled script in the scene.
        /// </summary>
        public static void RunFrame() {
            MonoBehaviour script;
            while ((script = scripts().FirstOrDefault(s => !s.started)) != null) {
                script.started = true;
                script.call("Start");
            }
            foreach (MonoBehaviour running in scripts()) if (running.started) running.call("Update");
            Input.down = Input.up = false;
        }

        static IEnumerable<MonoBehaviour> scripts() {
            return GameObject.scene().SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray()).Where(s => s.enabled && s.gameObject.live);
        }

        /// <summary>
        /// Feeds a press (down) or release of mouse button 0 at a pixel to the next frame.
        /// </summary>
        public static void Mouse(bool down, float x, float y) {
            Input.mousePosition = new Vector3(x, y);
            Input.down = down;
            Input.up = !down;
        }

        /// <summary>
        /// Puts a new, empty prefab under a Resources path; it and its children stay out of the scene.
        /// </summary>
        public static GameObject Prefab(string path) {
            GameObject prefab = new GameObject(path) { prefab = true };
            Resources.prefabs[path] = prefab;
            return prefab;
        }

        /// <summary>
        /// Empties the scene and Resources, and reads PlayerPrefs from disk again, as a new start does.
        /// </summary>
        public static void Clear() {
            GameObject.all.Clear();
            Resources.prefabs.Clear();
            PlayerPrefs.ints = null;
        }
    }
}
