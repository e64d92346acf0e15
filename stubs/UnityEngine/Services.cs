// Stand-in for the Unity engine's services (UnityEngine): resources, JSON, the log, the
// application, random numbers, the activity indicator, downloads, textures, sprites and the
// camera. What a player would see is printed.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; }

        public TextAsset(string text)
        {
            this.text = text;
        }

        public override string ToString()
        {
            return text;
        }
    }

    /// <summary>
    /// Text files in the Resources folder beside the program, and the prefabs and sprites that
    /// the start registers. The same path gives the same object each time.
    /// </summary>
    public static class Resources
    {
        private static Dictionary<string, Object> Assets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            if (!Assets.TryGetValue(path, out var asset))
            {
                var folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
                var files = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*") : new string[0];
                if (files.Length == 0)
                {
                    return null;
                }
                asset = Assets[path] = new TextAsset(File.ReadAllText(files[0])) { name = Path.GetFileName(path) };
            }
            return asset;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }

        /// <summary>
        /// For the start (not engine API): an asset under its path. A registered object is no
        /// longer part of the scene.
        /// </summary>
        public static void Register(string path, Object asset)
        {
            Assets[path] = asset;
            if (asset is GameObject prefab)
            {
                foreach (var go in prefab.Tree())
                {
                    go.IsAsset = true;
                    Engine.Scene.Remove(go);
                }
            }
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("WARNING " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("ERROR " + message);
        }
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        IPhonePlayer,
        Android
    }

    public static class Application
    {
        /// <summary>
        /// The PERSISTENT_DATA_PATH setting, else the current directory.
        /// </summary>
        public static string persistentDataPath
        {
            get { return Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Directory.GetCurrentDirectory(); }
        }

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("[open url] " + url);
        }
    }

    public static class Random
    {
        private static readonly System.Random Numbers = new System.Random();

        /// <summary>
        /// From the lower bound up to the upper one, exclusive, whichever order they come in.
        /// </summary>
        public static int Range(int min, int max)
        {
            return min == max ? min : Numbers.Next(Math.Min(min, max), Math.Max(min, max));
        }
    }

    public enum AndroidActivityIndicatorStyle
    {
        Small
    }

    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style)
        {
        }

        public static void StartActivityIndicator()
        {
            Console.WriteLine("[loading indicator on]");
        }

        public static void StopActivityIndicator()
        {
            Console.WriteLine("[loading indicator off]");
        }
    }

    /// <summary>
    /// Downloads a file: URL, or an http: URL on this machine, in the background.
    /// </summary>
    public class WWW : IDisposable
    {
        private static readonly HttpClient Http = new HttpClient();
        private readonly Task<byte[]> _download;

        /// <summary>
        /// A file: URL is read before it returns; a file that cannot be read fails the download.
        /// </summary>
        public WWW(string url)
        {
            if (url.StartsWith("file:"))
            {
                var read = new Task<byte[]>(() => File.ReadAllBytes(new Uri(url).LocalPath));
                read.RunSynchronously();
                _download = read;
            }
            else
            {
                _download = Http.GetByteArrayAsync(url);
            }
        }

        public bool isDone
        {
            get { return _download.IsCompleted; }
        }

        /// <summary>
        /// Why the download failed, or null.
        /// </summary>
        public string error
        {
            get { return _download.IsFaulted ? _download.Exception.InnerException.Message : null; }
        }

        /// <summary>
        /// The image's size is read from its PNG header.
        /// </summary>
        public Texture2D texture
        {
            get
            {
                var bytes = _download.Result;
                return new Texture2D(BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(20)));
            }
        }

        public void Dispose()
        {
        }
    }

    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public float pixelsPerUnit { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit, name = texture.name };
        }
    }

    /// <summary>
    /// Nothing is rendered: the start's coordinates are world units already.
    /// </summary>
    public class Camera : Component
    {
        public static Camera main
        {
            get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }
    }
}
