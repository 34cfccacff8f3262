/*
 * Shows a team's name, symbol, emblem, colours, user details, deck and uniform icon on NGUI
 * widgets grouped into four holder objects. Three Apply overloads take a season team, a match team
 * or a team-info record, and each feeds that data's team ID into the same setters. Many setters
 * also come in a team-number form that converts the number with Manage.Utility and then delegates.
 * Most setters return early when their target widget is unassigned, so a layout can leave out any
 * part. FindUIs can bind some widgets by child name before Apply is called.
 */
using UnityEngine;

using System;
using System.Text;

using Match;
using Season;
using Versus;

using UnitEnum;

namespace Unit
{
	[Serializable]
	public class TeamInfoUI : UIBase
	{
		/// <summary>
		/// Widget holders; FindUIs fills only some of their fields, and the rest must come from the
		/// inspector.
		/// </summary>
		[SerializeField] protected UnitSub.TeamBase		teamBase			= null;
		[SerializeField] protected UnitSub.UserBase		userBase			= null;
		[SerializeField] protected UnitSub.TeamDeck		teamDeck			= null;
		[SerializeField] protected UnitSub.TeamUniform  teamUniform         = null;

		// cs only functions ----------------------------------------------

		public void FindUIs()
		{
			// Each lookup searches by the exact child object name.
			teamBase.label_TeamName					= GameObjectUtil.FindChildComponentByName<UILabel>		(transform, "Label_TeamName");
			teamBase.sprite_TeamSymbol				= GameObjectUtil.FindChildComponentByName<UISprite>		(transform, "Sprite_TeamSymbol");
			teamBase.texture_TeamEmblem				= GameObjectUtil.FindChildComponentByName<UITexture>	(transform, "Texture_TeamEmblem");
			teamBase.widget_TeamColor				= GameObjectUtil.FindChildComponentByName<UIWidget>		(transform, "Widget_TeamColor");

			teamDeck.label_DeckName					= GameObjectUtil.FindChildComponentByName<UILabel>		(transform, "Label_DeckName");
			teamDeck.sprite_DeckRank				= GameObjectUtil.FindChildComponentByName<UISprite>		(transform, "Sprite_DeckRank");

			userBase.label_UserName					= GameObjectUtil.FindChildComponentByName<UILabel>		(transform, "Label_UserName");
		}

		/// <summary>
		/// 최소치에 적용하는 기능
		/// </summary>
		public void Apply(Season.Team team)
		{
			// Season teams get no deck, no uniform and no symbol colour.
			SetTeamNameFromTeamID(team.teamID					, teamBase.enum_Language	, teamBase.enum_TeamName);
			SetTeamSymbolFromTeamID(team.teamID					, teamBase.enum_Symbol		, true);
			SetTeamEmblemFromTeamID(team.teamID					, teamBase.enum_Emblem);
			SetTeamColorFromTeamID(team.teamID					, 1.0f);
			SetTeamSubColorFromTeamID(team.teamID				, 1.0f);

			if (null != userBase.label_UserName)
			{
				// The user name shown here is the team's full Korean name, and the nation is
				// forced to 0, which displays the dash.
				string userName = Manage.Utility.GetTeamNameFromID(team.teamID, Language.Korean, Length.Full);
				SetUserName(userName);
				SetUserNation(0, true);
				SetIsUserTeam(team.isUserTeam);
			}
		}

		/// <summary>
		/// Vs 용
		/// </summary>
		public void Apply(MatchTeam team)
		{
			// Versus teams set no nation and no user-team marker.
			SetTeamNameFromTeamID(team.teamID					, teamBase.enum_Language	, teamBase.enum_TeamName);
			SetUserName(team.teamName);
			SetTeamSymbolFromTeamID(team.teamID					, teamBase.enum_Symbol		, true);
			SetTeamEmblemFromTeamID(team.teamID					, teamBase.enum_Emblem);
			SetTeamColorFromTeamID(team.teamID					, 1.0f);
			SetTeamSubColorFromTeamID(team.teamID				, 1.0f);

			SetTeamDeck(team.teamDeckIDs);
			SetTeamUniIcon(team.teamUniformID);
		}

