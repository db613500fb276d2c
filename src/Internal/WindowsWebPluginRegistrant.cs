/*
 * Holds a static method Unity invokes before the first scene loads; its body does nothing.
 */
namespace Vuplex.WebView.Internal {

    using UnityEngine;

    internal class WindowsWebPluginRegistrant {

        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        private static void _registerPlugin() {
        }
    }
}
