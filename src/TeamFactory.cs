/*
 * Builds TeamInfo rosters for matches and registers them with a DataManager's teamMgr. Most public
 * Build methods check their inputs and call a private _Build_* helper. That helper reads
 * TeamListTBL and TeamGroupTBL and fills a 25-slot players array. The public method then sets
 * bPlay, userCode and fieldType before calling AddTeam. AI teams come from SeasonTeamLineupTBL,
 * the user's team from a RosterManager roster, all-star teams from a Season.AllStarTeam list, and
 * tutorial teams from tutorial lineup tables. Helpers return null when a table row is missing, and
 * the public methods turn that into a logged error and false.
 */
using UnityEngine;
using Match;

public static class TeamFactory
{
    /// <summary>
    /// Fills players with up to 11 pitchers, then up to 14 batters, packed from index 0 in that
    /// order and skipping empty or unknown IDs. A slot's array index is therefore not its lineup
    /// spot; that lives in pitcherIndex and batterIndex. Stats and deck are applied last, once all
    /// players exist.
    /// </summary>
    static TeamInfo _Build_AITeam(int teamID, int starter, int level, int enchant, bool isWithDH)
    {
        var listData = TeamListTBL.GetData(teamID); if (listData == null) return null;
        var teamData = TeamGroupTBL.GetData(listData.teamNo); if (teamData == null) return null;
        var lineupData = SeasonTeamLineupTBL.GetData(teamID, isWithDH); if (lineupData == null) return null;

        // starter is clamped to 0..11, so 15 becomes 11. The deck comes from the level-based AI
        // deck, and the uniforms from the team list row indexed by FieldType.
        TeamInfo team = new TeamInfo
        {
            teamName = Manage.Utility.GetString(teamData.teamNameFullNo),
            teamID = teamID,
            teamNo = listData.teamNo,
            starter = Mathf.Clamp(starter, 0, 11),
            players = new PlayerBase[25],
            teamDeckIDs = Season.Utility.GetSeasonDifficultAITeamDeck(level),
            teamUniformID = 0,
            awayUniformID = listData.teamUniform[(int)FieldType.Away],
            homeUniformID = listData.teamUniform[(int)FieldType.Home],
        };

        int playerIndex = 0;

        //pitcher
        for (int i = 0; i < 11; i++)
        {
            // Lineup slots 0-4 read startingPitcher[0..4] and slots 5-10 read subPitcher[0..5];
            // for example, i = 7 uses subPitcher[2].
            int pitcherID = i >= 5 ? lineupData.subPitcher[i - 5] : lineupData.startingPitcher[i];
            PlayerData playerData = pitcherID <= 0 ? null : PlayerTBL.GetData(pitcherID);
            if (playerData == null) continue;

            PlayerBase player = PlayerFactory.BuildNewCard(pitcherID, enchant, 0);
            if (player == null) continue;

            player.pitcherIndex = i;
            // The role follows the slot: 0-4 get SP, 5-9 get RP and 10 gets CP.
            player.pitcherPosition = GetPitcherPositionByLineup(i);
            player.condition = ConditionState.Normal;
            player.staminaRate = 1f;

            team.players[playerIndex++] = player;
        }

        // batter
        for (int i = 0; i < 14; i++)
        {
            // Slots below BATTING_ORDER_MAX come from the starting lineup with their table
            // position. Later slots are bench players from subBatter and get position 13.
            int batterID = i >= GameDefine.BATTING_ORDER_MAX ? lineupData.subBatter[i - GameDefine.BATTING_ORDER_MAX] : lineupData.startingBatterLineUp[i];
            int position = i >= GameDefine.BATTING_ORDER_MAX ? 13 : lineupData.startingBatterPosition[i];
            PlayerData playerData = batterID <= 0 ? null : PlayerTBL.GetData(batterID);
            if (playerData != null)
            {
                PlayerBase player = PlayerFactory.BuildNewCard(batterID, enchant, 0);
                if (player != null)
                {
                    player.batterIndex = i;
                    player.batterPosition = (PlayerPosition)position;
                    player.condition = ConditionState.Normal;
                    player.staminaRate = 1f;

                    team.players[playerIndex++] = player;
                }
            }
            else if (position == 0)
            {
                // A starting slot with no batter ID and position 0 goes to the player whose
                // pitcherIndex equals team.starter. That player keeps his pitcher data and also
                // takes this batting slot.
                foreach (var player in team.players)
                {
                    if (null == player) continue;
                    if (player.pitcherIndex != team.starter) continue;

                    player.batterIndex = i;
                    player.batterPosition = (PlayerPosition)position;
                    break;
                }
            }
        }

        // Level-based stat changes run before the team deck is applied, and both act on the
        // finished players array.
        Season.Utility.ApplyAITeamStat(team, level);
        TeamDeck.Utility.ApplyTeamDeck(team);

        return team;
    }

