/*
 * Finishes loading after login or patching. Enter starts Preload on the scene's MonoBehaviour,
 * which reloads the data tables. In patch mode it then loads the shared asset bundles behind a
 * progress bar before moving to ServerConnect. A failed table load ends in the Error state
 * instead.
 */
using System.Collections;
using System.IO;
using UnityEngine;

public class PatchComplete : LoginState
{
    public PatchComplete(TStateManager<LoginSceneSeq> stateManager, LoginScene sceneManager) : base(stateManager, sceneManager) { }

    public override void Enter()
    {
        base.Enter();
        sceneMgr.StartCoroutine(Preload());
    }

    IEnumerator Preload()
    {
        sceneUI.UpdateStateMsg(Manage.Utility.GetString(999036));
        // Waiting one frame lets the status text draw before the blocking reload.
        yield return 0;

        AppData.Destroy();
        if (AppData.Initialize() == false)
        {
            ChangeState(LoginSceneSeq.Error, true);
            yield break;
        }
        // The club's buff slots are sized from ClubLevelUpTBL, loaded just now.
        Singleton<ClubManager>.Inst.Initialize();
        // Versus.Utility reads VersusDefineTBL (the ticket count the lobby shows) once, as the versus
        // manager is set up: after the tables are loaded.
        Singleton<VersusManager>.Inst.Initialize();

        if (!Config.isPatchMode)
        {
            ChangeState(LoginSceneSeq.ServerConnect, false);
            yield break;
        }

        DirectoryInfo dirInfo = new DirectoryInfo(Garlania.Service.Patch.PatchDir.assetBundleDir);
        var resourcesFileInfo = dirInfo.GetFiles("texture_playerphoto*");        

        // The total is two fixed bundles plus, on Android only, one per texture_playerphoto file.
        // With three such files the bar reads 0, 20, 40, 60 and 80 percent before each load, then
        // 100.
        int nTotalLoad = Application.platform != RuntimePlatform.Android ? 2 : resourcesFileInfo.Length + 2;
        int nCurrentLoad = 0;

        // The post-increment shows the share finished before this load, so the first update is
        // always 0.
        sceneUI.UpdateLoad((float)nCurrentLoad++ / nTotalLoad * 100f);
        yield return 0;

        // texture
        AssetLoader.LoadAssetBundle("UIAtlas", true);

        sceneUI.UpdateLoad((float)nCurrentLoad++ / nTotalLoad * 100f);
        yield return 0;
        AssetLoader.LoadAssetBundle("UIPlayerCard", true);

        if (Application.platform == RuntimePlatform.Android)
        {
            for (int i = 0; i < resourcesFileInfo.Length; ++i)
            {
                sceneUI.UpdateLoad((float)nCurrentLoad++ / nTotalLoad * 100f);
                yield return 0;

                AssetLoader.LoadAssetBundle(resourcesFileInfo[i].Name);
            }
        }

        sceneUI.UpdateLoad(100f);
        yield return 0;
        ChangeState(LoginSceneSeq.ServerConnect, false);
        yield break;
    }
}
