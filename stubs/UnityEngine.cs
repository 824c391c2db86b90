// Stand-in for the Unity engine, not Unity itself: only the members the game's scripts and its host
// (example/) call. It draws nothing and reads no device; the host sets Input and Time and runs frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour
    {
        public GameObject gameObject;

        public T GetComponent<T> () {
            return gameObject.GetComponent<T> ();
        }
    }

    public class GameObject
    {
        // The loaded scene's objects. As in Unity, a new object goes into the loaded scene.
        public static List<GameObject> scene = new List<GameObject> ();

        public string name, tag;
        public bool activeSelf = true;
        public List<MonoBehaviour> components = new List<MonoBehaviour> ();

        public GameObject (string name) {
            this.name = name;
            scene.Add (this);
        }

        public static GameObject FindGameObjectWithTag (string tag) {
            return scene.Find (o => o.activeSelf && o.tag == tag);
        }

        public T AddComponent<T> () where T : MonoBehaviour, new () {
            var component = new T { gameObject = this };
            components.Add (component);
            return component;
        }

        public T GetComponent<T> () {
            foreach (var component in components) {
                if (component is T found) {
                    return found;
                }
            }
            return default;
        }

        public void SetActive (bool value) {
            activeSelf = value;
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, float> floats = new Dictionary<string, float> ();

        public static float GetFloat (string key) {
            return floats.TryGetValue (key, out var value) ? value : 0f;
        }

        public static void SetFloat (string key, float value) {
            floats[key] = value;
        }
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        // Set by the host: the fingers down, the first one's position, and the key pressed this frame.
        public static int touchCount;
        public static Vector3 mousePosition;
        public static KeyCode keyDown;

        public static bool GetKeyDown (KeyCode key) {
            return keyDown == key;
        }
    }

    public static class Time
    {
        // Scaled seconds since the game started; the host advances it by timeScale.
        public static float time;
        public static float timeScale = 1f;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3 (float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static float Distance (Vector3 a, Vector3 b) {
            return MathF.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        }
    }

    public static class Debug
    {
        public static void Log (object message) {
            Console.WriteLine (message);
        }

        public static void LogError (object message) {
            Console.Error.WriteLine (message);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene asked for during this frame; the host loads it after the frame.
        public static string requested;

        public static void LoadScene (string sceneName) {
            requested = sceneName;
        }
    }
}