		/// <summary>
		/// 매치 팀의 정보를 넣어준다.
		/// </summary>
		/// <param name="team">매치팀.</param>
		public void Apply(TeamInfo team)
		{
			// The fullest form: it is the only overload that also sets the symbol colour.
			SetTeamNameFromTeamID(team.teamID					, teamBase.enum_Language	, teamBase.enum_TeamName);
			SetUserName(team.teamName);
			SetUserNation(team.countryCode						, true);	
			SetIsUserTeam(team.isUserTeam);
			SetTeamSymbolFromTeamID(team.teamID					, teamBase.enum_Symbol		, true);
			SetTeamEmblemFromTeamID(team.teamID					, teamBase.enum_Emblem);
			SetTeamColorFromTeamID(team.teamID					, 1.0f);
			SetTeamSubColorFromTeamID(team.teamID				, 1.0f);
			SetTeamSymbolColorFromTeamID(team.teamID			, 1.0f);

			SetTeamDeck(team.teamDeckIDs);
			SetTeamUniIcon(team.teamUniformID);
		}

		public void SetTeamNameFromTeamID(int teamID, Language language, Length length)
		{
			string strTeamName = Manage.Utility.GetTeamNameFromID(teamID, language, length);
			UIUtil.SetLabel(teamBase.label_TeamName, strTeamName);
		}

		/// <summary>
		/// Defaults to the full English name.
		/// </summary>
		public void SetTeamNameFromTeamNO(byte teamNo, Language language = Language.English, Length length = Length.Full)
		{
			string strTeamName = Manage.Utility.GetTeamName(teamNo, language, length);
			UIUtil.SetLabel(teamBase.label_TeamName, strTeamName);
		}

		public void SetTeamNameColor(Color color)
		{
			if (teamBase.label_TeamName != null)
			{
				UIUtil.SetColor(teamBase.label_TeamName, color);
			}
		}

		/// <summary>
		/// 팀컬러의 텍스쳐 변경.
		/// </summary>
		public void SetTeamColorFromTeamID(int teamID, float alpha = 1.0f)
		{
			// Checks the widget before converting the ID, so no lookup happens when there is
			// nothing to colour.
			if(teamBase.widget_TeamColor == null)
			{
				return;
			}

			SetTeamColorFromTeamNO(Manage.Utility.GetTeamNoFromTeamID(teamID), alpha);
		}

		/// <summary>
		/// 팀컬러의 텍스쳐 변경.
		/// </summary>
		public void SetTeamColorFromTeamNO(byte teamNo, float alpha = 1.0f)
		{
			if (teamBase.widget_TeamColor == null)
			{
				return;
			}

			Color color = Manage.Utility.GetTeamColor(teamNo);
			// The caller's alpha replaces the table colour's alpha; for example 0.5 draws the
			// colour half transparent.
			color.a = alpha;
			SetTeamColor(color);
		}

		public void SetTeamColor(Color color)
		{
			if(teamBase.widget_TeamColor == null)
			{
				return;
			}

			UIUtil.SetColor(teamBase.widget_TeamColor, color);
		}

		/// <summary>
		/// 팀컬러의 텍스쳐 변경.
		/// </summary>
		public void SetTeamSubColorFromTeamID(int teamID, float alpha = 1.0f)
		{
			if (teamBase.widget_TeamSubColor == null)
			{
				return;
			}

			SetTeamSubColorFromTeamNO(Manage.Utility.GetTeamNoFromTeamID(teamID), alpha);
		}

		/// <summary>
		/// 팀컬러의 텍스쳐 변경.
		/// </summary>
		public void SetTeamSubColorFromTeamNO(byte teamNo, float alpha = 1.0f)
		{
			if (teamBase.widget_TeamSubColor == null)
			{
				return;
			}

			Color color = Manage.Utility.GetTeamSubColor(teamNo);
			color.a = alpha;
			SetTeamSubColor(color);
		}

		public void SetTeamSubColor(Color color)
		{
			if (teamBase.widget_TeamSubColor == null)
			{
				return;
			}

			UIUtil.SetColor(teamBase.widget_TeamSubColor, color);
		}

		/// <summary>
		/// 팀컬러의 텍스쳐 변경.
		/// </summary>
		public void SetTeamSymbolColorFromTeamID(int teamID, float alpha = 1.0f)
		{
			if (teamBase.widget_TeamSymbolColor == null)
			{
				return;
			}

			SetTeamSymbolColorFromTeamNO(Manage.Utility.GetTeamNoFromTeamID(teamID), alpha);
		}

