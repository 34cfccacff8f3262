/*
 * Shows the current pitcher's header, stamina bar and pitch count, or a cleared panel when there
 * is no pitcher.
 */
using Match;

public class MatchPitcherSituationItem : UIBase
{
    [UnityEngine.SerializeField]
    private Unit.PlayerBaseUI unit_PlayerBase;
    [UnityEngine.SerializeField]
    private UIProgressBar progress_Stamina;
    [UnityEngine.SerializeField]
    private UILabel label_BallCount;

    public void Apply(Player player)
    {
        if (player == null)
        {
            Reset();
            return;
        }

        if(unit_PlayerBase != null)
        {
            unit_PlayerBase.Apply(player.playerBase);
            unit_PlayerBase.SetPlayerPosition(player.lineupData.pitcher_pos, true);
            unit_PlayerBase.SetPlayerOverall(player.realOverall);
        }

        // The bar shows StaminaRate, and the label shows the pitch count from the player's base
        // data.
        if (progress_Stamina != null)
            UIUtil.SetProgressBar(progress_Stamina, player.StaminaRate, true);

        if (label_BallCount != null)
            UIUtil.SetLabel(label_BallCount, player.playerBase.pitchCount);
    }

    /// <summary>
    /// Clears the header, hides the stamina bar and shows "-" for the pitch count.
    /// </summary>
    private void Reset()
    {
        if (unit_PlayerBase != null)
        {
            unit_PlayerBase.Apply(null);
        }

        if (progress_Stamina != null)
            UIUtil.SetActive(progress_Stamina, false);

        if (label_BallCount != null)
            UIUtil.SetLabel(label_BallCount, "-");
    }
}
