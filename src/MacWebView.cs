/*
 * Provides the macOS web view as a Unity component that meets IWebView by forwarding each explicit
 * interface member to the StandaloneWebView base it inherits. Events pass both subscribe and
 * unsubscribe to the base events. Properties, methods, arguments, callbacks and returned tasks go
 * through unchanged. Instances come from Instantiate, which the base also reaches through
 * _instantiate. ValidateGraphicsApi checks that Unity is rendering with Metal.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using Vuplex.WebView.Internal;

namespace Vuplex.WebView {
    public class MacWebView : StandaloneWebView, IWebView {

        public WebPluginType PluginType { get; } = WebPluginType.Mac;

        /// <summary>
        /// Adding and removing both go to the base event, so a handler removed through the
        /// interface comes off the same list it was added to.
        /// </summary>
        event EventHandler IWebView.CloseRequested {
            add { base.CloseRequested += value; }
            remove { base.CloseRequested -= value; }
        }

        event EventHandler<ConsoleMessageEventArgs> IWebView.ConsoleMessageLogged {
            add { base.ConsoleMessageLogged += value; }
            remove { base.ConsoleMessageLogged -= value; }
        }

        event EventHandler<FocusedInputFieldChangedEventArgs> IWebView.FocusedInputFieldChanged {
            add { base.FocusedInputFieldChanged += value; }
            remove { base.FocusedInputFieldChanged -= value; }
        }

        event EventHandler<ProgressChangedEventArgs> IWebView.LoadProgressChanged {
            add { base.LoadProgressChanged += value; }
            remove { base.LoadProgressChanged -= value; }
        }

        event EventHandler<EventArgs<string>> IWebView.MessageEmitted {
            add { base.MessageEmitted += value; }
            remove { base.MessageEmitted -= value; }
        }

        event EventHandler IWebView.PageLoadFailed {
            add { base.PageLoadFailed += value; }
            remove { base.PageLoadFailed -= value; }
        }

        event EventHandler<TerminatedEventArgs> IWebView.Terminated {
            add { base.Terminated += value; }
            remove { base.Terminated -= value; }
        }

        event EventHandler<EventArgs<string>> IWebView.TitleChanged {
            add { base.TitleChanged += value; }
            remove { base.TitleChanged -= value; }
        }

        event EventHandler<UrlChangedEventArgs> IWebView.UrlChanged {
            add { base.UrlChanged += value; }
            remove { base.UrlChanged -= value; }
        }

        /// <summary>
        /// Each read calls the base getter, so the value reflects the base at that moment.
        /// </summary>
        bool IWebView.IsDisposed {
            get {
                return base.IsDisposed;
            }
        }

        bool IWebView.IsInitialized {
            get {
                return base.IsInitialized;
            }
        }

        List<string> IWebView.PageLoadScripts {
            get {
                return base.PageLoadScripts;
            }
        }

        Vector2Int IWebView.Size {
            get {
                return base.Size;
            }
        }

        Texture2D IWebView.Texture {
            get {
                return base.Texture;
            }
        }

        string IWebView.Title {
            get {
                return base.Title;
            }
        }

        string IWebView.Url {
            get {
                return base.Url;
            }
        }

        /// <summary>
        /// The normalized point and focus flag reach the base unchanged; no conversion happens
        /// here.
        /// </summary>
        void IWebView.Click(Vector2 normalizedPoint, bool preventStealingFocus) {

            base.Click(normalizedPoint, preventStealingFocus);
        }

        Task<string> IWebView.ExecuteJavaScript(string javaScript) {

            return base.ExecuteJavaScript(javaScript);
        }

        /// <summary>
        /// Returns the base task itself, so awaiting through the interface waits on the same
        /// initialization and sees its exceptions.
        /// </summary>
        Task IWebView.Init(int width, int height) {

            return base.Init(width, height);
        }

        Vector2Int IWebView.NormalizedToPoint(Vector2 normalizedPoint) {

            return base.NormalizedToPoint(normalizedPoint);
        }

        Vector2 IWebView.PointToNormalized(int xInPixels, int yInPixels) {

            return base.PointToNormalized(xInPixels, yInPixels);
        }

        void IWebView.Scroll(Vector2 normalizedScrollDelta) {

            base.Scroll(normalizedScrollDelta);
        }

        Task IWebView.WaitForNextPageLoadToFinish() {

            return base.WaitForNextPageLoadToFinish();
        }

        void IWebView.Blur() {

            base.Blur();
        }

        void IWebView.CanGoBack(Action<bool> callback) {

            base.CanGoBack(callback);
        }

        void IWebView.CanGoForward(Action<bool> callback) {

            base.CanGoForward(callback);
        }

        void IWebView.CaptureScreenshot(Action<byte[]> callback) {

            base.CaptureScreenshot(callback);
        }

        /// <summary>
        /// Lets the base class create more views of this platform's type without naming it; both
        /// creation paths end in Instantiate.
        /// </summary>
        protected override StandaloneWebView _instantiate() {

            return Instantiate();
        }

        public static MacWebView Instantiate() {

            // Each call makes a new GameObject with Unity's default name that holds one new
            // MacWebView. Unlike the plugin singleton, it is not marked to survive scene loads
            // here.
            return new GameObject().AddComponent<MacWebView>();
        }

        void IWebView.DisableViewUpdates() {

            base.DisableViewUpdates();
        }

        void IWebView.EnableViewUpdates() {

            base.EnableViewUpdates();
        }

        void IWebView.Focus() {

            base.Focus();
        }

        void IWebView.GetRawTextureData(Action<byte[]> callback) {
            base.GetRawTextureData(callback);
        }

        void IWebView.HandleKeyboardInput(string key) {

            base.HandleKeyboardInput(key);
        }

        /// <summary>
        /// Hands a caller-supplied texture and size to the base; the overload below also passes a
        /// separate video texture.
        /// </summary>
        void IWebView.Init(Texture2D texture, float width, float height) {

            base.Init(texture, width, height);
        }

        void IWebView.Init(Texture2D texture, float width, float height, Texture2D videoTexture) {

            base.Init(texture, width, height, videoTexture);
        }

        float IWebView.Resolution {
            get {
                return base.Resolution;
            }
        }

        /// <summary>
        /// The value set here goes to the base, and the Resolution property above reads it back
        /// from the base.
        /// </summary>
        void IWebView.SetResolution(float pixelsPerUnityUnit) {

            base.SetResolution(pixelsPerUnityUnit);
        }

        Vector2 IWebView.SizeInPixels {
            get {
                return base.SizeInPixels;
            }
        }

        event EventHandler<EventArgs<Rect>> IWebView.VideoRectChanged {
            add { base.VideoRectChanged += value; }
            remove { base.VideoRectChanged -= value; }
        }

        Texture2D IWebView.VideoTexture {
            get {
                return base.VideoTexture;
            }
        }

        /// <summary>
        /// Returns true only when Unity's active graphics device is Metal; any other device type
        /// logs an error and returns false. MacWebPlugin.OnValidate calls this check.
        /// </summary>
        public static bool ValidateGraphicsApi() {
            bool graphicsApiIsSupported = SystemInfo.graphicsDeviceType == UnityEngine.Rendering.GraphicsDeviceType.Metal;
            if (!graphicsApiIsSupported) {
                var message = "Unsupported graphics API: 3D WebView for macOS requires Metal.";
                // Only editor runs get the extra Player Settings hint; player builds log the
                // shorter message.
                if (Application.isEditor) {
                    message += " Please go to Player Settings and enable \"Metal Editor Support\".";
                }
                WebViewLogger.LogError(message, true);
            }
            return graphicsApiIsSupported;
        }
    }
}
