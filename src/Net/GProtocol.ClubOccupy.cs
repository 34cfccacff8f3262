/*
 * Client-side request and response handlers for club features: attendance, fund donation, club
 * info edits, and the stadium occupation mode with its matches. Each request pairs an OnSend_R_
 * method with an OnRecv_A_ method. The send side locks its protocol type, shows the waiting UI and
 * writes its arguments. The receive side releases that same lock, hides the UI, reads a result
 * byte and parses the body only when that byte is rcSUCCESS. Parsed values go to out parameters or
 * straight into the shared clubMgr and userBase state. OnSend_N_CLUB_OCCUPY_MATCH_TURNEND works
 * differently: it takes no lock, encrypts the packet and clears the GameKeeper after a successful
 * send.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Club;
using Match;
using Manage;


//-------------------------------------------------------------------------------------------------

namespace Net
{
//---------------------------------------------------------------------------------------------

public static partial class GProtocol
{
	///////////////////////////////
	//	CLUB제출 발석출//
	//////////////////////////////
	public static Result OnSend_R_CLUB_ATTENDANCE_INFO()
	{
		// Packet.Lock returns false while a request of this type is still pending, so a second tap
		// cannot send a duplicate before the matching OnRecv_ runs.
		if( Packet.Lock( PROTOCOL_TYPE.R_CLUB_ATTENDANCE_INFO ) == false ) {
			return Result.Locked;
		}
		else {
			WaitingUI.Active(true);							// 대기명 UI 표시

			PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx( PROTOCOL_TYPE.R_CLUB_ATTENDANCE_INFO, PACKET_ENCRYPT_TYPE.pET_NONE );
			// Result.OK only means the packet left the client; the server's verdict comes later in
			// OnRecv_A_CLUB_ATTENDANCE_INFO.
			if( pw.SendPacketEx() == false )  {
				return Result.Failed;
			}
			else  {
				return Result.OK;
			}
		}
	}
	/// <summary>
	/// Returns only the user IDs of attending members, despite the parameter name. The list is
	/// created before the result check, so callers get an empty, non-null list on failure.
	/// </summary>
	public static Result OnRecv_A_CLUB_ATTENDANCE_INFO( PacketRead reader, out List<int> teamNameList )
	{
		// Unlocks the same protocol type the send locked, so the next attendance request can go
		// out even if this reply is a failure.
		Packet.Unlock( PROTOCOL_TYPE.R_CLUB_ATTENDANCE_INFO );

		WaitingUI.Active(false);							// 대기명 UI 표시중이면 표시 삭제.

		byte result = reader.ReadByte();
		teamNameList = new List<int>();

		if(( PACKET_RESULT_CODE)result == PACKET_RESULT_CODE.rcSUCCESS )	
		{
			// The day value is read only to move the reader forward; every field must be consumed
			// in wire order or the following reads go wrong.
			reader.ReadInt32();	// nCurrDay = 현재 기준 날짜
			// The count is one byte, so at most 255 entries are read.
			byte count = reader.ReadByte();		// count = 출석 인원

			for( int i = 0 ; i < count ; ++i )
			{
				int	  userID	= reader.ReadInt32();			// userID
				// The name is read and discarded to skip the string, keeping the next userID
				// aligned.
				reader.ReadString();			// userName

				teamNameList.Add(userID);	
			}
		}
		return new Result( result );
	}

	////////////////////////////
	//	기금 기부 제출 발석출//
	///////////////////////////

	// 기금 기부 현황
	public static Result OnSend_R_CLUB_MONEY_DONATE_INFO()
	{
		if( Packet.Lock( PROTOCOL_TYPE.R_CLUB_MONEY_DONATION_INFO ) == false ) {
			return Result.Locked;
		}
		else {
			WaitingUI.Active(true);							// 대기명 UI 표시

			PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx( PROTOCOL_TYPE.R_CLUB_MONEY_DONATION_INFO, PACKET_ENCRYPT_TYPE.pET_NONE );
			if( pw.SendPacketEx() == false )  {
				return Result.Failed;
			}
			else  {
				return Result.OK;
			}
		}
	}
	/// <summary>
	/// Both outs are created before the result check, so on failure the caller gets a default info
	/// object and an empty user list.
	/// </summary>
	public  static Result OnRecv_A_CLUB_MONEY_DONATE_INFO( PacketRead reader, out GProtocol.ClubDonateInfo info, out List<Club.User> users)
	{
		Packet.Unlock( PROTOCOL_TYPE.R_CLUB_MONEY_DONATION_INFO );

		WaitingUI.Active(false);							// 대기명 UI 표시중이면 표시 삭제.

		byte result = reader.ReadByte();


		info = new GProtocol.ClubDonateInfo();
		users = new List<Club.User>();

		if(( PACKET_RESULT_CODE)result == PACKET_RESULT_CODE.rcSUCCESS )	
		{

			// The six totals are read in fixed wire order: four 64-bit values followed by two
			// 32-bit daily values.
			info.clubMoney = reader.ReadInt64();
			info.clubExp   = reader.ReadInt64();
			info.donateAccPoint = reader.ReadInt64();
			info.donateAccCash  = reader.ReadInt64();
			info.donateDailyPoint = reader.ReadInt32();
			info.donateDailyCash  = reader.ReadInt32();


			byte count = reader.ReadByte();

			for( int i = 0 ; i < count ; ++i )
			{
				Club.User user = new Club.User();
				// others
				int userKey = reader.ReadInt32();
				// Looks up the member in the current club by key and passes that member to CopyTo.
				// The donation amount comes from the packet.
				user.CopyTo( clubMgr.userClub.members.Find( userKey ) );
				user.donateMoney = reader.ReadInt64();
				users.Add(user);
			}

			// The list is sorted by donation before ranking because RankingMaker is fed amounts in
			// that order. Start resets it, and each GetRanking call turns an amount into a rank.
			users.Sort( Club.Utility.CompareByDonateMoney );
			Singleton<RankingMaker>.Inst.Start();
			for( int i = 0 ; i < users.Count ; ++i ) {
				users[i].rank = Singleton<RankingMaker>.Inst.GetRanking(users[i].donateMoney);
			}
			// Re-sorts by the assigned rank so the caller gets the list in ranking order.
			users.Sort( Club.Utility.CompareByRankAcs );
		}

		return new Result( result );
	}


	// 기부 요청
	public static Result OnSend_R_CLUB_MONEY_DONATE( int usePoint, int useCash, int changeCP, int changeExp )
	{
		if( Packet.Lock( PROTOCOL_TYPE.R_CLUB_MONEY_DONATION ) == false ) {
			return Result.Locked;
		}
		else {
			WaitingUI.Active(true);							// 대기명 UI 표시

			PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx( PROTOCOL_TYPE.R_CLUB_MONEY_DONATION, PACKET_ENCRYPT_TYPE.pET_NONE );
			pw.Serialize( usePoint );
			pw.Serialize( useCash );
			pw.Serialize( changeCP );
			pw.Serialize( changeExp );

			if( pw.SendPacketEx() == false )  {
				return Result.Failed;
			}
			else  {
				return Result.OK;
			}
		}
	}
	/// <summary>
	/// info is always created, so on failure the caller sees its default field values.
	/// </summary>
	public  static Result OnRecv_A_CLUB_MONEY_DONATE( PacketRead reader, out GProtocol.ClubDonateRewardInfo info )
	{
		Packet.Unlock( PROTOCOL_TYPE.R_CLUB_MONEY_DONATION );

		WaitingUI.Active(false);							// 대기명 UI 표시중이면 표시 삭제.

		byte result = reader.ReadByte();

		info = new GProtocol.ClubDonateRewardInfo();

		if(( PACKET_RESULT_CODE)result == PACKET_RESULT_CODE.rcSUCCESS )	
		{
			info.usePoint = reader.ReadInt32();
			info.useCash = reader.ReadInt32();
			info.rewardClubPoint = reader.ReadInt32();
			info.rewardClubExp = reader.ReadInt32();

			// The five totals are post-update values from the server. A value of -1 means "no
			// change" and is skipped below.
			long remGold   = reader.ReadInt64();	// remGold		= 갱신후 보유 GOLD
			long remCash   = reader.ReadInt64();	// remCash		= 갱신후 보유 CASH
			long clubPoint = reader.ReadInt64();	// clubPoint	= 클럽 포인트
			long clubExp   = reader.ReadInt64();	// clubExp		= 클럽 경험치
			long accGold	= reader.ReadInt64();   // accGold		= 클럽 기부, Point 누적치

			// Called before any Point_Change/Cash_Change so userBase can record the pre-change
			// amounts.
			userBase.InitPrevExchange();

			if( remGold > -1 )		userBase.Point_Change( remGold );
			if( remCash > -1 )		userBase.Cash_Change( remCash );

			// Club totals are written only when the user has a club. Each total is written only
			// when it is not the -1 sentinel, for example clubExp = -1 leaves the cached
			// experience as it was.
			if( clubMgr.userClub != null )
			{
				if( clubPoint > -1 )			clubMgr.userClub.clubBase.clubPoint = clubPoint;
				if( clubExp > -1 )			clubMgr.userClub.clubBase.clubExp = clubExp;
				if( accGold > -1 )			clubMgr.userClub.clubBase.actionPoint = accGold;
			}
		}

		return new Result( result );
	}



	////////////////////////////////////
	////  CLUB 변경 Send.Receive 속성  ////
	/////////////////////////////////////
	public static	Result		OnSend_R_CLUB_INFO_CHANGE( int memberLebel, string clubName, string clubDesc, int emblemKey, int joinType, int accessType, byte nationID )
	{
		if( Packet.Lock( PROTOCOL_TYPE.R_CLUB_INFO_CHANGE ) == false ) {
			return Result.Locked;
		}
		else {
			WaitingUI.Active(true);							// 대기명 UI 표시

			PacketWriter pw = netMgr.PacketEx( PROTOCOL_TYPE.R_CLUB_INFO_CHANGE, PACKET_ENCRYPT_TYPE.pET_NONE );
			pw.Serialize( (byte)memberLebel );				// memLevRegist			// 등급제 허용 레벨
			pw.Serialize( clubName );						// stCname				// 클럽 이름 변경 string 유니코드
			pw.Serialize( clubDesc );						// stCinfo				// 클럽 정보		 string 유니코드
			pw.Serialize( emblemKey );						// nCmark
			pw.Serialize( (byte)joinType );					// cJoinType			// 가입 방식
			pw.Serialize( (byte)accessType );				// cPrivateType			// 공개비공개
			pw.Serialize( nationID );					// cNation				// 국가 아이디
			if( pw.SendPacketEx() == false )  {
				return Result.Failed;
			}
			else  {
				return Result.OK;
			}
		}
	}
	/// <summary>
	/// The cost outputs are ref parameters and are assigned only on success, so on failure they
	/// keep the values the caller passed in.
	/// </summary>
	public static	Result		OnRecv_A_CLUB_INFO_CHANGE( PacketRead reader,
														ref int useCash,
														ref int useMoney )
	{
		Packet.Unlock( PROTOCOL_TYPE.R_CLUB_INFO_CHANGE );

		WaitingUI.Active(false);							// 대기명 UI 표시중이면 표시 삭제.

		byte result = reader.ReadByte();
		if(( PACKET_RESULT_CODE)result == PACKET_RESULT_CODE.rcSUCCESS )	
		{
			useCash = reader.ReadInt32();
			useMoney = reader.ReadInt32();

			// others
			int remainCash = reader.ReadInt32();
			long remainGold = reader.ReadInt64();
			reader.ReadInt64(); // remainCPt
			reader.ReadInt64(); // remainClubMoney

			// modifiable infos
			clubMgr.clubBase.clubName = reader.ReadString();
			clubMgr.clubBase.description = reader.ReadString();

			int emblemKey = reader.ReadInt32();

			clubMgr.clubBase.joinType = (Club.JoinType)reader.ReadByte();
			clubMgr.clubBase.accessType = (Club.AccessType)reader.ReadByte();
			clubMgr.clubBase.nationNO = reader.ReadByte();

			userBase.InitPrevExchange();

			// An emblem key of 0 leaves the current emblem in place. Any other key replaces it and
			// rebuilds the emblem IDs from that key.
			if( emblemKey != 0 )
			{
				clubMgr.clubBase.emblemKey = emblemKey;
				clubMgr.clubBase.emblem.MakeEmblemIDs( emblemKey );
			}

			// Points are set from remainGold and cash from remainCash, each only when not -1.
			if( remainGold != -1 )		userBase.Point_Change( remainGold );
			if( remainCash != -1 )		userBase.Cash_Change( remainCash );
		}

		return new Result( result );
	}


	////////////////////////////////////
	///  COCCUPY //////////
	/////////////////////////////
	/////////////////////////////////////
	////  클럽 점령전 진입 Send.Receive 속성  ////
	/////////////////////////////////////
	public static	Result		OnSend_R_CLUB_OCCUPY_INFO( )
	{
		// The lock and unlock for this pair both use R_CLUB_OCCUPY_INTO, so the pair stays
		// consistent.
		if( Packet.Lock( PROTOCOL_TYPE.R_CLUB_OCCUPY_INTO ) == false ) {
			return Result.Locked;
		}
		else {
			WaitingUI.Active(true);							// 대기명 UI 표시

			PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx( PROTOCOL_TYPE.R_CLUB_OCCUPY_INTO, PACKET_ENCRYPT_TYPE.pET_NONE );
			if( pw.SendPacketEx() == false )  {
				return Result.Failed;
			}
			else  {
				return Result.OK;
			}
		}
	}

	/// <summary>
	/// Refreshes the shared occupation state in clubMgr.occupyMgr instead of returning data through
	/// out parameters.
	/// </summary>
	public static	Result		OnRecv_A_CLUB_OCCUPY_INFO( PacketRead reader )
	{
		Packet.Unlock( PROTOCOL_TYPE.R_CLUB_OCCUPY_INTO );

		WaitingUI.Active(false);					        // 대기명 UI 표시중이면 표시 삭제.

		byte result = reader.ReadByte();
		
		if(( PACKET_RESULT_CODE)result == PACKET_RESULT_CODE.rcSUCCESS ) {
			// Week info and the user's own club stadium are stored first. Each stadium record
			// after them is tagged using that same stadiumID.
			clubMgr.occupyMgr.resumID = reader.ReadInt32();
		    clubMgr.occupyMgr.weeklyIdx = reader.ReadInt32();
            clubMgr.occupyMgr.weeklyEndSec = reader.ReadInt32();

			int stadiumID = reader.ReadInt32();
			clubMgr.occupyMgr.myClub.SetStadiumID( stadiumID );

			// The stadium list is cleared before reading, so a successful reply fully replaces the
			// previous list. A failed reply leaves the old list untouched.
			clubMgr.occupyMgr.lstOccupy.Clear();
			byte count = reader.ReadByte();
			for( int i = 0 ; i < count ; ++i ) {
				Club.Occupy occupy = new Club.Occupy();
				
				occupy.stadiumID = reader.ReadInt32();
				occupy.occupiedClub.clubBase.clubKey = reader.ReadInt32();
				occupy.occupiedClub.clubBase.clubName = reader.ReadString();
				occupy.occupiedClub.clubBase.emblemKey = reader.ReadInt32();
				occupy.occupiedClub.successive = reader.ReadByte();
				occupy.startTime = reader.ReadInt32();
				occupy.ingTime = reader.ReadInt32();
				occupy.joinCount = reader.ReadInt32();

				// SetStadium depends on stadiumID, which was read just above. SetUserStadium
				// compares the record against the user's own stadium.
				occupy.SetStadium();
				occupy.SetUserStadium( stadiumID );
				clubMgr.occupyMgr.Add( occupy );
			}
		}

		return new Result( result );
	}

	////////////////////////////////////
	////  상세정보 Send.Receive 속성  ////
	/////////////////////////////////////
	public static	Result		OnSend_R_CLUB_OCCUPY_DETAIL( int stadiumID )
	{
		if( Packet.Lock( PROTOCOL_TYPE.R_CLUB_OCCUPY_DETAIL ) == false ) {
			return Result.Locked;
		}
		else {
			WaitingUI.Active(true);							// 대기명 UI 표시

			PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx( PROTOCOL_TYPE.R_CLUB_OCCUPY_DETAIL, PACKET_ENCRYPT_TYPE.pET_NONE );
			pw.Serialize(stadiumID);
			if( pw.SendPacketEx() == false ) {
				return Result.Failed;
			}
			else {
				return Result.OK;
			}
		}
	}

	/// <summary>
	/// occupy is created before the result check, so the caller always receives an object, with an
	/// empty fields list on failure.
	/// </summary>
	public static	Result		OnRecv_A_CLUB_OCCUPY_DETAIL( PacketRead reader, out Club.Occupy occupy )
	{
		Packet.Unlock( PROTOCOL_TYPE.R_CLUB_OCCUPY_DETAIL );

		WaitingUI.Active(false);						// 대기명 UI 표시중이면 표시 삭제.

        occupy = new Club.Occupy();

		byte result = reader.ReadByte();
		if (( PACKET_RESULT_CODE)result == PACKET_RESULT_CODE.rcSUCCESS ) {

            occupy.stadiumID = reader.ReadInt32();
            reader.ReadByte(); // countryCode
            // Called right after stadiumID is read, before the fields are added; the country byte
            // just before it is skipped.
            occupy.SetStadium();

            // idx is the field index the server reports for the user's club, and it is read before
            // the field count.
            byte idx = reader.ReadByte();
            byte count = reader.ReadByte();
            for (int i = 0; i < count; ++i) {
                Club.OccupyField field = new Club.OccupyField();

                field.stadiumID = occupy.stadiumID;
                field.fieldIdx = reader.ReadByte();
                // A field counts as joined only when both stadium and index match. For example, a
                // detail for stadium 5 with idx 2 marks field 2 as joined, but only if
                // occupyMgr.myClub.stadiumID is also 5.
                field.isJoin = (field.stadiumID == clubMgr.occupyMgr.myClub.stadiumID && field.fieldIdx == idx);
                // This byte between fieldIdx and fieldPoint is consumed and discarded.
                reader.ReadByte();
                field.fieldPoint = reader.ReadInt64();
                field.myRank = reader.ReadByte();
                field.joinCount = reader.ReadInt32();

                occupy.fields.Add(field);
            }

            // The occupying club's key, name and emblem follow the whole field list in the wire
            // layout.
            occupy.occupiedClub.clubBase.clubKey = reader.ReadInt32();
			occupy.occupiedClub.clubBase.clubName = reader.ReadString();
			occupy.occupiedClub.clubBase.emblemKey = reader.ReadInt32();
		}
		
		return new Result( result );
	}

	//////////////////////////////////////
	////  구장 신청 Send.Receive 속성   ////
	/////////////////////////////////////
	public static	Result		OnSend_R_CLUB_OCCUPY_REGIST( int stadiumID, byte memLevel )
	{
		if( Packet.Lock( PROTOCOL_TYPE.R_CLUB_OCCUPY_REGIST ) == false ) {
			return Result.Locked;
		}
		else {
			WaitingUI.Active(true);							// 대기명 UI 표시

			PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx( PROTOCOL_TYPE.R_CLUB_OCCUPY_REGIST, PACKET_ENCRYPT_TYPE.pET_NONE );
			pw.Serialize( stadiumID );
			pw.Serialize( memLevel );
			if( pw.SendPacketEx() == false ) {
				return Result.Failed;
			}
			else {
				return Result.OK;
			}
		}
	}

	/// <summary>
	/// info is created before the result check, so on failure the caller reads its default values.
	/// </summary>
	public static	Result		OnRecv_A_CLUB_OCCUPY_REGIST( PacketRead reader, out GProtocol.OccupyRegistInfo info )
	{
		Packet.Unlock( PROTOCOL_TYPE.R_CLUB_OCCUPY_REGIST );

		WaitingUI.Active(false);						// 대기명 UI 표시중이면 표시 삭제.

        info = new GProtocol.OccupyRegistInfo();

		byte result = reader.ReadByte();
        if (( PACKET_RESULT_CODE)result == PACKET_RESULT_CODE.rcSUCCESS ) {
            info.staduimID = reader.ReadInt32();
            info.useClubMoney = reader.ReadInt32();
            info.remainClubMoney = reader.ReadInt64();
            // The remaining club money is written into the club's clubPoint cache, skipping the -1
            // "no change" value.
            if (info.remainClubMoney > -1) clubMgr.userClub.clubBase.clubPoint = info.remainClubMoney;
        }
		
		return new Result( result );
	}

	////////////////////////////////////////
	////  블라인드 해제 Send.Receive 속성  ////
	///////////////////////////////////////
	public static	Result		OnSend_R_CLUB_OCCUPY_PARTYMATCH_BLIND_OFF(int stadiumID, int fieldIdx, int slotIdx)
	{
		if( Packet.Lock( PROTOCOL_TYPE.R_CLUB_OCCUPY_PARTYMATCH_BLIND_OFF) == false ) {
			return Result.Locked;
		}
		else {
			WaitingUI.Active(true);							// 대기명 UI 표시

			PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx( PROTOCOL_TYPE.R_CLUB_OCCUPY_PARTYMATCH_BLIND_OFF, PACKET_ENCRYPT_TYPE.pET_NONE );
			pw.Serialize(stadiumID);
			pw.Serialize((byte)fieldIdx);
			pw.Serialize((byte)slotIdx);
			if( pw.SendPacketEx() == false ) {
				return Result.Failed;
			}
			else {
				return Result.OK;
			}
		}
	}

	public static	Result		OnRecv_A_CLUB_OCCUPY_PARTYMATCH_BLIND_OFF(PacketRead reader, out int fieldIdx, out int slotIdx, out GProtocol.UseMoneyInfo info)
	{
		Packet.Unlock( PROTOCOL_TYPE.R_CLUB_OCCUPY_PARTYMATCH_BLIND_OFF );
		WaitingUI.Active(false);						// 대기명 UI 표시중이면 표시 삭제.

		// The outs are set to zero and an empty info object first, because C# requires every out
		// to be assigned, even on a failure reply.
		fieldIdx = 0;
        slotIdx = 0;
        info = new GProtocol.UseMoneyInfo();

        byte result = reader.ReadByte();
        if (( PACKET_RESULT_CODE)result == PACKET_RESULT_CODE.rcSUCCESS ) {
            fieldIdx = reader.ReadByte();
            slotIdx = reader.ReadByte();
            info.useGold = reader.ReadInt32();
            info.useCash = reader.ReadInt32();
            info.useClubMoney = reader.ReadInt32();
            info.remainGold = reader.ReadInt64();
            info.remainCash = reader.ReadInt64();
            info.remainClubMoney = reader.ReadInt64();

            userBase.InitPrevExchange();

            // Unlike the -1 checks elsewhere in this file, these apply only strictly positive
            // balances, so a remaining value of 0 does not update userBase. The remaining club
            // money is applied through Mileage_Change.
            if (info.remainGold > 0) userBase.Point_Change (info.remainGold);
            if (info.remainCash > 0) userBase.Cash_Change (info.remainCash);
            if (info.remainClubMoney > 0) userBase.Mileage_Change(info.remainClubMoney);

            // Refreshes the away user entry at the returned field and slot, passing 0 as the third
            // argument.
            clubMgr.occupyMgr.matchInfo.Refresh_AwayUserInfo(fieldIdx, slotIdx, 0);
        }
		
		return new Result( result );
	}

	//////////////////////////////////////////
	////  점령전 게임시작 Send.Receive 속성  ////
	//////////////////////////////////////////
	public static	Result		OnSend_R_CLUB_OCCUPY_MATCH_START(int stadiumID, int enemySlotIdx, int enemyKey, int enemyDivision
                                                                , int enemyClubKey, int enemyClubDivision, string enemyName, string enemyClubName)
	{
		if( Packet.Lock( PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_START) == false ) {
			return Result.Locked;
		}
		else {
			WaitingUI.Active(true);							// 대기명 UI 표시

			PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx( PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_START, PACKET_ENCRYPT_TYPE.pET_NONE );
            pw.Serialize(stadiumID);
            pw.Serialize((byte)enemySlotIdx);
            pw.Serialize(enemyKey);
            pw.Serialize((byte)enemyDivision);
            pw.Serialize(enemyClubKey);
            pw.Serialize((byte)enemyClubDivision);
            pw.Serialize(enemyName);
            pw.Serialize(enemyClubName);


			if( pw.SendPacketEx() == false ) {
				return Result.Failed;
			}
			else {
				return Result.OK;
			}
		}
	}

	/// <summary>
	/// Builds a DataLoader for team and roster data and a GameLoader for live game state. They
	/// reach occupyMgr.matchDataMgr only if parsing succeeds and ApplyMatchData accepts the data.
	/// </summary>
	public static	Result		OnRecv_A_CLUB_OCCUPY_MATCH_START( PacketRead reader )
	{
		Packet.Unlock( PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_START );

		WaitingUI.Active(false);						// 대기명 UI 표시중이면 표시 삭제.

		byte result = reader.ReadByte();
		if ((PACKET_RESULT_CODE) result == PACKET_RESULT_CODE.rcSUCCESS) {

            DataLoader matchData = new DataLoader();
            GameLoader gameData = new GameLoader();
            // The first values are read into locals because they arrive before the team objects
            // can be filled. Each team is then filled from them.
            int occupyID = reader.ReadInt32();
            matchData.gameNo = reader.ReadInt32();
            int playInning = reader.ReadByte();
            int playInningType = reader.ReadByte();
            string awayName = reader.ReadString();
            string homeName = reader.ReadString();
            int awayUserKey = reader.ReadInt32();
            int homeUserKey = reader.ReadInt32();
            int awayTeamNO = reader.ReadByte();
            int homeTeamNO = reader.ReadByte();
            int awayCountry = reader.ReadByte();
            int homeCountry = reader.ReadByte();

            // Chained assignment writes the same key to both loaders, keeping matchData and
            // gameData consistent about who is away and who is home.
            matchData.awayTeamData.userID = gameData.awayTeamInfo.userID = awayUserKey;
            matchData.homeTeamData.userID = gameData.homeTeamInfo.userID = homeUserKey;

            // Only an exact match with the away key makes the away team the user's. Any other key,
            // including a reply where neither side matches, marks the home team as the user's.
            if (userBase.nUserKey == awayUserKey) {
                matchData.awayTeamData.isUserTeam = true;
                matchData.homeTeamData.isUserTeam = false;
            } else {
                matchData.homeTeamData.isUserTeam = true;
                matchData.awayTeamData.isUserTeam = false;
            }

            matchData.awayTeamData.teamID = gameData.awayTeamInfo.teamID = Manage.Utility.GetTeamIDFromTeamNO(awayTeamNO);
            matchData.homeTeamData.teamID = gameData.homeTeamInfo.teamID = Manage.Utility.GetTeamIDFromTeamNO(homeTeamNO);

            matchData.awayTeamData.teamName = awayName;
            matchData.homeTeamData.teamName = homeName;
            // The stadium is derived from occupyID, which is otherwise used only here.
            matchData.stadiumID = Club.Utility.GetStadiumIDFromOccupyID(occupyID);

            gameData.playInning = playInning;
            gameData.playInningType = (InningType)playInningType;

            // Deck IDs are read as four ints for away, then four for home, in
            // year/team/kind/enchant order.
            matchData.awayTeamData.teamDeckIDs.yearID = reader.ReadInt32();
            matchData.awayTeamData.teamDeckIDs.teamID = reader.ReadInt32();
            matchData.awayTeamData.teamDeckIDs.kindID = reader.ReadInt32();
            matchData.awayTeamData.teamDeckIDs.enchantID = reader.ReadInt32();
            matchData.homeTeamData.teamDeckIDs.yearID = reader.ReadInt32();
            matchData.homeTeamData.teamDeckIDs.teamID = reader.ReadInt32();
            matchData.homeTeamData.teamDeckIDs.kindID = reader.ReadInt32();
            matchData.homeTeamData.teamDeckIDs.enchantID = reader.ReadInt32();

            matchData.awayTeamData.teamUniformID = reader.ReadInt32();
            matchData.homeTeamData.teamUniformID = reader.ReadInt32();
            matchData.awayTeamData.countryCode = awayCountry;
            matchData.homeTeamData.countryCode = homeCountry;

            gameData.awayTeamInfo.batterIndex = reader.ReadByte();
            gameData.homeTeamInfo.batterIndex = reader.ReadByte();
            matchData.awayTeamData.starter = reader.ReadByte();
            matchData.homeTeamData.starter = reader.ReadByte();
            gameData.awayTeamInfo.holdCondition = reader.ReadByte();
            gameData.homeTeamInfo.holdCondition = reader.ReadByte();
            gameData.awayTeamInfo.pitchCount = reader.ReadInt32();
            gameData.homeTeamInfo.pitchCount = reader.ReadInt32();

            // The number of inning-score entries is a 16-bit count. Each entry is inning byte,
            // type byte and 16-bit score.
            int count = reader.ReadInt16();
            for( int i = 0 ; i < count ; ++i ) {
			    int inning = reader.ReadByte();
                int itype = reader.ReadByte();
			    int score = reader.ReadInt16();

                // Top-half scores go to the away team and bottom-half scores to the home team. An
                // entry with any other type byte is read and then dropped, so the stream stays
                // aligned.
                switch( (InningType)itype ) {
                case InningType.Top:
                    gameData.awayTeamInfo.inningScore.Add(new xInningScore(inning, score));
                    break;
                case InningType.Bottom:
                    gameData.homeTeamInfo.inningScore.Add(new xInningScore(inning, score));
                    break;
                }
            }

            // The helper reads run in the server's order: player lists, synergies, player stats,
            // changes, records (away pitcher and batter, then home), then situation. Reordering
            // any call shifts every read after it.
            OnRead_A_CLUB_OCCUPY_MATCH_P_LIST(reader, out matchData.awayTeamData.players);
            OnRead_A_CLUB_OCCUPY_MATCH_P_LIST(reader, out matchData.homeTeamData.players);

            OnRead_A_CLUB_OCCUPY_SYNERGY(reader, ref matchData.awayTeamData.synergyIDs);
            OnRead_A_CLUB_OCCUPY_SYNERGY(reader, ref matchData.homeTeamData.synergyIDs);

            // Player stats are read into the lists filled by the P_LIST calls above, so these must
            // run after those calls.
            OnRead_A_CLUB_OCCUPY_P_STAT(reader, ref matchData.awayTeamData.players);
            OnRead_A_CLUB_OCCUPY_P_STAT(reader, ref matchData.homeTeamData.players);

            OnRead_A_CLUB_OCCUPY_P_CHANGE(reader, out gameData.awayTeamInfo.changeDatas);
            OnRead_A_CLUB_OCCUPY_P_CHANGE(reader, out gameData.homeTeamInfo.changeDatas);

            OnRead_A_CLUB_OCCUPY_P_RECORD(reader, out gameData.awayTeamInfo.pitcherRecords);
            OnRead_A_CLUB_OCCUPY_P_RECORD(reader, out gameData.awayTeamInfo.batterRecords);
            OnRead_A_CLUB_OCCUPY_P_RECORD(reader, out gameData.homeTeamInfo.pitcherRecords);
            OnRead_A_CLUB_OCCUPY_P_RECORD(reader, out gameData.homeTeamInfo.batterRecords);

            OnRead_A_CLUB_OCCUPY_SITUATION(reader, out gameData.gameSituation);

            // ApplyGameLoader runs only when ApplyMatchData returns true; otherwise the parsed
            // game state is discarded.
            if (matchData.ApplyMatchData(clubMgr.occupyMgr.matchDataMgr)) {
                clubMgr.occupyMgr.matchDataMgr.ApplyGameLoader(gameData);
            }
        }
		
		return new Result( result );
	}

	//////////////////////////////////////////
	////  점령전 로드 Send.Receive 속성  ////
	//////////////////////////////////////////
	public static	Result		OnSend_R_CLUB_OCCUPY_MATCH_LOAD(int stadiumID)
	{
		if( Packet.Lock( PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_LOAD ) == false ) {
			return Result.Locked;
		}
		else {
			WaitingUI.Active(true);							// 대기명 UI 표시

			PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx( PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_LOAD, PACKET_ENCRYPT_TYPE.pET_NONE );
            pw.Serialize(stadiumID);

			if( pw.SendPacketEx() == false ) {
				return Result.Failed;
			}
			else {
				return Result.OK;
			}
		}
	}

	/// <summary>
	/// Resumes a match: the body carries the live count and runner states ahead of the team data,
	/// and the rest mirrors the match-start reply.
	/// </summary>
	public static	Result		OnRecv_A_CLUB_OCCUPY_MATCH_LOAD( PacketRead reader )
	{
		Packet.Unlock( PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_LOAD );

		WaitingUI.Active(false);						// 대기명 UI 표시중이면 표시 삭제.

		byte result = reader.ReadByte();
		if ((PACKET_RESULT_CODE) result == PACKET_RESULT_CODE.rcSUCCESS) {

            DataLoader matchData = new DataLoader();
            GameLoader gameData = new GameLoader();
            // The occupation ID is read but not used, so unlike the match-start reply no stadiumID
            // is set on matchData.
            reader.ReadInt32(); // occupyID
            matchData.gameNo = reader.ReadInt32();

            gameData.playInning = reader.ReadByte();
            gameData.playInningType = (InningType)reader.ReadByte();
            // Out, strike and ball counts are part of this reply only. A fresh start reply does
            // not carry them.
            gameData.outCount = reader.ReadByte();
            gameData.strikeCount = reader.ReadByte();
            gameData.ballCount = reader.ReadByte();

            // Runners are read for first, second and third base in that order.
            OnRead_A_CLUB_OCCUPY_RUNNER(reader, out gameData.runner_01base);
            OnRead_A_CLUB_OCCUPY_RUNNER(reader, out gameData.runner_02base);
            OnRead_A_CLUB_OCCUPY_RUNNER(reader, out gameData.runner_03base);

            // Here the team names come before the user keys and team numbers, the reverse of the
            // match-start layout.
            matchData.awayTeamData.teamName = reader.ReadString();
            matchData.homeTeamData.teamName = reader.ReadString();

            int awayUserKey = reader.ReadInt32();
            int homeUserKey = reader.ReadInt32();
            int awayTeamNO = reader.ReadByte();
            int homeTeamNO = reader.ReadByte();
            int awayCountry = reader.ReadByte();
            int homeCountry = reader.ReadByte();

            matchData.awayTeamData.userID = gameData.awayTeamInfo.userID = awayUserKey;
            matchData.homeTeamData.userID = gameData.homeTeamInfo.userID = homeUserKey;

            if (userBase.nUserKey == awayUserKey) {
                matchData.awayTeamData.isUserTeam = true;
                matchData.homeTeamData.isUserTeam = false;
            } else {
                matchData.homeTeamData.isUserTeam = true;
                matchData.awayTeamData.isUserTeam = false;
            }

            matchData.awayTeamData.teamID = gameData.awayTeamInfo.teamID = Manage.Utility.GetTeamIDFromTeamNO(awayTeamNO);
            matchData.homeTeamData.teamID = gameData.homeTeamInfo.teamID = Manage.Utility.GetTeamIDFromTeamNO(homeTeamNO);

            matchData.awayTeamData.countryCode = awayCountry;
            matchData.homeTeamData.countryCode = homeCountry;

            matchData.awayTeamData.teamDeckIDs.yearID = reader.ReadInt32();
            matchData.awayTeamData.teamDeckIDs.teamID = reader.ReadInt32();
            matchData.awayTeamData.teamDeckIDs.kindID = reader.ReadInt32();
            matchData.awayTeamData.teamDeckIDs.enchantID = reader.ReadInt32();
            matchData.homeTeamData.teamDeckIDs.yearID = reader.ReadInt32();
            matchData.homeTeamData.teamDeckIDs.teamID = reader.ReadInt32();
            matchData.homeTeamData.teamDeckIDs.kindID = reader.ReadInt32();
            matchData.homeTeamData.teamDeckIDs.enchantID = reader.ReadInt32();

            matchData.awayTeamData.teamUniformID = reader.ReadInt32();
            matchData.homeTeamData.teamUniformID = reader.ReadInt32();

            gameData.awayTeamInfo.batterIndex = reader.ReadByte();
            gameData.homeTeamInfo.batterIndex = reader.ReadByte();
            matchData.awayTeamData.starter = reader.ReadByte();
            matchData.homeTeamData.starter = reader.ReadByte();
            gameData.awayTeamInfo.holdCondition = reader.ReadByte();
            gameData.homeTeamInfo.holdCondition = reader.ReadByte();
            gameData.awayTeamInfo.pitchCount = reader.ReadInt32();
            gameData.homeTeamInfo.pitchCount = reader.ReadInt32();

            // Same inning-score rule as match start: Top goes to away, Bottom goes to home, and
            // other types are skipped.
            int count = reader.ReadInt16();
            for( int i = 0 ; i < count ; ++i ) {
			    int inning = reader.ReadByte();
                int itype = reader.ReadByte();
			    int score = reader.ReadInt16();

                switch( (InningType)itype ) {
                case InningType.Top:
                    gameData.awayTeamInfo.inningScore.Add(new xInningScore(inning, score));
                    break;
                case InningType.Bottom:
                    gameData.homeTeamInfo.inningScore.Add(new xInningScore(inning, score));
                    break;
                }
            }

            // Helper reads must keep exactly this order to match the wire layout; any change
            // misaligns every field after it.
            OnRead_A_CLUB_OCCUPY_MATCH_P_LIST(reader, out matchData.awayTeamData.players);
            OnRead_A_CLUB_OCCUPY_MATCH_P_LIST(reader, out matchData.homeTeamData.players);

            OnRead_A_CLUB_OCCUPY_SYNERGY(reader, ref matchData.awayTeamData.synergyIDs);
            OnRead_A_CLUB_OCCUPY_SYNERGY(reader, ref matchData.homeTeamData.synergyIDs);

            OnRead_A_CLUB_OCCUPY_P_STAT(reader, ref matchData.awayTeamData.players);
            OnRead_A_CLUB_OCCUPY_P_STAT(reader, ref matchData.homeTeamData.players);

            OnRead_A_CLUB_OCCUPY_P_CHANGE(reader, out gameData.awayTeamInfo.changeDatas);
            OnRead_A_CLUB_OCCUPY_P_CHANGE(reader, out gameData.homeTeamInfo.changeDatas);

            OnRead_A_CLUB_OCCUPY_P_RECORD(reader, out gameData.awayTeamInfo.pitcherRecords);
            OnRead_A_CLUB_OCCUPY_P_RECORD(reader, out gameData.awayTeamInfo.batterRecords);
            OnRead_A_CLUB_OCCUPY_P_RECORD(reader, out gameData.homeTeamInfo.pitcherRecords);
            OnRead_A_CLUB_OCCUPY_P_RECORD(reader, out gameData.homeTeamInfo.batterRecords);

            OnRead_A_CLUB_OCCUPY_SITUATION(reader, out gameData.gameSituation);

            if (matchData.ApplyMatchData(clubMgr.occupyMgr.matchDataMgr)) {
                clubMgr.occupyMgr.matchDataMgr.ApplyGameLoader(gameData);
            }
        }
		
		return new Result( result );
	}


	//////////////////////////
	////  N_MatchTurnEnd  ////
	//////////////////////////

	public static	Result		OnSend_N_CLUB_OCCUPY_MATCH_TURNEND(Match.GameKeeper gKeeper)
	{
		// A null keeper logs, pauses the editor via Debug.Break, and returns a Result built from 0
		// and 0x3E9 without sending anything.
		if (null == gKeeper) {
			Debug.LogError( "!!!--ERROR--!!!" );
			Debug.Break();
            return new Result(0, 0x3E9 );
		}
		else {

			// This is the only packet in this group sent with AES encryption instead of pET_NONE.
			PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx( PROTOCOL_TYPE.N_CLUB_OCCUPY_MATCH_TURNEND, PACKET_ENCRYPT_TYPE.pET_AES );
			// The byte casts keep only the low 8 bits, so these counters must stay within 0..255.
			// pitchCount is sent at its full type.
			pw.Serialize( (byte)gKeeper.playInningScore );
            pw.Serialize( (byte)gKeeper.outCount );
            pw.Serialize( (byte)gKeeper.strikeCount );
            pw.Serialize( (byte)gKeeper.ballCount );
            pw.Serialize( (byte)gKeeper.pitcherStamina );
			pw.Serialize( gKeeper.pitchCount );
            pw.Serialize( (byte)gKeeper.batterIndex );

			// Records are packed home first and then away, pitcher before batter within each team.
			// This is a fixed order the server expects.
			OnPack_N_CLUB_OCCUPY_INGAME_RECORD( pw, gKeeper.homeTeamData.pitcherRecords );
            OnPack_N_CLUB_OCCUPY_INGAME_RECORD( pw, gKeeper.homeTeamData.batterRecords );
            OnPack_N_CLUB_OCCUPY_INGAME_RECORD( pw, gKeeper.awayTeamData.pitcherRecords );
            OnPack_N_CLUB_OCCUPY_INGAME_RECORD( pw, gKeeper.awayTeamData.batterRecords );
			OnPack_N_CLUB_OCCUPY_INGAME_SITUATION( pw, gKeeper );
            OnPack_N_CLUB_OCCUPY_INGAME_RUNNER(pw, gKeeper.runner_01Base);
			OnPack_N_CLUB_OCCUPY_INGAME_RUNNER(pw, gKeeper.runner_02Base);
            OnPack_N_CLUB_OCCUPY_INGAME_RUNNER(pw, gKeeper.runner_03Base);
            pw.Serialize(gKeeper.winPitcherID);
            pw.Serialize(gKeeper.losePitcherID);
            pw.Serialize(gKeeper.savePitcherID);

            // Only the user's team pitcher stamina is packed, after the three pitcher IDs.
            OnPack_N_CLUB_OCCUPY_INGAME_STAMINA( pw, gKeeper.userTeamData.pitcherStamina );

			//-------------------------------------------------
			if( pw.SendPacketEx() ) {
				// The keeper is logged and then Reset only after a successful send. On failure its
				// accumulated turn data stays for a retry.
				gKeeper.LOG_GameTurnEnd();
				gKeeper.LOG_GameRecords();
				gKeeper.LOG_GameSituations();
				gKeeper.Reset();
				return Result.OK;
			}
			else {
				Debug.LogError( "[INGAME] OnSend_N_CLUB_OCCUPY_MATCH_TURNEND error!" );
				return Result.Failed;
			}
		}
	}
	
	/// <summary>
	/// Writes a one-byte record count, then for each record its playerID followed by recordType and
	/// recordValue narrowed to one byte each. The count must match the number of triples that
	/// follow.
	/// </summary>
	static void OnPack_N_CLUB_OCCUPY_INGAME_RECORD( PacketWriter pw, List<xPlayerRecord> records )
	{
		pw.Serialize( (byte)records.Count );
		foreach( xPlayerRecord rec in records ) {
			pw.Serialize( rec.playerID );
			pw.Serialize( (byte)rec.recordType );
			pw.Serialize( (byte)rec.recordValue );
		}
	}
}

}


//-------------------------------------------------------------------------------------------------
