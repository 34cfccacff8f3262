//--------------------------------------------------------------
// シーズンのユーティリティクラス
//--------------------------------------------------------------
using UnityEngine;
using System.Collections.Generic;
using Match;

namespace Season
{
	//------------------------------------------
	// シーズンのユーティリティクラス静的クラス
	//------------------------------------------
	public static class Utility
	{
		//--------------------------------------
		// プロパティ
		//--------------------------------------

		// シーズンマネージャー
		static public SeasonManager seasonMgr{ get { return SeasonManager.Inst; } }

		// カードマネージャー
		static public CardManager cardMgr{ get { return CardManager.Inst; } }

		// ユーザーのチーム番号
		static public int userTeamNO{ get{ return UserBase.Inst.TeamNo; } }

		// ユーザーのチームID
		static public int userTeamID{ get{ return Manage.Utility.GetTeamIDFromTeamNO( userTeamNO ); } }

		// シーズン試合のイニング取得
		static public int gamePlayInning { get{ return (int)Inning.Nine; } }

		// 「規定打席」の最低打席数の計算用数値取得
		static public float regulationsBats { get { return 3.1f; } }

		// 「規定投球」の最低奪アウト数の計算用数値取得
		static public float regulationsOuts { get { return 3f; } }

		// プレイのタイプ
		static public PlayType playType
		{
			// This value is stored in Unity PlayerPrefs, so it survives restarts on the device. It
			// falls back to PlayType.Play when no value has been saved.
			get{ return (PlayType)PlayerPrefs.GetInt ("SeasonPlayType", (int)PlayType.Play); }
			set{ PlayerPrefs.SetInt ("SeasonPlayType", (int)value ); }
		}

		// エキスパートモード   0:OFF　1:ON
		static public bool playQuick
		{
			get { 
				// Any stored value above zero reads as on, and zero or a negative value reads as
				// off. The setter writes only 1 or 0 under the same key.
				int bQuick = 0 >= PlayerPrefs.GetInt("SeasinPlayQuick", 0) ? 0 : 1; 
				return bQuick == 1;
			}
			set{ PlayerPrefs.SetInt ("SeasinPlayQuick", value ? 1 : 0 ); }
		}

		// スタミナ
		static public int playCount
		{
			// The default is 0 when nothing has been saved yet.
			get{ return PlayerPrefs.GetInt ("SeasonPlayCount", 0 ); }
			set{ PlayerPrefs.SetInt ("SeasonPlayCount", value ); }
		}

		// 選択中のオーダーの登録番号
		static public int playRoster
		{
			// The getter reads the key through Roster.Utility.GetRosterRegister, while the setter
			// writes PlayerPrefs directly under the same key, so both sides must keep that key
			// name in step.
			get{ return Roster.Utility.GetRosterRegister ("SeasonPlayRoster");  }
			set{ PlayerPrefs.SetInt ("SeasonPlayRoster", value ); }
		}

		// プレイスタイル
		static public PlayStyle playStyle
		{
			get{ return (PlayStyle)PlayerPrefs.GetInt("SeasonPlayStyle", (int)PlayStyle.All); }
			set{ PlayerPrefs.SetInt("SeasonPlayStyle", (int)value ); }
		}

		// 進行イニング
		static public int passInning
		{
			// This defaults to Inning.None until a value is saved.
			get{ return PlayerPrefs.GetInt ("SeasonPassInning", (int)Inning.None ); }
			set{ PlayerPrefs.SetInt ("SeasonPassInning", value );}
		}

		// クイック時のカウント
		static public int quickCount
		{
			// This count and simulCount below both default to 100 when unset.
			get{ return PlayerPrefs.GetInt ("SeasonQuickCount", 100 ); }
			set{ PlayerPrefs.SetInt ("SeasonQuickCount", value ); }
		}

		//シュミレーション時のカウント
		static public int simulCount
		{
			get{ return PlayerPrefs.GetInt ("SeasonSimulCount", 100 ); }
			set{ PlayerPrefs.SetInt ("SeasonSimulCount", value ); }
		}

		//--------------------------------------
		// メソッド
		//--------------------------------------

		// 有効なシーズンか判定
		static public bool IsVaildSeason(int level, int selTeamID)
		{
			// レベルから情報を取得
			SeasonSpecData specData = GetSeasonSpecData (level);
			// An unknown level logs an error and gives false before any team is checked.
			if (specData == null) {
				Debug.LogErrorFormat ("[SEASON] season({0}) isn't open!", level);
				return false;
			}

			// 選択したチームのみ有効
			foreach (var teamID in specData.teams) {
				// A season is valid only when the selected team ID appears in that level's team
				// list. Any other team logs an error and gives false.
				if (teamID == selTeamID) {
					return true;
				}
			}
			Debug.LogErrorFormat ("[SEASON] season({0}) isn't exists team({1})", level, selTeamID);
			return false;
		}

		// ユーザのチームか
		static public bool IsUserTeam(int teamID)
		{
			// This delegates to the season manager, so the answer reflects whichever season is
			// currently loaded.
			return seasonMgr.IsUserTeam (teamID);
		}

		// チームグループ(ここでいうチームとは試合をするチーム)データ取得
		static public TeamGroupData GetTeamGroupData(int teamID)
		{
			// The ID is converted to a team number first, because group data is looked up by
			// number.
			int teamNo = Manage.Utility.GetTeamNoFromTeamID (teamID);
			return Manage.Utility.GetTeamGroupData(teamNo);
		}

		// シーズン基本情報データ取得
		static public SeasonSpecData GetSeasonSpecData(int level)
		{
			return SeasonSpecTBL.GetData (level);
		}

