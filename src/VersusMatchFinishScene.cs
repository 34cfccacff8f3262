/*
 * Finish sub-scene of a versus match: entering it reports the exit match status, shows the waiting
 * UI and locks the game-result packet, and Exit unlocks that packet and hides the waiting UI
 * before leaving.
 */
using UnityEngine;

public class VersusMatchFinishScene : VersusSubScene {
	public VersusMatchFinishScene( VersusScene root ) : base( root , Type.MatchFinish ) { }

	#region overrides

	public override void Enter() {
		base.Enter();

		sceneProtocol.OnSend_N_MATCH_STATUS( Match.MatchStatus.Exit );

		// 대기UI 출력
		WaitingUI.Active( true , null );

		Packet.Lock( PROTOCOL_TYPE_AX.E_MATCH_GAME_RESULT );
	}

	public override void Exit() {
		Packet.Unlock( PROTOCOL_TYPE_AX.E_MATCH_GAME_RESULT );
		WaitingUI.Active( false , null );

		base.Exit();
	}

	public override bool OnBack() 
	{
		return true;
	}

	#endregion overrides
}
