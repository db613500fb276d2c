/*
 * Declares a class whose OnInit method has an empty body and does nothing.
 */
namespace Vuplex.WebView {

    class CanvasWebViewPrefab {
        void OnInit() {}
    }
}
