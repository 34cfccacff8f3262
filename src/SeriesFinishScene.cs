/*
 * Simulates the rest of a postseason series on entering the scene. It plays each remaining round
 * through the season manager, then sends the simulation request with the round index it started
 * from. Any failure logs the series type and pauses the editor.
 */
using UnityEngine;

public class SeriesFinishScene : SeasonSubScene
{
	public SeriesFinishScene(SeasonScene root) : base(root, Type.SeriesFinish)
	{
	}

	public override void Enter()
	{
		base.Enter ();
		
		if (!OnFinishPostSeasonSeries(seasonMgr.seriesType)) 
        {
			Debug.LogErrorFormat ("!!!--ERROR--!!! {0}", seasonMgr.seriesType);
			// Debug.Break pauses play mode in the editor.
			Debug.Break ();
		}
	}
	
	public override void Exit()
	{
		base.Exit ();
	}
	
	public override bool OnBack()
	{
		// Returns true without any other action.
		return true;
	}

	private bool OnFinishPostSeasonSeries(SeasonSeries seriesType)
	{
		// Stops without simulating when the postseason is invalid, the series has already ended or
		// the series is not enabled.
		if (!seasonMgr.postSeason.isValid) 
        {
			return false;
		}
		if (seasonMgr.postSeason.IsSeriesEnding (seriesType)) 
        {
			return false;
		}
		if (!seasonMgr.postSeason.IsSeriesEnable (seriesType)) 
        {
			return false;
		}
		
		// Keeps the starting round for the request while roundIndex advances in the loop; starting
		// at 5 resets rounds 5, 6 and so on, and sends 5.
		int index = seasonMgr.seasonInfo.roundIndex;
		
		int roundIndex = seasonMgr.seasonInfo.roundIndex;
		
		while (!seasonMgr.postSeason.IsSeriesEnding (seriesType)) 
        {
			seasonMgr.Reset (seriesType, roundIndex++, SeasonMatchStatus.Waiting);
		
			// Any failing step returns false before the request is sent.
			if (!seasonMgr.ApplyNextRound ()) 
            {
				return false;
			}
			
			if (!seasonMgr.ApplyRoundFinish (false, true)) 
            {
				return false;
			}
			
			if (!seasonMgr.ApplyRoundResult ()) 
            {
				return false;
			}
		}
		
		sceneProtocol.OnSend_R_SEASON_POSTSEASON_SIMULATION (seriesType, index);
		
		return true;
	}
}
