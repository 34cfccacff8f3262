/*
 * Backs AssetLoader's partial hooks with asset bundles read from disk and kept open in one
 * dictionary under a normalized name. LoadFromBundle opens bundles on demand as non-static,
 * OpenBundle can mark one static, and CloseUnstaticBundles unloads every other bundle.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// AssetLoader's asset bundles: the files the patch downloaded under Config.assetBundleDir.
/// </summary>
public static partial class AssetLoader
{
    class Bundle
    {
        public AssetBundle bundle;
        public bool isStatic;
    }

    static Dictionary<string, Bundle> bundles = new Dictionary<string, Bundle>();

    /// <summary>
    /// Example: "/UI/Common/" gives "ui_common", and "ui/common" and "UI_Common" give the same key,
    /// so all three share one bundle.
    /// </summary>
    static string BundleName(string name)
    {
        return name.Trim('/').Replace('/', '_').ToLowerInvariant();
    }

    static Bundle Open(string name, bool isStatic)
    {
        string key = BundleName(name);
        Bundle loaded;
        if (bundles.TryGetValue(key, out loaded))
        {
            // Static only ever turns on: opening a static bundle as non-static leaves it static.
            loaded.isStatic |= isStatic;
            return loaded;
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
        return loaded;
    }

    static partial void OpenBundle(string name, bool isStatic, ref bool opened)
    {
        opened = null != Open(name, isStatic);
    }

    static partial void CloseUnstaticBundles()
    {
        List<string> keys = new List<string>();
        foreach (KeyValuePair<string, Bundle> pair in bundles)
        {
            // Keys are gathered first because removing from the dictionary while enumerating it
            // throws.
            if (!pair.Value.isStatic)
                keys.Add(pair.Key);
        }

        foreach (string key in keys)
        {
            // Unload(false) frees the bundle but keeps assets already loaded from it.
            bundles[key].bundle.Unload(false);
            bundles.Remove(key);
        }
    }

    static partial void LoadFromBundle<T>(string bundleName, string name, ref T asset) where T : Object
    {
        Bundle loaded = Open(bundleName, false);
        // A missing bundle leaves asset untouched. A name the open bundle lacks sets asset to
        // null.
        if (null != loaded)
            asset = loaded.bundle.LoadAsset<T>(name);
    }
}
