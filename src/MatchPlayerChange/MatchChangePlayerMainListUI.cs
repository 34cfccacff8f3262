/*
 * Shows the team's lineup players by moving pooled row objects under fixed slot roots, with one
 * root per lineup index and separate root sets for offence and defence. Init sends the rows under
 * both root sets back to the pool. It then attaches a row to each slot of the side in use and
 * fills those whose index has a main player in the change manager. Refresh reapplies data to the
 * rows already under the slots and marks the cached out and in players. lstPlayers holds the
 * filled rows. Each row copies the list's callbacks when it is attached, so they must be set
 * before Init.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Match;

// 다승 변경 UI
// [MatchPopup Changing]
namespace MatchPlayerChange
{
	/// <summary>
	/// Match Changing Player Main List UI.
	/// </summary>
	public class MatchChangePlayerMainListUI : UIBase
	{
		///////////////////////////////////////////////////////////////////////
		// Field
		///////////////////////////////////////////////////////////////////////	
		// main
		/// <summary>
		/// The lst players.
		/// </summary>
		private List<MatchChangePlayerMainPlayer> lstPlayers = new List<MatchChangePlayerMainPlayer>();

		///////////////////////////////////////////////////////////////////////
		// User Unit Fields
		///////////////////////////////////////////////////////////////////////	
		[Serializable]
		public class ObjectPool
		{
			/// <summary>
			/// Holds the free rows as children. Attach takes its first child, and Detach gives it
			/// back a slot's first child.
			/// </summary>
			public GameObject parents;

			public void SetActive(bool bActive)
			{
				if(parents != null)
				{
					parents.SetActive(bActive);
				}
			}

			public GameObject Attach(GameObject _parent)
			{
				if(parents == null || _parent == null)
					return null;

				if(parents.transform.childCount <= 0)
					return null;

				// Moves the first free row under the slot and resets its local position and scale
				// so it sits at the slot's origin. An empty pool returns null.
				Transform getChild = parents.transform.GetChild(0);
				if(getChild == null)
					return null;

				getChild.parent = _parent.transform;
				getChild.localPosition = Vector3.zero;
				getChild.localScale = Vector3.one;

				return getChild.gameObject;
			}

			public GameObject Detach(GameObject _parent)
			{
				if(parents == null || _parent == null)
					return null;
				
				if(_parent.transform.childCount <= 0)
					return null;

				// Only the slot's first child goes back, one row per call.
				Transform getChild = _parent.transform.GetChild(0);
				if(getChild == null)
					return null;

				getChild.parent = parents.transform;
				getChild.localPosition = Vector3.zero;
				getChild.localScale = Vector3.one;
				
				return getChild.gameObject;
			}

			/// <summary>
			/// Returns null when nothing moved or when the moved object has no T component.
			/// </summary>
			public T Attach<T>(GameObject _parent) where T : UIBase
			{
				GameObject go = Attach(_parent);
				if(go == null)
					return null;
				return go.GetComponent<T>();
			}

			public T Detach<T>(GameObject _parent) where T : UIBase
			{
				GameObject go = Detach(_parent);
				if(go == null)
					return null;

				return go.GetComponent<T>();
			}
		}

		[SerializeField]
		private ObjectPool unit_objectPool;

		[SerializeField]
		private GameObject[] object_OffRoots;

		[SerializeField]
		private GameObject[] object_DefRoots;

		public Action<PlayerChangeData> onSelect
		{
			get; set;
		}

		public Action onChange
		{
			get; set;
		}

		///////////////////////////////////////////////////////////////////////
		// Override Function(Base)
		///////////////////////////////////////////////////////////////////////
		public override void Clear()
		{
			ClearList(object_OffRoots);
			ClearList(object_DefRoots);

			if(lstPlayers != null)
			{
				for(int i = 0; i < lstPlayers.Count; i++)
				{
					if(lstPlayers[i] != null)
					{
						lstPlayers[i].Clear();
					}
				}
				lstPlayers.Clear();
			}

			base.Clear();
		}

		///////////////////////////////////////////////////////////////////////
		// Unity Function
		///////////////////////////////////////////////////////////////////////
		public void Awake()
		{
			// Hides the pool so free rows are not drawn.
			if(unit_objectPool != null) unit_objectPool.SetActive(false);
		}

		///////////////////////////////////////////////////////////////////////
		// Operation Function
		///////////////////////////////////////////////////////////////////////	
		public void Init(CacheData cacheData)
		{
			if(cacheData == null) return ;

			// Both root sets are emptied before filling, so rows left from the other side go back
			// to the pool.
			GameObject[] getRoots = (cacheData.isOffenceTeam) ? object_OffRoots : object_DefRoots;

			ClearList(object_OffRoots);
			ClearList(object_DefRoots);

			ApplyList(getRoots, cacheData.changeMgr);
		}

		public void Reset()
		{
			// Clears the highlight, warning and change button on each listed row before SetSelect
			// marks the current pair.
			for(int i = 0; i < lstPlayers.Count; i++)
			{
				lstPlayers[i].SetSelect(false);
				lstPlayers[i].SetPosWarning(false);
				lstPlayers[i].SetChangable(false);
			}
		}

		public void Refresh(CacheData cacheData)
		{
			Reset();

			if(cacheData != null)
			{
				GameObject[] getRoots = (cacheData.isOffenceTeam) ? object_OffRoots : object_DefRoots;

				RefreshList(getRoots, cacheData.changeMgr);
				SetSelect(cacheData.outPlayer, cacheData.inPlayer);
			}
		}

		// apply
		/// <summary>
		/// Applies the list.
		/// </summary>
		/// <param name="roots">Roots.</param>
		/// <param name="changeMgr">Change mgr.</param>
		private void ApplyList(GameObject[] roots, MatchChangeManager changeMgr)
		{
			for(int i = 0; i < roots.Length; i++)
			{
				if(roots[i] != null)
				{
					// The row is attached before the data check, so a slot with no player at its
					// index holds a row that is neither applied nor listed until ClearList returns
					// it.
					MatchChangePlayerMainPlayer item = unit_objectPool.Attach<MatchChangePlayerMainPlayer>(roots[i]);
					if(item == null)
						continue;
					
					// Slot i shows mainPlayers[i]; with nine slots and nine main players, each
					// slot gets the player at its own index.
					if(changeMgr.mainPlayers == null || changeMgr.mainPlayers.Length <= 0 || changeMgr.mainPlayers.Length <= i || changeMgr.mainPlayers[i] == null)
						continue;
					
					item.Apply(changeMgr.mainPlayers[i]);
					
					// Copied when the row is attached, so later changes to this list's callbacks
					// do not reach rows already attached.
					item.onSelect = onSelect;
					item.onChange = onChange;

					lstPlayers.Add(item);
				}
			}
		}

		// refresh
		/// <summary>
		/// Refreshs the list.
		/// </summary>
		/// <param name="roots">Roots.</param>
		/// <param name="changeMgr">Change mgr.</param>
		private void RefreshList(GameObject[] roots, MatchChangeManager changeMgr)
		{
			for(int i = 0; i < roots.Length; i++)
			{
				if(roots[i] != null)
				{
					// Slots left empty by ApplyList are skipped.
					if(roots[i].transform.childCount <= 0)
						continue;

					Transform getChild = roots[i].transform.GetChild(0);
					if(getChild == null)
						continue;

					// Reapplies data to the row already under the slot without touching the pool,
					// so slot order stays as Init left it.
					MatchChangePlayerMainPlayer item = getChild.GetComponent<MatchChangePlayerMainPlayer>();
					if(item == null)
						continue;

					if(changeMgr.mainPlayers == null || changeMgr.mainPlayers.Length <= 0 || changeMgr.mainPlayers.Length <= i || changeMgr.mainPlayers[i] == null)
						continue;

					item.Apply(changeMgr.mainPlayers[i]);
				}
			}
		}

		// clear
		/// <summary>
		/// Clears the list.
		/// </summary>
		/// <param name="roots">Roots.</param>
		private void ClearList(GameObject[] roots)
		{
			for(int i = 0; i < roots.Length; i++)
			{
				if(roots[i] != null)
				{
					// Detaching from every slot before clearing lstPlayers also returns rows that
					// were never added to the list.
					MatchChangePlayerMainPlayer item = unit_objectPool.Detach<MatchChangePlayerMainPlayer>(roots[i]);
					if(item == null)
						continue;
				}
			}

			if(lstPlayers != null)
			{
				for(int i = 0; i < lstPlayers.Count; i++)
				{
					if(lstPlayers[i] != null)
					{
						lstPlayers[i].Clear();
					}
				}
				lstPlayers.Clear();
			}
		}

		/// <summary>
		/// Matches rows by playerID. The out row is highlighted in Color_21 and the in row in
		/// Color_13, and only the in row can show the change button.
		/// </summary>
		private void SetSelect(Player outPlayer, Player inPlayer)
		{
			for(int i = 0; i < lstPlayers.Count; i++)
			{
				if(lstPlayers[i] != null)
				{
					// out
					if(outPlayer != null && lstPlayers[i].player != null && lstPlayers[i].player.playerID == outPlayer.playerID)
					{
						lstPlayers[i].SetSelect(true, CustomColor.Color_21);
					}

					// in
					if(inPlayer != null && lstPlayers[i].player != null && lstPlayers[i].player.playerID == inPlayer.playerID)
					{
						lstPlayers[i].SetSelect(true, CustomColor.Color_13);

						bool bChangeAble = true;
						// [QATest] BM1-668, BM1-667 - 선발교체 산발출장 연장 교체 불가 수정. (선발투수시만)
						if (outPlayer != null && outPlayer.isPitcher)
						{
							if (outPlayer.playerBase.mainPosition == PlayerPosition.P || outPlayer.playerBase.mainPosition == PlayerPosition.SP || outPlayer.playerBase.mainPosition == PlayerPosition.RP || outPlayer.playerBase.mainPosition == PlayerPosition.CP)
							{
								// The button is held back when the out player has the pitcher
								// flag, a pitching main position, and zero at index 5 of the
								// pitcher record.
								int inning_pitching_outs = outPlayer.recorder.pitcherRecord.record[5];
								if (inning_pitching_outs == 0)
								{
									bChangeAble = false;
								}
							}
						}

						// [QATest] BM1-668, BM1-667 - 선발교체 산발출장 연장 교체 불가 수정. (예외 핸들링) - 1회엔 무조건 선발 가능
						if (outPlayer != null && Match.Instance.gameMgr.gameInfo.inning != 1 && outPlayer.position == PlayerPosition.SP)
						{
							bChangeAble = true;
						}

						// Without an out player the in row is highlighted but never changeable.
						// For example, in inning 3 an RP out player with record[5] of 0 keeps the
						// button hidden, while an SP out player shows it.
						lstPlayers[i].SetChangable((outPlayer != null && bChangeAble == true));
					}
				}
			}
		}
	}	
}
