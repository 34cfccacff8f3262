/*
 * Renders one row of the recent-match list. Apply takes a Versus.MatchPoint and fills the
 * opponent's emblem, flag and name, then the score, the point change and a colored point
 * background. The point text depends on the match type. Normal matches show the points gained or
 * lost. Promotion and demotion matches show a status string instead. Unknown match types leave the
 * text empty.
 */
using UnityEngine;
using Manage;

public class VersusLatesMatchListItemUI : UIBase
{
	// ************************************************************
	// SerializeField
	// ************************************************************

	[SerializeField]
	private UISprite sprite_Team;						// チームシンボル
	[SerializeField]
	private UISprite sprite_NationalFlag;				// 国旗
	[SerializeField]
	private UISprite sprite_BGPoint;					// ポイント枠

	[SerializeField]
	private UILabel label_TeamName;						// チーム名
	[SerializeField]
	private UILabel label_Score;						// スコア表示
	[SerializeField]
	private UILabel label_Point;						// 獲得/減少ポイント

	// ************************************************************
	// UIBase
	// ************************************************************
    public void Apply( Versus.MatchPoint point )
    {
        SetTeamSymbol( sprite_Team, point.vsTeamID );
        SetTeamNational( sprite_NationalFlag, point.vsTeamNational );
        SetTeamName( label_TeamName, point.vsTeamName );
        SetGameInfo( point );
    }

    // チームエンブレム
    private void SetTeamSymbol( UISprite ui, int teamID )
    {
        // The opponent's team ID is first resolved to a team number, and the emblem is then looked
        // up again by that number.
        TeamListData teamData = TeamListTBL.GetData( teamID );

        SetTeamSymbolByNo( ui, teamData.teamNo );
    }

    private UISprite SetTeamSymbolByNo( UISprite ui, int teamNo )
    {
        if( ui != null )
        {
            string symbolName = null;
            TeamListData teamData = TeamListTBL.GetDataFromTeamNO( teamNo );

            // When no team matches the number, the sprite name falls back to "-".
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
                // An atlas is assigned only when the sprite has none or its texture is missing. An
                // existing atlas is kept, and only the sprite name changes.
                if( null == ui.atlas || null == ui.atlas.texture )
                {
                    ui.atlas = Manage.Utility.GetTeamSymbolAtlas();
                    ui.spriteName = symbolName;
                    ui.MarkAsChanged();
                }
            }

            // The sprite name is set on every call, even when symbolName is null or empty.
            ui.spriteName = symbolName;
        }

        return ui;
    }

    private void SetTeamNational( UISprite ui, int nationalCode )
    {
        // The national flag is shown only when Config.isMLB is set. Otherwise the sprite is set to
        // "-".
        if ( Config.isMLB )
        {
            Manage.Utility.SetNationIcon( ui, nationalCode );
        }
        else
        {
            UIUtil.SetSprite( ui, "-");
        }
    }

    private void SetTeamName( UILabel ui, string name )
    {
        UIUtil.SetLabel( label_TeamName, name, CustomColor.Color_07 );
    }

    private void SetGameInfo( Versus.MatchPoint point )
    {
        // The score is formatted away score first, then home score, whichever side the user
        // played.
        UIUtil.SetLabel( label_Score, Manage.Utility.GetStringFormat( 913012, point.awayScore, point.homeScore ), CustomColor.Color_09 ); // {0}-{1}
        UIUtil.SetLabel( label_Point, GetPointByResult( point.matchType, point.result, point.rankPoint ), null );
        UIUtil.SetColor( sprite_BGPoint, GetColorByResult( point.result ) );
    }

    private UIColor GetColorByResult(int result)
    {
        // A loss and a win each get a fixed color. A draw or any other code uses Color_10.
        if( result == (int)Lib.LIB_BVS2_M11.Result.LOSE )
        {
            return new UIColor( 80, 140, 179 );
        }
        else if( result == (int)Lib.LIB_BVS2_M11.Result.WIN )
        {
            return new UIColor( 214, 84, 84 );
        }
        else
        {
            return CustomColor.Color_10;
        }
    }

    private string GetPointByResult( int matchType, int result, int point )
    {
        string res = string.Empty;
        // A match type outside NORMAL, UPPER and LOWER falls through the switch and returns the
        // empty string.
        switch( matchType )
        {
            case ( int )Lib.LIB_BVS2_M11.MatchType.NORMAL:
                res = GetStringByNormal( result, point );
                break;

            case ( int )Lib.LIB_BVS2_M11.MatchType.UPPER:
                res = GetStringByUpgrade( result );
                break;

            case ( int )Lib.LIB_BVS2_M11.MatchType.LOWER:
                res = GetStringByDegrade( result );
                break;
        }

        return res;
    }

    private string GetStringByNormal( int result, int point )
    {
        string res = string.Empty;

        // Wins and losses use their own format strings with the point value. A draw, or any other
        // result, shows the bare number.
        if( result == (int)Lib.LIB_BVS2_M11.Result.LOSE )
        {
			res = Manage.Utility.GetStringFormat( 915056, point );
        }
        else if( result == (int)Lib.LIB_BVS2_M11.Result.WIN )
        {
			res = Manage.Utility.GetStringFormat( 915055, point );
        }
        else
        {// 「ポイント」
            res = point.ToString();
        }

        return res;
    }

    private string GetStringByUpgrade( int result )
    {
        string res = string.Empty;

        // In a promotion match, a win shows 913032, while a loss or a draw shows 913034. The
        // second check is a separate if, so it never overwrites the win text.
        if( result == (int)Lib.LIB_BVS2_M11.Result.WIN )
        {// 「昇格」
			res = Manage.Utility.GetString( 913032 );
        }
        
        if( result == (int)Lib.LIB_BVS2_M11.Result.LOSE )
        {
			res = Manage.Utility.GetString( 913034 );
        }
        else if( result == (int)Lib.LIB_BVS2_M11.Result.DRAW )
        {
			res = Manage.Utility.GetString( 913034 );
        }

        return res;
    }

    private string GetStringByDegrade( int result )
    {
        string res = string.Empty;

        // In a demotion match, a win shows 913034, while a loss or a draw shows 913033. Any other
        // result leaves the text empty.
        if( result == (int)Lib.LIB_BVS2_M11.Result.WIN )
        {
			res = Manage.Utility.GetString( 913034 );
        }
        
        if( result == (int)Lib.LIB_BVS2_M11.Result.LOSE )
        {
			res = Manage.Utility.GetString( 913033 );
        }
        else if( result == (int)Lib.LIB_BVS2_M11.Result.DRAW )
        {
			res = Manage.Utility.GetString( 913033 );
        }

        return res;
    }
}
