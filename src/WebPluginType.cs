/*
 * Lists the plugin kinds; Mac is the only one and is what MacWebView reports.
 */
namespace Vuplex.WebView {

    public enum WebPluginType {
        Mac
    }
}
