/*
 * Fills a club member row from a Club.User record. Apply hands each field to its own setter, and
 * each setter writes only into the matching label or sprite held by the serialized clubMember
 * holder. The setters are public, so a caller can refresh one field without a full Apply. Team
 * symbols take two steps: the team number becomes a team ID, and that ID selects a table row whose
 * sprite name depends on the requested symbol size.
 */
using UnityEngine;

namespace Unit
{
	public class ClubMemberUI : UIBase
	{
		#region Variable
		/// <summary>
		/// Holds every widget the setters write to; the setters that check it skip their work when
		/// it, or the one widget they need, is unassigned.
		/// </summary>
		[SerializeField] private UnitSub.ClubMember clubMember = null;
		#endregion Variable

		#region Function_base
		public ClubMemberUI() {}
		#endregion Function_base


		#region Function
		public void Apply( Club.User member )
		{
			// A null member goes to NullSetting, which changes nothing, so the widgets keep
			// whatever the previous Apply wrote.
			if( member == null )
			{
				NullSetting();
				return;
			}

			SetUserName( member.userName );
			SetUserNation( member.nationNO );
			SetTeamSymbolFromTeamNO( member.teamNO );
			SetAuthLevel( member.authLevel );
			SetUserWeekExp( member.weekEXP );
			SetOverall( member.overall );
		}

		public void SetUserName( string userName )
		{
			if( clubMember != null &&
				clubMember.label_UserName != null )
			{
				UIUtil.SetLabel( clubMember.label_UserName, userName );
			}
		}

		public void SetUserNation( int nationID, bool bPixelPerfect = true)
		{
			// When Config.isMLB is false, every nation ID becomes 0, so the nation slot always
			// shows the placeholder.
			if (!Config.isMLB) { nationID = 0; }

			if( clubMember != null &&
				clubMember.sprite_Nation != null )
			{
				// ID 0 shows the "-" sprite and sets its width to 2 without any pixel-perfect
				// resize, so bPixelPerfect has no effect on the placeholder.
				if(nationID == 0)
				{
					UIUtil.SetSprite(clubMember.sprite_Nation, "-", true);
					clubMember.sprite_Nation.width = 2;
				}
				else
				{
					Manage.Utility.SetNationIcon(clubMember.sprite_Nation, nationID, true);
					if( bPixelPerfect ){ clubMember.sprite_Nation.MakePixelPerfect(); }
				}
			}
		}

		public void SetTeamSymbolFromTeamID( int teamID, UnitEnum.TeamSymbol symbolType = UnitEnum.TeamSymbol.Symbol_32, bool pixelPerfect = true )
		{
			if( clubMember.sprite_TeamSymbol != null )
			{
				// A team ID with no table row leaves the sprite exactly as it was.
				TeamListData data = TeamListTBL.GetData( teamID );
				if( data != null )
				{
					// The atlas and the sprite name are switched together: Symbol_32 uses
					// teamSymbol from the small atlas, and Symbol_64 uses teamLogo_Temp01 from the
					// 64 atlas. Any other enum value changes neither but still marks the sprite
					// changed.
					switch( symbolType )
					{
					case UnitEnum.TeamSymbol.Symbol_32:
						clubMember.sprite_TeamSymbol.atlas = Manage.Utility.GetTeamSymbolAtlas();
						UIUtil.SetSprite( clubMember.sprite_TeamSymbol, data.teamSymbol, pixelPerfect );
						break;
					case UnitEnum.TeamSymbol.Symbol_64:
						clubMember.sprite_TeamSymbol.atlas = Manage.Utility.GetTeamSymbolAtlas_64();
						UIUtil.SetSprite( clubMember.sprite_TeamSymbol, data.teamLogo_Temp01, pixelPerfect );
						break;
					}
					clubMember.sprite_TeamSymbol.MarkAsChanged();
				}
			}
		}

		public void SetTeamSymbolFromTeamNO( byte teamNO, UnitEnum.TeamSymbol symbolType = UnitEnum.TeamSymbol.Symbol_32, bool pixelPerfect = true )
		{
			// The byte team number is converted to a team ID first, because the table is keyed by
			// ID.
			SetTeamSymbolFromTeamID( Manage.Utility.GetTeamIDFromTeamNO( teamNO ), symbolType, pixelPerfect );
		}

		public void SetUserWeekExp( long weekExp )
		{
			if( clubMember != null &&
				clubMember.label_WeekExp != null )
			{
				UIUtil.SetLabel( clubMember.label_WeekExp, Manage.Utility.GetMoneyText(weekExp) );
			}
		}

		public void SetUserExp( long weekExp, long accExp ) {
			if( clubMember != null &&
				clubMember.label_WeekExp != null )
			{
				// Writes into the same label as SetUserWeekExp, replacing its text with both
				// amounts, weekly first, joined by " / ".
				UIUtil.SetLabel( clubMember.label_WeekExp, string.Format( "{0} / {1}", Manage.Utility.GetMoneyText(weekExp), Manage.Utility.GetMoneyText(accExp)));
			}
		}

		public void SetAuthLevel( ClubMemberLevel authLevel )
		{
			if( clubMember != null &&
				clubMember.label_AuthName != null )
			{
				// The name and the icon are checked separately, so a row that has only one of the
				// two widgets still gets that one.
				UIUtil.SetLabel( clubMember.label_AuthName, Club.Utility.GetAuthName( authLevel ) );
			}
			if( clubMember != null &&
				clubMember.sprite_AuthIcon != null )
			{
				Club.Utility.SetAuthImage( clubMember.sprite_AuthIcon, authLevel, false );
			}
		}

		public void SetOverall( int overall )
		{
			if( clubMember != null &&
				clubMember.label_Overall != null )
			{
				// Overall is shown as a plain integer, without the money formatting used for
				// experience.
				UIUtil.SetLabel( clubMember.label_Overall, overall.ToString() );
			}
		}

		private void NullSetting()
		{
		}
		#endregion Function
	}
}
