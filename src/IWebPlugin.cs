/*
 * Contract for a browser plugin: global settings, data clearing, material creation and the factory
 * for views. StandaloneWebPlugin defines every member except Type and CreateWebView, and
 * WebPluginFactory hands a plugin out as this interface.
 */
using System;
using UnityEngine;

namespace Vuplex.WebView {

    public interface IWebPlugin {

        ICookieManager CookieManager { get; }

        WebPluginType Type { get; }

        void ClearAllData();

        void CreateMaterial(Action<Material> callback);

        IWebView CreateWebView();

        void EnableRemoteDebugging();

        void SetAutoplayEnabled(bool enabled);

        void SetCameraAndMicrophoneEnabled(bool enabled);

        void SetIgnoreCertificateErrors(bool ignore);

        void SetStorageEnabled(bool enabled);

        void SetUserAgent(bool mobile);

        void SetUserAgent(string userAgent);
    }
}
