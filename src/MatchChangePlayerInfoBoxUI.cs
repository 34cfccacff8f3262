using System;
using UnityEngine;


// 다승 변경 UI
// [MatchPopup Changing]
public class MatchChangePlayerInfoBoxUI : UIBase
{
	///////////////////////////////////////////////////////////////////////
	// Field
	///////////////////////////////////////////////////////////////////////	
	// Switch -> *Only* In Match Session
	private bool isPitcher { get; set; }

	///////////////////////////////////////////////////////////////////////
	// User Unit Fields
	///////////////////////////////////////////////////////////////////////	
	[SerializeField]
	private Unit.PlayerBaseUI unit_PlayerBase;

	/// <summary>
	/// The rank widgets are not serialized. They are instantiated under these roots the first time
	/// they are needed.
	/// </summary>
	[SerializeField]
	private GameObject go_RootPositionRank;
	private Unit.PlayerPositionRankUI unit_PositionRank;
	[SerializeField]
	private GameObject go_RootPitchRank;
	private Unit.PlayerPitchRankUI unit_PitchRank;

	[SerializeField]
	private UIProgressBar progress_Stamina;

	[SerializeField]
	private UILabel label_SkillName;
	[SerializeField]
	private ToolTip item_ToolTip;

	/// <summary>
	/// 선수가 없을때(부상, 교체 초과 [다승]) 폰트.
	/// </summary>
	[SerializeField]
	private GameObject go_NullGroup;

	/// <summary>
	/// 선수가 없을때(부상, 교체 초과 [다승]) 폰트. - 투수일때, QATEST [QATest] BM1-668, BM1-667 - 선발교체 산발출장 연장 교체 불가 수정.
	/// </summary>
	[SerializeField]
	private GameObject go_NullPitcherGroup;

	///////////////////////////////////////////////////////////////////////
	// Override Function(Base)
	///////////////////////////////////////////////////////////////////////
	public override void Clear ()
	{
		base.Clear ();
	}
	
	///////////////////////////////////////////////////////////////////////
	// Operation Function
	///////////////////////////////////////////////////////////////////////	
	/// <summary>
	/// Apply the specified player and _pitcher.
	/// </summary>
	/// <param name="player">Player.</param>
	/// <param name="bPitcher">If set to <c>true</c> _pitcher.</param>
	public void Apply(Match.Player player, bool bPitcher, Match.Player outPlayer = null)
	{
		// The pitcher flag is kept for later calls to the two-argument Apply, which never change
		// it.
		isPitcher = bPitcher;
		Apply(player, outPlayer);
	}

	/// <summary>
	/// Apply the specified player.
	/// </summary>
	/// <param name="player">Player.</param>
	public void Apply(Match.Player player, Match.Player outPlayer = null)
	{
		// With no player, one of two empty states shows. The pitcher one shows when the outgoing
		// pitcher has zero in record[5]; otherwise the general one shows.
		if(player == null)
		{
			// 다승 교체 인원 초과? QATEST [QATest] BM1-668, BM1-667 - 선발교체 산발출장 연장 교체 불가 수정.
			bool bNullPitcher = false;
			if(go_NullPitcherGroup != null && outPlayer != null)
			{
				if (outPlayer.isPitcher)
				{
					if (outPlayer.playerBase.mainPosition == PlayerPosition.P || outPlayer.playerBase.mainPosition == PlayerPosition.SP || outPlayer.playerBase.mainPosition == PlayerPosition.RP || outPlayer.playerBase.mainPosition == PlayerPosition.CP)
					{
						int inning_pitching_outs = outPlayer.recorder.pitcherRecord.record[5];
						if (inning_pitching_outs == 0)
						{
							bNullPitcher = true;
						}
					}
				}

				// [QATest] BM1-668, BM1-667 - 선발교체 산발출장 연장 교체 불가 수정. (예외 핸들링) - 1회엔 무조건 선발 가능
				if (Match.Instance.gameMgr.gameInfo.inning != 1 && outPlayer.position == PlayerPosition.SP)
				{
					bNullPitcher = false;
				}
			}
			// Both empty groups are set on every call, so a previous state never lingers.
			UIUtil.SetActive(go_NullPitcherGroup, bNullPitcher);

			if (go_NullGroup != null)
				UIUtil.SetActive(go_NullGroup, !bNullPitcher);
			
			Reset();
			return ;
		}

		// 다승 QATEST [QATest] BM1-668, BM1-667 - 선발교체 산발출장 연장 교체 불가 수정.
		if(go_NullGroup != null) UIUtil.SetActive(go_NullGroup, false);
		if(go_NullPitcherGroup != null) UIUtil.SetActive(go_NullPitcherGroup, false);

		// The empty-state groups are hidden first so they don't overlap the player widgets.
		SetActivePlayer(true);

		SetPlayerBaseUI(player);
		SetPositionRankUI(player, isPitcher);
		SetPitchRankUI(player, isPitcher);
		SetStamina(player, isPitcher);

		SetSkill(player.playerBase);

		Card.Utility.AllSetPlayerCardIconAtlas(gameObject);
	}



