/*
 * Tests the order in which ResourcesExt looks up text assets: a zip-based bundle in the download
 * folder, then a packaged bundle under Resources/AssetBundles, then the plain Resources folder.
 * The constructor gives each test a GUID-named download folder and writes the plain Resources
 * files. Dispose resets the bundle path and removes that folder and the packaged bundle. bundle()
 * writes entries whose text is "bundle " plus the asset name, so a loaded text shows which source
 * served it. Other tests cover async loading under the Launcher object and the caching of common
 * bundles.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using UnityEngine;
using Xunit;

// Each test has its own download folder; plain and packaged resources are written beside the assembly.
public class ResourcesTests : IDisposable
{
    static readonly string ms_resources = Path.Combine(AppContext.BaseDirectory, "Resources");
    static readonly string ms_packed = Path.Combine(ms_resources, "AssetBundles", "ResourcesTests", "Note.bytes");
    /// <summary>
    /// The trailing slash is required because the tests build paths by plain concatenation, as in
    /// m_disk + "ResourcesTests/Note.bytes".
    /// </summary>
    readonly string m_disk = Path.Combine(Path.GetTempPath(), "ResourcesTests-" + Guid.NewGuid()) + "/";

    public ResourcesTests()
    {
        ResourcesExt.setAssetBundleResourcesPath(m_disk);
        Directory.CreateDirectory(Path.Combine(ms_resources, "ResourcesTests"));
        File.WriteAllText(Path.Combine(ms_resources, "ResourcesTests", "Note.txt"), "resources");
        File.WriteAllText(Path.Combine(ms_resources, "ResourcesTests", "Other.txt"), "resources other");
    }

    public void Dispose()
    {
        // Points the bundle path back at "Resources/" so that later tests do not look in the
        // folder deleted on the next line.
        ResourcesExt.setAssetBundleResourcesPath("Resources/");
        Directory.Delete(m_disk, true);
        if (File.Exists(ms_packed))
        {
            File.Delete(ms_packed);
        }
    }

    static void bundle(string file, params string[] names)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        using (ZipArchive zip = ZipFile.Open(file, ZipArchiveMode.Create))
        {
            foreach (string name in names)
            {
                using StreamWriter w = new StreamWriter(zip.CreateEntry(name + ".txt").Open());
                w.Write("bundle " + name);
            }
        }
    }

    static string load(string path)
    {
        // The null-conditional gives null for a missing or non-text asset, so that case shows up
        // as a plain mismatch in Assert.Equal.
        return (ResourcesExt.Load(path, typeof(TextAsset)) as TextAsset)?.text;
    }

    [Fact]
    public void LoadTakesTheDiskBundlesAssetElseTheResourcesOne()
    {
        bundle(m_disk + "ResourcesTests/Note.bytes", "Note", "Other");
        Assert.Equal("bundle Note", load("ResourcesTests/Note"));
        // The part after the colon picks a named asset inside the bundle given by the part before
        // it.
        Assert.Equal("bundle Other", load("ResourcesTests/Note:Other"));
        File.Delete(m_disk + "ResourcesTests/Note.bytes");
        Assert.Equal("resources", load("ResourcesTests/Note"));
    }

    [Fact]
    public void LoadAsyncCompletesInFramesUnderTheLauncher()
    {
        SceneRunner.clear();
        GameObject launcher = new GameObject("Launcher");
        bundle(m_disk + "ResourcesTests/Note.bytes", "Note");
        LoadAsyncRequest request = ResourcesExt.LoadAsync("ResourcesTests/Note", typeof(TextAsset));
        Assert.False(request.isDone);
        // Two frames complete a disk bundle load. Afterwards the AsyncLoader child under Launcher
        // is expected to hold no ResourceAsyncLoader, so finished loaders do not linger.
        SceneRunner.runFrames(2);
        Assert.True(request.isDone);
        Assert.Equal("bundle Note", ((TextAsset)request.asset).text);
        Transform loader = launcher.transform.Find("AsyncLoader");
        Assert.Empty(loader.GetComponents<ResourceAsyncLoader>());

        // A broken bundle on disk falls back to Resources.
        File.WriteAllText(m_disk + "ResourcesTests/Note.bytes", "not a zip");
        request = ResourcesExt.LoadAsync("ResourcesTests/Note", typeof(TextAsset));
        SceneRunner.runFrames(3);
        Assert.True(request.isDone);
        Assert.Equal("resources", ((TextAsset)request.asset).text);
    }

    [Fact]
    public void PackagedBundleIsTriedOnlyWithoutADiskFileAndABrokenOneFallsBackToResources()
    {
        bundle(ms_packed, "Note");
        Assert.Equal("bundle Note", load("ResourcesTests/Note"));
        Directory.CreateDirectory(m_disk + "ResourcesTests");
        File.WriteAllText(m_disk + "ResourcesTests/Note.bytes", "not a zip");
        StringWriter log = new StringWriter();
        TextWriter stdout = Console.Out;
        // Console output is captured so the logged bundle error can be found, and stdout is
        // restored before any assertion can throw.
        Console.SetOut(log);
        string loaded = load("ResourcesTests/Note");
        Console.SetOut(stdout);
        Assert.Equal("resources", loaded);
        // The broken bundle's own error is logged.
        Assert.Contains(Record.Exception(() => AssetBundle.CreateFromMemoryImmediate(Encoding.UTF8.GetBytes("not a zip"))).Message, log.ToString());
        // Without any bundle, path:name picks the named asset from the Resources folder.
        Assert.Equal("resources other", load("ResourcesTests:Other"));
    }

    [Fact]
    public void CommonBundlesStayLoadedAndTheLastGroupsAssetsAreKept()
    {
        // Common bundles are held in static state, so earlier tests are cleared out first;
        // otherwise the Same check below could see an old bundle.
        ResourcesExt.unloadAllCommonAssetbundles(false);
        bundle(m_disk + "Common/UI_Common.bytes", "A", "B");
        bundle(m_disk + "Common/Weapon_Common.bytes", "Sword");
        AssetBundle ui = ResourcesExt.loadCommonAssetBundle("UI");
        File.Delete(m_disk + "Common/UI_Common.bytes");
        // The file is gone but the same object comes back, so the first load is cached rather than
        // re-read from disk.
        Assert.Same(ui, ResourcesExt.loadCommonAssetBundle("UI"));
        // No Charactors_Common.bytes exists, and the lookup is expected to give null rather than
        // throw.
        Assert.Null(ResourcesExt.loadCommonAssetBundle("Charactors"));
        ResourcesExt.loadAllCommonAssets();
        // Both the UI and Weapon bundles are on disk, yet only Sword is expected in m_commonAssets
        // after loading them all.
        Assert.Equal(new[] { "Sword" }, Array.ConvertAll(ResourcesExt.m_commonAssets, a => a.name));
        // Its bundle was unloaded without its assets.
        Assert.True(ResourcesExt.m_commonAssets[0]);
    }
}
