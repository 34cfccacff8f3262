/*
 * Wraps the auction manager singleton for favorite players and for jumping to the auction part of
 * the player recruit scene. ApplyFavoritePlayer toggles a favorite: it sends the add or remove
 * request, updates the local list at once and shows a message. It also refreshes the recruit
 * screen when that screen is showing the favorites list. The two navigation methods reset the
 * recruit list to a single player ID and load the auction sub-scene only if that ID is accepted.
 */
namespace Auction.App
{
    using UnityEngine;

    static internal class Utility
    {
        static public AuctionManager auctionMgr
        {
            get
            {
                return Singleton<AuctionManager>.Inst;
            }
        }

        static public bool ApplyFavoritePlayer(int playerID)
        {
            if (auctionMgr.IsFavorite(playerID))
            {
                Net.GProtocol.OnSend_N_AUCTION_FAVORITE_REMOVE(playerID);
                auctionMgr.RemoveFavorite(playerID);
            }
            else
            {
                Net.GProtocol.OnSend_N_AUCTION_FAVORITE_ADD(playerID);
                Singleton<UserBase>.Inst.InitPrevExchange();
                auctionMgr.AddFavorite(playerID);
            }

            // Read back from the manager rather than taken from the branch, so the return value
            // matches the list's state after the toggle.
            bool add = auctionMgr.IsFavorite(playerID);

            MessageUI.Active(!add ? 933112 : 933111, 1.5f, true, false, null, true);

            // 선수 영입 화면이면, 갱신해주어야 함.
            PlayerRecruitScene scene = AppScene.scene as PlayerRecruitScene;
            if (null != scene)
            {
                PlayerRecruitAuctionScene part = scene.sceneMgr.currentObject as PlayerRecruitAuctionScene;
                if (null != part && part.currStat == PlayerRecruit.AuctionState.Favorite)
                {
                    part.ChangeState(part.currStat);
                }
            }

            return add;
        }

        static public bool IsFavorite(int playerID)
        {
            return auctionMgr.IsFavorite(playerID);
        }

        static public void AddFavorite(int playerID)
        {
            auctionMgr.AddFavorite(playerID);
        }

        static public void RemoveFavorite(int playerID)
        {
            auctionMgr.RemoveFavorite(playerID);
        }

        static public void SearchPlayerOtherScene(int uID)
        {
            // Non-positive IDs skip the card lookup and go straight to the not-found message.
            PlayerBase playerBase = (0 >= uID) ? null : Singleton<CardManager>.Inst.FindCard(uID);

            if (null == playerBase)
            {
                MessageUI.Active(933097, 3.0f, true, false, null, true);
                return;
            }

            // The list is cleared first so it holds only this player's ID.
            Singleton<AuctionManager>.Inst.recruitInfo.ClearListPlayerID();

            if (Singleton<AuctionManager>.Inst.recruitInfo.AddListPlayerID(playerBase.playerID))
                AppScene.Load(SceneType.PlayerRecruitScene, (int)PlayerRecruitSubScene.Type.Auction, false);
        }

        static public void OnAuctonMove(int playerID)
        {
            Singleton<AuctionManager>.Inst.recruitInfo.ClearListPlayerID();

            if (Singleton<AuctionManager>.Inst.recruitInfo.AddListPlayerID(playerID))
                AppScene.Load(SceneType.PlayerRecruitScene, (int)PlayerRecruitSubScene.Type.Auction, false);
        }
    }
}
