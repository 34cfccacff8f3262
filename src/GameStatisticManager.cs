/*
 * Keeps three lists of per-player statistic records, for cumulative, league-season and match
 * scope. Export, Import, Initialize and AddStatistic have empty bodies, so calling them changes
 * nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class StatisticPlayer
{
	public int		uniqueID;
	public float[]	statistic;
    
    public StatisticPlayer( int _uniqueID )
    {
		uniqueID = _uniqueID;
		// Each player starts with an empty statistic array.
		statistic = new float[0];
    }
}

public class GameStatisticManager : MonoBehaviour
{
	List<StatisticPlayer> Statistic_total;		// 누적 스텟
	List<StatisticPlayer> Statistic_season;		// 리그 시즌 단위 스텟
	List<StatisticPlayer> Statistic_match;		// 매치 단위 스텟

    public GameStatisticManager()
	{
		Statistic_total		= new List<StatisticPlayer>();
		Statistic_season	= new List<StatisticPlayer>();
		Statistic_match		= new List<StatisticPlayer>();
    }
	public void Export()
	{
	}
	public void Import()
	{
	}
	
	public void Initialize()
    {
    }

	public void AddStatistic( int uniqueID, statisticType type, float value )
	{
	}
}