    /// <summary>
    /// Maps a pitcher lineup index to a role: 0-4 starter, 5-9 reliever, 10 and above closer.
    /// </summary>
    static PlayerPosition GetPitcherPositionByLineup(int index)
    {
        if (index < 5)
            return PlayerPosition.SP;

        if (index < 10) 
            return PlayerPosition.RP;

        return PlayerPosition.CP;
    }

    /// <summary>
    /// Uses teamID as both the team to build and the userCode.
    /// </summary>
    public static bool BuildSeasonAITeam(DataManager dataMgr, FieldType fieldType, int teamID, int starter = 0, int level = 1, int enchant = 1, bool bPlay = false)
    {
        return BuildSeasonAITeamEx(dataMgr, teamID, fieldType, teamID, starter, level, enchant, bPlay);
    }

    public static bool BuildSeasonAITeamEx(DataManager dataMgr, int uniqueCode, FieldType fieldType, int teamID, int starter = 0, int level = 1, int enchant = 1, bool bPlay = false)
    {
        if (dataMgr == null)
        {
            Debug.LogError("[TEAM] AITeam build error!");
            return false;
        }

        // isWithDH from the DataManager selects which lineup row is read.
        TeamInfo aiTeam = _Build_AITeam(teamID, starter, level, enchant, dataMgr.isWithDH);
        if (aiTeam == null)
        {
            Debug.LogErrorFormat("[TEAM] AITeam build error! : {0}, {1}, {2}", dataMgr.gameMode, fieldType, teamID);
            return false;
        }

        aiTeam.bPlay = bPlay;
        aiTeam.userCode = uniqueCode;
        aiTeam.fieldType = fieldType;
        aiTeam.synergyIDs = new Synergy.IDs();

        dataMgr.teamMgr.AddTeam(aiTeam);
        Debug.LogFormat("[TEAM] AITeam build success! : {0}, {1}, {2}", dataMgr.gameMode, aiTeam.fieldType, aiTeam.teamID);
        return true;
    }

    #region All Star
    /// <summary>
    /// Players with a uniqueID above 0 are clones of the user's owned cards and are not adjusted by
    /// level. All others are new cards built from playerID and adjusted by level. Each player
    /// becomes either a pitcher or a batter, never both, and the unused role is set to None and -1.
    /// </summary>
    static TeamInfo _Build_AllStarTeam(Season.AllStarTeam team, int enchant, int level)
    {
        var listData = TeamListTBL.GetData(team.teamID); if (listData == null) return null;
        var teamData = TeamGroupTBL.GetData(listData.teamNo); if (teamData == null) return null;

        TeamInfo teamInfo = new TeamInfo
        {
            teamName = Manage.Utility.GetString(teamData.teamNameFullNo),
            teamID = team.teamID,
            teamNo = listData.teamNo,
            starter = 0,
            players = new PlayerBase[25],
            teamDeckIDs = new TeamDeck.IDs(),
            teamUniformID = 0,
            awayUniformID = listData.teamUniform[(int)FieldType.Away],
            homeUniformID = listData.teamUniform[(int)FieldType.Home],
        };
        
        int playerIndex = 0;
        foreach (var info in team.players)
        {
            PlayerBase player = null;
            if (info.uniqueID > 0)
            {
                // Cloning keeps the owned card unchanged by the stamina, condition and lineup
                // edits below.
                PlayerBase findPlayer = CardManager.Inst.FindCard(info.uniqueID);
                if (findPlayer != null)
                {
                    player = findPlayer.Clone();
                }
            }
            else
            {
                player = PlayerFactory.BuildNewCard(info.playerID, enchant, 0);
                Season.Utility.ApplyAIPlayerStat(player, level);
            }

            if (null != player)
            {
                player.staminaRate = 1f;
                player.condition = ConditionState.Normal;

                if (Manage.Utility.IsPitcherPosition(info.position))
                {
                    player.pitcherPosition = info.position;
                    player.pitcherIndex = info.lineup;
                    player.batterPosition = PlayerPosition.None;
                    player.batterIndex = -1;
                }
                else
                {
                    player.pitcherPosition = PlayerPosition.None;
                    player.pitcherIndex = -1;
                    player.batterPosition = info.position;
                    player.batterIndex = info.lineup;
                }

                teamInfo.players[playerIndex++] = player;
            }
            else
            {
                // A missing card leaves no gap, because playerIndex only advances for added
                // players, so later players shift down one slot.
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();
            }
        }

        return teamInfo;
    }
    public static bool BuildSeasonAllStarTeam(DataManager dataMgr, FieldType fieldType, Season.AllStarTeam team, int level, int enchant = 1, bool bPlay = false)
    {
        if (dataMgr == null)
        {
            Debug.LogError("[TEAM] AllStar Team build error!");
            return false;
        }

        TeamInfo seasonTeam = _Build_AllStarTeam(team, enchant, level);
        if (seasonTeam == null)
        {
            Debug.LogErrorFormat("[TEAM] AllStar Team build error! : {0}, {1}, {2}", dataMgr.gameMode, fieldType, team.teamID);
            return false;
        }

        seasonTeam.bPlay = bPlay;
        // The all-star team's teamID doubles as the userCode.
        seasonTeam.userCode = team.teamID;
        seasonTeam.fieldType = fieldType;
        seasonTeam.synergyIDs = new Synergy.IDs();
        
        dataMgr.teamMgr.AddTeam(seasonTeam);
        Debug.LogFormat("[TEAM] AllStar Team build success! : {0}, {1}, {2}", dataMgr.gameMode, seasonTeam.fieldType, seasonTeam.teamID);
        return true;
    }
    #endregion

