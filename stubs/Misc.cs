// Plain stand-in for the engine, not the engine: time, input, logging and the plain components.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
    }

    public enum KeyCode { Space, LeftArrow, RightArrow, UpArrow, R, Escape }

    public static class Input
    {
        private static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        internal static void Hold(IEnumerable<KeyCode> keys)
        {
            HashSet<KeyCode> now = keys.ToHashSet();
            down = now.Except(held).ToHashSet();
            held = now;
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);

        /// <summary>True only in the first frame the key is held.</summary>
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }

    public static class Application
    {
        /// <summary>Set by Quit; the host ends when it sees it.</summary>
        public static bool quitCalled;
        public static void Quit() => quitCalled = true;
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer { }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        public double length;
    }

    /// <summary>Prepares its clip in its first two frames, not playing yet, then plays it one frame step a frame.</summary>
    public class VideoPlayer : Component
    {
        public VideoClip clip;
        public double time;
        private int preparing = 2;
        public bool isPlaying => clip != null && preparing == 0 && time < clip.length;

        private void Update()
        {
            if (preparing > 0) preparing--;
            else time += EngineLoop.step;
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
        public static Scene GetActiveScene() => new Scene { buildIndex = EngineLoop.activeIndex };

        /// <summary>Takes effect at the start of the next frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => EngineLoop.pendingLoad = sceneBuildIndex;
    }
}
