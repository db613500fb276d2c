// A plain stand-in for the native browser engine: it keeps what a view sends it, holds the answers
// that a run sets and runs JavaScript with Jint. It draws and loads nothing.
using System.Collections.Generic;
using UnityEngine;

namespace NativeBrowser {

    public class BrowserView {

        public string Evaluate(string script) => _engine.Evaluate(script).ToString();

        public Vector2Int ClickedPoint, ScrollDelta;
        public bool CanGoBack, CanGoForward, Focused;
        public readonly List<string> Keys = new List<string>();
        readonly Jint.Engine _engine = new Jint.Engine();
    }

    public static class BrowserSettings {

        public static bool AutoplayEnabled, CameraAndMicrophoneEnabled, IgnoreCertificateErrors, MobileUserAgent, RemoteDebuggingEnabled, StorageEnabled;
        public static string UserAgent;
        public static readonly Dictionary<string, string> SavedData = new Dictionary<string, string>();
    }
}
