// Part of the engine stand-in: time, input, screen, application, debug output, yield instructions and attributes.
using System;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        static float m_Delta;
        public static float timeScale { get; set; } = 1;
        public static float deltaTime => Host.inFixedStep ? fixedDeltaTime : m_Delta;
        public static float time { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; private set; }

        internal static void Reset()
        {
            m_Delta = time = 0; frameCount = 0;
            timeScale = 1; fixedDeltaTime = 0.02f;
        }
        internal static void Advance(float dt)
        {
            m_Delta = dt * timeScale;
            time += m_Delta; frameCount++;
        }
    }

    public enum KeyCode { None, A, E, F, G, I, J, K, L, P, R, Space, Escape }

    public static class Input
    {
        static string Key(KeyCode k) => "key:" + k;
        public static float GetAxis(string name) => Host.axes.TryGetValue(name, out float v) ? v : 0;
        public static bool GetButton(string name) => Host.held.Contains(name);
        public static bool GetButtonDown(string name) => Host.down.Contains(name);
        public static bool GetKey(KeyCode k) => Host.held.Contains(Key(k));
        public static bool GetKeyDown(KeyCode k) => Host.down.Contains(Key(k));
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1920;
        public static int height { get; internal set; } = 1080;
        public static bool fullScreen { get; set; } = true;
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public static class Application
    {
        public static void Quit() => Host.QuitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void DrawLine(Vector3 a, Vector3 b, Color c = default, float d = 0, bool depthTest = true) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 a, Vector3 b) { }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float s) { seconds = s; } }
    public sealed class WaitUntil : YieldInstruction { internal Func<bool> predicate; public WaitUntil(Func<bool> p) { predicate = p; } }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    [AttributeUsage(AttributeTargets.All)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal Type m_Type0, m_Type1;
        public RequireComponent(Type t) { m_Type0 = t; }
        public RequireComponent(Type t0, Type t1) { m_Type0 = t0; m_Type1 = t1; }
    }
    public enum RuntimeInitializeLoadType { AfterSceneLoad, BeforeSceneLoad }
    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeLoadType loadType { get; }
        public RuntimeInitializeOnLoadMethodAttribute() { loadType = RuntimeInitializeLoadType.AfterSceneLoad; }
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType t) { loadType = t; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal int handle;
        internal Scene(int h) { handle = h; }
        public string name => Host.loadedScenes.TryGetValue(handle, out string n) ? n : null;
        public bool IsValid() => Host.loadedScenes.ContainsKey(handle);
    }

    public static class SceneManager
    {
        public static Action<Scene, LoadSceneMode> sceneLoaded;
        public static Action<Scene, Scene> activeSceneChanged;

        public static Scene GetActiveScene() => new Scene(Host.activeScene);
        public static Scene GetSceneByName(string name) => new Scene(Host.loadedScenes.FirstOrDefault(p => p.Value == name).Key);

        public static void LoadScene(string name, LoadSceneMode mode = LoadSceneMode.Single) => LoadSceneAsync(name, mode);
        public static void LoadScene(int index, LoadSceneMode mode = LoadSceneMode.Single) => LoadSceneAsync(index, mode);
        public static AsyncOperation LoadSceneAsync(int index, LoadSceneMode mode = LoadSceneMode.Single) =>
            LoadSceneAsync(index >= 0 && index < Host.buildOrder.Count ? Host.buildOrder[index] : "#" + index, mode);
        public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (name == null || !Host.sceneBuilders.ContainsKey(name))
            {
                Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return null;
            }
            var op = new AsyncOperation();
            Host.pendingLoads.Add((name, mode, op));
            return op;
        }
    }
}