	/// <summary>
	/// Reset this instance.
	/// </summary>
	public void Reset()
	{
		SetActivePlayer(false);
	}

	///////////////////////////////////////////////////////////////////////
	// User String Label(Public)
	///////////////////////////////////////////////////////////////////////
	private void SetActivePlayer(bool bActive)
	{
		if(unit_PlayerBase != null) unit_PlayerBase.SetActive(bActive);
		if(unit_PositionRank != null) unit_PositionRank.SetActive(bActive);
		if(unit_PitchRank != null) unit_PitchRank.SetActive(bActive);
	}

	private void SetPlayerBaseUI(Match.Player player)
	{
		if(null != unit_PlayerBase)
		{
			unit_PlayerBase.Apply(player.playerBase);
			unit_PlayerBase.SetPlayerPosition(player.playerBase.mainPosition, true);
			unit_PlayerBase.SetPlayerOverall(player.realOverall);
		}
	}

	private void SetPositionRankUI(Match.Player player, bool bPitcher)
	{
		if(null == unit_PositionRank)
		{
			// Loaded once and kept in the field, so later calls reuse the same instance.
			unit_PositionRank = UIUtil.GetPrefab<Unit.PlayerPositionRankUI>(go_RootPositionRank, new UIResc("Frame/BatterPosRankFrameUI"), true);
		}
		if(null != unit_PositionRank)
		{
			// Batters show the position-rank frame and pitchers the pitch-rank frame. Both frames
			// are still filled with data.
			unit_PositionRank.SetActive(bPitcher != true);
			unit_PositionRank.Apply(player.playerBase);
		}
	}

	private void SetPitchRankUI(Match.Player player, bool bPitcher)
	{
		if(null == unit_PitchRank)
		{
			unit_PitchRank = UIUtil.GetPrefab<Unit.PlayerPitchRankUI>(go_RootPitchRank, new UIResc("Frame/PitchRankFrameUI"), true);
		}
		if(null != unit_PitchRank)
		{
			unit_PitchRank.SetActive(bPitcher == true);
			unit_PitchRank.Apply(player);
		}
	}

	private void SetStamina(Match.Player player, bool bPitcher)
	{
		if(progress_Stamina != null)
		{
			// Stamina is shown and filled only for pitchers.
			UIUtil.SetActive(progress_Stamina, bPitcher);
			if(bPitcher == true)
			{
				UIUtil.SetProgressBar(progress_Stamina, player.StaminaRate);
			}
		}
	}

	private void SetSkill(PlayerBase player)
	{
		if (player == null)
			return ;

		// A skill UID of zero or less means no skill. The label and tooltip are then hidden, but
		// text 910113 is still set on them.
		SkillData skill = (player.skillUID > 0) ? SkillListTBL.GetData(player.skillUID) : null;

		if(label_SkillName != null)
		{
			UIUtil.SetActive(label_SkillName, skill != null);
			UIUtil.SetLabel(label_SkillName, Manage.Utility.GetString(textID: (skill != null) ? skill.nameID : 910113));
		}

		if(item_ToolTip != null)
		{
			UIUtil.SetActive(item_ToolTip, skill != null);
			item_ToolTip.SetString(Manage.Utility.GetString((skill != null) ? skill.skillExplainID : 910113));
			item_ToolTip.SetStringColor(CustomColor.Color_12);
		}
	}
}
