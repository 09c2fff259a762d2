// A stand-in for the Unity engine's static helpers, not Unity: only the members that CodeRaider's scripts and its example call.
// The host (the example) sets Time.deltaTime each frame and hears Application.Quit and SceneManager.LoadSceneAsync through onQuit and onLoad.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        // the maximum is left out
        public static int Range(int minInclusive, int maxExclusive)
        {
            return generator.Next(minInclusive, maxExclusive);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            // NextDouble is below 1, so this never gives the maximum; Unity's float Range can.
            return minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
        }
    }

    public static class Mathf
    {
        public static float Log(float f, float p)
        {
            return (float)System.Math.Log(f, p);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; set; }
    }

    public static class Application
    {
        public static System.Action onQuit;

        public static void Quit()
        {
            onQuit?.Invoke();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static System.Action<int> onLoad;

        public static void LoadSceneAsync(int sceneBuildIndex)
        {
            onLoad?.Invoke(sceneBuildIndex);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text { get; set; } = string.Empty;
    }
}
