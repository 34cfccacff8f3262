/*
 * Builds request packets and parses replies for team uniform equip and unequip, and for the
 * turn-based versus mode: weekly standings, the weekly reward event, match snapshots, turn play,
 * player substitutions and hold condition. Every R_ sender takes Packet.Lock for its protocol
 * type, shows WaitingUI, writes fields through a PacketWriter from netMgr and sends. The matching
 * A_ receiver releases that lock, hides WaitingUI and reads a leading result byte, reading the
 * rest of the payload only when it is zero. PacketRead is consumed in order, so every receiver and
 * the private OnRead helpers must read fields in exactly the sequence the server wrote them. Match
 * info and match play both fill a Match.DataLoader and a Match.GameLoader and apply them to
 * turnVsMgr.matchDataMgr.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace Net
{
	public static partial class GProtocol
	{
		#region Network Messenger
		/// <summary>
		/// Requests one uniform item for every roster whose bit is set in flagRosterNo, scanning
		/// defRosterNo through maxRosterNo inclusive. The first pass only counts set bits, because
		/// the count byte must precede the entries; the second pass writes invenID then the roster
		/// number as a byte for each set bit. Example: bits 1 and 3 set gives count 2, then
		/// (invenID, 1) and (invenID, 3). Returns Locked without sending while an earlier request
		/// of this type is pending.
		/// </summary>
		static public Result OnSend_R_EQUIP_UNIFORM( Bit32Flag flagRosterNo, int invenID )
		{
			// The lock is released only when OnRecv_A_EQUIP_UNIFORM runs.
			if( !Packet.Lock( PROTOCOL_TYPE.R_EQUIP_UNIFORM ) )
				return Result.Locked;
			WaitingUI.Active( true );	
			PacketWriter writerEx = netMgr.PacketEx( PROTOCOL_TYPE.R_EQUIP_UNIFORM );
			
			int count = 0;
			for( int i=Roster.defRosterNo; i<=Roster.maxRosterNo; ++i )
			{
				if( flagRosterNo[i] )
					++count;
			}			
			// The count is cast to byte, so more than 255 set rosters would wrap.
			writerEx.Serialize( (byte)count );
			for( int i=Roster.defRosterNo; i<=Roster.maxRosterNo; ++i )
			{
				if( flagRosterNo[i] )
				{
					writerEx.Serialize( invenID );
					writerEx.Serialize( (byte)i );
				}
			}		
			
			return ( writerEx.SendPacketEx( false ) == false ) ? Result.Failed : Result.OK;
		}
		/// <summary>
		/// Same wire layout as the flag overload, but the rosters come from the list in list order.
		/// The same invenID is repeated in every entry, and each roster number is truncated to a
		/// byte.
		/// </summary>
		static public Result OnSend_R_EQUIP_UNIFORM( List<int> lstRosterNO, int invenID )
		{
			if( !Packet.Lock( PROTOCOL_TYPE.R_EQUIP_UNIFORM ) )
				return Result.Locked;
			WaitingUI.Active( true );
			PacketWriter writerEx = netMgr.PacketEx( PROTOCOL_TYPE.R_EQUIP_UNIFORM );
			
			writerEx.Serialize( (byte)lstRosterNO.Count );
			
			for( int i=0; i<lstRosterNO.Count; ++i )
			{
				writerEx.Serialize( invenID );
				writerEx.Serialize( (byte)lstRosterNO[i] );
			}		
			
			return ( writerEx.SendPacketEx( false ) == false ) ? Result.Failed : Result.OK;
		}
		
		/// <summary>
		/// On error code 0, reads count entries of invenID, elapsed time and roster number. For
		/// each entry, the roster's uniform is unequipped first and then equipped. An EquipInfo is
		/// added only when OnEquipUniform returns true. lstInfo is always a new list and stays
		/// empty on a nonzero code.
		/// </summary>
		static public Result OnRecv_A_EQUIP_UNIFORM( PacketRead reader, out List<EquipInfo> lstInfo )
		{
			Packet.Unlock( PROTOCOL_TYPE.R_EQUIP_UNIFORM );
			WaitingUI.Active( false );
			lstInfo = new List<EquipInfo>();
            byte errorCode = reader.ReadByte();
			if( errorCode == 0 )
			{
				byte count = reader.ReadByte();
				for( int i=0; i<count; ++i )
				{			
					int invenID = reader.ReadInt32();
					int elapsetime = reader.ReadInt32();
					byte rosterNO = reader.ReadByte();
					// Clears whatever uniform the roster wears before the new one is equipped on
					// it.
					itemMgr.UnEquipUniform( rosterNO, 0 );
					if( itemMgr.OnEquipUniform( rosterNO, invenID, elapsetime ) )
					{
						lstInfo.Add( new EquipInfo( invenID, rosterNO ) );
					}					
					
					// The team uniform is applied whenever the roster exists, even if
					// OnEquipUniform returned false above.
					Roster r = rosterMgr.FindRoster( rosterNO );
					if( r != null )
					{
						r.ApplyTeamUniform( invenID );
					}
				}
			}
            else
				Debug.LogErrorFormat( "#Network : OnRecv_A_EQUIP_UNIFORM Error {0}", errorCode );
			
			return new Result( errorCode );
		}
		
		/// <summary>
		/// Single-roster unequip. It uses the batch layout with a fixed count of 1, so the server
		/// can parse it the same way as the list overload.
		/// </summary>
		static public Result OnSend_R_UNEQUIP_UNIFORM( int rosterNO, int invenID )
		{
			if( !Packet.Lock( PROTOCOL_TYPE.R_UNEQUIP_UNIFORM ) )
				return Result.Locked;
			WaitingUI.Active( true );	
			PacketWriter writerEx = netMgr.PacketEx( PROTOCOL_TYPE.R_UNEQUIP_UNIFORM );
			writerEx.Serialize( (byte)1 );
			writerEx.Serialize( invenID );
			writerEx.Serialize( (byte)rosterNO );
			
			return ( writerEx.SendPacketEx( false ) == false ) ? Result.Failed : Result.OK;
		}
		/// <summary>
		/// The two lists are parallel: entry i pairs lstInvenID[i] with lstRosterNO[i]. lstInvenID
		/// must hold at least as many items as lstRosterNO, or the indexer throws.
		/// </summary>
		static public Result OnSend_R_UNEQUIP_UNIFORM( List<int> lstRosterNO, List<int> lstInvenID )
		{
			if( !Packet.Lock( PROTOCOL_TYPE.R_UNEQUIP_UNIFORM ) )
				return Result.Locked;
			WaitingUI.Active( true );	
			PacketWriter writerEx = netMgr.PacketEx( PROTOCOL_TYPE.R_UNEQUIP_UNIFORM );
			
			writerEx.Serialize( (byte)lstRosterNO.Count );
			for( int i=0; i<lstRosterNO.Count; ++i )
			{
				writerEx.Serialize( lstInvenID[i] );
				writerEx.Serialize( (byte)lstRosterNO[i] );
			}			

			return ( writerEx.SendPacketEx( false ) == false ) ? Result.Failed : Result.OK;
		}
		
		/// <summary>
		/// Each entry read is passed to UnEquipUniform. Only entries for which it returns true are
		/// reported in lstInfo; the rest are still consumed from the stream.
		/// </summary>
		static public Result OnRecv_A_UNEQUIP_UNIFORM( PacketRead reader, out List<EquipInfo> lstInfo )
		{
			Packet.Unlock( PROTOCOL_TYPE.R_UNEQUIP_UNIFORM );
			WaitingUI.Active( false );
			lstInfo = new List<EquipInfo>();
			
			byte errorCode = reader.ReadByte();
			if( errorCode == 0)
			{
				byte count = reader.ReadByte();
				for( int i=0; i<count; ++i )
				{
					int invenID = reader.ReadInt32();
					byte rosterNO = reader.ReadByte();
					if( itemMgr.UnEquipUniform( rosterNO, invenID ) )
					{
						lstInfo.Add( new EquipInfo( invenID, rosterNO ) );
					}
				}
			}
			else
				Debug.LogErrorFormat("#Network : OnRecv_A_UNEQUIP_UNIFORM Error {0}", errorCode );
			
			return new Result( errorCode );
		}
		#endregion

		#region Networking of Turn VS.

		/// <summary>
		/// This request carries no payload beyond its protocol type.
		/// </summary>
		public static Result OnSend_R_TURNVERSUS_USER_INFO()
		{
			if( !Packet.Lock( PROTOCOL_TYPE.R_TURNVERSUS_USER_INFO ) )
				return Result.Locked;

			WaitingUI.Active( true );

			PacketWriter writerEx = netMgr.PacketEx( PROTOCOL_TYPE.R_TURNVERSUS_USER_INFO );

			return ( writerEx.SendPacketEx( false ) == false ) ? Result.Failed : Result.OK;
		}
		/// <summary>
		/// On result 0, fills turnVsMgr.weeklyInfo and then replaces the active match list and the
		/// history list in that order. On a nonzero result nothing else is read, and the manager's
		/// previous lists are left untouched.
		/// </summary>
		public static Result OnRecv_A_TURNVERSUS_USER_INFO( PacketRead reader )
		{
			Packet.Unlock( PROTOCOL_TYPE.R_TURNVERSUS_USER_INFO );
			WaitingUI.Active( false );

			byte _result = reader.ReadByte();
			if( _result == 0 )
			{
				TurnVersus.WeeklyInfo weeklyInfo = turnVsMgr.weeklyInfo;
				{
					weeklyInfo.weeklyNo = reader.ReadInt32();

					weeklyInfo.activePoint = reader.ReadInt32();

					// Eight record slots are read in fixed order, so weeklyRecord needs at least
					// eight elements.
					weeklyInfo.weeklyRecord[0] = reader.ReadInt32();
					weeklyInfo.weeklyRecord[1] = reader.ReadInt32();
					weeklyInfo.weeklyRecord[2] = reader.ReadInt32();
					weeklyInfo.weeklyRecord[3] = reader.ReadInt32();
					weeklyInfo.weeklyRecord[4] = reader.ReadInt32();
					weeklyInfo.weeklyRecord[5] = reader.ReadInt32();
					weeklyInfo.weeklyRecord[6] = reader.ReadInt32();
					weeklyInfo.weeklyRecord[7] = reader.ReadInt32();

					// The remaining time is handed to SetRemainTime rather than stored as a raw
					// field.
					weeklyInfo.SetRemainTime( reader.ReadInt32() );
				}

				byte matchCount = reader.ReadByte();
				// The list is cleared only after the count byte is read, and only on success, so a
				// failed reply keeps the old matches.
				turnVsMgr.ClearMatchInfo();
				for( int i = 0; i < matchCount; i++ )
				{
					TurnVersus.MatchInfo info = new TurnVersus.MatchInfo();

					// Active-match entry layout: id, opponent name, team and country bytes, inning
					// and side, both user ids, both scores, latest inning score, remaining turn
					// time as a double and push side. Adjust runs once every field is set.
					info.matchIDx = reader.ReadUInt32();
					info.otherTeamName = reader.ReadString();
					info.otherTeamID = reader.ReadByte();
					info.countryCode = reader.ReadByte();
					info.inning = reader.ReadByte();
					info.inningType = (Match.InningType)reader.ReadByte();
					info.awayUserIDx = reader.ReadInt32();
					info.homeUserIDx = reader.ReadInt32();
					info.awayTeamScore = reader.ReadInt16();
					info.homeTeamScore = reader.ReadInt16();
					info.latestInningScore = reader.ReadInt16();
					info.remainTurnTime = reader.ReadDouble();
					info.pushInningType = (Match.InningType)reader.ReadByte();
					info.Adjust();

					turnVsMgr.AddMatchInfo( info );
				}

				// History entries use a shorter layout than active ones, with no inning, side,
				// latest score, turn time or push side, so the two loops must not share reading
				// code.
				byte historyMatchCount = reader.ReadByte();
				turnVsMgr.ClearHistoryMatchInfo();
				for( int i = 0; i < historyMatchCount; i++ )
				{
					TurnVersus.MatchInfo info = new TurnVersus.MatchInfo();

					info.matchIDx = reader.ReadUInt32();
					info.otherTeamName = reader.ReadString();
					info.otherTeamID = reader.ReadByte();
					info.countryCode = reader.ReadByte();
					info.awayUserIDx = reader.ReadInt32();
					info.homeUserIDx = reader.ReadInt32();
					info.awayTeamScore = reader.ReadInt16();
					info.homeTeamScore = reader.ReadInt16();
					info.Adjust();

					turnVsMgr.AddHistoryMatchInfo( info );
				}
			}

			return new Result( _result );
		}

		/// <summary>
		/// Handles a server event with no lock, no WaitingUI and no result byte, so it always
		/// returns OK. The payload starts like the weekly info (week number, active point, eight
		/// records), then carries reward gold, the user's point as an Int64 and a byte-counted item
		/// list.
		/// </summary>
		public static Result OnRecv_E_TURNVERSUS_REWARD( PacketRead reader )
		{
			TurnVersus.WeeklyResult weeklyResult = new TurnVersus.WeeklyResult();

			weeklyResult.weeklyNo = reader.ReadInt32();

			weeklyResult.activePoint = reader.ReadInt32();

			weeklyResult.weeklyRecord[0] = reader.ReadInt32();
			weeklyResult.weeklyRecord[1] = reader.ReadInt32();
			weeklyResult.weeklyRecord[2] = reader.ReadInt32();
			weeklyResult.weeklyRecord[3] = reader.ReadInt32();
			weeklyResult.weeklyRecord[4] = reader.ReadInt32();
			weeklyResult.weeklyRecord[5] = reader.ReadInt32();
			weeklyResult.weeklyRecord[6] = reader.ReadInt32();
			weeklyResult.weeklyRecord[7] = reader.ReadInt32();

			weeklyResult.rewardGold = reader.ReadInt32();
			// The point is read between gold and the item count. It is not stored in weeklyResult;
			// it is applied to userBase below.
			long myPoint = reader.ReadInt64();

			int itemCount = reader.ReadByte();
			weeklyResult.rewardItems = new List<ItemUnit>( itemCount );
			for( int i = 0; i < itemCount; i++ )
			{
				ItemUnit itemUnit = new ItemUnit();
				itemUnit.itemID = reader.ReadInt32();
				itemUnit.itemCount = reader.ReadInt32();

				weeklyResult.rewardItems.Add( itemUnit );
			}

			// InitPrevExchange runs before Point_Change in this handler.
			userBase.InitPrevExchange( );
			userBase.Point_Change( myPoint );

			turnVsMgr.SetWeeklyResult( weeklyResult );

			return Result.OK;
		}

		/// <summary>
		/// Asks for the snapshot of one match, written as a uint.
		/// </summary>
		public static Result OnSend_R_TURNVERSUS_MATCH_INFO( uint matchIDx )
		{
			if( !Packet.Lock( PROTOCOL_TYPE.R_TURNVERSUS_MATCH_INFO ) )
				return Result.Locked;

			WaitingUI.Active( true );

			PacketWriter writerEx = netMgr.PacketEx( PROTOCOL_TYPE.R_TURNVERSUS_MATCH_INFO );
			writerEx.Serialize( matchIDx );

			return ( writerEx.SendPacketEx( false ) == false ) ? Result.Failed : Result.OK;
		}

		/// <summary>
		/// Rebuilds a finished or in-progress match for viewing. matchIDx is overwritten with the
		/// id from the packet. Identity fields, starters, decision pitchers, per-inning scores and
		/// the player, stat, change, record and situation blocks are read into the two loaders. If
		/// ApplyMatchData succeeds, the loaders are applied, the match result is copied into a new
		/// MatchInfoEx, matchDataMgr is destroyed and the info is added to turnVsMgr. Otherwise an
		/// error is logged and Debug.Break pauses the editor.
		/// </summary>
		public static Result OnRecv_A_TURNVERSUS_MATCH_INFO( PacketRead reader, ref uint matchIDx )
		{
			Packet.Unlock( PROTOCOL_TYPE.R_TURNVERSUS_MATCH_INFO );
			WaitingUI.Active( false );

			byte _result = reader.ReadByte();
			if( _result == 0 )
			{
				Match.DataLoader matchLoader = new Match.DataLoader();
				Match.GameLoader gameLoader = new Match.GameLoader();

				matchIDx = reader.ReadUInt32();
				int isMatchEnd = reader.ReadByte();
				int inning = reader.ReadByte();
				int inningType = reader.ReadByte();

				string awayTeamName = reader.ReadString();
				string homeTeamName = reader.ReadString();

				int awayUserIDx = reader.ReadInt32();
				int homeUserIDx = reader.ReadInt32();

				int awayTeamNO = reader.ReadByte();
				int homeTeamNO = reader.ReadByte();

				int awayCountryCode = reader.ReadByte();
				int homeCountryCode = reader.ReadByte();

				matchLoader.gameNo = (int)matchIDx;
				matchLoader.awayTeamData.userID = gameLoader.awayTeamInfo.userID = awayUserIDx;
				matchLoader.homeTeamData.userID = gameLoader.homeTeamInfo.userID = homeUserIDx;
				matchLoader.awayTeamData.countryCode = awayCountryCode;
				matchLoader.homeTeamData.countryCode = homeCountryCode;
				// If nUserKey matches neither side, the home side is marked as the user team.
				if( userBase.nUserKey == awayUserIDx )
				{
					matchLoader.awayTeamData.isUserTeam = true;
					matchLoader.homeTeamData.isUserTeam = false;
				}
				else
				{
					matchLoader.homeTeamData.isUserTeam = true;
					matchLoader.awayTeamData.isUserTeam = false;
				}
				matchLoader.awayTeamData.teamID = gameLoader.awayTeamInfo.teamID = Manage.Utility.GetTeamIDFromTeamNO( awayTeamNO );	
				matchLoader.homeTeamData.teamID = gameLoader.homeTeamInfo.teamID = Manage.Utility.GetTeamIDFromTeamNO( homeTeamNO );
				matchLoader.homeTeamData.teamName = homeTeamName;
				matchLoader.awayTeamData.teamName = awayTeamName;
				// The stadium follows the home team's id.
				matchLoader.stadiumID = Manage.Utility.GetStadiumIDFromTeamID( matchLoader.homeTeamData.teamID );
				gameLoader.playInning = inning;
				gameLoader.playInningType = (Match.InningType)inningType;

				matchLoader.awayTeamData.starter = reader.ReadByte();
				matchLoader.homeTeamData.starter = reader.ReadByte();

				gameLoader.winPitcherID = reader.ReadInt32();
				gameLoader.losePitcherID = reader.ReadInt32();
				gameLoader.savePitcherID = reader.ReadInt32();

				// This count is read as Int16, unlike the byte counts used elsewhere.
				int inningScoreCount = reader.ReadInt16();
				for( int i = 0; i < inningScoreCount; i++ )
				{
					int inning_score = reader.ReadByte();
					int isHome_score = reader.ReadByte();
					int runCount_score = reader.ReadInt16();

					// The side byte is cast to InningType. Top entries go to the away team, Bottom
					// entries go to the home team, and any other value is read and dropped.
					switch( (Match.InningType)isHome_score )
					{
					case Match.InningType.Top:
						gameLoader.awayTeamInfo.inningScore.Add( new Match.xInningScore( inning_score, runCount_score ) );
						break;
					case Match.InningType.Bottom:
						gameLoader.homeTeamInfo.inningScore.Add( new Match.xInningScore( inning_score, runCount_score ) );
						break;
					}
				}

				// Player lists must be read before the stat blocks, because
				// OnRead_A_TURNVERSUS_MATCH_P_STAT looks players up by uniqueID in these lists.
				OnRead_A_TURNVERSUS_MATCH_P_LIST( reader, out matchLoader.awayTeamData.players );
				OnRead_A_TURNVERSUS_MATCH_P_LIST( reader, out matchLoader.homeTeamData.players );

				OnRead_A_TURNVERSUS_MATCH_P_STAT( reader, ref matchLoader.awayTeamData.players );
				OnRead_A_TURNVERSUS_MATCH_P_STAT( reader, ref matchLoader.homeTeamData.players );

				OnRead_A_TURNVERSUS_MATCH_P_CHANGE( reader, out gameLoader.awayTeamInfo.changeDatas );
				OnRead_A_TURNVERSUS_MATCH_P_CHANGE( reader, out gameLoader.homeTeamInfo.changeDatas );
				
				// The record blocks arrive as away pitchers, away batters, home pitchers, home
				// batters.
				OnRead_A_TURNVERSUS_MATCH_P_RECORD( reader, out gameLoader.awayTeamInfo.pitcherRecords );
				OnRead_A_TURNVERSUS_MATCH_P_RECORD( reader, out gameLoader.awayTeamInfo.batterRecords );
				OnRead_A_TURNVERSUS_MATCH_P_RECORD( reader, out gameLoader.homeTeamInfo.pitcherRecords );
				OnRead_A_TURNVERSUS_MATCH_P_RECORD( reader, out gameLoader.homeTeamInfo.batterRecords );

				OnRead_A_TURNVERSUS_MATCH_SITUATION( reader, out gameLoader.gameSituation );

				Match.DataManager matchDataMgr = turnVsMgr.matchDataMgr;
				if( matchLoader.ApplyMatchData( matchDataMgr ) )
				{
					matchDataMgr.ApplyGameLoader( gameLoader );
					
					// Copies the player references into gameLoader before ApplyMatchResult; the
					// same xPlayerData objects end up in both loaders.
					gameLoader.awayTeamInfo.players = new List<Match.xPlayerData>( matchLoader.awayTeamData.players.Count );
					foreach( var player in matchLoader.awayTeamData.players )
					{
						gameLoader.awayTeamInfo.players.Add( player );
					}
					
					gameLoader.homeTeamInfo.players = new List<Match.xPlayerData>( matchLoader.homeTeamData.players.Count );
					foreach( var player in matchLoader.homeTeamData.players )
					{
						gameLoader.homeTeamInfo.players.Add( player );
					}
					
					if( gameLoader.ApplyMatchResult( matchDataMgr ) )
					{
						TurnVersus.MatchInfoEx matchInfoEx = new TurnVersus.MatchInfoEx();

						matchInfoEx.matchIDx = matchIDx;
						// Any nonzero byte counts as ended; only 0 gives false.
						matchInfoEx.isMatchEnd = ( 0 >= isMatchEnd ) ? false : true;

						matchInfoEx.awayTeamInfo = matchDataMgr.teamMgr.awayTeam;
						matchInfoEx.homeTeamInfo = matchDataMgr.teamMgr.homeTeam;
						matchInfoEx.matchResult = new Match.GameResult();
						// The result is copied into a fresh GameResult before Destroy, so
						// matchInfoEx holds its own object rather than the manager's.
						matchDataMgr.gameResult.CopyTo( matchInfoEx.matchResult );

						matchDataMgr.Destroy();

						turnVsMgr.AddMatchInfoEx( matchInfoEx, true );
					}
				}
				else
				{
					Debug.LogError( "!!!--ERROR--!!!" );
					Debug.Break();
				}
			}

			return new Result( _result );
		}

		/// <summary>
		/// Writes the matching flag, roster number and match id in that order.
		/// </summary>
		public static Result OnSend_R_TURNVERSUS_MATCH_PLAY( byte btIsMatching, byte btRosterNo, uint matchIDx )
		{
			if( !Packet.Lock( PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PLAY ) )
				return Result.Locked;

			WaitingUI.Active( true );

			PacketWriter writerEx = netMgr.PacketEx( PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PLAY );

			writerEx.Serialize( btIsMatching );
			writerEx.Serialize( btRosterNo );
			writerEx.Serialize( matchIDx );			

			return ( writerEx.SendPacketEx( false ) == false ) ? Result.Failed : Result.OK;
		}

		/// <summary>
		/// Loads the state needed to play a turn. It reads more than match info does: team decks,
		/// uniforms, batter indexes, hold condition, pitch counts and synergies. The order also
		/// differs: starters follow the batter indexes, and synergies sit between the player lists
		/// and the stats. After the loaders are applied, real player records are built for away and
		/// then home. A failure in either step logs an error and breaks.
		/// </summary>
		public static Result OnRecv_A_TURNVERSUS_MATCH_PLAY( PacketRead reader, ref uint matchIDx )
		{
			Packet.Unlock( PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PLAY );
			WaitingUI.Active( false );

			byte _result = reader.ReadByte();
			if( _result == 0 )
			{
				Match.DataLoader matchLoader = new Match.DataLoader();
				Match.GameLoader gameLoader = new Match.GameLoader();

				// The flag is inverted: a byte of 0 sets isContinue to true, and any nonzero byte
				// sets it to false.
				gameLoader.isContinue = ( 0 < reader.ReadByte() ) ? false : true;
				matchIDx = reader.ReadUInt32();
				gameLoader.playInning = reader.ReadByte();
				gameLoader.playInningType = (Match.InningType)reader.ReadByte();

				string awayTeamName = reader.ReadString();
				string homeTeamName = reader.ReadString();

				int awayUserIDx = reader.ReadInt32();
				int homeUserIDx = reader.ReadInt32();

				int awayTeamNO = reader.ReadByte();
				int homeTeamNO = reader.ReadByte();

				int awayCountryCode = reader.ReadByte();
				int homeCountryCode = reader.ReadByte();

				matchLoader.gameNo = (int)matchIDx;
				// The user's side is inferred from the inning side: Top means the user is away,
				// Bottom means home, and any other value marks neither.
				matchLoader.awayTeamData.isUserTeam = gameLoader.playInningType == Match.InningType.Top;
				matchLoader.homeTeamData.isUserTeam = gameLoader.playInningType == Match.InningType.Bottom;

				matchLoader.awayTeamData.userID = gameLoader.awayTeamInfo.userID = awayUserIDx;
				matchLoader.homeTeamData.userID = gameLoader.homeTeamInfo.userID = homeUserIDx;

				matchLoader.awayTeamData.teamID = gameLoader.awayTeamInfo.teamID = Manage.Utility.GetTeamIDFromTeamNO( awayTeamNO );	
				matchLoader.homeTeamData.teamID = gameLoader.homeTeamInfo.teamID = Manage.Utility.GetTeamIDFromTeamNO( homeTeamNO );

				matchLoader.awayTeamData.countryCode = awayCountryCode;
				matchLoader.homeTeamData.countryCode = homeCountryCode;
				matchLoader.homeTeamData.teamName = homeTeamName;
				matchLoader.awayTeamData.teamName = awayTeamName;
				matchLoader.stadiumID = Manage.Utility.GetStadiumIDFromTeamID( matchLoader.homeTeamData.teamID );

				OnRead_TEAMDECK( reader, ref matchLoader.awayTeamData.teamDeckIDs );
				OnRead_TEAMDECK( reader, ref matchLoader.homeTeamData.teamDeckIDs );

				// The uniform id is always read, even when the team data is null, so the stream
				// stays aligned for the fields that follow.
				int awayTeamUniformID = reader.ReadInt32();
				Match.xTeamLoadData awayTeamData = matchLoader.awayTeamData;
				if( awayTeamData != null )
				{
					awayTeamData.teamUniformID = Manage.Utility.GetUniformSpecID( awayTeamUniformID );
					// The away side derives its game uniform with FieldType.Away; the home side
					// below uses FieldType.Home and fills homeUniformID instead.
					awayTeamData.awayUniformID = Manage.Utility.GetGameUniformID( FieldType.Away, awayTeamData.teamUniformID, awayTeamData.teamID );
				}

				int homeTeamUniformID = reader.ReadInt32();
				Match.xTeamLoadData homeTeamData = matchLoader.homeTeamData;
				if( homeTeamData != null )
				{
					homeTeamData.teamUniformID = Manage.Utility.GetUniformSpecID( homeTeamUniformID );
					homeTeamData.homeUniformID = Manage.Utility.GetGameUniformID( FieldType.Home, homeTeamData.teamUniformID, homeTeamData.teamID );
				}

				gameLoader.awayTeamInfo.batterIndex = reader.ReadByte();
				gameLoader.homeTeamInfo.batterIndex = reader.ReadByte();

				matchLoader.awayTeamData.starter = reader.ReadByte();
				matchLoader.homeTeamData.starter = reader.ReadByte();

				gameLoader.awayTeamInfo.holdCondition = reader.ReadByte();
				gameLoader.homeTeamInfo.holdCondition = reader.ReadByte();

				gameLoader.awayTeamInfo.pitchCount = reader.ReadInt32();
				gameLoader.homeTeamInfo.pitchCount = reader.ReadInt32();

				// The Int16 count and the side routing match the loop in
				// OnRecv_A_TURNVERSUS_MATCH_INFO.
				int inningScoreCount = reader.ReadInt16();
				for( int i = 0; i < inningScoreCount; i++ )
				{
					int inning_score = reader.ReadByte();
					int isHome_score = reader.ReadByte();
					int runCount_score = reader.ReadInt16();

					switch( (Match.InningType)isHome_score )
					{
					case Match.InningType.Top:
						gameLoader.awayTeamInfo.inningScore.Add( new Match.xInningScore( inning_score, runCount_score ) );
						break;
					case Match.InningType.Bottom:
						gameLoader.homeTeamInfo.inningScore.Add( new Match.xInningScore( inning_score, runCount_score ) );
						break;
					}
				}

				// 라인업 구성 여기서부터..
				OnRead_A_TURNVERSUS_MATCH_P_LIST( reader, out matchLoader.awayTeamData.players );
				OnRead_A_TURNVERSUS_MATCH_P_LIST( reader, out matchLoader.homeTeamData.players );

				// 시너지
				OnRead_A_TURNVERSUS_MATCH_SYNERGY( reader, ref matchLoader.awayTeamData.synergyIDs );
				OnRead_A_TURNVERSUS_MATCH_SYNERGY( reader, ref matchLoader.homeTeamData.synergyIDs );

				OnRead_A_TURNVERSUS_MATCH_P_STAT( reader, ref matchLoader.awayTeamData.players );
				OnRead_A_TURNVERSUS_MATCH_P_STAT( reader, ref matchLoader.homeTeamData.players );

				// 선수 교체 정보
				OnRead_A_TURNVERSUS_MATCH_P_CHANGE( reader, out gameLoader.awayTeamInfo.changeDatas );
				OnRead_A_TURNVERSUS_MATCH_P_CHANGE( reader, out gameLoader.homeTeamInfo.changeDatas );

				//투수 기록 정보
				OnRead_A_TURNVERSUS_MATCH_P_RECORD( reader, out gameLoader.awayTeamInfo.pitcherRecords );
				OnRead_A_TURNVERSUS_MATCH_P_RECORD( reader, out gameLoader.awayTeamInfo.batterRecords );
				OnRead_A_TURNVERSUS_MATCH_P_RECORD( reader, out gameLoader.homeTeamInfo.pitcherRecords );
				OnRead_A_TURNVERSUS_MATCH_P_RECORD( reader, out gameLoader.homeTeamInfo.batterRecords );

				//진행 사항
				OnRead_A_TURNVERSUS_MATCH_SITUATION( reader, out gameLoader.gameSituation );

				Match.DataManager matchDataMgr = turnVsMgr.matchDataMgr;
				if( matchLoader.ApplyMatchData( matchDataMgr ) )
				{
					matchDataMgr.ApplyGameLoader( gameLoader );

					// The || short-circuits, so when the away build fails the home records are not
					// built.
					if( !TurnVersus.Utility.BuildRealPlayerRecords( matchDataMgr, FieldType.Away ) || !TurnVersus.Utility.BuildRealPlayerRecords( matchDataMgr, FieldType.Home ) )
					{
						Debug.LogError( "!!!--ERROR--!!!" );
						Debug.Break();
					}
				}
				else
				{
					Debug.LogError( "!!!--ERROR--!!!" );
					Debug.Break();
				}
			}

			return new Result( _result );
		}
		
		#region OnRead_A_TURNVERSUS_MATCH_PLAY Read
		/// <summary>
		/// Replaces list with count players, each read as ids, enchant, skill, exp, rental flag,
		/// stamina scaling as UInt16, condition, six equip item ids and four position/index bytes.
		/// The count byte limits a list to 255 players.
		/// </summary>
		static void OnRead_A_TURNVERSUS_MATCH_P_LIST( PacketRead reader, out List<Match.xPlayerData> list )
		{
			int count = reader.ReadByte();
			list = new List<Match.xPlayerData>( count );

			for( int i = 0; i < count; ++i )
			{
				Match.xPlayerData data = new Match.xPlayerData();

				data.uniqueID = reader.ReadInt32();
				data.playerID = reader.ReadInt32();
				data.enchant = reader.ReadByte();
				data.skillID = reader.ReadInt32();
				data.exp = reader.ReadInt32();
				// Any nonzero byte marks the player as rental.
				data.isRental = ( 0 >= reader.ReadByte() ) ? false : true;
				data.staminaScaling = reader.ReadUInt16();
				data.condition = reader.ReadByte();

				data.equipItemIDs = new int[6];
				for( int j = 0; j < 6; ++j )
				{
					data.equipItemIDs[j] = reader.ReadInt32();
				}

				data.pitcher_pos = reader.ReadByte();
				data.pitcher_idx = reader.ReadByte();
				data.batter_pos = reader.ReadByte();
				data.batter_idx = reader.ReadByte();

				list.Add( data );
			}
		}
		/// <summary>
		/// Applies count (uniqueID, type, value) stat entries to players already in list. The last
		/// player found is cached, so consecutive entries for the same id skip the search. The
		/// search takes the last match in the list. Entries whose id matches no player are still
		/// read, which keeps the stream aligned, but are not applied.
		/// </summary>
		static void OnRead_A_TURNVERSUS_MATCH_P_STAT( PacketRead reader, ref List<Match.xPlayerData> list )
		{
			Match.xPlayerData player = null;
			int count = reader.ReadByte();
			for( int i = 0; i < count; ++i )
			{
				int uniqueID = reader.ReadInt32();
				int type = reader.ReadByte();
				int value = reader.ReadByte();

				if( player == null || player.uniqueID != uniqueID )
				{
					player = null;
					foreach( var _player in list )
					{
						if( _player.uniqueID == uniqueID )
						{
							player = _player;
						}
					}
				}

				if( player != null )
				{
					player.SetAddStat( type, value );
				}
			}
		}
		/// <summary>
		/// Reads (sequence, outgoing id, incoming id) triples. When there are two or more, they are
		/// sorted with xChangeData.Compare so that consumers get them ordered regardless of packet
		/// order.
		/// </summary>
		static void OnRead_A_TURNVERSUS_MATCH_P_CHANGE( PacketRead reader, out List<Match.xChangeData> list )
		{
			int count = reader.ReadByte();
			list = new List<Match.xChangeData>( count );
			for( int i = 0; i < count; ++i )
			{
				Match.xChangeData data = new Match.xChangeData();

				data.seqNO = reader.ReadInt32();
				data.outPlayerID = reader.ReadInt32();
				data.inPlayerID = reader.ReadInt32();

				list.Add( data );
			}

			if( 1 < count )
			{
				list.Sort( Match.xChangeData.Compare );
			}
		}
		/// <summary>
		/// Appends ids to the existing data without clearing it first, so calling this twice on the
		/// same IDs accumulates entries.
		/// </summary>
		static void OnRead_A_TURNVERSUS_MATCH_SYNERGY( PacketRead reader, ref Synergy.IDs data )
		{
			int count = reader.ReadByte();
			for( int i = 0; i < count; ++i )
			{
				data.Add( reader.ReadInt32() );
			}
		}
		/// <summary>
		/// Type and value are single bytes here, so each record value lies in 0 to 255.
		/// </summary>
		static void OnRead_A_TURNVERSUS_MATCH_P_RECORD( PacketRead reader, out List<Match.xPlayerRecord> list )
		{
			int count = reader.ReadByte();
			list = new List<Match.xPlayerRecord>( count );
			for( int i = 0; i < count; ++i )
			{
				int uniqueID = reader.ReadInt32();
				int type = reader.ReadByte();
				int value = reader.ReadByte();

				list.Add( new Match.xPlayerRecord( uniqueID, type, value ) );
			}
		}
		/// <summary>
		/// Each streak entry pairs a win count and a total count, both read as UInt16 into
		/// StreakRecord.Value.
		/// </summary>
		static void OnRead_A_TURNVERSUS_MATCH_P_STREAK( PacketRead reader, out List<Match.xStreakRecord> list )
		{
			int count = reader.ReadByte();
			list = new List<Match.xStreakRecord>( count );
			for( int i = 0; i < count; ++i )
			{
				int uniqueID = reader.ReadInt32();
				int type = reader.ReadByte();
				int win_value = reader.ReadUInt16();
				int total_value = reader.ReadUInt16();

				list.Add( new Match.xStreakRecord( uniqueID, type,
					new StreakRecord.Value( win_value, total_value ) ) );
			}
		}
		/// <summary>
		/// The GameSituation is sized by the count byte. Each entry is recorded through Happend,
		/// and Sort runs once after all entries are added.
		/// </summary>
		static void OnRead_A_TURNVERSUS_MATCH_SITUATION( PacketRead reader, out Match.GameSituation data )
		{
			int count = reader.ReadByte();
			data = new Match.GameSituation( count );

			for( int i = 0; i < count; ++i )
			{
				Match.GameSituationInfo info = new Match.GameSituationInfo();

				info.sequence = reader.ReadInt32();
				info.playerID = reader.ReadInt32();
				info.inning = reader.ReadByte();
				info.inningType = (Match.InningType)reader.ReadByte();
				info.situation = (Match.GameSituationType)reader.ReadByte();
				info.enchant = reader.ReadByte();
				info.position = (PlayerPosition)reader.ReadByte();
				info.index = reader.ReadByte();
				info.overall = reader.ReadByte();
				info.extraValue = reader.ReadByte();

				data.Happend( info );
			}

			data.Sort();
		}
		/// <summary>
		/// Builds runner data from two Int32 values read in order.
		/// </summary>
		static void OnRead_A_TURNVERSUS_MATCH_RUNNER( PacketRead reader, out Match.xRunnerData data )
		{
			int first = reader.ReadInt32();
			int second = reader.ReadInt32();

			data = new Match.xRunnerData( first, second );
		}
		#endregion

		/// <summary>
		/// Writes the side as 0 for away and 1 for home, then the change count and (out, in) player
		/// id pairs. Unlike the other senders here, it releases its lock when sending fails, so the
		/// player can retry without waiting for a reply.
		/// </summary>
		public static Result OnSend_R_TURNVERSUS_MATCH_PLAYER_CHANGE( bool isAway, List<Match.ChangeData> changeList )
		{
			if( !Packet.Lock( PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PLAYER_CHANGE ) )
				return Result.Locked;

			WaitingUI.Active( true );

			PacketWriter writerEx = netMgr.PacketEx( PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PLAYER_CHANGE );
			writerEx.Serialize( (byte)( isAway ? 0 : 1 ) );
			writerEx.Serialize( (byte)changeList.Count );
			for( int i = 0; i < changeList.Count; i++ )
			{
				writerEx.Serialize( changeList[i].outPlayerID );
				writerEx.Serialize( changeList[i].inPlayerID );
			}

			if( !writerEx.SendPacketEx( false ) )
			{
				Debug.LogError( "[INGAME] OnSend_R_SEASON_INGAME_PLAYER_CHANGE error!" );
				Packet.Unlock( PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PLAYER_CHANGE );
				return Result.Failed;
			}

			return Result.OK;
		}

		/// <summary>
		/// teamType stays FieldType.Max unless the result is 0. Runner ids on first, second and
		/// third are captured before ChangePlayer so that the substitution can account for base
		/// runners; empty bases stay 0. Pairs arrive as out then in, while the ChangeData
		/// constructor takes the incoming id first.
		/// </summary>
		public static Result OnRecv_A_TURNVERSUS_MATCH_PLAYER_CHANGE( PacketRead reader, Match.GameManager gameMgr, out FieldType teamType )
		{
			Packet.Unlock( PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PLAYER_CHANGE );
			WaitingUI.Active( false );

			teamType = FieldType.Max;

			byte result = reader.ReadByte();
			if( result == 0 )
			{
				int[] runnerIDs = new int[3];

				// 주자가 있을 때의 교체는 주자의 변동을 일으키므로...
				if( !gameMgr.playerMgr.IsEmptyRunner() )
				{
					Match.Player player = null;
					for( int i = 0; i < 3; ++i )
					{
						// Assumes the second and third runner positions follow ePP_RUNNER_1B
						// consecutively in the enum.
						player = gameMgr.playerMgr.GetPlayer( E_PLAYER_POSITION.ePP_RUNNER_1B + i );
						if( player != null )
						{
							runnerIDs[i] = player.playerID;
						}
					}
				}

				// 갱신되는 교체 데이터를 다시 구축
				teamType = (FieldType)reader.ReadByte();

				byte count = reader.ReadByte();

				List<Match.ChangeData> list = new List<Match.ChangeData>( count );

				for( int i = 0; i < count; ++i )
				{
					int outPID = reader.ReadInt32();
					int inPID = reader.ReadInt32();

					list.Add( new Match.ChangeData( inPID, outPID ) );
				}

				gameMgr.ChangePlayer( teamType, list, runnerIDs );
				// The ChangePlayer state is set only after the substitution has been applied.
				gameMgr.SetGameState( Match.StateType.ChangePlayer, true );
			}

			return new Result( result );
		}

		/// <summary>
		/// Sends a notification with no lock and no WaitingUI, through
		/// Singleton&lt;NetworkManager&gt;.Inst. The payload is the side byte followed by that
		/// side's hold condition from gameRecorder, truncated to a byte.
		/// </summary>
		static public Result OnSend_N_TURNVERSUS_MATCH_HOLD_CONDITION( bool isAway, Match.GameManager gameMgr )
		{
			PacketWriter writerEx = Singleton<NetworkManager>.Inst.PacketEx( PROTOCOL_TYPE.N_TURNVERSUS_MATCH_HOLD_CONDITION );

			FieldType team = isAway ? FieldType.Away : FieldType.Home;
			int holdCondition = isAway ? gameMgr.gameRecorder.awayTeam.holdCondition : gameMgr.gameRecorder.homeTeam.holdCondition;

			writerEx.Serialize( (byte)team );
			writerEx.Serialize( (byte)holdCondition );

			if( !writerEx.SendPacketEx( false ) )
			{
				Debug.LogError( "[INGAME] OnSend_N_TURNVERSUS_MATCH_HOLD_CONDITION error!" );
				return Result.Failed;
			}
			return Result.OK;
		}
		#endregion
	}
}
