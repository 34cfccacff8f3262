/*
 * Carries a networked baseball match between this client and the server in both directions.
 * OnRecvMessageAx routes each incoming protocol id to a Recv_ handler. The handler reads its
 * fields in a fixed order, writes them into the shared GameManager state (gameInfo, home and away
 * teams, players, defense AI) and usually moves the game state machine on. The OnSend_ methods,
 * called from game states, serialize gameInfo or their arguments and send them. Most sends are
 * gated so only the client that controls the attacking or defending side speaks for it. Some
 * exchanges are chained: a pitcher-complete message makes this client answer with its
 * batter-complete data before waiting for the throw.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Match;

namespace Match
{
	public class MatchProtocol 
	{
		/// <summary>
		/// Network manager taken from the Singleton wrapper each time it is read; every send goes
		/// through its PacketEx to build a writer.
		/// </summary>
		public NetworkManager netMgr
		{
			get{ return Singleton<NetworkManager>.Inst; }
		}
		
		#region property
		/// <summary>
		/// The protected properties below resolve through the global Instance on each access, so
		/// they follow whatever GameManager, teams and gameInfo are current. No references are
		/// cached in this class.
		/// </summary>
		protected GameManager gameMgr
		{ 
			get { return Instance.gameMgr; }
		}
		protected GameInterface gameInterface
		{
			get { return gameMgr.gameInterface; }
		}
		protected PlayerManager playerMgr
		{
			get { return gameMgr.playerMgr; }
		}
		protected GameInfo gameInfo
		{
			get { return gameMgr.gameInfo; }
		}
		/// <summary>
		/// Defense and attack team follow the current half-inning, so after gameMgr.ChangeInning
		/// they point at the opposite Team objects.
		/// </summary>
		protected Team defenseTeam
		{ 
			get { return gameMgr.defenseTeam; } 
		}
		protected Team attackTeam
		{
			get { return gameMgr.attackTeam; }
		}
		//My attackteam isControl or isAI
		bool isAttackControl
		{
			get
			{
				// Attack-side sends are allowed only in a network game, and only when the
				// attacking team is either locally controlled or run by AI on this client.
				// Otherwise the peer or server speaks for that side. In a non-network game every
				// gated send returns at once.
				if(false == gameMgr.isNetworkGame) return false;
				if(false == gameMgr.attackTeam.isControl && false == gameMgr.attackTeam.isAI) return false;
				return true;
			}
		}
		// My defenseTeam isControl or isAI
		bool isDefenseControl
		{
			get
			{
				// Same rule as isAttackControl for the defending team: network game, and the
				// defense is locally controlled or AI, or nothing is sent.
				if(false == gameMgr.isNetworkGame) return false;
				if(false == gameMgr.defenseTeam.isControl && false == gameMgr.defenseTeam.isAI) return false;
				return true;
			}
		}
		#endregion
		
		//-- Packet
		public bool OnRecvMessageAx(PROTOCOL_TYPE_AX pType, PacketRead reader)
		{
			// Returns true when the protocol id belongs to this class and was handled. For any
			// other id it returns false without touching the reader, so the caller can pass the
			// packet elsewhere. Each handler must consume exactly the fields the server wrote, in
			// order, because PacketRead is read sequentially.
			switch(pType)
			{
			// 경기 상태 전파
			case PROTOCOL_TYPE_AX.E_MATCH_STATUS: 				// 0x4013		// 경기 상태 전파
				Recv_E_MATCH_STATUS(reader);
				break;
			// 플레이어 상태 전파
			case PROTOCOL_TYPE_AX.E_PLAYER_STATUS: 				// 0x4014		// 플레이어 상태 전파
				Recv_E_PLAYER_STATUS(reader);
				break;
			// 경기 초기 정보 전파
			case PROTOCOL_TYPE_AX.E_MATCH_INFO:	 				// 0x4015		// 경기 초기 정보 전파
				Recv_E_MATCH_INFO(reader);
				break;
			// 타자 입장 요청
			case PROTOCOL_TYPE_AX.E_MATCH_BATTER_ADMISSION:		// 0x4020		// 타자 입장 요청
				Recv_E_MATCH_BATTER_ADMISSION(reader);
				break;
			// 주자 정보 전파
			case PROTOCOL_TYPE_AX.E_MATCH_RUNNER_INFO:			// 0x4021		// 주자 정보 전파
				Recv_E_MATCH_RUNNER_INFO(reader);
				break;
			// 볼 카운트 정보 전파	
			case PROTOCOL_TYPE_AX.E_MATCH_BALL_COUNT: 			// 0x4022 		// 볼 카운트 정보 전파
				Recv_E_MATCH_BALL_COUNT(reader);
				break;
			// Not in numeric order with its neighbours, but switch order has no effect on routing.
			case PROTOCOL_TYPE_AX.E_MATCH_PREPARE2THROW: 		// 0x4023 		// 투구할 준비 됐으니 준비하라고 전파
				Recv_E_MATCH_PREPARE2THROW(reader);
				break;
			case PROTOCOL_TYPE_AX.E_MATCH_PREPARE2THROW_PITCHER_COMPLETE:	// 0x4025
				Recv_E_MATCH_PREPARE2THROW_PITCHER_COMPLETE(reader);
				break;
			// 투수 투구
			case PROTOCOL_TYPE_AX.E_MATCH_THROW: 				// 0x4024 		// 투구	공격 수비 입장에서 방향이 다름
				Recv_E_MATCH_THROW(reader);
				break;
			// 플레이어 투구 연출 완료
			case PROTOCOL_TYPE_AX.E_MATCH_THROWEND: 			// 0x4026		// 플레이어 투구 연출 완료
				Recv_E_MATCH_THROWEND(reader);
				break;
			// 타자 번트 시도
			case PROTOCOL_TYPE_AX.E_MATCH_BUNT: 				// 0x4027		// 타자 번트 시도
				Recv_E_MATCH_BUNT(reader);
				break;
			// 타자 스윙
			case PROTOCOL_TYPE_AX.E_MATCH_SWING: 				// 0x4028  		// 타자 스윙	공격 수비 입장에서 방향이 다름 
				Recv_E_MATCH_SWING(reader);
				break;
			// 타자 타격 / 선수 타격 연출 완료
			case PROTOCOL_TYPE_AX.E_MATCH_HIT: 					// 0x4029 		// 타자 타격	/ 선수 타격 연출 완료
				Recv_E_MATCH_HIT(reader);
				break;
			// 주자 베이스 도착
			case PROTOCOL_TYPE_AX.E_MATCH_ATTACKER_BASE_REACH: 	// 0x402a 		// 주자 베이스 도착
				Recv_E_MATCH_ATTACKER_BASE_REACH(reader);
				break;
			// 주자 베이스 변경
			case PROTOCOL_TYPE_AX.E_MATCH_ATTACKER_CHANGE_TOBASE:// 0x402b
				Recv_E_MATCH_ATTACKER_CHANGE_TOBASE(reader);
				break;
			// 벤치선수 수비 출루 처리
			case PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_RUN_TO_BASE:	// 0x402c 		//  벤치선수 수비 출루 처리
				Recv_E_MATCH_DEFENDER_RUN_TO_BASE(reader);
				break;
			// 수비 포구 접구
			case PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_THROW:		// 0x402d 		// 수비 포구 접구
				Recv_E_MATCH_DEFENDER_THROW(reader);
				break;
			// 수비 플레이어 베이스 도착 
			case PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_BASE_REACH:	// 0x402e 		// 수비 플레이어 베이스 도착 
				Recv_E_MATCH_DEFENDER_BASE_REACH(reader);
				break;
			// 수비 플레이어 베이스 태그
			case PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_BASE_TAG:		// 0x402f 		// 수비 플레이어 베이스 태그
				Recv_E_MATCH_DEFENDER_BASE_TAG(reader);
				break;
			// 주자 리드 단축
			case PROTOCOL_TYPE_AX.E_MATCH_LEAD:					// 0x4030 		// 주자 리드 단축
				Recv_E_MATCH_LEAD(reader);
				break;
			// 수비 진형 변경
			case PROTOCOL_TYPE_AX.E_MATCH_SWITCH_DEFFORM:		// 0x4031 		// 수비포메이션 변경	
				Recv_E_MATCH_SWITCH_DEFFORM(reader);
				break;
			// 타임 / 타임종료
			case PROTOCOL_TYPE_AX.E_MATCH_PAUSE: 				// 0x4032		// 타임 / 타임종료
				Recv_E_MATCH_PAUSE(reader);
				break;
			// 이닝 종료
			case PROTOCOL_TYPE_AX.E_MATCH_INNING_CHANGE: 		// 0x4040 		// 이닝 종료
				Recv_E_MATCH_INNING_CHANGE(reader);
				break;
			// 선수 교체
			case PROTOCOL_TYPE_AX.E_MATCH_PLAYER_CHANGE: 		// 0x4041 		// 선수 교체
				Recv_E_MATCH_PLAYER_CHANGE(reader);
				break;
			// 득점시 스코어 갱신
			case PROTOCOL_TYPE_AX.E_MATCH_GAME_SCORE: 			// 0x4042 		// 득점시 스코어 갱신. 스코어둘다 볼수 있다
				Recv_E_MATCH_GAME_SCORE(reader);
				break;
			// 이모티콘	
			case PROTOCOL_TYPE_AX.E_MATCH_EMOTICON: 				// 0x4043		// 이모티콘	
				Recv_E_MATCH_EMOTICON(reader);
				break;
			// 상황
			case PROTOCOL_TYPE_AX.E_MATCH_SITUATION:			// 0x4045
				Recv_E_MATCH_SITUATION(reader);
				break;
			// 팀 수비 조정 
			case PROTOCOL_TYPE_AX.E_MATCH_TEAM_ADJUST:			// 0x4046
				Recv_E_MATCH_TEAM_ADJUST(reader);
				break;
			// 팀 태그
			case PROTOCOL_TYPE_AX.E_MATCH_TAG:					// 0x4047
				Recv_E_MATCH_TAG(reader);
				break;
			// 안드로이드일경우 이어하기 인터럽트
			case PROTOCOL_TYPE_AX.E_BM_USER_OUT:				// 0x4200
				Recv_E_BM_USER_OUT(reader);
				break;
			// Ids not listed here leave the reader untouched.
			default:
				return false;
			}

			return true;
		}

		#region Send
		// 4013
		//-- 클라이언트 가 현재 상태 단말에서 해야될 작업을 완료했을 때 서버에게 완료했다고 보낸다. 
		public void OnSend_N_MATCH_STATUS(MatchStatus status)
		{
			// Recorded locally before sending, so a later E_MATCH_STATUS handler sees the value
			// this client last reported.
			gameInfo.matchStatus = status;
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_STATUS, PACKET_ENCRYPT_TYPE.pET_NONE);
			// The status goes out as a single byte, so MatchStatus values must fit in 0-255.
			writer.Serialize((byte)status);
			writer.SendPacketAx(false);
		}
		void Recv_E_MATCH_STATUS(PacketRead reader)
		{
			// The byte is always consumed first, even when the update is then ignored, so the
			// reader stays aligned.
			MatchStatus newStatus = (MatchStatus)reader.ReadByte();
		
			// Once the local status has reached MatchStatus.Max, incoming status changes are
			// dropped and the local value stays at Max.
			if(MatchStatus.Max == gameInfo.matchStatus) return;
			gameInfo.matchStatus = newStatus;
			
			switch(gameInfo.matchStatus)
			{
			case MatchStatus.Start:
				// Start is echoed straight back to the server, so this client acknowledges the
				// start without any local state change.
				OnSend_N_MATCH_STATUS(MatchStatus.Start);
				break;
			case MatchStatus.Intro:
				gameMgr.SetGameState(StateType.MatchInfo, true);
				break;
			case MatchStatus.PlayerStatusView:
				gameMgr.SetGameState(StateType.PlayerStatusView, true);
				break;
			case MatchStatus.TurnEnd:
				gameMgr.SetGameState(StateType.TurnEnd, true);
				break;
			// Status values without a case here, such as Ready, are stored in gameInfo but do not
			// change the game state.
			case MatchStatus.End:
				gameMgr.SetGameState(StateType.GameEnd, true);
				break;
			}
		}
		
		// 4014
		public void OnSend_N_PLAYER_STATUS(MatchPlayerStatus status)
		{
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_PLAYER_STATUS, PACKET_ENCRYPT_TYPE.pET_NONE);
			// Player status goes out as one byte with no other payload; the server works out which
			// team it belongs to.
			writer.Serialize((byte)status);
			writer.SendPacketAx(false);
		}
		
		void Recv_E_PLAYER_STATUS(PacketRead reader)
		{
			// The packet holds home then away, each as a user id followed by a status byte. The
			// ids are read only to advance the reader and are discarded.
			reader.ReadInt32(); // homeUserID
			MatchPlayerStatus homeMatchPlayerStatus = (MatchPlayerStatus)reader.ReadByte();
			reader.ReadInt32(); // awayUserID
			MatchPlayerStatus awayMatchPlayerStatus = (MatchPlayerStatus)reader.ReadByte();
			
			gameMgr.homeTeam.matchPlayerState = homeMatchPlayerStatus;
			gameMgr.awayTeam.matchPlayerState = awayMatchPlayerStatus;

			// In the NetworkAI module both teams are AI-driven. The checks decide which single
			// client acts as mainClient and drives the simulation. The first matching case wins,
			// and the home side is tested before away.
			if(PlayModuleType.NetworkAI == gameMgr.curModuleType)
			{
				gameMgr.homeTeam.controlType = ControlType.AI;
				gameMgr.awayTeam.controlType = ControlType.AI;
		
				// While the home player is still initializing or loading, a client that owns the
				// home team cannot be main client yet.
				if(MatchPlayerStatus.Init == homeMatchPlayerStatus ||
				   MatchPlayerStatus.Ready == homeMatchPlayerStatus ||
				   MatchPlayerStatus.Loading == homeMatchPlayerStatus)
				{
					if(gameMgr.homeTeam.isMyTeam) gameInfo.mainClient = false;
				}
				else
				if(MatchPlayerStatus.Init == awayMatchPlayerStatus ||
				   MatchPlayerStatus.Ready == awayMatchPlayerStatus ||
				   MatchPlayerStatus.Loading == awayMatchPlayerStatus)
				{
					if(gameMgr.awayTeam.isMyTeam) gameInfo.mainClient = false;
				}
				else
				if( (MatchPlayerStatus.Disconnect == homeMatchPlayerStatus && MatchPlayerStatus.Wait == awayMatchPlayerStatus)
			   	 ||(MatchPlayerStatus.Disconnect == awayMatchPlayerStatus && MatchPlayerStatus.Wait == homeMatchPlayerStatus)	)
			   	{
					OnSend_N_PLAYER_STATUS(MatchPlayerStatus.View);
			   	}
				else
				{
					// Otherwise the first side in Play or View decides. Example: home Play, away
					// Disconnect gives mainClient = homeTeam.isMyTeam. A client that becomes main
					// client resyncs the match; any other client waits unless it is still in
					// StartWait.
					if(MatchPlayerStatus.Play == homeMatchPlayerStatus ||
					   MatchPlayerStatus.View == homeMatchPlayerStatus)
					{
						gameInfo.mainClient = gameMgr.homeTeam.isMyTeam;
					}
					else
					{
						gameInfo.mainClient = gameMgr.awayTeam.isMyTeam;
					}
					
					if(gameInfo.mainClient)
					{
						gameMgr.OnSynchMatchState();
					}
					else
					{
						if(StateType.StartWait != gameMgr.GetGameState())
						{
							gameMgr.SetGameState(StateType.Wait, true);
						}
					}
				}
			}
			else
			{
				// In other modules a side is player-controlled only while its status is Play. Any
				// other status hands that team to AI and clears mainClient, which the checks below
				// may set again.
				if(MatchPlayerStatus.Play == homeMatchPlayerStatus)
				{
					gameMgr.homeTeam.controlType = ControlType.Player;
				}
				else
				{
					gameInfo.mainClient = false; // 공수결정 (공수결정 때는 디폴트 값이 필요함)
					gameMgr.homeTeam.controlType = ControlType.AI;
				}
				if(MatchPlayerStatus.Play == awayMatchPlayerStatus)
				{
					gameMgr.awayTeam.controlType = ControlType.Player;
				}				
				else
				{
					gameInfo.mainClient = false; // 공수결정 (공수결정 때는 디폴트 값이 필요함)
					gameMgr.awayTeam.controlType = ControlType.AI;
				}
				
				// none
				if(MatchPlayerStatus.Disconnect == homeMatchPlayerStatus)
				{
					if(gameMgr.awayTeam.isControl || MatchPlayerStatus.View == awayMatchPlayerStatus)
					{
						gameInfo.mainClient = true;
						gameMgr.OnSynchMatchState();
					}
					else
					if(MatchPlayerStatus.Init != awayMatchPlayerStatus &&
						MatchPlayerStatus.Ready != awayMatchPlayerStatus)
					{
						OnSend_N_PLAYER_STATUS(MatchPlayerStatus.Play);
					}
				}
				else
				// view
				if(MatchPlayerStatus.View == homeMatchPlayerStatus)
				{
					if(gameMgr.awayTeam.isControl)
					{
						gameInfo.mainClient = true;
						gameMgr.OnSynchMatchState();
					}
				}
				else
				// wait
				if(MatchPlayerStatus.Wait == homeMatchPlayerStatus)
				{
					if(gameMgr.awayTeam.isMyTeam)
					{
						gameInfo.mainClient = true;
					}
					if(gameMgr.homeTeam.isMyTeam)
					{
						if(StateType.None == gameMgr.GetGameState())
						{
							gameMgr.SetGameState(StateType.Wait, true);
						}
					}
				}
				else
				// play
				if(MatchPlayerStatus.Play != homeMatchPlayerStatus)
				{
					if(gameMgr.awayTeam.isMyTeam)
					{
						gameInfo.mainClient = true;
					}
				}
				
				// none
				if(MatchPlayerStatus.Disconnect == awayMatchPlayerStatus)
				{
					if(gameMgr.homeTeam.isControl || MatchPlayerStatus.View == homeMatchPlayerStatus)
					{
						gameInfo.mainClient = true;
						gameMgr.OnSynchMatchState();
					}
					else
					if(MatchPlayerStatus.Init != homeMatchPlayerStatus &&
						MatchPlayerStatus.Ready != homeMatchPlayerStatus)
					{
						OnSend_N_PLAYER_STATUS(MatchPlayerStatus.Play);
					}
				}
				else
				// view
				if(MatchPlayerStatus.View == awayMatchPlayerStatus)
				{
					if(gameMgr.homeTeam.isControl)
					{
						gameInfo.mainClient = true;
						gameMgr.OnSynchMatchState();
					}
				}
				else
				// wait
				if(MatchPlayerStatus.Wait == awayMatchPlayerStatus)
				{
					if(gameMgr.homeTeam.isMyTeam)
					{
						gameInfo.mainClient = true;
					}
					if(gameMgr.awayTeam.isMyTeam)
					{
						if(StateType.None == gameMgr.GetGameState())
						{
							gameMgr.SetGameState(StateType.Wait, true);
						}
					}

				}
				else
				// play
				if(MatchPlayerStatus.Play != awayMatchPlayerStatus)
				{
					if(gameMgr.homeTeam.isMyTeam)
					{
						gameInfo.mainClient = true;
					}
				}
				
				// Both sides only viewing: the home owner is main client, so exactly one of the
				// two clients drives the match.
				if(MatchPlayerStatus.View == homeMatchPlayerStatus && MatchPlayerStatus.View == awayMatchPlayerStatus)
				{
					gameInfo.mainClient = gameMgr.homeTeam.isMyTeam;
					gameMgr.OnSynchMatchState();
				}
			}
		}
		
		// 4015
		void Recv_E_MATCH_INFO(PacketRead reader)
		{
			// The net mode byte comes first. Mode 1 switches to the NetworkAI module and reports
			// this client as a viewer; any other value reports Play. That report reaches the
			// server before any game data below is applied.
			byte netMode = reader.ReadByte();
			if(1 == netMode) // matchmaking
			{
				gameMgr.ChangeModule(PlayModuleType.NetworkAI, true);
				OnSend_N_PLAYER_STATUS(MatchPlayerStatus.View);
			}
			else
			{
				OnSend_N_PLAYER_STATUS(MatchPlayerStatus.Play);
			}
			
			MatchStatus matchStatus = (MatchStatus)reader.ReadByte();
			gameInfo.matchStatus = matchStatus;
			// Ready is acknowledged to the server right away, and the client waits in StartWait
			// for the start signal.
			if(MatchStatus.Ready == matchStatus)
			{
				OnSend_N_MATCH_STATUS(MatchStatus.Ready);
				gameMgr.SetGameState(StateType.StartWait, true);
			}
			
			// 1. 투수 누적 투구수 
			int homePitchCount = reader.ReadInt32();
			int awayPitchCount = reader.ReadInt32();
			
			gameMgr.awayTeam.pitcher.playerBase.pitchCount = awayPitchCount;
			gameMgr.homeTeam.pitcher.playerBase.pitchCount = homePitchCount;
			
			// batting order
			byte homeBattingOrder = reader.ReadByte();
			byte awayBattingOrder = reader.ReadByte();
			
			gameMgr.awayTeam.SetBattingOrder(awayBattingOrder);
			gameMgr.homeTeam.SetBattingOrder(homeBattingOrder);
			
			// 현재 공수 정보
			InningType currinningType = (InningType)reader.ReadByte();
			byte inning = reader.ReadByte();
			gameInfo.SetInning(inning);
			gameInfo.SetInningType(currinningType);
			gameMgr.ChangeInning(currinningType, false);
			
			// 현재 Out/Strike/Ball Out, Strike, Ball
			byte outCount = reader.ReadByte();
			byte strikeCount = reader.ReadByte();
			byte ballCount = reader.ReadByte();
			
			gameInfo.SetOutCount(outCount);
			gameInfo.SetStrikeCount(strikeCount);
			gameInfo.SetBallCount(ballCount);
			
			// 이닝별 점수수 Top/Bottom, Score
			gameInfo.gameScore.awayScore = 0;
			gameInfo.gameScore.homeScore = 0;
			
			int inningScoreCount = reader.ReadInt16();
			for(int i=0; i<inningScoreCount; ++i)
			{
				byte _inning = reader.ReadByte();
				byte _inningType = reader.ReadByte();
				int score = reader.ReadInt16();
				
				switch((InningType)_inningType)
				{
				case InningType.Top:
					gameInfo.gameScore.awayInningScore.SetScore(_inning, score);
					gameInfo.gameScore.awayScore += score;
					break;
				case InningType.Bottom:
					gameInfo.gameScore.homeInningScore.SetScore(_inning, score);
					gameInfo.gameScore.homeScore += score;
					break;
				}
			}
			
			// Record
			Player player = null;
			
			int playerID = 0;
			byte recordType = 0;
			byte value = 0;
			
			// pitcher 
			byte recordCountHome = reader.ReadByte();
			for(int i=0; i<recordCountHome; ++i)
			{
				playerID = reader.ReadInt32();
				recordType = reader.ReadByte();
				value = reader.ReadByte();
				
				player = gameMgr.homeTeam.FindPitcher(playerID);
				
				if(null != player && null != player.recorder)
				{
					// Pitcher records pass false as the third argument, as the other
					// pitcher-record updates in this class do.
					player.recorder.SetRecord(((PitcherRecord.Type)recordType), value, false);
				}
			}
			
			recordCountHome = reader.ReadByte();
			for(int i=0; i<recordCountHome; ++i)
			{
				playerID = reader.ReadInt32();
				recordType = reader.ReadByte();
				value = reader.ReadByte();
				
				player = gameMgr.homeTeam.FindBatter(playerID);
				
				if(null != player && null != player.recorder)
				{
					player.recorder.SetRecord(((BatterRecord.Type)recordType), value);
				}
			}
			
			int recordCountAway = reader.ReadByte();
			for(int i=0; i<recordCountAway; ++i)
			{
				playerID = reader.ReadInt32();
				recordType = reader.ReadByte();
				value = reader.ReadByte();
				
				player = gameMgr.awayTeam.FindPitcher(playerID);
				if(null != player && null != player.recorder)
				{
					player.recorder.SetRecord(((PitcherRecord.Type)recordType), value, false);
				}
			}
			recordCountAway = reader.ReadByte();
			for(int i=0; i<recordCountAway; ++i)
			{
				playerID = reader.ReadInt32();
				recordType = reader.ReadByte();
				value = reader.ReadByte();

				player = gameMgr.awayTeam.FindBatter(playerID);
				if(null != player && null != player.recorder)
				{
					player.recorder.SetRecord(((BatterRecord.Type)recordType), value);
				}
			}

			// 5. 선수상태
			
			// 선수상태
			int changeCount = reader.ReadByte();
			int beforePlayerID = 0;
			int afterPlayerID = 0;

			for(int i=0; i<changeCount; ++i)
			{
				reader.ReadInt32(); // changePlayerID
				beforePlayerID = reader.ReadInt32();
				afterPlayerID = reader.ReadInt32();
				gameMgr.awayTeam.ChangePlayer(beforePlayerID, afterPlayerID);	
			};
			
			changeCount = reader.ReadByte();
			for(int i=0; i<changeCount; ++i)
			{
				reader.ReadInt32(); // changePlayerID
				beforePlayerID = reader.ReadInt32();
				afterPlayerID = reader.ReadInt32();
				gameMgr.homeTeam.ChangePlayer(beforePlayerID, afterPlayerID);	
			};
			
			// 주자
			reader.ReadInt32(); // firstRunner
			reader.ReadInt32(); // secondRunner
			reader.ReadInt32(); // thirdRunner
			reader.ReadInt32(); // catcher
			reader.ReadInt32(); // batter
			reader.ReadInt32(); // pitcher
			int afterPitcher = reader.ReadInt32();
			int awayPitcher = reader.ReadInt32();
			int homePitcher = reader.ReadInt32();
			
			gameMgr.gameRecorder.ApplyPitchers(afterPitcher, awayPitcher, homePitcher);

			// pause
			int homePauseCount = reader.ReadInt32();
			int awayPauseCount = reader.ReadInt32();
			
			gameMgr.homeTeam.pauseCount = homePauseCount;
			gameMgr.awayTeam.pauseCount = awayPauseCount;
			
			// Field players are built only after lineups, substitutions and pitchers are in place,
			// so they take the restored data. Defense AI is bound after the defenders exist.
			playerMgr.CreatePitcher();			
			playerMgr.CreateBatter();
			playerMgr.CreateDefender();
			gameMgr.defenseAIMgr.SetDefensePlayer();
			
		}
		
		// 4020
		//-- 타자가 타석에 입장하게 될 때 입장 하겠다고 전파한다. 
		void Recv_E_MATCH_BATTER_ADMISSION(PacketRead reader)
		{
			UnityEngine.Debug.Log("Recv - "+PROTOCOL_TYPE_AX.E_MATCH_BATTER_ADMISSION);
			// Batting order index, then the batter's bat, single, double, triple and home-run
			// tallies as unsigned 16-bit values, then the three runner ids, then inning number and
			// half-inning.
			byte hitRecord = reader.ReadByte();
			int batRecord = reader.ReadUInt16();
			int hit1Record = reader.ReadUInt16();
			int hit2Record = reader.ReadUInt16();
			int hit3Record = reader.ReadUInt16();
			int homeRunRecord = reader.ReadUInt16();
			
			int firstRunner = reader.ReadInt32();
			int secondRunner = reader.ReadInt32();
			int thirdRunner = reader.ReadInt32();
			
			byte inning = reader.ReadByte();
			InningType inningType = (InningType)reader.ReadByte();
			
			// Reaching a new batter ends any inning-change presentation still running.
			if(gameMgr.GetGameState() == StateType.ChangeInning)
			{
				gameMgr.SetGameState(StateType.ChangeInningEnd, true);
			}

			// If the server is already in the other half-inning, the local side is switched and
			// the pitcher and defenders rebuilt before the batter is set up. A missed
			// inning-change packet is covered this way.
			if(inningType != gameInfo.inningType)
			{
				gameInfo.ChangeInning();
				gameMgr.ChangeInning(inningType, false);
				attackTeam.ClearPlayer();
				defenseTeam.ClearPlayer();
				
				playerMgr.CreatePitcher();
				playerMgr.CreateDefender();
				gameMgr.defenseAIMgr.SetDefensePlayer();
			}

			gameInfo.inning = inning;
			
			// 배터 타순 정리
			attackTeam.SetBattingOrder(hitRecord);
			gameMgr.playerMgr.DestoyPlayer(E_PLAYER_POSITION.ePP_BATTER);
			gameMgr.SynchRunner(firstRunner, secondRunner, thirdRunner);
			attackTeam.curBatter.recorder.SetRecord(BatterRecord.Type.Bat, batRecord);
			attackTeam.curBatter.recorder.SetRecord(BatterRecord.Type.Hit1, hit1Record);
			attackTeam.curBatter.recorder.SetRecord(BatterRecord.Type.Hit2, hit2Record);
			attackTeam.curBatter.recorder.SetRecord(BatterRecord.Type.Hit3, hit3Record);
			attackTeam.curBatter.recorder.SetRecord(BatterRecord.Type.Homerun, homeRunRecord);
			
			//commetaty 홈런 관련
			if(0 < homeRunRecord)
				gameMgr.commentaryMgr.m_bHomerun = true;
			else
				gameMgr.commentaryMgr.m_bHomerun = false;
			
			gameMgr.SetGameState(StateType.BatterAdmission, true);
		}
		
		// 4021
		////-- 주자 정보
		void Recv_E_MATCH_RUNNER_INFO(PacketRead reader)
		{
			UnityEngine.Debug.Log("Recv - "+PROTOCOL_TYPE_AX.E_MATCH_RUNNER_INFO);
			int firstRunner = reader.ReadInt32();
			int secondRunner = reader.ReadInt32();
			int thirdRunner = reader.ReadInt32();
			
			byte inning = reader.ReadByte();
			InningType inningType = (InningType)reader.ReadByte();

			// Same half-inning catch-up as in batter admission, so runners are never placed for
			// the wrong attacking team.
			if(inningType != gameInfo.inningType)
			{
				gameInfo.ChangeInning();
				gameMgr.ChangeInning(inningType, false);
				attackTeam.ClearPlayer();
				defenseTeam.ClearPlayer();
				
				playerMgr.CreatePitcher();
				playerMgr.CreateDefender();
				gameMgr.defenseAIMgr.SetDefensePlayer();
			}
			
			gameInfo.inning = inning;
			

			// Runner ids are synced last, after any team swap, so they resolve against the current
			// attack team.
			gameMgr.SynchRunner(firstRunner, secondRunner, thirdRunner);
		}
		
		// 4022
		//-- 투수 고유의 스테미너 소진량 
		//-- 볼인지 스트라이크인지에 따른 투수의 유리 / 불리 증가 
		//-- 경기가 진행되면서 데이터 전파를 위하여 전파 
		void Recv_E_MATCH_BALL_COUNT(PacketRead reader)
		{
			UnityEngine.Debug.Log("Recv - "+PROTOCOL_TYPE_AX.E_MATCH_BALL_COUNT);
			// gameInfo
			gameInfo.SetOutCount(reader.ReadByte());
			gameInfo.SetStrikeCount(reader.ReadByte());
			gameInfo.SetBallCount(reader.ReadByte());

			// defense team
			defenseTeam.pitcher.playerBase.staminaValue = reader.ReadByte();
			defenseTeam.pitcher.playerBase.pitchCount = reader.ReadUInt16();
			defenseTeam.pitcher.playerStatus.RefreshStatus();			
			
			// Six pitcher record bytes follow in this exact order: outs, runs, hits, home runs,
			// balls, BallD.
			defenseTeam.pitcher.recorder.SetRecord(PitcherRecord.Type.Outs, reader.ReadByte(), false);
			defenseTeam.pitcher.recorder.SetRecord(PitcherRecord.Type.PRuns, reader.ReadByte(), false);
			defenseTeam.pitcher.recorder.SetRecord(PitcherRecord.Type.PHit, reader.ReadByte(), false);
			defenseTeam.pitcher.recorder.SetRecord(PitcherRecord.Type.PHomerun, reader.ReadByte(), false);
			defenseTeam.pitcher.recorder.SetRecord(PitcherRecord.Type.Balls, reader.ReadByte(), false);
			defenseTeam.pitcher.recorder.SetRecord(PitcherRecord.Type.BallD, reader.ReadByte(), false);
		}
		
		// 4023
		//-- 준비되어도 상대방에게 해당 위치를 전파하지 않음
		//-- 새로운 투수가 들어왔다는 정보
		//-- 타자는 투구 방향을 예측하기 위하여 이 때 투수의 방향
		//-- 단일 모드로는 타자의 입장을 결정하기 어려움. 단일 모드의 경우 이 때 
		void Recv_E_MATCH_PREPARE2THROW(PacketRead reader)
		{
			UnityEngine.Debug.Log("Recv - "+PROTOCOL_TYPE_AX.E_MATCH_PREPARE2THROW);
			// No payload is read; entering PitchAndSteal starts the local pitch and steal setup
			// that ends in the prepare-to-throw complete sends.
			gameMgr.SetGameState(StateType.PitchAndSteal, true); // ready for estimate position
		}
		
		//-- 투수가 투구준비 완료  Game_RpitchAndSteal 스테이트에서 보낸다
		public void OnSend_N_MATCH_BALL_COUNT(bool decreaseStamina)
		{
			if(false == isDefenseControl) return;
			
			UnityEngine.Debug.Log("Send - "+PROTOCOL_TYPE_AX.N_MATCH_BALL_COUNT);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_BALL_COUNT, PACKET_ENCRYPT_TYPE.pET_NONE);
			// Sent only by the defending side: the stamina flag, then strike and ball counts as
			// bytes. The out count is not included.
			writer.Serialize(decreaseStamina);
			writer.Serialize((byte)gameInfo.strikeCount);
			writer.Serialize((byte)gameInfo.ballCount);
			writer.SendPacketAx(false);
		}
		
		// 4025
		public void OnSend_N_MATCH_PREPARE2THROW_BATTER_COMPLETE()
		{
			// The steal toggle is checked on every client before the attack-control gate, so
			// non-attacking clients still update it even though they send nothing.
			gameMgr.CheckStealToggle();
			
			if(false == isAttackControl) return;
			
			UnityEngine.Debug.Log("Send - "+PROTOCOL_TYPE_AX.N_MATCH_PREPARE2THROW_BATTER_COMPLETE);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_PREPARE2THROW_BATTER_COMPLETE, PACKET_ENCRYPT_TYPE.pET_NONE);
			// Three steal delay floats (1B to 2B, 2B to 3B, 3B to home) then three steal flags in
			// the same base order; Recv_E_MATCH_THROW reads them in this order.
			writer.Serialize(gameInfo.stealInfo.stealDelayTime1Bto2B);
			writer.Serialize(gameInfo.stealInfo.stealDelayTime2Bto3B);
			writer.Serialize(gameInfo.stealInfo.stealDelayTime3BtoHome);
			writer.Serialize(gameInfo.stealInfo.steal1Bto2B);
			writer.Serialize(gameInfo.stealInfo.steal2Bto3B);
			writer.Serialize(gameInfo.stealInfo.steal3BtoHome);
			writer.SendPacketAx(false);
		}
		
		// 4023
		public void OnSend_N_MATCH_PREPARE2THROW_PITCHER_COMPLETE()
		{
			if(false == isDefenseControl) return;
			
			UnityEngine.Debug.Log("Send - "+PROTOCOL_TYPE_AX.N_MATCH_PREPARE2THROW_PITCHER_COMPLETE);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_PREPARE2THROW_PITCHER_COMPLETE, PACKET_ENCRYPT_TYPE.pET_NONE);
			// The pitch fields here appear again in Recv_E_MATCH_THROW in the same order, but
			// there the steal fields sit between the pitch position and the release byte.
			writer.Serialize(gameInfo.pitchID);
			writer.Serialize(gameInfo.ballSpeed);
			writer.Serialize(gameInfo.ballMovement);
			writer.Serialize(gameInfo.releaseRate);
			writer.Serialize(gameInfo.throwForce);
			writer.Serialize(gameInfo.pitchPos.x);
			writer.Serialize(gameInfo.pitchPos.y);
			writer.Serialize((byte)gameInfo.pitchRelease);
			writer.Serialize((byte)gameInfo.holdBase);
			// The final flag is true when the pitch was already judged Balls. The receiver treats
			// it as a cancel and forces hitResult to Balls.
			writer.Serialize(HitResult.Balls == gameInfo.hitResult); // 투구출정취소
			
			writer.SendPacketAx(false);
		}
		
		/// <summary>
		/// The server's relay of the pitcher's readiness. This client answers with its own
		/// batter-side steal data, which only goes out when this client controls the attack, and
		/// then waits for the throw.
		/// </summary>
		public void Recv_E_MATCH_PREPARE2THROW_PITCHER_COMPLETE(PacketRead reader)
		{
			UnityEngine.Debug.Log("Recv_E_MATCH_PREPARE2THROW_PITCHER_COMPLETE");
			OnSend_N_MATCH_PREPARE2THROW_BATTER_COMPLETE();
			gameMgr.SetGameState(StateType.ThrowWait, true);
		}
		
		// 4024
		//-- 상대선수의 투구 입력을 받고 투구 패킷
		void Recv_E_MATCH_THROW(PacketRead reader)
		{
			UnityEngine.Debug.Log("Recv - "+PROTOCOL_TYPE_AX.E_MATCH_THROW);
			// Pitch data is copied into gameInfo. The pitch position also becomes the indicator
			// position, so the batter-side marker matches where the ball goes.
			gameInfo.pitchID = reader.ReadInt32();
			gameInfo.ballSpeed = reader.ReadFloat();
			gameInfo.ballMovement = reader.ReadFloat();
			gameInfo.releaseRate = reader.ReadFloat();
			gameInfo.throwForce = reader.ReadFloat();
			float x = reader.ReadFloat();
			float y = reader.ReadFloat();
			gameInfo.pitchPos = new UnityEngine.Vector2(x, y);
			gameInfo.pitchIndicatorPos = gameInfo.pitchPos;
			gameInfo.stealInfo.stealDelayTime1Bto2B = reader.ReadFloat();
			gameInfo.stealInfo.stealDelayTime2Bto3B = reader.ReadFloat();
			gameInfo.stealInfo.stealDelayTime3BtoHome = reader.ReadFloat();
			gameInfo.stealInfo.steal1Bto2B = reader.ReadBoolean();
			gameInfo.stealInfo.steal2Bto3B = reader.ReadBoolean();
			gameInfo.stealInfo.steal3BtoHome = reader.ReadBoolean();
			
			gameInfo.pitchRelease = (PitchRelease)reader.ReadByte();
			gameInfo.holdBase = (BaseType)reader.ReadByte();
			
			bool cancel = reader.ReadBoolean();
			// A cancelled pitch is recorded as Balls before any throw animation starts.
			if(cancel)
			{
				// invalid pitch
				gameInfo.hitResult = HitResult.Balls; // 가장 잘못된 결과로
			}
			
			// runner hold
			if(BaseType.BaseMax > gameInfo.holdBase)
			{
				switch(gameInfo.holdBase)
				{
				case BaseType.Base_1:
					gameMgr.defenseAIMgr.Excute_RunnerHold(DEFENSE_ACTION_BASE.Base1);
					break;
				case BaseType.Base_2:
					gameMgr.defenseAIMgr.Excute_RunnerHold(DEFENSE_ACTION_BASE.Base2);
					break;
				case BaseType.Base_3:
					gameMgr.defenseAIMgr.Excute_RunnerHold(DEFENSE_ACTION_BASE.Base3);
					break;
				}

				gameMgr.SetGameState(StateType.Hold, true);
			}
			else
			{
				gameMgr.SetGameState(StateType.ThrowStart, true);
			}
		}
		
		// 4026
		//-- 투구 연출 끝났을 때 보냄
		public void OnSend_N_MATCH_THROWEND()
		{
			if(false == isAttackControl) return;
			
			UnityEngine.Debug.Log("Send - "+PROTOCOL_TYPE_AX.N_MATCH_THROWEND);
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_THROWEND, PACKET_ENCRYPT_TYPE.pET_NONE);
			// The pitch outcome is sent as one byte, and only by the attacking side.
			writer.Serialize((byte)gameInfo.hitResult);
			writer.SendPacketAx(false);
		}
		
		public void Recv_E_MATCH_THROWEND(PacketRead reader)
		{
			UnityEngine.Debug.Log("Recv - "+PROTOCOL_TYPE_AX.E_MATCH_THROWEND);
			gameInfo.hitResult = (HitResult)reader.ReadByte();	
			// Flags that the attacking side finished its pitch presentation before the ThrowEnd
			// state runs.
			gameInfo.isAttackThrowEnd = true;
			
			gameMgr.SetGameState(StateType.ThrowEnd, true);
		}
		
		// 4027
		public void OnSend_N_MATCH_BUNT()
		{
			if(false == isAttackControl) return;
			
			UnityEngine.Debug.Log("Send - "+PROTOCOL_TYPE_AX.N_MATCH_BUNT);
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_BUNT, PACKET_ENCRYPT_TYPE.pET_NONE);
			// Bunt readiness and bunt type; Recv_E_MATCH_BUNT reads them in this order.
			writer.Serialize(gameInfo.isBuntReady);
			writer.Serialize((byte)gameInfo.buntType);
			writer.SendPacketAx(false);
		}
		
		public void Recv_E_MATCH_BUNT(PacketRead reader)
		{
			UnityEngine.Debug.Log("Recv - "+PROTOCOL_TYPE_AX.E_MATCH_BUNT);
			
			// Once a swing is registered, a late bunt message is dropped without reading its
			// payload.
			if(gameInfo.isSwing)
			{
				UnityEngine.Debug.LogWarning("already swing");
				return;
			}
			
			gameInfo.isBuntReady = reader.ReadBoolean();
			// The received flag also becomes the AI bunt flag, so the mirrored batter repeats the
			// remote input.
			gameInfo.aiBunt = gameInfo.isBuntReady;
			gameInfo.buntType = (BuntType)reader.ReadByte();
			
			if(gameInfo.isBuntReady)
			{
				gameInterface.OnPressBunt(gameInfo.buntType);
			}
			else
			{
				gameInterface.OnReleaseBunt(gameInfo.buntType);
			}
		}
		
		// 4028
		public void OnSend_N_MATCH_SWING()
		{
			if(false == isAttackControl) return;
		
			UnityEngine.Debug.Log("Send - "+PROTOCOL_TYPE_AX.N_MATCH_SWING);
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_SWING, PACKET_ENCRYPT_TYPE.pET_NONE);
			// Layout, read in this order by Recv_E_MATCH_SWING: hit position (3 floats), launch
			// height and direction, force, indicator (2 floats), swing type, error values, hit
			// result, catch type. Then the catching fielder, the error fielder and fumble fielder,
			// one action and one reach time per fielder, and slice data last.
			writer.Serialize(gameInfo.hitPos.x);	
			writer.Serialize(gameInfo.hitPos.y);	
			writer.Serialize(gameInfo.hitPos.z);	
			writer.Serialize(gameInfo.LHValue);	
			writer.Serialize(gameInfo.LRValue);	
			writer.Serialize(gameInfo.hitForce);	
			writer.Serialize(gameInfo.hitIndicatorPos.x);
			writer.Serialize(gameInfo.hitIndicatorPos.y);
			
			writer.Serialize((byte)gameInfo.swingType);
			
			// Recv_E_MATCH_SWING reads these back as a float followed by two single bytes.
			writer.Serialize((float)gameInfo.errorLRDegeree);
			writer.Serialize(gameInfo.errorLHDegeree);	
			writer.Serialize(gameInfo.errorPower);
			
			writer.Serialize((byte)gameInfo.hitResult);
			writer.Serialize((byte)gameMgr.defenseAIMgr.HitBallCatchType);
			
			//수비가 없을경우
			DefenseAI catchP = gameMgr.defenseAIMgr.GetDefensePlayer(gameMgr.defenseAIMgr.CatchPlayerPosition);//잡는수비
			DefenseAI errorP = gameMgr.defenseAIMgr.GetDefensePlayer(gameMgr.defenseAIMgr.CatchErrorPlayerPosition);//실책수비
			// With no catching fielder, fixed placeholders fill the catch and error slots
			// (position 0, no action, time 0, fumble 0), keeping the packet the same length as the
			// normal case.
			if(null == catchP)
			{
				writer.Serialize((byte)0);
				writer.Serialize((byte)DEFENSE_ACTION.eDR_NONE);
				writer.Serialize((float)0.0f);	
				writer.Serialize((byte)0);
				writer.Serialize((byte)DEFENSE_ACTION.eDR_NONE);
				writer.Serialize((float)0.0f);	
				writer.Serialize((byte)0);
	
				// One action byte per position from pitcher to right fielder. The receiver reads
				// exactly nine. Fielders that are missing or covering a base send no action, so
				// the receiving side does not get their cover moves forced on it.
				for(E_PLAYER_POSITION i = E_PLAYER_POSITION.ePP_P ; i <= E_PLAYER_POSITION.ePP_RF ; ++i)
				{
					DefenseAI defense = gameMgr.defenseAIMgr.GetDefensePlayer(i); 
					if(null == defense || true == defense.IsBaseCoveringAction())
					{
						writer.Serialize((byte)DEFENSE_ACTION.eDR_NONE); //각 포지션
					}
					else
					{
						writer.Serialize((byte)defense.CurAction); //각 포지션
					}
				}
				// Same position range again, this time with reach times, 0 for the fielders
				// skipped above.
				for(E_PLAYER_POSITION i = E_PLAYER_POSITION.ePP_P ; i <= E_PLAYER_POSITION.ePP_RF ; ++i)
				{
					DefenseAI defense = gameMgr.defenseAIMgr.GetDefensePlayer(i); 
					if(null == defense || true == defense.IsBaseCoveringAction())
					{
						writer.Serialize((float)0.0f); //각 포지션
					}
					else
					{
						writer.Serialize((float)defense.ReachTime); //각 포지션
					}
				}
			}
			else
			{
				
				//잡는수비
				DEFENSE_ACTION catchPAction = catchP.CurAction;
				// A pitcher-catcher delay is a holding step, so the action queued after it is sent
				// instead.
				if(DEFENSE_ACTION.eDR_PITCHER_CATCHER_DELAY == catchPAction)
				{
					catchPAction = catchP.NextAction;
				}
				// Fence-tracking is sent as reach-before-ball for the catching fielder. The
				// receiver then runs its fence-play delay calculation for that case.
				if(DEFENSE_ACTION.eDR_FENCE_PLAY_TRACKING == catchPAction)//펜스 플레이 추적 할수 없는 액션임
				{
					catchPAction = DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH_REACH_BEFORE_BALL;
				}
				writer.Serialize((byte)gameMgr.defenseAIMgr.CatchPlayerPosition);
				writer.Serialize((byte)catchPAction);
				writer.Serialize((float)gameMgr.defenseAIMgr.CatchTargetTime);	
				
				//실책수비
				if(null == errorP)
				{
					writer.Serialize((byte)0);
					writer.Serialize((byte)DEFENSE_ACTION.eDR_NONE);
					writer.Serialize((float)0.0f);	
					writer.Serialize((byte)0);
				}
				else
				{
					DEFENSE_ACTION errorPAction = errorP.CurAction;
					if(DEFENSE_ACTION.eDR_PITCHER_CATCHER_DELAY == errorPAction)
					{
						errorPAction = errorP.NextAction;
					}
					writer.Serialize((byte)gameMgr.defenseAIMgr.CatchErrorPlayerPosition);
					writer.Serialize((byte)errorPAction);
					writer.Serialize((float)gameMgr.defenseAIMgr.CatchErrorTargetTime);	
					writer.Serialize((byte)gameMgr.defenseAIMgr.FumblePlayer);
				}
				for(E_PLAYER_POSITION i = E_PLAYER_POSITION.ePP_P ; i <= E_PLAYER_POSITION.ePP_RF ; ++i)
				{
					DefenseAI defense = gameMgr.defenseAIMgr.GetDefensePlayer(i); 
					if(null == defense || true == defense.IsBaseCoveringAction())
					{
						writer.Serialize((byte)DEFENSE_ACTION.eDR_NONE); //각 포지션
					}
					else
					{
						writer.Serialize((byte)defense.CurAction); //각 포지션
					}
				}
				for(E_PLAYER_POSITION i = E_PLAYER_POSITION.ePP_P ; i <= E_PLAYER_POSITION.ePP_RF ; ++i)
				{
					DefenseAI defense = gameMgr.defenseAIMgr.GetDefensePlayer(i); 
					if(null == defense || true == defense.IsBaseCoveringAction())
					{
						writer.Serialize((float)0.0f); //각 포지션
					}
					else
					{
						writer.Serialize((float)defense.ReachTime); //각 포지션
					}
				}
			}
			
			writer.Serialize(gameInfo.hitSlice);
			writer.Serialize(gameInfo.sliceAngle);
			writer.Serialize(gameInfo.slicePoint);
			
			writer.SendPacketAx(false);
		}
		
		// 4028
		public void Recv_E_MATCH_SWING(PacketRead reader)
		{
			UnityEngine.Debug.Log("Recv - "+PROTOCOL_TYPE_AX.E_MATCH_SWING);
			
			// Read order must mirror OnSend_N_MATCH_SWING field for field; the server passes the
			// attacker's swing on to this side.
			float x = reader.ReadFloat();
			float y = reader.ReadFloat();
			float z = reader.ReadFloat();
			
			gameInfo.hitPos = new UnityEngine.Vector3(x, y, z);
			gameInfo.LHValue = reader.ReadFloat();
			gameInfo.LRValue = reader.ReadFloat();
			gameInfo.hitForce = reader.ReadFloat();
			
			float ix = reader.ReadFloat();
			float iy = reader.ReadFloat();			
			
			gameInfo.hitIndicatorPos = new UnityEngine.Vector2(ix, iy);
			gameInfo.swingType = (SwingType)reader.ReadByte();
			
			gameInfo.errorLRDegeree = reader.ReadFloat();
			gameInfo.errorLHDegeree = reader.ReadByte();
			gameInfo.errorPower = reader.ReadByte();
			
			gameInfo.hitResult = (HitResult)reader.ReadByte();
			gameMgr.defenseAIMgr.HitBallCatchType = (HITBALL_CATCH_TYPE)reader.ReadByte();
			E_PLAYER_POSITION playerPosition1 = (E_PLAYER_POSITION)reader.ReadByte();
			DEFENSE_ACTION action1 = (DEFENSE_ACTION)reader.ReadByte();
			float time1 = reader.ReadFloat();
			
			E_PLAYER_POSITION playerPosition2 = (E_PLAYER_POSITION)reader.ReadByte();
			DEFENSE_ACTION action2 = (DEFENSE_ACTION)reader.ReadByte();
			float time2 = reader.ReadFloat();
			
			E_PLAYER_POSITION faultPlayer = (E_PLAYER_POSITION)reader.ReadByte();
			
			// Per-fielder actions and reach times. Index i is used below for position i+1.
			DEFENSE_ACTION[]	play_action = new DEFENSE_ACTION[9] ;
			float[]	play_time   = new float[9] ;
			for(int i = 0 ;i < play_action.Length ; i++)
			{
				play_action[i] = (DEFENSE_ACTION)reader.ReadByte();
			}
			for(int i = 0 ;i < play_time.Length ; i++)
			{
				play_time[i] = reader.ReadFloat();
			}
			gameInfo.hitSlice = reader.ReadBoolean();
			gameInfo.sliceAngle = reader.ReadFloat();
			gameInfo.slicePoint = reader.ReadFloat();
			
			// A bunt in progress suppresses the AI swing flag, so only a real swing marks aiSwing.
			gameInfo.isSwing = true;
			
			if(false == gameInfo.isBuntReady)
				gameInfo.aiSwing = true;
			
			// A hit-by-pitch never counts as a batted ball, even when the swing type would.
			gameInfo.isHitByPitch = (gameInfo.hitResult == HitResult.HitByPitch) ? true : false;
			gameInfo.isHit = gameInfo.IsHit(gameInfo.swingType) && (gameInfo.isHitByPitch == false);
			
			// Defense AI playback is stopped and its clock reset before the received actions are
			// applied.
			gameMgr.defenseAIMgr.Play = false ;
			gameMgr.defenseAIMgr.CurTime = 0.0f ; 
			
			if(true == gameInfo.isHit)
			{
				gameMgr.ballMgr.MakeHitBall(
					gameInfo.hitPos, 
					gameInfo.LHValue, 
					gameInfo.LRValue, 
					gameInfo.hitForce,
					gameInfo.hitSlice,
					gameInfo.sliceAngle,
					gameInfo.slicePoint);
										 
				// The foul check needs the ball that was just built, so MakeHitBall must run
				// first.
				gameInfo.isFoul = playerMgr.CheckFoulBall(0);
				
				// Fielders are driven from the packet. The catching fielder gets its action here
				// only if it is fence-tracking; otherwise it is set up below. The error fielder is
				// left to Receive_Error_DefenseSenario. Every other fielder is forced to its sent
				// action and time.
				for(int i=0; i<(int)E_PLAYER_POSITION.ePP_DEF_MAX; ++i)
				{
					//AI에게 강제로 동작을 시킨다. 
					if((int)playerPosition1 == (i+1))//패킷으로 받은 1번수비
					{
						//AI에게 강제로 동작을 할당하지 않고 캐칭하는 위치로 이동
						if(play_action[i] == DEFENSE_ACTION.eDR_FENCE_PLAY_TRACKING)
						{
							gameMgr.defenseAIMgr.GetDefensePlayer((E_PLAYER_POSITION)(i+1)).SetAction(play_action[i], UnityEngine.Vector3.zero, play_time[i]);
						}
					}
					else if((int)playerPosition2 == (i+1))//패킷으로 받은 2번수비
					{
						;//캐칭안하는수비라서 할당하지 않음
					}
					else//선수에게 강제로 할당해야하는 수비
					{
						gameMgr.defenseAIMgr.GetDefensePlayer((E_PLAYER_POSITION)(i+1)).SetAction(play_action[i], UnityEngine.Vector3.zero, play_time[i]);
					}
				}
				//받은 실책관련 패킷을 게임정보에 전달한다.
				if(playerPosition2 != E_PLAYER_POSITION.ePP_NONE)
				{
					gameMgr.defenseAIMgr.CatchPlayerPosition = playerPosition1;
					gameMgr.defenseAIMgr.CatchTargetTime = time1;
					gameMgr.defenseAIMgr.CatchErrorPlayerPosition = playerPosition2;
					gameMgr.defenseAIMgr.CatchErrorTargetTime = time2;
					gameMgr.defenseAIMgr.FumblePlayer = faultPlayer;
					gameMgr.defenseAIMgr.Receive_Error_DefenseSenario(action1, action2);
				}
				//포지션 1번 플레이어만 있으면
				else if(playerPosition1 != E_PLAYER_POSITION.ePP_NONE)
				{
					gameMgr.defenseAIMgr.CatchPlayerPosition = playerPosition1;
					gameMgr.defenseAIMgr.CatchTargetTime = time1;
					
					DefenseAI catchDefense = gameMgr.defenseAIMgr.GetDefensePlayer(gameMgr.defenseAIMgr.CatchPlayerPosition);
					if(null != catchDefense)
					{
						if(action1 == DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH_REACH_BEFORE_BALL)
						{
							// For reach-before-ball fence play, this client works out its own
							// start time from the fielder's defense and position stats; the
							// position stat is scaled by 0.01, so 80 becomes 0.8. The delay comes
							// from the fence-play min and max constants and is added to the
							// fielder's local reach time.
							float defenseStat	= catchDefense.m_Player.playerStatus.CalcBaseStatus(
								catchDefense.m_Player.playerStatus.GetStatus(PlayerStatusType.C_Defense),0,
								catchDefense.m_Player.playerStatus.GetStatus(PlayerStatusType.D_Position)*0.01f);
							float delayTime 	= Utility.CalcStatus(
								AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCEPLAY_DELAY_MIN),
								AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCEPLAY_DELAY_MAX),defenseStat);
							float startTime 	= catchDefense.ReachTime + delayTime;
							catchDefense.ForceNextAction(action1,gameMgr.defenseAIMgr.BallCatchTargetPosition,startTime,gameMgr.defenseAIMgr.CatchTargetTime,DEFENSE_ACTION_BASE.None);
						}
						else
						{
							catchDefense.SetAction(action1,gameMgr.defenseAIMgr.BallCatchTargetPosition,gameMgr.defenseAIMgr.CatchTargetTime);
						}
					}
					gameMgr.defenseAIMgr.Setting_AfterCatchPlayerSelect(true);
				}
				else
				{
					//펜스를 넘어가는 공
					if(gameInfo.isFoul == false && gameMgr.gameInfo.hitResult == HitResult.Homerun)
					{
						DefenseAIUtility.SelectBaseCoverPlayer(gameMgr.ballMgr.ballPhysics);
					}
					//땅에 바로 맞고 펜스를 넘어가는 2루타
					else if(gameInfo.isFoul == false && gameMgr.gameInfo.hitResult == HitResult.GroundDouble)
					{
						DefenseAIUtility.SelectBaseCoverPlayer(gameMgr.ballMgr.ballPhysics);
					}
					else
					{
						gameMgr.defenseAIMgr.Setting_AfterCatchPlayerSelect(true);
					}
				}
				// Physics is reset once the defense is set up for the new hit ball.
				gameMgr.ballMgr.ResetPhysics();
			}
			
			// Bunt versus swing follows the bunt-ready state from E_MATCH_BUNT. It runs whether or
			// not the ball was hit.
			if(gameInfo.isBuntReady)
			{
				gameMgr.OnBunt();
			}
			else
			{
				gameMgr.OnSwing();
			}
		}
		
		// 4029
		//-- 스윙이나 번트의 수비와 공격팀 결과가 다를 수 있다. 중요한 것은 투구
		//-- 공격하는 가장 인사이트에서 투구와 같은 방향이면 부드럽게 넘어갈 수 있겠지만
		//-- 수비하는 입장에서는 반대방향이라도 무관한 것으로 인식하는 것이 옳음
		public void OnSend_N_MATCH_HIT()
		{
			if(false == isAttackControl) return;
		
			UnityEngine.Debug.Log("Send - "+PROTOCOL_TYPE_AX.N_MATCH_HIT);
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_HIT, PACKET_ENCRYPT_TYPE.pET_NONE);
			// Only the hit result byte is sent, and only by the attacking side.
			writer.Serialize((byte)gameInfo.hitResult);
			writer.SendPacketAx(false);
		}
		
		public void Recv_E_MATCH_HIT(PacketRead reader)
		{
			UnityEngine.Debug.Log("Recv - "+PROTOCOL_TYPE_AX.E_MATCH_HIT);
			// The receiver does not read the payload; the message only marks the attack
			// presentation as finished.
			gameInfo.isAttackThrowEnd = true;
		}
		
		// 402a
		//-- 주자가 베이스에 도착했을 때
		public void OnSend_N_MATCH_ATTACKER_BASE_REACH(Player player)
		{
			if(false == isDefenseControl) return;
			
			UnityEngine.Debug.Log("Send - "+PROTOCOL_TYPE_AX.N_MATCH_ATTACKER_BASE_REACH);
			// Base-reach reports are sent only while the play is live in the Control state; any
			// other state logs a warning and sends nothing.
			if(StateType.Control != gameMgr.GetGameState())
			{
				UnityEngine.Debug.LogWarning("Send failed - Game Status : " + gameMgr.GetGameState());
				return;
			}
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_ATTACKER_BASE_REACH, PACKET_ENCRYPT_TYPE.pET_NONE);
			// Runners go out as an index from the batter role: 0 is the batter, and the receiver
			// adds the index back onto ePP_BATTER.
			writer.Serialize((byte)((int)player.playerRole - (int)E_PLAYER_POSITION.ePP_BATTER));
			writer.Serialize((byte)player.runState);
			writer.Serialize((byte)player.aiAttack.currentBase);
			writer.SendPacketAx(false);
		}
		
		public void Recv_E_MATCH_ATTACKER_BASE_REACH(PacketRead reader)
		{
			UnityEngine.Debug.Log("Recv - "+PROTOCOL_TYPE_AX.E_MATCH_ATTACKER_BASE_REACH);
			// A late play message during ControlEnd puts the state machine back into Control so
			// the play continues.
			if(StateType.ControlEnd == gameMgr.GetGameState())
			{
				gameMgr.SetGameState(StateType.Control, true);
			}
			
			byte runnerIndex = reader.ReadByte();
			E_PLAYER_POSITION role = E_PLAYER_POSITION.ePP_BATTER + runnerIndex;
			E_RUN_STATE runState = (E_RUN_STATE)reader.ReadByte();
			
			Player player = gameMgr.playerMgr.GetPlayer(role);
			if(null != player && null != player.aiAttack)
			{
				// Returning to a base and running to it both settle the runner on that base
				// number, with home as 4. Other run states keep the previous safeBase. The runner
				// is then placed on that base's position.
				switch(runState)
				{
				case E_RUN_STATE.Return1B:
					player.aiAttack.safeBase = 1;
					break;
				case E_RUN_STATE.Return2B:
					player.aiAttack.safeBase = 2;
					break;
				case E_RUN_STATE.Return3B:
					player.aiAttack.safeBase = 3;
					break;
				case E_RUN_STATE.RunTo1B:
					player.aiAttack.safeBase = 1;
					break;
				case E_RUN_STATE.RunTo2B:
					player.aiAttack.safeBase = 2;
					break;
				case E_RUN_STATE.RunTo3B:
					player.aiAttack.safeBase = 3;
					break;
				case E_RUN_STATE.RunToH:
					player.aiAttack.safeBase = 4;
					break;
				}
				player.SetPosition(Utility.GetBasePos(player.aiAttack.safeBase), true, false);
			}
		}
		
		// 402b
		//-- 주자의 목표 베이스가 바뀌었을 때
		public void OnSend_N_MATCH_ATTACKER_CHANGE_TOBASE(E_PLAYER_POSITION role, E_RUN_STATE runState)
		{
			if(false == isAttackControl) return;
			
			UnityEngine.Debug.Log("Send - "+PROTOCOL_TYPE_AX.N_MATCH_ATTACKER_CHANGE_TOBASE);
			// Target-base changes can be sent during the pitch (Throw) as well as in live play,
			// for example a steal starting.
			if(StateType.Control != gameMgr.GetGameState() && StateType.Throw != gameMgr.GetGameState())
			{
				UnityEngine.Debug.LogWarning("Send failed - Game Status : " + gameMgr.GetGameState());
				return;
			}
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_ATTACKER_CHANGE_TOBASE, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize((byte)(role - E_PLAYER_POSITION.ePP_BATTER));
			writer.Serialize((byte)runState);
			Player player = playerMgr.GetPlayer(role);
			// The runner's current position is sent with the new target, so the other client
			// starts the run from the same place.
			UnityEngine.Vector3 pos = player.GetPosition();
			writer.Serialize(pos.x);
			writer.Serialize(pos.y);
			writer.Serialize(pos.z);
			writer.SendPacketAx(false);
		}
		
		public void Recv_E_MATCH_ATTACKER_CHANGE_TOBASE(PacketRead reader)
		{
			UnityEngine.Debug.Log("Recv - "+PROTOCOL_TYPE_AX.E_MATCH_ATTACKER_CHANGE_TOBASE);
			if(StateType.ControlEnd == gameMgr.GetGameState())
			{
				gameMgr.SetGameState(StateType.Control, true);
			}
			
			byte runnerIndex = reader.ReadByte();
			E_PLAYER_POSITION role = E_PLAYER_POSITION.ePP_BATTER + runnerIndex;
			E_RUN_STATE runState = (E_RUN_STATE)reader.ReadByte();
			UnityEngine.Vector3 pos = new UnityEngine.Vector3(reader.ReadFloat(), reader.ReadFloat(), reader.ReadFloat());
			
			PlayerAIAttack runner = gameMgr.playerMgr.runnerMgr.GetRunner(role);
			if(null != runner)
			{
				// Run states without a case here, RunTo1B among them, leave toBase at 0. Then the
				// runner is not moved and only the state change above applies.
				int toBase = 0;
				switch(runState)
				{
				case E_RUN_STATE.Return1B:
					toBase = 1;
					break;
				case E_RUN_STATE.Return2B:
					toBase = 2;
					break;
				case E_RUN_STATE.Return3B:
					toBase = 3;
					break;
				case E_RUN_STATE.RunTo2B:
					toBase = 2;
					break;
				case E_RUN_STATE.RunTo3B:
					toBase = 3;
					break;
				case E_RUN_STATE.RunToH:
					toBase = 4;
					break;
				}
				
				if(0 != toBase)
				{
					// The runner is placed at the sender's position before the run starts, so both
					// clients run the same path.
					runner.SetPlayerPosition(pos, false);
					gameMgr.playerMgr.runnerMgr.SetBaseRun_Network(role, toBase);
				}
			}
		}
		
		// 402c
		//-- 수비수가 베이스로 달려갈 때
		public void OnSend_N_MATCH_DEFENDER_RUN_TO_BASE(E_PLAYER_POSITION playerRole, UnityEngine.Vector3 playerPos, DEFENSE_ACTION_BASE TargetBase, float fTargetTime, float fDelay, E_PLAYER_POSITION GiveUpPlayer, bool bRunTag)
		{
			if(false == isDefenseControl) return;
			
			UnityEngine.Debug.Log("Send - "+PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_RUN_TO_BASE);
			if(StateType.Control != gameMgr.GetGameState())
			{
				UnityEngine.Debug.LogWarning("Send failed - Game Status : " + gameMgr.GetGameState());
				return;
			}
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_RUN_TO_BASE, PACKET_ENCRYPT_TYPE.pET_NONE);
			// Field order here matches Recv_E_MATCH_DEFENDER_RUN_TO_BASE.
			writer.Serialize((byte)playerRole);
			writer.Serialize(playerPos.x);
			writer.Serialize(playerPos.y);
			writer.Serialize(playerPos.z);
			writer.Serialize((byte)TargetBase);
			writer.Serialize(fTargetTime);
			writer.Serialize(fDelay);
			writer.Serialize((byte)GiveUpPlayer);
			writer.Serialize(bRunTag);
			writer.SendPacketAx(false);
		}
		
		public void Recv_E_MATCH_DEFENDER_RUN_TO_BASE(PacketRead reader)
		{
			UnityEngine.Debug.Log("Recv - "+PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_RUN_TO_BASE);
			if(StateType.ControlEnd == gameMgr.GetGameState())
			{
				gameMgr.SetGameState(StateType.Control, true);
			}
			
			E_PLAYER_POSITION playerRole = (E_PLAYER_POSITION)reader.ReadByte();
			float x = reader.ReadFloat();
			float y = reader.ReadFloat();
			float z = reader.ReadFloat();
			UnityEngine.Vector3 playerPos = new UnityEngine.Vector3(x, y, z);
			DEFENSE_ACTION_BASE targetBase = (DEFENSE_ACTION_BASE)reader.ReadByte();
			float targetTime = reader.ReadFloat();
			float delay = reader.ReadFloat();
			E_PLAYER_POSITION giveUpPlayer = (E_PLAYER_POSITION)reader.ReadByte();
			bool runTag = reader.ReadBoolean();
			
			gameMgr.defenseAIMgr.Setup_Defender_RunTo_Base(playerRole, playerPos, targetBase, targetTime, delay, giveUpPlayer, runTag);
		}
		
		// 402d
		//-- 수비수가 공을 던질 때
		public void OnSend_N_MATCH_DEFENDER_THROW(E_PLAYER_POSITION throwPlayerRole, E_PLAYER_POSITION throwTargetRole, DEFENSE_ACTION_BASE targetBase, UnityEngine.Vector3 targetPosition, float fThrowStartTime, float fThrowAngle, float fThrowSpeed, byte MoveCatchType, byte ThrowError, float fThrowTargetTime, bool bOpenBaseCatch)
		{
			if(false == isDefenseControl) return;
			
			UnityEngine.Debug.Log("Send - "+PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_THROW);
			// Throws can also be sent from ThrowEnd, for example a pick-off after the pitch
			// presentation.
			if(StateType.Control != gameMgr.GetGameState() && StateType.ThrowEnd != gameMgr.GetGameState())
			{
				UnityEngine.Debug.LogWarning("Send failed - Game Status : " + gameMgr.GetGameState());
				return;
			}
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_THROW, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize((byte)throwPlayerRole);
			writer.Serialize((byte)throwTargetRole);
			writer.Serialize((byte)targetBase);
			writer.Serialize(targetPosition.x);
			writer.Serialize(targetPosition.y);
			writer.Serialize(targetPosition.z);
			writer.Serialize(fThrowStartTime);
			writer.Serialize(fThrowAngle);
			writer.Serialize(fThrowSpeed);
			writer.Serialize(MoveCatchType);
			writer.Serialize(ThrowError);
			writer.Serialize(fThrowTargetTime);
			writer.Serialize(bOpenBaseCatch);
			writer.SendPacketAx(false);
		}
		
		public void Recv_E_MATCH_DEFENDER_THROW(PacketRead reader)
		{
			UnityEngine.Debug.Log("Recv - "+PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_THROW);
			if(StateType.ControlEnd == gameMgr.GetGameState())
			{
				gameMgr.SetGameState(StateType.Control, true);
			}
			
			E_PLAYER_POSITION throwPlayerRole = (E_PLAYER_POSITION)reader.ReadByte();
			E_PLAYER_POSITION throwTargetRole = (E_PLAYER_POSITION)reader.ReadByte();
			DEFENSE_ACTION_BASE targetBase = (DEFENSE_ACTION_BASE)reader.ReadByte();
			float x = reader.ReadFloat();
			float y = reader.ReadFloat();
			float z = reader.ReadFloat();
			UnityEngine.Vector3 targetPosition = new UnityEngine.Vector3(x, y, z);
			float throwStartTime = reader.ReadFloat();
			float throwAngle = reader.ReadFloat();
			float throwSpeed = reader.ReadFloat();
			byte moveCatchType = reader.ReadByte();
			byte throwError = reader.ReadByte();
			float throwTargetTime = reader.ReadFloat();
			bool openBaseCatch = reader.ReadBoolean();
			
			// Target time is read after speed but passed to Setup_Defender_Throw before angle and
			// speed. The byte values are cast back to their move-catch and throw-error enums here.
			gameMgr.defenseAIMgr.Setup_Defender_Throw(throwPlayerRole, throwTargetRole, targetBase, targetPosition, throwStartTime, throwTargetTime, throwAngle, throwSpeed, (MOVE_CATCH_TYPE)moveCatchType, openBaseCatch, (THROW_ERROR_TYPE)throwError);
		}
		
		// 402e
		//-- 수비수가 베이스에 도착했을 때
		public void OnSend_N_MATCH_DEFENDER_BASE_REACH(E_PLAYER_POSITION role, E_PLAYER_POSITION throwErrorPlayer, bool bOut)
		{
			if(false == isDefenseControl) return;
			
			UnityEngine.Debug.Log("Send - "+PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_BASE_REACH);
			if(StateType.Control != gameMgr.GetGameState())
			{
				UnityEngine.Debug.LogWarning("Send failed - Game Status : " + gameMgr.GetGameState());
				return;
			}
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_BASE_REACH, PACKET_ENCRYPT_TYPE.pET_NONE);
			// The role is sent as an offset from the batter, the same encoding the attacker
			// base-reach message uses.
			writer.Serialize((byte)(role - E_PLAYER_POSITION.ePP_BATTER));
			writer.Serialize((byte)throwErrorPlayer);
			writer.Serialize(bOut);
			writer.SendPacketAx(false);
		}
		
		public void Recv_E_MATCH_DEFENDER_BASE_REACH(PacketRead reader)
		{
			UnityEngine.Debug.Log("Recv - "+PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_BASE_REACH);
			if(StateType.ControlEnd == gameMgr.GetGameState())
			{
				gameMgr.SetGameState(StateType.Control, true);
			}
			
			byte runnerIndex = reader.ReadByte();
			E_PLAYER_POSITION role = E_PLAYER_POSITION.ePP_BATTER + runnerIndex;
			E_PLAYER_POSITION throwErrorPlayer = (E_PLAYER_POSITION)reader.ReadByte();
			bool bOut = reader.ReadBoolean();
			
			// Only the batter and runners on first to third are judged; other roles are ignored. A
			// named throw-error fielder has this turn's error count raised even when no runner is
			// judged.
			if(E_PLAYER_POSITION.ePP_BATTER <= role && role <= E_PLAYER_POSITION.ePP_RUNNER_3B)
			{
				gameMgr.OnJudgeRunnerOut(role, bOut);
			}
			if(E_PLAYER_POSITION.ePP_NONE != throwErrorPlayer)
			{
				DefenseAI errorDefense = gameMgr.defenseAIMgr.GetDefensePlayer(throwErrorPlayer);
				if(null != errorDefense)	errorDefense.AddCurrentTurnErrorCount();
			}
		}
		
		// 402f
		//-- 수비수가 베이스 태그를 했을 때
		public void OnSend_N_MATCH_DEFENDER_BASE_TAG(E_PLAYER_POSITION role, E_PLAYER_POSITION throwErrorPlayer, bool bOut)
		{
			if(false == isDefenseControl) return;
			
			UnityEngine.Debug.Log("Send - "+PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_BASE_TAG);
			// Tags may also be sent during Hold, when a pick-off throw reaches a base.
			if(StateType.Control != gameMgr.GetGameState() && StateType.Hold != gameMgr.GetGameState())
			{
				UnityEngine.Debug.LogWarning("Send failed - Game Status : " + gameMgr.GetGameState());
				return;
			}
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_BASE_TAG, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize((byte)(role - E_PLAYER_POSITION.ePP_BATTER));
			writer.Serialize((byte)throwErrorPlayer);
			writer.Serialize(bOut);
			writer.SendPacketAx(false);
		}
		
		public void Recv_E_MATCH_DEFENDER_BASE_TAG(PacketRead reader)
		{
			UnityEngine.Debug.Log("Recv - "+PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_BASE_TAG);
			if(StateType.ControlEnd == gameMgr.GetGameState())
			{
				gameMgr.SetGameState(StateType.Control, true);
			}
			
			byte runnerIndex = reader.ReadByte();
			E_PLAYER_POSITION role = E_PLAYER_POSITION.ePP_BATTER + runnerIndex;
			E_PLAYER_POSITION throwErrorPlayer = (E_PLAYER_POSITION)reader.ReadByte();
			bool bOut = reader.ReadBoolean();
			
			// Same judging and error counting as Recv_E_MATCH_DEFENDER_BASE_REACH.
			if(E_PLAYER_POSITION.ePP_BATTER <= role && role <= E_PLAYER_POSITION.ePP_RUNNER_3B)
			{
				gameMgr.OnJudgeRunnerOut(role, bOut);
			}
			if(E_PLAYER_POSITION.ePP_NONE != throwErrorPlayer)
			{
				DefenseAI errorDefense = gameMgr.defenseAIMgr.GetDefensePlayer(throwErrorPlayer);
				if(null != errorDefense)	errorDefense.AddCurrentTurnErrorCount();
			}
		}
		
		//-- 4030
		//-- E_MATCH_ATTACKER_CHANGE_TOBASE 를 받은 이후 
		//-- 공격팀은 진루하는 움직임이 시작되기 전에 반드시 리드를 단축하여 서버에게 보낸다. 
		//-- 개러지 수비와 같은 우선권이 없는 수비에게 당했을 수 있기 때문
		public void OnSend_N_MATCH_LEAD(float dist1B, float dist2B, float dist3B)
		{
			if(false == isAttackControl) return;
		
			// Three lead-reduction distances, for runners on first, second and third in that
			// order.
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_LEAD, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize(dist1B);	
			writer.Serialize(dist2B);	
			writer.Serialize(dist3B);	
			writer.SendPacketAx(false);	
		}
		
		public void Recv_E_MATCH_LEAD(PacketRead reader)
		{
			float[]	fDistToReduce = new float[3];
			fDistToReduce[0] = reader.ReadFloat();
			fDistToReduce[1] = reader.ReadFloat();
			fDistToReduce[2] = reader.ReadFloat();
			
			// Only positive distances are applied. Slot i maps to role ePP_BATTER + i + 1, so slot
			// 0 is the first-base runner; empty bases are skipped.
			for(int i = 0 ; i < fDistToReduce.Length ; ++i)
			{
				if(0.0f < fDistToReduce[i])
				{
					var playerRunner = Instance.gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_BATTER + (i + 1));
					if(null != playerRunner)	playerRunner.SetLeadPosition(fDistToReduce[i]);
				}
			}
		}
		#endregion
		//=====================
		// Recv
		//=====================
		#region Recv
		// 4031
		public void OnSend_N_MATCH_SWITCH_DEFFORM()
		{
			if(false == isDefenseControl) return;
		
			UnityEngine.Debug.Log("Send - " +PROTOCOL_TYPE_AX.N_MATCH_SWITCH_DEFFORM);
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_SWITCH_DEFFORM, PACKET_ENCRYPT_TYPE.pET_NONE);
			// Only the formation id is sent; the receiving side rebuilds positions from it with
			// AdjustDefenseFormation.
			writer.Serialize(defenseTeam.defenseForm.formationId);
			writer.SendPacketAx(false);
		}
		
		public void Recv_E_MATCH_SWITCH_DEFFORM(PacketRead reader)
		{
			UnityEngine.Debug.Log("Recv - " +PROTOCOL_TYPE_AX.E_MATCH_SWITCH_DEFFORM);
			
			// The id is stored before the formation is applied and the interface refreshed, since
			// both read it from the defense team.
			defenseTeam.defenseForm.formationId = reader.ReadInt32();
			gameMgr.AdjustDefenseFormation();
			gameMgr.gameInterface.OnRefreshFormShift();
		}
		
		// 4032
		public void OnSend_N_MATCH_PAUSE(bool pause = false, bool bDecease = false)
		{
			UnityEngine.Debug.Log("Send - "+PROTOCOL_TYPE_AX.N_MATCH_PAUSE);
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_PAUSE, PACKET_ENCRYPT_TYPE.pET_NONE);
			// The decrease flag is written before the pause flag, the reverse of the parameter
			// order.
			writer.Serialize(bDecease);
			writer.Serialize(pause);
			writer.SendPacketAx(false);
		}
		
		public void Recv_E_MATCH_PAUSE(PacketRead reader)
		{
			UnityEngine.Debug.Log("Recv - "+PROTOCOL_TYPE_AX.E_MATCH_PAUSE);
			
			// Any waiting UI is closed first, whatever the packet says.
			WaitingUI.Active(false);
			
			bool homeTimePause = (reader.ReadByte() > 0);
			bool awayTimePause = (reader.ReadByte() > 0);
			
			int homeTimeCount = reader.ReadInt32();
			int awayTimeCount = reader.ReadInt32();
			
			// Local time-out counts can only fall. A matching server value is kept; otherwise the
			// count drops to at most one below the local value, never below 0. Examples with local
			// 3: server 3 keeps 3, server 1 gives 1, server 5 gives 2. Local 0 with server 2 gives
			// -1, clamped to 0.
			homeTimeCount = (gameMgr.homeTeam.pauseCount == homeTimeCount) ? homeTimeCount : Mathf.Min(gameMgr.homeTeam.pauseCount-1, homeTimeCount);
			awayTimeCount = (gameMgr.awayTeam.pauseCount == awayTimeCount) ? awayTimeCount : Mathf.Min(gameMgr.awayTeam.pauseCount-1, awayTimeCount);

			gameMgr.homeTeam.pauseCount = Mathf.Max(0, homeTimeCount);
			gameMgr.awayTeam.pauseCount = Mathf.Max(0, awayTimeCount);
		
			
			// My and other pause flags are picked by whether this client owns the away team.
			gameInfo.isMyPause = (gameMgr.awayTeam.isMyTeam) ? awayTimePause : homeTimePause;
			gameInfo.isOtherPause = (gameMgr.awayTeam.isMyTeam) ? homeTimePause : awayTimePause;
			
			// Either side pausing enters Pause, with the time-call sound played only on entry. A
			// packet with both flags clear does not leave Pause here.
			if(homeTimePause || awayTimePause)
			{
				if(StateType.Pause != gameMgr.GetGameState())
				{
					gameMgr.SetGameState(StateType.Pause, true);
					gameMgr.gameSound.PlaySound(EffectSoundType.CallTime);
				}
			}
		}
		
		// 4041
		// 본선수 교체 
		public void OnSend_N_MATCH_PLAYER_CHANGE(bool bAway, List<ChangeData> datas)
		{
			UnityEngine.Debug.Log("Send - "+PROTOCOL_TYPE_AX.N_MATCH_PLAYER_CHANGE);
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_PLAYER_CHANGE, PACKET_ENCRYPT_TYPE.pET_NONE);
			
			// Team flag, then the number of swaps as one byte, then (outgoing id, incoming id)
			// pairs. Swaps beyond 255 do not fit the count byte.
			writer.Serialize(bAway);
			writer.Serialize((byte)datas.Count);
			for(int i=0; i<datas.Count; ++i)
			{
				writer.Serialize(datas[i].outPlayerID);
				writer.Serialize(datas[i].inPlayerID);
			}
			
			writer.SendPacketAx(false);
		}
		
		// 4046
		//-- 내 선수의 포지션이 재정렬 된 상황. 
		public void Recv_E_MATCH_TEAM_ADJUST(PacketRead reader)
		{
			UnityEngine.Debug.Log("Recv - "+PROTOCOL_TYPE_AX.E_MATCH_TEAM_ADJUST);
			byte home = reader.ReadByte(); // 보낸주체가 어떤 팀인가 
			// Any non-zero first byte means the home team sent the adjustment.
			Team sendTeam = (0 != home) ? gameMgr.homeTeam : gameMgr.awayTeam;
			int playerCount = reader.ReadByte();
			for(int i=0; i<playerCount; ++i)
			{
				int id = reader.ReadInt32();
				int pitchPos = reader.ReadByte();
				int pitchIndex = reader.ReadByte();
				int batterPos = reader.ReadByte();
				int batterIndex = reader.ReadByte();
				Player player = sendTeam.FindPlayer(id);
				if(null != player)
				{
					// Position values outside 0-13 are stored as -1 before the cast to
					// PlayerPosition.
					if(13 < pitchPos || pitchPos < 0)	pitchPos = -1;
					player.playerBase.pitcherPosition = (PlayerPosition)pitchPos;
					player.playerBase.pitcherIndex = (byte)pitchIndex;
					if(13 < batterPos || batterPos < 0)	batterPos = -1;
					player.playerBase.batterPosition = (PlayerPosition)batterPos;
					player.playerBase.batterIndex = (byte)batterIndex;
					// Lineup data is reset and the player re-placed after both position and index
					// are set, so placement uses the new values.
					player.ResetLineupData();
					
					sendTeam.LocatePosition(player);
				}
			}
			
			int changeCount = reader.ReadByte();
			for(int j = 0 ; j < changeCount; ++j)
			{
				int outPalyerId = reader.ReadInt32();
				int inPlayerId = reader.ReadInt32();

				sendTeam.ChangePlayer(outPalyerId, inPlayerId);
			}

			// 회의하다가 선수 교체가 있을 경우 
			// 교체 정보를 게임 매니저에 넘겨서
			// 회의 끝났을 시점에 교체 진행 
			if(0 < gameMgr.homeTeam.changeList.Count || 0 < gameMgr.awayTeam.changeList.Count)
			{
				gameMgr.SetGameState(StateType.ChangePlayer, true);
			}
			else
			if(sendTeam.isControl || sendTeam.isAI || PlayModuleType.Network == gameMgr.curModuleType)
			{
				OnSend_N_MATCH_STATUS(MatchStatus.ChangePlayerComplete);
			}
		}
		
		// 4041
		// 본선수 교체
		public void Recv_E_MATCH_PLAYER_CHANGE(PacketRead reader)
		{
			UnityEngine.Debug.Log("Recv - "+PROTOCOL_TYPE_AX.E_MATCH_PLAYER_CHANGE);
			WaitingUI.Active(false);
			// The result byte decides the branch: 0 applies the swap, 1 restores the lineup, 2
			// does nothing, and any other value only resumes play for the requesting team's owner.
			int result = reader.ReadByte();
			// case : 교체에 성공했을 경우 (교체 데이터를 받는다)
			bool away = reader.ReadBoolean();
			Team sendTeam = (away) ? gameMgr.awayTeam : gameMgr.homeTeam;
			FieldType fieldType = (away) ? FieldType.ChangeAway : FieldType.ChangeHome;
			if(0 == result) 
			{
				// Runner ids on first to third are captured before the swap (0 for empty bases),
				// so ChangePlayer can keep a substituted runner on base.
				int[] runners = new int[3];
				Player runner = null;
				if(false == gameMgr.playerMgr.IsEmptyRunner())
				{
					for(int i = 0 ; i < 3 ; ++i)
					{
						runner = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B + i);
						if(null != runner)	runners[i] = runner.playerID;
					}
				}
				
				byte changeCount = reader.ReadByte();
				List<ChangeData> changeDatas = new List<ChangeData>(changeCount);
				for(int i = 0 ; i < changeCount; ++i)
				{
					int palyerId = reader.ReadInt32();
					int inPlayerId = reader.ReadInt32();
					changeDatas.Add(new ChangeData(inPlayerId, palyerId));
				}
				
				gameMgr.ChangePlayer(fieldType, changeDatas, runners);
		
				// 내가 선수교체 요청을 했을 경우 
				// 상대도 교체 했을 수 있기 때문에 
				// 교체가 완료 됬다고 되돌아오면 
				// 게임 종료 시점에서 다시 한번
				// 교체된 정보를 가지고 교체를 완료하도록 한다. 
				if(sendTeam.isControl || sendTeam.isAI)
				{
					Instance.matchProtocol.OnSend_N_MATCH_PAUSE(false);					
				}
			}
			else
			// case : 교체에 실패한 경우(타임이 모잘라서?)
			if(1 == result)
			{
				// While this client's team is still at or before Loading in the MatchPlayerStatus
				// order, the match has not started. The field players are rebuilt, the change
				// lists cleared, and nothing is acknowledged.
				if(	true == gameMgr.homeTeam.isMyTeam && gameMgr.homeTeam.matchPlayerState <= MatchPlayerStatus.Loading
				||	true == gameMgr.awayTeam.isMyTeam && gameMgr.awayTeam.matchPlayerState <= MatchPlayerStatus.Loading)
				{
					playerMgr.CreatePitcher();			
					playerMgr.CreateBatter();
					playerMgr.CreateDefender();
					gameMgr.defenseAIMgr.SetDefensePlayer();
					attackTeam.changeList.Clear();
					defenseTeam.changeList.Clear();
					return;
				}
							
				// Both pause flags are cleared locally, since the swap did not go ahead.
				gameInfo.isMyPause = false;
				gameInfo.isOtherPause = false;
				
				// 회의하다가 선수 교체가 있을 경우 
				// 교체 정보를 게임 매니저에 넘겨서
				// 회의 끝났을 시점에 교체 진행 
				if(0 < gameMgr.homeTeam.changeList.Count || 0 < gameMgr.awayTeam.changeList.Count)
					gameMgr.SetGameState(StateType.ChangePlayer, false);
				else
				if(sendTeam.isControl || sendTeam.isAI || PlayModuleType.Network == gameMgr.curModuleType)
				{
					OnSend_N_MATCH_STATUS(MatchStatus.ChangePlayerComplete);
				}
			}
			// case : 그 외의 결과일 경우
			else
			if(2 != result)
			{
				if(sendTeam.isControl || sendTeam.isAI)
				{
					Instance.matchProtocol.OnSend_N_MATCH_PAUSE(false);					
				}
			}
		}
		
		// 4040
		public void Recv_E_MATCH_INNING_CHANGE(PacketRead reader)
		{
			UnityEngine.Debug.Log("Recv - "+PROTOCOL_TYPE_AX.E_MATCH_INNING_CHANGE);
			
			byte batterIndex = reader.ReadByte(); // 타순
			// This local holds the half-inning and hides the attackTeam property for the rest of
			// the method.
			InningType attackTeam = (InningType)reader.ReadByte();
			
			// The out count is read only to advance the reader.
			reader.ReadByte(); // outCount
			ushort awayHits = reader.ReadUInt16();
			ushort awayErrors = reader.ReadUInt16();
			ushort awayWalks = reader.ReadUInt16();
			ushort homeHits = reader.ReadUInt16();
			ushort homeErrors = reader.ReadUInt16();
			ushort homeWalks = reader.ReadUInt16();
			
			gameInfo.awayScore = reader.ReadByte();
			gameInfo.homeScore = reader.ReadByte();
			
			// Top means the away team bats, so the next batter index goes to away; otherwise to
			// home.
			if(InningType.Top == attackTeam)
			{
				gameMgr.awayTeam.SetBattingOrder(batterIndex);
			}
			else
			{
				gameMgr.homeTeam.SetBattingOrder(batterIndex);
			}
			
			// The inning-change state starts before the hit, error and walk totals are stored.
			gameMgr.SetGameState(StateType.ChangeInning, true);
			
			gameInfo.gameScore.awayRecord.SetHits(awayHits);	
			// The walks value is stored through SetBalls.
			gameInfo.gameScore.awayRecord.SetBalls(awayWalks);	
			gameInfo.gameScore.awayRecord.SetErrors(awayErrors);	
			
			gameInfo.gameScore.homeRecord.SetHits(homeHits);	
			gameInfo.gameScore.homeRecord.SetBalls(homeWalks);	
			gameInfo.gameScore.homeRecord.SetErrors(homeErrors);	
		}
		
		//-- 4042
		//-- 점수가 변화 됬을 때 
		public void Recv_E_MATCH_GAME_SCORE(PacketRead reader)
		{
			UnityEngine.Debug.Log("Recv - "+PROTOCOL_TYPE_AX.E_MATCH_GAME_SCORE);
			byte awayScore = reader.ReadByte();
			byte homeScore = reader.ReadByte();

			int scoreChange = 0;
			
			// Only the batting side's change is counted. Example: Top, local away score 2, packet
			// away 4 gives +2, added to the score and credited as runs batted in to the current
			// batter.
			if(InningType.Top == gameInfo.inningType)
			{
				scoreChange = awayScore - gameInfo.awayScore;
			}
			else
			{
				scoreChange = homeScore - gameInfo.homeScore;
			}
			
			gameInfo.AddScore(scoreChange);
			GameRecorder.OnRunsBattedIn(attackTeam.curBatter, scoreChange);

			// After AddScore both local totals are expected to equal the packet; a difference is
			// logged as an error but not corrected.
			if(!(gameInfo.awayScore == awayScore)) Debug.LogError("diff away score");
			if(!(gameInfo.homeScore == homeScore)) Debug.LogError("diff home score");
			
			// The score presentation starts whatever the size of the change, including 0.
			gameMgr.SetGameState(StateType.Score, true);
		}

		#endregion
		
		//emotion
		public void OnSend_N_MATCH_EMOTICON(int emoticonID, bool isAttackTeam)
		{
			UnityEngine.Debug.Log("Send - "+PROTOCOL_TYPE_AX.N_MATCH_EMOTICON);
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_EMOTICON, PACKET_ENCRYPT_TYPE.pET_NONE);
			// The emoticon id and an attack-side flag; the receiver passes both to the interface
			// unchanged.
			writer.Serialize(emoticonID);
			writer.Serialize(isAttackTeam);
			writer.SendPacketAx(false);
		}
		
		public void Recv_E_MATCH_EMOTICON(PacketRead reader)
		{
			UnityEngine.Debug.Log("Recv - "+PROTOCOL_TYPE_AX.E_MATCH_EMOTICON);
			int emoticonID = reader.ReadInt32();
			bool isAttackTeam = reader.ReadBoolean();
			gameInterface.OnShowEmoticon(emoticonID, isAttackTeam);
		}
		
		// 4044 : 수비 실책
		public void OnSend_N_MATCH_DEFENDER_ERROR(int errorPlayerID)
		{
			// Error reports come only from the client controlling the defense.
			if(false == isDefenseControl) return;
		
			UnityEngine.Debug.Log("Send - "+PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_ERROR);
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_ERROR, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize(errorPlayerID);
			writer.SendPacketAx(false);
		}
		
		// 4045 : 밸런스 로그
		public void OnSend_N_MATCH_SITUATION()
		{
			if(false == isDefenseControl) return;
			
			// Nothing is sent when no situations are queued. The count goes out as one byte.
			int count = gameMgr.sendSituation.count;
			if(0 == count)	return;
			
			UnityEngine.Debug.Log("Send - "+PROTOCOL_TYPE_AX.N_MATCH_SITUATION);
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_SITUATION, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize((byte)count);

			for(int i = 0 ; i < count ; ++i)
			{
				GameSituationInfo info = gameMgr.sendSituation[i];
				// A null entry stops the editor and returns before SendPacketAx, so nothing from
				// this batch is sent.
				if(null == info)	
				{
					Debug.LogError("!!!--ERROR--!!!");
					UnityEngine.Debug.Break();
					return;
				}
				writer.Serialize(info.playerID);
				writer.Serialize((byte)info.inning);
				writer.Serialize((byte)info.inningType);
				writer.Serialize((byte)info.situation);
				writer.Serialize((byte)info.enchant);
				writer.Serialize((byte)info.position);
				writer.Serialize((byte)info.index);
				writer.Serialize((byte)info.overall);
				writer.Serialize((byte)info.extraValue);
			}
			
			writer.SendPacketAx(false);
		}

		public void Recv_E_MATCH_SITUATION(PacketRead reader)
		{
			int count = reader.ReadByte();

			for(int i = 0 ; i < count ; ++i)
			{
				// Each incoming entry begins with a sequence number that the outgoing form does
				// not carry, then the same fields in the same order.
				int sequence = reader.ReadInt32();
				int playerId = reader.ReadInt32();
				int inning = reader.ReadByte();
				InningType inningType = (InningType)reader.ReadByte();
				GameSituationType situation = (GameSituationType)reader.ReadByte();
				int enchant = reader.ReadByte();
				PlayerPosition position = (PlayerPosition)reader.ReadByte();
				int index = reader.ReadByte();
				int overall = reader.ReadByte();
				int extraValue = reader.ReadByte();

				GameSituationInfo info = new GameSituationInfo();
				info.sequence = sequence;
				info.playerID = playerId;
				info.inning = (byte)inning;
				info.inningType = inningType;
				info.situation = situation;
				info.enchant = (byte)enchant;
				info.position = position;
				info.index = (byte)index;
				info.overall = (byte)overall;
				info.extraValue = (byte)extraValue;

				gameMgr.gameSituation.Happend(info);
				
				Debug.Log(info.ToString());
			}
			
			// Sorting runs once after the whole batch has been added, not after each entry.
			gameMgr.gameSituation.Sort();
		}
		
		// 4047 : 팀 태그
		public void OnSend_N_MATCH_TAG(E_PLAYER_POSITION tagPlayer, DEFENSE_ACTION_BASE tagBase, BASE_TAG_TYPE tagType)
		{
			if(false == isDefenseControl) return;
		
			UnityEngine.Debug.Log("Send - "+PROTOCOL_TYPE_AX.N_MATCH_TAG);
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_TAG, PACKET_ENCRYPT_TYPE.pET_NONE);
			// Tagging fielder, base and tag type, each as one byte.
			writer.Serialize((byte)tagPlayer);
			writer.Serialize((byte)tagBase);
			writer.Serialize((byte)tagType);
			writer.SendPacketAx(false);
		}
		
		public void Recv_E_MATCH_TAG(PacketRead reader)
		{
			UnityEngine.Debug.Log("Recv - "+PROTOCOL_TYPE_AX.E_MATCH_TAG);
			
			E_PLAYER_POSITION tagPlayer = (E_PLAYER_POSITION)reader.ReadByte();
			DEFENSE_ACTION_BASE tagBase = (DEFENSE_ACTION_BASE)reader.ReadByte();
			BASE_TAG_TYPE tagType = (BASE_TAG_TYPE)reader.ReadByte();
			gameMgr.defenseAIMgr.Setup_BaseTag(tagPlayer, tagBase, tagType);
		}
		
		// 이어서 하기 추가 
		public void Recv_E_BM_USER_OUT(PacketRead reader)
		{
			UnityEngine.Debug.Log("Recv - "+PROTOCOL_TYPE_AX.E_BM_USER_OUT);

			// A penalty byte then a time value, which is read only to advance the reader. Penalty
			// 2 switches the interface to view mode; other values are only stored.
			byte panelty = reader.ReadByte();
			reader.ReadInt32(); // time
			
			gameInterface.paneltyType = panelty;
			if(2 == panelty) gameInterface.OnViewMode(true);
		}
	}
}
