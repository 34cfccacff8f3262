/*
 * Holds the user's current player-change selection: one outgoing lineup member and one incoming
 * candidate. SelectPlayer applies click rules that differ for batting and fielding. JudgeState
 * turns the pair into a ChangingStep, and isImpossibleChange reports pitchers who may not be
 * replaced yet. All game state comes from Match.Instance.gameMgr on each access. Init or
 * ResetPlayer must run first so that the fielding branch of SelectPlayer finds an outgoing player
 * already set.
 */
using UnityEngine;
using Unit;
using Match;

public class MatchChangePlayerViewUI : UIBase
{

}

namespace MatchPlayerChange
{
[System.Serializable]
public class CacheData
{
	public PlayerChangeData outPlayerData { get; private set; }
	public Player outPlayer { get { return outPlayerData == null ? null : outPlayerData.player; } }
	public PlayerChangeData inPlayerData { get; private set; }
	public Player inPlayer { get { return inPlayerData == null ? null : inPlayerData.player; } }
	public bool isChangable
	{
		get {
			return (outPlayer != null && inPlayer != null);
		}
	}
	
	/// <summary>
	/// Computed from Match.Instance on every access, so the object holds no copy of game state
	/// beyond the two selections.
	/// </summary>
	public GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	public MatchChangeManager changeMgr { get { return gameMgr.changeMgr; } }
	/// <summary>
	/// Whichever side is flagged as the user's, batting or fielding; if the attacking team is not
	/// it, the defending team is assumed.
	/// </summary>
	public Team myTeam { get { return gameMgr.attackTeam.isMyTeam ? gameMgr.attackTeam : gameMgr.defenseTeam; } }
	public bool isOffenceTeam { get { return gameMgr.attackTeam.isMyTeam; } }
	
    /// <summary>
    /// Starts the change manager for the user's side. It then preselects main entry 3 when batting
    /// or entry 0 when fielding.
    /// </summary>
    public void Init()
    {
        changeMgr.Start(isOffenceTeam);
        SelectPlayer(isOffenceTeam ? changeMgr.mainPlayers[3] : changeMgr.mainPlayers[0]);
    }
    
    /// <summary>
    /// Clears the selection and the manager without choosing a default, unlike ResetPlayer.
    /// </summary>
    public void Reset()
    {
        outPlayerData = null;
        inPlayerData = null;
        changeMgr.Clear();
    }
    
    public void ChangeReset()
    {
        changeMgr.Reset();
        ResetPlayer();
    }
    public void ResetPlayer()
    {
        outPlayerData = null;
        inPlayerData = null;
        SelectPlayer(isOffenceTeam ? changeMgr.mainPlayers[3] : changeMgr.mainPlayers[0]);
    }
    
    /// <summary>
    /// With nothing outgoing, a bench player becomes incoming and a lineup player outgoing. When
    /// batting, clicking a bench player toggles the incoming pick, and a lineup player always
    /// becomes outgoing.
    /// </summary>
    public void SelectPlayer(PlayerChangeData _player)
    {
        if (outPlayer == null)
        {
            if (_player.lineupData.IsSubPosition())
                inPlayerData = _player;
            else
                outPlayerData = _player;
        }
        else
        {
            if ( isOffenceTeam == true )
            {
                if (_player.lineupData.IsSubPosition())
                {
                    if (inPlayer != null && inPlayer.playerID == _player.playerID)
						inPlayerData = null;
                    else
                        inPlayerData = _player;
                }
                else
                {
                    if (outPlayer != null && outPlayer.playerID == _player.playerID)
                        outPlayerData = _player;
                    else
                        outPlayerData = _player;
                }
            }
            else	//defense
            {
                // Fielding and clicking the outgoing player again: if the incoming pick is empty
                // or a lineup player, it is promoted to outgoing. With outgoing SS and incoming
                // 2B, 2B becomes outgoing and nothing is incoming.
                if (outPlayer.playerID == _player.playerID)
                {
                    if ( inPlayer == null || !inPlayer.lineupData.IsSubPosition() )
                    {
                        outPlayerData = inPlayerData;
                        inPlayerData = null;
                    }
                }
                else
                {
                    if (inPlayer == null)
                    {
                        // A lineup player on the other side of the pitcher/fielder split replaces
                        // the outgoing pick. One on the same side becomes the incoming pick, for
                        // swapping two fielders.
                        if (_player.lineupData.IsSubPosition())
                            inPlayerData = _player;
                        else if (outPlayer.lineupData.IsPitcherPosition() != _player.player.lineupData.IsPitcherPosition()) //swap
                        {
                            outPlayerData = _player;
                            inPlayerData = null;
                        }
                        else
                            inPlayerData = _player;
                    }
                    else
                    {
                        if (inPlayer.playerID == _player.playerID)
                            inPlayerData = null;
                        else if (_player.lineupData.IsSubPosition())
                            inPlayerData = _player;
						else if (outPlayer.lineupData.IsPitcherPosition() != _player.player.lineupData.IsPitcherPosition()) //swap
                        {
                            outPlayerData = _player;
                            inPlayerData = null;
                        }
                        else
                            inPlayerData = _player;
                    }
                }
            }
        }

        // Falls back to the default pick. For example, fielding with nothing incoming and clicking
        // the outgoing player leaves both empty.
        if (outPlayer == null && inPlayer == null)
        {
            outPlayerData = isOffenceTeam ? changeMgr.mainPlayers[3] : changeMgr.mainPlayers[0];
        }
    }

    /// <summary>
    /// Outgoing only gives MainSelect, both gives Changeable, incoming only gives SubSelect and
    /// neither gives None.
    /// </summary>
    public ChangingStep JudgeState()
    {
        if (outPlayer != null)
        {
            if (inPlayer == null)
                return ChangingStep.MainSelect;
            else
                return ChangingStep.Changeable;
        }
        else
        {
            if (inPlayer == null)
                return ChangingStep.None;
            else
                return ChangingStep.SubSelect;
        }
    }

	public bool isImpossibleChange
	{
		get
		{
			if (outPlayer != null)
			{
				// A starting pitcher after the first inning is never flagged.
				if ( gameMgr.gameInfo.inning!=1 && outPlayer.position == PlayerPosition.SP )
				{
					return false;
				}
				else if (outPlayer.isPitcher) {
					// Otherwise true only for a pitcher with a pitching main position and zero
					// outs recorded, such as a first-inning starter or a reliever who has not yet
					// recorded an out.
					if (outPlayer.playerBase.mainPosition == PlayerPosition.P || 
					    outPlayer.playerBase.mainPosition == PlayerPosition.SP ||
					    outPlayer.playerBase.mainPosition == PlayerPosition.RP ||
					    outPlayer.playerBase.mainPosition == PlayerPosition.CP)
					{	
						if (outPlayer.recorder.pitcherRecord.record[(int)PitcherRecord.Type.Outs] == 0)
						{
							return true;
						}
					}
				}
			}
			
			return false;
		}
	}
}
}
