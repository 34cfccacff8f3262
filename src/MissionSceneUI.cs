/*
 * Opens and closes the mission sub-scene UIs. Each MissionSubScene type is mapped to its UI
 * component and resource path, and the enum value is used as the slot index. Init sets up six
 * slots, one for each type handled in the switches.
 */
using UnityEngine;

public class MissionSceneUI : UIManager
{
	public override void Init()
	{
		// Six slots are allocated before base.Init runs, one for each mission sub-scene type.
		NewBases(6);
		base.Init();
	}

	public override bool Shuts()
	{
		return base.Shuts();
	}

	public override void Clear()
	{
		base.Clear();
	}

	/// <summary>
	/// Each type's enum value picks its slot, so a type and its UI always share one slot. A type
	/// not listed returns null.
	/// </summary>
	public UIBase ActiveUI(MissionSubScene.Type type)
	{
		switch (type)
		{
		case MissionSubScene.Type.Achievement: return Active<AchievementUI>((int)type, new UIResc("Mission/AchievementUI"), gameObject, false);
		case MissionSubScene.Type.Mission: return Active<DailyMissionUI>((int)type, new UIResc("Mission/DailyMissionUI"), gameObject, false);
		case MissionSubScene.Type.HallofFame: return Active<HallofFameUI>((int)type, new UIResc("Mission/HallofFameUI"), gameObject, false);
		case MissionSubScene.Type.Collection: return Active<CollectionUI>((int)type, new UIResc("Mission/CollectionUI"), gameObject, false);
		case MissionSubScene.Type.Lobby: return Active<MissionLobbyUI>((int)type, new UIResc("Mission/MissionLobbyUI"), gameObject, false);
		case MissionSubScene.Type.ClubMission: return Active<ClubMissionUI>((int)type, new UIResc("Mission/ClubMissionUI"), gameObject, false);
		}

		return null;
	}

	/// <summary>
	/// Closes the UI in the slot given by the type's enum value; types not listed are ignored.
	/// </summary>
	public void InActiveUI(MissionSubScene.Type type)
	{
		switch (type)
		{
		case MissionSubScene.Type.Achievement: Inactive<AchievementUI>((int)type); break;
		case MissionSubScene.Type.Mission: Inactive<DailyMissionUI>((int)type); break;
		case MissionSubScene.Type.HallofFame: Inactive<HallofFameUI>((int)type); break;
		case MissionSubScene.Type.Collection: Inactive<CollectionUI>((int)type); break;
		case MissionSubScene.Type.Lobby: Inactive<MissionLobbyUI>((int)type); break;
		case MissionSubScene.Type.ClubMission: Inactive<ClubMissionUI>((int)type); break;
		}
	}
}
