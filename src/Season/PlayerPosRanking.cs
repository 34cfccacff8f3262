/*
 * Builds per-position player rankings for one league, or for every team when league is 0 or below,
 * from season records held by a TeamManager, and picks team and match MVPs. Init must run before
 * RefreshPlayerPosRanking, which rebuilds the position lists, fills them from batter records and
 * then pitcher records, and calls RankSorting on each list. FindPlayerPosInfo and both
 * GetTopPlayer overloads read those lists and return null until a refresh fills them. The static
 * MVP methods work only on the game records passed to them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Match;
using Season;

namespace Season
{
    //リーグ毎あります
    public class PlayerPosRanking
    {
        private TeamManager teamMgr;
        /// <summary>
        /// One PlayerPosInfo per ranked position, in the order ApplyPlayerPosList adds them; that
        /// order decides ties in GetTopPlayer(int, int).
        /// </summary>
        private List<PlayerPosInfo> playerPosList;
        public int league { get; private set; }
        public bool isUser { get; private set; }

        public bool isValid
        {
            // Any list content counts, so this turns true as soon as ApplyPlayerPosList runs and
            // stays true until a clear.
            get { return 0 < playerPosList.Count; }
        }    //データ取得済みチェック

        //----------------------------------------------------------
        //インスタンス
        public PlayerPosRanking(int league = 0)
        {
            this.league = league;
            this.isUser = false;
            // Capacity 13 fits the ten regular positions plus the three added for all-star
            // rankings.
            playerPosList = new List<PlayerPosInfo>(13);
        }

        //チームマネージャーの設定と自軍所属チェック
        public void Init(TeamManager tMgr)
        {
            this.teamMgr = tMgr;
            playerPosList.Clear();

            // Reset first so that a manager without the user team leaves it false; it turns true
            // if any team the manager holds is the user's, whatever that team's league.
            isUser = false;
            foreach (Team team in this.teamMgr.teams)
            {
                if (team.isUserTeam)
				{
                    isUser = true;
                    break;
                }
            }
        }

        public void Clear()
        {
            // Init must run again before any refresh, because the Refresh methods read
            // teamMgr.teams.
            this.teamMgr = null;
            isUser = false;
            playerPosList.Clear();
        }

        public void ApplyPlayerPosList(bool isAllStar)
        {
            // Appends without clearing, so callers clear first; a second call without clearing
            // would add duplicates that FindPlayerPosInfo never reaches, since it returns the
            // first match.
            playerPosList.Add(new PlayerPosInfo(PlayerPosition.C));
            playerPosList.Add(new PlayerPosInfo(PlayerPosition.FB));
            playerPosList.Add(new PlayerPosInfo(PlayerPosition.SB));
            playerPosList.Add(new PlayerPosInfo(PlayerPosition.TB));
            playerPosList.Add(new PlayerPosInfo(PlayerPosition.SS));
            playerPosList.Add(new PlayerPosInfo(PlayerPosition.LF));
            playerPosList.Add(new PlayerPosInfo(PlayerPosition.CF));
            playerPosList.Add(new PlayerPosInfo(PlayerPosition.RF));
            playerPosList.Add(new PlayerPosInfo(PlayerPosition.DH));
            playerPosList.Add(new PlayerPosInfo(PlayerPosition.P));

			if (isAllStar)
			{
                // SP, RP and CP lists exist only for all-star rankings; without them
                // FindPlayerPosInfo returns null for these positions and the Refresh methods skip
                // them.
                playerPosList.Add(new PlayerPosInfo(PlayerPosition.SP));
                playerPosList.Add(new PlayerPosInfo(PlayerPosition.RP));
                playerPosList.Add(new PlayerPosInfo(PlayerPosition.CP));
            }
        }

        public void ClearPlayerPosList()
        {
            playerPosList.Clear();
        }

        //都度呼び出されても問題ないようにする
        public void RefreshPlayerPosRanking(bool isForce = false, bool isAllStar = false)
        {
            // A filled ranking is kept unless isForce is set, even when isAllStar differs from the
            // earlier build.
            if (isValid && isForce == false)
                return;

            // Order matters: the lists must exist before the Refresh methods look them up, and
            // RankSorting runs only after every team's players have been added.
            ClearPlayerPosList();

            //初期化
            ApplyPlayerPosList(isAllStar);

            //各ポジションランキングの設定
            RefreshFielderPosition(isAllStar);
            RefreshPitcherPosition(isAllStar);

            //リーグ内順位を付けておく
            foreach (PlayerPosInfo pInfo in playerPosList)
            {
                pInfo.RankSorting();
            }
        }

        //野手ランキングの設定（P以外）
        private void RefreshFielderPosition(bool isAllStar)
        {
			foreach (Team team in teamMgr.teams)
			{
                if (0 < league && league != team.league)
                    continue;
                
                foreach (BatterRecord record in team.recordInfo.batterRecords)
                {
                    // Each batter record goes to the list for the player's main position; a
                    // position with no list, such as SP outside all-star rankings, drops the
                    // record.
                    PlayerPosInfo pInfo = FindPlayerPosInfo(Manage.Utility.GetPlayerMainPosition(record.playerUID));
                    if (pInfo != null)
                    {
                        pInfo.AddPlayer(PlayerPoint.GetFielderPoint(record, team.rankInfo.gameCount, team.isUserTeam));
                    }
                }

                // For all-star rankings, every team but the user's also adds its starting lineup:
                // slot i pairs startingBatterLineUp[i] with the position code in
                // startingBatterPosition[i], and slots at 0 or below are empty.
                if (isAllStar && team.isUserTeam == false)
				{
                    //オールスターの場合はスタメンでランキング決めないとダメ
                    var lineup = SeasonTeamLineupTBL.GetData(team.teamID, true);
                    if (lineup != null)
                    {
                        for (int i = 0; i < lineup.startingBatterLineUp.Length; ++i)
                        {
                            if (0 < lineup.startingBatterLineUp[i])
                            {
                                PlayerPosInfo info = FindPlayerPosInfo((PlayerPosition)lineup.startingBatterPosition[i]);
                                if (info != null)
                                {
                                    info.AddPlayer(PlayerPoint.GetBatterNonPoint(team.teamID, lineup.startingBatterLineUp[i], team.isUserTeam));
                                }
                            }
                        }
                    }
                }
            }
        }

        //投手系ランキングの設定
        private void RefreshPitcherPosition(bool isAllStar)
        {
            foreach (Team team in teamMgr.teams)
            {
				if (0 < league && league != team.league)
					continue;

                // P always exists after ApplyPlayerPosList; SP, RP and CP are null outside
                // all-star rankings, so their AddPlayer calls are skipped then.
                PlayerPosInfo mainPosInfo = FindPlayerPosInfo(PlayerPosition.P);

                PlayerPosInfo starterInfo = FindPlayerPosInfo(PlayerPosition.SP);
                PlayerPosInfo releiverInfo = FindPlayerPosInfo(PlayerPosition.RP);
                PlayerPosInfo closeInfo = FindPlayerPosInfo(PlayerPosition.CP);

                foreach (PitcherRecord record in team.recordInfo.pitcherRecords)
                {
                    // Only SP, RP and CP main positions are ranked here; any other main position
                    // leaves the record out.
                    var position = Manage.Utility.GetPlayerMainPosition(record.playerUID);
                    switch (position)
                    {
						case PlayerPosition.SP:
						{
                            // The same PlayerPoint object goes into both the overall P list and
                            // the role list.
                            PlayerPoint point = PlayerPoint.GetStarterPoint(record, team.rankInfo.gameCount, team.isUserTeam);
                            if (mainPosInfo != null)
                            {
                                mainPosInfo.AddPlayer(point);
							}
							if (starterInfo != null)
							{
								starterInfo.AddPlayer(point);
							}
						}
						break;
						case PlayerPosition.RP:
						{
                            PlayerPoint point = PlayerPoint.GetRelieferPoint(record, team.rankInfo.gameCount, team.isUserTeam);
                            if (mainPosInfo != null)
							{
								mainPosInfo.AddPlayer(point);
							}
							if (releiverInfo != null)
							{
								releiverInfo.AddPlayer(point);
							}
						}
						break;
						case PlayerPosition.CP:
						{
                            // Closers are scored with the reliever formula, like RP.
                            PlayerPoint point = PlayerPoint.GetRelieferPoint(record, team.rankInfo.gameCount, team.isUserTeam);
							if (mainPosInfo != null)
							{
								mainPosInfo.AddPlayer(point);
							}
							if (closeInfo != null)
							{
                                closeInfo.AddPlayer(point);
							}
						}
						break;
					}
                }

				if (isAllStar && team.isUserTeam == false)
				{
                    //オールスターの場合はスタメンでランキング決めないとダメ
                    var lineup = SeasonTeamLineupTBL.GetData(team.teamID, true);
                    if (lineup != null)
                    {
                        //先発
                        for (int i = 0; i<lineup.startingPitcher.Length; ++i)
						{
                            if (0 < lineup.startingPitcher[i] && starterInfo != null)
                            {
                                starterInfo.AddPlayer(PlayerPoint.GetPitcherNonPoint(team.teamID, lineup.startingPitcher[i], team.isUserTeam));
							}
						}
                        //中継ぎ
                        for (int i = 0; i < lineup.subPitcher.Length; ++i)
						{
                            if (0 < lineup.subPitcher[i])
                            {
                                // Every filled subPitcher slot but the last goes to RP, and the
                                // last slot goes to CP: with Length 5, slots 0 to 3 rank as
                                // relievers and slot 4 as the closer.
                                if (i+1 < lineup.subPitcher.Length)
								{
                                    if (releiverInfo != null)
                                    {
                                        releiverInfo.AddPlayer(PlayerPoint.GetPitcherNonPoint(team.teamID, lineup.subPitcher[i], team.isUserTeam));
                                    }
                                }
                                else
								{
                                    if (closeInfo != null)
                                    {
                                        closeInfo.AddPlayer(PlayerPoint.GetPitcherNonPoint(team.teamID, lineup.subPitcher[i], team.isUserTeam));
                                    }
                                }
                            }
						}
                    }
                }
            }
        }

        //特定のポジションのランキング情報取得
        public PlayerPosInfo FindPlayerPosInfo(PlayerPosition pos)
        {
            // Linear scan that returns the first list with that position, or null before
            // ApplyPlayerPosList has run or for a position that was not added.
            foreach (PlayerPosInfo info in playerPosList)
            {
                if (info.position == pos)
                    return info;
            }
            return null;
        }

        //特定のポジションのトップ（自軍優先）を取得
        public PlayerPoint GetTopPlayer(PlayerPosition pos, int userTeamID)
        {
            var info = FindPlayerPosInfo(pos);
            if (info == null)
                return null;
            return info.GetFirstPlayer(userTeamID);
        }

		//全ポジションのトップを取得（自軍優先）
        //groupKey 0:all 1:P 2:野手
		public PlayerPoint GetTopPlayer(int userTeamID, int groupKey = 0)
        {
            PlayerPoint top = null;
            for (int j=0; j< playerPosList.Count; ++j)
            {
                PlayerPosInfo info = playerPosList[j];
                // groupKey 1 keeps only the P list; any other positive value keeps every list but
                // P, which in all-star rankings includes SP, RP and CP; 0 or below keeps all
                // lists.
                if (0 < groupKey)
                {
                    if (groupKey == 1)
                    {
                        if (info.position != PlayerPosition.P)
                            continue;
                    }
                    else
                    {
                        if (info.position == PlayerPosition.P)
                            continue;
                    }
                }

                var p = info.GetFirstPlayer(userTeamID);
				if (p != null)
				{
                    // The higher point wins; on a tie the user team's player replaces another
                    // team's, and otherwise the earlier list keeps it. Example: C at 50 for team
                    // 2, then SS at 50 for user team 1, gives SS.
                    if (top == null) top = p;
                    else if (top.point < p.point) top = p;
                    else if (top.point == p.point && top.teamID != userTeamID && p.teamID == userTeamID) top = p;
                }
            }
            return top;
        }

		//---------------------------------------------------------
		//試合中の各リーグのランキング
		//リーグ内の選手情報を取得
		private static void AddPlayerPoint(List<PlayerPoint> lstPlayer, PlayerPoint player)
        {
            // Players match on record.uID; the merged entry is appended at the end, which does no
            // harm because GetTeamMVP sorts afterwards.
            foreach (PlayerPoint point in lstPlayer)
            {
                //同一選手がいたらポイント高い方でランキング再設定
                if (point.record.uID == player.record.uID)
                {
                    // Removing inside foreach works only because the method returns right after,
                    // before the enumerator advances and would throw.
                    lstPlayer.Remove(point);
					// The higher-point entry is passed first to MixGamePlayPoint; on equal points
					// the existing entry goes first.
					if (point.point < player.point)
					{
                        lstPlayer.Add(PlayerPoint.MixGamePlayPoint(player, point));
                    }
                    else
					{
                        lstPlayer.Add(PlayerPoint.MixGamePlayPoint(point, player));
                    }
                    return;
                }
            }
            lstPlayer.Add(player);
        }

        //特定のチームのMVP選手を取得
        //スポーンの場合は登板投手or出場野手からMVPを選ぶ
        public static PlayerPoint GetTeamMVP(TeamRecord record)
        {
            if (record == null)
                return null;

            List<PlayerPoint> lstPlayer = new List<PlayerPoint>();
            // Batters are added directly and pitchers are merged through AddPlayerPoint, so a
            // pitcher who also batted appears once.
            foreach (BatterRecord batter in record.batterRecords)
            {
                lstPlayer.Add(PlayerPoint.GetGamePlayPoint(batter, false));
            }
            foreach (PitcherRecord pitcher in record.pitcherRecords)
            {
                AddPlayerPoint(lstPlayer, PlayerPoint.GetGamePlayPoint(pitcher, false));
            }
            // The result is the first entry under PlayerPoint.Compare, or null when the record has
            // no batters or pitchers.
            lstPlayer.Sort(PlayerPoint.Compare);

            return (0 < lstPlayer.Count) ? lstPlayer[0] : null;
        }

        //試合のMVP選手を取得
        //ポイント差で自軍ぽけどポイントが決まるので試合ごとにMVP選手設定となる
        public static PlayerPoint GetMatchMVP(GameResult result)
        {
            if (result == null)
                return null;

            PlayerPoint awayMVP = PlayerPosRanking.GetTeamMVP(result.awayTeamRecord);
            PlayerPoint homeMVP = PlayerPosRanking.GetTeamMVP(result.homeTeamRecord);
            // If only one side has an MVP, that one is returned; the result is null only when both
            // records give none.
            if (awayMVP == null || homeMVP == null)
            {
                if (awayMVP != null)
                    return awayMVP;
                else if (homeMVP != null)
                    return homeMVP;
                else
                    return null;
            }

            // Ties go to the home team: home 30 against away 30 returns homeMVP.
            return (homeMVP.point >= awayMVP.point) ? homeMVP : awayMVP;
        }
    }
}
