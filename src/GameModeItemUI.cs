/*
 * Fills one game-mode card on the mode-select screen from the lobby data the server sends, and
 * passes its button clicks up. Init hides the three description rows and the homerun icon. Apply
 * then picks a fill routine by button type, and that routine sets the title, icons, some of the
 * three title/value rows (through SetDescInfo) and the event badge. Under Config.isMLB most rows
 * merge title and value into the title label through format 913073 and leave the value label
 * empty. OnPress and OnRelease recolor the card, and each On* handler plays a sound and reports
 * its own fixed button type through onClickAction.
 */
using UnityEngine;
using System.Text;
using Net;
public class GameModeItemUI : UIBase
{
	[SerializeField]	UILabel label_Title;
	[SerializeField]	UISprite sprite_Background;
	[SerializeField]	UISprite sprite_GradeIcon;
	[SerializeField]	UISprite sprite_GradeIcon_S;
	[SerializeField]	UISprite sprite_HomerunIcon;
	/// <summary>
	/// Versus modes show their rank through this component and do not call SetGradeIcon or
	/// SetGradeIcon_S.
	/// </summary>
	[SerializeField]	RankGradeIconUI uiRankGradeIcon;

	/// <summary>
	/// Both arrays are indexed by row (0 to 2) and must hold at least three entries, because Init,
	/// SetDescInfo and RefreshUIByMouseClickEvent index them directly.
	/// </summary>
	[SerializeField]	UILabel[] label_DescTitle;
	[SerializeField]	UILabel[] label_Desc;

	[SerializeField]	GameObject go_EventGroup;

	[SerializeField]	NoticeMarkUI ui_NoticeMark;
	/// <summary>
	/// Set per card in the inspector; it only changes the released color of row 0's value label.
	/// </summary>
	[SerializeField]	bool isVersus;