    /// <summary>
    /// Returns a clone of orgPlayer placed in srcPlayer's batting and pitching slots, so the
    /// replacement takes over the lineup spot of the player it swaps out.
    /// </summary>
    private static PlayerBase CloneLineupInfo(PlayerBase orgPlayer, PlayerBase srcPlayer)
    {
        PlayerBase player = orgPlayer.Clone();
        player.batterIndex = srcPlayer.batterIndex;
        player.batterPosition = srcPlayer.batterPosition;
        player.pitcherIndex = srcPlayer.pitcherIndex;
        player.pitcherPosition = srcPlayer.pitcherPosition;

        return player;
    }
    /// <summary>
    /// Builds the user's roster team with DH and starter 0, then swaps in the given starting
    /// pitcher and batter before registering it.
    /// </summary>
    public static bool BuildSeasonHRDerby(DataManager dataMgr, FieldType fieldType, int teamID, PlayerBase player, bool bPlay, int pitcherID, int uniformSpecID)
    {
        if (dataMgr == null)
        {
            Debug.LogError("[TEAM] HRDerby build error!");
            return false;
        }

        if (player == null)
        {
            Debug.LogErrorFormat("[TEAM] HRDerby build error! : {0}", dataMgr.gameMode);
            return false;
        }

        TeamInfo myTeam = _Build_MyTeam(teamID, dataMgr.playRoster, 0, true);
        if (myTeam == null)
        {
            Debug.LogErrorFormat("[TEAM] AITeam build error! : {0}, {1}, {2}, {3}, {4}", dataMgr.gameMode, dataMgr.playRoster, fieldType, teamID, player.playerID);
            return false;
        }

        myTeam.bPlay = bPlay;
        // Away gets userCode 101 and Home gets 102.
        myTeam.userCode = fieldType == FieldType.Away ? 101 : 102;
        myTeam.fieldType = fieldType;
        myTeam.teamUniformID = uniformSpecID;
        myTeam.awayUniformID = Manage.Utility.GetGameUniformID(FieldType.Away, uniformSpecID, teamID);
        myTeam.homeUniformID = Manage.Utility.GetGameUniformID(FieldType.Home, uniformSpecID, teamID);

        // 선발투수 변경
        PlayerBase pitcher = PlayerFactory.BuildNewCard(int.MaxValue, pitcherID);
        // The player whose pitcherIndex equals myTeam.starter (0 here) is replaced by the newly
        // built pitcher card. If none matches, index ends one past the last slot and nothing
        // changes.
        int index;
        for (index = 0; index < myTeam.players.Length; index++)
        {
            if (null == myTeam.players[index])      continue;
            if (myTeam.players[index].pitcherIndex != myTeam.starter) continue;

            myTeam.players[index] = CloneLineupInfo(pitcher, myTeam.players[index]);
            break;
        }

        // 타자 변경
        bool isChange = false;
        // First looks for a roster player with the same playerNO and replaces only that player.
        for (int i = 0; i < myTeam.players.Length; ++i)
        {
            if (null == myTeam.players[i])          continue;
            if (myTeam.players[i].playerNO != player.playerNO)
                        continue;

            myTeam.players[i] = CloneLineupInfo(player, myTeam.players[i]);
            isChange = true;
            break;
        }

        if (!isChange)
        {
            // 같은 선수가 없으면 1번 타자를 변경
            for (int i = 0; i < myTeam.players.Length; ++i)
            {
                // Compares batterIndex with myTeam.starter, which is 0 here, so the leadoff batter
                // is replaced. There is no break, so every player in batting slot 0 is swapped.
                if (null == myTeam.players[i])      continue;
                if (myTeam.players[i].batterIndex != myTeam.starter)
                            continue;

                myTeam.players[i] = CloneLineupInfo(player, myTeam.players[i]);
            }
        }

        dataMgr.teamMgr.AddTeam(myTeam);
        Debug.LogFormat("[TEAM] MyTeam build success! : {0}, {1}, {2}, {3}, {4}", dataMgr.gameMode, dataMgr.playRoster, myTeam.fieldType, myTeam.teamID, player.playerID);
        return true;
    }
    /// <summary>
    /// Unpacks an HRDerbyPlayerEx; its isUserCtrl becomes bPlay.
    /// </summary>
    public static bool BuildSeasonHRDerbyEx(DataManager dataMgr, FieldType fieldType, HRDerbyPlayerEx hrPlayer, int pitcherID, int uniformSpecID = 0)
    {
        return BuildSeasonHRDerby(dataMgr, fieldType, hrPlayer.player.teamID, hrPlayer.player.player, hrPlayer.isUserCtrl, pitcherID, uniformSpecID);
    }

