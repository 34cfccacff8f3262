/*
 * Detail panel for one versus mode. Init must run first: it wires the nested widgets, hides the
 * roster box and writes fixed labels. Apply stores the VersusInfo as curInfo and fans it out to
 * serializable sub-views: match counts, the rank icons for the previous, current and next class,
 * rank info, the point gauge, inning toggles and the roster button. Button handlers either raise
 * onInningRule, onRosterChange or onHistory, or open dialogs and load a scene that read curInfo.
 * So they depend on Apply having run.
 */
using UnityEngine;


public class VersusModeDetailInfoUI : UIBase , IVersusMode
{
	public VersusInfo curInfo { get; private set; }
	public bool	isValidInfo
	{
		get
		{
			// True once Apply has received a non-null VersusInfo.
			return ( null == curInfo )? false : true;
		}
	}

	[SerializeField]
	private UILabel	label_ModeName;
	[SerializeField]
	private UIButton	button_Roster;
	[SerializeField]
	private RosterSelectBoxUI	uiRosterSelectBox;
	public MatchCountRecordsUI	uiMathCount;
	public RankGradeIconUI		uiCurrRankGrade;
	public RankGradeIconUI		uiPrevRankGrade;
	public RankGradeIconUI		uiNextRankGrade;
	public RankInfo				uiRankInfo;
	public InningRuleUI			uiInningRule;
	public PointGaugeUI			uiPointGauge;

	/// <summary>
	/// Receives the rule and inning type; the fullcount button sends FullCount with Inning9.
	/// </summary>
	public System.Action<Match.GameRule, Versus.eInningType>	onInningRule;
	/// <summary>
	/// Receives this panel rather than the chosen roster number.
	/// </summary>
	public System.Action<IVersusMode>	onRosterChange;
	public System.Action	onHistory;

#region interfaces
	/// <summary>
	/// uiPointGauge.Init must come before SetRange, because Init creates the gaugeValue that
	/// SetRange writes into. The range 0.11 to 0.89 maps gauge fractions 0 to 1 onto that part of
	/// the sprite fill.
	/// </summary>
	public override void Init()
	{
		base.Init();

		if ( null != uiInningRule )
		{
			uiInningRule.Init();
		}

		if ( null != uiPointGauge )
		{
			uiPointGauge.Init();
			uiPointGauge.SetRange( 0.11f, 0.89f );
		}

		if ( null != uiRosterSelectBox )
		{
			uiRosterSelectBox.Init();
			uiRosterSelectBox.onSelectRoster = OnClickRosterChange;
			uiRosterSelectBox.SetActive( false );
		}

		SetStaticUI();
	}
#endregion

	private void	SetStaticUI()
	{
		// Labels are found by child name under this transform and filled from string IDs.
		UIUtil.SetLabel( transform, "Label_InningDesc", 913046, null );
		UIUtil.SetLabel( transform, "Label_Inn1Title", 913047, null );
		UIUtil.SetLabel( transform, "Label_Inn4Title", 913048, null );
		UIUtil.SetLabel( transform, "Label_Inn9Title", 913049, null );
		UIUtil.SetLabel( transform, "Label_FullcountTitle", 912016, null );
	}

#region public functions
	/// <summary>
	/// A null argument is ignored, so the previous curInfo stays shown. curInfo is set first
	/// because SetRosterSelectBox reads curInfo.playRoster, and the last step closes the roster
	/// box.
	/// </summary>
	public void		Apply( VersusInfo vsInfo )
	{
		if ( null == vsInfo )	return;

		curInfo = vsInfo;

		SetModeName( vsInfo );
		SetMatchCount( vsInfo );
		SetRankGrade( vsInfo );
		SetRankInfo( vsInfo );
		SetPointGauge( vsInfo );
		SetInningToggle( vsInfo );
		SetRoster( vsInfo.playRoster );
		SetRosterSelectBox( false );
	}

	private void	SetModeName( VersusInfo vsInfo )
	{
		// Only Action and Simulation set a name; other modes leave the label unchanged.
		switch ( vsInfo.modeType )
		{
		case Versus.eModeType.Action:
			UIUtil.SetLabel( label_ModeName, 912013, null );
			break;

		case Versus.eModeType.Simulation:
			UIUtil.SetLabel( label_ModeName, 912012, null );
			break;
		}
	}

