/*
 * Keyed state machine over the four recruit sub-scenes, built on TSceneManager. Initialize needs
 * the owning scene before anything else, and it registers one sub-scene object per type, with
 * Lobby the only one marked as root. OnBack lets the active sub-scene respond first, then steps
 * back through the manager's history with Return.
 */
using UnityEngine;

//===================================================================
// <summary>
// 선수 영입 씬 매니저 클래스
// </summary>
//===================================================================
public class PlayerRecruitSceneManager : TSceneManager<PlayerRecruitSubScene.Type>
{
    #region -variables
    /// <summary>
    /// 메인 씬
    /// </summary>
    public PlayerRecruitScene scene { get; set; }

     /// <summary>
    /// ui 엘리먼트
    /// </summary>
    public PlayerRecruitSceneUI sceneUI { get { return scene.sceneUI; } }

    #endregion

    #region -Interface (external)
	public bool Initialize(PlayerRecruitScene obj)
	{
        scene = obj;
        if (null == scene)
        {
            Debug.LogError("[PLAYER RECRUIT] scene object is not!!");
            return false;
        }

		Initialize();
        Add(PlayerRecruitSubScene.Type.Lobby, new PlayerRecruitLobbyScene(scene, true, true));   
        Add(PlayerRecruitSubScene.Type.Auction, new PlayerRecruitAuctionScene(scene, false, true));
        Add(PlayerRecruitSubScene.Type.Scout, new PlayerRecruitScoutScene(scene, false, true));
        Add(PlayerRecruitSubScene.Type.PlayerPiece, new PlayerRecruitPlayerPieceScene(scene, false, true));
		return true;
	}

    public void Destroy()
    {
        if (null != scene)
        {
            // Base teardown runs only while scene is set, and scene is then cleared, so a second
            // Destroy does nothing.
            base.Destroy();
            scene = null;
        }
    }

    public bool OnBack()
    {
        // currentObject may be null or another type; then the back press goes straight to Return.
        PlayerRecruitSubScene subScene = currentObject as PlayerRecruitSubScene;
        if (subScene != null && subScene.OnBack())
            return true;

        return Return();
    }
    #endregion
}
