// Stand-in for the Unity engine (a host that is not rebuilt): Input, Time, Debug and WWW. The host
// (EngineHost) sets the mouse for one frame.
using System;
using System.IO;

namespace UnityEngine {
    public static class Input {
        internal static float mouseX;
        internal static float mouseY;
        internal static bool mouseDown;

        public static Vector3 mousePosition { get; internal set; }

        public static float GetAxis(string axisName) {
            if (axisName == "Mouse X")
                return mouseX;
            if (axisName == "Mouse Y")
                return mouseY;
            // Only the two mouse axes exist here; Unity's default input settings also define axes
            // such as Horizontal and Vertical.
            throw new ArgumentException("Input Axis " + axisName + " is not setup.");
        }

        public static bool GetMouseButtonDown(int button) {
            // Only the left button (0) can be down here; Unity also reports buttons 1 and 2.
            return button == 0 && mouseDown;
        }
    }

    public static class Time {
        public static int frameCount { get; internal set; }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        internal static void Log(object message, LogType type) {
            string text = message == null ? "Null" : message.ToString();
            Console.Error.WriteLine(type == LogType.Log ? text : type + ": " + text);
            if (logMessageReceived != null)
                logMessageReceived(text, "", type);
        }
    }

    /// <summary>Writes to the console (standard error) and to Application.logMessageReceived.</summary>
    public static class Debug {
        public static void Log(object message) { Application.Log(message, LogType.Log); }
        public static void LogWarning(object message) { Application.Log(message, LogType.Warning); }
        public static void LogError(object message) { Application.Log(message, LogType.Error); }
    }

    /// <summary>Reads a file:// address at once; other schemes end in an error.</summary>
    public class WWW : IDisposable {
        public WWW(string url) {
            if (!url.StartsWith("file://")) {
                error = "Unsupported URL: " + url;
            } else if (!File.Exists(url.Substring(7))) {
                error = "Cannot read " + url;
            } else {
                bytes = File.ReadAllBytes(url.Substring(7));
            }
            if (error != null)
                Debug.LogError(error);
        }

        public byte[] bytes { get; private set; }
        public string error { get; private set; }

        public bool isDone {
            get { return true; }
        }

        public void LoadImageIntoTexture(Texture2D texture) {
            if (bytes == null || !texture.LoadImage(bytes))
                Debug.LogError("LoadImageIntoTexture: the download is not an image");
        }

        public void Dispose() {
            bytes = null;
        }
    }
}
