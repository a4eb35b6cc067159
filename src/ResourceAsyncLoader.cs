/*
 * Loads one resource over several frames as a component. doLoad records the path and type, creates
 * the LoadAsyncRequest, starts doLoadImpl and returns the handle at once. doLoadImpl tries a
 * bundle file on disk, otherwise a bundle stored as a TextAsset under Resources, and falls back to
 * a plain Resources load when no asset came from a bundle. It then fills the handle and removes
 * this component.
 */
using System.Collections;
using System.IO;
using UnityEngine;

public class ResourceAsyncLoader : MonoBehaviour
{
    public string m_resource;
    public System.Type m_type;
    public bool m_isDone;
    public LoadAsyncRequest m_result;

    public LoadAsyncRequest doLoad(string resource, System.Type type)
    {
        m_resource = resource;
        m_type = type;
        m_result = new LoadAsyncRequest();
        StartCoroutine("doLoadImpl");
        return m_result;
    }

    public IEnumerator doLoadImpl()
    {
        m_result.isDone = false;
        Object asset = null;
        byte[] assetBundleBytes = null;

        // For m_resource "UI/Icon" and the default prefix this is "Resources/UI/Icon.bytes", and
        // the asset name looked up inside the bundle is "Icon".
        string assetBundlePath = ResourcesExt.resourcePathToDiskAssetBundlePath(m_resource);
        if (File.Exists(assetBundlePath))
        {
            assetBundleBytes = File.ReadAllBytes(assetBundlePath);
        }

        // When the disk file exists, the packaged bundle is never tried.
        if (assetBundleBytes != null)
        {
            AssetBundleCreateRequest bundleRequest = AssetBundle.CreateFromMemory(assetBundleBytes);
            yield return bundleRequest;
            // A broken bundle gives null and goes on to the Resources load below.
            if (bundleRequest.assetBundle != null)
            {
                AssetBundleRequest assetRequest = bundleRequest.assetBundle.LoadAssetAsync(ResourcesExt.resourcePathToResourceName(m_resource), m_type);
                yield return assetRequest;
                asset = assetRequest.asset;
                // Unload(false) frees the bundle data but keeps the asset just loaded.
                bundleRequest.assetBundle.Unload(false);
            }
        }
        else
        {
            ResourceRequest bytesRequest = Resources.LoadAsync<TextAsset>(ResourcesExt.resourcePathToPackageAssetBundlePath(m_resource));
            yield return bytesRequest;
            TextAsset bytesAsset = bytesRequest.asset as TextAsset;
            if (bytesAsset)
            {
                AssetBundleCreateRequest bundleRequest = AssetBundle.CreateFromMemory(bytesAsset.bytes);
                yield return bundleRequest;
                if (bundleRequest.assetBundle != null)
                {
                    AssetBundleRequest assetRequest = bundleRequest.assetBundle.LoadAssetAsync(ResourcesExt.resourcePathToResourceName(m_resource), m_type);
                    yield return assetRequest;
                    asset = assetRequest.asset;
                    bundleRequest.assetBundle.Unload(false);
                }
            }
            Resources.UnloadAsset(bytesAsset);
        }

        // Reached when neither bundle exists, the bundle is broken or it lacks the named asset.
        if (asset == null)
        {
            ResourceRequest resourceRequest = Resources.LoadAsync(m_resource, m_type);
            yield return resourceRequest;
            asset = resourceRequest.asset;
        }

        m_result.asset = asset;
        m_result.isDone = true;
        // Only this component is destroyed; the shared GameObject stays for other loaders.
        Destroy(this);
    }
}
