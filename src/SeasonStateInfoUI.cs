/*
 * Holds six season state panels and shows at most one at a time. Init sizes the slot table from
 * UI.Max, registers each panel by child name under its enum slot and hides them all. Apply hides
 * everything, picks one panel from the mode and, when that panel implements IAction, calls its
 * Apply. Refresh reaches only the match-waiting panel, and only while the season is waiting for a
 * match.
 */
using UnityEngine;

public class SeasonStateInfoUI : UIManager
{
    /// <summary>
    /// Panels that implement this get their Apply call when shown and Refresh when refreshed;
    /// panels without it are only toggled.
    /// </summary>
    public interface IAction
    {
        void Apply();
        void Refresh();
    }

    /// <summary>
    /// Values are slot indexes for AddByFind, At and SetActive, and Max is the slot count, so new
    /// states go before Max.
    /// </summary>
    private enum UI
    {
        MatchWaiting = 0,
        MatchPlaying,
        HomerunDerby,
        AllStarGame,
        BreakTime,
        SeasonResult,
        Max
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public override void Init()
    {
        NewBases((int)UI.Max);

        base.Init();

        AddByFind<UIBase>((int)UI.MatchWaiting,     new UIResc("SeasonMatchWaitingStateGroup"), null, false, false);
        AddByFind<UIBase>((int)UI.MatchPlaying,     new UIResc("SeasonMatchPlayingStateGroup"), null, false, false);
        AddByFind<UIBase>((int)UI.HomerunDerby,     new UIResc("SeasonHomerunDerbyStateGroup"), null, false, false);
        AddByFind<UIBase>((int)UI.AllStarGame,      new UIResc("SeasonAllStarGameStateGroup"), null, false, false);
        AddByFind<UIBase>((int)UI.BreakTime,        new UIResc("SeasonBreakTimeStateGroup"), null, false, false);
        AddByFind<UIBase>((int)UI.SeasonResult,     new UIResc("SeasonResultStateGroup"), null, false, false);

        SetActiveAll(false);
    }
    
    /// <summary>
    /// 정리
    /// </summary>
    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// UI 비활성화
    /// </summary>
    private void InActiveStateUI()
    {
        SetActiveAll(false);
    }

    /// <summary>
    /// UI 활성화
    /// </summary>
    private void ActiveStateUI(UI uiType)
    {
        // Activation comes first, so the panel is visible when its Apply runs.
        SetActive(true, (int)uiType);

        // 내용갱신 인터페이스 실행
        IAction iAction = At((int)uiType) as IAction;
        if (iAction != null)
            iAction.Apply();
    }
    
    /// <summary>
    /// 내용 갱신
    /// </summary>
    private void RefreshStateUI(UI uiType)
    {
        // 내용갱신 인터페이스 실행
        IAction iAction = At((int)uiType) as IAction;
        if (iAction != null)
            iAction.Refresh();
    }
    
    /// <summary>
    /// 내용 갱신하기
    /// </summary>
    public void Apply(SeasonManager seasonMgr, SeasonMainScene.Mode mode)
    {
        // Everything is hidden first, so a mode with no case here leaves no panel shown.
        InActiveStateUI();

        switch(mode)
        {
            case SeasonMainScene.Mode.MatchTime:
            {
                // Match time picks between two panels by whether a match is currently playing.
                if(seasonMgr.seasonInfo.isMatchPlaying == true)
                    ActiveStateUI(UI.MatchPlaying);
                else
                    ActiveStateUI(UI.MatchWaiting);
                break;
            }
            case SeasonMainScene.Mode.BreakTime:
                ActiveStateUI(UI.BreakTime);
                break;

            case SeasonMainScene.Mode.HRDerby:
                ActiveStateUI(UI.HomerunDerby);
                break;

            case SeasonMainScene.Mode.AllStar:
                ActiveStateUI(UI.AllStarGame);
                break;

            case SeasonMainScene.Mode.Result:
                ActiveStateUI(UI.SeasonResult);
                break;
        }
    }
    
    /// <summary>
    /// 내용 갱신하기
    /// </summary>
    public void Refresh(SeasonManager seasonMgr)
    {
        // Other panels, including the one for a playing match, are never refreshed through this
        // method.
        if(seasonMgr.seasonInfo.isMatchWaiting == true)
            RefreshStateUI(UI.MatchWaiting);
    }
}
