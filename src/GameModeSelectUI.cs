/*
 * Panel holding one GameModeItemUI per BTN value, indexed by the enum's numeric value. Init and
 * Apply walk the cards in enum order and skip Homerun under MLB. Apply then shows the shared event
 * badge and wires each applied card's clicks to this panel's onClickAction.
 */
using UnityEngine;

public class GameModeSelectUI : UIBase
{
	/// <summary>
	/// The order of these values must match the order of uiGameModeItemList. MAX is the card count,
	/// 5.
	/// </summary>
	public enum BTN
	{
		Season,
		TurnVersus,
		VersusSimul,
		VersusAction,
		Homerun,

		MAX,
	}
	/// <summary>
	/// Needs at least five entries; null entries are skipped.
	/// </summary>
	[SerializeField]	GameModeItemUI[] uiGameModeItemList;

	[SerializeField]	GameObject go_EventGroup;
	[SerializeField]	UILabel label_Friend;

	public System.Action<BTN, object> onClickAction;
	public override void Init()
	{
		base.Init();

		for (int i=0; i<(int)BTN.MAX; ++i)
		{
			// Under MLB the Homerun card is not offered: it is hidden, never initialized or filled.
			if( Config.isMLB && BTN.Homerun == (BTN)i )
			{
				UIUtil.SetActive(uiGameModeItemList[i], false);
				continue;
			}

			if (uiGameModeItemList[i] != null)
			{
				uiGameModeItemList[i].Init();
			}
		}

		// 이벤트
		UIUtil.SetActive(go_EventGroup, false);

		// 친선 경기
		UIUtil.SetLabel( label_Friend, 913054 );
	}
	public override bool Shuts()
	{
		return base.Shuts();
	}
	public override void Clear()
	{
		base.Clear();
	}

	public void Apply(Net.GameModeLobbyInfo info)
	{
		for (int i=0; i<(int)BTN.MAX; ++i)
		{
			if( Config.isMLB && BTN.Homerun == (BTN)i )
			{
				continue;
			}

			if (uiGameModeItemList[i] != null)
			{
				uiGameModeItemList[i].Apply((BTN)i, info);
				uiGameModeItemList[i].onClickAction = OnClickAction;
			}
		}

		SetEventGroup(info);
	}

	void SetEventGroup(Net.GameModeLobbyInfo info)
	{
		bool isActive = false;
		SeasonManager sm = Singleton<SeasonManager>.Inst;
		if (sm != null)
		{
			isActive = sm.lobbyInfo.isEvent == 1;
		}

		// The badge shows if the season lobby or any mode has its event flag set to 1.
		if (info.turnVersusInfo.isEvent == 1 ||
			info.homerunInfo.isEvent == 1 ||
			info.versusInfo.isActionEvent == 1 ||
			info.versusInfo.isSimulEvent == 1)
			isActive = true;

		UIUtil.SetActive(go_EventGroup, isActive);
	}

	public void OnClickAction(BTN btn, object obj)
	{
		if( onClickAction != null )
		{
			onClickAction( btn, obj );
		}
	}

	public void OnClickEvent()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		// Requests event popup info for the current language.
		Net.GProtocol.OnSend_R_EVENT_POPUP_INFO((byte)GameSetting.Language, 0);
	}

	public void OnClickFriendlyVersus()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		AppScene.Load( SceneType.FriendScene );
	}
}
