// A plain stand-in for the Unity engine, not Unity: input, time, chance, logging, the application and scenes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static HashSet<string> held = new HashSet<string>(), last = new HashSet<string>();
        public static Vector3 mousePosition = new Vector3(Camera.pixelWidth / 2f, Camera.pixelHeight / 2f, 0f);

        // The host holds these key and button names from now on, and releases all others.
        public static void Hold(params string[] names) => held = new HashSet<string>(names);
        internal static void EndFrame() => last = new HashSet<string>(held);

        public static bool GetKey(string name) => held.Contains(name);
        public static bool GetKeyDown(string name) => held.Contains(name) && !last.Contains(name);
        public static bool GetKeyUp(string name) => !held.Contains(name) && last.Contains(name);
        public static bool GetButton(string name) => GetKey(name);
        public static bool GetButtonDown(string name) => GetKeyDown(name);
        public static bool GetButtonUp(string name) => GetKeyUp(name);
    }

    public static class Time
    {
        public static float timeScale = 1f;
        /// <summary>
        /// This stub uses a fixed step scaled by timeScale. Unity's deltaTime is the real time the
        /// last frame took.
        /// </summary>
        public static float deltaTime => Engine.FixedStep * timeScale;
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
        public static float Range(float min, float max) => min + (max - min) * random.Next(0x1000001) / 0x1000000;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
    }

    public static class Application
    {
        public static bool quitRequested;
        /// <summary>
        /// This stub only sets a flag that the host reads. Unity's Quit closes the running player.
        /// </summary>
        public static void Quit() => quitRequested = true;
        public static void OpenURL(string url) => Console.WriteLine("Open " + url);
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
        internal static Action[] scenes;
        static int active;

        public static Scene GetActiveScene() => new Scene { buildIndex = active };
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;

        internal static void Build(int index)
        {
            active = index;
            scenes[index]();
        }
    }
}
