/*
 * Shows or hides a pitcher-versus-batter detail panel as the match moves through its states.
 * OnEnter sets the wanted visibility (bActive) for each state and, in pitching and turn-end
 * states, refreshes both player panels from the current teams. SetActive() compares that wish with
 * the current visibility and plays the on or off animation. EndEffect, registered as the
 * animation-end callback, restores full alpha and deactivates the object after the off animation.
 * Init has to run before OnEnter, because it fetches the Animation and UIWidget that SetActive and
 * EndEffect use.
 */
using UnityEngine;

public class MatchDetailViewUI : UIBase, Match.IGameStateUI
{
  #region UI Binding Variables
  [SerializeField] private Animation animation;
  [SerializeField] private GameObject group_DetailExtend;
  [SerializeField] private MatchDetailViewPlayerUI pitcherDetailView;
  [SerializeField] private MatchDetailViewPlayerUI batterDetailView;
  #endregion //UI Binding Variables

  #region Instance Variables
  /// <summary>
  /// Wanted visibility chosen in OnEnter; SetActive() acts only when it differs from the object's
  /// current isActive.
  /// </summary>
  private bool bActive = false;
  private bool lateUpdate = false;
  /// <summary>
  /// Held at 0.1 alpha while the on animation starts, and raised to 1 in EndEffect.
  /// </summary>
  private UIWidget widget = null;
  #endregion //Instance Variables

  #region Variables
  private Match.GameManager gameMgr
  {
    get { return Match.Instance.gameMgr; }
  }

  private PlayerManager playerMgr
  {
    get { return gameMgr.playerMgr; }
  }

  private Match.Team attackTeam
  {
    get { return gameMgr.attackTeam; }
  }

  private Match.Team defenseTeam
  {
    get { return gameMgr.defenseTeam; }
  }
  #endregion //Variables

  #region UI Codes
  public override void Init()
  {
    base.Init();

    UIUtil.SetActive(gameObject, false);
    // Replaces the serialized field with the Animation found on this same object.
    animation = gameObject.GetComponent<Animation>();
    EffectAniCheck aniCheck = gameObject.GetComponent<EffectAniCheck>();
    // Registers EndEffect by name, so renaming that method breaks the callback.
    aniCheck.AddEvent(this, "EndEffect");

    widget = gameObject.GetComponent<UIWidget>();
    widget.alpha = 0.1f;
  }

  public override void Clear()
  {
    group_DetailExtend = null;
    
    pitcherDetailView = null;
    batterDetailView = null;

    base.Clear();
  }

  public override void SetActive(bool value)
  {
    base.SetActive(value);
  }
  #endregion //UI Codes

  #region Custom Codes
  /// <summary>
  /// The pitcher and their team come from the defending side; the current batter and their team
  /// come from the attacking side.
  /// </summary>
  public void Apply()
  {
    if(null != pitcherDetailView)
      pitcherDetailView.Apply(defenseTeam.pitcher, defenseTeam);
    if(null != batterDetailView)
      batterDetailView.Apply(attackTeam.curBatter, attackTeam);
  }

  /// <summary>
  /// Only TurnEnd is conditional; every other state passes true. For example, at 3 outs the panel
  /// hides; at 1 out with a Strike or a Ball it shows; at 1 out with any other hit result it hides.
  /// </summary>
  private bool GetActiveByState(Match.StateType state)
  {
    switch (state)
    {
    case Match.StateType.TurnEnd:
      {
        if (3 <= gameMgr.gameInfo.outCount)
          return false;

        if (gameMgr.gameInfo.hitResult == Match.HitResult.Strike || gameMgr.gameInfo.hitResult == Match.HitResult.Ball)
          return true;

        return false;
      }
    }

    return true;
  }

  public void OnEnter(Match.StateType state)
  {
    switch (state)
    {
    case Match.StateType.None:
    case Match.StateType.StartWait:
    case Match.StateType.Wait:
    case Match.StateType.MatchInfo:
    case Match.StateType.AttackLineupInfo:
    case Match.StateType.DefenseLineupInfo:
    case Match.StateType.PitcherAdmission:
    case Match.StateType.BatterAdmission:
    case Match.StateType.PlayerStatusView:
      {
        bActive = false;
        break;
      }

    case Match.StateType.PitchAndSteal:
    case Match.StateType.ThrowWait:
    case Match.StateType.ThrowStart:
    case Match.StateType.Throw:
    case Match.StateType.Hit:
    case Match.StateType.ThrowEnd:
      {
        bActive = GetActiveByState(state);
        Apply();
        break;
      }

    case Match.StateType.Hold:
      {
        bActive = false;
        break;
      }

    case Match.StateType.Control:
    case Match.StateType.ControlEnd:
      {
        bActive = false;
        break;
      }

    case Match.StateType.TurnEnd:
      {
        // The panels are refreshed even when the result is false, so they hold current data while
        // the off animation plays.
        bActive = GetActiveByState(state);
        Apply();
        break;
      }

    case Match.StateType.HomeRun:
    case Match.StateType.Score:
    case Match.StateType.ChangeInning:
    case Match.StateType.ChangeInningEnd:
    case Match.StateType.ChangePlayer:
    case Match.StateType.Pause:
    case Match.StateType.GameEnd:
    case Match.StateType.GameExit:
      {
        bActive = false;
        break;
      }
    }

    // Runs after every state, including ones that match no case; those keep the previous bActive.
    SetActive();
  }

  public void OnUpdate(Match.StateType state)
  {
  }

  public void OnExit(Match.StateType state)
  {
  }

  public void SetActive(Match.StateType state)
  {
  }

  /// <summary>
  /// Acts only on a change. If the panel is already shown and should stay shown, or is hidden and
  /// should stay hidden, nothing plays.
  /// </summary>
  public void SetActive()
  {
    if (isActive && !bActive)
    {
      // The object stays active during the off animation; EndEffect deactivates it afterwards.
      animation.Play("Eff_DetailViewUI_Off");
    }
    else if (!isActive && bActive)
    {
      UIUtil.SetActive(gameObject, true);
      widget.alpha = 0.1f;
      animation.Play("Eff_DetailViewUI_On");
    }
  }

  /// <summary>
  /// Alpha returns to 1 after either animation. Checking which clip is still playing tells the two
  /// apart, so only the off clip deactivates the object.
  /// </summary>
  private void EndEffect()
  {
    widget.alpha = 1;

    if (animation.IsPlaying("Eff_DetailViewUI_Off"))
      UIUtil.SetActive(gameObject, false);
  }
  #endregion //Custom Codes
}
