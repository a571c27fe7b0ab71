// Stand-in for Unity's camera, input, screen, application and log: only the members that the
// project's sources call. The host sets the fields that a device would.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>An orthographic camera, unrotated, looking along +z.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The active camera tagged "MainCamera".</summary>
        public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");

        /// <summary>Pixels from the screen centre scaled to world units; z is the distance ahead.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = orthographicSize * 2 / Screen.height;
            return transform.position + new Vector3((position.x - Screen.width / 2f) * unitsPerPixel,
                (position.y - Screen.height / 2f) * unitsPerPixel, position.z);
        }

        public Ray ScreenPointToRay(Vector3 position) => new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), Vector3.forward);
    }

    public static class Input
    {
        public static Vector3 mousePosition;
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static bool fullScreen;
        /// <summary>The display's own resolution.</summary>
        public static Resolution currentResolution = new Resolution { width = 1920, height = 1080 };

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Application
    {
        public static string version = "", dataPath = "";

        /// <summary>Stands in for the browser: prints the URL.</summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }
}
