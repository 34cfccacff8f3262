/*
 * Fills the substitute list of the player-change screen from a CacheData selection. Refresh
 * chooses the bench list that fits the outgoing player and loads it into a fixed set of slots.
 * SetInfo then marks the chosen incoming player and sets position warnings for the outgoing
 * player's spot. Select and change callbacks set on this list are passed down to every filled
 * slot.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Unit;
using Match;

namespace MatchPlayerChange
{
    public class MatchChangePlayerSubListUI : UIBase
    {		
		[SerializeField] private MatchChangePlayerSubPlayer[] item_SubPlayers;
		[SerializeField] private UIScrollView scrollView_Object;
		[SerializeField] private UIGrid grid_Object;
		
		public Action<PlayerChangeData> onSelect { get; set;}
		public Action onChange { get; set;}
		private bool isInit { get; set; }

		#region Clear
		public override void Clear ()
		{
			if (item_SubPlayers != null) {
				for(int i=0; i<item_SubPlayers.Length; i++) {
					if (item_SubPlayers[i] != null) {
						item_SubPlayers[i].Clear();
					}
				}	
			}
			isInit = false;
			base.Clear();
		}
		#endregion

		#region Apply
		public void Refresh(CacheData cacheData)
		{
			if (cacheData == null) {
				return;
			}

			if (cacheData.outPlayer != null) {
				// A defending team replacing a pitcher sees substitute defenders; any other case
				// shows substitute offenders. The scroll view is reset only when no incoming
				// player is chosen yet.
				ApplyList(
					((cacheData.outPlayer.lineupData.IsPitcherPosition() && !cacheData.isOffenceTeam) ? cacheData.changeMgr.subDefenders : cacheData.changeMgr.subOffenders),
					cacheData.changeMgr,
					(cacheData.inPlayer == null),
					cacheData.isImpossibleChange
					);
			}
			
			SetInfo(
				cacheData.outPlayerData, 
				cacheData.inPlayerData, 
				cacheData.isOffenceTeam
				);
		}

		private void ApplyList(List<PlayerChangeData> subPlayers, MatchChangeManager changeMgr, bool isReposition, bool isImpossibleChange)
		{
			if (subPlayers == null) {
				return;
			}
			for(int i=0; i<item_SubPlayers.Length; i++) {
				// Each slot shows the substitute at the same index unless that index is past the
				// list or the player was already changed in. Otherwise the slot is hidden through
				// Apply(null).
				if (item_SubPlayers[i] != null && 0 < subPlayers.Count && subPlayers.Count > i && subPlayers[i] != null && !changeMgr.IsChangedPlayer(subPlayers[i].playerID)) {
					item_SubPlayers[i].Apply(subPlayers[i]);
					item_SubPlayers[i].onSelect = onSelect;
					item_SubPlayers[i].onChange = onChange;
					item_SubPlayers[i].isImpossibleChange = isImpossibleChange;
				}else{
					item_SubPlayers[i].Apply (null);
				}	
			}
			if (grid_Object != null) {
				grid_Object.repositionNow = true;
				grid_Object.Reposition();
			}
			if (scrollView_Object != null) {
				if (isReposition) {
					scrollView_Object.ResetPosition();
				}
			}
		}

		/// <summary>
		/// First clears select and change state on every slot. It then selects the slot holding the
		/// incoming player and shows its change button only if an outgoing player is also chosen.
		/// </summary>
		private void SetInfo(PlayerChangeData outPlayer, PlayerChangeData inPlayer, bool bOffence)
		{
			for(int i=0; i<item_SubPlayers.Length; i++) {
				if (item_SubPlayers[i] != null) {
					item_SubPlayers[i].SetSelect(false);
					item_SubPlayers[i].SetChangalbe(false);
					
					if (inPlayer != null && item_SubPlayers[i].player != null && item_SubPlayers[i].player.playerID == inPlayer.playerID) {
						item_SubPlayers[i].SetSelect(true);
						item_SubPlayers[i].SetChangalbe(outPlayer != null);
					}
					
					if (outPlayer != null) {
						// Warnings check the position being vacated: the pitcher slot for a
						// defending pitcher, otherwise the batting position.
						if (!bOffence && outPlayer.lineupData.IsPitcherPosition()) {
							item_SubPlayers[i].SetPosWarning(outPlayer.lineupData.pitcher_pos);
						}else{
							item_SubPlayers[i].SetPosWarning(outPlayer.lineupData.batter_pos);
						}
					}
				}
			}
		}
		#endregion
    }
}