	private void	SetMatchCount( VersusInfo vsInfo )
	{
		if ( null != uiMathCount )
		{
			uiMathCount.Apply( vsInfo );
		}
	}

	/// <summary>
	/// Shows the current class row with the user's rank, then its neighbours by classID minus and
	/// plus one, both with rank 0 so no top-rank number appears. Example: classID 1 gives
	/// prevClassID 0, so prevData is null and the previous icon is hidden; classID 5 looks up 4 and
	/// 6.
	/// </summary>
	private void	SetRankGrade( VersusInfo vsInfo )
	{
		VersusUserGroupPointData	nowData = VersusUserGroupPointTBL.GetData( vsInfo.modeType, vsInfo.nowRankPoint );

		if ( null != uiCurrRankGrade )
		{
			uiCurrRankGrade.Apply( nowData, vsInfo.nowRank );
		}

		int	prevClassID = nowData.classID - 1;
		VersusUserGroupPointData	prevData = ( 0 >= prevClassID )? null : VersusUserGroupPointTBL.GetDataByClassID( vsInfo.modeType, prevClassID );
		if ( null != uiPrevRankGrade )
		{
			uiPrevRankGrade.Apply( prevData, 0 );
		}

		int	nextClassID = nowData.classID + 1;
		// A missing next row hides that icon through Apply(null).
		VersusUserGroupPointData	nextData = VersusUserGroupPointTBL.GetDataByClassID( vsInfo.modeType, nextClassID );
		uiNextRankGrade.Apply( nextData, 0 );
	}

	private void	SetRankInfo( VersusInfo vsInfo )
	{
		if ( null != uiRankInfo )
		{
			uiRankInfo.Apply( vsInfo.rateInfo );
		}
	}

	private void	SetPointGauge( VersusInfo vsInfo )
	{
		if ( null != uiPointGauge )
		{
			uiPointGauge.Apply( vsInfo );
		}
	}

	public void		SetInningToggle( VersusInfo vsInfo )
	{
		if ( null != uiInningRule )
		{
			uiInningRule.Apply( vsInfo );
		}
	}

	/// <summary>
	/// The selection box is synced to curInfo.playRoster before it is shown.
	/// </summary>
	public void		OnClickRosterBoxOpen()
	{
		AppSound.PlayUISound( UIEffectSound.MenuSelect, true );

		if ( null != uiRosterSelectBox )
		{
			SetRosterSelectBox( true );
		}
	}

	/// <summary>
	/// Opens the lineup box for the current mode and roster; its change-lineup action asks for
	/// confirmation through OnClickChangeLineup.
	/// </summary>
	public void		OnClickLineupView()
	{
		AppSound.PlayUISound( UIEffectSound.Ok, true );

		VersusLineupViewBoxUI	uiBox = VersusLineupViewBoxUI.Open( curInfo.modeType, curInfo.playRoster );

		if ( null != uiBox )
		{
			uiBox.onChangeLineup = OnClickChangeLineup;
		}
	}

	private void	OnClickChangeLineup()
	{
		AppSound.PlayUISound( UIEffectSound.Ok, true );

		MessageBoxUI.Open( MsgType.OkCancel, OnChangeLineup, NotiType.Alert, 912097, 912098 );
	}

	/// <summary>
	/// Only Ok acts: it shows the waiting UI and loads the team scene with 1 when playRoster is 1,
	/// otherwise 2. Cancel does nothing.
	/// </summary>
	private void	OnChangeLineup( MsgID id )
	{
		if ( id == MsgID.Ok )
		{
			WaitingUI.Active( true );

			VersusManager	versusMgr = Singleton<VersusManager>.Inst;
			if ( null != versusMgr )
			{
				AppScene.Load( SceneType.TeamManageScene, ( 1 == curInfo.playRoster )? 1 : 2 );
			}
		}
	}

	public void		OnClickHistory()
	{
		AppSound.PlayUISound( UIEffectSound.Ok, true );

		if ( null != onHistory )
		{
			onHistory();
		}
	}

