// Plays the engine's part, then runs a script in a view.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Vuplex.WebView;
using Vuplex.WebView.Internal;

// Imitates Unity's startup by invoking every static non-public method in the plugin assembly that
// is marked to run before scene load. The factory below returns null until something has called
// RegisterStandalonePlugin.
foreach (var method in typeof(IWebView).Assembly.GetTypes().SelectMany(type => type.GetMethods(BindingFlags.Static | BindingFlags.NonPublic))) {
    if (method.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>()?.loadType == RuntimeInitializeLoadType.BeforeSceneLoad) {
        method.Invoke(null, null);
    }
}
var plugin = WebPluginFactory.GetStandalonePlugin();
var webView = plugin.CreateWebView();
await webView.Init(1280, 720);
// With no argument, the default script evaluates in JavaScript to "2, 4, 6".
var script = args.Length > 0 ? args[0] : "[1, 2, 3].map(n => n * 2).join(', ')";
Console.WriteLine($"Plugin: {plugin.Type}, view size: {webView.Size.x}x{webView.Size.y}");
Console.WriteLine($"{script} => {await webView.ExecuteJavaScript(script)}");
