/*
 * Registers the macOS plugin singleton as the standalone web plugin through Unity's load hook,
 * before the first scene loads.
 */
using UnityEngine;

namespace Vuplex.WebView.Internal {

    class MacWebPluginRegistrant {

        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        static void _registerPlugin() {

            WebPluginFactory.RegisterStandalonePlugin(MacWebPlugin.Instance);
        }
    }
}