		// シーズン試合数余とリスト取得
		static public List<SeasonScheduleData> GetSeasonScheduleList(int level)
		{
			return SeasonScheduleTBL.GetSchedule( level );
		}

		// ポストシーズケースデータ取得
		static public List<PostSeasonMatchData> GetPostSeasonMatchList(int seriesCase)
		{
			return SeasonPostSeasonTBL.GetMatchDataList (seriesCase);
		}

		// ポストシーズ試合数余とリスト取得
		static public List<PostSeasonScheduleData> GetPostSeasonScheduleList(SeasonSeries seriesType)
		{
			return SeasonPostSeasonTBL.GetScheduleDataList ((int)seriesType);
		}

		// ホームラン競争トーナメントリスト取得
		static public List<SeasonHomerunTournament> GetHomerunTournamentList()
		{
			return SeasonHomerunTournamentTBL.GetDataList ();
		}

		// ポストシーズ試合データを取得
		static public PostSeasonMatchData GetPostSeasonMatchData(SeasonSeries type)
		{
			// 現在のポストシーズスケジュール
			PostSeasonSchedule schedule = seasonMgr.postSeason.FindScheduleByUserMatch(type);
			// A null result here means the user has no scheduled match in this series, so null is
			// returned.
			if (schedule == null) return null;

			// ポストシーズDB一覧
			List<PostSeasonMatchData> list = GetPostSeasonMatchList(seasonMgr.seasonInfo.postSeasonCase);

			// The first entry whose series type and series match number both equal the user's
			// schedule is returned. If none matches, the result is null.
			for( int i = 0 ; i < list.Count ; ++i )
			{
				if( 
					(int)type == list[i].seriesType &&
					schedule.seriesMatchNo == list[i].seriesMatchNo
				)
					return list[i];
			}

			return null;
		}

		// 選手が所属するシーズンのチームIDを取得
		static int seasonLevel = 0;
		/// <summary>
		/// This map from player unique ID to team ID is shared static state. It is rebuilt only
		/// when a call arrives with a level different from seasonLevel.
		/// </summary>
		static Dictionary<int, int> dicPlayerTeam = null;
		static public int GetSeasonTeamIDFromPlayerID(int level, int playerID)
		{
			// シーズン情報を取得
			if (seasonLevel != level) {
				// The level is recorded before the spec data is checked. Because seasonLevel
				// starts at 0 and the map starts null, a first call with level 0 builds nothing
				// and returns 0 with an error log.
				seasonLevel = level;

				SeasonSpecData specData = GetSeasonSpecData (level);
				if (specData != null) {
					// The initial capacity is the team count times 26. The dictionary still grows
					// if more entries are added.
					dicPlayerTeam = new Dictionary<int, int> (specData.teams.Count * 26);
					foreach (var teamID in specData.teams) {
						//--シーズンチームのラインナップを取得
						SeasonTeamLineupData data = SeasonTeamLineupTBL.GetData (teamID, true);
						if (data != null) {
							foreach (var uniqueID in data.startingBatterLineUp) {
								// Slots holding 0 or a negative ID are skipped. Dictionary.Add
								// throws ArgumentException if the same unique ID appears twice
								// across the lineup lists or teams.
								if (0 < uniqueID)
									dicPlayerTeam.Add (uniqueID, teamID);
							}
							foreach (var uniqueID in data.subBatter) {
								if (0 < uniqueID)
									dicPlayerTeam.Add (uniqueID, teamID);
							}
							foreach (var uniqueID in data.startingPitcher) {
								if (0 < uniqueID)
									dicPlayerTeam.Add (uniqueID, teamID);
							}
							foreach (var uniqueID in data.subPitcher) {
								if (0 < uniqueID)
									dicPlayerTeam.Add (uniqueID, teamID);
							}
						}
					}
				}
			}
			
			// チームIDを取得
			int toamID = 0;
			// An ID not found in the map, or a map that was never built, logs an error and leaves
			// toamID at 0. Callers treat 0 as "no team".
			if (dicPlayerTeam == null || dicPlayerTeam.TryGetValue (playerID, out toamID) == false) {
				Debug.LogErrorFormat ("[SEASON] player({0})'s own team find is failed!", playerID);
			}

			return toamID;
		}

		// シーズン難易度データ取得
		static public SeasonSettingDifficult GetSeasonDifficultData(int level)
		{
			return SeasonSettingDifficultTBL.GetData (level);
		}

		// シーズン難易度報酬コスト率（例:115の場合は1.15でかける）
	    static public float GetSeasonDifficultRewardCostRate(int level)
		{
			// A missing difficulty row gives 0f.
			SeasonSettingDifficult difficultData = GetSeasonDifficultData (level);
			if (difficultData == null)
				return 0f;
			
			// The table's rewardRate is returned as a float with no further scaling applied here.
			return (float)difficultData.rewardRate;
		}
	
		// シーズン難易度AIの思考の深さ取得
		static public Match.GameLevel GetSeasonDifficultAISensitive(int level)
		{
			SeasonSettingDifficult difficultData = GetSeasonDifficultData (level);
			if (difficultData != null) {
				Match.GameLevel gameLevel = (Match.GameLevel)difficultData.aiSensitive;
				// The table value is accepted only if it falls between VeryEasy and VeryHard
				// inclusive.
				if (Match.GameLevel.VeryEasy <= gameLevel && gameLevel <= Match.GameLevel.VeryHard)
					return gameLevel;
			}
			// A missing row or an out-of-range value logs an error and calls Debug.Break, which
			// pauses play in the Unity editor. Normal is then returned.
			Debug.LogErrorFormat ("!!!--ERROR--!!! : GetSeasonDifficultAISensitive({0})", level);
			Debug.Break ();
			return Match.GameLevel.Normal;
		}
		
