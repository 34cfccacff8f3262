/*
 * Runs a watch-only match. Initialize hands both teams to AI, starts at MatchInfo when no state is
 * set, unlocks the camera and reports the view play type. The update overrides then move on by
 * themselves instead of waiting for input.
 */
using UnityEngine;

namespace Match
{
	public class SingleViewPlayModule : SinglePlayModule
	{
		public SingleViewPlayModule() {}

		public override bool Initialize()
		{
			// 컨트롤 초기화.
			gameMgr.awayTeam.controlType = ControlType.AI;
			gameMgr.homeTeam.controlType = ControlType.AI;

			// 초기 모드 설정.
			if( gameMgr.GetGameState() == StateType.None )
			{
				gameMgr.SetGameState( StateType.MatchInfo );
			}
			gameCamera.SetLock( false );
			
			if( GetModuleType() == PlayModuleType.SingleView )
			{
				// When the season level's AI sensitivity and the global level are both CakeWalk,
				// the global level is raised to VeryEasy. Any other pairing leaves it unchanged.
				if( Season.Utility.GetSeasonDifficultAISensitive( Singleton< SeasonManager >.Inst.seasonLevel ) 
				== AISensitive.CakeWalk && GlobalConstTBL.level == GlobalConstLevel.CakeWalk )
				{
					GlobalConstTBL.SetLevel( GlobalConstLevel.VeryEasy );
				}
					
				if( gameInfo.playStyle == PlayStyle.None )
				{
					GameKeeper.OnSend_INGAME_PLAYTYPE( PlayType.View );
				}
			}
			return true;
		}

		public override void Destroy() {}

		public override PlayModuleType GetModuleType()
		{
			return PlayModuleType.SingleView;
		}

		protected override void OnUpdatePlayerStatusView()
		{
			// Once the timer passes the PVP_Information_Limit_Time value, the status view ends and
			// pitching begins.
			if( GameCommonTBL.GetData( GameCommonData.PVP_Information_Limit_Time ) < timer.Time )
			{
				gameMgr.SetGameState( StateType.PitchAndSteal );
			}
		}

		protected override void OnUpdatePitchAndSteal()
		{
			if( timer.Active )
			{
				// 랜덤으로 체인지 업!
				gameInfo.pitchID = defenseTeam.pitcher.playerStatus.GetRandomPitchID();
				// After a random pitch of the defending pitcher is stored, the selection is
				// announced and the state moves on to ThrowWait.
				gameMgr.OnSelectPitchType();
				gameMgr.SetGameState( StateType.ThrowWait );
			}
		}
	}
}
