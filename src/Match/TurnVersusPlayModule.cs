/*
 * Trims the single-play state flow for turn versus play. Match info waits a fixed delay, a change
 * of inning goes straight to ChangeInningEnd, and both inning end and game end notify GameKeeper
 * and hold while it reports a pause. GameExit waits three seconds, then stops the inning music and
 * reports the end to the game interface.
 */
using UnityEngine;

namespace Match
{
	public class TurnVersusPlayModule : SinglePlayModule
	{
		/// <summary>
		/// Seconds the match info stays up for a continued game; a new game uses 5.
		/// </summary>
		protected const float continueInfoTime = 3f;
		protected const float gameExitTime = 3f;

		public TurnVersusPlayModule() {}

		public override bool Initialize()
		{
			base.Initialize();
			return true;
		}

		public override void Destroy() {}

		public override PlayModuleType GetModuleType()
		{
			return PlayModuleType.TurnVersus;
		}

		/// <summary>
		/// The base class handles the shared states; GameExit is dispatched here because this
		/// module adds that handler.
		/// </summary>
		public override void OnUpdate( StateType state )
		{
			base.OnUpdate( state );
			
			switch( state )
			{
				case StateType.GameExit :						OnUpdateGameExit();						break;
			}
		}
		
		protected override void OnUpdateMatchInfo()
		{
			// Example: a continued game moves to PlayerStatusView once the timer passes 3 seconds,
			// and a new game moves to AttackLineupInfo after 5.
			float delay = Instance.dataMgr.isContinuGame == true ? continueInfoTime : 5f;
			
			if( timer.Active &&
				timer.Time > delay )
			{
				if( Instance.dataMgr.isContinuGame == true )
				{
					gameMgr.SetGameState( StateType.PlayerStatusView );
				}
				else
				{
					gameMgr.SetGameState( StateType.AttackLineupInfo );
				}
			}
		}

		protected override void OnEnterChangeInning()
		{
			base.OnEnterChangeInning();
		}

		protected override void OnUpdateChangeInning()
		{
			gameMgr.SetGameState( StateType.ChangeInningEnd );
		}

		protected override void OnExitChangeInning()
		{
		}

		protected override void OnEnterChangeInningEnd()
		{
			GameKeeper.OnSend_INGAME_INNING_CHANGE();
		}

		protected override void OnUpdateChangeInningEnd()
		{
			// The state holds while GameKeeper reports the inning change as paused; after that,
			// both inning end and game end lead to GameExit.
			if( GameKeeper.IsPauseInningChange() )
			{
				return;
			}
			
			gameMgr.SetGameState( StateType.GameExit );
		}

		protected override void OnExitChangeInningEnd()
		{
		}
		protected override void OnEnterGameEnd()
		{
			base.OnEnterGameEnd();
			GameKeeper.OnSend_INGAME_INNING_CHANGE();
		}
		
		protected override void OnUpdateGameEnd()
		{
			if( GameKeeper.IsPauseInningChange() )
			{
				return;
			}
			
			gameMgr.SetGameState( StateType.GameExit );
		}
		
		protected override void OnEnterGameExit()
		{
		}
		
		protected override void OnUpdateGameExit()
		{
			if( timer.Active &&
				timer.Time > gameExitTime )
			{
				GameSound.StopBGMSound(BGMSoundType.InGameInning, 0f );
				gameInterface.OnGameEnd( Instance.gameMode, GetModuleType() );
			}
		}
	}
}
