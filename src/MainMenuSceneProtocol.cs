/*
 * Handles the main menu's network messages. Initialize binds it to a MainMenuScene and registers
 * OnRecvMessage as the receive callback. Destroy drops the scene and registers
 * GlobalProtocol.OnRecvMessage instead. Replies for hot time, attendance, daily gifts, comeback
 * attendance and comeback mission rewards are handled here, and any other packet type goes to
 * GlobalProtocol. Most handlers let GProtocol parse the packet, update daily data on the UserBase
 * singleton, refresh DailyCheckBox, and call into the scene only if it is still set.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Net;
using Manage;

public class MainMenuSceneProtocol : IProtocol {
	/// <summary>
	/// Null until Initialize succeeds and again after Destroy. Every handler that calls into the
	/// scene tests it first.
	/// </summary>
	private MainMenuScene scene { get; set; }
	
	/// <summary>
	/// Fetched from the singleton on each access, not cached.
	/// </summary>
	NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }
	
	public bool Initialize(IScene obj)
	{
		// Convert data object.
		scene = obj as MainMenuScene;		
		// For any IScene that is not a MainMenuScene, the cast gives null and Initialize returns
		// false without registering a callback.
		if(null == scene) {
			Debug.LogError("[PROTOCOL] menu scene object failed!");
			
			return false;
		}		
		
		// Register recv protocols.
		netMgr.CallBackRecv (OnRecvMessage);
		
		return true;
	}
	
	public void Destroy()
	{		
		scene = null;
		
		// The same handler that the default branch of OnRecvMessage forwards to.
		netMgr.CallBackRecv (GlobalProtocol.OnRecvMessage);
	}
	
	public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
	{		
		switch (pType)
		{		
		// HotTime 
		case PROTOCOL_TYPE.A_HOTTIME_INFO:
			OnRecv_A_HOTTIME_INFO(reader);
			break;		
		// Daily
		case PROTOCOL_TYPE.A_DAILY_UPDATE_ATTENDANCE:			
			OnRecv_A_DAILY_UPDATE_ATTENDANCE(reader);
			break;			
		case PROTOCOL_TYPE.A_DAILY_GIFT_ADD:			
			OnRecv_A_DAILY_GIFT_ADD(reader);
			break;			
		case PROTOCOL_TYPE.A_DAILY_UPDATE_COMEBACK:
			OnRecv_A_DAILY_UPDATE_COMEBACK(reader);
			break;
		case PROTOCOL_TYPE.A_COMEBACK_MISSION_REWARD:
			OnRecv_A_COMEBACK_MISSION_REWARD(reader);
			break;
		default:
			// Forwarding keeps messages from other systems handled while this handler is the
			// registered callback.
			GlobalProtocol.OnRecvMessage(pType, reader);
			break;
		}
	}
	// HotTime 
	public void OnSend_R_HOTTIME_INFO()
	{
		// When Lock returns false, the method returns before showing WaitingUI or sending. The
		// matching Unlock is in OnRecv_A_HOTTIME_INFO.
		if(Packet.Lock(PROTOCOL_TYPE.R_HOTTIME_INFO) == false) {
			return;
		}
		
		// Lock을 위해.
		WaitingUI.Active ();
		
		// The request has no body and uses no packet encryption.
		PacketWriter _out = netMgr.PacketEx (PROTOCOL_TYPE.R_HOTTIME_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
		_out.SendPacketEx ();
	}
	
	void OnRecv_A_HOTTIME_INFO(PacketRead reader)
	{
		// Unlock and hiding WaitingUI come before parsing, matching the Lock and Active calls made
		// on send.
		Packet.Unlock(PROTOCOL_TYPE.R_HOTTIME_INFO);
		WaitingUI.Active (false);		
		
		List<HotTimeEvent> hotList = new List<HotTimeEvent> ();
		
		// Reads must follow the server's field order exactly: a skipped mode byte, a
		// count-prefixed list of five-field records, then a count-prefixed list of ten-field
		// records. Any read out of order misaligns everything after it.
		reader.ReadByte (); // btExpMode
		byte btExpCandyCount = reader.ReadByte ();
		// Each count is one byte, so each list holds at most 255 records, and the byte loop
		// counter cannot wrap.
		for (byte i = 0; i < btExpCandyCount; ++i) {
			HotTimeEvent hotTime = new HotTimeEvent ();
			hotTime.btMode = reader.ReadByte ();
			hotTime.btDetail = reader.ReadByte ();
			hotTime.nExpireTime = reader.ReadInt32 ();
			hotTime.btType = reader.ReadByte ();
			hotTime.nValue = reader.ReadInt32 ();
			
			hotList.Add (hotTime);
		}
		
		byte btEventLadderCount = reader.ReadByte ();
		for (byte i = 0; i < btEventLadderCount; ++i) {
			HotTimeEvent hotTime = new HotTimeEvent ();
			hotTime.nSeq = reader.ReadInt32 ();
			hotTime.btMode = reader.ReadByte ();
			hotTime.btDetail = reader.ReadByte ();
			hotTime.nExpireTime = reader.ReadInt32 ();
			hotTime.btType = reader.ReadByte ();
			hotTime.btPlayType = reader.ReadByte ();
			hotTime.nPlayCount = reader.ReadInt32 ();
			hotTime.nMaxCount = reader.ReadInt32 ();
			hotTime.nItemUID = reader.ReadInt32 ();
			hotTime.nItemCount = reader.ReadInt32 ();
			
			hotList.Add (hotTime);
		}
		
		if (hotList.Count == 0)
			return;
	}

	// Daily System - Attendence Check

	void OnSend_R_DAILY_UPDATE_ATTENDANCE()
	{	
		GProtocol.OnSend_R_DAILY_UPDATE_ATTENDANCE ();		
	}
	
	void OnRecv_A_DAILY_UPDATE_ATTENDANCE(PacketRead reader)
	{	
		byte btDay = 0;
		int itemUID = 0;
		int itemCount = 0;

		Net.Result result = GProtocol.OnRecv_A_DAILY_UPDATE_ATTENDANCE (reader, ref btDay, ref itemUID, ref itemCount);
		if (result.isOK)
		{
			ItemTBLData item = ItemTBL.GetData (itemUID);
			// An unknown item UID returns before the login count, the check box and the scene are
			// updated, so the local attendance state changes only for items that ItemTBL knows.
			if(item == null) return;
			
			Singleton<UserBase>.Inst.dailyData.SetLogintCount(btDay);
			DailyCheckBox.Adjust_CheckElement(btDay);

			Singleton<UserBase>.Inst.InitPrevExchange();

			if(null != scene)
				scene.Adjust_UserProperty();
		}			
	}

	void OnSend_R_DAILY_GIFT_ADD()
	{
		GProtocol.OnSend_R_DAILY_GIFT_ADD ();		
	}

	void OnRecv_A_DAILY_GIFT_ADD(PacketRead reader)
	{
		byte btMonth = 0;
		byte btDay = 0;
		
		long nMoney = 0;

		Net.Result result = GProtocol.OnRecv_A_DAILY_GIFT_ADD (reader, ref btMonth, ref btDay, ref nMoney);
		if (result.isOK) {			
			// Received gift info.
			Singleton<UserBase>.Inst.dailyData.SetLogintCount (btDay);
			MainTopUI.RefreshMyMoney ();									

			DailyGiftList data = DailyGiftTBL.GetDataList (btMonth);
			if (data == null)
				return;
			
			DailyGiftData gift = data.GetData (btDay);
			if (gift == null)
				return;

			ItemTBLData item = ItemTBL.GetData (gift.nItemUID);
			if (item == null)
				return;

			// Rebuild UI!!
			DailyCheckBox.Adjust_CheckElement(btDay);

			if(null != scene)
				scene.Adjust_UserProperty();
		} else {
			// !!! 선물 받기에 실패 하였습니다.
			MessageUI.Active (936026, 2f, true, false, null, true);
		}
	}
	
	void OnSend_R_DAILY_UPDATE_COMEBACK()
	{	
		Net.GProtocol.OnSend_R_DAILY_UPDATE_COMEBACK ();
	}

	void OnRecv_A_DAILY_UPDATE_COMEBACK(PacketRead reader)
	{		
		byte dayStep = 0;
		int itemUID = 0;
		int itemCount = 0;

		Net.Result result = GProtocol.OnRecv_A_DAILY_UPDATE_COMEBACK (reader, ref dayStep, ref itemUID, ref itemCount);
		ushort error = result.server;
		// Branches on the raw server code rather than isOK. Only 0 applies the reward; 4, 100 and
		// any other code change nothing.
		switch(error)
		{						
		case 0 : // OK						
			ItemTBLData item = ItemTBL.GetData (itemUID);
			if (item == null)
				return;
			// SetLoginCount
			Singleton<UserBase>.Inst.newDailyData.SetLoginCount (dayStep);
			// Both counts take the same value: a reply with dayStep 3 sets the login count and the
			// received-attendance count to 3.
			Singleton<UserBase>.Inst.newDailyData.SetAttendRecvCount (dayStep);

			DailyCheckBox.Adjust_CheckElement(dayStep);

			OnSendLogRecvCombackGift(Singleton<UserBase>.Inst.newDailyData.term
			   , Singleton<UserBase>.Inst.newDailyData.userCase, dayStep);

			// Only the money display is refreshed, not the monthly data that Adjust_UserProperty
			// would also update.
			if(null != scene)
				scene.Adjust_MoneyInfo();
			break;		
		case 4 : // QE_COMEBACK_GIFT_COMPLETE				
			break;						
		case 100 : // Can't get comeback gift mail
			break;
		}
	}

	public void OnSendLogRecvCombackGift(int term, int userCase ,int day)
	{				
		// Resets the previous-exchange state on UserBase, as the attendance handler and
		// WriteLogRecvComebackMissionReward also do.
		Singleton<UserBase>.Inst.InitPrevExchange ();
	}

	void OnRecv_A_COMEBACK_MISSION_REWARD(PacketRead reader)
	{		
		ItemUnitEx rewardItem = null;
		
		Net.Result result = GProtocol.OnRecv_A_COMEBACK_MISSION_REWARD (reader, ref rewardItem);
		if (result.isOK)
		{
			byte btCase = Singleton<UserBase>.Inst.newDailyData.userCase;
			
			// Cases 1 and 2 differ only in the item-name string passed to the format. Any other
			// case shows no dialog but still runs the updates below.
			switch(btCase)
			{
			case 1 :
			{
				string strResult = string.Format(Utility.GetString(936036) // ~ Day ~ received.
				                                 , Singleton<UserBase>.Inst.newDailyData.mission_Current, Utility.GetString(936003)); // Gift Box
					
				MessageItemBoxExUI.OpenDialog (MessageItemBoxExUI.TYPE.Item
				                               , rewardItem.itemID, rewardItem.itemCount, MsgType.Ok, null,
					NotiType.Notification, null, strResult, null, null);
			}
				break;
			case 2 :
			{
				string strResult = string.Format(Utility.GetString(936036) // ~ Day ~ received.
				                                 , Singleton<UserBase>.Inst.newDailyData.mission_Current, Utility.GetString(936031)); // 팩 열쇠
					
				MessageItemBoxExUI.OpenDialog (MessageItemBoxExUI.TYPE.Item
				                               , rewardItem.itemID, rewardItem.itemCount, MsgType.Ok, null,
				                               NotiType.Notification, null, strResult, null, null);
			}
				break;
			}

			if(null != scene)
				scene.Adjust_MoneyInfo();

			// DailyEvent UI
			DailyCheckBox.Adjust_NewDailyMission(Singleton<UserBase>.Inst.newDailyData.mission_Current
			                                     , Singleton<UserBase>.Inst.newDailyData.mission_RecvCount);

			// Term, user case and current stage are read after DailyCheckBox is updated, and
			// together select the NewDailyMissionTBL row.
			int term = Singleton<UserBase>.Inst.newDailyData.term;
			int userCase = Singleton<UserBase>.Inst.newDailyData.userCase;
			int missionStage = Singleton<UserBase>.Inst.newDailyData.mission_Current;

			WriteLogRecvComebackMissionReward(term, userCase, missionStage);

		}		
	}

	void WriteLogRecvComebackMissionReward(int term, int userCase, int missionStage)
	{
		NewDailyMissionTBLData data = Singleton<NewDailyMissionTBL>.Inst.GetData (term, userCase, missionStage);
		// A missing row logs an error, hides WaitingUI and returns before InitPrevExchange, so
		// that reset happens only when the table has the row.
		if (data == null) {
			Debug.LogError("DataGlobal::OnRecv_A_ADAPTMISSION_REWARD()__Failed_RecvMissionReward");
			WaitingUI.Active (false);
			return;
		}
		
		Singleton<UserBase>.Inst.InitPrevExchange ();		
	}
}
