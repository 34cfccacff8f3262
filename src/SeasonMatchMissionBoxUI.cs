/*
 * Shows a season match's mission box with three parts: a target panel (a player card or the user's
 * team), the mission text and reward, and a combo-reward strip. Open refuses a null mission,
 * activates the box through MainUI and hands the mode, mission and level to Apply. Apply passes
 * them on to CurrentMissionUI and the combo panel. The Type value picks which mission record is
 * read: View uses the mission being played, and Result uses the previous mission and adds an
 * achievement icon.
 */
using UnityEngine;
using System;
using Manage;
using Card;
using Unit;


// ==============================
//	시즌 경기 > 미션박스 화면
// ==============================
public class SeasonMatchMissionBoxUI : UIBase
{
	// - Member -
	[SerializeField] private StringUIs			stringUIs;
	[SerializeField] private CurrentMissionUI	uiCurrMission;	//	현재 미션 정보 [플레이어 or 구단 & 미션 보상]
	[SerializeField] private SeasonMatchMissionComboUI uiCombo;	//	달성 현황


	// - Method -
	public override void Init() 
	{
		base.Init();

		StaticUIs();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public override bool Shuts()
	{
		Close();
		return true;
	}

	private void StaticUIs()
	{
		StringUIs.SetLabel(stringUIs, 0,	911024);
		StringUIs.SetLabel(stringUIs, 1,	911030);
		StringUIs.SetLabel(stringUIs, 2,	911031);
		StringUIs.SetLabel(stringUIs, 3,	911032);
		StringUIs.SetLabel(stringUIs, 4,	911035);
	}

	/// <summary>
	/// A null mission changes nothing, so both panels keep what they last showed.
	/// </summary>
	public void Apply(Type type, Season.MatchMission matchMission, int level)
	{
		if (null != matchMission)
		{
			uiCurrMission.Apply(type, matchMission);
			uiCombo.Apply(type, matchMission, level);
		}
	}

	//-------------
	// event func
	//-------------
	public void OnClickClose()
	{
		Close();
	}
	//-------------
	// static
	//-------------
	public static SeasonMatchMissionBoxUI Open(Type type, Season.MatchMission matchMission, int level)
	{
		if (null == matchMission)
		{
			// With a null mission the box is closed instead of shown. Debug.Break pauses play mode
			// in the editor after the error is logged, and null is returned, so callers must check
			// the result.
			SeasonMatchMissionBoxUI.Close();
			Debug.LogError("[SEASON] Match Mission is null!!");
			Debug.Break();
			return null;
		}

		SeasonMatchMissionBoxUI ui = MainUI.ActiveUI<SeasonMatchMissionBoxUI>(UI.SeasonMatchMissionBoxUI, new UIResc("Season/SeasonMatchMissionBoxUI"));
		// ActiveUI can return null, so Apply runs only on a live instance.
		if (null != ui)
		{
			ui.Apply(type, matchMission, level);
		}
		return ui;
	}

	public static void Close()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		MainUI.InactiveUI<SeasonMatchMissionBoxUI>(UI.SeasonMatchMissionBoxUI);
	}

	/// <summary>
	/// Current mission UI.
	/// </summary>
	/// -----------------------
	/// 미션 정보
	/// -----------------------
	/// 	- 미션 달성 여부
	///		- Mission Target 
	///		- Mission Desc
	///		- Mission Reward (Item Icon & MountPoint)
	[Serializable]
	public class CurrentMissionUI
	{
		// - Member -
		public UILabel			label_MissionDesc;	//	미션 설명
		public UISprite			sprite_Achieve;	//	달성 여부
		public UITexture		texture_Reward;		//	미션 보상 아이템
		public UILabel			label_Reward;		//	미션 보상 마운트포인트

		// [유닛, 구단] 표시
		public PlayerBaseUI		uiPlayerInfo;		//	미션 선수 정보
		public TeamInfoUI		uiTeamInfo;			//	미션 구단 정보

