/*
 * xUnit tests that register the plugin through its private registration method and then act as the
 * native engine. They call the Handle methods on the view cast to StandaloneWebView and read its
 * _browser and the static BrowserSettings. BrowserSettings, SystemInfo, Application, the console's
 * error writer and the factory are process-wide, so a value one test sets is seen by later tests;
 * xUnit runs the tests of one class one after another.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using static NativeBrowser.BrowserSettings;
using UnityEngine;
using UnityEngine.Rendering;
using Vuplex.WebView.Internal;
using Xunit;

namespace Vuplex.WebView.Tests {

    public class WebViewTests {

        /// <summary>
        /// Invokes only MacWebPluginRegistrant's _registerPlugin, instead of Program's scan for
        /// startup methods, then reads the plugin it registered from the factory.
        /// </summary>
        static IWebPlugin _startUp() {
            typeof(MacWebPluginRegistrant).GetMethod("_registerPlugin", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            return WebPluginFactory.GetStandalonePlugin();
        }

        /// <summary>
        /// Returns the same object twice, typed as the interface and as StandaloneWebView, so tests
        /// can drive the engine-side Handle methods.
        /// </summary>
        static async Task<(IWebView, StandaloneWebView)> _createView() {
            var webView = _startUp().CreateWebView();
            await webView.Init(200, 100);
            return (webView, (StandaloneWebView)webView);
        }

        [Fact]
        public void StartUpRegistersTheOnePluginThatCreatesMacViews() {
            var plugin = _startUp();
            Assert.Same(MacWebPlugin.Instance, plugin);
            Assert.Equal(WebPluginType.Mac, Assert.IsType<MacWebView>(plugin.CreateWebView()).PluginType);
            Assert.True(MacWebPlugin.Instance.gameObject._keptAcrossScenes && MacWebPlugin.Instance.gameObject.name == "MacWebPlugin");
            GameObject.Destroy(MacWebPlugin.Instance.gameObject);
            Assert.NotSame(plugin, MacWebPlugin.Instance);
        }

        [Fact]
        public void SettingsReachTheBrowserEngine() {
            var plugin = _startUp();
            plugin.EnableRemoteDebugging();
            plugin.SetAutoplayEnabled(true);
            plugin.SetCameraAndMicrophoneEnabled(true);
            plugin.SetIgnoreCertificateErrors(true);
            plugin.SetStorageEnabled(true);
            plugin.SetUserAgent(true);
            plugin.SetUserAgent("Agent");
            SavedData["cookie"] = "1";
            plugin.ClearAllData();
            Assert.True(RemoteDebuggingEnabled && AutoplayEnabled && CameraAndMicrophoneEnabled
                && IgnoreCertificateErrors && StorageEnabled && MobileUserAgent
                && UserAgent == "Agent" && SavedData.Count == 0);
        }

        [Fact]
        public void GraphicsApiMustBeMetalAndTheEditorGetsAHint() {
            var errors = new StringWriter();
            Console.SetError(errors);
            // The test expects true while the stub's graphicsDeviceType still holds its default,
            // Metal, which is the enum's first value.
            Assert.True(MacWebView.ValidateGraphicsApi());
            SystemInfo.graphicsDeviceType = GraphicsDeviceType.OpenGLCore;
            Assert.False(MacWebView.ValidateGraphicsApi());
            Application.isEditor = true;
            MacWebView.ValidateGraphicsApi();
            (SystemInfo.graphicsDeviceType, Application.isEditor) = (GraphicsDeviceType.Metal, false);
            // The captured errors must contain a line ending in "Metal." directly followed by one
            // that starts with "Unsupported" and mentions Player Settings.
            Assert.Matches(@"Metal\.\nUnsupported.*Player Settings", errors.ToString());
        }

        [Fact]
        public async Task InitSizesTheView() {
            var (webView, _) = await _createView();
            Assert.Equal(200 * 100 * 4, webView.Texture.GetRawTextureData().Length);
            var texture = new Texture2D(1, 1);
            webView.SetResolution(1000);
            // 0.6 and 0.3 units at 1000 pixels per unit give 600 by 300, while Texture becomes the
            // 1 by 1 texture passed in.
            webView.Init(texture, 0.6f, 0.3f);
            Assert.True(webView.IsInitialized && webView.Texture == texture);
            Assert.Equal(new Vector2(600, 300), webView.SizeInPixels);
        }

        [Fact]
        public async Task PageLoadsRunTheirScriptsAndEndTheWait() {
            var (webView, engine) = await _createView();
            string url = null;
            // Added and then removed, so TitleChanged must not reach it; a call would fail the
            // test.
            EventHandler<EventArgs<string>> removed = (sender, e) => Assert.Fail("removed");
            webView.UrlChanged += (sender, e) => url = e.Url;
            webView.TitleChanged += removed;
            webView.TitleChanged -= removed;
            engine.HandleUrlChanged("https://a.com/");
            engine.HandleTitleChanged("Home");
            webView.PageLoadScripts.Add("var loads = (typeof loads == 'number' ? loads : 0) + 1");
            var load = webView.WaitForNextPageLoadToFinish();
            engine.HandleLoadProgressChanged(1);
            await load;
            load = webView.WaitForNextPageLoadToFinish();
            // This wait got a fresh task because the finished load cleared the first one, so the
            // failure faults only this one.
            engine.HandlePageLoadFailed();
            await Assert.ThrowsAsync<Exception>(() => load);
            Assert.Equal(("https://a.com/", "https://a.com/", "Home"), (url, webView.Url, webView.Title));
            engine.HandleLoadProgressChanged(1);
            // The script ran on the two finished loads but not on the failed one, so loads is 2.
            Assert.Equal("2", await webView.ExecuteJavaScript("loads"));
            GameObject.Destroy(engine.gameObject);
            // Destroying the GameObject is enough, because the stub's == also treats components of
            // a destroyed GameObject as gone.
            Assert.True(webView.IsDisposed);
        }

        [Fact]
        public async Task ClicksAndHistoryQueriesReachTheEngine() {
            var (webView, engine) = await _createView();
            webView.Click(new Vector2(0.25f, 0.5f), true);
            var browser = engine._browser;
            // 0.25 × 200 and 0.5 × 100 give (50, 50), and preventStealingFocus left focus off.
            Assert.Equal((new Vector2Int(50, 50), false), (browser.ClickedPoint, browser.Focused));
            webView.Click(new Vector2(0.25f, 0.5f), false);
            Assert.True(browser.Focused);
            browser.CanGoBack = true;
            // Assert.True serves as the callback and runs before CanGoBack returns.
            webView.CanGoBack(Assert.True);
            webView.CanGoForward(Assert.False);
        }

        [Fact]
        public async Task FramesReachTheTextureOnlyWhileUpdatesAreEnabled() {
            var (webView, engine) = await _createView();
            var frame = new byte[200 * 100 * 4];
            // One non-zero byte tells a loaded frame apart from the new texture's all-zero data.
            frame[0] = 255;
            webView.DisableViewUpdates();
            engine.HandleFrame(frame);
            webView.GetRawTextureData(pixels => Assert.Equal(0, pixels.Max()));
            webView.EnableViewUpdates();
            engine.HandleFrame(frame);
            webView.GetRawTextureData(pixels => Assert.Equal(frame, pixels));
            // These are the first four bytes of the PNG file signature.
            webView.CaptureScreenshot(png => Assert.Equal(new byte[] { 137, 80, 78, 71 }, png[..4]));
        }
    }
}
