// Stand-in for the Unity engine, not Unity's code: input, time, logging, the URL opener, gizmos
// and the attributes that the scripts use.
using System;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    // The touches of the current frame, as the host hands them to Engine.Step.
    public static class Input
    {
        internal static Touch[] touches = new Touch[0];

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }
    }

    // There is no browser here: the address is printed and kept.
    public static class Application
    {
        public static string openedURL;

        public static void OpenURL(string url)
        {
            openedURL = url;
            Console.WriteLine("Opened URL: " + url);
        }
    }

    // Editor-only drawing: does nothing.
    public static class Gizmos
    {
        public static Color color;

        public static void DrawCube(Vector3 center, Vector3 size)
        {
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type requiredComponent)
        {
            type = requiredComponent;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // Loads take effect at the end of the frame: every object that is not kept on load is
    // destroyed and the registered scene is built.
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.RequestLoad(sceneBuildIndex);
        }

        public static void LoadScene(string sceneName)
        {
            Engine.RequestLoad(Engine.SceneIndex(sceneName));
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            return Engine.RequestLoad(sceneBuildIndex);
        }
    }
}
