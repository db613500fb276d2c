/*
 * Sends an error to Unity's Debug.LogError only when enableLogging is true; otherwise the message
 * is dropped.
 */
using UnityEngine;

namespace Vuplex.WebView.Internal {

    public static class WebViewLogger {

        public static void LogError(string message, bool enableLogging) {
            if (enableLogging) {
                Debug.LogError(message);
            }
        }
    }
}