    /// <summary>
    /// Players are cloned into slots in list order, so match edits do not change the roster's own
    /// cards. The list must hold at most 25 players.
    /// </summary>
    static TeamInfo _Build_MyTeam(int teamID, int playRoster, int starter, bool isWithDH)
    {
        var listData = TeamListTBL.GetData(teamID); if (listData == null) return null;
        var teamData = TeamGroupTBL.GetData(listData.teamNo); if (teamData == null) return null;
        var rosterData = RosterManager.Inst.FindRoster(playRoster); if (rosterData == null) return null;

        TeamInfo myTeam = new TeamInfo
        {
            teamName = Manage.Utility.GetString(teamData.teamNameFullNo),
            teamID = teamID,
            teamNo = listData.teamNo,
            starter = Mathf.Clamp(starter, 0, 11),
            players = new PlayerBase[25],
            teamDeckIDs = rosterData.teamDeckIDs,
            synergyIDs = new Synergy.IDs(),
            teamUniformID = 0,
            awayUniformID = listData.teamUniform[(int)FieldType.Away],
            homeUniformID = listData.teamUniform[(int)FieldType.Home],
        };

        // Without DH, the roster's lineup is requested for the given starter; with DH, the
        // parameterless lineup is used.
        var playerList = isWithDH == false ? rosterData.GetLineupPlayers(myTeam.starter)
                                           : rosterData.GetLineupPlayers();

        for (int i = 0; i < playerList.Count; i++)
            myTeam.players[i] = playerList[i].Clone();

        TeamDeck.Utility.ApplyTeamDeck(myTeam);
        return myTeam;
    }

    /// <summary>
    /// userCode is the teamID, and bPlay defaults to true.
    /// </summary>
    public static bool BuildSeasonMyTeam(DataManager dataMgr, FieldType fieldType, int teamID, int starter, bool bPlay = true)
    {
        if (dataMgr == null)
        {
            Debug.LogError("[TEAM] MyTeam build error!");
            return false;
        }

        TeamInfo myTeam = _Build_MyTeam(teamID, dataMgr.playRoster, starter, dataMgr.isWithDH);
        if (myTeam == null)
        {
            Debug.LogErrorFormat("[TEAM] MyTeam build error! : {0}, {1}, {2}, {3}", dataMgr.gameMode, dataMgr.playRoster, fieldType, teamID);
            return false;
        }

        myTeam.bPlay = bPlay;
        myTeam.userCode = teamID;
        myTeam.fieldType = fieldType;
        dataMgr.teamMgr.AddTeam(myTeam);
        Debug.LogFormat("[TEAM] MyTeam build success! : {0}, {1}, {2}, {3}", dataMgr.gameMode, dataMgr.playRoster, myTeam.fieldType, myTeam.teamID);
        return true;
    }

