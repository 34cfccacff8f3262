/*
 * Shows a rank grade emblem, a mark, an optional top-rank number and a grade name for a versus
 * mode. Apply with a point sets or keeps the mode, and for VsAction or VsSimul looks up the grade
 * row for that point and mode in VersusUserGroupPointTBL, then renders it through Apply(pointData,
 * rank). That overload also overwrites modeType from the row it is given, so a later Apply(point)
 * uses the row's mode. A null row hides all four widgets.
 */
using UnityEngine;

[System.Serializable]
public class RankGradeIconUI
{
	/// <summary>
	/// Versus values map to Versus.eModeType through GetVsModeType and back through
	/// GetGameModeType.
	/// </summary>
	public enum	GameModeType
	{
		VsAction,
		VsSimul,
		Season,
	}

	/// <summary>
	/// isVersus and isSeason never both hold, so Apply(point, rank) runs at most one branch.
	/// </summary>
	private bool	isVersus
	{
		get
		{
			switch ( modeType )
			{
			case GameModeType.VsAction:
			case GameModeType.VsSimul:
				return true;
			}

			return false;
		}
	}
	private bool	isSeason
	{
		get
		{
			switch ( modeType )
			{
			case GameModeType.Season:
				return true;
			}

			return false;
		}
	}

	[SerializeField]
	private GameModeType	modeType;
	[SerializeField]
	private UISprite		sprite_Icon;
	[SerializeField]
	private UISprite		spriet_Mark;
	[SerializeField]
	private UILabel			label_TopRank;
	[SerializeField]
	private UILabel			label_Name;

#region	interactive functions
	/// <summary>
	/// The mode is stored before dispatch because Apply(point, rank) picks its branch from
	/// modeType.
	/// </summary>
	public void		Apply( GameModeType type, int point, int rank = 0 )
	{
		SetGameModeType( type );
		Apply( point, rank );
	}
	public void		Apply( int point, int rank = 0 )
	{
		if ( isVersus )		SetVersusMode( point, rank );
		if ( isSeason )		SetSeasonMode( point );
	}

	/// <summary>
	/// The default rank of 0 fails the 0 &lt; rank test, so no top-rank number is shown. Example:
	/// isTopRank true, topCutRank 100, rank 37 shows 37; rank 150 leaves the label empty.
	/// </summary>
	public void		Apply( VersusUserGroupPointData pointData, int rank = 0 )
	{
		if ( null != pointData )
		{
			SetActive( true );

			modeType	= GetGameModeType( pointData.modeType );

			// When the emblem atlas cannot be set, only the icon is hidden after SetActive(true).
			// The mark's result is ignored.
			if ( false == Manage.Utility.SetGradeEmblemAtlas( sprite_Icon, pointData.classIcon, UnitEnum.IconSize.IconSize_64 ) )
			{
				UIUtil.SetActive( sprite_Icon, false );
			}

			sprite_Icon.MakePixelPerfect();

			Manage.Utility.SetGradeEmblemAtlas( spriet_Mark, pointData.classMark_S, UnitEnum.IconSize.IconSize_64 );
			spriet_Mark.MakePixelPerfect();

			if ( true == pointData.isTopRank && rank <= pointData.topCutRank && 0 < rank )
			{
				UIUtil.SetLabel( label_TopRank, rank, null );
			}
			else
			{
				UIUtil.SetLabel( label_TopRank, string.Empty, null );
			}

			UIUtil.SetLabel( label_Name, pointData.classNameStringID, null );
		}
		else
		{
			SetActive( false );
		}
	}

	public void		SetActive( bool bActive )
	{
		UIUtil.SetActive( sprite_Icon, bActive );
		UIUtil.SetActive( spriet_Mark, bActive );
		UIUtil.SetActive( label_TopRank, bActive );
		UIUtil.SetActive( label_Name, bActive );
	}

	public void		SetGameModeType( GameModeType type )
	{
		modeType = type;
	}
#endregion

#region logic functions
	/// <summary>
	/// A point outside every row yields null, which Apply turns into hidden widgets.
	/// </summary>
	private void	SetVersusMode( int rankPoint, int rank = 0 )
	{
		Versus.eModeType			vsModeType = GetVsModeType();
		VersusUserGroupPointData	groupData = VersusUserGroupPointTBL.GetData( vsModeType, rankPoint );

		Apply( groupData, rank );
	}

	private Versus.eModeType		GetVsModeType()
	{
		switch ( modeType )
		{
		case GameModeType.VsAction:		return Versus.eModeType.Action;
		case GameModeType.VsSimul:		return Versus.eModeType.Simulation;
		}
		// Season has no versus equivalent and yields Max.
		return Versus.eModeType.Max;
	}

	private GameModeType			GetGameModeType( Versus.eModeType type )
	{
		switch ( type )
		{
		case Versus.eModeType.Action:		return GameModeType.VsAction;
		case Versus.eModeType.Simulation:	return GameModeType.VsSimul;
		}
		// Any mode other than Action or Simulation falls back to VsAction.
		return GameModeType.VsAction;
	}

	private void	SetSeasonMode( int point )
	{}
#endregion
}