		// シーズン難易度の選手強化値取得
		static public int GetSeasonDifficultEnchant(int level)
		{
			SeasonSettingDifficult difficultData = GetSeasonDifficultData (level);
			if (difficultData != null) {
				return difficultData.playerEnchant;
			}
			// When the level has no difficulty row, the enhancement value falls back to 3.
			return 3;
		}
		
		// AIのチームデッキのキャラ取得
		static public TeamDeck.IDs GetSeasonDifficultAITeamDeck(int level)
		{
			// An empty ID set is returned when the level has no row, so callers always get a
			// non-null object.
			TeamDeck.IDs deckIDs = new TeamDeck.IDs();
			SeasonSettingDifficult difficultData = GetSeasonDifficultData (level);
			if (difficultData != null) {
				deckIDs.SetDeckID(difficultData.aiTeamDeck);
			}
			return deckIDs;
		}

		// 試合のスタジアムの情報を取得
		static public int GetSeasonMatchStadiumID(int homeTeamID, MatchPlay match = null)
		{
			// The match's own stadium is used only during the pennant race, when a match is found
			// and its stadiumID is positive. The match comes from the argument or, if that is
			// null, from the current playing data looked up by home team. In every other case, the
			// stadium is derived from the home team ID.
			if (seasonMgr.isPennantRace) 
			{
				// 現在の試合情報を取得
				if (match == null)
				{
					MatchPlaying current = seasonMgr.GetMatchPlaying ();
					if (current != null) {
						match = current.FindMatchPlayByTeamID (homeTeamID);
					}
				}

				// 対戦カードを取得して返す
				if ( match != null && 0 < match.stadiumID ) {
					// A stadiumID of 0 or below counts as unset and falls through to the
					// team-based lookup.
					return match.stadiumID;
				}
			}

			// ランダムを返す
			return Manage.Utility.GetStadiumIDFromTeamID (homeTeamID);
		}

		// ホームラン競争のスタジアムを取得
		static public int GetSeasonHomerunStadiumID(int level)
		{
			// 難易度情報を取得
			SeasonSettingDifficult difficultData = GetSeasonDifficultData (level);
			if(difficultData != null)
				return difficultData.homerunStadiumID;
			// A missing difficulty row gives stadium ID 0.
			return 0;
		}

		//==========================================================================================
		// 試合のバリデート
		//==========================================================================================

		// 再生のタイプから試合のモジュールタイプを取得
		static public PlayModuleType GetModuleType(PlayType type)
		{
			// Play maps to Single and Simul maps to SingleAI. Every other play type falls to
			// SingleView.
			switch (type) {
			case PlayType.Play: return PlayModuleType.Single;
			case PlayType.Simul: return PlayModuleType.SingleAI;
			}
			return PlayModuleType.SingleView;
		}

		// 試合の進行をシュミレート結果で反映
		static public bool ApplySimulation(DataManager matchMgr)
		{
			// The match is initialized, loaded, simulated and destroyed in that order on the
			// shared Match.Instance, so the results end up in matchMgr. Any exception is logged
			// instead of thrown, and the method returns true either way.
			try {
				Match.Instance.Initialize( matchMgr, null, true );
				Match.Instance.Loading();
				Match.Instance.matchSimulator.Start();
				Match.Instance.Destroy();
			} catch (System.Exception e) {
				Debug.LogError( e.ToString() );
			}
			return true;
		}

		// 試合の結果を適当に入れる
		static public bool ApplySimulationEx( DataManager matchMgr, bool isRandom )
		{
			// With isRandom false, this runs the real simulation instead of the made-up score
			// below.
			if (isRandom == false) {
				return ApplySimulation (matchMgr);
			}

			// 適当なスコア
			GameScore data = new GameScore ();
			// The scoreboard is reset with room for twelve innings. Random.Range with ints
			// excludes its upper bound, so the starting inning is 2 to 5, and the inning type is
			// Top or Bottom.
			data.Reset (1, (int)Inning.Twelve);
			data.SetInning (UnityEngine.Random.Range (2, 6));
			data.SetInningType ((InningType)UnityEngine.Random.Range( (int)InningType.Top, (int)InningType.Bottom + 1 ));
			
			// These ranges give score1 as 3 or 4, score2 as 0 to 2, and score3 as 1 to 3. The
			// first AddScore therefore adds 1 to 4 runs, and the second adds 4 to 7 runs after the
			// half-inning change. For example, 3, 2 and 1 give runs of 1 and then 4.
			int score1 = UnityEngine.Random.Range (3, 5);
			int score2 = UnityEngine.Random.Range (0, 3);
			int score3 = UnityEngine.Random.Range (1, 4);
			
			data.AddScore (score1 - score2);
			data.ChangeInning ();
			data.AddScore (score1 + score3);
			data.SetInning ((int)Inning.Nine);
			// The game is then placed in the ninth inning. It is marked Top when home leads and
			// Bottom otherwise, which fixes the final half-inning.
			data.SetInningType( data.awayScore < data.homeScore ? InningType.Top : InningType.Bottom );
			
			// 適当な投手記録
			TeamRecord away = new TeamRecord( matchMgr.awayTeamID, matchMgr.awayTeamID );
			TeamRecord home = new TeamRecord( matchMgr.homeTeamID, matchMgr.homeTeamID );
			
			matchMgr.gameResult.gameScore = data;
			matchMgr.gameResult.awayTeamRecord = away;
			matchMgr.gameResult.homeTeamRecord = home;
			
			TeamInfo awayTeam = matchMgr.teamMgr.awayTeam;
			TeamInfo homeTeam = matchMgr.teamMgr.homeTeam;
			
			// Each team's starter is recorded as winner or loser by its delta score. If neither
			// delta is positive, no pitchers are set. If both are positive, the home block runs
			// last and its assignment stands.
			if (0 < matchMgr.gameResult.awayDeltaScore) {
				matchMgr.gameResult.winPitcherUID = awayTeam.startPitcherID;
				matchMgr.gameResult.losePitcherUID = homeTeam.startPitcherID;
			}
			if (0 < matchMgr.gameResult.homeDeltaScore) {
				matchMgr.gameResult.winPitcherUID = homeTeam.startPitcherID;
				matchMgr.gameResult.losePitcherUID = awayTeam.startPitcherID;
			}
			
			return true;
		}