	/// <summary>
	/// Assigned by GameModeSelectUI.Apply. The On* handlers invoke it without a null check, so it
	/// must be set before any click.
	/// </summary>
	public System.Action<GameModeSelectUI.BTN, object> onClickAction;
	private GameModeSelectUI.BTN btnType = GameModeSelectUI.BTN.MAX;
	public override void Init()
	{
		// All three rows are hidden first, so any row that a mode routine does not fill stays
		// hidden.
		for (int i=0; i<3; ++i)
		{
			UIUtil.SetActive(label_DescTitle[i], false);
			UIUtil.SetActive(label_Desc[i], false);
		}

		ActiveHomerunModeIcon(false);
	}
	/// <summary>
	/// A type with no case here, such as MAX, leaves the card as Init set it. The sub-objects of
	/// info are read without null checks.
	/// </summary>
	public void Apply(GameModeSelectUI.BTN type, GameModeLobbyInfo info)
	{
		btnType = type;
		switch (type)
		{
		case GameModeSelectUI.BTN.TurnVersus:
			SetTurnVersusMode(info.turnVersusInfo); break;
		case GameModeSelectUI.BTN.VersusSimul:
			SetVersusSimul(info.versusInfo); break;
		case GameModeSelectUI.BTN.VersusAction:
			SetVersusAction(info.versusInfo); break;
		case GameModeSelectUI.BTN.Season:
			SetSeasonMode(); break;
		case GameModeSelectUI.BTN.Homerun:
			SetHomerunMode(info.homerunInfo); break;
		}
	}
	void SetSeasonMode()
	{
		SeasonManager sm = Singleton<SeasonManager>.Inst;
		if (sm == null)
			return;

		Season.SeasonLobbyInfo seasonLobbyInfo = sm.lobbyInfo;
		if (seasonLobbyInfo == null)
			return;

		SetTitle(901007);
		SeasonSettingDifficult dif = null;
		// When btLevel is 0 or less the table lookup is skipped. That branch and a failed lookup
		// both show string 901038 with the N_RANK_LIVE icon.
		if (0 < seasonLobbyInfo.btLevel)
		{
			dif = Season.Utility.GetSeasonDifficultData(seasonLobbyInfo.btLevel);
			if (dif != null)
			{
				string gradeIconName = "N_RANK_LIVE";
				// The Making series ignores the looked-up difficulty: the row still shows 901038
				// and the icon stays N_RANK_LIVE. Other series show the difficulty's name and its
				// icon.
				if (seasonLobbyInfo.btSeriesType == (byte)SeasonSeries.Making)
				{
					if (Config.isMLB)
					{
						// MLB form: title 901014 and the value are merged into the title label
						// through format 913073. The value label is still activated but set to an
						// empty string.
						SetDescInfo(0, Manage.Utility.GetStringFormat(913073, Manage.Utility.GetString(901014), Manage.Utility.GetString(901038)), string.Empty);
					}
					else
					{
						SetDescInfo(0, 901014, Manage.Utility.GetString(901038));
					}
				}
				else
				{
					if (Config.isMLB)
					{
						SetDescInfo(0, Manage.Utility.GetStringFormat(913073, Manage.Utility.GetString(901014), Manage.Utility.GetString(dif.nameStringID)), string.Empty);
					}
					else
					{
						SetDescInfo(0, 901014, Manage.Utility.GetString(dif.nameStringID));
					}

					gradeIconName = dif.difficultIconName;
				}

				SetGradeIcon(gradeIconName);
				// Every season branch sets the small grade sprite to "-".
				SetGradeIcon_S("-");
			}
			else
			{
				if (Config.isMLB)
				{
					SetDescInfo(0, Manage.Utility.GetStringFormat(913073, Manage.Utility.GetString(901014), Manage.Utility.GetString(901038)), string.Empty);
				}
				else
				{
					SetDescInfo(0, 901014, Manage.Utility.GetString(901038));
				}

				SetGradeIcon("N_RANK_LIVE");
				SetGradeIcon_S("-");
			}
		}
		else
		{
			if (Config.isMLB)
			{
				SetDescInfo(0, Manage.Utility.GetStringFormat(913073, Manage.Utility.GetString(901014), Manage.Utility.GetString(901038)), string.Empty);
			}
			else
			{
				SetDescInfo(0, 901014, Manage.Utility.GetString(901038));
			}

			SetGradeIcon("N_RANK_LIVE");
			SetGradeIcon_S("-");
		}

		// Row 1 depends on the series. Making shows a 0-0-0 record. Any series at or after
		// Wildcard in the enum shows playoff progress. All other series show the current win/loss
		// record.
		if (seasonLobbyInfo.btSeriesType == (byte)SeasonSeries.Making)
		{
			if (Config.isMLB)
			{
				SetDescInfo(1, Manage.Utility.GetStringFormat(913073, Manage.Utility.GetString(901015), GetRankInfo(0, 0, 0)), string.Empty);
			}
			else
			{
				SetDescInfo(1, 901015, GetRankInfo(0, 0, 0));
			}
		}
		else if ((int)SeasonSeries.Wildcard <= seasonLobbyInfo.btSeriesType)
		{
			string strSeasonSeries = Season.App.Utility.GetPostSeasonSeriseTypeNameID((SeasonSeries)seasonLobbyInfo.btSeriesType, Singleton<SeasonManager>.Inst.userTeamLeague);
			
			// btRound is shown one-based, so a btRound of 0 is passed as 1. Non-MLB uses format
			// 901058 and MLB uses 901039; both get the same five arguments.
			string playoffInfo = Manage.Utility.GetStringFormat(Config.isMLB == false ? 901058 : 901039, strSeasonSeries, seasonLobbyInfo.btRound+1, seasonLobbyInfo.btWin, seasonLobbyInfo.btLose, seasonLobbyInfo.btDraw);
			if (Config.isMLB)
			{
				SetDescInfo(1, Manage.Utility.GetStringFormat(913073, Manage.Utility.GetString(901015), playoffInfo), string.Empty);
			}
			else
			{
				SetDescInfo(1, 901015, playoffInfo);
			}
		}
		else
		{
			if (Config.isMLB)
			{
				SetDescInfo(1, Manage.Utility.GetStringFormat(913073, Manage.Utility.GetString(901015), GetRankInfo(seasonLobbyInfo.btWin, seasonLobbyInfo.btLose, seasonLobbyInfo.btDraw)), string.Empty);
			}
			else
			{
				SetDescInfo(1, 901015, GetRankInfo(seasonLobbyInfo.btWin, seasonLobbyInfo.btLose, seasonLobbyInfo.btDraw));
			}
		}

		// Season mode never fills row 2, so that row stays hidden from Init.
		SetEvnetInfo(seasonLobbyInfo.isEvent == 1);
	}
	void SetTurnVersusMode(TurnVersusLobbyInfo info)
	{
		SetTitle(901005);

		// The grade is looked up by active point. When no grade matches, the main icon is empty,
		// the small icon is "-" and the grade name is empty.
		TurnVersusActivePointGrade turnVersusActivePointGrade = TurnVersusActivePointGradeTBL.GetDataByPoint(info.nActivePoint);
		SetGradeIcon(turnVersusActivePointGrade == null ? string.Empty : turnVersusActivePointGrade.MainGradeIcon);
		SetGradeIcon_S(turnVersusActivePointGrade == null ? "-" : turnVersusActivePointGrade.SubGradeIcon);
		string gradeName = turnVersusActivePointGrade == null ? string.Empty : Manage.Utility.GetString(turnVersusActivePointGrade.GradeName);
		if (Config.isMLB)
		{
			SetDescInfo(0, Manage.Utility.GetStringFormat(913073, Manage.Utility.GetString(901009), info.btTurnCount.ToString()), string.Empty);
		}
		else
		{
			SetDescInfo(0, 901009, info.btTurnCount.ToString());
		}
		if (Config.isMLB)
		{
			SetDescInfo(1, Manage.Utility.GetStringFormat(913073, Manage.Utility.GetString(901010), gradeName), string.Empty);
		}
		else
		{
			SetDescInfo(1, 901010, gradeName);
		}
		// Row 2 is activated with empty text rather than left hidden.
		SetDescInfo(2, string.Empty, string.Empty);
		SetEvnetInfo(info.isEvent == 1);
	}
	void SetVersusSimul(VersusLobbyInfo info)
	{
		SetTitle(901006);

		int nPoint = info.nSimulRankPoint;
		// Rows 0 and 1 and the rank icon are filled only when the table has an entry for this
		// point value. Row 2 is filled either way.
		VersusUserGroupPointData data = VersusUserGroupPointTBL.GetData(Versus.eModeType.Simulation, nPoint);
		if (data != null)
		{
			uiRankGradeIcon.Apply(data);
			UIUtil.SetActive(label_DescTitle[0], true);
			UIUtil.SetLabel(label_DescTitle[0], 913043);
			// Row 0's value label shows 913044 only while a match of this same mode type is in
			// progress; otherwise it is hidden.
			bool playing = info.isPlaying == true && info.modeType == Versus.eModeType.Simulation;
			UIUtil.SetActive(label_Desc[0], playing);
			UIUtil.SetLabel(label_Desc[0], playing ? Manage.Utility.GetString(913044) : string.Empty);
			// A ranking of 0 or less shows the fallback string 901067 instead of a formatted rank.
			if (0 < info.simulRanking)
			{
				if (Config.isMLB)
				{
					SetDescInfo(1, Manage.Utility.GetStringFormat(913073, Manage.Utility.GetString(901016), Manage.Utility.GetStringFormat(913050, info.simulRanking)), string.Empty);
				}
				else
				{
					SetDescInfo(1, 901016, Manage.Utility.GetStringFormat(913050, info.simulRanking));
				}
			}
			else
			{
				if (Config.isMLB)
				{
					SetDescInfo(1, Manage.Utility.GetStringFormat(913073, Manage.Utility.GetString(901016), Manage.Utility.GetString(901067)), string.Empty);
				}
				else
				{
					SetDescInfo(1, 901016, Manage.Utility.GetString(901067));
				}
			}
		}
		
		if (Config.isMLB)
		{
			// Row 2 uses format 913074 under MLB, not the 913073 used by the other rows. The point
			// value is passed through GetMoneyText before formatting.
			SetDescInfo(2, Manage.Utility.GetStringFormat(913074, Manage.Utility.GetString(901017), Manage.Utility.GetStringFormat(913051, Manage.Utility.GetMoneyText(nPoint))), string.Empty);
		}
		else
		{
			SetDescInfo(2, 901017, Manage.Utility.GetStringFormat(913051, Manage.Utility.GetMoneyText(nPoint)));
		}

		SetEvnetInfo(info.isSimulEvent == 1);
	}
	/// <summary>
	/// Same layout as SetVersusSimul, but it reads the Action point, ranking and event flag, and
	/// labels row 0 with 913042.
	/// </summary>
	void SetVersusAction(VersusLobbyInfo info)
	{
		SetTitle(901006);

		int nPoint = info.nActionRankPoint;
		VersusUserGroupPointData data = VersusUserGroupPointTBL.GetData(Versus.eModeType.Action, nPoint);
		if (data != null)
		{
			uiRankGradeIcon.Apply(data);
			UIUtil.SetActive(label_DescTitle[0], true);
			UIUtil.SetLabel(label_DescTitle[0], 913042);
			bool playing = info.isPlaying == true && info.modeType == Versus.eModeType.Action;
			UIUtil.SetActive(label_Desc[0], playing);
			UIUtil.SetLabel(label_Desc[0], playing ? Manage.Utility.GetString(913044) : string.Empty);
			if (0 < info.actionRanking)
			{
				if (Config.isMLB)
				{
					SetDescInfo(1, Manage.Utility.GetStringFormat(913073, Manage.Utility.GetString(901016), Manage.Utility.GetStringFormat(913050, info.actionRanking)), string.Empty);
				}
				else
				{
					SetDescInfo(1, 901016, Manage.Utility.GetStringFormat(913050, info.actionRanking));
				}
			}
			else
			{
				if (Config.isMLB)
				{
					SetDescInfo(1, Manage.Utility.GetStringFormat(913073, Manage.Utility.GetString(901016), Manage.Utility.GetString(901067)), string.Empty);
				}
				else
				{
					SetDescInfo(1, 901016, Manage.Utility.GetString(901067));
				}
			}
		}
		
		if (Config.isMLB)
		{
			SetDescInfo(2, Manage.Utility.GetStringFormat(913074, Manage.Utility.GetString(901017), Manage.Utility.GetStringFormat(913051, Manage.Utility.GetMoneyText(nPoint))), string.Empty);
		}
		else
		{
			SetDescInfo(2, 901017, Manage.Utility.GetStringFormat(913051, Manage.Utility.GetMoneyText(nPoint)));
		}
		SetEvnetInfo(info.isActionEvent == 1);
	}
	/// <summary>
	/// GameModeSelectUI skips this card under MLB, and this routine always uses the separate
	/// title/value form.
	/// </summary>
	void SetHomerunMode(HomerunLobbyInfo info)
	{
		SetTitle( 901008 );

		SetGradeIcon( "-" );
		SetGradeIcon_S( "-" );
		ActiveHomerunModeIcon( true );

		// Row 0 is shown empty. Rank goes in row 1 (0 or less shows 901067) and points go in row
		// 2.
		SetDescInfo(0, string.Empty, string.Empty);

		if( 0 < info.nRank )
		{
			SetDescInfo( 1, 901016, Manage.Utility.GetStringFormat( 913050, info.nRank ) );
		}
		else
		{
			SetDescInfo( 1, 901016, Manage.Utility.GetString( 901067 ) );
		}

		SetDescInfo( 2, 901017, Manage.Utility.GetStringFormat( 913051, Manage.Utility.GetMoneyText( info.nPoint ) ) );
		
		SetEvnetInfo( info.isEvent == 1 );
	}

