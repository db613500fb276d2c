/*
 * Forwards each plugin setting to static fields of NativeBrowser's BrowserSettings, so every view
 * in the process shares them and a later call overwrites an earlier one. The two SetUserAgent
 * overloads write separate fields, so setting one leaves the other as it was.
 */
using System;
using NativeBrowser;
using UnityEngine;

namespace Vuplex.WebView {

    public class StandaloneWebPlugin : MonoBehaviour {

        public ICookieManager CookieManager { get; } = new StandaloneCookieManager();

        public void ClearAllData() { BrowserSettings.SavedData.Clear(); }

        /// <summary>
        /// Calls back synchronously with a new, empty Material.
        /// </summary>
        public void CreateMaterial(Action<Material> callback) { callback(new Material()); }

        public void EnableRemoteDebugging() { BrowserSettings.RemoteDebuggingEnabled = true; }

        public void SetAutoplayEnabled(bool enabled) { BrowserSettings.AutoplayEnabled = enabled; }

        public void SetCameraAndMicrophoneEnabled(bool enabled) { BrowserSettings.CameraAndMicrophoneEnabled = enabled; }

        public void SetIgnoreCertificateErrors(bool ignore) { BrowserSettings.IgnoreCertificateErrors = ignore; }

        public void SetStorageEnabled(bool enabled) { BrowserSettings.StorageEnabled = enabled; }

        public void SetUserAgent(bool mobile) { BrowserSettings.MobileUserAgent = mobile; }

        public void SetUserAgent(string userAgent) { BrowserSettings.UserAgent = userAgent; }

        class StandaloneCookieManager : ICookieManager {}
    }
}