		// 投手のスタミナを回復
		static public void ApplyFillFullStamina()
		{
			// Every pitcher card the card manager returns is reset to full stamina.
			List<PlayerBase> pitcherList = cardMgr.GetPitchers();
			foreach (PlayerBase player in pitcherList) {
				player.staminaRate = 1f;
			}
		}

		// シーズンのAIのチームのステータスを反映
		static public void ApplyAITeamStat(TeamInfo team, int difficult)
		{
			// Each player on the AI team gets the difficulty-based stats through
			// ApplyAIPlayerStat.
			foreach (PlayerBase player in team.players) {
				ApplyAIPlayerStat (player, difficult);
			}
		}

		static public void ApplyAIPlayerStat(PlayerBase player, int difficult)
		{
			if (player != null) 
			{
				// Level 1 is only a starting value. It takes effect only if a stat table supplies
				// stats.
				int level = 1;
				byte[] statusList = null;

				// 強化テーブルのステータスを取得
				SeasonPlayerUpStatData playerStat = SeasonPlayerUpStatTBL.GetData(difficult, player.playerID );
				if (playerStat != null) {
					level = playerStat.level;
					statusList = playerStat.stats;
				}
				// A player-specific row is preferred. Only when it gives no stats is the default
				// row for the player's main position used.
				if (statusList == null) {
					SeasonDefaultUpStatData defaultStat = SeasonDefaultUpStatTBL.GetData(difficult, player.mainPosition);
					if (defaultStat != null) {
						level = defaultStat.level;
						statusList = defaultStat.stats;
					}
				}

				// 能力をセット
				if (statusList != null) {
					// The array index becomes the PlayerAddStat value, so element 0 sets stat 0.
					// The array order must therefore match that enum.
					for( int i = 0; i < statusList.Length; i++ ){
						player.trainingStatus.Set( (PlayerAddStat)i, statusList[i] );
					}
					// Training EXP is set to the total needed for the chosen level and card kind,
					// which keeps the level and EXP consistent.
					player.trainingEXP = ManageLevelupExpTBL.GetTotalExpByLevel(player.cardKind, level );
				}
			}
		}

		//--------------------------------------
		// 試合ユーティリティ
		//--------------------------------------

		// 指定レコードから選手の情報を作成
		// ※ユーザーのチームなら選手情報を取得し、そうでなければ新規作成する
		static public PlayerBase GetPlayerBase(IRecord record)
		{
			PlayerBase playerBase = null;
			// A null record gives null.
			if (record != null) {
				// For the user's team, the owned card is looked up by uID. If none is found, or
				// the player is on another team, a fresh card is built from subID and enchant.
				if( IsUserTeam( record.teamID) ){
					playerBase = Manage.Utility.FindPlayerCard (record.uID);
				}
				if (playerBase == null) {
					playerBase = PlayerFactory.BuildNewCard (record.subID, record.enchant, 0);
				}
			}
			return playerBase;
		}
		
		// 指定したチームのレコード情報を取得
		static public IRecord GetPlayerRecord(int teamId, int uniqueId)
		{
			// チームが見つからない
			Team seasonTeam = seasonMgr.teamMgr.FindTeam (teamId);
			// An unknown team ID gives null.
			if (seasonTeam != null) {
				// 打者IDかチェック
				IRecord batterRec = seasonTeam.recordInfo.FindBatterRecord (uniqueId);
				// Batter records are checked first, so an ID present in both lists returns the
				// batter record.
				if (batterRec != null) {
					return batterRec;
				}
				// 投手IDかチェック
				IRecord pitcherRec = seasonTeam.recordInfo.FindPitcherRecord (uniqueId);
				if (pitcherRec != null) {
					return pitcherRec;
				}
			}
			return null;
		}

		// 打者が「規定打席数」に到達しているか
		static public bool IsRegulationsBats( IRecord record, int gameCount )
		{
			// The record must be a BatterRecord, or the cast yields null and the next line throws.
			// The threshold is gameCount times 3.1, so 10 games require 31 plate appearances.
			BatterRecord  batRec = record as BatterRecord;
			if (gameCount * regulationsBats <= batRec.GetRecord (BatterRecord.Type.Bat))
				return true;
			return false;
		}

		// 投手が「規定投球回数」に到達しているか
		static public bool IsRegulationsInning( IRecord record, int gameCount )
		{
			// The record must be a PitcherRecord. The threshold is gameCount times 3 outs, so 10
			// games require 30 outs, which is 10 innings.
			PitcherRecord pitchRac = record as PitcherRecord;
			if (gameCount * regulationsOuts <= pitchRac.GetRecord(PitcherRecord.Type.Outs))
				return true;
			return false;
		}