	/// <summary>
	/// The four rule buttons only raise onInningRule; none of them changes curInfo or the toggles
	/// here.
	/// </summary>
	public void		OnClick_ChangeRule_Inn1()
	{
		if ( null != onInningRule )
		{
			onInningRule( Match.GameRule.Normal, Versus.eInningType.Inning1 );
		}
	}

	public void		OnClick_ChangeRule_Inn4()
	{
		if ( null != onInningRule )
		{
			onInningRule( Match.GameRule.Normal, Versus.eInningType.Inning4 );
		}
	}

	public void		OnClick_ChangeRule_Inn9()
	{
		if ( null != onInningRule )
		{
			onInningRule( Match.GameRule.Normal, Versus.eInningType.Inning9 );
		}
	}

	public void		OnClick_ChangeRule_Fullcount()
	{
		if ( null != onInningRule )
		{
			onInningRule( Match.GameRule.FullCount, Versus.eInningType.Inning9 );
		}
	}

	/// <summary>
	/// Roster 1 shows A; any other value, including 0, shows B.
	/// </summary>
	public void		SetRoster( int roster )
	{
		string	strRoster = string.Empty;
		if ( 1 == roster )
		{
			strRoster = "A";
		}
		else
		{
			strRoster = "B";
		}

		UIUtil.SetButton( button_Roster, true, Manage.Utility.GetStringFormat( 912017, strRoster ), null );
	}

	private void	SetRosterSelectBox( bool bActive )
	{
		// The current roster is applied before the box is shown or hidden, so reopening reflects
		// the active roster.
		uiRosterSelectBox.Apply( curInfo.playRoster );
		uiRosterSelectBox.SetActive( bActive );
	}

	/// <summary>
	/// The box closes on any pick, but picking the roster already in use returns without raising
	/// onRosterChange.
	/// </summary>
	private void	OnClickRosterChange( int roster )
	{
		if ( null != uiRosterSelectBox )
		{
			uiRosterSelectBox.SetActive( false );
		}

		if ( curInfo.playRoster == roster )
		{
			return;
		}

		if ( null != onRosterChange )
		{
			onRosterChange( this );
		}
	}
#endregion

#region test
	/// <summary>
	/// While testing is set and curInfo exists, Update writes value into
	/// rateInfo.currSeasonCurrPoint and refreshes the grade icons, rank info and gauge whenever
	/// value differs from nowRankPoint.
	/// </summary>
	public bool testing = false;
	public uint value	= 5555;
	void Update()
	{
		if ( false == testing ) return;

		if ( null == curInfo )	return;

		if ( value == curInfo.nowRankPoint )	return;

		curInfo.rateInfo.currSeasonCurrPoint = (int)value;
		SetRankGrade( curInfo );
		SetRankInfo( curInfo );
		SetPointGauge( curInfo );
	}
#endregion
#region sub classes
	/// <summary>
	/// Circular point gauge with a degrade arrow and an upgrade arrow. minValue and maxValue bound
	/// the sprite fill. gaugeValue turns a point into a fraction after SetPoint has received the
	/// grade's pointMin, DegradePoint, UpgradePoint and pointMax.
	/// </summary>
	[System.Serializable]
	public class PointGaugeUI
	{
		public UISprite		sprite_Gauge;
		public UILabel		label_Grade;
		public UILabel		label_Degrade;
		public UILabel		label_DegradePoint;
		public UILabel		label_Upgrade;
		public UILabel		label_UpgradePoint;
		public GameObject	goRootArrowDown;
		public GameObject	goRootArrowUp;

		public float		maxValue;
		public float		minValue;


		public PointGaugeValue	gaugeValue;

	#region interfaces
		public void	Init()
		{
			UIUtil.SetLabel( label_Degrade, 912034, null );
			UIUtil.SetLabel( label_Upgrade, 912033, null );
		
			gaugeValue = new PointGaugeValue();
		}
	#endregion
		public void		Apply( VersusInfo vsInfo )
		{
			SetGaugeEx( vsInfo );
		}

		/// <summary>
		/// Needs Init first; the 0.18 and 0.82 values go to gaugeValue whatever min and max are.
		/// </summary>
		public void		SetRange( float min, float max )
		{
			minValue = min;
			maxValue = max;

			gaugeValue.SetValueA( 0.18f );
			gaugeValue.SetValueB( 0.82f );
		}