		/// <summary>
		/// 팀컬러의 텍스쳐 변경.
		/// </summary>
		public void SetTeamSymbolColorFromTeamNO(byte teamNo, float alpha = 1.0f)
		{
			if (teamBase.widget_TeamSymbolColor == null)
			{
				return;
			}

			// Takes the same sub-colour lookup as SetTeamSubColorFromTeamNO, so both widgets get
			// the same tint for a team.
			Color color = Manage.Utility.GetTeamSubColor(teamNo);
			color.a = alpha;
			SetTeamSymbolColor(color);
		}

		public void SetTeamSymbolColor(Color color)
		{
			if (teamBase.widget_TeamSymbolColor == null)
			{
				return;
			}

			UIUtil.SetColor(teamBase.widget_TeamSymbolColor, color);
		}
		

		/// <summary>
		/// 팀 Syumbol의 Sprite변경.
		/// </summary>
		public void SetTeamSymbolFromTeamID(int teamID, TeamSymbol symbolType = TeamSymbol.Symbol_32, bool pixelPerfect = true)
		{
			// Nothing changes when the sprite is missing or the team ID has no table entry.
			if (teamBase.sprite_TeamSymbol != null)
			{
				TeamListData teamData = TeamListTBL.GetData(teamID);
				if (teamData != null)
				{
					// The 32 and 64 sizes use different atlases and different sprite-name fields;
					// any other symbol type leaves the atlas and sprite as they were.
					switch( symbolType )
					{
					// 팀 심볼	32사이즈 아틀라스용
					case TeamSymbol.Symbol_32:
						teamBase.sprite_TeamSymbol.atlas	= Manage.Utility.GetTeamSymbolAtlas();
						UIUtil.SetSprite						(teamBase.sprite_TeamSymbol, teamData.teamSymbol, pixelPerfect);
						break;

					// 팀 심볼	64사이즈 아틀라스용
					case TeamSymbol.Symbol_64:
						teamBase.sprite_TeamSymbol.atlas	= Manage.Utility.GetTeamSymbolAtlas_64();
						UIUtil.SetSprite						(teamBase.sprite_TeamSymbol, teamData.teamLogo_Temp01, pixelPerfect);
						break;
					}

					/// sprite_TeamSymbol가 플레이 중 Atlas가 바뀌었는데 SetAtlasSprite 에서 변경을 안하는 경우가 있음...
					teamBase.sprite_TeamSymbol.MarkAsChanged();
				}
			}
		}

		/// <summary>
		/// 팀심볼 TeamNo 넣기
		/// </summary>
		/// <param name="teamNO">Team no.</param>
		public void SetTeamSymbolFromTeamNO(byte teamNO, TeamSymbol symbolType = TeamSymbol.Symbol_32, bool pixelPerfect = true)
		{
			// Converts the team number to a team ID and reuses the ID path.
			SetTeamSymbolFromTeamID(Manage.Utility.GetTeamIDFromTeamNO(teamNO), symbolType, pixelPerfect);
		}
		

		/// <summary>
		/// 팀 엠블럼 texture 변경.
		/// </summary>
		public void SetTeamEmblemFromTeamID(int teamID, TeamEmblem emblemType = TeamEmblem.Emblem_Base)
		{
			// Clearing first means that a missing team leaves the emblem blank instead of showing
			// the previous team's.
			if(teamBase.texture_TeamEmblem == null) return;

			//우선 초기화.
			UIUtil.SetTexture(teamBase.texture_TeamEmblem, null, false);

			TeamListData teamData = TeamListTBL.GetData(teamID);
			if (teamData != null)
			{
				//데이터의 문자열에서 텍스쳐 이름 받아오기.(enum 어떤 종류의 텍스쳐인지.)
				string emblemString = null;
				// Any other emblem type leaves emblemString null when the texture is requested.
				switch( emblemType )
				{
				//베이스 엠블럼
				case TeamEmblem.Emblem_Base:
					emblemString = teamData.teamEmblem;
					break;

				//로고용 팀 엠블럼
				case TeamEmblem.Emblem_Primart:
					emblemString = teamData.teamLogo_Temp02;
					break;

				//기획상 메인 삼보 문양
				case TeamEmblem.Emblem_Primart_main:
					emblemString = teamData.teamLogo_Temp03;
					break;
				}
				UIUtil.SetTexture(teamBase.texture_TeamEmblem, Manage.Utility.GetTeamEmblemTexture(emblemString), false);
			}
		}

		/// <summary>
		/// 팀엠블럼 TeamNO로 넣기
		/// </summary>
		/// <param name="teamNO">Team no.</param>
		public void SetTeamEmblemFromTeamNO(byte teamNO, TeamEmblem emblemType = TeamEmblem.Emblem_Base)
		{
			// Converts the team number to a team ID and reuses the ID path.
			SetTeamEmblemFromTeamID(Manage.Utility.GetTeamIDFromTeamNO(teamNO), emblemType);
		}