		// 野手の成績によるアワードポイントを取得
		static public int GetFielderAwardPoint(IRecord record)
		{
			return SeasonAwardPointFielderTBL.GetPoint (record);
		}

		// 先発投手の成績によるアワードポイントを取得
		static public int GetStarterAwardPoint(IRecord record)
		{
			return SeasonAwardPointStarterTBL.GetPoint (record);
		}

		// 中継ぎ投手の成績によるアワードポイントを取得
		static public int GetRelieferAwardPoint(IRecord record)
		{
			return SeasonAwardPointRelieferTBL.GetPoint (record);
		}

		// チームの順位から報酬のお金を取得する
		static public int GetTeamRankRewardPoint(int teamRank)
		{
			// A rank with no reward row gives 0 money.
			var data = SeasonPennantRaceRewardTBL.GetData (teamRank);
			return data != null ? data.rewardMoney : 0;
		}

		// トップランカーの順位から報酬のお金を取得する
		static public int GetPlayerRewardPoint(PlayerAwardType type, int ranking)
		{
			var data = SeasonPlayerRewardTBL.GetData (type, ranking);
			return data == null ? 0 : data.gold;
		}

		// トップランカーの順位から報酬の購入を取得する
		static public ItemUnit GetPlayerRewardItem(PlayerAwardType type, int ranking)
		{
			var data = SeasonPlayerRewardTBL.GetData (type, ranking);
			// A missing row gives an item unit built from zeros instead of null.
			return data == null ? new ItemUnit(0, 0) : data.item;
		}

		// シーズン試合報酬アイテム習得（複数用）
		static public List<ItemUnit> GetMatchDecoRewardItems(bool isUseTicket, bool isQuick, bool isGameWin, int count, ItemUnit skipItem)
		{
			return SeasonGameRewardItemTBL.GetRewardItems ( isUseTicket, isQuick, isGameWin, count, skipItem );
		}
		static public ItemUnits GetMatchDecoRewardItemsEx(bool isUseTicket, bool isQuick, bool isGameWin, int count, ItemUnit skipItem)
		{
			return new ItemUnits(SeasonGameRewardItemTBL.GetRewardItems ( isUseTicket, isQuick, isGameWin, count, skipItem ));
		}

		// ポストシーズンの報酬データを取得する
		static public SeasonPostSeasonRewardData GetPostSeasonRewardData(SeasonSeries series, bool isWinner, int level)
		{
			// A loser shares its reward type with the winner of the next series down. For example,
			// the S loser and the A winner both get type 2. Series outside S to C use type 0.
			int rewardType = 0;
			switch (series) {
			case SeasonSeries.PostSeason_S: rewardType = isWinner == true ? 1 : 2; break;
			case SeasonSeries.PostSeason_A: rewardType = isWinner == true ? 2 : 3; break;
			case SeasonSeries.PostSeason_B: rewardType = isWinner == true ? 3 : 4; break;
			case SeasonSeries.PostSeason_C: rewardType = isWinner == true ? 4 : 5; break;
			}
			return SeasonPostSeasonRewardTBL.GetData (rewardType, level);
		}

		//--------------------------------------
		// 試合実行時の結果反映ユーティリティ
		//--------------------------------------

		// 「規定打席・規定投球回数」ランキングの『archivement ＿ ranking』データを作成
		static public long GetPlayerRecRankInfo(int league, int uniqueId, int limitRanking = 5)
		{
			// The limit is kept between 0 and 15, and only rankings at or below it are recorded.
			// With limit 3, a 4th place is dropped.
			limitRanking = Mathf.Clamp (limitRanking, 0, 15);

			PlayerRecRanking target = seasonMgr.playerRecRankingEx.GetRecRanking (league);
			if (target == null) {
				return 0;
			}

			PlayerRecRank obj = new PlayerRecRank ();

			// 投手のランキング情報
			var pList = target.recTopRankers.GetTopRankInfoOfPitcher (uniqueId);
			// Pitcher entries are set first and batter entries second, all into the same
			// PlayerRecRank. Its value is returned, or 0 when the league has no ranking.
			if (0 < pList.Count) {
				foreach (var info in pList) {
					if (info.ranking <= limitRanking) {
						obj.SetRanking (info.recType, info.ranking);
					}
				}
			}

			// 打者のランキング情報
			var bList = target.recTopRankers.GetTopRankInfoOfBatter (uniqueId);
			if (0 < bList.Count) {
				foreach (var info in bList) {
					if (info.ranking <= limitRanking) {
						obj.SetRanking (info.recType, info.ranking);
					}
				}
			}

			return obj.value;
		}

		// 指定したチームの選手にランキング情報を反映
		static public bool BuildPlayerRecRankInfo(DataManager matchMgr, FieldType fieldType, int limitRanking = 5)
		{
			// チームが見つからない
			TeamInfo target = matchMgr.teamMgr.GetTeam (fieldType);
			if (target == null) {
				return false;
			}

			// The user's league is the fallback. It is replaced by the team's own league when
			// group data exists for that team number.
			int league = seasonMgr.userTeamLeague;
			TeamGroupData groupData = Manage.Utility.GetTeamGroupData (target.teamNo);
			if (groupData != null) {
				league = groupData.teamLeague;
			}

			// Null player slots are skipped. Every other player's ranking is overwritten with the
			// value computed for that league.
			foreach (var player in target.players) {
				if (player != null) {
					player.ranking = GetPlayerRecRankInfo( league, player.uniqueID, limitRanking );
				}
			}

			return true;
		}

