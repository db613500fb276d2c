/*
 * Implements a web view over NativeBrowser's BrowserView. Input and query calls write to or read
 * from _browser, while the public Handle methods are where the engine side reports frames, loads,
 * titles and other changes; they update the view's state and raise the matching events. Init must
 * run first, because it creates both _browser and Texture, which nearly every other member uses.
 * WaitForNextPageLoadToFinish, HandleLoadProgressChanged and HandlePageLoadFailed share one
 * pending TaskCompletionSource in _pageLoad.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NativeBrowser;
using UnityEngine;

namespace Vuplex.WebView {

    public abstract class StandaloneWebView : MonoBehaviour {

        public event EventHandler CloseRequested;

        public event EventHandler<ConsoleMessageEventArgs> ConsoleMessageLogged;

        public event EventHandler<FocusedInputFieldChangedEventArgs> FocusedInputFieldChanged;

        public event EventHandler<ProgressChangedEventArgs> LoadProgressChanged;

        public event EventHandler<EventArgs<string>> MessageEmitted;

        public event EventHandler PageLoadFailed;

        public event EventHandler<TerminatedEventArgs> Terminated;

        public event EventHandler<EventArgs<string>> TitleChanged;

        public event EventHandler<UrlChangedEventArgs> UrlChanged;

        public event EventHandler<EventArgs<Rect>> VideoRectChanged;

        /// <summary>
        /// Relies on UnityEngine.Object's overloaded ==, so this becomes true once the component or
        /// its GameObject is destroyed.
        /// </summary>
        public bool IsDisposed => this == null;

        public bool IsInitialized { get; private set; }

        public List<string> PageLoadScripts { get; } = new List<string>();

        /// <summary>
        /// Pixels per Unity unit; only the texture overloads of Init read it, so it must be set
        /// before they are called.
        /// </summary>
        public float Resolution { get; private set; } = 1;

        public Vector2Int Size { get; private set; }

        public Vector2 SizeInPixels => new Vector2(Size.x, Size.y);

        public Texture2D Texture { get; private set; }

        public string Title { get; private set; }

        public string Url { get; private set; }

        public Texture2D VideoTexture { get; private set; }

        public void Blur() { _browser.Focused = false; }

        public void CanGoBack(Action<bool> callback) { callback(_browser.CanGoBack); }

        public void CanGoForward(Action<bool> callback) { callback(_browser.CanGoForward); }

        public void CaptureScreenshot(Action<byte[]> callback) { callback(Texture.EncodeToPNG()); }

        /// <summary>
        /// The |= lets a click give focus but never take it away, so with preventStealingFocus true
        /// the focus stays as it was. On a 200 by 100 view, (0.25, 0.5) becomes the point (50, 50).
        /// </summary>
        public void Click(Vector2 normalizedPoint, bool preventStealingFocus) {
            _browser.ClickedPoint = NormalizedToPoint(normalizedPoint);
            _browser.Focused |= !preventStealingFocus;
        }

        public void DisableViewUpdates() { _viewUpdatesDisabled = true; }

        public void EnableViewUpdates() { _viewUpdatesDisabled = false; }

        public Task<string> ExecuteJavaScript(string javaScript) => Task.FromResult(_browser.Evaluate(javaScript));

        public void Focus() { _browser.Focused = true; }

        public void GetRawTextureData(Action<byte[]> callback) { callback(Texture.GetRawTextureData()); }

        public void HandleCloseRequested() { CloseRequested?.Invoke(this, EventArgs.Empty); }

        public void HandleConsoleMessageLogged(string message) { ConsoleMessageLogged?.Invoke(this, new ConsoleMessageEventArgs(message)); }

        public void HandleFocusedInputFieldChanged(string type) { FocusedInputFieldChanged?.Invoke(this, new FocusedInputFieldChangedEventArgs(type)); }

        /// <summary>
        /// Frames that arrive while updates are disabled are dropped rather than queued, so the
        /// texture keeps the last frame loaded before.
        /// </summary>
        public void HandleFrame(byte[] pixels) {
            if (!_viewUpdatesDisabled) {
                Texture.LoadRawTextureData(pixels);
            }
        }

        public void HandleKeyboardInput(string key) { _browser.Keys.Add(key); }

        /// <summary>
        /// A progress of 1 or more counts as a finished load. The page-load scripts run first, then
        /// the pending wait completes and _pageLoad is cleared. The next wait therefore gets a
        /// fresh task, and SetResult is never called twice on one source.
        /// </summary>
        public void HandleLoadProgressChanged(float progress) {
            LoadProgressChanged?.Invoke(this, new ProgressChangedEventArgs(progress));
            if (progress >= 1) {
                PageLoadScripts.ForEach(script => _browser.Evaluate(script));
                _pageLoad?.SetResult();
                _pageLoad = null;
            }
        }

        public void HandleMessageEmitted(string message) { MessageEmitted?.Invoke(this, new EventArgs<string>(message)); }

        /// <summary>
        /// Faults a pending wait with a plain Exception; with nothing waiting, only the event is
        /// raised. Page-load scripts don't run on failure.
        /// </summary>
        public void HandlePageLoadFailed() {
            PageLoadFailed?.Invoke(this, EventArgs.Empty);
            _pageLoad?.SetException(new Exception("The page failed to load."));
            _pageLoad = null;
        }

        public void HandleTerminated(string reason) { Terminated?.Invoke(this, new TerminatedEventArgs(reason)); }

        public void HandleTitleChanged(string title) {
            Title = title;
            TitleChanged?.Invoke(this, new EventArgs<string>(title));
        }

        public void HandleUrlChanged(string url) {
            Url = url;
            UrlChanged?.Invoke(this, new UrlChangedEventArgs(url));
        }

        public void HandleVideoRectChanged(Rect rect) { VideoRectChanged?.Invoke(this, new EventArgs<Rect>(rect)); }

        /// <summary>
        /// Each call creates a new BrowserView and texture, so calling Init again discards the old
        /// browser's state.
        /// </summary>
        public Task Init(int width, int height) {
            Size = new Vector2Int(width, height);
            Texture = new Texture2D(width, height);
            _browser = new BrowserView();
            IsInitialized = true;
            return Task.CompletedTask;
        }

        public void Init(Texture2D texture, float width, float height) { Init(texture, width, height, null); }

        /// <summary>
        /// The size is units times Resolution, rounded by Math.Round with its default ties-to-even,
        /// so a width of 0.6 at Resolution 1000 gives 600. The caller's texture then replaces the
        /// one the inner Init made, so its dimensions need not match Size.
        /// </summary>
        public void Init(Texture2D texture, float width, float height, Texture2D videoTexture) {
            Init((int)Math.Round(width * Resolution), (int)Math.Round(height * Resolution));
            Texture = texture;
            VideoTexture = videoTexture;
        }

        public Vector2Int NormalizedToPoint(Vector2 normalizedPoint) => new Vector2Int((int)Math.Round(normalizedPoint.x * Size.x), (int)Math.Round(normalizedPoint.y * Size.y));

        public Vector2 PointToNormalized(int xInPixels, int yInPixels) => new Vector2((float)xInPixels / Size.x, (float)yInPixels / Size.y);

        /// <summary>
        /// The delta is scaled like a point and replaces any earlier delta rather than adding to
        /// it: (0, 0.1) on a 200 by 100 view gives (0, 10).
        /// </summary>
        public void Scroll(Vector2 normalizedScrollDelta) { _browser.ScrollDelta = NormalizedToPoint(normalizedScrollDelta); }

        public void SetResolution(float pixelsPerUnityUnit) { Resolution = pixelsPerUnityUnit; }

        /// <summary>
        /// Reuses a pending source, so several waits before the same load share one task.
        /// Continuations run asynchronously, so awaiting code doesn't run inside the Handle method
        /// that completes the task.
        /// </summary>
        public Task WaitForNextPageLoadToFinish() => (_pageLoad ??= new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously)).Task;

        protected abstract StandaloneWebView _instantiate();

        internal BrowserView _browser;
        TaskCompletionSource _pageLoad;
        bool _viewUpdatesDisabled;
    }
}
