/*
 * Holds an empty static startup hook that Unity invokes automatically.
 */
using UnityEngine;

namespace Vuplex.WebView.Internal {
    class AndroidGeckoWebPluginRegistrant {

        /// <summary>
        /// Unity calls this before the first scene loads; the body does nothing.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        private static void _registerPlugin() {}
    }
}