		// ユーザーのチームに（連続記録）を反映
		static public bool BuildUserStreakRecords(DataManager matchMgr)
		{
			// ペナントレース中ではない
			if (seasonMgr.isPennantRace == false) {
				return false;
			}

			// ユーザチームが見つからない
			Team userTeam = seasonMgr.userTeam;
			// The method returns false when the pennant race is not running, the user team is
			// missing in either manager, or the streak list is null.
			if (userTeam == null) {
				return false;
			}
			
			// チームが見つからない
			TeamInfo target = matchMgr.teamMgr.GetUserTeam();
			if (target == null) {
				return false;
			}

			// 連続記録がない
			TeamRecordInfo recordInfo = userTeam.recordInfo;
			if (recordInfo.streakRecords == null) {
				return false;
			}
			// An empty streak list is a success and leaves the loader untouched.
			if (recordInfo.streakRecords.Count <= 0) {
				return true;
			}

			// ロードが見つからない
			GameLoader loader = matchMgr.gameLoader;
			if (loader == null) {
				loader = new GameLoader();
				loader.playInning = 1;
				loader.playType = matchMgr.playType;
				loader.playQuick = matchMgr.playQuick;
				matchMgr.ApplyGameLoader(loader);
			}
			if (loader == null) {
				return false;
			}

			// 連続記録一覧
			List<xStreakRecord> list = new List<xStreakRecord> (recordInfo.streakRecords.Count * 8);

			// 各選手の連続記録を取得
			foreach (var player in target.players) {
				// Ten streak slots are read per player. Only slots with a positive ongoing count
				// are kept, tagged with the slot index.
				StreakRecord streakRecord = recordInfo.FindStreakRecord (player.uniqueID);
				if (streakRecord != null) {
					for (int i = 0; i < 10; ++i) {
						StreakRecord.Value info = streakRecord [i];
						if (0 < info.ongoing) {
							list.Add (new xStreakRecord (streakRecord.playerUID, i, info.ongoing));
						}
					}
				}
			}

			// Loaderに対象チームの連続記録を登録
			switch (target.fieldType) {
			// The list is stored on the side matching the team's field type.
			case FieldType.Home: loader.homeTeamInfo.streakRecords = list; break;
			case FieldType.Away: loader.awayTeamInfo.streakRecords = list; break;
			}

			return true;
		}

		// 指定した選手の成績レコードからシーズン成績を作成
		static public bool BuildSeasonPlayerRecords(DataManager matchMgr, FieldType fieldType)
		{
			// チームが見つからない
			TeamInfo target = matchMgr.teamMgr.GetTeam (fieldType);
			if (target == null) {
				return false;
			}

			// チームが見つからない
			Team team = seasonMgr.teamMgr.FindTeam (target.teamID);
			// A missing season team blocks the build, except in an all-star game, where the team
			// is resolved per player below.
			if (team == null && matchMgr.isAllStar == false) {
				return false;
			}

			// ロードが見つからない
			GameLoader loader = matchMgr.gameLoader;
			// This creates and attaches a loader in the same way as BuildUserStreakRecords.
			if (loader == null) {
				loader = new GameLoader();
				loader.playInning = 1;
				loader.playType = matchMgr.playType;
				loader.playQuick = matchMgr.playQuick;
				matchMgr.ApplyGameLoader(loader);
			}
			if (loader == null) {
				return false;
			}

			// 記録情報一覧
			List<IRecord> list = new List<IRecord> (36);

			// 各選手のシーズン記録を取得
			IRecord record = null;
			// Null slots are skipped. A player with both a batter and a pitcher record adds two
			// entries.
			foreach (var player in target.players) {
				if (player != null) {
					// オールスターの場合は、野手、投手の
					if (matchMgr.isAllStar) {
						int myTeamID = 0;
						// In an all-star game, a player whose card the user owns belongs to the
						// user's team. Anyone else is looked up through the cached lineup map for
						// the current season level.
						if (cardMgr.FindCard (player.uniqueID) != null) {
							myTeamID = seasonMgr.userTeamID;
						} else {
							myTeamID = GetSeasonTeamIDFromPlayerID (seasonMgr.seasonLevel, player.playerID);
						}
						if (0 < myTeamID) {
							team = seasonMgr.teamMgr.FindTeam (myTeamID);
						}
						// A player whose team cannot be resolved is left out of the list.
						if (team == null) {
							continue;
						}
					}

					// 打者IDかチェック
					record = team.recordInfo.FindBatterRecord (player.uniqueID);
					if (record != null) {
						list.Add (record);
					}
					// 投手IDかチェック
					record = team.recordInfo.FindPitcherRecord (player.uniqueID);
					if (record != null) {
						list.Add (record);
					}
				}
			}

			// Loaderに対象チームのシーズン記録を登録
			switch (target.fieldType) {
			// The records go to the home or away side of the loader according to the team's field
			// type.
			case FieldType.Home: loader.homeTeamInfo.seasonRecords = list; break;
			case FieldType.Away: loader.awayTeamInfo.seasonRecords = list; break;
			}

			return true;
		}

		/// <summary>
		/// This maps the current series rank to a result table index: SeriesResult gives 1, and S
		/// to C give 2 to 5. Any other rank sets the index to 0 and returns false.
		/// </summary>
		static public bool CheckPostSeasonResultTBLIndex(out int index)
		{
			switch ((SeasonSeries)seasonMgr.seasonInfo.seriesRank)
			{
			case SeasonSeries.SeriesResult:
				index = 1;
				return true;
			case SeasonSeries.PostSeason_S:
				index = 2;
				return true;
			case SeasonSeries.PostSeason_A:
				index = 3;
				return true;
			case SeasonSeries.PostSeason_B:
				index = 4;
				return true;
			case SeasonSeries.PostSeason_C:
				index = 5;
				return true;
			default:
				index = 0;
				return false;
			}
		}

