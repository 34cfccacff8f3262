//------------------------------------------------------
// シーズンのチームクラス
//------------------------------------------------------

namespace Season
{
	//------------------------------------------
	// シーズンのチームクラス
	// 情報の一元化用のクラスになります。
	//------------------------------------------
	public class Team
	{
		//--------------------------------------
		// 列挙
		//--------------------------------------

		// 値
		private enum Value 
		{ 
			/// <summary>
			/// The value 5 sets the length of the starting-pitcher rotation. The starter property
			/// takes gameCount modulo 5, so it always yields an index from 0 to 4. For example,
			/// gameCount 12 gives starter 2, and gameCount 15 wraps back to 0.
			/// </summary>
			MaxStarter = 5,		// 先発投手数

		};

		//--------------------------------------
		// プロパティ
		//--------------------------------------
		
		// ユーザーのチームか
		// ※シーズンデータから取得する
		public bool isUserTeam { get; private set; }

		// チームID
		public int teamID { get; private set; }

		// シードナンバー(nullなら存在していない)
		public int seedNo { get; private set; }

		// チームランク情報
		// ※順位
		public TeamRankInfo rankInfo { get; private set; }

		// チーム記録情報(デフォルト)
		// ※流動的に成績が変わるもの
		public TeamRecordInfo recordInfo { get; private set; }
		
		// チーム記録情報（ポストシーズン用)
		// ※流動的に成績が変わるもの
		public TeamRecordInfo recordInfoPS { get; private set; }

		// 対象チームの累計成績
		public TeamTotalRecord totalRecord { get; private set; }

		// 対象チームの合計戦績
		public OtherRecord totalResult { get; private set; }

		// 試合数
		// いまのところRankInfoから取得できるが
		// ランクインフォは正確なゲーム数情報を保持していないため、暫定的に保持しておきます
		public int gameCount { get; private set; }
		
		// 現在の先発投手
		public int starter { get { return gameCount % (int)Value.MaxStarter; } }

		// 現在のチームの順位
		public int ranking { get { return rankInfo.ranking; } }
		
		// リーグ
		public int league { get { return rankInfo.league; } }
		
		// 地区
		public int division { get { return rankInfo.division; } }

		//--------------------------------------
		// オブジェクト生成時
		//--------------------------------------

		public Team(int tID, int sID, int league, int division, bool isUser)
		{
			//チームベース
			isUserTeam = isUser;
			// After construction, seedNo is 0 until SetSeedNo runs, and gameCount is 0 until one
			// of the SetGameCount methods runs, so starter starts at 0. The regular-season record
			// receives isUser for both of its flags, while the post-season record always receives
			// false for both. totalRecord and totalResult stay null until their setters are
			// called, so callers must check them before use.
			teamID = tID;

			// 各制限内容はランキング時に設定する
			seedNo = 0;

			// ランク情報
			rankInfo = new TeamRankInfo (tID, sID, league, division);
			
			// 成績情報（デフォルト）
			recordInfo = new TeamRecordInfo(tID, isUser, isUser);
			
			// 成績情報（ポストシーズン用）
			recordInfoPS = new TeamRecordInfo (tID, false, false);
			
			// チーム累計成績
			totalRecord = null;
			
			// チーム合計戦績
			totalResult = null; 

		}
		
		//--------------------------------------
		// プロパティメソッド
		//--------------------------------------

		// ホーム、アウェイ関係なくシードナンバーセット
		public void SetSeedNo(int no)
		{
			// The new number replaces any earlier one with no range check, and nothing else in the
			// class reads seedNo.
			seedNo = no;
		}

		// 試合数セット
		public void SetGameCount(int count) { gameCount = count; }
		
		// 試合数をランクインフォから取得
		public void SetGameCountFromRankInfo() { gameCount = rankInfo.gameCount; }

		// 累計成績セット
		public void SetTotalSeasonRecord(TeamTotalRecord rec) {	totalRecord = rec; }
		
		// チーム合計戦績セット
		public void SetTotalSeasonResult(OtherRecord rec) {	totalResult = rec; }
	}

}
