// Stand-in for Unity's prefs, time, input, application, resources and coroutine yields. Prefs live
// in memory; OpenURL and Quit print; WWW makes a real HTTP GET.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Time
    {
        /// <summary>
        /// Static: it outlives scene loads.
        /// </summary>
        public static float timeScale = 1;

        /// <summary>
        /// The frame's step times timeScale.
        /// </summary>
        public static float deltaTime;
    }

    public static class Input
    {
        /// <summary>
        /// Set by the host: the keys held ("up", "down", "left", "right") and "mouse0" while the
        /// pointer is pressed.
        /// </summary>
        public static readonly HashSet<string> held = new HashSet<string>();
        public static Vector3 mousePosition;

        public static bool GetKey(string name) => held.Contains(name);
        public static bool GetMouseButton(int button) => held.Contains("mouse" + button);
    }

    public static class Application
    {
        public static string loadedLevelName;

        public static void LoadLevel(string name) => LoadLevelAsync(name);
        public static AsyncOperation LoadLevelAsync(string name) => Engine.pendingLoad = new AsyncOperation { scene = name };
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Engine.quit = true;
        }
    }

    /// <summary>
    /// The scene loads at the end of the first frame in which allowSceneActivation is true.
    /// </summary>
    public class AsyncOperation
    {
        public bool allowSceneActivation = true;
        internal string scene;
    }

    public static class Resources
    {
        /// <summary>
        /// Missing art: a blank placeholder prefab named after the path.
        /// </summary>
        public static Object Load(string path) => Engine.Prefab(path);
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// The request is done when the constructor returns; error is null on success, else the failure.
    /// </summary>
    public class WWW
    {
        public string error;

        public WWW(string url)
        {
            try
            {
                using HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
                using HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult();
                error = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
    }
}