    /// <summary>
    /// Rebuilds the user's team from the current playRoster. It keeps teamID, starter, bPlay,
    /// userCode and fieldType from the existing userTeamInfo, so roster edits carry into the match
    /// team.
    /// </summary>
    public static bool RebuildSeasonMyTeam(DataManager dataMgr)
    {
        if (dataMgr == null)
        {
            Debug.LogError("[TEAM] MyTeam rebuild error!");
            return false;
        }

        TeamInfo baseTeam = dataMgr.userTeamInfo;
        if (baseTeam == null)
        {
            Debug.LogErrorFormat("[TEAM] MyTeam rebuild error! : {0}, {1}", dataMgr.gameMode, dataMgr.playRoster);
            return false;
        }

        TeamInfo myTeam = _Build_MyTeam(baseTeam.teamID, dataMgr.playRoster, baseTeam.starter, dataMgr.isWithDH);
        if (myTeam == null)
        {
            Debug.LogErrorFormat("[TEAM] MyTeam rebuild error! : {0}, {1}, {2}, {3}", dataMgr.gameMode, dataMgr.playRoster, baseTeam.fieldType, baseTeam.teamID);
            return false;
        }

        myTeam.bPlay = baseTeam.bPlay;
        myTeam.userCode = baseTeam.userCode;
        myTeam.fieldType = baseTeam.fieldType;
        dataMgr.teamMgr.AddTeam(myTeam);
        Debug.LogFormat("[TEAM] MyTeam rebuild success! : {0}, {1}, {2}, {3}", dataMgr.gameMode, dataMgr.playRoster, myTeam.fieldType, myTeam.teamID);
        return true;
    }

    /// <summary>
    /// Copies condition, stamina, recharge and training values from the owned card with the same
    /// uniqueID onto each team player. Players with no matching card are left as they are. Returns
    /// false only for a null team.
    /// </summary>
    public static bool RefreshMyTeamPlayerStatus(TeamInfo team)
    {
        if (null == team)
            return false;

        foreach (PlayerBase player in team.players)
        {
            if (null == player)
                continue;

            PlayerBase card = Manage.Utility.FindPlayerCard(player.uniqueID);
            if (card != null)
            {
                player.condition = card.condition;
                player.staminaRate = card.staminaRate;
                player.remainRecharter = card.remainRecharter;
                player.trainingEXP = card.trainingEXP;
                player.trainingPoint = card.trainingPoint;
            }
        }

        return true;
    }

    /// <summary>
    /// Tutorial team played by the user on the Home side, with the lineup taken from tutorial
    /// tables rather than the roster.
    /// </summary>
    public static bool Build_MyTutorialTeam(DataManager dataMgr, int teamID, int starter, bool isWithDH)
    {
        TeamInfo myTeam = _Build_Team(teamID, starter, isWithDH, true);
        if (myTeam == null)
        {
            Debug.LogErrorFormat("[TEAM] MyTeam build error! : {0}, {1}, {2}, {3}", dataMgr.gameMode, dataMgr.playRoster, FieldType.Home, teamID);
            return false;
        }

        myTeam.bPlay = true;
        myTeam.userCode = teamID;
        myTeam.fieldType = FieldType.Home;
        dataMgr.teamMgr.AddTeam(myTeam);
        Debug.LogFormat("[TEAM] MyTeam build success! : {0}, {1}, {2}, {3}", dataMgr.gameMode, dataMgr.playRoster, myTeam.fieldType, myTeam.teamID);
        return true;
    }

    /// <summary>
    /// Same as the home tutorial build, except bPlay is false and the side is Away.
    /// </summary>
    public static bool Build_AITutorialTeam(DataManager dataMgr, int teamID, int starter, bool isWithDH)
    {
        TeamInfo AITeam = _Build_Team(teamID, starter, isWithDH, false);
        if (AITeam == null)
        {
            Debug.LogErrorFormat("[TEAM] MyTeam build error! : {0}, {1}, {2}, {3}", dataMgr.gameMode, dataMgr.playRoster, FieldType.Home, teamID);
            return false;
        }

        AITeam.bPlay = false;
        AITeam.userCode = teamID;
        AITeam.fieldType = FieldType.Away;
        dataMgr.teamMgr.AddTeam(AITeam);
        Debug.LogFormat("[TEAM] MyTeam build success! : {0}, {1}, {2}, {3}", dataMgr.gameMode, dataMgr.playRoster, AITeam.fieldType, AITeam.teamID);
        return true;
    }



