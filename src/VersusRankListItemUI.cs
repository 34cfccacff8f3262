/*
 * Renders one entry of the versus ranking list in one of two modes. The UserRankInfo overload
 * shows a ranked team: its rank number with a rank color, flag, emblem, name and points. The
 * VersusUserGroupPointData overload shows a class: its emblem, name and point range. Each overload
 * switches goRank and goClass to match its mode. Only the rank overload stores userInfo, which
 * OnClickLineupView later passes to the onLineupView callback.
 */
using UnityEngine;
using Manage;

public class VersusRankListItemUI : UIBase
{
	// ************************************************************
	// SerializeField
	// ************************************************************

	[SerializeField]
	private UILabel label_Rank;						// ランク表示
	[SerializeField]
	private UISprite sprite_Rank;					// ランクの背景
	[SerializeField]
	private UISprite sprite_BGUser;						// ユーザー用背景色
	[SerializeField]
	private UISprite sprite_NationalFlag;			// 国旗
	[SerializeField]
	private UISprite sprite_TeamSymbol;				// チームシンボル
	[SerializeField]
	private UILabel label_TeamName;					// チーム名
	[SerializeField]
	private UILabel label_TeamPoint;				// チームポイント

	[SerializeField]
	private UISprite sprite_ClassRank;						// クラスランクの背景
	[SerializeField]
	private UISprite sprite_Class;							// 階級アイコン
	[SerializeField]
	private UISprite sprite_Class_S;						// 階級スモール
	[SerializeField]
	private UILabel label_Class;							// 階級名
	[SerializeField]
	private UILabel label_ClassPoint;						// 階級ポイント
	[SerializeField]
	private GameObject goRank;								// ランクグループ
	[SerializeField]
	private GameObject goClass;								// クラスグループ

	/// <summary>
	/// ラインナップ画面表示用コールバック
	/// </summary>
	public System.Action< int, byte > onLineupView;

	// ************************************************************
	// fields
	// ************************************************************
	public Versus.UserRankInfo userInfo
	{
		get;
		private set;
	}

	// ************************************************************
	// UIBase
	// ************************************************************

	public void Apply( Versus.UserRankInfo info, bool isUser = false )
	{
		// userInfo is stored before the labels are filled. It is the only source for the lineup
		// callback, which does nothing until a rank Apply has run.
		userInfo = info;
		UIUtil.SetActive( goRank, true );
		UIUtil.SetActive( goClass, false );
		SetRank( info );
		SetNation( info );
		SetTeamInfo( info, isUser );
	}

	/// <summary>
	/// ランク設定を行う
	/// </summary>
	/// <param name="info">Info.</param>
	private void SetRank( Versus.UserRankInfo info )
	{
		UIUtil.SetLabel( label_Rank, info.ranking );
		// The rank also picks the background color: ranks 1 to 3 each get their own color, and
		// every other rank uses Color_08.
		UIUtil.SetColor( sprite_Rank, GetColorByRankBG(info.ranking) );
	}

	/// <summary>
	/// 国設定を行う
	/// </summary>
	/// <param name="info">Info.</param>
	private void SetNation( Versus.UserRankInfo info )
	{
		if ( Config.isMLB )
		{
			Manage.Utility.SetNationIcon( sprite_NationalFlag, info.userNational );
		}
		else
		{
			UIUtil.SetSprite( sprite_NationalFlag, "-" );
		}
	}

	/// <summary>
	/// チーム情報を設定を行う
	/// </summary>
	/// <param name="info">Info.</param>
	private void SetTeamInfo( Versus.UserRankInfo info, bool isUser )
	{

		if( isUser )
		{
            // The user highlight is switched both on and off on every call, so a pooled row does
            // not keep the highlight from an earlier use.
            UIUtil.SetActive( sprite_BGUser, true);
		}
		else
		{
            UIUtil.SetActive( sprite_BGUser, false);
		}

		SetTeamSymbol( sprite_TeamSymbol, info.userTeamNo );
		UIUtil.SetLabel( label_TeamName, info.userTeamName );
		UIUtil.SetLabel( label_TeamPoint, Manage.Utility.GetMoneyText( info.rankPoint ), CustomColor.Color_13 );
	}

