/*
 * Shows one hit-result banner for a configured TurnResult. Set fills the player's name and year
 * and the team emblem and colours, and SetRecord fills or hides the record text.
 * SetActive(TurnResult) shows the banner when the result matches the one set on this item. Showing
 * it restarts an attached InactiveTimer, and EndAnimation hides it again.
 */
using UnityEngine;
using Match;
using Unit;

public class MatchHitResultItem : UIBase
{
    [SerializeField] UILabel label_Record;
    [SerializeField] TeamInfoUI unit_TeamInfo;
    [SerializeField] PlayerBaseUI unit_PlayerBase;
    [SerializeField] Animation animation;

    /// <summary>
    /// Set in the inspector to the TurnResult that this banner represents.
    /// </summary>
    [SerializeField] TurnResult enum_Result = TurnResult.Max;

    public void Set(Player player, int teamID)
    {
        if (player == null)
            return;

        if (unit_PlayerBase != null)
        {
            unit_PlayerBase.SetPlayerName(player.playerBase.name);
            unit_PlayerBase.SetPlayerYear(player.playerBase, UnitEnum.Size.Large);
        }

        if (unit_TeamInfo != null)
        {
            unit_TeamInfo.SetTeamEmblemFromTeamID(teamID, UnitEnum.TeamEmblem.Emblem_Primart);
            unit_TeamInfo.SetTeamColorFromTeamID(teamID, 1.0f);
            unit_TeamInfo.SetTeamSubColorFromTeamID(teamID, 0.4f);
        }
    }

    public override void SetActive(bool value)
    {
        base.SetActive(value);
        if(value)
        {
            var timer = GetComponent<InactiveTimer>();
            if(timer != null)
            {
                // Disabling and then enabling restarts the timer on every show, even when the
                // object was already active.
                timer.OnDisable();
                timer.OnEnable();
            }
        }
    }
    #region Set
    public void SetActive(TurnResult _res)
    {
        if (_res == TurnResult.Max)
            SetActive(false);

        // An InFieldFly banner is not hidden by a non-matching result. It plays the second clip
        // instead, unless that clip is already playing.
        if(enum_Result != TurnResult.InFieldFly)
            SetActive(_res == enum_Result);
        else
        {
            if(animation != null)
            {
                if(_res == enum_Result)
                    SetActive(true);
                else if(!animation.IsPlaying("Eff_HitResult_REC_InFieldFly_2"))
                {
                    animation.Play("Eff_HitResult_REC_InFieldFly_2");
                }
            }
        }
    }

    public void SetRecord(string recString)
    {
        // All-star games hide the record label whatever string is passed in.
        if(Instance.gameMgr.isAllStar)
        {
            UIUtil.SetActive(label_Record, false);
            return;
        }

        if(label_Record != null)
        {
            UIUtil.SetActive(label_Record, !string.IsNullOrEmpty(recString));
            UIUtil.SetLabel(label_Record, recString);
        }
    }
    #endregion

    public void EndAnimation()
    {
        SetActive(false);
    }
}
