/*
 * Contract for one browser view: events that report page state, properties read after Init, and
 * calls for input, navigation queries and scripts. Init must run before the rest, because
 * StandaloneWebView creates its browser and texture there. Points are passed normalized, from 0 to
 * 1 on each axis, and are turned into pixels against Size. The callback methods in
 * StandaloneWebView call back at once, before they return.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace Vuplex.WebView {

    public interface IWebView {

        event EventHandler CloseRequested;

        event EventHandler<ConsoleMessageEventArgs> ConsoleMessageLogged;

        event EventHandler<FocusedInputFieldChangedEventArgs> FocusedInputFieldChanged;

        event EventHandler<ProgressChangedEventArgs> LoadProgressChanged;

        event EventHandler<EventArgs<string>> MessageEmitted;

        event EventHandler PageLoadFailed;

        event EventHandler<TerminatedEventArgs> Terminated;

        event EventHandler<EventArgs<string>> TitleChanged;

        event EventHandler<UrlChangedEventArgs> UrlChanged;

        event EventHandler<EventArgs<Rect>> VideoRectChanged;

        bool IsDisposed { get; }

        bool IsInitialized { get; }

        List<string> PageLoadScripts { get; }

        WebPluginType PluginType { get; }

        float Resolution { get; }

        Vector2Int Size { get; }

        Vector2 SizeInPixels { get; }

        Texture2D Texture { get; }

        string Title { get; }

        string Url { get; }

        Texture2D VideoTexture { get; }

        void Blur();

        void CanGoBack(Action<bool> callback);

        void CanGoForward(Action<bool> callback);

        void CaptureScreenshot(Action<byte[]> callback);

        void Click(Vector2 normalizedPoint, bool preventStealingFocus);

        void DisableViewUpdates();

        void EnableViewUpdates();

        Task<string> ExecuteJavaScript(string javaScript);

        void Focus();

        void GetRawTextureData(Action<byte[]> callback);

        void HandleKeyboardInput(string key);

        /// <summary>
        /// Takes the size in pixels, whereas the texture overloads take it in Unity units and
        /// multiply it by Resolution first.
        /// </summary>
        Task Init(int width, int height);

        void Init(Texture2D texture, float width, float height);

        void Init(Texture2D texture, float width, float height, Texture2D videoTexture);

        Vector2Int NormalizedToPoint(Vector2 normalizedPoint);

        Vector2 PointToNormalized(int xInPixels, int yInPixels);

        void Scroll(Vector2 normalizedScrollDelta);

        void SetResolution(float pixelsPerUnityUnit);

        /// <summary>
        /// Completes on the next finished load and faults if that load fails; loads that finished
        /// earlier don't count.
        /// </summary>
        Task WaitForNextPageLoadToFinish();
    }
}
