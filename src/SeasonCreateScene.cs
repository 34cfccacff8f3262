using UnityEngine;
using System;

/// <summary>
/// Sub-scene where the player picks a difficulty and confirms to start a season.
/// </summary>
public class SeasonCreateScene : SeasonSubScene 
{
	/// <summary>
	/// 시즌 생성 정보
	/// </summary>
	SeasonSetInfo setInfo;

	public SeasonCreateSceneUI createSceneUI
	{
		get;
		private set;
	}

    public SeasonSetInfo seasonSetInfo
    {
        get
        {
            return setInfo;
        }
    }

    public SeasonCreateScene(SeasonScene root)
		: base(root, SeasonSubScene.Type.SeasonCreate)
	{
	}

	public override void Enter()
	{
		base.Enter();

		// 서버에 시즌 생성 요청시 시즌 Year, Level, teamID 필요함(프로토콜 변경됨)
		setInfo.seasonYear = 0;
		// Reset on every Enter so that a previous visit's selection is not sent.
		setInfo.seasonLevel = 0;
		setInfo.seasonTeamID = 0;
		
		createSceneUI = sceneUI.ActiveSeasonCreateUI();
		if( createSceneUI != null )
		{
			createSceneUI.onCreate = OnCreateSeason;
			createSceneUI.onSelectLevel = OnSelectSeasonLevel;
			// This selects level 1 through onSelectLevel, so both handlers must be assigned before
			// this call or setInfo stays unset.
			createSceneUI.ApplyLevelSelectUI(seasonMgr.createInfo);
		}

		// 신규 난이도가 열렸다면 메시지를 보여준다.
		// 신규 난이도가 열리는 경우 : 신규 시즌 생성 후 해당 난이도 시즌을 끝
		if( seasonMgr.createInfo.isNewSeasonOpen )
		{
			// An unknown level gives an empty name in the message.
			string name		= string.Empty;
			
			SeasonSettingDifficult difficult = Season.Utility.GetSeasonDifficultData( seasonMgr.createInfo.btNewSeasonLevel );
			if( null != difficult )
			{
				name = Manage.Utility.GetString(difficult.nameStringID);
			}

			MessageUI.Active( Manage.Utility.GetStringFormat( 911006, new object[]{name} ), -1f, true, false);
		}
	}

	public override void Exit()
	{
		// OnSelectSeasonLevel checks createSceneUI for null, so late selections after Exit skip
		// the UI update.
		createSceneUI = null;

		sceneUI.InactiveSeasonCreateUI();

		base.Exit();
	}
	
	public override bool OnBack()
	{
		AppScene.Back();
		
		return true;
	}

	/// <summary>
	/// 시즌 생성
	/// </summary>
	public void OnCreateSeason()
	{
		SeasonCreateConfirmBoxUI.Open( seasonSetInfo.seasonLevel, OnClickCreateSeason );
	}
	void OnClickCreateSeason( MsgID id )
	{
		// Only Ok sends the start request. Cancel does nothing.
		if( id == MsgID.Ok )
		{
			sceneProtocol.OnSend_R_SEASON_START( seasonSetInfo );
		}
	}

	/// <summary>
	/// 시즌 난이도 선택
	/// </summary>
	/// <param name="value">Level</param>
	public void OnSelectSeasonLevel(int value)
	{
		// 시즌 생성에 필요한 데이터 세팅 {Year, Level}
		setInfo.seasonLevel = value;
		// The level is stored even without spec data. In that case the year keeps its previous
		// value, which is 0 after Enter.
		SeasonSpecData specdata = Season.Utility.GetSeasonSpecData( value );
		if(specdata != null)
		{
			setInfo.seasonYear = specdata.year;
		}
		
		if(createSceneUI != null)
		{
			createSceneUI.ApplyRewardInfoUI(value);
		}
	}
}
