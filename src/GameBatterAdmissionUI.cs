/*
 * Shows the batter coming to the plate. It displays his profile with the attacking team's emblem
 * and color, his records, and a line with today's hits over at-bats followed by his latest plate
 * outcomes. The screen opens on BatterAdmission, and on ChangePlayer only when the change targets
 * the batter. Everything is read from the attacking team's current batter at the time Apply runs.
 */
using UnityEngine;
using Unit;
using Match;
using Manage;
using System.Text;
using System.Collections.Generic;

public class GameBatterAdmissionUI : UIBase,IGameStateUI
{
	[SerializeField]	private PlayerBaseUI			unit_PlayerBase;
	[SerializeField]	private PlayerRecordUI			unit_PlayerRecs;
	[SerializeField]	private UILabel					label_TodayRecs;
	
	private GameManager		gameMgr
	{
		get	{	return Match.Instance.gameMgr;	}
	}
	
	private Player		    batter
	{
		get	{	return gameMgr.attackTeam.curBatter;	}
	}
	
	#region Apply
	public void Apply()
	{
		if ( unit_PlayerBase != null )
		{
			unit_PlayerBase.Apply(batter.playerBase);
			unit_PlayerBase.SetTeamEmblemFromTeamID(gameMgr.attackTeam.teamInfo.teamID);
            unit_PlayerBase.SetTeamColorFromTeamID(gameMgr.attackTeam.teamInfo.teamID);
		}
		
        // Record data comes from Manage.Utility.GetRecord(true), not from the batter's own
        // records.
        unit_PlayerRecs.Apply(Manage.Utility.GetRecord(true));

        ApplyTodayRecs();
	}

    private void ApplyTodayRecs()
    {
        StringBuilder sb = new StringBuilder();
        // Starts with a Color_11 color tag, then hits/at-bats, such as 2/4. The builder is
        // therefore never empty, and the label is set whenever it exists.
        sb.AppendFormat("[{0}]{1}/{2}", CustomColor.Color_11.ToString(), batter.batterRec.HIT.ToString(), batter.batterRec.AB.ToString());

        string strSituation = ApplyTodaySituation();
        if (!string.IsNullOrEmpty(strSituation))
        {
            sb.Append(" ( ").Append(strSituation).Append(" ) ");
        }

        if (0 < sb.Length)
        {
            if(label_TodayRecs != null)
                UIUtil.SetLabel(label_TodayRecs, sb.ToString());
        }
    }

    /// <summary>
    /// Returns up to the three most recent recognized outcomes for this batter in the current
    /// half-inning type, joined by " - ", or null when there are none.
    /// </summary>
    private string ApplyTodaySituation()
    {
        List<GameSituationInfo> situations = gameMgr.gameSituation.GetListFromPlayerID(batter.playerID, gameMgr.gameInfo.gameScore.inningType);

        if (situations == null || situations.Count <= 0)
            return null;

        StringBuilder sb = new StringBuilder();
        string strOut = null;
        int count = 0;
        // Walks backwards from the newest entry. Each recognized result is prepended, so the
        // output reads oldest to newest. Types outside the listed cases add nothing and do not
        // count.
        for (int i = situations.Count - 1; i >= 0; --i)
        {
            if (0 < sb.Length)
                sb.Remove(0, sb.Length);

            switch (situations[i].situation)
            {
                case GameSituationType.HIT:
                case GameSituationType.HIT_2B:
                case GameSituationType.HIT_3B:
                    sb.Append(Unit.Utility.GetResultFromSituationType(situations[i].situation));
                    // For hits with a positive extra value, adds a parenthetical with the value in
                    // Color_13 and localized string 900107. It then switches back to Color_11 for
                    // the rest of the line.
                    if (situations[i].extraValue > 0)
                    {
                        sb.AppendFormat("([-][{0}]{1}{2}[-][{3}])", CustomColor.Color_13.ToString(), situations[i].extraValue.ToString(), Manage.Utility.GetString(900107), CustomColor.Color_11.ToString());
                    }
                    sb.Append(" - ");
                    count += 1;
                    break;
                case GameSituationType.HR:
                    sb.Append(Unit.Utility.GetResultFromSituationType(situations[i].situation, situations[i].extraValue));
                    sb.Append(" - ");
                    count += 1;
                    break;
                case GameSituationType.SO:
                case GameSituationType.GO:
                case GameSituationType.AO:
                case GameSituationType.GDP:
                    sb.Append(Unit.Utility.GetResultFromSituationType(situations[i].situation));
                    sb.Append(" - ");
                    count += 1;
                    break;
            }

            if (0 < sb.Length)
            {
                strOut = string.Format("{0}{1}", sb.ToString(), strOut);
                // Stops once three entries are collected. For situations [GO, HIT, SO, HR] it
                // reads HR, SO, HIT and yields "HIT - SO - HR - ".
                if (3 <= count)
                    break;
            }
        }

        if (!string.IsNullOrEmpty(strOut))
        {
            // Drops the trailing " - " separator, which is exactly three characters.
            strOut = strOut.Remove(strOut.Length - 3, 3);
        }

        return strOut;
    }

	#endregion
    #region IGameStateUI implementation
    public void OnEnter(StateType state)
    {
		SetActive(state);
		
		if (!isActive)
			return;

		Apply();
    }

    public void OnUpdate(StateType state) { }

    public void OnExit(StateType state) { }

    public void SetActive(StateType state)
    {
        bool isActive = false;
        switch (state)
        {
            // Always shown on batter admission. During a player change it is shown only when the
            // role being changed is the batter.
            case StateType.BatterAdmission:
                isActive = true;
                break;
            case StateType.ChangePlayer:
                isActive = gameMgr.attackTeam.changePlayerRole == E_PLAYER_POSITION.ePP_BATTER;
                break;
        }

		SetActive(isActive);
    }
    #endregion
}