	#region logic functions
		/// <summary>
		/// Linear mapping of nowRankPoint within the grade. Example: pointMin 1000, pointMax 2000,
		/// now 1250 gives 0.25, and with range 0.11 to 0.89 a fill of 0.25 * 0.78 + 0.11 = 0.305.
		/// </summary>
		private void	SetGauge( VersusInfo vsInfo )
		{
			VersusUserGroupPointData	grade = VersusUserGroupPointTBL.GetData( vsInfo.modeType, vsInfo.nowRankPoint );
			if ( null != grade )
			{
				float	amount = ( grade.pointMax - grade.pointMin );
				float	nowAmt = ( vsInfo.nowRankPoint - grade.pointMin );
				float	amt = ( nowAmt / amount );
				float	rst = Normalize( amt );

				if ( null != sprite_Gauge )
				{
					sprite_Gauge.fillAmount = rst;
				}
			}
		}

		private void	SetArrowDown( VersusInfo vsInfo )
		{
			VersusUserGroupPointData	grade = VersusUserGroupPointTBL.GetData( vsInfo.modeType, vsInfo.nowRankPoint );
			if ( null != grade )
			{
				float	amount = ( grade.pointMax - grade.pointMin );
				float	amt = ( grade.DegradePoint - grade.pointMin ) / amount;
				float	rot = NormalizeAngle( amt );
				goRootArrowDown.transform.localRotation = Quaternion.Euler( new Vector3( 0, 0, rot ) );
				// The down arrow is shown only when DegradePoint lies above pointMin.
				UIUtil.SetActive( goRootArrowDown, ( 0 < amt ) );
				UIUtil.SetActive( label_Degrade, ( 0 < amt ) );
			}
		}

		private void	SetArrowUp( VersusInfo vsInfo )
		{
			VersusUserGroupPointData	grade = VersusUserGroupPointTBL.GetData( vsInfo.modeType, vsInfo.nowRankPoint );
			if ( null != grade )
			{
				float	amount = ( grade.pointMax - grade.pointMin );
				float	amt = ( grade.UpgradePoint - grade.pointMin ) / amount;
				float	rot = NormalizeAngle( amt );
				goRootArrowUp.transform.localRotation = Quaternion.Euler( new Vector3( 0, 0, rot ) );
				// The up arrow is hidden when UpgradePoint equals pointMax.
				UIUtil.SetActive( goRootArrowUp, ( grade.UpgradePoint != grade.pointMax ) );
				UIUtil.SetActive( label_Upgrade, ( grade.UpgradePoint != grade.pointMax ) );
			}
		}

		/// <summary>
		/// Used by Apply. Fill and both arrow angles come from gaugeValue.GetValue, and each arrow
		/// with its labels is hidden when gaugeValue flags that point as none.
		/// </summary>
		private void	SetGaugeEx( VersusInfo vsInfo )
		{
			VersusUserGroupPointData	grade = VersusUserGroupPointTBL.GetData( vsInfo.modeType, vsInfo.nowRankPoint );
			if ( null != grade )
			{
				gaugeValue.SetPoint( grade.pointMin, grade.DegradePoint, grade.UpgradePoint, grade.pointMax );

				if ( null != sprite_Gauge )
				{
					sprite_Gauge.fillAmount	= Normalize( gaugeValue.GetValue( vsInfo.nowRankPoint ) );
				}

				UIUtil.SetLabel( label_Grade, grade.classNameStringID, null );

				float	degradeRot = NormalizeAngle( gaugeValue.GetValue( grade.DegradePoint ) );
				goRootArrowDown.transform.localRotation = Quaternion.Euler( new Vector3( 0, 0, degradeRot ) );
				UIUtil.SetActive( goRootArrowDown, ( false == gaugeValue.point_a_none ) );
				UIUtil.SetActive( label_Degrade, ( false == gaugeValue.point_a_none ) );
				UIUtil.SetLabel( label_Degrade, Manage.Utility.GetString( 913075 ), null );
				UIUtil.SetActive( label_DegradePoint, ( false == gaugeValue.point_a_none ) );
				UIUtil.SetLabel( label_DegradePoint, Manage.Utility.GetStringFormat( 913051, grade.DegradePoint ), null );

				float	upgradeRot = NormalizeAngle( gaugeValue.GetValue( grade.UpgradePoint ) );
				goRootArrowUp.transform.localRotation = Quaternion.Euler( new Vector3( 0, 0, upgradeRot ) );
				UIUtil.SetActive( goRootArrowUp, ( false == gaugeValue.point_b_none ) );
				UIUtil.SetActive( label_Upgrade, ( false == gaugeValue.point_b_none ) );
				UIUtil.SetLabel( label_Upgrade, Manage.Utility.GetString( 913076 ), null );
				UIUtil.SetActive( label_UpgradePoint, ( false == gaugeValue.point_b_none ) );
				UIUtil.SetLabel( label_UpgradePoint, Manage.Utility.GetStringFormat( 913051, grade.UpgradePoint ), null );
			}
		}