	void SetTitle( int stringID )
	{
		UIUtil.SetLabel( label_Title, stringID );
	}
	void SetGradeIcon( string gradeIconName )
	{
		Manage.Utility.SetGradeEmblemAtlas(sprite_GradeIcon, gradeIconName, UnitEnum.IconSize.IconSize_64);
	}
	void SetGradeIcon_S( string gradeIconName )
	{
		// The small grade sprite is re-activated on every call, even when the name is "-".
		UIUtil.SetSprite( sprite_GradeIcon_S, gradeIconName );
		UIUtil.SetActive( sprite_GradeIcon_S, true );
	}
	void SetDescInfo( int index, int descTitleID, string desc )
	{
		// Resolves the title string ID, then delegates to the string overload.
		SetDescInfo( index, Manage.Utility.GetString(descTitleID), desc );
	}
	/// <summary>
	/// Shows both labels of one row; index must be 0 to 2. An empty string still leaves the label
	/// active.
	/// </summary>
	void SetDescInfo( int index, string title, string desc )
	{
		// 타이틀
		UIUtil.SetActive(label_DescTitle[index], true);
		UIUtil.SetLabel(label_DescTitle[index], title);

		// 정보
		UIUtil.SetActive(label_Desc[index], true);
		UIUtil.SetLabel(label_Desc[index], desc);
	}
	void SetEvnetInfo( bool isActive )
	{
		UIUtil.SetActive( go_EventGroup, isActive );
	}
	void ActiveHomerunModeIcon( bool isActive )
	{
		UIUtil.SetActive( sprite_HomerunIcon, isActive );
	}
	
