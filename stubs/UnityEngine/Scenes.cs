// Stand-in for the Unity engine's scene manager, asset bundles and WWW. A scene load destroys
// the root objects not kept by DontDestroyOnLoad, makes the scene active and raises sceneLoaded;
// engine scenes are not written, so a scene holds nothing but what code puts in it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public static class SceneManager
    {
        private static Scene _active = new Scene { name = "" };

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return _active;
        }

        /// <summary>Marks a scene active without a load (what the engine's start scene is).</summary>
        public static void SetActiveSceneName(string name)
        {
            _active = new Scene { name = name };
        }

        internal static void ResetScenes()
        {
            _active = new Scene { name = "" };
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject go in GameObject.LiveObjects())
                    if (go.transform.parent == null && !go._keepOnLoad)
                        EngineLoop.DestroyNow(go);
            }
            // The loaded scene becomes active even for an Additive load in this stub, unlike
            // Unity, which keeps the current active scene then.
            _active = new Scene { name = sceneName };
            if (sceneLoaded != null)
                sceneLoaded(_active, mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return LoadSceneAsync(sceneName, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            // The load is finished before this returns in this stub, unlike Unity, which loads
            // over later frames.
            LoadScene(sceneName, mode);
            AsyncOperation op = new AsyncOperation();
            op._isDone = true;
            return op;
        }
    }
}

namespace UnityEngine
{
    /// <summary>
    /// A bundle file holds prefab and ScriptableObject descriptions by asset name, as one JSON
    /// object; this project ships no bundles.
    /// </summary>
    public class AssetBundle : Object
    {
        private readonly Dictionary<string, string> _assets = new Dictionary<string, string>();

        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            AssetBundle b = new AssetBundle();
            b.name = Path.GetFileName(path);
            using (System.Text.Json.JsonDocument doc = System.Text.Json.JsonDocument.Parse(File.ReadAllText(path)))
                foreach (System.Text.Json.JsonProperty p in doc.RootElement.EnumerateObject())
                    b._assets[p.Name] = p.Value.GetRawText();
            return b;
        }

        public Object LoadAsset(string assetName, Type type)
        {
            string json;
            if (!_assets.TryGetValue(Path.GetFileNameWithoutExtension(assetName), out json))
                return null;
            Object o = Resources.FromJson(assetName, json);
            if (o is GameObject && typeof(Component).IsAssignableFrom(type))
                return ((GameObject)o).GetComponent(type);
            return type.IsInstanceOfType(o) ? o : null;
        }

        public Object LoadAsset(string assetName)
        {
            return LoadAsset(assetName, typeof(Object));
        }

        public AssetBundleRequest LoadAssetAsync(string assetName)
        {
            AssetBundleRequest r = new AssetBundleRequest();
            r._asset = LoadAsset(assetName, typeof(Object));
            r._isDone = true;
            return r;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            // The argument is ignored in this stub, unlike Unity, where true also destroys assets
            // already loaded from the bundle.
            _assets.Clear();
            _destroyed = true;
        }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        internal Object _asset;

        public Object asset
        {
            get { return _asset; }
        }
    }

    /// <summary>Fetches a URL (http or file) in the background; yield it to wait.</summary>
    public class WWW : CustomYieldInstruction
    {
        private readonly Task<byte[]> _task;

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, byte[] postData)
        {
            _task = Fetch(url, postData);
        }

        private static async Task<byte[]> Fetch(string url, byte[] postData)
        {
            if (url.StartsWith("file://"))
                return File.ReadAllBytes(new Uri(url).LocalPath);
            using (HttpClient client = new HttpClient())
            {
                HttpResponseMessage r = postData == null ? await client.GetAsync(url) : await client.PostAsync(url, new ByteArrayContent(postData));
                r.EnsureSuccessStatusCode();
                return await r.Content.ReadAsByteArrayAsync();
            }
        }

        public override bool keepWaiting
        {
            get { return !_task.IsCompleted; }
        }

        public bool isDone
        {
            get { return _task.IsCompleted; }
        }

        public string error
        {
            get { return _task.IsFaulted ? _task.Exception.GetBaseException().Message : null; }
        }

        public byte[] bytes
        {
            get { return _task.IsCompleted && !_task.IsFaulted ? _task.Result : new byte[0]; }
        }

        public AssetBundle assetBundle
        {
            get
            {
                string tmp = Path.GetTempFileName();
                File.WriteAllBytes(tmp, bytes);
                return AssetBundle.LoadFromFile(tmp);
            }
        }
    }
}
