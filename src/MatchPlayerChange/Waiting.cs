/*
 * Shows a waiting message with string 910305 and the game's change-player time while this state is
 * active, and closes it on Exit.
 */
using UnityEngine;
using Unit;
using Manage;
using Net;
using System;
using Match;

namespace MatchPlayerChange
{
	[System.Serializable]
	public class Waiting : ISubUI, IState
	{
		/// <summary>
		/// The parent is stored only when one is given; otherwise it stays null.
		/// </summary>
		public Waiting(MatchPlayerChangeUI _parents)
		{
			if (_parents != null) {
				parents = _parents;
			}
		}
		
		private MatchPlayerChangeUI parents {get; set;}
		private GameManager gameMgr { get { return Match.Instance.gameMgr; } }
		
		public void Refresh()
		{
			MessageUI.Active(Manage.Utility.GetString(910305), gameMgr.gameInfo.changePlayerTime, true, false);
		}
		
		#region IState implementation
		public void Enter() 
		{
			Refresh();
		}
		public void Execute() {}
		public void Exit() 
		{
			MessageUI.Break();
		}
		#endregion
	}
}