    // Private
    static TeamInfo _Build_Team(int teamID, int starter, bool isWithDH, bool bHome)
    {
        // starter is stored unclamped here, unlike the other builders. players is null if the
        // tutorial lineup row is missing.
        var listData = TeamListTBL.GetData(teamID); if (listData == null) return null;
        var teamData = TeamGroupTBL.GetData(listData.teamNo); if (teamData == null) return null;

        TeamInfo myTeam = new TeamInfo
        {
            teamName       = Manage.Utility.GetString(teamData.teamNameFullNo),
            teamID         = teamID,
            teamNo         = listData.teamNo,
            starter        = starter,
            teamUniformID  = 0,
            awayUniformID  = listData.teamUniform[(int)FieldType.Away],
            homeUniformID  = listData.teamUniform[(int)FieldType.Home],
            players        = _Build_PlayerArray(listData.teamNo, starter, isWithDH, bHome),
        };

        return myTeam;
    }

    /// <summary>
    /// Creates one card per tutorial lineup row, at most 25, passing PlayerUID as both constructor
    /// arguments. Batting order and position come from the plain or DH columns, depending on
    /// isWithDH. The table order is 1-based, so 1 is subtracted; order 3 becomes index 2. Position
    /// stats come from TutorialInGamePlayerPositionTBL, keyed 1 for away and 2 for home.
    /// </summary>
    static PlayerBase[] _Build_PlayerArray(int teamNo, int starter, bool isWithDH, bool bHome)
    {
        var listData = TutorialInGameLineupTBL.GetData(teamNo); if (listData == null) return null;

        PlayerBase[] players = new PlayerBase[25];
        for (int i = 0; i < listData.Count; i++)
        {
            if (players.Length <= i) break;
            players[i] = new PlayerBase(listData[i].PlayerUID, listData[i].PlayerUID);

            if (listData[i].IsPitcher(isWithDH))
            {
                players[i].pitcherIndex = isWithDH == false ? listData[i].BattingOrder : listData[i].DHBattingOrder;
                players[i].pitcherPosition = (PlayerPosition)(isWithDH == false ? listData[i].Position : listData[i].DHPosition);
                players[i].batterIndex = -1;
                players[i].batterPosition = PlayerPosition.None;

                players[i].pitcherIndex -= 1;

                var inGameInfo = TutorialInGamePlayerPositionTBL.GetData(bHome == false ? 1 : 2, (int)players[i].pitcherPosition);
                players[i].SetPositionStat(inGameInfo.stats);
            }
            else
            {
                players[i].pitcherIndex = -1;
                players[i].pitcherPosition = PlayerPosition.None;
                players[i].batterIndex = isWithDH == false ? listData[i].BattingOrder : listData[i].DHBattingOrder;
                players[i].batterPosition = (PlayerPosition)(isWithDH == false ? listData[i].Position : listData[i].DHPosition);

                players[i].batterIndex -= 1;

                var inGameInfo = TutorialInGamePlayerPositionTBL.GetData(bHome == false ? 1 : 2, (int)players[i].batterPosition);
                players[i].SetPositionStat(inGameInfo.stats);
            }
        }

        if (isWithDH == false)
        {
            // 지명타자가 없는 라인업이면 선발투수를 지명타자 위치에 놓는다.
            int replaceIndex = -1;
            int i;
            // Without DH, the first non-pitcher at catcher position FP_C gives up his batting
            // slot. He moves to index 14 with position Max, and replaceIndex keeps his old slot.
            for (i = 0; i < players.Length; i++)
            {
                if (players[i].isPitcher)       continue;
                if (players[i].batterPosition != PlayerPosition.FP_C)
                            continue;

                replaceIndex = players[i].batterIndex;
                players[i].batterIndex = 14;
                players[i].batterPosition = PlayerPosition.Max;
                break;
            }
            // The starting pitcher is expected at array slot 14 + starter (for example, starter 1
            // reads players[15]). He takes the freed batting slot as DH.
            int index = 14 + starter; // 선발의 인덱스 계산
            players[index].batterIndex = replaceIndex;
            players[index].batterPosition = PlayerPosition.DH;
        }

        return players;
    }
}
