using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads the game's assets: from an asset bundle downloaded by the patch (under
/// Config.assetBundleDir) when one holds the asset, else from the build's own Resources. Bundles
/// loaded as static stay for the whole run; the others are dropped by UnloadUnstaticBundle when a
/// scene ends.
/// </summary>
public static class AssetLoader
{
    class Bundle
    {
        public AssetBundle bundle;
        public bool isStatic;
    }

    static Dictionary<string, Bundle> bundles = new Dictionary<string, Bundle>();

    static string BundleName(string name)
    {
        return name.Trim('/').Replace('/', '_').ToLowerInvariant();
    }

    /// <summary>
    /// Loads the bundle file of that name, once; null when the patch did not download it.
    /// </summary>
    public static AssetBundle LoadAssetBundle(string name, bool isStatic = false)
    {
        string key = BundleName(name);
        Bundle loaded;
        if (bundles.TryGetValue(key, out loaded))
        {
            loaded.isStatic |= isStatic;
            return loaded.bundle;
        }

        string path = Path.Combine(Config.assetBundleDir, name);
        if (!File.Exists(path))
            path = Path.Combine(Config.assetBundleDir, key);
        if (!File.Exists(path))
            return null;

        AssetBundle bundle = AssetBundle.LoadFromFile(path);
        if (null == bundle)
        {
            Debug.LogErrorFormat("[ASSET] bundle load failed : {0}", path);
            return null;
        }

        loaded = new Bundle();
        loaded.bundle = bundle;
        loaded.isStatic = isStatic;
        bundles[key] = loaded;
        return bundle;
    }

    public static void UnloadUnstaticBundle()
    {
        List<string> keys = new List<string>();
        foreach (KeyValuePair<string, Bundle> pair in bundles)
        {
            if (!pair.Value.isStatic)
                keys.Add(pair.Key);
        }

        foreach (string key in keys)
        {
            bundles[key].bundle.Unload(false);
            bundles.Remove(key);
        }
    }

    /// <summary>
    /// The asset at path under Resources.
    /// </summary>
    public static T LoadAsset<T>(string path) where T : Object
    {
        return Resources.Load<T>(path);
    }

    /// <summary>
    /// The asset named name of the bundle bundleName; when no bundle of that name holds it, the
    /// asset at bundleName/name under Resources.
    /// </summary>
    public static T LoadAsset<T>(string bundleName, string name) where T : Object
    {
        AssetBundle bundle = LoadAssetBundle(bundleName);
        if (null != bundle)
        {
            T asset = bundle.LoadAsset<T>(name);
            if (null != asset)
                return asset;
        }

        return Resources.Load<T>(bundleName.TrimEnd('/') + "/" + name);
    }

    public static T LoadAssetWithInstantiate<T>(string bundleName, string name) where T : Object
    {
        T asset = LoadAsset<T>(bundleName, name);
        return (null == asset) ? null : Object.Instantiate(asset);
    }
}
