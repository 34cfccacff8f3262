/*
 * Fills one player's detail panel from a match player and that player's team: base info, stats,
 * overall rating, position name, team info, skill info and synergy info. Apply is the entry point.
 * It calls Init first whenever isInit is false. In a tutorial match the stats and overall come
 * from the player's base data rather than the match player.
 */
using UnityEngine;

public class MatchDetailViewPlayerUI : UIBase
{
  #region UI Binding Variables
  [SerializeField] private Unit.PlayerBaseUI unit_PlayerBaseUI;
  [SerializeField] private Unit.PlayerStatUI unit_PlayerStatUI;
  [SerializeField] private UILabel label_PlayerPos;
  [SerializeField] private UILabel label_RealOverall;
  [SerializeField] private Unit.TeamInfoUI           unit_TeamInfoUI;
  [SerializeField] private MatchSkillInfo skillInfo;
  [SerializeField] private MatchSkillInfo synergyInfo;
  [SerializeField] private UIGrid uiGrid;
  #endregion //UI Binding Variables

  #region Instance Variables
  private GameObjectPool goPool;
  private bool isInit;
  #endregion //Instance Variables

  #region Variables
  private Match.GameManager gameMgr
  {
    get { return Match.Instance.gameMgr; }
  }

  private Match.SkillCasting skillCasting
  {
    get { return gameMgr.skillCasting; }
  }

  private bool isTutorial
  {
    get { return Match.Instance.gameMgr.isTutorial; }
  }
  #endregion //Variables

  #region UI Codes
  /// <summary>
  /// Prepares the skill and synergy sub-panels before the base initialisation, so they are ready
  /// before Apply fills them.
  /// </summary>
  public override void Init()
  {
    if (null != skillInfo)
      skillInfo.Init();
    if (null != synergyInfo)
      synergyInfo.Init();

    base.Init();
  }

  public override void Clear()
  {
    base.Clear();
  }
  #endregion //UI Codes

  #region Custom Codes
  /// <summary>
  /// A null player or team returns at once and leaves the panel showing whatever it held before.
  /// </summary>
  public void Apply(Match.Player player, Match.Team team)
  {
    if (player == null || team == null)
      return;

    if (!isInit)
      Init();

    if (null != unit_PlayerBaseUI)
      unit_PlayerBaseUI.Apply(player.playerBase);
    if (null != unit_TeamInfoUI)
      unit_TeamInfoUI.Apply(team.teamInfo);

    // Tutorial matches show the base overall and base stats; other matches pass the whole player
    // to the stat UI and show realOverall.
    if (isTutorial)
    {
      unit_PlayerStatUI.Apply(player.playerBase);
      UIUtil.SetLabel(label_RealOverall, player.playerBase.overall.ToString());
    }
    else
    {
      unit_PlayerStatUI.Apply(player);
      UIUtil.SetLabel(label_RealOverall, player.realOverall.ToString());
    }

    if (null != label_PlayerPos)
      UIUtil.SetLabel(label_PlayerPos, Manage.Utility.GetPositionNameENG(!player.isBatter ? player.pitcherPos : player.batterPos));

    if (null != skillInfo)
      skillInfo.ApplySkill(player, skillCasting, player.playerBase.skillUID, true);
    if (null != synergyInfo)
      synergyInfo.ApplySynergy(player, gameMgr.skillCasting, team.teamInfo.synergyIDs);
  }

  public void Refresh()
  {
  }
  #endregion //Custom Codes
}