		/// <summary>
		/// 팀 Name Label변경.
		/// </summary>
		public void SetUserName(string userName)
		{
			UIUtil.SetLabel(userBase.label_UserName, userName);
		}

		public void SetUserNameColor(Color color)
		{
			if (userBase.label_UserName != null)
			{
				UIUtil.SetColor(userBase.label_UserName, color);
			}
		}

		public void SetUserNation(int nationID, bool bPixelPerfect = true)
		{
			// Outside the MLB configuration, every nation is shown as the dash.
			if(Config.isMLB == false)
			{
				nationID = 0;
			}

			//국가 spr
			if (userBase.sprite_Nation != null)
			{
				if (nationID == 0)
				{
					// A zero nation shows a dash sprite, and the sprite's width is set to 2.
					UIUtil.SetSprite(userBase.sprite_Nation, "-");
					userBase.sprite_Nation.width = 2;
				}
				else
				{
					Manage.Utility.SetNationIcon(userBase.sprite_Nation, nationID);
					// Only the real nation icon is resized to its native pixel size.
					if (bPixelPerfect)
					{
						userBase.sprite_Nation.MakePixelPerfect();
					}
				}
			}
		}

		public void SetIsUserTeam(bool bUserTeam)
		{
			if(userBase.object_IsUserTeam != null)
			{
				// Shows the marker for the user's own team and hides it otherwise.
				UIUtil.SetActive(userBase.object_IsUserTeam, bUserTeam);
			}
		}

		public void SetTeamDeck(TeamDeck.IDs teamDeckIDs)
		{
			// A valid deck name joins up to four parts in a fixed order: year, team, kind,
			// enchant.
			if (teamDeckIDs.isValid)
			{
				//초기 셋팅.
				StringBuilder				textBuilder = new StringBuilder();
				textBuilder.Length = 0;
				
				// Counts the parts already appended, so spaces go only between them. For example,
				// a valid year and kind give "year kind".
				int orderCount = 0;

				// 년도
				if (teamDeckIDs.isYearValid)
				{
					AppendByTeamDeckStrings(teamDeckIDs.yearID, textBuilder, ref orderCount);
				}

				// 팀
				if (teamDeckIDs.isTeamValid)
				{
					AppendByTeamDeckStrings(teamDeckIDs.teamID, textBuilder, ref orderCount);
				}

				// 종류
				if (teamDeckIDs.isKindValid)
				{
					AppendByTeamDeckStrings(teamDeckIDs.kindID, textBuilder, ref orderCount);
				}
				
				// 승부욕
				if (teamDeckIDs.isEnchantValid)
				{
					AppendByTeamDeckStrings(teamDeckIDs.enchantID, textBuilder, ref orderCount);
				}

				//라벨을 통해서 적용을 시켜준다.
				UIUtil.SetLabel(teamDeck.label_DeckName, textBuilder.ToString());

				//테마덱은 등급이 존개하지 않으므로 Sprite는 사용하지 않는다.
				UIUtil.SetActive(teamDeck.sprite_DeckRank, false);

				textBuilder.Length = 0;
			}
			else
			{
				// Invalid deck IDs show the fixed label value 921163 and hide the rank sprite.
				UIUtil.SetLabel(teamDeck.label_DeckName, 921163);
				UIUtil.SetActive(teamDeck.sprite_DeckRank, false);
			}
		}

		/// <summary>
		/// IDs that are not found are skipped without adding a separator or raising the count.
		/// </summary>
		void AppendByTeamDeckStrings(int teamDeckID, StringBuilder sb, ref int count)
		{
			TeamDeckData curTeamDeckData = TeamDeck.Utility.FindTeamDeck(teamDeckID);
			if (curTeamDeckData != null)
			{
				if(0 < count)
				{
					sb.Append(" ");
				}

				sb.Append(Manage.Utility.GetString(curTeamDeckData.stringNo));
				++count;
			}
		}

		public void SetActiveUserName(bool bActive)
		{
			UIUtil.SetActive(userBase.label_UserName, bActive);
		}

		public void SetTeamUniIcon(int uniformSpecID)
		{
	        // The uniform icon is shown only for a positive uniform ID.
	        UIUtil.SetActive(teamUniform.sp_Uniformicon, 0 < uniformSpecID);
	    }
	}
}
