/*
 * Asks the local player, through an OK/Cancel message box, whether to join the substitution. OK
 * moves the owning popup to the Changing state and any other answer moves it to Waiting.
 */
using System;
using UnityEngine;

using Match;
using Unit;

// 다승 변경 UI
// [MatchPopup Changing]
namespace MatchPlayerChange
{
	/// <summary>
	/// Match Changing Notifying Class.
	/// </summary>
	[Serializable]
	public class Notifying : ISubUI, IState
	{
		///////////////////////////////////////////////////////////////////////
		// Create Field
		///////////////////////////////////////////////////////////////////////	
		public Notifying(MatchPlayerChangeUI _parents)
		{
			if(_parents != null)
			{
				parents = _parents;
			}
		}

		///////////////////////////////////////////////////////////////////////
		// Property
		///////////////////////////////////////////////////////////////////////	
		private MatchPlayerChangeUI parents { get; set; }
		/// <summary>
		/// Looked up on each access, so it follows the current match instance.
		/// </summary>
		private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }

		///////////////////////////////////////////////////////////////////////
		// Operation Function
		///////////////////////////////////////////////////////////////////////	
		public void Refresh()
		{
			MessageBoxUI.Open(MsgType.OkCancel, Manage.Utility.GetString(910304), new dgMsgInvoke((id)=>
			{
				if(id == MsgID.Ok)
				{
					// The game interface is notified before the popup switches, so Changing is
					// entered after that call returns.
					gameMgr.gameInterface.OnChangePlayerMeToo();
					parents.ChangeState(MatchPlayerChangeUI.PopupState.Changing);
				}
				else if(parents != null)
				{
					parents.ChangeState(MatchPlayerChangeUI.PopupState.Waiting);
				}
			}));
		}

		///////////////////////////////////////////////////////////////////////
		// Status Function
		///////////////////////////////////////////////////////////////////////	
		public void Enter()
		{
			Refresh();
		}
		
		public void Execute()
		{
		}
		
		public void Exit()
		{
			// Closes the message box opened by Refresh, so leaving this state before an answer
			// removes the prompt.
			MessageBoxUI.Close();
		}
	}
}
