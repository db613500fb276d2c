// A plain stand-in for the Unity engine, with only the members that the project's code calls. It
// renders nothing.
using System;
using System.IO;
using StbImageWriteSharp;

#pragma warning disable 0660, 0661

namespace UnityEngine {

    public class Object {

        /// <summary>
        /// Marks the object destroyed at once, whereas Unity defers the actual destruction until
        /// after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj) { obj._destroyed = true; }

        public static void DontDestroyOnLoad(Object target) { target._keptAcrossScenes = true; }

        public static bool operator ==(Object x, Object y) => _exists(x) == _exists(y) && (!_exists(x) || ReferenceEquals(x, y));

        public static bool operator !=(Object x, Object y) => !(x == y);

        static bool _exists(Object obj) => (object)obj != null && !obj._destroyed && !(obj is Component component && component.gameObject._destroyed);

        internal bool _keptAcrossScenes;
        bool _destroyed;
    }

    public class Component : Object {

        public GameObject gameObject { get; internal set; }
    }

    public class MonoBehaviour : Component {}

    public class GameObject : Object {

        public GameObject(string name = null) { this.name = name; }

        public string name { get; set; }

        public T AddComponent<T>() where T : Component, new() => new T { gameObject = this };
    }

    public struct Vector2 {

        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public float x, y;
    }

    public struct Vector2Int {

        public Vector2Int(int x, int y) { this.x = x; this.y = y; }
        public int x, y;
    }

    public struct Rect {}

    public class Material : Object {}

    public class Texture2D : Object {

        /// <summary>
        /// Allocates exactly width × height × 4 bytes with no mipmap levels, whereas Unity's
        /// default constructor adds a mip chain that GetRawTextureData also returns.
        /// </summary>
        public Texture2D(int width, int height) {
            _width = width;
            _height = height;
            _data = new byte[width * height * 4];
        }

        public byte[] GetRawTextureData() => _data;

        public void LoadRawTextureData(byte[] data) { _data = (byte[])data.Clone(); }

        public byte[] EncodeToPNG() {
            var stream = new MemoryStream();
            new ImageWriter().WritePng(_data, _width, _height, ColorComponents.RedGreenBlueAlpha, stream);
            return stream.ToArray();
        }

        readonly int _width, _height;
        byte[] _data;
    }

    public static class SystemInfo {

        public static Rendering.GraphicsDeviceType graphicsDeviceType { get; internal set; }
    }

    public static class Application {

        public static bool isEditor { get; internal set; }
    }

    public static class Debug {

        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public enum RuntimeInitializeLoadType {
        BeforeSceneLoad
    }

    public class RuntimeInitializeOnLoadMethodAttribute : Attribute {

        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { this.loadType = loadType; }

        public RuntimeInitializeLoadType loadType { get; }
    }
}

namespace UnityEngine.Rendering {

    public enum GraphicsDeviceType {
        Metal,
        OpenGLCore
    }
}
