/*
 * Routes the mission scene's network traffic: each OnSend method forwards a request to
 * Net.GProtocol, and each matching reply is parsed there before the handler here refreshes the
 * right sub-scene and shows reward or error dialogs. Initialize makes OnRecvMessage the network
 * receive callback, and Destroy hands that role back to GlobalProtocol. Packet types not matched
 * in the dispatch are passed on to GlobalProtocol, so global messages keep working while this
 * scene listens. Handlers reach sub-scenes through scene.sceneMgr, so they rely on the scene set
 * by Initialize.
 */
using UnityEngine;

using System.Collections.Generic;

using Manage;

public class MissionSceneProtocol : IProtocol
{
	/// <summary>
	/// Holds the GlobalProtocol handler as a delegate, created on the first Destroy and reused by
	/// every later Destroy.
	/// </summary>
	static NetworkCallBack.OnRecvMessage __OnRecvMessage;

	MissionScene scene { get; set; }

	NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }
	UserBase userBase { get { return Singleton<UserBase>.Inst; } }

	/// <summary>
	/// Yields the club mission sub-scene only while it is the current one, and null otherwise, so
	/// replies that arrive after the user has left it do not touch its UI.
	/// </summary>
	ClubMission clubMissionScene
	{
		get { return (scene.sceneMgr.currentScene == MissionSubScene.Type.ClubMission) ? scene.sceneMgr.currentObject as ClubMission : null; }
	}

	#region [Default]
	/// <summary>
	/// Fails and registers nothing when the scene is not a MissionScene; on success, incoming
	/// packets go to OnRecvMessage.
	/// </summary>
	public bool Initialize(IScene obj)
	{
		scene = obj as MissionScene;
		if (null == scene)
		{
			Debug.LogError("[PROTOCOL] MailBox scene object failed!");
			return (false);
		}

		netMgr.CallBackRecv(OnRecvMessage);

		return (true);
	}

	public void Destroy()
	{
		scene = null;
		// Clears the scene and points the receive callback back at the global handler.
		netMgr.CallBackRecv(__OnRecvMessage ?? (__OnRecvMessage = GlobalProtocol.OnRecvMessage));
	}

	/// <summary>
	/// The first switch covers the Hall of Fame, daily mission, achievement, collection and club
	/// mission replies. Its default branch holds a second switch for the remaining mission types,
	/// and that switch's default forwards everything else to GlobalProtocol.
	/// </summary>
	public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
	{
		switch (pType)
		{
		case PROTOCOL_TYPE.A_HOF_LIST:			OnRecv_A_HALLOFFAME_LIST(reader);			break;
		case PROTOCOL_TYPE.A_HOF_RANK:			OnRecv_A_HALLOFFAME_RANK(reader);			break;

		case PROTOCOL_TYPE.E_HOF_REWARD:		OnRecv_E_HALLOFFAME_REWARD(reader);			break;

		case PROTOCOL_TYPE.A_DAILY_MISSION_INFO:
			OnRecv_A_DAILY_MISSION_INFO(reader);
			break;
		case PROTOCOL_TYPE.A_DAILY_MISSION_REWARD:
			OnRecv_A_DAILY_MISSION_REWARD(reader);
			break;

		case PROTOCOL_TYPE.A_ACHIEVEMENT_INFO:
			OnRecv_A_ACHIEVEMENT_INFO(reader);
			break;
		case PROTOCOL_TYPE.A_ACHIEVEMENT_REWARD:
			OnRecv_A_ACHIEVEMENT_REWARD(reader);
			break;

		case PROTOCOL_TYPE.A_COLLECTION_REWARD:
			OnRecv_A_COLLECTION_REWARD(reader);
			break;

		case PROTOCOL_TYPE.A_CLUB_MISSION_INFO:
			OnRecv_A_CLUB_MISSION_INFO(reader);
			break;

		case PROTOCOL_TYPE.A_CLUB_MISSION_REWARD:
			OnRecv_A_CLUB_MISSION_REWARD(reader);
			break;

		default:
			switch (pType)
			{
			case PROTOCOL_TYPE.A_DAILY_MISSION_EVENT_REWARD:
				OnRecv_A_DAILY_MISSION_EVENT_REWARD(reader);
				break;

			case PROTOCOL_TYPE.A_MISSION_LOBBY_INFO:
				OnRecv_A_MISSION_LOBBY_INFO(reader);
				break;

			case PROTOCOL_TYPE.E_GOOGLE_ACHIEVEMENT:
				OnRecv_E_GOOGLE_ACHIEVEMENT(reader);
				break;

			case PROTOCOL_TYPE.A_CLUB_WEEKLY_MISSION_REWARD:
				OnRecv_A_CLUB_WEEKLY_MISSION_REWARD(reader);
				break;


			default: GlobalProtocol.OnRecvMessage(pType, reader); break;
			}
			break;
		}
	}
	#endregion

	#region [All]
	public void OnSend_A_MISSION_LOBBY_INFO()
	{
		Net.GProtocol.OnSend_R_MISSION_LOBBY_INFO();
	}

	/// <summary>
	/// Reads three boss IDs from the reply and passes them to the lobby sub-scene, which is looked
	/// up by type whether or not it is the one on screen.
	/// </summary>
	public void OnRecv_A_MISSION_LOBBY_INFO(PacketRead reader)
	{
		int miniBossID, fieldBossID, clubFieldBossID;
		Net.GProtocol.OnRecv_A_MISSION_LOBBY_INFO(reader, out miniBossID, out fieldBossID, out clubFieldBossID);

		var lobby = scene.sceneMgr.Find(MissionSubScene.Type.Lobby) as MissionLobby;
		lobby.Refresh(miniBossID, fieldBossID, clubFieldBossID);
	}
	#endregion

	#region [HallofFame]
	public void OnSend_R_HALLOFFAME_LIST()
	{
		Net.GProtocol.OnSend_R_HOF_LIST();
	}

	void OnRecv_A_HALLOFFAME_LIST(PacketRead reader)
	{
		// On success only the total rank view is redrawn; a failed result is dropped without a
		// message.
		Net.Result result = Net.GProtocol.OnRecv_A_HOF_LIST(reader);
		if (result.isOK == true)
		{
			var scene = this.scene.sceneMgr.Find(MissionSubScene.Type.HallofFame) as HallofFame;
			scene.RefreshTotalRank();
		}
	}

	public void OnSend_R_HALLOFFAME_RANK(byte type, int UID, int weekly)
	{
		Net.GProtocol.OnSend_R_HOF_RANK(type, UID, weekly);
	}

	void OnRecv_A_HALLOFFAME_RANK(PacketRead reader)
	{
		Net.HofRankTypeInfo info = null;
		// The parsed info's type and subType choose which ranking list to redraw before the total
		// rank is refreshed.
		Net.Result result = Net.GProtocol.OnRecv_A_HOF_RANK(reader, out info);
		if (result.isOK == true)
		{
			var scene = this.scene.sceneMgr.Find(MissionSubScene.Type.HallofFame) as HallofFame;
			scene.RefreshRankingList(info.type, info.subType);
			scene.RefreshTotalRank();
		}
	}

	void OnRecv_E_HALLOFFAME_REWARD(PacketRead reader)
	{
		List<HallofFameRankingData> infos = null;
		// Adds up the reward of every entry, e.g. entries worth 100 and 50 give 150, and passes
		// that total with the full list to the Hall of Fame view. InitPrevExchange runs once for
		// each entry.
		Net.Result result = Net.GProtocol.OnRecv_E_HOF_REWARD(reader, ref infos);
		if (result.isOK == true)
		{
			int reward = 0;
			for (int i = 0; i < infos.Count; ++i)
			{
				HallofFameRankingData info = infos[i];
				reward += info.reward;

				userBase.InitPrevExchange();
			}
			var scene = this.scene.sceneMgr.Find(MissionSubScene.Type.HallofFame) as HallofFame;
			scene.RecvReward(reward, infos);
		}
	}
	#endregion

	#region [DailyMission]
	public void OnSend_R_DAILY_MISSION_INFO()
	{
		Net.GProtocol.OnSend_R_DAILY_MISSION_INFO();
	}
	void OnRecv_A_DAILY_MISSION_INFO(PacketRead reader)
	{
		Net.Result result = Net.GProtocol.OnRecv_A_DAILY_MISSION_INFO(reader);
		if (result.isOK == true)
		{
			var scene = this.scene.sceneMgr.Find(MissionSubScene.Type.Mission) as DailyMission;
			scene.RecvInfo();
		}
	}

    public void OnSend_R_DAILY_MISSION_REWARD(List<int> nMissionUID)
	{
		Net.GProtocol.OnSend_R_DAILY_MISSION_REWARD(nMissionUID);
    }
	/// <summary>
	/// On success the mission list is reloaded and every rewarded mission adds one item built from
	/// its reward item and count, all shown in a single dialog before the money display is
	/// refreshed. On failure the result is only logged.
	/// </summary>
	void OnRecv_A_DAILY_MISSION_REWARD(PacketRead reader)
	{
		List<MissionDailyData> infos = null;
		Net.Result result = Net.GProtocol.OnRecv_A_DAILY_MISSION_REWARD(reader, ref infos);

		if (result.isOK == true)
		{
			var scene = this.scene.sceneMgr.Find(MissionSubScene.Type.Mission) as DailyMission;
			scene.RecvInfo();

			List<ItemUnitEx> units = new List<ItemUnitEx>();
			for(int i = 0; i < infos.Count; i++)
            {
				units.Add(new ItemUnitEx(infos[i].m_data.nReward_Item, infos[i].m_data.nReward_Count));
			}
            MessageItemBoxUI.OpenDialog(units, null, MsgType.Ok, null, NotiType.Notification, Utility.GetString(952003));
            MainTopUI.RefreshMyMoney();
		}
        else
        {
            Debug.LogErrorFormat("OnRecv_A_DAILY_MISSION_INFO Error : {0}", result.ToString());
		}
	}

	public void OnSend_R_DAILY_MISSION_EVENT_REWARD()
	{
		Net.GProtocol.OnSend_R_DAILY_MISSION_EVENT_REWARD();
	}
	/// <summary>
	/// Works like the daily reward reply, but the server returns a single item, which is shown
	/// alone.
	/// </summary>
	void OnRecv_A_DAILY_MISSION_EVENT_REWARD(PacketRead reader)
	{
		ItemUnitEx unit = null;
		Net.Result result = Net.GProtocol.OnRecv_A_DAILY_MISSION_EVENT_REWARD(reader, ref unit);
		if (result.isOK == true)
		{
			var scene = this.scene.sceneMgr.Find(MissionSubScene.Type.Mission) as DailyMission;
			scene.RecvInfo();
			
			MessageItemBoxUI.OpenDialog(MessageItemBoxUI.TYPE.Item, unit.itemID, unit.itemCount, MsgType.Ok, null, NotiType.Notification, Utility.GetString(952003));
            MainTopUI.RefreshMyMoney();
		}
		else
		{
			Debug.LogErrorFormat("OnRecv_A_DAILY_MISSION_INFO Error : {0}", result.ToString());
		}
	}
	#endregion

	#region [Achievement]
	public void OnSend_R_ACHIEVEMENT_INFO()
	{
		Net.GProtocol.OnSend_R_ACHIEVEMENT_INFO();
	}
	void OnRecv_A_ACHIEVEMENT_INFO(PacketRead reader)
	{
		Net.Result result = Net.GProtocol.OnRecv_A_ACHIEVEMENT_INFO(reader);
		if (result.isOK == true)
		{
			var scene = this.scene.sceneMgr.Find(MissionSubScene.Type.Achievement) as Achievement;
			scene.Refresh();
		}
	}

	public void OnSend_R_ACHIEVEMENT_REWARD(List<int> nAchieveUID, List<int> btLevel)
	{
		Net.GProtocol.OnSend_R_ACHIEVEMENT_REWARD(nAchieveUID, btLevel);
	}
	/// <summary>
	/// Server error codes for an invalid or already claimed reward get their own message boxes; any
	/// other failure is only logged.
	/// </summary>
	void OnRecv_A_ACHIEVEMENT_REWARD(PacketRead reader)
	{
		List<AchievementData> achieves = default(List<AchievementData>);
		Net.Result result = Net.GProtocol.OnRecv_A_ACHIEVEMENT_REWARD(reader, ref achieves);
		if (result.isOK == true)
		{
            var scene = this.scene.sceneMgr.Find(MissionSubScene.Type.Achievement) as Achievement;
			scene.Refresh();

            List<ItemUnitEx> units = new List<ItemUnitEx>(1);
            for (int i = 0; i < achieves.Count; ++i)
            {
                // Clear levels count from 1 while the reward arrays count from 0, so the index is
                // level minus one, clamped at the bottom to 0 and at the top to maxLevel. For
                // example, level 3 reads index 2, and level 0 reads index 0.
                int index = Mathf.Clamp(achieves[i].nClearLevel - 1, 0, MissionAchievementData.maxLevel);
                units.Add(new ItemUnitEx(achieves[i].missionAchieveData.nReward_Item[index], achieves[i].missionAchieveData.nReward_Count[index]));
            }

            // Checking the unit count first also covers an empty achievement list, so achieves[0]
            // is never read in that case.
            if (units.Count <= 0 || achieves[0].missionAchieveData == null)
            {
                return;
            }
            // The dialog describes only the first achievement: its short name plus its mission
            // text, formatted with the condition for its cleared level.
            MissionAchievementData achieveData = achieves[0].missionAchieveData;
            int level = achieves[0].nClearLevel - 1;
            string msg = string.Format("{0}\n{1}", 
                Utility.GetString(achieveData.szMission_Small_Name),
                Utility.GetStringFormat(achieveData.szMission_Text, achieveData.nMission_Condition[level].ToString()));

                MessageItemBoxExUI.OpenDialog(MessageItemBoxExUI.TYPE.Item, units[0].itemID, units[0].itemCount, MsgType.Ok, null, NotiType.Notification, Utility.GetString(952003), msg, Utility.GetString(991060));
            MainTopUI.RefreshMyMoney();
        }
		else
		{
			switch (result.server)
			{
			case (ushort)MISSION_ERROR.INVALID_SUPPORT_REWARD_UID: MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 952003, 952005); break;
			case (ushort)MISSION_ERROR.ALREADY_SUPPORT_REWARD_USER: MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 952003, 952006); break;
			default: Debug.LogErrorFormat("OnRecv_A_ACHIEVEMENT_REWARD Error : {0}", result.ToString()); break;
			}
		}
	}
	#endregion

	#region [Collection]
	public void OnSend_R_COLLECTION_REWARD(int InputCollectionID)
	{
		Net.GProtocol.OnSend_R_COLLECTION_REWARD(InputCollectionID);
	}
	void OnRecv_A_COLLECTION_REWARD(PacketRead reader)
	{
		int nUID = 0;
		Net.Result result = Net.GProtocol.OnRecv_A_COLLECTION_REWARD(reader, ref nUID);
		if (result.isOK == true)
		{
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 952003, 953002);
			var scene = this.scene.sceneMgr.Find(MissionSubScene.Type.Collection) as Collection;
			scene.Refresh();
			userBase.InitPrevExchange();
		}
		else
		{
			switch (result.server)
			{
			case (ushort)MISSION_ERROR.ALREADY_COLLECTION_REWARD: MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 952003, 953003); break;
			case (ushort)MISSION_ERROR.NOT_EXIST_COLLECTION_ID: MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 952003, 953009); break;
			default: Debug.LogErrorFormat("OnRecv_A_COLLECTION_REWARD Error : {0}", result.ToString()); break;
			}
		}
	}
	#endregion

	/// <summary>
	/// Receiving this type does nothing; because the dispatch matches it, it is not passed on to
	/// GlobalProtocol.
	/// </summary>
	void OnRecv_E_GOOGLE_ACHIEVEMENT(PacketRead reader)
	{
	}

	#region [ClubMission]
	public void OnSend_R_CLUB_MISSION_INFO()
	{
		Net.GProtocol.OnSend_R_CLUB_MISSION_INFO();
	}

	/// <summary>
	/// A success code redraws the club mission UI only if that sub-scene is still current.
	/// INVALID_CLUB_USER shows a notice and returns to the lobby. Any other code is shown in a
	/// message that includes the code.
	/// </summary>
	void OnRecv_A_CLUB_MISSION_INFO(PacketRead reader)
	{
		var result = Net.GProtocol.OnRecv_A_CLUB_MISSION_INFO(reader);

		switch (result.server)
		{
		case (ushort)ERROR.NONE:
			if (clubMissionScene != null)
			{
				clubMissionScene.ui.Apply();
			}
			break;

		case (ushort)MISSION_ERROR.INVALID_CLUB_USER:
			MessageUI.Active(970234, -1f, true, false, null, true);
			scene.sceneMgr.Change(MissionSubScene.Type.Lobby, false);
			break;

		default:
			MessageUI.Active(Utility.GetStringFormat(970093, result.server), -1f, true, false, null, true);
			break;
		}
	}

	public void OnSend_R_CLUB_MISSION_REWARD(List<int> dailyUIDs)
	{
		Net.GProtocol.OnSend_R_CLUB_MISSION_REWARD(dailyUIDs);
	}

	/// <summary>
	/// On success each returned UID is marked as rewarded in ClubManager's daily list, and both
	/// mission lists are re-sorted. The contribute and daily lists are then read at the same index
	/// as dailyUIDs. Each pair in which both entries are present adds two items, so two UIDs whose
	/// second pair has a null entry put two items in the dialog. Club mission info is then
	/// requested again, and that reply redraws the UI.
	/// </summary>
	void OnRecv_A_CLUB_MISSION_REWARD(PacketRead reader)
	{
		List<int> dailyUIDs;
		List<Club.MissionReward> daily, contribute;
		var result = Net.GProtocol.OnResv_A_CLUB_MISSION_REWARD(reader, out dailyUIDs, out daily, out contribute, out _, out _);

		switch (result.server)
		{
		case (ushort)ERROR.NONE:
			var recvs = new List<ItemUnitEx>();
			for (int i = 0; i < dailyUIDs.Count; ++i)
			{
				Singleton<ClubManager>.Inst.mission.RefreshState(dailyUIDs[i], true, Singleton<ClubManager>.Inst.mission.lstDailyMission);
			}
			Singleton<ClubManager>.Inst.mission.SortDailyMission();
			Singleton<ClubManager>.Inst.mission.SortWeeklyMission();

            for (int i = 0; i < dailyUIDs.Count; ++i)
			{
				Club.MissionReward content = contribute[i];
				Club.MissionReward clubGold = daily[i];

				if (content == null || clubGold == null)
				{
					continue;
				}

				recvs.Add(new ItemUnitEx(content.item.uID, content.count));
				recvs.Add(new ItemUnitEx(clubGold.item.uID, clubGold.count));
			}
			MessageItemBoxUI.OpenDialog(recvs, null, MsgType.Ok, null, NotiType.Notification, Utility.GetString(955001));
			MainTopUI.RefreshMyMoney();

			OnSend_R_CLUB_MISSION_INFO();
			break;

		case (ushort)MISSION_ERROR.INVALID_CLUB_USER:
			MessageUI.Active(970234, -1f, true, false, null, true);
			scene.sceneMgr.Change(MissionSubScene.Type.Lobby, false);
			break;

		// The server reports that this reward was already claimed; only a notice is shown.
		case (ushort)MISSION_ERROR.ALREADY_CLUB_MISSION_REWARD:
			MessageUI.Active(953004, -1f, true, false, null, true);
			break;

		default:
			MessageUI.Active(Utility.GetStringFormat(970093, result.server), -1f, true, false, null, true);
			break;
		}
	}
    public void OnSend_R_CLUB_WEEKLY_MISSION_REWARD(List<int> weeklyUIDs)
    {
        Net.GProtocol.OnSend_R_CLUB_WEEKLY_MISSION_REWARD(weeklyUIDs);
    }

    /// <summary>
    /// Follows the same path as the daily club reward, but marks the returned UIDs in the weekly
    /// mission list.
    /// </summary>
    void OnRecv_A_CLUB_WEEKLY_MISSION_REWARD(PacketRead reader)
    {
        List<int> dailyUIDs;
        List<Club.MissionReward> daily, contribute;
        var result = Net.GProtocol.OnResv_A_CLUB_WEEKLY_MISSION_REWARD  (reader, out dailyUIDs, out daily, out contribute, out _, out _);

        switch (result.server)
        {
            case (ushort)ERROR.NONE:
                var recvs = new List<ItemUnitEx>();
                for (int i = 0; i < dailyUIDs.Count; ++i)
                {
                    Singleton<ClubManager>.Inst.mission.RefreshState(dailyUIDs[i], true, Singleton<ClubManager>.Inst.mission.lstWeeklyMisiion);
                }
                Singleton<ClubManager>.Inst.mission.SortDailyMission();
                Singleton<ClubManager>.Inst.mission.SortWeeklyMission();

                for (int i = 0; i < dailyUIDs.Count; ++i)
                {
                    Club.MissionReward content = contribute[i];
                    Club.MissionReward clubGold = daily[i];

                    if (content == null || clubGold == null)
                    {
                        continue;
                    }

                    recvs.Add(new ItemUnitEx(content.item.uID, content.count));
                    recvs.Add(new ItemUnitEx(clubGold.item.uID, clubGold.count));
                }
                MessageItemBoxUI.OpenDialog(recvs, null, MsgType.Ok, null, NotiType.Notification, Utility.GetString(955001));
                MainTopUI.RefreshMyMoney();

                OnSend_R_CLUB_MISSION_INFO();
                break;

            case (ushort)MISSION_ERROR.INVALID_CLUB_USER:
                MessageUI.Active(970234, -1f, true, false, null, true);
                scene.sceneMgr.Change(MissionSubScene.Type.Lobby, false);
                break;

            case (ushort)MISSION_ERROR.ALREADY_CLUB_MISSION_REWARD:
                MessageUI.Active(953004, -1f, true, false, null, true);
                break;

            default:
                MessageUI.Active(Utility.GetStringFormat(970093, result.server), -1f, true, false, null, true);
                break;
        }
    }
	#endregion
}