		private float	Normalize( float curValue )
		{
			// Example: with min 0.11 and max 0.89, input 0 gives 0.11 and input 1 gives 0.89.
			return ( curValue * ( maxValue - minValue ) + minValue );
		}

		private float	NormalizeAngle( float curValue )
		{
			// Converts a fraction to a z rotation measured from 180 degrees. With 0.11 to 0.89,
			// amt0 is 39.6 and amt1 is 320.4, so 0 gives 140.4, 0.5 gives 0 and 1 gives -140.4.
			float	amt0 = ( 360f * minValue );
			float	amt1 = ( 360f * maxValue );
			return 180f - ( curValue * ( amt1 - amt0 ) + amt0 );
		}

		private Quaternion	GetRoate( float value )
		{
			return Quaternion.Euler( new Vector3( 0, 0, value ) );
		}

		/// <summary>
		/// Drives the fill and one arrow from the same fraction.
		/// </summary>
		private void	Calc( GameObject goRoot, float value )
		{
			float	amt = Normalize( value );
			float	rotValue = NormalizeAngle( value );
			
			sprite_Gauge.fillAmount	= amt;
			goRoot.transform.localRotation = Quaternion.Euler( new Vector3( 0, 0, rotValue ) );
		}
		#endregion
	}

	/// <summary>
	/// Action mode shows the inning toggles; every other mode shows the simulation description
	/// group instead.
	/// </summary>
	[System.Serializable]
	public class InningRuleUI
	{
		public GameObject	goActionGroup;
		public UIToggle[]	toggle_Innings;		// (0: 1Inning), (1: 4Inning), (2: 9Inning), (3: Fullcount)

		public GameObject	goSimulGroup;
		public UILabel		label_SimulDesc;

	#region interfaces
		public void	Init()
		{
			UIUtil.SetLabel( label_SimulDesc, 912014, null );
		}
	#endregion
		public void Apply( VersusInfo vsInfo )
		{
			bool	bApplyAction = ( Versus.eModeType.Action == vsInfo.modeType );

			UIUtil.SetActive( goActionGroup, bApplyAction );
			UIUtil.SetActive( goSimulGroup, !bApplyAction );

			if ( null != toggle_Innings )
			{
				// Needs at least four toggles in the order noted above. The fullcount toggle is on
				// for FullCount whatever the inning type.
				if ( true == bApplyAction )
				{
					int	index = 0;
					toggle_Innings[index++].Set( ( Match.GameRule.Normal == vsInfo.setInfo.ruleType && Versus.eInningType.Inning1 == vsInfo.setInfo.inningType ), true );
					toggle_Innings[index++].Set( ( Match.GameRule.Normal == vsInfo.setInfo.ruleType && Versus.eInningType.Inning4 == vsInfo.setInfo.inningType ), true );
					toggle_Innings[index++].Set( ( Match.GameRule.Normal == vsInfo.setInfo.ruleType && Versus.eInningType.Inning9 == vsInfo.setInfo.inningType ), true );
					toggle_Innings[index++].Set( ( Match.GameRule.FullCount == vsInfo.setInfo.ruleType ), true );
				}
			}
		}
	}

