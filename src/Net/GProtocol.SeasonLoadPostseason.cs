/*
 * Reads and writes the season packets for resuming a stored match, handing out season rewards and
 * running the post-season. Every send locks its protocol type, shows the waiting UI and serializes
 * fields in a fixed order. Every receive unlocks, hides the UI, reads a result byte and reads the
 * rest only when that byte is zero. The resume handler fills a DataLoader and the caller's
 * GameLoader through the OnRead_ helpers, in the exact order the bytes arrive, then passes both to
 * the season manager's match DataManager. Team IDs are turned into user IDs on reading and back
 * into season IDs on writing, and several post-season replies reuse the regular-season readers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Match;
using Manage;

using Debug = UnityEngine.Debug;

namespace Net
{
	public static partial class GProtocol
	{
		//[CLIENT] A_SEASON_ONGAME_LOAD
		public static Result OnRecv_A_SEASON_ONGAME_LOAD( PacketRead reader, ref GameLoader gLoader )
		{
			// 상위 결과 리턴
			Packet.Unlock( PROTOCOL_TYPE.R_SEASON_ONGAME_LOAD );

			// Hides the waiting UI that the matching request turned on, whatever result code comes
			// back.
			WaitingUI.Active( false );

			// A nonzero code skips every read below and is returned unchanged through
			// Result(resCode).
			byte resCode = reader.ReadByte();
			if( resCode == 0 ) {
				
				DataLoader dLoader = new DataLoader();

				// Marks the loaded game as a continued, non-network game.
				gLoader.isNetMode = false;
				gLoader.isContinue = true;

				// Kept in a local and handed to seasonMgr below; the play type the game really
				// uses is worked out later from seasonMgr.playType.
				PlayType playType = (PlayType)reader.ReadByte();
				dLoader.playStyle = (PlayStyle)reader.ReadByte();
				dLoader.passInning = reader.ReadByte();
				gLoader.playQuick = (reader.ReadByte() > 0);
				// Difficulty comes from the local season level, not from the packet.
				dLoader.gameLevel = Season.Utility.GetSeasonDifficultAISensitive( seasonMgr.seasonLevel );

				// These must run before the inning rule further down, which reads
				// seasonMgr.playType, playStyle and passInning rather than the locals.
				seasonMgr.ApplyPlayType( playType, dLoader.playStyle, gLoader.playQuick );
				seasonMgr.ApplyPassInning( dLoader.passInning );

				dLoader.isAllStar = (reader.ReadByte() > 0);
				int userAllStarTeamID = reader.ReadInt32();
				// A value of zero or less leaves the stored all-star team ID as it was.
				if( userAllStarTeamID > 0 ) seasonMgr.SetUserAllStarTeamID( userAllStarTeamID );

				dLoader.gameNo = seasonMgr.GetMatchPlayNo();
				dLoader.awayTeamData.starter = reader.ReadByte();
				dLoader.homeTeamData.starter = reader.ReadByte();

				gLoader.awayTeamInfo.holdCondition = reader.ReadByte();
				gLoader.homeTeamInfo.holdCondition = reader.ReadByte();
				// Pitch counts are Int32 while the fields around them are single bytes, so the
				// read order has to match the server layout exactly.
				gLoader.awayTeamInfo.pitchCount = reader.ReadInt32();
				gLoader.homeTeamInfo.pitchCount = reader.ReadInt32();
				gLoader.awayTeamInfo.batterIndex = reader.ReadByte(); // 현재 타자 인덱스
				gLoader.homeTeamInfo.batterIndex = reader.ReadByte();

				int awayTeamID = reader.ReadInt32();
				    // The server's ID is converted first, and the converted value becomes both
				    // userID and teamID in the GameLoader and the DataLoader.
				    awayTeamID = seasonMgr.ConvertToUserTeamID( awayTeamID );
				gLoader.awayTeamInfo.userID = awayTeamID;
				gLoader.awayTeamInfo.teamID = awayTeamID;
				dLoader.awayTeamData.userID = awayTeamID;
				dLoader.awayTeamData.teamID = awayTeamID;
				dLoader.awayTeamData.isUserTeam = seasonMgr.IsUserTeam( awayTeamID );

				int homeTeamID =  reader.ReadInt32();
				    homeTeamID = seasonMgr.ConvertToUserTeamID( homeTeamID );
				gLoader.homeTeamInfo.userID = homeTeamID;
				gLoader.homeTeamInfo.teamID = homeTeamID;
				dLoader.homeTeamData.userID = homeTeamID;
				dLoader.homeTeamData.teamID = homeTeamID;
				dLoader.homeTeamData.isUserTeam = seasonMgr.IsUserTeam( homeTeamID );
				
				// Each deck takes four Int32 values, away first and then home.
				OnRead_TEAMDECK( reader, ref dLoader.awayTeamData.teamDeckIDs );
				OnRead_TEAMDECK( reader, ref dLoader.homeTeamData.teamDeckIDs );

				// Inning type and number must be read before the play type rule that uses them.
				gLoader.playInningType = (InningType)reader.ReadByte();
				gLoader.playInning = reader.ReadByte();
				
				// 재시작할 경우, 이닝별로 PlayType이 적용된다.
				PlayType _playType = seasonMgr.playType;
				// Only Play mode can fall back to simulation. Example: with passInning 3 and a
				// resume in inning 2, the game is Simul. From inning 3 on, Attack simulates the
				// halves where the user's team is not batting (the home user in Top, the away user
				// otherwise), and Defense simulates the opposite halves. Any other style stays
				// Play.
				if( seasonMgr.playType == PlayType.Play ) {
					if( gLoader.playInning < seasonMgr.passInning ) {
						_playType = PlayType.Simul;
					}
					else {
						switch( seasonMgr.playStyle ) {
						case PlayStyle.Attack:
							if( seasonMgr.IsUserTeam(homeTeamID) && gLoader.playInningType == InningType.Top ) {
								_playType = PlayType.Simul;
							}
							if( seasonMgr.IsUserTeam(awayTeamID) && gLoader.playInningType != InningType.Top ) {
								_playType = PlayType.Simul;
							}
							break;
						case PlayStyle.Defense:
							if( seasonMgr.IsUserTeam(homeTeamID) && gLoader.playInningType != InningType.Top ) {
								_playType = PlayType.Simul;
							}
							if( seasonMgr.IsUserTeam(awayTeamID) && gLoader.playInningType == InningType.Top ) {
								_playType = PlayType.Simul;
							}
							break;
						}
					}
				}
				gLoader.playType = _playType;

				// Out, strike and ball counts restore the count at the moment play stopped.
				gLoader.outCount = reader.ReadByte();
				gLoader.strikeCount = reader.ReadByte();
				gLoader.ballCount = reader.ReadByte();

				// Each score entry is an inning byte, a type byte and an Int16 score. Top entries
				// go to the away team and Bottom entries to the home team; any other type is read
				// and then dropped.
				int _inningScoreCount = reader.ReadInt16();
				for( int i=0; i<_inningScoreCount; ++i ) {
					int _loadInning = reader.ReadByte();
					int _loadInningType = reader.ReadByte();
					int _loadInningScore = reader.ReadInt16();
					
					switch( (InningType)_loadInningType ) {
					case InningType.Top:
						gLoader.awayTeamInfo.inningScore.Add( new xInningScore(_loadInning, _loadInningScore) );
						break;
					case InningType.Bottom:
						gLoader.homeTeamInfo.inningScore.Add( new xInningScore(_loadInning, _loadInningScore) );
						break;
					}
				}

				// players
				OnRead_A_SEASON_ONGAME_P_LIST( reader, out dLoader.awayTeamData.players );
				OnRead_A_SEASON_ONGAME_P_LIST( reader, out dLoader.homeTeamData.players );
				// synergys
				OnRead_A_SEASON_ONGAME_SYNERGY( reader, ref dLoader.awayTeamData.synergyIDs );
				OnRead_A_SEASON_ONGAME_SYNERGY( reader, ref dLoader.homeTeamData.synergyIDs );
				// changes				
				OnRead_A_SEASON_ONGAME_P_CHANGE( reader, out gLoader.awayTeamInfo.changeDatas );
				OnRead_A_SEASON_ONGAME_P_CHANGE( reader, out gLoader.homeTeamInfo.changeDatas );
				
				// stats				
				OnRead_A_SEASON_ONGAME_P_STAT( reader, ref dLoader.awayTeamData.players );
				OnRead_A_SEASON_ONGAME_P_STAT( reader, ref dLoader.homeTeamData.players );
				
				// person records				
				OnRead_A_SEASON_ONGAME_P_RECORD( reader, out gLoader.awayTeamInfo.pitcherRecords );
				OnRead_A_SEASON_ONGAME_P_RECORD( reader, out gLoader.awayTeamInfo.batterRecords );
				OnRead_A_SEASON_ONGAME_P_RECORD( reader, out gLoader.homeTeamInfo.pitcherRecords );
				OnRead_A_SEASON_ONGAME_P_RECORD( reader, out gLoader.homeTeamInfo.batterRecords );

				// streak records
				if( dLoader.awayTeamData.isUserTeam ) {
					OnRead_A_SEASON_ONGAME_P_STREAK( reader, out gLoader.awayTeamInfo.streakRecords );
				}
				if( dLoader.homeTeamData.isUserTeam ) {
					OnRead_A_SEASON_ONGAME_P_STREAK( reader, out gLoader.homeTeamInfo.streakRecords );
				}
				
				// situations				
				OnRead_A_SEASON_ONGAME_SITUATION( reader, out gLoader.gameSituation );
				
				// runners				
				OnRead_A_SEASON_ONGAME_RUNNER( reader, out gLoader.runner_01base );
				OnRead_A_SEASON_ONGAME_RUNNER( reader, out gLoader.runner_02base );
				OnRead_A_SEASON_ONGAME_RUNNER( reader, out gLoader.runner_03base );
				
				// 승패중계
				gLoader.winPitcherID = reader.ReadInt32();
				gLoader.losePitcherID = reader.ReadInt32();
				gLoader.savePitcherID = reader.ReadInt32();

				// uniforms				
				OnRead_A_SEASON_ONGAME_UNIFORM( reader, ref dLoader.awayTeamData );
				OnRead_A_SEASON_ONGAME_UNIFORM( reader, ref dLoader.homeTeamData );
				
				// Inning count, stadium and DH rule are taken from local data keyed by the home
				// team, not from the packet.
				dLoader.gameInning = Season.Utility.gamePlayInning;
				dLoader.stadiumID = Season.Utility.GetSeasonMatchStadiumID( homeTeamID );
				dLoader.isWithDH = Manage.Utility.IsWithDHFromTeamID( homeTeamID );
				
				dLoader.LOG_GameInfo();
				dLoader.LOG_TeamInfo();
				gLoader.LOG_GameInfo();
				gLoader.LOG_TeamInfo();
				gLoader.LOG_RunnerInfo();
				gLoader.LOG_GameRecords();
				
				DataManager dataMgr = seasonMgr.matchDataMgr;
				// If ApplyMatchData fails, nothing is applied to the data manager, but the method
				// still returns resCode.
				if( dLoader.ApplyMatchData(dataMgr) ) {
					dataMgr.ApplyGameLoader( gLoader );
					dataMgr.ApplyGameModeInfo( SeasonModeInfo.MakeModeInfo(seasonMgr, awayTeamID, homeTeamID) );

					// 올스타전 - AwayTeam:내팀 / HomeTeam:AI
					if( dLoader.isAllStar ) {
						// Runs only after the loader and the mode info have been applied to the
						// data manager.
						OnCorrectAllStarTeamInfo( awayTeamID, homeTeamID );
					}
					
					// This path applies the final result when the stored game has already ended
					// and seasonMgr is not in quick play.
					if( gLoader.IsGameEnd() && !seasonMgr.isQuickPlay ) {
						// 게임을 시작해서 종료된 경우..
						
						// homeTeam
						gLoader.homeTeamInfo.players = new List<xPlayerData>( dLoader.homeTeamData.players.Count );
						foreach( xPlayerData data in dLoader.homeTeamData.players ) gLoader.homeTeamInfo.players.Add( data );
						
						// awayTeam
						gLoader.awayTeamInfo.players = new List<xPlayerData>( dLoader.awayTeamData.players.Count );
						foreach( xPlayerData data in dLoader.awayTeamData.players ) gLoader.awayTeamInfo.players.Add( data );
						
						// On success the season moves to MatchFinish and the method returns
						// Result(0, 1001) in place of resCode. On failure it falls through and
						// returns resCode.
						if( gLoader.ApplyMatchResult(dataMgr) ) {
							seasonMgr.OnStatus( SeasonStatus.MatchFinish );
							return new Result( 0, 1001 );
						}
					}
					else if( !dataMgr.isQuickPlay ) {
						// Builds the top 5 ranking info for each side, away first and then home.
						// The || skips the home build when the away build fails.
						if( !Season.Utility.BuildPlayerRecRankInfo(dataMgr, FieldType.Away, 5 )
						 || !Season.Utility.BuildPlayerRecRankInfo(dataMgr, FieldType.Home, 5 ) ) {
							Debug.LogError( "!!!--ERROR--!!!" );
							// Debug.Break only pauses the Unity editor, so execution goes on past
							// a failure.
							Debug.Break();
						}
						if( !Season.Utility.BuildSeasonPlayerRecords(dataMgr, FieldType.Away )
						 || !Season.Utility.BuildSeasonPlayerRecords(dataMgr, FieldType.Home ) ) {
							Debug.LogError( "!!!--ERROR--!!!" );
							Debug.Break();
						}
					}
				}
				else {
					Debug.LogError( "!!!--ERROR--!!!" );
					Debug.Break();
				}
			}
			
			return new Result( resCode );
		}
		
		/// <summary>
		/// An all-star match resumes with the user's team away and the AI's home: each team's
		/// all-star ID doubles as its user code, as when the match was first built.
		/// </summary>
		static void OnCorrectAllStarTeamInfo( int awayTeamID, int homeTeamID )
		{
			// Works on the team objects that the data manager already holds; a missing team is
			// skipped.
			DataManager dataMgr = Singleton<SeasonManager>.Inst.matchDataMgr;
			TeamInfo awayTeam = dataMgr.teamMgr.awayTeam;
			TeamInfo homeTeam = dataMgr.teamMgr.homeTeam;
			if( awayTeam != null ) {
				// Only the away team is marked bPlay, which matches the user-away and AI-home
				// layout of the all-star match.
				awayTeam.bPlay = true;
				awayTeam.userCode = awayTeamID;
			}
			if( homeTeam != null ) {
				homeTeam.bPlay = false;
				homeTeam.userCode = homeTeamID;
			}
			// Set even when both team objects are null.
			dataMgr.setInfo.isAllStar = true;
		}
		
		static void OnRead_TEAMDECK( PacketRead reader, ref TeamDeck.IDs data )
		{
			// Four Int32 deck IDs, always consumed. Where each ID lands is decided by SetDeckID.
			data.SetDeckID( reader.ReadInt32() );
			data.SetDeckID( reader.ReadInt32() );
			data.SetDeckID( reader.ReadInt32() );
			data.SetDeckID( reader.ReadInt32() );
		}
		
		static void OnRead_A_SEASON_ONGAME_P_LIST( PacketRead reader, out List<xPlayerData> list )
		{
			// The count is one byte, so at most 255 players. Each player takes 49 bytes:
			// 4+4+1+4+4+1+2+1, then 24 for six equipment IDs, then 4 position and index bytes.
			int count = reader.ReadByte();
			list = new List<xPlayerData>( count );
			for(int i=0; i<count; ++i ) {
				xPlayerData data = new xPlayerData();

				data.uniqueID = reader.ReadInt32();
				data.playerID = reader.ReadInt32();
				data.enchant = reader.ReadByte();
				data.skillID = reader.ReadInt32();
				data.exp = reader.ReadInt32();
				data.isRental = (reader.ReadByte() > 0);
				data.staminaScaling = reader.ReadUInt16();
				data.condition = reader.ReadByte();
				// Always exactly six equipment slots, whatever the player has equipped.
				data.equipItemIDs = new int[6];
				for( int x=0; x<6; ++x ) {
					data.equipItemIDs[x] = reader.ReadInt32();
				}
				data.pitcher_pos = reader.ReadByte();
				data.pitcher_idx = reader.ReadByte();
				data.batter_pos = reader.ReadByte();
				data.batter_idx = reader.ReadByte();

				// A zero uniqueID falls back to the player ID. Example: uniqueID 0 with playerID
				// 1234 becomes 1234, so stat lookups by uniqueID still find the player.
				if( data.uniqueID == 0 ) data.uniqueID = data.playerID;

				list.Add( data );
			}
		}
		
		static void OnRead_A_SEASON_ONGAME_P_STAT( PacketRead reader, ref List<xPlayerData> list )
		{
			xPlayerData curData = null;
			// Each entry is uniqueID, type and value, six bytes in all. Entries for the same
			// player are expected to arrive in a row.
			int _addStatCount = reader.ReadByte();
			for( int i=0; i<_addStatCount; ++i ) {
				int uniqueID = reader.ReadInt32();
				int type = reader.ReadByte();
				int value = reader.ReadByte();
				// The last matched player is cached, so a run of entries for one player searches
				// the list only once. The search does not stop early, so with duplicate uniqueIDs
				// the last one in the list wins.
				if( curData == null || curData.uniqueID != uniqueID ) {
					curData = null;
					foreach( xPlayerData data in list ) {
						if( data.uniqueID == uniqueID ) {
							curData = data;
						}
					}
				}

				// An entry whose uniqueID matches no player is still consumed, then ignored.
				if( curData != null ) curData.SetAddStat( type, value );
			}
		}
		
		static void OnRead_A_SEASON_ONGAME_P_CHANGE( PacketRead reader, out List<xChangeData> list )
		{
			// Each change is seqNO, outgoing ID and incoming ID, twelve bytes.
			int count = reader.ReadByte();
			list = new List<xChangeData>( count );
			for(int i=0; i<count; ++i ) {
				xChangeData data = new xChangeData();
				
				data.seqNO = reader.ReadInt32();
				data.outPlayerID = reader.ReadInt32();
				data.inPlayerID = reader.ReadInt32();

				list.Add( data );
			}
			
			// Sorted by xChangeData.Compare after reading; lists of 0 or 1 entries need no sort.
			if( 1 < count ) {
				list.Sort( xChangeData.Compare );
			}
		}
		
		static void OnRead_A_SEASON_ONGAME_P_RECORD( PacketRead reader, out List<xPlayerRecord> list )
		{
			// Each record is an Int32 ID and two bytes, so type and value each range from 0 to
			// 255.
			int count = reader.ReadByte();
			list = new List<xPlayerRecord>( count );
			for(int i=0; i<count; ++i ) {
				int recordID = reader.ReadInt32();
				int type = reader.ReadByte();
				int value = reader.ReadByte();
				
				list.Add( new xPlayerRecord(recordID, type, value) );
			}
		}
		
		static void OnRead_A_SEASON_ONGAME_P_STREAK( PacketRead reader, out List<xStreakRecord> list )
		{
			// Each streak is nine bytes: an ID, a type byte and two UInt16 values from 0 to 65535.
			int count = reader.ReadByte();
			list = new List<xStreakRecord>( count );
			for( int i=0; i<count; ++i ) {
				int recordID = reader.ReadInt32();
				int type = reader.ReadByte();

				// without StreakRecordManager.Value 
				int value1 = reader.ReadUInt16();
				int value2 = reader.ReadUInt16();

				list.Add( new xStreakRecord(recordID, type, new StreakRecord.Value(value1, value2)) );
			}
		}
		
		static void OnRead_A_SEASON_ONGAME_SITUATION( PacketRead reader, out GameSituation data )
		{
			// Each situation is sixteen bytes: two Int32 values and eight single bytes.
			int count = reader.ReadByte();
			data = new GameSituation( count );
			for(int i=0; i<count; ++i ) {
				GameSituationInfo info = new GameSituationInfo();
				
				info.sequence = reader.ReadInt32();
				info.playerID = reader.ReadInt32();
				info.inning = reader.ReadByte();
				info.inningType = (InningType)reader.ReadByte();
				info.situation = (GameSituationType)reader.ReadByte();
				info.enchant = reader.ReadByte();
				info.position = (PlayerPosition)reader.ReadByte();
				info.index = reader.ReadByte();
				info.overall = reader.ReadByte();
				info.extraValue = reader.ReadByte();

				data.Happend( info );
			}
			// Sorted once, after every situation has been added.
			data.Sort();
		}

		static void OnRead_A_SEASON_ONGAME_SYNERGY( PacketRead reader, ref Synergy.IDs data )
		{
			// Adds to whatever IDs the structure already holds; it does not clear them first.
			int count = reader.ReadByte();
			for( int i=0; i<count; ++i ) data.Add( reader.ReadInt32() ); 
		}

		static void OnRead_A_SEASON_ONGAME_RUNNER( PacketRead reader, out xRunnerData data )
		{
			// Eight bytes are always consumed, and a runner object is built whether or not the
			// base is occupied.
			int uniqueID = reader.ReadInt32();
			int playerID = reader.ReadInt32(); // ChangeData에서 로딩 이후에 다시 설정함
			data = new xRunnerData( uniqueID, playerID );
		}

		static void OnRead_A_SEASON_ONGAME_UNIFORM( PacketRead reader, ref xTeamLoadData team )
		{
			// Always read, even when the team is null, so the reader stays in step with the
			// packet.
			int uniqueID = reader.ReadInt32();
			if( team != null ) {
				team.teamUniformID = Manage.Utility.GetUniformSpecID( uniqueID ); // gamedata id
				// Away and home kits are both derived from one spec ID plus the team ID.
				team.awayUniformID = Manage.Utility.GetGameUniformID( FieldType.Away, team.teamUniformID, team.teamID );
				team.homeUniformID = Manage.Utility.GetGameUniformID( FieldType.Home, team.teamUniformID, team.teamID );
			}
		}

		//[SERVER]
		public static Result OnSend_R_SEASON_REWARD()
		{
			// A failed refresh only logs and pauses the editor; the request is still built.
			if( !seasonMgr.RefreshAwardPlayers(true) ) {
				Debug.LogError( "!!!--ERROR--!!!" );
				Debug.Break();
			}

			List<Season.PlayerAwardInfo> _playerAwards = null;
			if( !seasonMgr.playerAwardMgr.GatherAwardPlayers(out _playerAwards) ) {
				Debug.LogError( "[SEASON] award player(s) isn't exists!" );
			}

			// Locking happens after gathering, so a request that is already pending returns Locked
			// without sending.
			if( !Packet.Lock(PROTOCOL_TYPE.R_SEASON_REWARD) ) return Result.Locked;

			WaitingUI.Active( true );
			
			PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE.R_SEASON_REWARD, PACKET_ENCRYPT_TYPE.pET_AES );
			// The count goes out as one byte. Each award is type, ranking, player ID and the team
			// ID converted back to the season ID.
			writer.Serialize( (byte)_playerAwards.Count );
			foreach( Season.PlayerAwardInfo awardInfo in _playerAwards ) {
				writer.Serialize( (byte)(int)awardInfo.type );
				writer.Serialize( (byte)awardInfo.ranking );
				writer.Serialize( awardInfo.playerID );
				writer.Serialize( seasonMgr.ConvertToSeasonTeamID(awardInfo.teamID) );

				Debug.LogFormat( "[SEASON] AWRAD: {0} {1} {2}", awardInfo.type.ToString(), awardInfo.playerID, awardInfo.teamID );
			}
			
			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}
		
		//[CLIENT]
		public static Result OnRecv_A_SEASON_REWARD( PacketRead reader )
		{
			// 상위 결과 리턴
			Packet.Unlock( PROTOCOL_TYPE.R_SEASON_REWARD );

			WaitingUI.Active( false );
			
			byte resCode = reader.ReadByte();
			if( resCode == 0 ) {
				// Read first, but used only at the end, after the status has been set to Result.
				byte nextSeriesType = reader.ReadByte();
				
				// Four Int32 reward fields, then a byte count of item/amount pairs.
				Season.ProvidedRewardInfo _providedReward = seasonMgr.rewardInfo.providedRewardInfo;
				_providedReward.seasonMVP = reader.ReadInt32();
				_providedReward.seasonRank = reader.ReadInt32();
				_providedReward.goldenGlove = reader.ReadInt32();
				_providedReward.playerRecord = reader.ReadInt32();
				byte _rewardCount = reader.ReadByte();
				for( int i=0; i<_rewardCount; ++i ) {
					int _rewardItemID = reader.ReadInt32();
					int _rewardCount2 = reader.ReadInt32();
					// Items are appended to the existing rewardItems list, which is not cleared
					// here.
					_providedReward.rewardItems.Add( new ItemUnit(_rewardItemID, _rewardCount2) );
				}

				Debug.LogFormat( "[SEASON] reward : {0}", _providedReward.ToString() );
				
				seasonMgr.OnStatus( SeasonStatus.Result );
				// The series type comes straight from the server byte, with no check.
				seasonMgr.Next( (SeasonSeries)nextSeriesType, 0, false );
			}
			
			return new Result( resCode );
		}
		
		public static Result OnSend_R_SEASON_POSTSEASON_INFO()
		{
			if( !Packet.Lock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_INFO) ) return Result.Locked;
			
			WaitingUI.Active( true );
			
			// The request has no body; the protocol type alone asks for the data.
			PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE.R_SEASON_POSTSEASON_INFO, PACKET_ENCRYPT_TYPE.pET_NONE );
			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}
		
		//[CLIENT]
		public static Result OnRecv_A_SEASON_POSTSEASON_INFO( PacketRead reader )
		{
			// 상위 결과 리턴
			Packet.Unlock( PROTOCOL_TYPE.R_SEASON_POSTSEASON_INFO );

			WaitingUI.Active( false );

			Season.PostSeason _postSeason = seasonMgr.postSeason;
			// Validity is checked before the result code. Failure only logs and pauses the editor.
			if( !seasonMgr.isValid || !seasonMgr.postSeason.isValid ) {
				Debug.LogErrorFormat( "[SEASON] Post-Season object isn't valid!" );
				Debug.Break();
			}

			byte resCode = reader.ReadByte();
			if( resCode == 0 ) {
				// Each entry is team ID, ranking and seed number, six bytes.
				int rankingCount = reader.ReadByte();
				for( int i=0; i<rankingCount; ++i ) {
					int teamID = reader.ReadInt32();
					byte ranking = reader.ReadByte();
					byte seedNo = reader.ReadByte();

					teamID = seasonMgr.ConvertToUserTeamID( teamID );

					Season.Team _teamInfo = seasonMgr.teamMgr.FindTeam( teamID );
					if( _teamInfo != null && _teamInfo.rankInfo != null ) {
						// A ranking mismatch is logged, but the server's ranking is still applied.
						if( _teamInfo.rankInfo.ranking != ranking ) {
							Debug.LogErrorFormat( "[SEASON] team({0}) ranking({1} != {2}) error!", teamID, ranking, _teamInfo.rankInfo.ranking );
						}

						_teamInfo.SetSeedNo( seedNo );
						_teamInfo.rankInfo.ApplyTeamRanking( ranking );
					}
					else {
						Debug.LogError( "!!!--ERROR--!!!" );
						Debug.Break();
					}
				}

				List<Season.MatchInfoEx> _postseasonSchedule = new List<Season.MatchInfoEx>();
				// Each match entry is 22 bytes. Both team IDs are converted to user IDs as they
				// are read.
				int matchCount = reader.ReadByte();
				for( int i=0; i<matchCount; ++i ) {
					Season.MatchInfoEx _matchInfo = new Season.MatchInfoEx();
					_matchInfo.seriesType = (SeasonSeries)reader.ReadByte();
					_matchInfo.roundNumber = reader.ReadByte();
					_matchInfo.homeTeamID = reader.ReadInt32();
					_matchInfo.homeTeamID = seasonMgr.ConvertToUserTeamID( _matchInfo.homeTeamID );
					_matchInfo.awayTeamID = reader.ReadInt32();
					_matchInfo.awayTeamID = seasonMgr.ConvertToUserTeamID( _matchInfo.awayTeamID );
					_matchInfo.homeTeamScore = reader.ReadInt16();
					_matchInfo.awayTeamScore = reader.ReadInt16();
					_matchInfo.homePitcherID = reader.ReadInt32();
					_matchInfo.awayPitcherID = reader.ReadInt32();
					
					_postseasonSchedule.Add( _matchInfo );
				}
				// Sorted by MatchInfoEx.Compare, so results are applied in that order.
				if( 1 < _postseasonSchedule.Count ) _postseasonSchedule.Sort( Season.MatchInfoEx.Compare );

				// The post-season has to be applied before the loop, because the loop looks up
				// schedules and round matches in it.
				if( !seasonMgr.ApplyPostSeason() ) {
					Debug.LogError( "!!!--ERROR--!!!" );
					Debug.Break();
				}
				
				foreach( Season.MatchInfoEx matchData in _postseasonSchedule ) {
					// A match whose series and teams have no schedule is skipped without a log.
					Season.PostSeasonSchedule _postSchedule = _postSeason.FindScheduleByMatchTeam( matchData.seriesType, matchData.awayTeamID, matchData.homeTeamID );
					if( _postSchedule != null ) {
						Debug.LogFormat( "[SEASON] ROUND({0}) [[AWAY.{1}] ({3}) vs ({4}) [{2}.HOME]] - {5}", 
								 matchData.roundNumber, matchData.awayTeamID, matchData.homeTeamID, 
								 matchData.awayTeamScore.ToString("00"), matchData.homeTeamScore.ToString("00"),
								 matchData.seriesType.ToString() );
						Season.MatchInfo _resultMatch = _postSchedule.FindRoundMatch( matchData.roundNumber, matchData.awayTeamID, matchData.homeTeamID );
						if( _resultMatch != null ) {
							_resultMatch.Result( matchData.awayTeamScore, matchData.homeTeamScore );
							_resultMatch.ResultEx( matchData.awayPitcherID, matchData.homePitcherID );
						}
						else {
							Debug.LogErrorFormat( "[SEASON] {3} round({0}) match({1} vs {2}) find is faild!", matchData.roundNumber, matchData.awayTeamID, matchData.homeTeamID, matchData.seriesType.ToString() );
						}
						// Runs after every match, even when its round match could not be found.
						_postSchedule.RefreshSeries( seasonMgr ); // series 승패에 대한 결정 처리

						if( _postSchedule.isSeriesEnding && _postSeason.IsSeriesEnding(matchData.seriesType) ) {
							// Enum arithmetic moves to the next SeasonSeries value once the
							// schedule and the whole series have both ended.
							if( !_postSeason.ApplyNextSeries(seasonMgr, matchData.seriesType + 1) ) {
								Debug.LogError( "!!!--ERROR--!!!" );
								Debug.Break();
							}
						}
					}
				}
			}


			return new Result( resCode );
		}
		
		//[SERVER]
		public static Result OnSend_R_SEASON_POSTSEASON_SIMULATION( SeasonSeries seriesType, int sendStartRoundIndex )
		{
			// Invalid state only logs and pauses the editor; the checks below can still return.
			if( !seasonMgr.isValid || !seasonMgr.postSeason.isValid ) {
				Debug.LogErrorFormat( "[SEASON] Post-Season object isn't valid!" );
				Debug.Break();
			}
			if( !seasonMgr.postSeason.IsSeriesEnding(seriesType) ) {
				Debug.LogErrorFormat( "[SEASON] {0} isn't ending!", seasonMgr.seriesType );
				Debug.Break();
				// Both early returns happen before the lock, so nothing is left locked. Each
				// returns its own Result(0, code).
				return new Result( 0, 1001 );
			}

			List<Season.MatchInfo> _seriesMatches = new List<Season.MatchInfo>();
			if( !seasonMgr.postSeason.GatherResultMatches(seriesType, sendStartRoundIndex, ref _seriesMatches) ) {
				Debug.LogErrorFormat( "[SEASON] {0} match.result isn't exists!", seasonMgr.seriesType );
				Debug.Break();
				return new Result( 0, 1002 );
			}

			if( !Packet.Lock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_SIMULATION) ) return Result.Locked;

			WaitingUI.Active( true );

			PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE.R_SEASON_POSTSEASON_SIMULATION, PACKET_ENCRYPT_TYPE.pET_NONE );
			// Each entry is round index, home and away season team IDs, two UInt16 scores and the
			// two pitcher UIDs.
			writer.Serialize( (byte)_seriesMatches.Count );
			foreach( Season.MatchInfo matchData in _seriesMatches ) {
				if( !matchData.isMatchEnd ) {
					Debug.LogError( "!!!--ERROR--!!!" );
					break;
				}

				writer.Serialize( (byte)matchData.roundIndex );
				writer.Serialize( seasonMgr.ConvertToSeasonTeamID(matchData.homeTeamID) );
				writer.Serialize( seasonMgr.ConvertToSeasonTeamID(matchData.awayTeamID) );
				writer.Serialize( (ushort)(matchData.homeTeamScore) );
				writer.Serialize( (ushort)(matchData.awayTeamScore) );
				writer.Serialize( matchData.homePitcherUID );
				writer.Serialize( matchData.awayPitcherUID );
			}
			
			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}
		
		//[CLIENT]
		public static Result OnRecv_A_SEASON_POSTSEASON_SIMULATION( PacketRead reader )
		{
			// 상위 결과 리턴
			Packet.Unlock( PROTOCOL_TYPE.R_SEASON_POSTSEASON_SIMULATION );

			WaitingUI.Active(false);
			
			byte resCode = reader.ReadByte();
			if( resCode == 0 ) {
				SeasonSeries _checkSeriesType = SeasonSeries.None;

				// The match entries are read only to move the reader past them; every value is
				// thrown away.
				int seriesType = reader.ReadByte();
				int matchCount = reader.ReadByte();
				for( int i=0; i<matchCount; ++i ) {
					reader.ReadByte(); // roundNumber
					int homeTeamID = reader.ReadInt32();
						homeTeamID = seasonMgr.ConvertToUserTeamID( homeTeamID );
					int awayTeamID = reader.ReadInt32();
						awayTeamID = seasonMgr.ConvertToUserTeamID( awayTeamID );
					reader.ReadInt16(); // homeTeamScore
					reader.ReadInt16(); // awayTeamScore
					reader.ReadInt32(); // homePitcherUID
					reader.ReadInt32(); // awayPitcherUID
				}
				
				// The series checked is one below the byte received.
				_checkSeriesType = (SeasonSeries)(seriesType - 1);
				if( !seasonMgr.postSeason.isValid || !seasonMgr.postSeason.IsSeriesEnable(_checkSeriesType)
				 || !seasonMgr.postSeason.IsSeriesEnding(_checkSeriesType) ) {
					Debug.LogError( "!!!--ERROR--!!!" );
					Debug.Break();
				}

				// Below PostSeason_S the value is moved back up, so Next gets the received series.
				// At or above it, Next gets the received value minus one.
				if( _checkSeriesType < SeasonSeries.PostSeason_S ) _checkSeriesType = _checkSeriesType + 1;
				seasonMgr.Next( _checkSeriesType, 0, false );
			}
			
			return new Result( resCode );
		}
		
		//[SERVER]
		public static Result OnSend_R_SEASON_POSTSEASON_MATCHSTART( int homeTeam, int awayTeam, int playRoster, 
								PlayType playType, PlayStyle playStyle, int passInning, int uItemID )
		{
			if( !Packet.Lock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_MATCHSTART) ) return Result.Locked;
			
			WaitingUI.Active( true );

			PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE.R_SEASON_POSTSEASON_MATCHSTART, PACKET_ENCRYPT_TYPE.pET_NONE );
			// Four bytes, then the item ID, then home and away converted to season team IDs.
			writer.Serialize( (byte)playRoster );
			writer.Serialize( (byte)playType );
			writer.Serialize( (byte)playStyle );
			writer.Serialize( (byte)passInning );
			writer.Serialize( uItemID );
			writer.Serialize( seasonMgr.ConvertToSeasonTeamID(homeTeam) );
			writer.Serialize( seasonMgr.ConvertToSeasonTeamID(awayTeam) );
			
			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}

		//[CLIENT]
		// The post-season match start reply has the layout of the regular season one.
		public static Result OnRecv_A_SEASON_POSTSEASON_MATCHSTART( PacketRead reader, ref int passInning )
		{
			Packet.Unlock( PROTOCOL_TYPE.R_SEASON_POSTSEASON_MATCHSTART );

			int usedItemID = 0;
			// The regular match-start reader does the parsing. The item ID it reports is dropped,
			// and passInning is taken from seasonMgr after that reader has run.
			Result result = OnRecv_A_SEASON_MATCHSTART( reader, ref usedItemID );
			passInning = seasonMgr.passInning;
			return result;
		}

		//[SERVER]
		public static Result OnSend_R_SEASON_POSTSEASON_MATCHEND()
		{
			// Post-season and all-star match ends share one writer that differs only in protocol
			// type.
			return OnSend_SEASON_USER_MATCHEND( PROTOCOL_TYPE.R_SEASON_POSTSEASON_MATCHEND );
		}

		/// <summary>
		/// The user's one match of a post-season round or the all-star game: teams, score and
		/// pitchers, as the regular season sends each match of its round.
		/// </summary>
		static Result OnSend_SEASON_USER_MATCHEND( PROTOCOL_TYPE type )
		{
			Season.MatchPlay matchPlay = seasonMgr.GetUserMatchPlay();
			// A missing match or an invalid result returns Result(0, 1001) before locking, so
			// nothing is sent.
			if( matchPlay == null || !matchPlay.matchResult.isValid ) {
				Debug.LogError( "!!!--ERROR--!!!" );
				return new Result( 0, 1001 );
			}

			if( !Packet.Lock(type) ) return Result.Locked;

			WaitingUI.Active( true );

			PacketWriter writer = netMgr.PacketEx( type, PACKET_ENCRYPT_TYPE.pET_AES );
			writer.Serialize( seasonMgr.ConvertToSeasonTeamID(matchPlay.homeTeamID) );
			writer.Serialize( seasonMgr.ConvertToSeasonTeamID(matchPlay.awayTeamID) );
			// Scores are sent as UInt16.
			writer.Serialize( (ushort)matchPlay.matchResult.homeScore );
			writer.Serialize( (ushort)matchPlay.matchResult.awayScore );
			writer.Serialize( matchPlay.matchResult.homePitcherUID );
			writer.Serialize( matchPlay.matchResult.awayPitcherUID );

			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}

		//[CLIENT]
		// The post-season match end reply has the layout of the regular season one.
		public static Result OnRecv_A_SEASON_POSTSEASON_MATCHEND( PacketRead reader, ref SeasonMatchResult matchResult )
		{
			Packet.Unlock( PROTOCOL_TYPE.R_SEASON_POSTSEASON_MATCHEND );

			// Only the post-season type is unlocked here; the rest is parsed by the regular
			// match-end reader.
			return OnRecv_A_SEASON_MATCHEND( reader, ref matchResult );
		}

		//[SERVER]
		public static Result OnSend_R_SEASON_POSTSEASON_REWARD()
		{
			if( !Packet.Lock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_REWARD) ) return Result.Locked;

			WaitingUI.Active( true );

			// The request has no body.
			PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE.R_SEASON_POSTSEASON_REWARD, PACKET_ENCRYPT_TYPE.pET_NONE );
			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}

		//[CLIENT]
		// The post-season reward reply has the layout of the season reward one.
		public static Result OnRecv_A_SEASON_POSTSEASON_REWARD( PacketRead reader )
		{
			Packet.Unlock( PROTOCOL_TYPE.R_SEASON_POSTSEASON_REWARD );

			// The season reward reader also unlocks R_SEASON_REWARD and moves the season on to the
			// series it receives.
			return OnRecv_A_SEASON_REWARD( reader );
		}
	}
}
