/*
 * Game-state test utilities: direct edits to inning, count, outs and score, a time freeze, a
 * direction replay, and a switch for set item effects on every player. Each count or score change
 * raises the static onEvent afterwards so subscribers can refresh. Because onEvent is static, one
 * subscriber list serves all instances. The remaining fields are plain settings, some read through
 * overallValue and admissionValue.
 */
using UnityEngine;
using Match;

public class cheat_util : cheatBase
{
    public delegate void delegateVoid();
    public bool speedAccept = false;
    public float AISimulationSpeed;
    public int overallAway = 130;
    public int overallHome = 130;
    public bool stop = false;
    public bool staticOverall = false;
    public int LackCount = 1000000;
    public bool forceLack = false;
    public bool randomBallCount = false;

    public int batterAdmissionNO = 1;
    public int pitcherAdmissionNO = 1;    

    // 타구 방향
    public IngameDirectionType ingameDirection;

    //입장연출 Test
    public bool useForceAdmission = false;
    public bool useActive = false;

    public static delegateVoid onEvent = null;

    void Update()
    {
        // Runs every frame while stop is set, holding timeScale at 0.
        if (stop)
        {
            Time.timeScale = 0;
        }

    }

    /// <summary>
    /// Declared without override, so it hides cheatBase.Initialize. CheatManager calls through a
    /// cheatBase reference and so runs the base version, which stores the manager the same way.
    /// </summary>
    public void Initialize(CheatManager mod)
    {
        wf = mod;
    }

    public int overallValue(bool home)
    {
        return home ? overallHome : overallAway;
    }

    public void SetDirection()
    {
        // Max returns without doing anything. Otherwise the interface is reset before the
        // direction plays.
        if (ingameDirection == IngameDirectionType.Max)
            return;

        gameMgr.gameInterface.OnReset();
        gameMgr.PlayDirection(ingameDirection);

    }
    public int admissionValue(bool bBatter)
    {
        return bBatter ? batterAdmissionNO : pitcherAdmissionNO;
    }
    public void IncInning()
    {
        // The inning stays within 1 to inningLimit, but onEvent still fires when the limit blocks
        // the change.
        if (gameMgr.gameInfo.inning < gameMgr.gameInfo.inningLimit)
        {
            gameMgr.gameInfo.SetInning(gameMgr.gameInfo.inning + 1);
        }

        // Raised after the change, so subscribers read the new inning.
        if (onEvent != null)
            onEvent();
    }

    public void DecInning()
    {
        if (gameMgr.gameInfo.inning > 1)
        {
            gameMgr.gameInfo.SetInning(gameMgr.gameInfo.inning - 1);
        }

        if (onEvent != null)
            onEvent();
    }

    public void IncStrikeCount()
    {
        gameMgr.gameInfo.IncStrikeCount();

        if (onEvent != null)
            onEvent();
    }

    public void DecStrikeCount()
    {
        gameMgr.gameInfo.DecStrikeCount();

        if (onEvent != null)
            onEvent();
    }

    public void IncBallCount()
    {
        gameMgr.gameInfo.IncBallCount();

        if (onEvent != null)
            onEvent();
    }

    public void DecBallCount()
    {
        gameMgr.gameInfo.DecBallCount();

        if (onEvent != null)
            onEvent();
    }

    public void IncOutCount()
    {
        gameMgr.gameInfo.IncOutCount();

        if (onEvent != null)
            onEvent();
    }

    public void DecOutCount()
    {
        gameMgr.gameInfo.DecOutCount();

        if (onEvent != null)
            onEvent();
    }

    public void IncScore(bool bHome)
    {
        if (bHome)
        {
            gameMgr.gameInfo.gameScore.homeScore += 1;
        }
        else
        {
            gameMgr.gameInfo.gameScore.awayScore += 1;
        }

        if (onEvent != null)
            onEvent();
    }

    public void DecScore(bool bHome)
    {
        if (bHome)
        {
            // Scores are edited in place on gameScore with no lower bound here, so 0 becomes -1.
            gameMgr.gameInfo.gameScore.homeScore -= 1;
        }
        else
        {
            gameMgr.gameInfo.gameScore.awayScore -= 1;
        }

        if (onEvent != null)
            onEvent();
    }

    public void SetEffAlwaysShow(bool bShow)
    {
        // Walks the batters and pitchers of both teams, skipping empty slots and players without
        // parts. alwaysActive is set before ActiveSetItemEffect is called with the same flag.
        for (int i = 0; i < gameMgr.attackTeam.batters.Length; i++)
        {
            if (gameMgr.attackTeam.batters[i] == null || gameMgr.attackTeam.batters[i].parts == null)
                continue;

            gameMgr.attackTeam.batters[i].parts.alwaysActive = bShow;
            gameMgr.attackTeam.batters[i].parts.ActiveSetItemEffect(-1, bShow);
        }

        for (int i = 0; i < gameMgr.attackTeam.pitchers.Length; i++)
        {
            if (gameMgr.attackTeam.pitchers[i] == null || gameMgr.attackTeam.pitchers[i].parts == null)
                continue;

            gameMgr.attackTeam.pitchers[i].parts.alwaysActive = bShow;
            gameMgr.attackTeam.pitchers[i].parts.ActiveSetItemEffect(-1, bShow);
        }

        for (int i = 0; i < gameMgr.defenseTeam.pitchers.Length; i++)
        {
            if (gameMgr.defenseTeam.pitchers[i] == null || gameMgr.defenseTeam.pitchers[i].parts == null)
                continue;

            gameMgr.defenseTeam.pitchers[i].parts.alwaysActive = bShow;
            gameMgr.defenseTeam.pitchers[i].parts.ActiveSetItemEffect(-1, bShow);
        }

        for (int i = 0; i < gameMgr.defenseTeam.batters.Length; i++)
        {
            if (gameMgr.defenseTeam.batters[i] == null || gameMgr.defenseTeam.batters[i].parts == null)
                continue;

            gameMgr.defenseTeam.batters[i].parts.alwaysActive = bShow;
            gameMgr.defenseTeam.batters[i].parts.ActiveSetItemEffect(-1, bShow);
        }
    }
}