	/// <summary>
	/// Apply writes only the current rank and point labels. A rank of 0 or less shows a fixed
	/// string instead of a number.
	/// </summary>
	[System.Serializable]
	public class RankInfo
	{
		public UILabel		label_NowRank;
		public UILabel		label_NowRankPoint;
		public UILabel		label_PrevRank;
		public UILabel		label_PrevRankPoint;
		public UILabel		label_RankUpDownPoint;
		public GameObject	goUpIcon;
		public GameObject	goDownIcon;

		public void	Apply( VersusRateInfo rateInfo )
		{
			if ( null != rateInfo )
			{
				SetRankNo( label_NowRank, rateInfo.currRankUser );
				UIUtil.SetLabel( label_NowRankPoint, Manage.Utility.GetStringFormat( 913051, Manage.Utility.GetMoneyText( rateInfo.currSeasonCurrPoint )), null );
			}
		}

		private void	SetRankNo( UILabel uiLabel, int rankNo )
		{
			string	label = ( 0 >= rankNo )? Manage.Utility.GetString( 913077 ) : Manage.Utility.GetStringFormat( 913050, Manage.Utility.GetMoneyText( rankNo ) );
			UIUtil.SetLabel( uiLabel, label, null );
		}
	}

	/// <summary>
	/// One description and count label pair chosen by countType. Full shows win, draw and lose in
	/// one formatted string; its description is empty because GetDescStringID has no Full case.
	/// </summary>
	[System.Serializable]
	public class MatchCountRecordUI
	{
		public enum CountType
		{
			Win,
			Draw,
			Lose,
			Total,
			Full,
		}

		public CountType	countType;

		public UILabel		label_Desc;
		public UILabel		label_Count;

		public void		Apply( VersusRateInfo rateInfo )
		{
			SetDesc();
			SetCount( rateInfo );
		}

		private void		SetDesc()
		{
			UIUtil.SetLabel( label_Desc, GetDescStringID(), null );
		}

		private void		SetCount( VersusRateInfo rateInfo )
		{
			// A null rateInfo leaves the count label untouched, although the description is still
			// set.
			if ( null != rateInfo )
			{
				switch ( countType )
				{
				case CountType.Win:		UIUtil.SetLabel( label_Count, rateInfo.nWinCount, null );			break;
				case CountType.Draw:	UIUtil.SetLabel( label_Count, rateInfo.nDrawCount, null );			break;
				case CountType.Lose:	UIUtil.SetLabel( label_Count, rateInfo.nLoseCount, null );			break;
				case CountType.Total:	UIUtil.SetLabel( label_Count, rateInfo.nMatchTotalCount, null );	break;
				case CountType.Full:	UIUtil.SetLabel( label_Count, Manage.Utility.GetStringFormat( 912009, rateInfo.nWinCount, rateInfo.nDrawCount, rateInfo.nLoseCount ), null );	break;
				}
			}
		}

		private string		GetDescStringID()
		{
			switch ( countType )
			{
			case CountType.Win:		return Manage.Utility.GetString( 913038 );
			case CountType.Draw:	return Manage.Utility.GetString( 913039 );
			case CountType.Lose:	return Manage.Utility.GetString( 913040 );
			case CountType.Total:	return Manage.Utility.GetString( 913041 );
			}

			return string.Empty;
		}

		public void		SetType( CountType type )
		{
			countType	= type;
		}
	}

	[System.Serializable]
	public class MatchCountRecordsUI
	{
		[SerializeField]
		private MatchCountRecordUI[]	countRecords;

		public void		Apply( VersusInfo vsInfo )
		{
			if ( null != vsInfo )
			{
				Apply( vsInfo.rateInfo );
			}
		}

		public void		Apply( VersusRateInfo rateInfo )
		{
			if ( null != countRecords && 0 < countRecords.Length )
			{
				foreach ( MatchCountRecordUI record in countRecords )
				{
					record.Apply( rateInfo );
				}
			}
		}

		/// <summary>
		/// An index at or past the array length is ignored.
		/// </summary>
		public void		SetType( int index, MatchCountRecordUI.CountType type )
		{
			if ( null == countRecords || countRecords.Length <= 0 )	return;

			if ( index < countRecords.Length )
			{
				countRecords[index].SetType( type );
			}
		}
	}
#endregion
}
