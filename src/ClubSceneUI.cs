/*
 * Opens and closes the club scenes by UIType, using the enum value as the slot index. Init
 * reserves Max slots before the base initializes. ActiveClubSceneUI loads the prefab path from
 * GetResc and logs an error when activation returns null. InactiveClubSceneUI closes a slot by the
 * same index.
 */
using UnityEngine;

public class ClubSceneUI : UIManager
{
	public enum UIType
	{
		Main,
		Search,
		OccupyMain,
		OccupyField,
		OccupyMatchStart,
		OccupyMatchResult,
		Max
	}

	public override void Init()
	{
		// Slots must exist before base.Init runs, one for each value below Max.
		NewBases((int)UIType.Max);
		base.Init();
	}
	
	public override void Clear()
	{
		base.Clear();
	}

	public T ActiveClubSceneUI<T>(UIType type) where T : UIBase
	{
		UIResc clubUI = GetResc(type);

		T ui = Active<T>((int)type, clubUI, null);
		if (ui == null)
		{
			Debug.LogErrorFormat("[CLUB] UI Active is failed! ( {0} )", type.ToString());
		}

		return ui;
	}
	
	public T InactiveClubSceneUI<T>(UIType type) where T : UIBase
	{
		return Inactive<T>((int)type);
	}

	private UIResc GetResc(UIType type)
	{
		switch (type)
		{
		case UIType.Search:
			return new UIResc("Club/ClubSearchSceneUI");
		case UIType.Main:
			return new UIResc("Club/ClubMainSceneUI");
		case UIType.OccupyMain:
			return new UIResc("Club/ClubOccupyMainSceneUI");
		case UIType.OccupyField:
			return new UIResc("Club/ClubOccupyFieldSceneUI");
		case UIType.OccupyMatchStart:
			return new UIResc("Club/ClubOccupyMatchStartSceneUI");
		case UIType.OccupyMatchResult:
			return new UIResc("Club/ClubOccupyMatchResultSceneUI");
		}
		// Max and any value not listed get default(UIResc).
		return default(UIResc);
	}
}
