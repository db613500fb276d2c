/*
 * Supplies the macOS web plugin as a lazily created singleton component. The component creates
 * MacWebView instances and forwards each IWebPlugin member to the inherited standalone plugin
 * member of the same name. The singleton sits on its own GameObject, which is kept across scene
 * loads, so repeated Instance reads return the same component until it is destroyed.
 */
using System;
using UnityEngine;

namespace Vuplex.WebView {

    class MacWebPlugin : StandaloneWebPlugin, IWebPlugin {

        public static MacWebPlugin Instance {
            get {
                // Because this is a Unity component, the overloaded == also treats a destroyed
                // instance as null, so a destroyed singleton is replaced by a fresh GameObject and
                // component.
                if (_instance == null) {
                    _instance = new GameObject("MacWebPlugin").AddComponent<MacWebPlugin>();
                    GameObject.DontDestroyOnLoad(_instance.gameObject);
                }
                return _instance;
            }
        }

        public IWebView CreateWebView() {

            return MacWebView.Instantiate();
        }

        /// <summary>
        /// Unity calls OnValidate in the editor when the component loads or its values change, so a
        /// non-Metal graphics setup is reported while still editing.
        /// </summary>
        void OnValidate() {
            MacWebView.ValidateGraphicsApi();
        }

        ICookieManager IWebPlugin.CookieManager {
            get {
                return CookieManager;
            }
        }

        public WebPluginType Type { get; } = WebPluginType.Mac;

        /// <summary>
        /// These explicit interface members only delegate; any behavior lives in the inherited
        /// members.
        /// </summary>
        void IWebPlugin.ClearAllData() {
            ClearAllData();
        }

        void IWebPlugin.CreateMaterial(Action<Material> callback) {
            CreateMaterial(callback);
        }

        void IWebPlugin.EnableRemoteDebugging() {
            EnableRemoteDebugging();
        }

        void IWebPlugin.SetAutoplayEnabled(bool enabled) {
            SetAutoplayEnabled(enabled);
        }

        void IWebPlugin.SetCameraAndMicrophoneEnabled(bool enabled) {
            SetCameraAndMicrophoneEnabled(enabled);
        }

        void IWebPlugin.SetIgnoreCertificateErrors(bool ignore) {
            SetIgnoreCertificateErrors(ignore);
        }

        void IWebPlugin.SetStorageEnabled(bool enabled) {
            SetStorageEnabled(enabled);
        }

        void IWebPlugin.SetUserAgent(bool mobile) {
            SetUserAgent(mobile);
        }

        void IWebPlugin.SetUserAgent(string userAgent) {
            SetUserAgent(userAgent);
        }

        static MacWebPlugin _instance;
    }
}
