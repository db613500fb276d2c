/*
 * Holds one process-wide plugin. Each registration replaces the previous one, and before any
 * registration GetStandalonePlugin returns null.
 */
namespace Vuplex.WebView.Internal {

    public static class WebPluginFactory {

        public static IWebPlugin GetStandalonePlugin() => _standalonePlugin;

        public static void RegisterStandalonePlugin(IWebPlugin plugin) { _standalonePlugin = plugin; }

        static IWebPlugin _standalonePlugin;
    }
}