		// - Method -
		public void Apply(SeasonMatchMissionBoxUI.Type type, Season.MatchMission matchMission)
		{
			// SetPlayer and SetMission read the same record for the chosen Type, so the target and
			// the text describe the same mission.
			SetPlayer(type, matchMission);
			SetMission(type, matchMission);
		}
		private void SetPlayer(SeasonMatchMissionBoxUI.Type type, Season.MatchMission matchMission)
		{
			// A Type outside these two cases leaves the target panel untouched.
			switch (type)
			{
				case SeasonMatchMissionBoxUI.Type.View:		SetMissionTarget(matchMission.playMission.playerID);	break;
				case SeasonMatchMissionBoxUI.Type.Result:	SetMissionTarget(matchMission.prevMission.playerID);	break;
			}
		}
		private void SetMissionTarget(int playerID)
		{
			// A positive player ID shows that player's card, and zero or a negative ID shows the
			// user's team. If the card build returns null, neither panel is toggled and whichever
			// was visible before stays visible.
			if (0 < playerID)
			{
				PlayerBase pBase = PlayerFactory.BuildNewCard(playerID, 1, 0);
				if (null != pBase)
				{
					SetActivePlayer(true);
					SetActiveTeam(false);

					uiPlayerInfo.Apply(pBase);
				}
			}
			else
			{
				SetActivePlayer(false);
				SetActiveTeam(true);

				//	유저의 시즌 팀 정보
				Season.Team sTeam = Singleton<SeasonManager>.Inst.userTeam;
				
				//	유저의 팀네임
				string userName = Singleton<UserBase>.Inst.TeamName;

				// The team panel is filled from the season's user team, and then its name is
				// overwritten with the account's team name.
				uiTeamInfo.Apply(sTeam);
				uiTeamInfo.SetUserName(userName);
			}
		}
		private void SetActivePlayer(bool isActive)
		{
			uiPlayerInfo.SetActive(isActive);
		}
		private void SetActiveTeam(bool isActive)
		{
			uiTeamInfo.SetActive(isActive);
		}

		private void SetMission(SeasonMatchMissionBoxUI.Type type, Season.MatchMission matchMission)
		{
			switch (type)
			{
				case SeasonMatchMissionBoxUI.Type.View:
				{
					// View hides the achievement icon by passing an empty name.
					SetMissionAchieve(string.Empty);
					SetMissionInfo(matchMission.playMission);

				} break;

				case SeasonMatchMissionBoxUI.Type.Result:
				{
					// Result shows one icon for a failed mission and another for a succeeded one.
					SetMissionAchieve(false == matchMission.isSucceeded ? "S_ICON_003" : "S_ICON_002");
					SetMissionInfo(matchMission.prevMission);

				} break;
			}
		}

		private void SetMissionInfo(Season.MatchMission.Info matchInfo)
		{
			// An ID missing from the mission table leaves the reward and the description
			// unchanged.
			SeasonGameMissionData data = SeasonGameMissionTBL.GetData(matchInfo.uID);
			if (null != data)
			{
				SeasonGameMissionData.Level level = data.GetLevel(matchInfo.level);

				SetMissionReward(level);
				// The goal count fills placeholders 0 and 2 and the current count fills 1. For
				// example, goals 5 with 3 done gives the arguments (5, 3, 5).
				UIUtil.SetLabel(label_MissionDesc, Manage.Utility.GetStringFormat(data.stringID, new object[] { matchInfo.goals, matchInfo.currCount, matchInfo.goals }));
			}
		}

		private void SetMissionReward(SeasonGameMissionData.Level level)
		{
			UIUtil.SetTexture			(texture_Reward,	Manage.Utility.GetItemIcon	(level.itemID), false);
			UIUtil.SetLabel				(label_Reward,		Manage.Utility.GetMoneyText(level.itemValue));
		}

		private void SetMissionAchieve(string spriteName)
		{
			// Strings compare by value here, so only an empty name hides the sprite.
			if (string.Empty == spriteName)
			{
				UIUtil.SetActive(sprite_Achieve, false);
				return;
			}

			UIUtil.SetActive(sprite_Achieve, true);
			UIUtil.SetSprite(sprite_Achieve, spriteName, true);
		}
	}

	public enum Type
	{
		View,
		Result,
	}
}
