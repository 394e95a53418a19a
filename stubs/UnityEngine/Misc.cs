// Stand-in for Unity's Time, Input, Debug, Application, PlayerPrefs, Social, AudioSource and AudioClip.
// The start sets the pointer; PlayerPrefs keeps its data in a file so a save lasts between runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's time, input, logging, prefs, achievements and audio classes with no device
    /// behind input or sound. Logs are printed to the console with the time, then passed to any
    /// logMessageReceived listener.
    /// </summary>
    public static class Time
    {
        public static float time { get { return (float)Engine.time; } }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Input
    {
        internal static bool pointerDown;

        public static Vector3 mousePosition { get; internal set; }

        /// <summary>Button 0 is the touch or left button, held while the start holds the pointer.</summary>
        public static bool GetMouseButton(int button) { return button == 0 && pointerDown; }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        internal static void Log(string message, string stackTrace, LogType type)
        {
            Console.WriteLine(string.Format("[{0,7:F2}] {1}{2}", Time.time, type == LogType.Log ? string.Empty : type + ": ", message));
            logMessageReceived?.Invoke(message, stackTrace, type);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Application.Log(message == null ? "Null" : message.ToString(), string.Empty, LogType.Log); }
        /// <summary>
        /// A null message throws when ToString is called, here and in LogError, unlike Unity, which
        /// logs the text Null as Log does.
        /// </summary>
        public static void LogWarning(object message) { Application.Log(message.ToString(), string.Empty, LogType.Warning); }
        public static void LogError(object message) { Application.Log(message.ToString(), string.Empty, LogType.Error); }
        public static void LogException(Exception exception) { Application.Log(exception.GetType().Name + ": " + exception.Message, exception.StackTrace, LogType.Exception); }
    }

    public static class PlayerPrefs
    {
        static string filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d", "playerprefs.json");
        static Dictionary<string, object> values;

        /// <summary>The file the prefs live in; setting it drops what was read from the old one.</summary>
        public static string FilePath
        {
            get { return filePath; }
            set { filePath = value; values = null; }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (!File.Exists(filePath)) return values;
                foreach (KeyValuePair<string, JsonElement> pair in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(filePath)))
                    values[pair.Key] = pair.Value.ValueKind == JsonValueKind.Number ? (object)pair.Value.GetInt32() : pair.Value.GetString();
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value; }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filePath)));
            File.WriteAllText(filePath, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true }));
        }
    }

    /// <summary>A local stand-in for the achievements service: it keeps each report and answers it.</summary>
    public static class Social
    {
        class Achievement : IAchievement
        {
            public string id { get; set; }
            public double percentCompleted { get; set; }
        }

        static readonly Dictionary<string, Achievement> reported = new Dictionary<string, Achievement>();

        /// <summary>
        /// The callback always gets true, whereas Unity passes the achievements service's result,
        /// which can be false.
        /// </summary>
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            reported[achievementID] = new Achievement { id = achievementID, percentCompleted = progress };
            callback?.Invoke(true);
        }

        public static void LoadAchievements(Action<IAchievement[]> callback)
        {
            callback(new List<IAchievement>(reported.Values).ToArray());
        }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>A placeholder clip: a name and a length, no samples.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    /// <summary>There is no sound device: the source only keeps what it plays and for how long.</summary>
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        [NonSerialized] bool playing;
        [NonSerialized] double playStart, oneShotEnd;

        public bool isPlaying
        {
            get
            {
                bool main = playing && clip != null && (loop || Engine.unscaledTime - playStart < clip.length);
                return main || Engine.unscaledTime < oneShotEnd;
            }
        }

        public void Play()
        {
            playing = true;
            playStart = Engine.unscaledTime;
        }

        /// <summary>
        /// Only the clip started by Play stops. A sound from PlayOneShot keeps isPlaying true until
        /// its length runs out, unlike Unity, where Stop silences one-shots too.
        /// </summary>
        public void Stop() { playing = false; }

        public void PlayOneShot(AudioClip oneShot)
        {
            if (oneShot != null) oneShotEnd = Math.Max(oneShotEnd, Engine.unscaledTime + oneShot.length);
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IAchievement
    {
        string id { get; set; }
        double percentCompleted { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.LoadScene(sceneName); }

        public static Scene GetActiveScene() { return new Scene { name = Engine.ActiveSceneName }; }
    }
}
