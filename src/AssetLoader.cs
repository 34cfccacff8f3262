using UnityEngine;

/// <summary>
/// Loads the game's assets: from an asset bundle downloaded by the patch (under
/// Config.assetBundleDir) when one holds the asset, else from the build's own Resources. Bundles
/// loaded as static stay for the whole run; the others are dropped by UnloadUnstaticBundle when a
/// scene ends.
/// </summary>
public static partial class AssetLoader
{
    // The bundle side (AssetLoader.Bundle.cs) fills these in over the engine's AssetBundle.
    static partial void OpenBundle(string name, bool isStatic, ref bool opened);
    static partial void CloseUnstaticBundles();
    static partial void LoadFromBundle<T>(string bundleName, string name, ref T asset) where T : Object;

    /// <summary>
    /// Opens the bundle file of that name, once; false when the patch did not download it.
    /// </summary>
    public static bool LoadAssetBundle(string name, bool isStatic = false)
    {
        bool opened = false;
        OpenBundle(name, isStatic, ref opened);
        return opened;
    }

    public static void UnloadUnstaticBundle()
    {
        CloseUnstaticBundles();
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
        T asset = null;
        LoadFromBundle<T>(bundleName, name, ref asset);
        if (null != asset)
            return asset;

        return Resources.Load<T>(bundleName.TrimEnd('/') + "/" + name);
    }

    public static T LoadAssetWithInstantiate<T>(string bundleName, string name) where T : Object
    {
        T asset = LoadAsset<T>(bundleName, name);
        return (null == asset) ? null : Object.Instantiate(asset);
    }
}
