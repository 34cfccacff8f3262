/*
 * Brings the local asset bundles up to date with the CDN before the game loads them. PatchStart
 * reads the saved resources.json and downloads the CDN copy. GetPatchNeedData compares the two
 * into a list to fetch and deletes local bundles the CDN dropped. On Android and iOS the total
 * size is checked against free disk space and the user must agree before DownloadStart runs;
 * elsewhere it starts at once. DownloadStart fetches up to three bundles at a time, checks each
 * CRC32, saves it and rewrites resources.json, then moves to PatchComplete; an error or stall
 * moves to Error.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using Lorrotix.Platform;
using System.IO;
using Garlania.Service.Patch;
using System.Collections.Generic;
using System.Xml.Serialization;

public class PatchResources : LoginState
{
    /// <summary>
    /// Seconds without new bytes before a download counts as stalled; both the JSON download and
    /// the bundle downloads check on this window.
    /// </summary>
    const float TIME_OUT = 5f;

    /// <summary>
    /// mLocalData mirrors the saved resources.json and gains each bundle as it is saved; mCdnData
    /// is the CDN list that both the diff and each downloaded bundle's CRC check read.
    /// </summary>
    Garlania.Service.Patch.ResourcesData mLocalData;
    Garlania.Service.Patch.ResourcesData mCdnData;

    List<Garlania.Service.Patch.ResourcesData.AssetBundleData> mPatchNeedData;

    /// <summary>
    /// Summed only on Android and iOS, for the disk check and the consent prompt; reset in Enter so
    /// a second entry does not add to the first.
    /// </summary>
    long patchNeedBytes = 0;

    public PatchResources(TStateManager<LoginSceneSeq> stateManager, LoginScene sceneManager) : base(stateManager, sceneManager) { }

    public override void Enter()
    {
        base.Enter();

        patchNeedBytes = 0;

        // The CRC table must be built before DownloadStart checksums any bundle.
        CRC32.InitCrcTable();

        if (Config.isPatchMode)
        {
            // 리소스 파일
            sceneMgr.StartCoroutine(PatchStart());
        }
        else
        {
            // dummy
            ChangeState(LoginSceneSeq.PatchComplete, false);
        }
    }

    public override void Exit()
    {
        mLocalData = null;
        mCdnData = null;
        mPatchNeedData = null;

        base.Exit();
    }

    IEnumerator PatchStart()
    {
        sceneUI.UpdateStateMsg(Manage.Utility.GetString(999033));
        yield return 0;

        // local resources.json 읽기
        mLocalData = ReadLocalData();

        // cdn resources.json 받기
        mCdnData = null;
        // mCdnData is cleared just before this, so a failed or aborted download leaves it null and
        // the check below routes to Error.
        yield return DownloadCDNDataAsync();

        if (mCdnData == null)
        {
            ChangeState(LoginSceneSeq.Error, true);
            yield break;
        }

        mPatchNeedData = GetPatchNeedData(mLocalData, mCdnData);
        if (mPatchNeedData != null && mPatchNeedData.Count > 0)
        {
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (mPatchNeedData.Count > 0)
                {
                    for (int i = 0; i < mPatchNeedData.Count; i++)
                    {
                        patchNeedBytes += mPatchNeedData[i].bytes;
                    }

                    // With too little free space the player can only quit: the alert's callback
                    // force-quits and every coroutine on the scene is stopped, so no state change
                    // follows.
                    if (Singleton<Garlania.Plugins.Utility>.Inst._GetFreeDiskSize() < patchNeedBytes)
                    {
                        string content = string.Format(Manage.Utility.GetString(999034), GetDataSize(patchNeedBytes));
                        MessageBoxUI.Open(MsgType.Ok, AppMaster.OnForceQuit, NotiType.Alert,
                            Manage.Utility.GetString(900957), content);

                        sceneMgr.StopAllCoroutines();
                    }
                    else
                    {
                        ShowDownloadAllow();
                    }
                }
                else
                {
                    ChangeState(LoginSceneSeq.PatchComplete, false);
                }
            }
            else
            {
                // Outside Android and iOS there is no size check and no prompt.
                yield return DownloadStart(mPatchNeedData);
            }
        }
        else
        {
            ChangeState(LoginSceneSeq.PatchComplete, false);
        }
    }

    #region local resources data
    Garlania.Service.Patch.ResourcesData ReadLocalData()
    {
        // A missing data directory is created and treated like a missing resources.json: the
        // result is null, which GetPatchNeedData takes as a first patch needing every CDN bundle.
        if (!Directory.Exists(Config.dataPath))
        {
            Directory.CreateDirectory(Config.dataPath);
            return null;
        }

        if (!File.Exists(Garlania.Service.Patch.PatchDir.resourcesJsonPath))
        {
            return null;
        }

        try
        {
            string resourcesJsonData = string.Empty;

            using (FileStream resourcesJsonFile = new FileStream(Garlania.Service.Patch.PatchDir.resourcesJsonPath, FileMode.Open))
            {
                using (StreamReader streamReader = new StreamReader(resourcesJsonFile, System.Text.Encoding.UTF8))
                {
                    resourcesJsonData = streamReader.ReadToEnd();

                    streamReader.Dispose();
                    streamReader.Close();
                }

                resourcesJsonFile.Dispose();
                resourcesJsonFile.Close();
            }

            // An empty file also counts as no local data, which again means a full download.
            Garlania.Service.Patch.ResourcesData data = !string.IsNullOrEmpty(resourcesJsonData) ? new Garlania.Service.Patch.ResourcesData(resourcesJsonData) : null;

            Debug.LogFormat("[PATCH] Local Resource Data Count : {0}", data != null ? data.count : 0);

            return data;
        }
        catch (System.Exception e)
        {
            throw e;
        }
    }
    #endregion


    #region cdn resources data
    IEnumerator DownloadCDNDataAsync()
    {
        using (var request = UnityEngine.Networking.UnityWebRequest.Get(URL.resourcesJsonURL))
        {
            request.disposeDownloadHandlerOnDispose = true;
            request.Send();

            float fTimeCheck = Time.time;
            ulong prevDownloadBytes = 0;
            // Progress is judged in windows of TIME_OUT seconds. A window in which downloadedBytes
            // did not grow aborts the request and leaves mCdnData null; any growth starts a new
            // window.
            while (! request.isDone)
            {
                if (Time.time - fTimeCheck > TIME_OUT)
                {
                    if (prevDownloadBytes == request.downloadedBytes)
                    {
                        request.Abort();
                        yield break;
                    }
                    prevDownloadBytes = request.downloadedBytes;
                    fTimeCheck = Time.time;
                }
                yield return 0;
            }

            string resourcesJsonData = string.Empty;
            using (StreamReader streamReader = new StreamReader(new MemoryStream(request.downloadHandler.data), System.Text.Encoding.UTF8))
            {
                resourcesJsonData = streamReader.ReadToEnd();
            }

            // An empty body also yields null, which PatchStart treats as an error.
            mCdnData = !string.IsNullOrEmpty(resourcesJsonData) ? new Garlania.Service.Patch.ResourcesData(resourcesJsonData) : null;

            Debug.LogFormat("[PATCH] CDN Resource Data Count : {0}", mCdnData != null ? mCdnData.count : 0);
        }
    }
    #endregion

    List<Garlania.Service.Patch.ResourcesData.AssetBundleData> GetPatchNeedData(Garlania.Service.Patch.ResourcesData localData,
        Garlania.Service.Patch.ResourcesData cdnData)
    {
        // With no local record, every CDN bundle is downloaded and nothing is deleted.
        if (localData == null)
        {
            Debug.LogWarning("[PATCH] First Resource Patch!");
            return cdnData.resourcesJson.assetBundleList;
        }

        List<string> removeList = new List<string>();
        List<Garlania.Service.Patch.ResourcesData.AssetBundleData> downloadList = new List<Garlania.Service.Patch.ResourcesData.AssetBundleData>();
        for (int i = 0; i < localData.count; ++i)
        {
            Garlania.Service.Patch.ResourcesData.AssetBundleData cdnBundleData = cdnData[localData[i].bundleName];
            if (cdnBundleData != null)
            {
                // A local bundle is fetched again when it has no crc32, or when its crc or crc32
                // differs from the CDN entry; it counts as current only when both values match.
                if (localData[i].crc32 == null
                    || !(localData[i].crc.Equals(cdnBundleData.crc)
                      && localData[i].crc32.Equals(cdnBundleData.crc32) == true
                       )
                    )
                {
                    Debug.LogFormat("[PATCH] Modified Bundle Name : {0}", cdnBundleData.bundleName);
                    downloadList.Add(cdnBundleData);
                }
            }
            else
            {
                // A bundle the CDN no longer lists is deleted from disk here and only noted;
                // localData loses it after the loop.
                DeleteAssetBundle(localData[i].bundleName);
                removeList.Add(localData[i].bundleName);
            }
        }

        for (int i = 0; i < removeList.Count; ++i)
        {
            localData.Remove(removeList[i]);
        }

        // The second pass adds CDN bundles the local record lacks. Example: local {a, b} and CDN
        // {b, c} with b changed deletes a and downloads b and c.
        for (int i = 0; i < cdnData.count; ++i)
        {
            if (! localData.HasBundleName(cdnData[i].bundleName))
            {
                Debug.LogWarningFormat("[PATCH] Added Bundle Name : {0}", cdnData[i].bundleName);
                downloadList.Add(cdnData[i]);
            }
        }

        Debug.LogWarningFormat("[PATCH] PatchNeedData Count : {0}", downloadList.Count);

        return downloadList;
    }

    IEnumerator DownloadStart(List<Garlania.Service.Patch.ResourcesData.AssetBundleData> lstPatchNeedData)
    {
        float fStart = Time.time;

        ulong ulDownloadCompleteBytes = 0;
        int iDownloadIdx = 0;
        int iDownloadComplete = 0;
        bool bError = false;

        // The three slots cap the number of requests in flight; a slot is null when free.
        UnityEngine.Networking.UnityWebRequest[] requests = new UnityEngine.Networking.UnityWebRequest[3];

        float fTimeCheck = Time.time;
        ulong prevDownloadBytes = 0;

        while (lstPatchNeedData.Count > iDownloadComplete)
        {
            ulong ulCurDownloadBytes = 0;

            for (int i = 0; i < requests.Length; ++i)
            {
                // A free slot takes the next bundle in list order. iDownloadIdx counts bundles
                // started and iDownloadComplete those saved; the outer loop runs until every
                // bundle is saved.
                if (requests[i] == null && lstPatchNeedData.Count > iDownloadIdx)
                {
                    // The .unity3d suffix is added only when the server config gives a patch root
                    // URL.
                    requests[i] = UnityEngine.Networking.UnityWebRequest.Get(string.Format("{0}/{1}/{2}{3}",
                        URL.resourcesDirURL,
                        lstPatchNeedData[iDownloadIdx].targetDirName,
                        lstPatchNeedData[iDownloadIdx].bundleName,
                        ! string.IsNullOrEmpty(LoginStateCDNCheck.serverConfig.patchRootURL) ? ".unity3d" : string.Empty));
                    requests[i].disposeDownloadHandlerOnDispose = true;
                    requests[i].Send();

                    ++iDownloadIdx;
                }

                if (requests[i] != null)
                {
                    if (requests[i].isError)
                    {
                        bError = true;
                        break;
                    }
                    else if (requests[i].isDone)
                    {
                        // The bundle name is recovered from the request URL: its last path segment
                        // is cut at the first dot, which drops any .unity3d suffix, and the result
                        // keys mCdnData.
                        string[] words = requests[i].url.Split(new char[] { '/' });
                        string fileName = words.Length > 1 ? words[words.Length - 1] : null;
                        fileName = fileName.Split(new char[] { '.' })[0];

                        string CRC32Value = CRC32.GetCRC(requests[i].downloadHandler.data, requests[i].downloadHandler.data.Length).ToString();
                        // A CDN entry without crc32 is accepted unchecked; otherwise the string
                        // form of the computed CRC must equal it.
                        if (mCdnData[fileName].crc32 == null || CRC32Value.Equals(mCdnData[fileName].crc32))
                        {
                            SaveAssetBundle(requests[i].downloadHandler.data, fileName);

                            Garlania.Service.Patch.ResourcesData.AssetBundleData writeData = mCdnData[fileName];
                            // resources.json is rewritten after every saved bundle, so bundles
                            // finished before an interruption compare equal on the next run and
                            // are not fetched again.
                            WriteResourceData(writeData);

                            // Clearing the slot lets it take a new bundle when the loop next
                            // reaches it, on the following frame.
                            requests[i].Dispose();
                            requests[i] = null;

                            ++iDownloadComplete;
                            ulDownloadCompleteBytes += (ulong)mCdnData[fileName].bytes;
                        }
                        else
                        {
                            ChangeState(LoginSceneSeq.Error, true);
                            yield break;
                        }
                    }
                    else
                    {
                        // Only unfinished requests add their live byte count; finished bundles
                        // count through ulDownloadCompleteBytes instead.
                        ulCurDownloadBytes += requests[i].downloadedBytes;
                    }
                }
            }

            if (bError)
            {
                // A request error aborts and disposes every open request before moving to Error.
                for (int i = 0; i < requests.Length; ++i)
                {
                    if (requests[i] != null)
                    {
                        requests[i].Abort();
                        requests[i].Dispose();
                    }
                }
                ChangeState(LoginSceneSeq.Error, true);
                yield break;
            }

            ulCurDownloadBytes += ulDownloadCompleteBytes;

            // Shows the percent of all bytes listed for the patch. Example: with 120 bytes listed,
            // 30 finished plus 30 in flight shows 50.
            sceneUI.UpdatePatch(((float)ulCurDownloadBytes / GetTotlaDownloadBytes(lstPatchNeedData)) * 100f);

            // The stall check uses the same TIME_OUT window as the CDN JSON download, applied to
            // the combined byte count.
            if (Time.time - fTimeCheck > TIME_OUT)
            {
                if (prevDownloadBytes == ulCurDownloadBytes)
                {
                    ChangeState(LoginSceneSeq.Error, true);
                    yield break;
                }
                prevDownloadBytes = ulCurDownloadBytes;
                fTimeCheck = Time.time;
            }

            yield return 0;
        }

        ChangeState(LoginSceneSeq.PatchComplete, false);

        Debug.LogFormat("[PATCH] Time : {0}", (Time.time - fStart).ToString());

        yield break;
    }

    void WriteResourceData(Garlania.Service.Patch.ResourcesData.AssetBundleData data)
    {
        if (mLocalData == null)
        {
            // Created empty when no local record existed, so the first saved bundle starts a new
            // resources.json.
            mLocalData = new ResourcesData();
        }

        if (mLocalData[data.bundleName] != null)
        {
            mLocalData[data.bundleName].crc = data.crc;
            mLocalData[data.bundleName].crc32 = data.crc32;
        }
        else
        {
            mLocalData.Add(data);
        }

        // The whole record is written, including removals made by GetPatchNeedData; CreateText
        // replaces the file.
        FileInfo info = new FileInfo(Garlania.Service.Patch.PatchDir.resourcesJsonPath);
        using (StreamWriter streamWriter = info.CreateText())
        {
            string jsonDataString = LitJson.JsonMapper.ToJson(mLocalData.resourcesJson);

            streamWriter.Write(jsonDataString);

            streamWriter.Dispose();
            streamWriter.Close();
        }
    }

    void SaveAssetBundle(byte[] byteData, string fileName)
    {
        Debug.LogFormat("[Patch] SaveAssetBundle FileName : {0}", fileName);

        if (! Directory.Exists(Garlania.Service.Patch.PatchDir.assetBundleDir))
        {
            Directory.CreateDirectory(Garlania.Service.Patch.PatchDir.assetBundleDir);
        }

        // FileMode.Create replaces any older copy of the bundle.
        using (FileStream fs = new FileStream(Garlania.Service.Patch.PatchDir.assetBundleDir + "/" + fileName, FileMode.Create))
        {
            fs.Seek(0, SeekOrigin.Begin);
            fs.Write(byteData, 0, byteData.Length);
            fs.Flush();

            fs.Dispose();
            fs.Close();
        }
    }

    void DeleteAssetBundle(string bundleName)
    {
        // remove asset bundle
        Debug.LogWarningFormat("[PATCH] Remove. Bundle Name : {0}", bundleName);
        string deleteFilePath = Path.Combine(Garlania.Service.Patch.PatchDir.assetBundleDir, bundleName);
        if (File.Exists(deleteFilePath))
        {
            File.Delete(deleteFilePath);
        }
    }

    void ShowDownloadAllow()
    {
        string size = string.Format(Manage.Utility.GetString(999035), GetDataSize(patchNeedBytes));

        MessageBoxUI.Open(MsgType.OkCancel, DownloadStartOkCancel, NotiType.Question, 
            Manage.Utility.GetString(900958), size);
    }

    void DownloadStartOkCancel(MsgID id)
    {
        // Only Ok starts the download. Declining asks whether to quit, and declining that shows
        // this prompt again, so the user loops until one of the two is chosen.
        if (id == MsgID.Ok)
        {
            sceneMgr.StartCoroutine(DownloadStart(mPatchNeedData));
        }
        else
        {
            MessageBoxUI.Open(MsgType.OkCancel, Manage.Utility.GetString(999044), OnGameExit, NotiType.Question);
        }
    }

    void OnGameExit(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            AppMaster.ForceQuit();
        }
        else
        {
            ShowDownloadAllow();
        }
    }

    int GetTotlaDownloadBytes(List<Garlania.Service.Patch.ResourcesData.AssetBundleData> lstPatchNeedData)
    {
        if (lstPatchNeedData == null || lstPatchNeedData.Count == 0)
        {
            return 0;
        }

        int ret = 0;
        for (int i = 0; i < lstPatchNeedData.Count; ++i)
        {
            ret += (int)lstPatchNeedData[i].bytes;
        }
        
        return ret;
    }

    string GetDataSize(long dataSizeByBytes)
    {
        // Divides by 1024 while the value is above 1000 and picks the unit from the count.
        // Example: 1,500,000 bytes gives 1464.84, then 1.43 after two divisions, so "1.43MB"; 999
        // bytes stays "999bytes".
        int idx = 0;
        double size = dataSizeByBytes;

        while (size > 1000)
        {
            size /= 1024;
            idx += 1;
        }

        switch (idx)
        {
            case 1:
                return string.Format("{0}KB", size.ToString("n2"));
            case 2:
                return string.Format("{0}MB", size.ToString("n2"));
            case 3:
                return string.Format("{0}GB", size.ToString("n2"));
            default:
                return string.Format("{0}bytes", dataSizeByBytes);
        }
    }
}
