/*
 * Plain data types for scouting: per-kind event values, option discounts, free-event state, the
 * scouter itself and the players listed under a scouter. ScoutManager and ScoutEventInfo store and
 * read these objects. The types hold no logic beyond default values and constructors.
 */
using UnityEngine;
using System.Collections.Generic;


public class ScouterEvent
{
    public byte isActiveOverallEvent;
    public byte overallEventMin;
    public byte overallEventMax;
    public byte dispatchSalePer;

    public ScouterEvent()
    {
        // Zero offsets leave the overall range in ScoutManager unchanged, and a zero dispatch sale
        // reports no sale.
        this.isActiveOverallEvent = 0;
        this.overallEventMin = 0;
        this.overallEventMax = 0;
        this.dispatchSalePer = 0;
    }

    public ScouterEvent(byte isActiveOverallEvent, byte overallEventMin, byte overallEventMax, byte dispatchSalePer)
    {
        this.isActiveOverallEvent = isActiveOverallEvent;
        this.overallEventMin = overallEventMin;
        this.overallEventMax = overallEventMax;
        this.dispatchSalePer = dispatchSalePer;
    }
}

public class ScouterOptionEvent
{
    public bool isOptionEvent;
    /// <summary>
    /// Percentage taken off option costs in ScoutManager; 0 means there is no option event.
    /// </summary>
    public byte optionSale;

    public ScouterOptionEvent()
    {
        this.isOptionEvent = false;
        this.optionSale = 0;
    }
}

public class ScoutFreeEvent
{
    public bool isFreeEvent;
    public int eventRemainTime;

    public ScoutFreeEvent()
    {
        this.isFreeEvent = false;
        this.eventRemainTime = 0;
    }

    public ScoutFreeEvent(byte isFreeEvent, int eventRemainTime)
    {
        // Only the FREE_EVENT_ENABLE byte value gives true; every other value gives false.
        this.isFreeEvent = isFreeEvent == (byte)SCOUTER_FREE_EVENT.FREE_EVENT_ENABLE;
        this.eventRemainTime = eventRemainTime;
    }
}

public class Scouter
{
    public byte                 btScoutKind         = 0;
    public int                  nScoutIndex         = 0;
    public byte                 btScoutCount        = 0;
    /// <summary>
    /// ScoutManager treats a scouter as usable only while this is above 0.
    /// </summary>
    public int                  nExpireSecond       = 0;
    public byte                 IsEmpty             = 1;

    public List<ScouterPlayer>  lstPlayerData;

    public Scouter()
    {
        // Created here so the loops in ScoutManager can iterate it without a null check.
        lstPlayerData   = new List<ScouterPlayer>();
    }

    ~Scouter()
    {
        lstPlayerData   = null;
    }
}

/// <summary>
/// 정찰 플레이어 리스트
/// </summary>
public class ScouterPlayer
{
    public int      nScoutIndex         = 0;
    public byte     btPlayerIndex       = 0;
    public int      nPlayerID           = 0;
    public byte     btEnchantValue      = 0;
    public int      nScoutCost          = 0;
    /// <summary>
    /// Set to 1 by ScoutManager.CompleteScoutPlayer.
    /// </summary>
    public byte     IsScoutComplete     = 0;
}
