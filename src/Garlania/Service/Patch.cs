/*
 * Keeps track of the asset bundles a patch delivers. PatchDir puts resources.json inside the
 * bundle directory, and ResourcesData holds that file's bundle list. A ResourcesData is either
 * empty or parsed from JSON text with LitJson. After that, every lookup, addition and removal
 * works on that single list, so `count` and the indexers always reflect the latest Add or Remove.
 */
using System.Collections.Generic;
using System.IO;
using LitJson;

namespace Garlania.Service.Patch
{
    /// <summary>
    /// Where the patch keeps what it downloaded: the bundles, and resources.json listing them.
    /// </summary>
    public static class PatchDir
    {
        public static string assetBundleDir { get { return Config.assetBundleDir; } }
        public static string resourcesJsonPath { get { return Path.Combine(Config.assetBundleDir, "resources.json"); } }
    }

    /// <summary>
    /// resources.json: the patch's asset bundles with their size and checksums, on the CDN or as
    /// downloaded.
    /// </summary>
    public class ResourcesData
    {
        public class AssetBundleData
        {
            public string bundleName;
            public string targetDirName;
            public long bytes;
            public string crc;
            public string crc32;
        }

        public class ResourcesJson
        {
            public List<AssetBundleData> assetBundleList = new List<AssetBundleData>();
        }

        public ResourcesJson resourcesJson { get; private set; }

        public ResourcesData()
        {
            resourcesJson = new ResourcesJson();
        }

        public ResourcesData(string json)
        {
            // If the JSON gives assetBundleList as null, the list is replaced with an empty one.
            // Without this, `count`, the indexers and Add would throw on a null list.
            resourcesJson = JsonMapper.ToObject<ResourcesJson>(json);
            if (null == resourcesJson.assetBundleList)
                resourcesJson.assetBundleList = new List<AssetBundleData>();
        }

        public int count { get { return resourcesJson.assetBundleList.Count; } }

        /// <summary>
        /// An index outside 0 to count-1 throws, as List indexing does.
        /// </summary>
        public AssetBundleData this[int index] { get { return resourcesJson.assetBundleList[index]; } }

        /// <summary>
        /// The bundle of that name, or null.
        /// </summary>
        public AssetBundleData this[string bundleName]
        {
            // When names repeat, only the first match is returned, but Remove deletes every entry
            // with that name.
            get { return resourcesJson.assetBundleList.Find(d => d.bundleName == bundleName); }
        }

        public bool HasBundleName(string bundleName)
        {
            return null != this[bundleName];
        }

        public void Add(AssetBundleData data)
        {
            resourcesJson.assetBundleList.Add(data);
        }

        public void Remove(string bundleName)
        {
            resourcesJson.assetBundleList.RemoveAll(d => d.bundleName == bundleName);
        }
    }
}