	// チームエンブレム
	private UISprite SetTeamSymbol( UISprite ui, int teamNo )
	{
		if( ui != null )
		{
			string symbolName = null;
			TeamListData teamData = TeamListTBL.GetDataFromTeamNO( teamNo );

			if( teamData != null )
			{
				symbolName = teamData.teamSymbol;
			}
			else
			{
				//「-」表示
				symbolName = "-";
			}

			if( string.IsNullOrEmpty( symbolName ) != true )
			{

				// An atlas is loaded only when none is set or its texture is missing. The sprite
				// name is then assigned again below on every path.
				if( null == ui.atlas || null == ui.atlas.texture )
				{
					ui.atlas = Manage.Utility.GetTeamSymbolAtlas();
					ui.spriteName = symbolName;
					ui.MarkAsChanged();
				}
			}

			ui.spriteName = symbolName;
		}

		return ui;
	}

	private UIColor GetColorByRankBG(int rank)
	{
		if(rank == 3)
		{
			return new UIColor( 132, 68, 53 );
		}
		
		if(rank == 2)
		{
			return CustomColor.Color_04;
		}

		if(rank == 1)
		{
			return new UIColor( 170, 141, 83 );
		}

		return CustomColor.Color_08;
	}

	public void Apply( VersusUserGroupPointData data, bool isUser = false )
	{
		UIUtil.SetActive( goRank, false );
		UIUtil.SetActive( goClass, true );
		SetClassIcon( data );
		SetClassInfo( data, isUser );
	}

	/// <summary>
	/// クラスアイコン設定を行う
	/// </summary>
	private void SetClassIcon(VersusUserGroupPointData data)
	{
		// Passing 4 falls past the rank 1–3 cases, so class entries always use the Color_08
		// background.
		UIUtil.SetColor( sprite_ClassRank, GetColorByRankBG(4) );

		// If the large emblem's atlas cannot be set, that sprite is hidden. The small mark's
		// result is not checked.
		if( !Manage.Utility.SetGradeEmblemAtlas( sprite_Class, data.classIcon, UnitEnum.IconSize.IconSize_64 ) )
		{
			UIUtil.SetActive( sprite_Class, false );
		}

		Manage.Utility.SetGradeEmblemAtlas( sprite_Class_S, data.classMark_S, UnitEnum.IconSize.IconSize_64 );
        
		if( null != sprite_Class )
		{
			sprite_Class.MakePixelPerfect();
		}
		
		if( null != sprite_Class_S )
		{
			sprite_Class_S.MakePixelPerfect();
		}
	}

	/// <summary>
	/// クラス情報設定を行う
	/// </summary>
	private void SetClassInfo(VersusUserGroupPointData data, bool isUser)
	{
		if( isUser )
		{
            UIUtil.SetActive( sprite_BGUser, true);
		}
		else
		{
            UIUtil.SetActive( sprite_BGUser, false);
		}

		UIUtil.SetLabel( label_Class, Manage.Utility.GetString( data.classNameStringID ) );
		// The point range uses format 912094, with pointMin and pointMax filling its two slots.
		UIUtil.SetLabel( label_ClassPoint, Manage.Utility.GetStringFormat( 912094, data.pointMin, data.pointMax ), CustomColor.Color_13 );
	}

	/// <summary>
	/// ラインナップ画面呼び出し用コールバック
	/// </summary>
	public void OnClickLineupView()
	{
		// The callback runs only when a listener is attached and a rank entry has been applied.
		// userDevision is cast to byte to match the callback's signature.
		if ( null != onLineupView && null != userInfo )
		{
			onLineupView( userInfo.userIndex, (byte)userInfo.userDevision );
		}
	}

}
