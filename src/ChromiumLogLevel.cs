/*
 * Ordered log levels, Verbose (0) through Disabled (5), so later members compare higher.
 */
namespace Vuplex.WebView {
    public enum ChromiumLogLevel {
        Verbose,
        Info,
        Warning,
        Error,
        Fatal,
        Disabled
    }
}
