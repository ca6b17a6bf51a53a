// Stand-in for the Unity engine's services: Debug, Application, Input, PlayerPrefs, RemoteSettings, SceneManager, attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            EngineHost.Print(message == null ? "Null" : message.ToString());
        }

        public static void LogError(object message)
        {
            EngineHost.Print("Error: " + message);
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        IPhonePlayer = 8,
        Android = 11
    }

    public static class Application
    {
        /// <summary>Set by the host; reachable by default.</summary>
        public static NetworkReachability internetReachability
        {
            get { return EngineHost.Online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }

        /// <summary>The game's own platform.</summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        /// <summary>Prints the URL that a phone would open.</summary>
        public static void OpenURL(string url)
        {
            EngineHost.Print("open url: " + url);
        }

        /// <summary>Ends the host after OnApplicationQuit has gone to every script.</summary>
        public static void Quit()
        {
            EngineHost.SendToAll("OnApplicationQuit");
            EngineHost.Quitting = true;
        }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public struct Touch
    {
        public Vector2 position;
    }

    /// <summary>Finger, mouse and keys as the host sets them.</summary>
    public static class Input
    {
        internal static Touch? finger;
        internal static KeyCode keyDown;
        public static Vector3 mousePosition;

        public static int touchCount { get { return finger.HasValue ? 1 : 0; } }

        public static Touch GetTouch(int index)
        {
            if (index >= touchCount)
            {
                throw new ArgumentException("Index out of bounds.");
            }
            return finger.Value;
        }

        /// <summary>True in the one frame after the host pressed the key.</summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return key != KeyCode.None && keyDown == key;
        }
    }

    /// <summary>
    /// Int, float and string values by key, kept in memory; the host loads and saves them to a file.
    /// A missing key or one of another type reads as the given default.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static SortedDictionary<string, object> values;

        static T Get<T>(string key, T defaultValue)
        {
            return values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
    }

    /// <summary>No remote service is reached: every key reads as its default.</summary>
    public static class RemoteSettings
    {
        public static int GetInt(string key, int defaultValue)
        {
            return defaultValue;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame the old scene goes and the builder of scene n runs.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            EngineHost.SceneToLoad = sceneBuildIndex;
        }
    }
}
