// Stands in for the Unity engine and TextMeshPro, which can't be had here: only the members the scripts call,
// and the engine's part done plainly, frame by frame on simulated time, driven by the start (src/Program.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeFieldAttribute : Attribute { }

    public class Object
    {
        public static T FindObjectOfType<T>() => Engine.Components().OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string name;
        public bool activeSelf;
        public List<Component> components = new();

        public GameObject(string name, bool active = true)
        {
            this.name = name;
            activeSelf = active;
            Engine.objects.Add(this);
        }

        /// <summary>
        /// In this stub it only sets the flag; Unity also runs OnEnable or OnDisable on the
        /// object's behaviours.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity calls Awake and OnEnable on a new component at once, but this stub calls
            // nothing here; Start runs only at the next Engine.Frame.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => Engine.Run(routine);
    }

    public class Renderer : Component
    {
        public Material material = new();
    }

    public class Material
    {
        public Vector2 mainTextureOffset;

        /// <summary>
        /// The property name is ignored here and mainTextureOffset is always written, while Unity
        /// sets the offset of the named texture.
        /// </summary>
        public void SetTextureOffset(string name, Vector2 value) => mainTextureOffset = value;
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) => (this.x, this.y) = (x, y);
    }

    public static class Time
    {
        public static float timeScale = 1f;
        /// <summary>
        /// A fixed 0.1 seconds times timeScale in this stub, while Unity gives the measured length
        /// of the last frame, scaled.
        /// </summary>
        public static float deltaTime => Engine.Step * timeScale;
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
    }

    public static class Debug
    {
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }

    /// <summary>
    /// Only Escape exists in this stub, while Unity's KeyCode names many keys.
    /// </summary>
    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForSecondsRealtime
    {
        internal float seconds;
        public WaitForSecondsRealtime(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation
    {
        internal int scene;
        public float progress;
        public bool allowSceneActivation = true;
        public bool isDone;
    }

    // The engine's loop: scenes, frames of Step seconds, Start and Update, coroutines and keys.
    public static class Engine
    {
        public const float Step = 0.1f;
        public static List<GameObject> objects = new();
        public static HashSet<KeyCode> keys = new();
        public static Action<int> build;
        public static int scene;
        public static bool quit;
        internal static AsyncOperation loading;
        static HashSet<Component> started = new();
        static List<(IEnumerator routine, Func<bool> ready)> routines = new();
        static double time, realTime;
        static int frame;

        public static List<Component> Components() => objects.Where(o => o.activeSelf).SelectMany(o => o.components).ToList();

        public static void Load(int index)
        {
            objects.Clear();
            started.Clear();
            routines.Clear();
            loading = null;
            scene = index;
            build(index);
        }

        public static void Frame()
        {
            frame++;
            realTime += Step;
            time += Step * Time.timeScale;
            AsyncOperation operation = loading;
            if (operation != null && operation.allowSceneActivation && operation.progress >= 0.9f)
            {
                Load(operation.scene);
                operation.isDone = true;
            }
            else if (operation != null)
            {
                operation.progress = Math.Min(0.9f, operation.progress + 0.3f);
            }
            Call("Start", started.Add);
            Call("Update", behaviour => true);
            foreach (var routine in routines.ToList())
            {
                if (routine.ready())
                {
                    routines.Remove(routine);
                    Run(routine.routine);
                }
            }
            keys.Clear();
        }

        static void Call(string method, Func<Component, bool> when)
        {
            foreach (MonoBehaviour behaviour in Components().OfType<MonoBehaviour>())
            {
                if (behaviour.gameObject.activeSelf && when(behaviour))
                {
                    behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
                }
            }
        }

        // Runs a coroutine up to its next yield, and keeps it until what it waits for has come.
        internal static void Run(IEnumerator routine)
        {
            if (!routine.MoveNext())
            {
                return;
            }
            double since = time, realSince = realTime;
            int frameSince = frame;
            Func<bool> ready = routine.Current switch
            {
                WaitForSeconds wait => () => time >= since + wait.seconds - 1e-4,
                WaitForSecondsRealtime wait => () => realTime >= realSince + wait.seconds - 1e-4,
                _ => () => frame > frameSince,
            };
            routines.Add((routine, ready));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.scene };

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.loading = new AsyncOperation { scene = sceneBuildIndex };
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Component
    {
        public string text = "";
    }

    public class TextMeshProUGUI : TMP_Text { }
}
