/*
 * Owns the recruit scene's four top-level panels and opens or removes each one through a slot in
 * the UI enum. Each Active call loads its panel from a "PlayerRecruit/..." resource path with find
 * set to false, and each matching Inactive call removes the panel from the same slot. Init must
 * size the slot table before the base class initializes.
 */
using UnityEngine;

public class PlayerRecruitSceneUI : UIManager
{
    public enum UI
    {
        /// <summary>
        /// Values index the slots created in Init, so Max must stay last. Any new panel goes before
        /// it so the slot count grows with it.
        /// </summary>
        PlayerRecruitLobby = 0,
        PlayerRecruitAuction,
        PlayerRecruitScout,
        PlayerRecruitPlayerPiece,
        
        Max,
    }


    //################################################################################
    // 함수
    //################################################################################
    public PlayerRecruitSceneUI() { }

    public override void Init() {
        // The slot table has to exist before base.Init runs. Its size is Max, which is four for
        // the panels listed above.
        NewBases((int)UI.Max);
        base.Init();
    }

    public override void Clear() {
        base.Clear();
    }


    ////////////////////////////////////////////////////
    /// PlayerRecruitLobby
    public PlayerRecruitLobbySceneUI ActivePlayerRecruitLobbyUI()
    {
        // Unlike the other Active methods, this one logs nothing when the result is null. It hands
        // the possibly null panel straight back to the caller.
        PlayerRecruitLobbySceneUI uiPlayerRecruit = Active<PlayerRecruitLobbySceneUI>((int)UI.PlayerRecruitLobby, new UIResc("PlayerRecruit/PlayerRecruitLobbySceneUI"), find: false);
        return uiPlayerRecruit;
    }

    public void InactivePlayerRecruitMainUI()
    {
        // Despite its name, this removes the Lobby slot, the same slot that
        // ActivePlayerRecruitLobbyUI fills.
        Remove((int)UI.PlayerRecruitLobby);
    }

    //////////////////////////////////////////////////
    /// PlayerRecruitAuction
    public PlayerRecruitAuctionSceneUI ActivePlayerRecruitAuctionUI()
    {
        PlayerRecruitAuctionSceneUI uiAuction = Active<PlayerRecruitAuctionSceneUI>((int)UI.PlayerRecruitAuction, new UIResc("PlayerRecruit/PlayerRecruitAuctionSceneUI"), find: false);
        if (uiAuction == null)
        {
            Debug.LogError("[PLAYER RECRUIT] auctionUI active is faild!");
        }

        return uiAuction;
    }

    public void InactivePlayerRecruitAuctionUI()
    {
        Remove((int)UI.PlayerRecruitAuction);
    }

    //////////////////////////////////////////////////
    /// PlayerRecruitScout
    public PlayerRecruitScoutSceneUI ActivePlayerRecruitScoutUI()
    {
        PlayerRecruitScoutSceneUI uiPlayerRecruit = Active<PlayerRecruitScoutSceneUI>((int)UI.PlayerRecruitScout, new UIResc("PlayerRecruit/ScoutSceneUI"), find: false);
        if (uiPlayerRecruit == null)
        {
            Debug.LogErrorFormat("[SCOUT] ScoutSceneUI active is failed!");
        }

        return uiPlayerRecruit;
    }

    /// <summary>
    /// Always returns null after removing the panel. Assigning the result therefore leaves the
    /// caller with no reference to the removed scout UI.
    /// </summary>
    public PlayerRecruitScoutSceneUI InactivePlayerRecruitScoutUI()
    {
        Remove((int)UI.PlayerRecruitScout);

        return null;
    }

    //////////////////////////////////////////////////
    /// PlayerPiece
    public PlayerRecruitPlayerPieceSceneUI ActivePlayerRecruitPlayerPieceUI()
    {
        PlayerRecruitPlayerPieceSceneUI uiPlayerPiece = Active<PlayerRecruitPlayerPieceSceneUI>((int)UI.PlayerRecruitPlayerPiece, new UIResc("PlayerRecruit/PlayerPieceSceneUI"), find: false);
        if (uiPlayerPiece == null)
        {
            Debug.LogErrorFormat("[PLAYER PIECE] PlayerPieceSceneUI active is failed!");
        }

        return uiPlayerPiece;
    }

    /// <summary>
    /// Same pattern as the scout version: the slot is removed and null is returned in every case.
    /// </summary>
    public PlayerRecruitPlayerPieceSceneUI InactivePlayerRecruitPlayerPieceUI()
    {
        Remove((int)UI.PlayerRecruitPlayerPiece);

        return null;
    }
}