		//スタミナが不足している投手の数を取得

		static public int GetWarningStaminaPitcherCount()
		{
			int num = 0;
			// The user's team is taken from the current match data by the user's team ID. If it is
			// not there, the count is 0.
			TeamInfo userTeam = SeasonManager.Inst.matchDataMgr.teamMgr.GetTeam( UserBase.Inst.TeamID );
			if( userTeam == null ) { return num; }

			//最新ラインナップの投手を取得し
			List<PlayerBase> PlayerBaseList = userTeam.GetLineupPitchers();
			// Only lineup pitchers with a stamina rate strictly below 0.5 are counted. For
			// example, 0.49 counts but 0.5 does not.
			foreach (PlayerBase _pitcher in PlayerBaseList) {
				if (_pitcher == null) continue;

				//スタミナが閾値以下
				if (_pitcher.staminaRate < 0.5f) {
					num ++;
				}
			}

			return num;
		}

		//選手コンディション不安定な選手の数を取得
		static public int GetWarningConditionPlayerCount()
		{
			int num = 0;
			// The count covers lineup pitchers and lineup batters with a condition below Normal.
			// Null slots are ignored.
			TeamInfo userTeam = SeasonManager.Inst.matchDataMgr.teamMgr.GetTeam( UserBase.Inst.TeamID );
			if( userTeam == null ) { return num; }

			//投手（先発）で調査

			//最新ラインナップの投手を取得し
			List<PlayerBase> PlayerBaseList = userTeam.GetLineupPitchers();
			foreach (PlayerBase _pitcher in PlayerBaseList) {
				if (_pitcher == null) continue;
				//コンディションがよくない
				if (_pitcher.condition < ConditionState.Normal) {
					num ++;
				}
			}

			//野手（打順のみ）で調査

			//最新ラインナップの野手を取得し
			List<PlayerBase> batterBaseList = userTeam.GetLineupBatters();
			// Batters are added to the same running total as pitchers.
			foreach (PlayerBase _batter in batterBaseList) {
				if (_batter == null) continue;
				//コンディションが良くない
				if (_batter.condition < ConditionState.Normal) {
					num ++;
				}
			}

			return num;
		}

		//--------------------------------------
		// ミッション
		//--------------------------------------

		// シーズンゲームミッション (目標指定タイプ) の説明を文字列で返す
		static public string GetGameMissionDesc( int missionID, int level, int goals, int streakRecord)
		{
			// The text stays empty unless the mission exists and lists the requested level.
			string text = string.Empty;
			
			SeasonGameMissionData missionData = SeasonGameMissionTBL.GetData( missionID );
			if( missionData != null )
			{
				for( int i = 0 ; i < missionData.levels.Length ; ++i )
				{
					if( missionData.levels[ i ].level == level )
					{
						// The format receives goals, streakRecord and goals again, in that order,
						// as its three arguments.
						text = Manage.Utility.GetStringFormat( missionData.stringID, goals, streakRecord, goals );
						break;
					}
				}
			}
			return text;
		}
		
		//--------------------------------------
		// ミッションマネージャのユーティリティ
		//--------------------------------------

		// 指定したグループで、一番小さいミッションIDを取得する (前提ミッションの特定用)
		static public int GetFirstSeasonMissionByGroup( int group )
		{
			// A missing manager or an empty mission list gives 0.
			MissionManager manager = seasonMgr.missionMgr;
			if( manager == null ) return 0;
			
			int count = manager.lstInfo.Count;
			if( count == 0 )
			 	return 0;
			
			int uID = 0;
			MissionInfo info = null;
			// This finds the smallest uID within the group, using 0 to mean "none found yet". For
			// example, uIDs 30, 12 and 20 give 12. A group with no missions returns 0.
			for( int i = 0 ; i < count ; ++i )
			{
				info = manager.lstInfo[i];
				if( group != info.group ) continue;
				
				if( uID == 0 )
				{
					uID = info.uID;
				}
				else
				if( uID > info.uID )
				{
					uID = info.uID;
				}
			}
			return uID;
		}

		// 指定したミッションのミッション情報を取得する
		static public MissionInfo GetSeasonMissionInfoByID( int missionID )
		{
			MissionManager manager = seasonMgr.missionMgr;
			if( manager == null ) return null;
			
			return manager.GetMissionInfo( missionID );
			
		}

		//--------------------------------------
		// 行動結果表示
		//--------------------------------------

		// 投手アワードタイプを選手のレコードタイプに変換
		static public UnitEnum.PlayerRecord TranslatePitcherAwardRecordType(SeasonPitcherAwardType type)
		{
			// Each pitcher award type maps to the record type of the same name. Anything unlisted
			// becomes None.
			switch (type) {
			case SeasonPitcherAwardType.P_Win: 			return UnitEnum.PlayerRecord.P_Win;
			case SeasonPitcherAwardType.P_ERA: 			return UnitEnum.PlayerRecord.P_ERA;
			case SeasonPitcherAwardType.P_PStrikeOut: 	return UnitEnum.PlayerRecord.P_PStrikeOut;
			case SeasonPitcherAwardType.P_Inning: 		return UnitEnum.PlayerRecord.P_Inning;
			case SeasonPitcherAwardType.P_Hold: 		return UnitEnum.PlayerRecord.P_Hold;
			case SeasonPitcherAwardType.P_Save: 		return UnitEnum.PlayerRecord.P_Save;
			case SeasonPitcherAwardType.P_WHIP: 		return UnitEnum.PlayerRecord.P_WHIP;
			}
			return UnitEnum.PlayerRecord.None;
		}

