// Stand-in for the Unity engine's services that the scripts call (time, input, PlayerPrefs, camera and physics
// raycast, scenes, language, Android bridge, components without behaviour here), plus Host: the calls with which
// the host program (example/, tests/) runs frames, registers scene builders, moves the mouse and keeps PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static void RegisterScene(string name, Action builder) => scenes[name] = builder;

        public static void SetMouse(float x, float y, bool pressed)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.pressed = pressed;
        }

        public static void Frame(float dt = 1f / 60)
        {
            Time.deltaTime = dt;
            Input.down = Input.pressed && !Input.wasPressed;
            Input.up = !Input.pressed && Input.wasPressed;
            Input.wasPressed = Input.pressed;
            var live = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (MonoBehaviour m in live)
                if (!m.started && m.isActiveAndEnabled && !m.destroyed)
                {
                    m.started = true;
                    m.Call("Start");
                }
            foreach (MonoBehaviour m in live)
                if (m.started && m.isActiveAndEnabled && !m.destroyed) m.Call("Update");
            foreach (MonoBehaviour m in live)
                if (m.coroutines.Count > 0 && m.isActiveAndEnabled) m.StepCoroutines(dt);
            DG.Tweening.DOTween.Step(dt);
            SceneManagement.SceneManager.Activate();
        }

        public static void Quit()
        {
            foreach (MonoBehaviour m in Object.FindObjectsOfType<MonoBehaviour>()) m.Call("OnApplicationQuit");
        }

        // Destroys every object and forgets time, tweens and prefs: a new start for the next test.
        public static void Reset()
        {
            foreach (GameObject go in GameObject.all.ToArray()) go.MarkDestroyed();
            GameObject.all.Clear();
            DG.Tweening.DOTween.tweens.Clear();
            SceneManagement.SceneManager.pending = null;
            PlayerPrefs.prefs.Clear();
            Input.pressed = Input.wasPressed = false;
        }

        public static void LoadPrefs(string path)
        {
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                int i = line.IndexOf('=');
                if (i > 0) PlayerPrefs.prefs[line.Substring(0, i)] = line.Substring(i + 1);
            }
        }

        public static void SavePrefs(string path) =>
            File.WriteAllLines(path, PlayerPrefs.prefs.Select(p => p.Key + "=" + p.Value));
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Input
    {
        internal static bool pressed, wasPressed, down, up;
        public static Vector3 mousePosition;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> prefs = new Dictionary<string, string>();
        static CultureInfo inv = CultureInfo.InvariantCulture;

        public static void SetInt(string key, int value) => prefs[key] = value.ToString(inv);
        public static void SetFloat(string key, float value) => prefs[key] = value.ToString("R", inv);
        public static void SetString(string key, string value) => prefs[key] = value;
        /// <summary>
        /// Every value is kept as text, so GetInt also reads an int-looking value stored by
        /// SetString. Unity keeps the types apart and gives the default instead.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) =>
            prefs.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, inv, out int r) ? r : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) =>
            prefs.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, inv, out float r) ? r : defaultValue;
        public static string GetString(string key, string defaultValue = "") =>
            prefs.TryGetValue(key, out string v) ? v : defaultValue;
    }

    public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English }

    public static class Application
    {
        public static int targetFrameRate;

        /// <summary>
        /// Only the Chinese variants and English exist here, so any other culture reads as English,
        /// while Unity reports the device's own language.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string n = CultureInfo.CurrentUICulture.Name;
                if (n == "zh-Hans" || n == "zh-CN" || n.StartsWith("zh-Hans-")) return SystemLanguage.ChineseSimplified;
                if (n == "zh-Hant" || n == "zh-TW" || n == "zh-HK" || n.StartsWith("zh-Hant-")) return SystemLanguage.ChineseTraditional;
                return n.StartsWith("zh") ? SystemLanguage.Chinese : SystemLanguage.English;
            }
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) => rng = new System.Random(seed);
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public class Camera : Behaviour
    {
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));
        /// <summary>
        /// The ray starts at the screen point itself and points along +z, ignoring the camera's
        /// position and lens. WorldToScreenPoint likewise returns the point unchanged, unlike
        /// Unity's projection.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p) => new Ray(new Vector3(p.x, p.y, 0), new Vector3(0, 0, 1));
        public Vector3 WorldToScreenPoint(Vector3 p) => p;
    }

    public class Collider : Component
    {
        public Vector3 size = Vector3.one;
    }

    public class BoxCollider : Collider
    {
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            // The ray's direction is ignored. The hit is the lowest-z collider whose size box,
            // centred on its position in x and y, holds the ray origin, whereas Unity casts along
            // the ray against real shapes.
            foreach (Collider c in Object.FindObjectsOfType<Collider>().OrderBy(c => c.transform.position.z))
            {
                Vector3 p = c.transform.position;
                if (Math.Abs(ray.origin.x - p.x) <= c.size.x / 2 && Math.Abs(ray.origin.y - p.y) <= c.size.y / 2)
                {
                    hit.collider = c;
                    return true;
                }
            }
            return false;
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 local)
        {
            local = screenPoint - (Vector2)rect.position;
            return true;
        }
    }

    public class Animator : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
    }

    public class ParticleSystem : Component
    {
        public float startSize = 1;
    }

    public class ParticleSystemRenderer : Component
    {
        public float lengthScale = 1, velocityScale = 1;
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
    }

    public class AndroidJavaObject
    {
        protected object target;
        protected Type type;

        public AndroidJavaObject(object target)
        {
            this.target = target;
            type = target?.GetType();
        }

        protected static object Invoke(Type type, object target, string method, object[] args)
        {
            MethodInfo m = type.GetMethods().First(x => x.Name == method && x.GetParameters().Length == args.Length && x.IsStatic == (target == null));
            return m.Invoke(target, args);
        }

        public void Call(string method, params object[] args) => Invoke(type, target, method, args);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(null)
        {
            type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).First(t => t != null);
        }

        public void CallStatic(string method, params object[] args) => Invoke(type, null, method, args);
        public T CallStatic<T>(string method, params object[] args) => (T)Invoke(type, null, method, args);

        public T GetStatic<T>(string field)
        {
            object v = type.GetField(field)?.GetValue(null) ?? type.GetProperty(field)?.GetValue(null);
            return v is T t ? t : (T)(object)new AndroidJavaObject(v);
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation
    {
        /// <summary>
        /// This defaults to false, while Unity's is true, so a load waits until the caller sets it;
        /// SceneManager.Activate then swaps scenes at the end of a Host.Frame.
        /// </summary>
        public bool allowSceneActivation;
        internal string scene;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static AsyncOperation pending;

        public static AsyncOperation LoadSceneAsync(string name) => pending = new AsyncOperation { scene = name };

        internal static void Activate()
        {
            if (pending == null || !pending.allowSceneActivation) return;
            AsyncOperation op = pending;
            pending = null;
            foreach (GameObject go in GameObject.all.ToArray())
                if (go.transform.parent == null && !go.keepOnLoad) Object.DestroyImmediate(go);
            Host.scenes[op.scene]();
        }
    }
}
