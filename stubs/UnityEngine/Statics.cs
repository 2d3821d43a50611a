// A stand-in for the Unity engine, not Unity: time, input, application, log, attributes and scene list.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime, timeScale = 1, fixedDeltaTime = 0.02f;
    }

    public enum KeyCode { Escape }

    // The host says which buttons and keys are held this frame; the engine remembers the last frame's.
    public static class Input
    {
        public static HashSet<string> held = new HashSet<string>();
        internal static HashSet<string> before = new HashSet<string>();
        public static bool GetButton(string name) => held.Contains(name);
        public static bool GetButtonDown(string name) => held.Contains(name) && !before.Contains(name);
        public static bool GetButtonUp(string name) => !held.Contains(name) && before.Contains(name);
        public static bool GetKeyDown(KeyCode key) => GetButtonDown(key.ToString());
    }

    public static class Application
    {
        public static bool isEditor, isPlaying = true, quitting;
        public static void Quit() => quitting = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines) { }
    }

    public class ExecuteInEditMode : Attribute { }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        // The build list and the scene builder are the host's; the engine loads at the end of a frame.
        public static string[] buildList = new string[0];
        public static Action<string> build;
        internal static int active = -1, requested = -1;

        public static int sceneCountInBuildSettings => buildList.Length;
        public static Scene GetActiveScene() => new Scene { buildIndex = active, name = active < 0 ? null : buildList[active] };
        public static void LoadScene(int sceneBuildIndex) => requested = sceneBuildIndex;
        public static void LoadSceneAsync(string sceneName) => requested = Array.IndexOf(buildList, sceneName);
    }
}