	/// <summary>
	/// Uses only the largest nonzero unit. For example, days 0 and hours 5 gives format 901020 with
	/// 5. Under one minute it returns the literal "1".
	/// </summary>
	string GetExpireTime( ExpireTimer timer )
	{
		string expireTime = string.Empty;
		
		if( 0 < timer.days )
		{
			expireTime = Manage.Utility.GetStringFormat( 901019, timer.days );
		}
		else if( 0 < timer.hours )
		{
			expireTime = Manage.Utility.GetStringFormat( 901020, timer.hours );
		}
		else if( 0 < timer.minutes )
		{
			expireTime = Manage.Utility.GetStringFormat( 901021, timer.minutes );
		}
		else
		{
			expireTime = "1";
		}
		
		return expireTime;
	}

	/// <summary>
	/// MLB drops the draw count. For win 5, lose 3, draw 1, non-MLB formats 901022 with (5, 3, 1)
	/// and MLB formats 901023 with (5, 3).
	/// </summary>
	string GetRankInfo( int win, int lose, int draw )
	{
		string rankInfo = string.Empty;
		if( Config.isMLB == false )
		{
			rankInfo = Manage.Utility.GetStringFormat( 901022, win, lose, draw ); 
		}
		else
		{
			rankInfo = Manage.Utility.GetStringFormat( 901023, win, lose ); 
		}
		
		return rankInfo;
	}
	
		
	void RefreshUIByMouseClickEvent(bool isPress)
	{
		// A pressed card uses sprite PATTERN_003 and a released card uses PATTERN_002.
		UIUtil.SetSprite(sprite_Background, string.Format("PATTERN_00{0}", isPress ? 3 : 2));
		label_Title.color = isPress ? CustomColor.Color_07 : CustomColor.Color_08;
		
		// index is post-incremented after each value label, stepping through rows 0, 1 and 2. When
		// pressed, every label turns Color_07.
		int index = 0;

		label_DescTitle[index].color	= isPress ? CustomColor.Color_07 : CustomColor.Color_10;
		// Only row 0's released value color depends on isVersus: Color_17 for versus cards,
		// Color_19 otherwise.
		label_Desc[index++].color		= isPress ? CustomColor.Color_07 : ( isVersus ? CustomColor.Color_17 : CustomColor.Color_19 );
		
		label_DescTitle[index].color	= isPress ? CustomColor.Color_07 : CustomColor.Color_10;
		label_Desc[index++].color		= isPress ? CustomColor.Color_07 : CustomColor.Color_19;

		label_DescTitle[index].color	= isPress ? CustomColor.Color_07 : CustomColor.Color_10;
		label_Desc[index++].color		= isPress ? CustomColor.Color_07 : CustomColor.Color_19;
	}
		
	public void OnPress()
	{
		RefreshUIByMouseClickEvent(true);
	}
	public void OnRelease()
	{
		RefreshUIByMouseClickEvent(false);
	}

	/// <summary>
	/// Each handler reports a fixed type and ignores btnType, so the inspector wiring decides which
	/// mode a card opens.
	/// </summary>
	public void OnSeason()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		onClickAction(GameModeSelectUI.BTN.Season, null);
	}
	public void OnVersusSimul()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		onClickAction(GameModeSelectUI.BTN.VersusSimul, null);
	}
	public void OnVersusAction()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		onClickAction(GameModeSelectUI.BTN.VersusAction, null);
	}
	public void OnTurnVersus()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		onClickAction(GameModeSelectUI.BTN.TurnVersus, null);
	}
	public void OnHomerun()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		onClickAction(GameModeSelectUI.BTN.Homerun, null);
	}
}