		// 打者アワードタイプを選手のレコードタイプに変換
		static public UnitEnum.PlayerRecord TranslateBatterAwardRecordType(SeasonBatterAwardType type)
		{
			// The batter award types map in the same way, with unlisted values falling to None.
			switch (type) {
			case SeasonBatterAwardType.B_AVG: 			return UnitEnum.PlayerRecord.B_AVG;
			case SeasonBatterAwardType.B_HIT: 			return UnitEnum.PlayerRecord.B_HIT;
			case SeasonBatterAwardType.B_Homerun: 		return UnitEnum.PlayerRecord.B_Homerun;
			case SeasonBatterAwardType.B_StealSuccess: 	return UnitEnum.PlayerRecord.B_StealSuccess;
			case SeasonBatterAwardType.B_RBI: 			return UnitEnum.PlayerRecord.B_RBI;
			case SeasonBatterAwardType.B_Runs: 			return UnitEnum.PlayerRecord.B_Runs;
			case SeasonBatterAwardType.B_SLG: 			return UnitEnum.PlayerRecord.B_SLG;
			case SeasonBatterAwardType.B_OBP: 			return UnitEnum.PlayerRecord.B_OBP;
			}
			return UnitEnum.PlayerRecord.None;
		}

		// トップランクの選手数取得：投手分+野手分+内野+外野+DH
		static public int GetAwardRaceTopPlayerCountByTeamID(int teamID, int rankerCount)
		{
			int myPlayerHit = 0;
			List<TopRankerInfo> topPlayers = new List<TopRankerInfo>();

			// 登録された人数(投手の数)をカウントする投手タイプ分ループ
			for (int type = 0; type < (int)SeasonPitcherAwardType.P_MAX; ++type)
			{
				// For each pitcher award type, this counts the team's players in the top
				// rankerCount. A player who ranks in several categories is counted once per
				// category.
				UnitEnum.PlayerRecord recType = TranslatePitcherAwardRecordType((SeasonPitcherAwardType)type);
				topPlayers = Singleton<SeasonManager>.Inst.playerRecRanking.GetTopPlayers(recType, false, rankerCount);
		
				if (topPlayers == null) continue;
			
				foreach (TopRankerInfo targetPlayerInfo in topPlayers)
				{
					if(teamID == targetPlayerInfo.teamID){
						myPlayerHit++;
					}
				}
			}
			
			// 登録された人数(野手の数)をカウントする野手タイプ分ループ
			for (int type = 0; type < (int)SeasonBatterAwardType.B_MAX; ++type)
			{
				// Batter award rankings are requested with the batter flag set to true and are
				// counted in the same way.
				UnitEnum.PlayerRecord recType = TranslateBatterAwardRecordType((SeasonBatterAwardType)type);
				topPlayers = Singleton<SeasonManager>.Inst.playerRecRanking.GetTopPlayers(recType, true, rankerCount);
		
				if (topPlayers == null) continue;
				foreach (TopRankerInfo targetPlayerInfo in topPlayers)
				{
					if(teamID == targetPlayerInfo.teamID){
						myPlayerHit++;
					}
				}
			}
			
			// 登録された人数(ポジション)をカウントする野手タイプ分ループ
			for (PlayerPosition type = PlayerPosition.DH; type < PlayerPosition.SP; ++type)
			{
				// Positions from DH up to, but not including, SP are scanned. Only the first
				// rankerCount entries are checked, or fewer if the list is shorter.
				PlayerPosInfo posPlayers = Singleton<SeasonManager>.Inst.playerPosRanking.FindPlayerPosInfo(type);

				if (posPlayers == null) continue;
				if (posPlayers.players.Count == 0) continue;
				
				for (int i = 0; i < rankerCount; i++) {
					if( i >= posPlayers.players.Count ){
						break;
					}
					PlayerPoint targetPlayerInfo = posPlayers.players[i];

					if (targetPlayerInfo == null) continue;

					if(teamID == targetPlayerInfo.teamID){
						myPlayerHit++;
					}
				}			
			}
			
			return myPlayerHit;
		}

		//--------------------------------------
		// ホームラン競争のラウンド
		//--------------------------------------

		// ホームラン競争のラウンド取得
		static public int GetSeasonHomerunDerbyRoundIndex()
		{
			// This returns -1 when no schedule exists for the current season level.
			List<SeasonScheduleData> schedule = GetSeasonScheduleList (seasonMgr.seasonLevel);
			if (schedule == null) {
				return -1;
			}

			// 自分の試合のスケジュールのホームラン競争する試合の「round」を返す
			List<SeasonScheduleData> myScheduleList = new List<SeasonScheduleData> ();
			// Only games where the user's team plays home or away are kept, and they stay in
			// schedule order.
			foreach (var item in schedule) {
				if (item.awayTeamID == seasonMgr.userTeamID || item.homeTeamID == seasonMgr.userTeamID) {
					myScheduleList.Add (item);
				}
			}

			// The round of the first user game with a positive hrDerby value is returned, or -1 if
			// there is none.
			foreach (var item in myScheduleList) {
				if (0 < item.hrDerby) {
					return item.round;
				}
			}

			return -1;
		}
	}

}
