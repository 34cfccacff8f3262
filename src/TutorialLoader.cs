/*
 * Sets up and launches the in-game tutorial match. Start finds the tutorial row for the team
 * number, makes a tutorial-mode DataManager when none is passed, fills in the match settings and
 * builds both teams. It then presets outs, inning scores and the start inning before MatchStart
 * hands the manager to TutorialManager and loads the play scene. A missing row or a failed team
 * build returns before anything loads.
 */
using UnityEngine;
using System.Collections.Generic;

using Data = TutorialInGameData;
using Table = TutorialInGameTBL;
using Match;
using Manage;
using Utility = Manage.Utility;

public static class TutorialLoader
{
    public static void Start(DataManager dataMgr, int teamNo, bool isWithDH)
    {
        // The team ID picks the stadium, while the raw team number keys the table row and becomes
        // gameNo.
        int teamID = Utility.GetTeamIDFromTeamNO(teamNo);
        Data data = Table.GetData(teamNo);
        if (null == data)
            return;

        if (null == dataMgr)
        {
            dataMgr = new DataManager(GameMode.Tutorial);
            dataMgr.Initialize();
        }

        if (null != dataMgr)
        {
            SetInfo setInfo = dataMgr.setInfo;
            setInfo.gameNo = teamNo;
            setInfo.gameLevel = GameLevel.Normal;
            // Counts the innings left to play: StartInning 7 gives 9 - 7 + 1 = 3, covering innings
            // 7 through 9.
            setInfo.gameInning = 9 - data.StartInning + 1; // 전체는 9이닝, 튜토리얼은 역처리!
            setInfo.stadiumID = Manage.Utility.GetStadiumIDFromTeamID(teamID);
            setInfo.isWithDH = isWithDH;

            // Must run before the game loader lines below, since BuildRealPlayerRecords creates
            // and applies a GameLoader when the manager has none.
            if (false == BuildTeam(dataMgr, data, isWithDH))
                return;

            dataMgr.gameLoader.outCount = 1; // 2 out
            // Both lists are emptied so that the single preset entry added to each is the whole
            // score.
            dataMgr.gameLoader.awayTeamInfo.inningScore.Clear(); 
            dataMgr.gameLoader.homeTeamInfo.inningScore.Clear();
            dataMgr.gameLoader.awayTeamInfo.inningScore.Add(new xInningScore(1, 2)); // away 2 point
            dataMgr.gameLoader.homeTeamInfo.inningScore.Add(new xInningScore(1, 1)); // home 1 point
            dataMgr.gameLoader.playInning = data.StartInning; // 시작턴 아웃 2

            MatchStart(dataMgr);
        }
    }

    static bool BuildTeam(DataManager dataMgr, TutorialInGameData gameData, bool isWithDH)
    {
        // Index 0 of Pitcher, TeamID and Condition describes the home side and index 1 the away
        // side.
        int pitcherSlotIDx0 = gameData.Pitcher[0];
        int pitcherSlotIDx1 = gameData.Pitcher[1];

        // HOME
        if (false == TeamFactory.Build_MyTutorialTeam(dataMgr, Utility.GetTeamIDFromTeamNO(gameData.TeamID[0]), pitcherSlotIDx0, isWithDH))
            return false;
        BuildRealPlayerRecords(dataMgr, FieldType.Home);
        // Every non-null home player gets the same stamina scaling and the row's home condition.
        foreach (PlayerBase player in dataMgr.teamMgr.homeTeam.players)
        {
            if (null != player)
            {
                player.staminaScaling = 1000;
                player.condition = (ConditionState)gameData.Condition[0];
            }
        }

        // AWAY
        if (false == TeamFactory.Build_AITutorialTeam(dataMgr, Utility.GetTeamIDFromTeamNO(gameData.TeamID[1]), pitcherSlotIDx1, isWithDH))
            return false;
        BuildRealPlayerRecords(dataMgr, FieldType.Away);
        foreach (PlayerBase player in dataMgr.teamMgr.awayTeam.players)
        {
            if (null != player)
            {
                player.staminaScaling = 1000;
                player.condition = (ConditionState)gameData.Condition[1];
            }
        }

        return true;
    }

    static bool BuildRealPlayerRecords(DataManager matchMgr, FieldType fieldType)
    {
        TeamInfo teamInfo = matchMgr.teamMgr.GetTeam(fieldType);
        if (null == teamInfo)
            return false;

        GameLoader loader = matchMgr.gameLoader;
        if (null == loader)
        {
            loader = new GameLoader();
            loader.playType = matchMgr.playType;
            loader.playQuick = matchMgr.playQuick;
            matchMgr.ApplyGameLoader(loader);
        }

        if (null == loader)
            return false;

        List<IRecord> records = new List<IRecord>(36);
        foreach (PlayerBase player in teamInfo.players)
        {
            if (null != player)
                records.Add(new RealRecord(player));
        }

        // Chooses by the team's own fieldType; any other value leaves both season record lists
        // unchanged.
        switch (teamInfo.fieldType)
        {
            case FieldType.Home:
                loader.homeTeamInfo.seasonRecords = records;
                break;
            case FieldType.Away:
                loader.awayTeamInfo.seasonRecords = records;
                break;
        }

        return true;
    }

    static void MatchStart(DataManager dataMgr)
    {
        // The manager is stored before the mode switch; the module type, scene load and BGM stop
        // happen only for a non-null manager.
        TutorialManager.Inst.matchDataMgr = dataMgr;
        GameData.OnMatchMode(GameMode.Tutorial);

        if (null != dataMgr)
        {
            dataMgr.SetModuleType(PlayModuleType.Tutorial);

            AppScene.Load(SceneType.GamePlayScene, false);
            AppSound.StopBGMSound();
        }
    }
}
