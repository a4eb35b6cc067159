/*
 * Loads assets from asset bundles, with a fallback to Resources. Bundles are looked for first as
 * .bytes files under a configurable disk prefix, then as TextAssets under Resources/AssetBundles.
 * Load and LoadAsync open a bundle per request and unload it right after. Common group bundles and
 * scene bundles stay in static dictionaries until their unload methods are called. All state is
 * static, so every caller shares the same caches and path prefix.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;

public class ResourcesExt {

    /// <summary>
    /// loadAllCommonAssets overwrites this for each loaded group, so it ends up holding only the
    /// assets of the last group that had a bundle.
    /// </summary>
    public static UnityEngine.Object[] m_commonAssets;
    private static Dictionary<string, AssetBundle> m_allLoadedAssetBundles = new Dictionary<string, AssetBundle>();

    /// <summary>
    /// 需要把本地资源打包为ab的子目录，目前有Common和Scene两个目录
    /// 每个目录下哟所有资源都被打包为一个ab文件
    /// 不同的资源英文有的和地图本身被引用的资源是分开的
    /// </summary>
    private static Dictionary<string, AssetBundle> m_sceneAssetBundles = new Dictionary<string, AssetBundle>();
    /// <summary>
    /// Cache keyed by group name, filled by loadCommonAssetBundle and emptied by the two common
    /// unload methods.
    /// </summary>
    private static Dictionary<string, AssetBundle> m_commonAssetBundles = new Dictionary<string, AssetBundle>();

    /// <summary>
    /// 设置资源加载的目录,这里只支持单一目录,
    /// </summary>
    private static string m_assetBundleResourcesPath = "Resources/";
    /// <summary>
    /// The prefix is joined by plain concatenation, so it needs a trailing slash. A relative prefix
    /// is resolved against the process working directory.
    /// </summary>
    public static void setAssetBundleResourcesPath(string assetBundleResourcesPath)
    {
        m_assetBundleResourcesPath = assetBundleResourcesPath;
    }

    /// <summary>
    /// 是手机之前下载的资源，通过bytes解析
    /// </summary>
    /// <param name="assetBundlePath"></param>
    /// <returns></returns>
    public static AssetBundle loadAsssetBundleFromDisk(string assetBundlePath)
    {
        // A missing file returns null; read or parse failures are logged and also return null.
        if (false == File.Exists(assetBundlePath))
        {
            return null;
        }

        try
        {
            byte[] assetBundleBytes = File.ReadAllBytes(assetBundlePath);
            AssetBundle assetBundle = AssetBundle.CreateFromMemoryImmediate(assetBundleBytes);
            return assetBundle;
        }
        catch (Exception ex)
        {
            Debug.Log(ex.Message);
        }
        return null;
    }

    /// <summary>
    /// 从包里获取assetBundle对应的Resource.
    /// 这里会自己添加
    /// </summary>
    /// <param name="resourcePath"></param>
    /// <returns></returns>
    public static AssetBundle loadAsssetBundleFromPackage(string resourcePath)
    {
        try
        {
            TextAsset bytesAsset = Resources.Load<TextAsset>("AssetBundles/" + resourcePath);
            if (bytesAsset != null)
            {
                AssetBundle assetBundle = AssetBundle.CreateFromMemoryImmediate(bytesAsset.bytes);
                // The TextAsset is unloaded as soon as the bundle has been built from its bytes.
                Resources.UnloadAsset(bytesAsset);

                return assetBundle;
            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex.Message);
        }
        return null;
    }

    /// <summary>
    /// For "UI/Main/Icon" this returns "Icon"; a path without a slash is returned unchanged.
    /// </summary>
    public static string resourcePathToResourceName(string resourcePath)
    {
        if (false == resourcePath.Contains("/"))
        {
            return resourcePath;
        }
        return resourcePath.Substring(resourcePath.LastIndexOf('/') + 1);
    }

    public static string resourcePathToDiskAssetBundlePath(string resourcePath)
    {
        return m_assetBundleResourcesPath + resourcePath + ".bytes";
    }
    public static string resourcePathToPackageAssetBundlePath(string resourcePath)
    {
        return "AssetBundles/" + resourcePath;
    }

    /// <summary>
    /// 获取非场景资源
    /// </summary>
    /// <param name="resourcePath"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public static UnityEngine.Object Load(string resourcePath, System.Type type)
    {
        // A colon separates the bundle path from the asset name: "UI/Atlas:Icon" loads asset
        // "Icon" from bundle "UI/Atlas", while "UI/Icon" loads "Icon" from "UI/Icon". Parts after
        // a second colon are ignored.
        string[] names = resourcePath.Split(new char[] { ':' });

        string resourceName = string.Empty;
        bool haveSubName = false;

        if (names.Length >= 2)

        {
            haveSubName = true; //配置的资源名称中指定了内部的名称
                                //ab文件b名称不包含文件夹
            resourcePath = names[0];
            resourceName = names[1];
        }
        else
        {
            resourceName = resourcePathToResourceName(resourcePath);
        }

        string assetBundlePath = resourcePathToDiskAssetBundlePath(resourcePath);
        // The packaged bundle is tried only when no disk file exists. Once a bundle opens, its
        // LoadAsset result is returned even when null, so the Resources fallback below is reached
        // only when no bundle could be opened.
        if (File.Exists(assetBundlePath))
        {
            AssetBundle currentAssetBundle = loadAsssetBundleFromDisk(assetBundlePath);
            if (currentAssetBundle != null)
            {
                UnityEngine.Object assetLoaded = currentAssetBundle.LoadAsset(resourceName, type);
                currentAssetBundle.Unload(false);
                return assetLoaded;
            }
        }
        else
        {
            AssetBundle currentAssetBundle = loadAsssetBundleFromPackage(resourcePath);
            if (currentAssetBundle != null)
            {
                UnityEngine.Object assetLoaded = currentAssetBundle.LoadAsset(resourceName, type);
                currentAssetBundle.Unload(false);
                return assetLoaded;
            }
        }

        if (haveSubName) //加载assetbundle的时候没有把文件名写进assetbundle file
        {
            UnityEngine.Object[] sprites = Resources.LoadAll(resourcePath, type);//不是指定名称的都被读出来了！
            foreach (UnityEngine.Object sprite in sprites)
            {
                if (sprite.name == resourceName)
                {
                    return sprite;
                }
            }
        }

        // With a sub name, this loads the bundle path itself, not the named asset.
        return Resources.Load(resourcePath, type);
    }
    public static void UnloadUnusedAssets()
    {
        Resources.UnloadUnusedAssets();
    }

    static GameObject ms_AsyncLoaderGameObject = null;
    public static LoadAsyncRequest LoadAsync(string resourcePath, System.Type type)
    {
        // Created once under the GameObject named "Launcher", which must exist on the first call.
        // Unity's null check recreates it if it was destroyed.
        if (ms_AsyncLoaderGameObject == null)
        {
            GameObject launcher = GameObject.Find("Launcher");
            ms_AsyncLoaderGameObject = new GameObject("AsyncLoader");
            ms_AsyncLoaderGameObject.transform.parent = launcher.transform;
        }
        // Each call adds its own loader component, so concurrent loads do not share state.
        ResourceAsyncLoader asyncLoader = ms_AsyncLoaderGameObject.AddComponent<ResourceAsyncLoader>();
        asyncLoader.doLoad(resourcePath, type);
        return asyncLoader.m_result;
    }


    /// <summary>
    /// Groups without a bundle are not cached and are tried again on the next call.
    /// </summary>
    public static void loadAllCommonAssetbundles()
    {
        foreach (var item in ResourceConfig.m_allBuildUnits)
        {
            loadCommonAssetBundle(item.Key);
        }
    }

    public static void unloadAllCommonAssets()
    {
        m_commonAssets = null;
    }
    public static void loadAllCommonAssets()
    {
        foreach (var item in ResourceConfig.m_allBuildUnits)
        {
            AssetBundle assetBundle = loadCommonAssetBundle(item.Key);
            if (assetBundle != null)
            {
                m_commonAssets = assetBundle.LoadAllAssets();
                // The bundle is unloaded with false, so the objects in m_commonAssets stay alive.
                unloadCommonAssetBundle(item.Key);
            }
        }
    }

    /// <summary>
    /// 释放内存中的assetbundle
    /// </summary>
    public static void unloadAllCommonAssetbundles(bool unloadAllLoadedObjects = true)
    {

        // With the default true, objects already loaded from these bundles are destroyed too.
        foreach (var item in m_commonAssetBundles)
        {
            item.Value.Unload(unloadAllLoadedObjects);
        }
        m_commonAssetBundles.Clear();
    }

    /// <summary>
    /// scene资源在进入场景时加载，退出场景时释放
    /// scene资源无法cacheassetbundle,所以每次都需要load，unload
    /// </summary>
    /// <param name="sceneName"></param>
    public static void loadSceneAssetBundle(string sceneName)
    {
        // A name already loaded is skipped. Otherwise "<prefix>Scenes/<name>.bytes" on disk is
        // tried, else "AssetBundles/Scenes/<name>" in Resources, and only a bundle that opened is
        // stored.
        if (m_sceneAssetBundles.ContainsKey(sceneName) == false)
        {
            string assetBundlePath = m_assetBundleResourcesPath + "Scenes/" + sceneName + ".bytes";
            if (File.Exists(assetBundlePath))
            {
                AssetBundle assetBundle = loadAsssetBundleFromDisk(assetBundlePath);
                if (assetBundle != null)
                {
                    m_sceneAssetBundles.Add(sceneName, assetBundle);
                }
            }
            else
            {
                AssetBundle assetBundle = loadAsssetBundleFromPackage("Scenes/" + sceneName);
                if (assetBundle != null)
                {
                    m_sceneAssetBundles.Add(sceneName, assetBundle);
                }
            }
        }
    }
    public static void unloadSceneAssetBundle(string sceneName)
    {
        if (m_sceneAssetBundles.ContainsKey(sceneName))
        {
            AssetBundle assetBundle = m_sceneAssetBundles[sceneName];
            assetBundle.Unload(false);
            m_sceneAssetBundles.Remove(sceneName);
        }
    }



    public static string getGroupNameByResourcePath(string resourcePath)
    {
        // For "UI/Icon" this returns "UI"; for a path without a slash, IndexOf returns -1 and
        // Substring throws ArgumentOutOfRangeException.
        string group = resourcePath.Substring(0, resourcePath.IndexOf("/"));
        return group;
    }

    /// <summary>
    /// 加载这个分组下所有的资源
    /// </summary>
    /// <param name="group"></param>
    /// <returns></returns>
    public static AssetBundle loadCommonAssetBundle(string group)
    {
        // Disk "<prefix>Common/<group>_Common.bytes" is tried before the packaged
        // "AssetBundles/Common/<group>_Common". A cached group returns the same bundle instance,
        // and a group found in neither place returns null without being cached.
        if (m_commonAssetBundles.ContainsKey(group) == false)
        {

            bool loadFromDisk = false;
            if (loadFromDisk == false)
            {
                AssetBundle assetBundle = loadAsssetBundleFromDisk(m_assetBundleResourcesPath + "Common/" +
                    group + "_Common.bytes");
                if (assetBundle != null)
                {
                    m_commonAssetBundles.Add(group, assetBundle);
                    loadFromDisk = true;
                    return assetBundle;
                }
            }

            if (loadFromDisk == false)
            {
                AssetBundle assetBundle = loadAsssetBundleFromPackage("Common/" + group + "_Common");
                if (assetBundle != null)
                {
                    m_commonAssetBundles.Add(group, assetBundle);
                    return assetBundle;
                }
            }

            return null;
        }
        return m_commonAssetBundles[group];
    }
    public static void unloadCommonAssetBundle(string group)
    {
        if (m_commonAssetBundles.ContainsKey(group))
        {
            AssetBundle assetBundle = m_commonAssetBundles[group];
            // Unload(false) keeps objects already loaded from the bundle.
            assetBundle.Unload(false);
            m_commonAssetBundles.Remove(group);
        }
    }
}
