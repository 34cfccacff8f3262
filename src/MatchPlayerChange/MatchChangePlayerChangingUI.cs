/*
 * Runs the substitution screen as a state. Enter initializes once, resets the shared CacheData,
 * builds the main list from it and redraws; Execute ticks the timer; Exit resets the cache and
 * clears the child widgets. Selections from both lists go through CacheData.SelectPlayer, and each
 * action ends in Refresh. Refresh pushes the cached out and in players into both lists, the two
 * info boxes and the stat comparison, then updates the timer, the buttons and the frame title.
 * OnChange records one swap in the change manager, and OnChangeCompelte hands the recorded changes
 * to the owner.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Card;
using Match;
using Unit;

// 다승 변경 UI
// [MatchPopup Changing]
namespace MatchPlayerChange
{
	/// <summary>
	/// Match Change Player Changing UI Class.
	/// </summary>
	public class MatchChangePlayerChangingUI : UIBase, ISubUI, IState
	{
		///////////////////////////////////////////////////////////////////////
		// Define Field
		///////////////////////////////////////////////////////////////////////
		
		private bool isInit { get; set; }
		/// <summary>
		/// Created in Init and handed to both lists on each Refresh, so every widget reads the same
		/// selection and change manager.
		/// </summary>
		public CacheData cacheData { get; set; }
		
		public Action onChangeCancel { get; set; }
		public Action<List<ChangeData>> onChangeCompelte { get; set; }

		[SerializeField]
		private MatchChangePlayerInfoBoxUI item_OutPlayerInfo;
		[SerializeField]
		private MatchChangePlayerInfoBoxUI item_InPlayerInfo;

		[SerializeField]
		private PlayerStatCompareUI item_Compare;

		[SerializeField]
		private MatchChangePlayerMainListUI item_MainPlayers;
		[SerializeField]
		private MatchChangePlayerSubListUI item_SubPlayers;

		[Serializable]
		public class TimerUI
		{
			public UILabel label_SingleDesc;
			public UILabel label_MultyDesc;
			public UILabel label_Timer;
			public GameObject group_Single;
			public GameObject group_Multy;

			/// <summary>
			/// Read on every call, so it follows the current match instance.
			/// </summary>
			private GameMode gameMode { get { return Match.Instance.gameMode; } }

			/// <summary>
			/// Single-player modes show the single group. Versus shows the multi group with the
			/// change time cut to whole seconds, so 12.8 shows as 12. Modes not listed leave both
			/// groups as they are.
			/// </summary>
			public void Apply()
			{
				switch(gameMode)
				{
					case GameMode.Season:
					case GameMode.TurnVersus:
					case GameMode.Tutorial:
					case GameMode.HomerunMode:
					case GameMode.Editor:
						if(group_Single != null) UIUtil.SetActive(group_Single, true);
						if(group_Multy != null) UIUtil.SetActive(group_Multy, false);
					break;
					case GameMode.Versus:
						if(group_Single != null) UIUtil.SetActive(group_Single, false);
						if(group_Multy != null)
						{
							UIUtil.SetActive(group_Multy, true);
							if(label_Timer != null)
								UIUtil.SetLabel(label_Timer, ((int)Match.Instance.gameMgr.gameInfo.changePlayerTime).ToString());
						}
					break;
				}
			}
			/// <summary>
			/// Called from Execute while the state runs; only Versus updates the countdown.
			/// </summary>
			public void Update()
			{
				switch(gameMode)
				{
					case GameMode.Versus:
						UIUtil.SetLabel(label_Timer, ((int)Match.Instance.gameMgr.gameInfo.changePlayerTime).ToString());
					break;
				}
			}
		}

		[Serializable]
		public class ButtonGroupUI
		{
			public UIButton button_Change;
			public UIButton button_Reset;

			public void Apply(CacheData cacheData)
			{
				if(cacheData == null) return;

				// Both buttons are enabled only while the change manager's IsChanged returns true.
				if(button_Change != null) button_Change.isEnabled = cacheData.changeMgr.IsChanged();
				if(button_Reset != null) button_Reset.isEnabled = cacheData.changeMgr.IsChanged();
			}
		}

		[SerializeField]
		private TimerUI item_Timer;

		[SerializeField]
		private ButtonGroupUI item_ButtonGroup;

		[SerializeField]
		private StringUIs unit_Strings;

		[SerializeField]
		private BoxBaseFrameUI unit_BoxFrame;

		[SerializeField]
		private GameObject go_ImpossibleChange;

		///////////////////////////////////////////////////////////////////////
		// Operation Function
		///////////////////////////////////////////////////////////////////////	
		public override void Init()
		{
			base.Init();

			// Init builds a new cache. Enter runs Init only while isInit is false, and Clear
			// resets that flag, so an Exit followed by an Enter gets a fresh cache.
			cacheData = new CacheData();

			if(item_MainPlayers != null)
			{
				// Main and sub rows share OnChange, so the change button on either list swaps the
				// pair currently cached.
				item_MainPlayers.onSelect = OnMainSelect;
				item_MainPlayers.onChange = OnChange;
			}

			if(item_SubPlayers != null)
			{
				item_SubPlayers.onSelect = OnSubSelect;
				item_SubPlayers.onChange = OnChange;
			}

			SetStrings();

			isInit = true;
		}

		public override void Clear()
		{
			if(item_OutPlayerInfo != null) item_OutPlayerInfo.Clear();
			if(item_InPlayerInfo != null) item_InPlayerInfo.Clear();

			if(item_Compare != null) item_Compare.Clear();

			if(item_MainPlayers != null) item_MainPlayers.Clear();
			if(item_SubPlayers != null) item_SubPlayers.Clear();

			// Lets the next Enter run Init again.
			isInit = false;

			base.Clear();
		}

		public void Refresh()
		{
			// main players
			if(item_MainPlayers != null)
				item_MainPlayers.Refresh(cacheData);
			// sub players
			if(item_SubPlayers != null)
				item_SubPlayers.Refresh(cacheData);

			// info window
			bool bPitcher = false;
			if(cacheData.outPlayer != null && cacheData.outPlayer.isPitcher)
				bPitcher = true;

			// A sub-lineup out player still counts as a pitcher when isLineupPitcher is set, which
			// switches the info boxes and the comparison to the pitcher layout.
			if(bPitcher == false)
			{
				if(cacheData.outPlayer != null && cacheData.outPlayer.isLineupSubPlayer)
				{
					if(cacheData.outPlayer.isLineupPitcher)
					{
						bPitcher = true;
					}
				}
			}

			// info window - out
			if(item_OutPlayerInfo != null)
			{
				// With no out player, the overload that keeps the box's previous pitcher flag is
				// used and the box shows its empty group.
				if(cacheData.outPlayer != null)
					item_OutPlayerInfo.Apply(cacheData.outPlayer, bPitcher);
				else
					item_OutPlayerInfo.Apply(cacheData.outPlayer);
			}

			// [QATest] BM1-668, BM1-667 - 선발교체 산발출장 연장 교체 불가 수정.
			bool bImpossible = false;
			// The notice is shown only while an out player is selected and the cache marks the
			// change as impossible.
			if(cacheData.outPlayer != null)
			{
				bImpossible = cacheData.isImpossibleChange;
			}
			UIUtil.SetActive(go_ImpossibleChange, bImpossible);

			// info window - in
			if(item_InPlayerInfo != null)
			{
				// Passing the out player lets the in box choose its pitcher-specific empty group
				// when no in player is selected yet.
				if(cacheData.outPlayer != null)
					item_InPlayerInfo.Apply(cacheData.inPlayer, bPitcher, cacheData.outPlayer);
				else
					item_InPlayerInfo.Apply(cacheData.inPlayer, cacheData.outPlayer);
			}

			// compare
			if(item_Compare != null)
			{
				// Pitchers are compared at P, and batters at the out player's batting position
				// from the lineup data.
				if(cacheData.outPlayer != null)
					item_Compare.Apply(cacheData.outPlayer, cacheData.inPlayer, bPitcher, bPitcher ? PlayerPosition.P : cacheData.outPlayerData.lineupData.batter_pos);
				else
					item_Compare.Apply(cacheData.outPlayer, cacheData.inPlayer, bPitcher ? PlayerPosition.P : cacheData.outPlayerData.lineupData.batter_pos);
			}

			if(item_Timer != null)
				item_Timer.Apply();

			if(item_ButtonGroup != null)
				item_ButtonGroup.Apply(cacheData);

			if(unit_BoxFrame != null)
				unit_BoxFrame.SetTitleString(cacheData.isOffenceTeam ? 910045 : 910044);
		}

		private void SetStrings()
		{
			// Fills eleven string slots by index; slots 5 and 6 get the same text.
			StringUIs.SetLabel(unit_Strings, 0, 910047);
			StringUIs.SetLabel(unit_Strings, 1, 910048);
			StringUIs.SetLabel(unit_Strings, 2, 910344);
			StringUIs.SetLabel(unit_Strings, 3, 910302);
			StringUIs.SetLabel(unit_Strings, 4, 910303);
			StringUIs.SetLabel(unit_Strings, 5, 910345);
			StringUIs.SetLabel(unit_Strings, 6, 910345);
			StringUIs.SetLabel(unit_Strings, 7, 910366);
			StringUIs.SetLabel(unit_Strings, 8, 910367);
			StringUIs.SetLabel(unit_Strings, 9, 910368);
			StringUIs.SetLabel(unit_Strings, 10, 910369);
		}

		/// <summary>
		/// Raises the main select event.
		/// </summary>
		/// <param name="player">Player.</param>
		public void OnMainSelect(PlayerChangeData player)
		{
			// The cache decides whether the picked player becomes the out or the in player;
			// Refresh then redraws the new pair.
			cacheData.SelectPlayer(player);
			Refresh();
		}

		/// <summary>
		/// Raises the sub select event.
		/// </summary>
		/// <param name="player">Player.</param>
		public void OnSubSelect(PlayerChangeData player)
		{
			cacheData.SelectPlayer(player);
			Refresh();
		}

		/// <summary>
		/// Raises the change event.
		/// </summary>
		public void OnChange()
		{
			if(cacheData != null)
			{
				// A missing side goes to the change manager as ID 0. Clearing the cached pair
				// afterwards makes the next pick start a new pair.
				int inPlayerId = (cacheData.inPlayer == null) ? 0 : cacheData.inPlayer.playerID;
				int outPlayerId = (cacheData.outPlayer == null) ? 0 : cacheData.outPlayer.playerID;
				cacheData.changeMgr.Change(inPlayerId, outPlayerId);
				cacheData.ResetPlayer();
				Refresh();
			}
		}

		/// <summary>
		/// Raises the change compelte event.
		/// </summary>
		public void OnChangeCompelte()
		{
			if(cacheData != null)
			{
				List<ChangeData> changeDataList;
				// Collects the recorded changes. A non-null list goes to onChangeCompelte, and a
				// null list goes to onChangeCancel.
				cacheData.changeMgr.ChangeComplete(out changeDataList);

				if(changeDataList != null && 0 <= changeDataList.Count)
				{
					if(onChangeCompelte != null) onChangeCompelte(changeDataList);
				}
				else
				{
					// 교체된것이 없다.
					if(onChangeCancel != null) onChangeCancel();
				}
			}
		}

		/// <summary>
		/// Raises the change reset event.
		/// </summary>
		public void OnChangeReset()
		{
			// Drops the pending changes through the cache, then redraws so the buttons follow the
			// manager's IsChanged again.
			cacheData.ChangeReset();
			Refresh();
		}

		///////////////////////////////////////////////////////////////////////
		// Status Function
		///////////////////////////////////////////////////////////////////////	
		public void Enter()
		{
			SetActive(true);

			// Init must come before cacheData.Init because it creates the cache and wires the list
			// callbacks.
			if(isInit == false)
				Init();

			cacheData.Init();
			// Only the main list is built here; both lists get their data in the Refresh that
			// follows.
			if(item_MainPlayers != null)
				item_MainPlayers.Init(cacheData);

			Refresh();
		}
		
		public void Execute()
		{
			// Runs each time the state executes, so the Versus countdown stays current.
			if(item_Timer != null)
				item_Timer.Update();
		}
		
		public void Exit()
		{
			// The cache is reset before Clear, and Clear also marks the screen uninitialized, so
			// the next Enter rebuilds everything.
			cacheData.Reset();
			Clear();
			SetActive(false);
		}
	}	
}
