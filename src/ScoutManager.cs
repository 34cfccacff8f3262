/*
 * Singleton holding the client's scouting state: the scouters of the scout scene, a separate lobby
 * list, the selected scouter and player, the option choices and the shared ScoutEventInfo.
 * SetSelectScouter stores the chosen scout kind in selectedScouterIndex, and most getters then
 * read names and events for that kind. Kinds start at 1 and index the event arrays at kind - 1,
 * while 0 in selectedScouterIndex means nothing is selected. Initialize must run first, because
 * several list methods skip null checks.
 */
using System;
using System.Collections.Generic;


    public class ScoutManager : Singleton<ScoutManager>
	{
		#region Miembros públicos

		/// <summary>
		/// AddScouterInfo replaces an entry with the same btScoutKind instead of adding a second
		/// one, so this list holds at most one entry per kind when filled that way.
		/// </summary>
		public List<global::Scouter>	lstScouter		    { get; set; }	
		/// <summary>
		/// Lobby copy of the scouters, kept apart from lstScouter and maintained only by the lobby
		/// methods near the end.
		/// </summary>
		public List<global::Scouter>    lstLobbyScouter	{ get; set; }

		public SCOUT_STATE              sceneState          { get; private set; }

		public global::Scouter          selectedScouter     { get; set; }
		/// <summary>
		/// Holds the scout kind set by SetSelectScouter, not a position in lstScouter. A value of 0
		/// means nothing is selected, and the option methods return early.
		/// </summary>
		public int                      selectedScouterIndex{ get; set; }
		public int                      selectedPlayerIndex { get; set; }

		public ScoutEventInfo           scoutEventInfo      { get; set; }

		public bool                     isLoaded_ScoutPacket{ get; set; }

		/// <summary>
		/// One entry per SCOUTER_OPTION_TYPE: 0 means the option is not chosen, and any other value
		/// is the id stored by SetSelectedScouterOptionStateByType.
		/// </summary>
		public int[]                    selectedScouterOptionState;
		
		public DateTime[]               m_EnterSceneTime;
        public DateTime[]               m_EnterLobbySceneTime;

        #endregion Miembros públicos

		#region Miembros - ScoutManager

		/// <summary>
		/// Creates only members that are still null, so a repeated call keeps existing lists,
		/// events and option choices, but it always resets the selection indices and the loaded
		/// flag.
		/// </summary>
		public void Initialize()
		{
			if (lstScouter == null)
				lstScouter = new List<Scouter>();

			if (lstLobbyScouter == null)
				lstLobbyScouter = new List<Scouter>();

			if (selectedScouter == null)
				selectedScouter = new Scouter();

			if (scoutEventInfo == null)
				scoutEventInfo = new ScoutEventInfo();

			if (selectedScouterOptionState == null)
			{
				selectedScouterOptionState = new int[(int)SCOUTER_OPTION_TYPE.MAX];
				for (int i = 0; i < (int)SCOUTER_OPTION_TYPE.MAX; i++)
				{
					selectedScouterOptionState[i] = 0;
				}
			}

			selectedScouterIndex = 0;
			selectedPlayerIndex = 0;
			isLoaded_ScoutPacket = false;
		}

		/// <summary>
		/// Drops lstScouter, scoutEventInfo and selectedScouter, but only empties lstLobbyScouter;
		/// a later Initialize recreates whatever was dropped.
		/// </summary>
		public void Destroy()
		{
			if ( lstScouter != null )
				lstScouter.Clear();

			if ( lstLobbyScouter != null )
				lstLobbyScouter.Clear();

			lstScouter = null;
			scoutEventInfo = null;
			selectedScouter = null;
		}

		public void Cleanup()
		{
            // Unlike Destroy, this keeps the list instance and the event info; it needs Initialize
            // to have run first.
            lstScouter.Clear();
        }

		#endregion Miembros - ScoutManager

		#region Método - ScoutManager

		public void OnStatus( SCOUT_STATE state )
		{
			sceneState = state;
		}

		public void SetSelectScouter(byte scouterKind)
		{
			// The kind is stored before the search, so selectedScouterIndex is set even when no
			// scouter of that kind exists, in which case selectedScouter becomes null.
			this.selectedScouterIndex = scouterKind;
			for (int i=0; i<lstScouter.Count; i++)
			{
				if (lstScouter[i].btScoutKind == scouterKind)
				{
					selectedScouter = lstScouter[i];
					return;
				}
			}
			
			selectedScouter = null;
		}

		public ScouterPlayer GetSelectedScoutPlayer()
		{
			if (selectedScouter == null)
				return null;
			
			foreach (ScouterPlayer scoutPlayer in selectedScouter.lstPlayerData)
			{
				if (scoutPlayer.btPlayerIndex == selectedPlayerIndex)
				{
					return scoutPlayer;
				}
			}

			return null;
		}

		public string GetSelectedScouterName()
		{
			string result = string.Empty;
			// Kinds outside 1 to 4, including 0 for no selection, give an empty string.
			switch (selectedScouterIndex)
			{
			case 1:
				result = Manage.Utility.GetString(931001);
				break;
			case 2:
				result = Manage.Utility.GetString(931002);
				break;
			case 3:
				result = Manage.Utility.GetString(931003);
				break;
			case 4:
				result = Manage.Utility.GetString(931004);
				break;
			}

			return result;
		}

		public string GetSelectedScouterOverall()
		{
			string result = string.Empty;
			List<ManageScoutSendData> listData = ManageScoutSendTBL.GetDataList();
			foreach (ManageScoutSendData info in listData)
			{
				if (info.nScoutKind == selectedScouterIndex)
				{
					int eventOverallMin = 0;
					int eventOverallMax = 0;
					if (scoutEventInfo != null)
					{
						eventOverallMin = scoutEventInfo.GetEventScoutOverallMinByType((byte)selectedScouterIndex);
						eventOverallMax = scoutEventInfo.GetEventScoutOverallMaxByType((byte)selectedScouterIndex);
					}
					// Event offsets are added to the table range. For example, a table range of 40
					// to 100 with event min 5 and max 10 gives "45-110". With no matching table
					// row, the result stays empty.
					result = string.Format("{0}-{1}", info.nOverallMin + eventOverallMin, info.nOverallMax + eventOverallMax);
					break;
				}
			}

			return result;
		}

		public string GetSelectedScoutIconName()
		{
			string result = string.Empty;
			switch (selectedScouterIndex)
			{
			case 1:
				result = "SCOUT_40-100";
				break;
			case 2:
				result = "SCOUT_50-100";
				break;
			case 3:
				result = "SCOUT_55-100";
				break;
			case 4:
				result = "SCOUT_80-120";
				break;
			}

			return result;
		}

		public bool IsEnableScoutBySelectedScouter()
		{
			if (selectedScouter == null)
				return false;

			// A scouter is usable only while nExpireSecond is above 0; with no selection the
			// result is false.
			if (0 < selectedScouter.nExpireSecond)
				return true;

			return false;
		}

		public void SetSelectedScouterOptionStateByType(SCOUTER_OPTION_TYPE type, int id)
		{
			if (this.selectedScouterIndex == 0)
				return;

			// The array is indexed directly by the enum value, so type must be below
			// SCOUTER_OPTION_TYPE.MAX.
			selectedScouterOptionState[(int)type] = id;
		}

		public int[] GetSelectedScouterOptionState()
		{
			return selectedScouterOptionState;
		}

		public int GetSelectedScouterOptionState(SCOUTER_OPTION_TYPE type)
		{
			if (this.selectedScouterIndex == 0)
				return 0;

			return selectedScouterOptionState[(int)type];
		}

		/// <summary>
		/// Adds the cost of each chosen option on top of the gameMoney and cash values passed in,
		/// so callers should start both at 0. With no scouter selected it returns false and leaves
		/// both unchanged.
		/// </summary>
		public bool CheckSelectedScouterOptionCostAll(ref int gameMoney, ref int cash)
		{
			if (selectedScouterIndex == 0)
				return false;

			for (int i=0; i<(int)SCOUTER_OPTION_TYPE.MAX; i++)
			{
				if (selectedScouterOptionState[i] == 0)
					continue;

				int nCostType = 0;
				int nCost = 0;
				nCost = ManageScoutOptionTBL.GetOptionCostByType((SCOUTER_OPTION_TYPE)i, out nCostType);

				// Starts at 0 so that, without an option event, IsActiveOptionEventByType leaves
				// it unchanged and no discount applies.
				byte btSaleValue = 0;
				if (scoutEventInfo != null)
					scoutEventInfo.IsActiveOptionEventByType((SCOUTER_OPTION_TYPE)i, ref btSaleValue);

				// Options priced in NetItemType.GOODS are added to gameMoney; every other cost
				// type is counted as cash.
				if (nCostType == (int)NetItemType.GOODS)
				{
					// The discount is truncated before it is subtracted: a cost of 333 with a 15
					// percent sale gives 333 - (int)49.95 = 333 - 49 = 284.
					gameMoney += ( nCost - (int)(nCost * ( (float)btSaleValue / 100f) ) );
				}
				else
				{
					cash += (nCost - (int)(nCost * ((float)btSaleValue / 100f)));
                }
			}

			return true;
		}

		public void ResetSelectedScouterOptionState()
		{
			for (int i = 0; i < (int)SCOUTER_OPTION_TYPE.MAX; i++)
			{
				selectedScouterOptionState[i] = 0;
			}
		}

		public ScoutFreeEvent GetSelectedScoutFreeEvent()
		{
			// These wrappers pass the current selection to the per-kind methods below.
			return GetScoutFreeEvent((byte)selectedScouterIndex);
		}

		public bool IsActiveSelectedScoutFreeEvent()
		{
			return IsScoutFreeEvent((byte)selectedScouterIndex);
		}

		public byte GetSelectedScoutDispatchSale()
		{
			return GetScoutDispatchSaleByKind((byte)selectedScouterIndex);
		}

		public byte GetSelectedScoutOptionEventSale(SCOUTER_OPTION_TYPE type)
		{
			// Option sales are stored per option type only, so the selected scouter plays no part
			// here.
			return GetScoutOptionEventSaleByType(type);
		}
		#endregion Método - ScoutManager

		#region Método - Scouter 

		public void AddScouterInfo( global::Scouter info ) {
			if (lstScouter == null)
				return;

			// Matches by btScoutKind: a scouter of the same kind is replaced in place, otherwise
			// the new one is appended.
			int index = 0;
			while(index < lstScouter.Count)
            {
				if (lstScouter[index].btScoutKind == info.btScoutKind)
				{
					lstScouter[index] = info;
					return;
                }

				index++;
            }

			lstScouter.Add( info );
        }

		/// <summary>
		/// Replaces the scouter of the same kind and selects it; if the list has no scouter of that
		/// kind, nothing is added and the selection stays as it was.
		/// </summary>
		public void RefreshScouterInfo(global::Scouter info)
		{
			int index = 0;
			while (index < lstScouter.Count)
			{
				if (lstScouter[index].btScoutKind == info.btScoutKind)
				{
					selectedScouter = info;
					lstScouter[index] = info;

					break;
				}

				index++;
			}
		}

		public int GetScouterCount()
		{
			if ( lstScouter == null )
				return 0;

			return lstScouter.Count;
		}

		public global::Scouter GetScouterByKind( byte scoutKind )
		{
			foreach (global::Scouter scouter in lstScouter) {
				if (scouter.btScoutKind == scoutKind)
				{
					return scouter;
				}
			}

			return null;
		}

		/// <summary>
		/// Marks every matching player of the given kind as complete and selects that scouter; the
		/// loops run to the end instead of stopping at the first match.
		/// </summary>
		public void CompleteScoutPlayer(byte scoutKind, byte playerIndex)
		{
			int index_1 = 0;
			while ( index_1 < lstScouter.Count ) {
				if (lstScouter[index_1].btScoutKind == scoutKind)
				{
					int index_2 = 0;
					while (index_2 < lstScouter[index_1].lstPlayerData.Count)
					{
						if (lstScouter[index_1].lstPlayerData[index_2].btPlayerIndex == playerIndex)
						{
							lstScouter[index_1].lstPlayerData[index_2].IsScoutComplete = 1;
							selectedScouter = lstScouter[index_1];
						}

						index_2++;
					}
				}

				index_1++;
            }

			// Set on whatever selectedScouter is after the loops, which is the earlier selection
			// when no player matched.
			selectedScouter.btScoutCount = 1;
        }
		
		public void SetScoutListBreak(byte scoutKind)
		{
			// The selection is cleared whether or not a scouter of this kind is removed.
			selectedScouterIndex = 0;

			int index = 0;
			while (index < lstScouter.Count)
			{
				if (scoutKind == lstScouter[index].btScoutKind)
				{
					// Only the first scouter of the kind is removed, and break ends the loop right
					// after the list shrinks.
					lstScouter.Remove(lstScouter[index]);
					break;
				}

				index++;
			}
		}

		public void AddScoutEventInfo(ScoutEventInfo info)
		{
			// Replacement happens only when an event info already exists, so after Destroy this
			// call has no effect until Initialize runs.
			if (scoutEventInfo == null)
				return;

			scoutEventInfo = info;
		}

		public ScoutEventInfo GetEventInfo()
		{
			if (scoutEventInfo == null)
				return null;

			return scoutEventInfo;
		}

		public void SetScouterEventInfo( byte scoutKind, ScouterEvent eventData )
		{
			if (scoutEventInfo == null)
				return;

			if (scoutEventInfo.lstEvent == null)
				return;

			scoutEventInfo.lstEvent[scoutKind-1] = eventData;
		}

		public ScouterEvent GetScouterEventInfo( byte scoutKind )
		{
			if (scoutEventInfo == null)
				return null;
			
			if (scoutEventInfo.lstEvent == null)
				return null;

			return scoutEventInfo.lstEvent[scoutKind - 1];
		}

		public byte GetScoutDispatchSaleByKind(byte scoutKind)
		{
			if ( scoutEventInfo == null )
				return 0;
			
			if ( scoutEventInfo.lstEvent == null )
				return 0;

			ScouterEvent scouterEvent = GetScouterEventInfo(scoutKind);
			if (scouterEvent == null)
				return 0;

			return scouterEvent.dispatchSalePer;
		}

		public bool IsActiveScoutDispatchSaleByAllKind()
		{
			for (int i=0; i<(int)SCOUTER_KIND_TYPE.SCOUTER_COUNT; i++)
			{
				// Kinds are 1-based, so loop index i checks kind i + 1; any kind with a dispatch
				// sale above 0 makes the result true.
				if (0 < GetScoutDispatchSaleByKind((byte)(i+1)))
				{
					return true;
				}
			}

			return false;
		}

		public ScouterOptionEvent GetScoutOptionEventByType(SCOUTER_OPTION_TYPE type)
		{
			if (scoutEventInfo == null)
				return null;

			if (scoutEventInfo.lstOptionEvent == null)
				return null;

			return scoutEventInfo.lstOptionEvent[(int)type];
		}

		public void AddScoutOptionEventInfo(SCOUTER_OPTION_TYPE type, byte optionSale)
		{
			if (scoutEventInfo == null)
				return;

			if (scoutEventInfo.lstOptionEvent == null)
				return;

			if (scoutEventInfo.lstOptionEvent[(int)type] == null)
				return;

			// Changes optionSale on the existing object instead of replacing the slot, so
			// isOptionEvent keeps its value.
			scoutEventInfo.lstOptionEvent[(int)type].optionSale = optionSale;
		}

		public byte GetScoutOptionEventSaleByType(SCOUTER_OPTION_TYPE type)
		{
			if (scoutEventInfo == null)
				return 0;

			ScouterOptionEvent scouterOptionEvent = GetScoutOptionEventByType(type);
			if (scouterOptionEvent == null)
				return 0;

			return scouterOptionEvent.optionSale;
		}

		public bool IsActiveScoutOptionEvent()
		{
			for (int i = 0; i < (int)SCOUTER_OPTION_TYPE.MAX; i++)
			{
				// Unlike the getters above, this reads scoutEventInfo and every slot without null
				// checks, so Initialize must have run.
				if (0 < scoutEventInfo.lstOptionEvent[i].optionSale)
				{
					return true;
				}
			}

			return false;
		}

		public void SetScoutFreeEvent( byte scoutKind, ScoutFreeEvent freeEvent )
		{
			if (scoutEventInfo == null)
				return;

			if ( scoutEventInfo.lstFreeEvent[(int)(scoutKind-1)] == null )
				return;

			scoutEventInfo.lstFreeEvent[(int)(scoutKind-1)] = freeEvent;
		}
		
		public ScoutFreeEvent GetScoutFreeEvent( byte scoutKind )
		{
			if ( scoutEventInfo == null )
				return null;

			if ( scoutEventInfo.lstFreeEvent[(int)(scoutKind-1)] == null )
				return null;

			return scoutEventInfo.lstFreeEvent[(int)(scoutKind - 1)];
		}

		public bool IsScoutFreeEvent( byte scoutKind )
		{
			if ( scoutEventInfo == null )
				return false;

			if ( scoutEventInfo.lstFreeEvent[(int)(scoutKind-1)] == null )
				return false;

			// Stricter than ScoutEventInfo.IsActiveFreeEventByKind: the flag must be set and
			// eventRemainTime must be exactly 0, so a free event with time left reads as false.
			if (scoutEventInfo.lstFreeEvent[(int)(scoutKind - 1)].isFreeEvent == true && 0 == scoutEventInfo.lstFreeEvent[(int)(scoutKind - 1)].eventRemainTime)
				return true;

			return false;
		}

		public bool IsActiveFreeEventByAllKind()
		{
			for (int i=0; i<(int)SCOUTER_KIND_TYPE.SCOUTER_COUNT; i++)
			{
				if (IsScoutFreeEvent((byte)(i+1)))
				{
					return true;
				}
			}

			return false;
		}

		public void RefreshLobbyScouterInfo(global::Scouter info)
		{
			if (lstLobbyScouter == null)
				return;

			int index = 0;
			while (index < lstLobbyScouter.Count)
			{
				if (lstLobbyScouter[index].btScoutKind == info.btScoutKind)
				{
					lstLobbyScouter[index] = info;
					return;
				}

				index++;
			}

			lstLobbyScouter.Add(info);
		}

		public int GetLobbyScouterCount()
		{
			if (lstLobbyScouter == null)
				return 0;

			return lstLobbyScouter.Count;
		}

		public global::Scouter GetLobbyScouterByKind(byte scoutKind)
		{
			foreach (global::Scouter scouter in lstLobbyScouter)
			{
				if (scouter.btScoutKind == scoutKind)
				{
					return scouter;
				}
			}

			return null;
		}

		public void RemoveLobbyScouterInfo(byte scoutKind)
		{
			int index = 0;
			while (index < lstLobbyScouter.Count)
			{
				if (lstLobbyScouter[index].btScoutKind == scoutKind)
				{
					global::Scouter scouter = lstLobbyScouter[index];
					lstLobbyScouter.Remove(scouter);
					return;
				}

				index++;
			}
		}

		public int CompareByScoutKind( global::Scouter left, global::Scouter right )
		{
			// Sorts by descending kind: with left kind 1 and right kind 3 the result is 1, so kind
			// 3 comes first.
			if ( left.btScoutKind < right.btScoutKind )
			{
				return 1;
			}
			else if ( left.btScoutKind > right.btScoutKind )
			{
				return -1;
			}

			return 0;
		}

		#endregion Método - Scouter
	}
