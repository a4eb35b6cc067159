// Stand-in for the Unity engine: Resources, AssetBundle and their async requests. Assets are read
// from the Resources folder beside the assembly (an AssetBundle is a zip of the same files):
// .prefab is a JSON object tree (see Prefab), .bytes and .txt load as TextAsset, .png as a blank
// Sprite of the image's size, .anim as an AnimationClip. See README.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string[] ms_extensions = { ".prefab", ".bytes", ".txt", ".png", ".anim" };
        static Dictionary<string, Object> ms_loaded = new Dictionary<string, Object>();

        static string root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        /// <summary>
        /// Reads one asset file: the template of a prefab, a TextAsset, a Sprite or an AnimationClip.
        /// </summary>
        internal static Object readAsset(string fileName, byte[] bytes)
        {
            string ext = Path.GetExtension(fileName).ToLowerInvariant();
            string name = Path.GetFileNameWithoutExtension(fileName);
            Object asset;
            switch (ext)
            {
                case ".prefab":
                    asset = Prefab.read(System.Text.Encoding.UTF8.GetString(bytes));
                    break;
                case ".png":
                    int w = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
                    int h = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
                    asset = new Sprite { rect = new Rect(0, 0, w, h) };
                    break;
                case ".anim":
                    asset = AnimationClip.read(System.Text.Encoding.UTF8.GetString(bytes));
                    break;
                default:
                    asset = new TextAsset { bytes = bytes };
                    break;
            }
            asset.name = name;
            return asset;
        }

        static string findFile(string path)
        {
            foreach (string ext in ms_extensions)
            {
                string file = Path.Combine(root, path + ext);
                if (File.Exists(file))
                {
                    return file;
                }
            }
            return null;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        /// <summary>
        /// The same path gives the same template until it is unloaded; null when there is no such
        /// asset of that type.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            if (!ms_loaded.TryGetValue(path, out Object asset) || asset == null)
            {
                string file = findFile(path);
                if (file == null)
                {
                    return null;
                }
                asset = readAsset(file, File.ReadAllBytes(file));
                ms_loaded[path] = asset;
            }
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        /// <summary>
        /// Every asset of the type in the folder at path, or the asset at path.
        /// </summary>
        public static Object[] LoadAll(string path, Type type)
        {
            List<Object> all = new List<Object>();
            string dir = Path.Combine(root, path);
            if (Directory.Exists(dir))
            {
                foreach (string file in Directory.GetFiles(dir))
                {
                    Object asset = Load(Path.Combine(path, Path.GetFileNameWithoutExtension(file)), type);
                    if (asset != null)
                    {
                        all.Add(asset);
                    }
                }
            }
            else if (Load(path, type) is Object one)
            {
                all.Add(one);
            }
            return all.ToArray();
        }

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            return new ResourceRequest { asset = Load(path, type) };
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            return LoadAsync(path, typeof(T));
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (var pair in new Dictionary<string, Object>(ms_loaded))
            {
                if (ReferenceEquals(pair.Value, assetToUnload))
                {
                    ms_loaded.Remove(pair.Key);
                }
            }
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    /// <summary>
    /// A zip of asset files. An asset is named by its file name without the extension.
    /// </summary>
    public class AssetBundle : Object
    {
        List<Object> m_assets = new List<Object>();

        public static AssetBundle CreateFromMemoryImmediate(byte[] binary)
        {
            AssetBundle bundle = new AssetBundle();
            using (ZipArchive zip = new ZipArchive(new MemoryStream(binary), ZipArchiveMode.Read))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    if (entry.Length > 0)
                    {
                        MemoryStream data = new MemoryStream();
                        entry.Open().CopyTo(data);
                        bundle.m_assets.Add(Resources.readAsset(entry.Name, data.ToArray()));
                    }
                }
            }
            return bundle;
        }

        /// <summary>
        /// As in Unity, bytes that are no bundle log an error and leave the request's assetBundle null.
        /// </summary>
        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
        {
            AssetBundleCreateRequest request = new AssetBundleCreateRequest();
            try
            {
                request.assetBundle = CreateFromMemoryImmediate(binary);
            }
            catch (InvalidDataException e)
            {
                Debug.LogError(e.Message);
            }
            return request;
        }

        public Object LoadAsset(string name, Type type)
        {
            return m_assets.Find(a => a.name == name && type.IsInstanceOfType(a));
        }

        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            return new AssetBundleRequest { asset = LoadAsset(name, type) };
        }

        public Object[] LoadAllAssets()
        {
            return m_assets.ToArray();
        }

        /// <summary>
        /// With true, the assets loaded from the bundle are destroyed too.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                m_assets.ForEach(a => a.m_destroyed = true);
            }
            m_assets = new List<Object>();
            m_destroyed = true;
        }
    }
}
