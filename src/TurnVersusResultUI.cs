/*
 * UI manager for the result scene with two slots indexed by the UI enum. Init allocates the slots,
 * creates the title and the result view, then hides both. ActiveResultView hides everything, then
 * shows and fills the title, then the view.
 */
using UnityEngine;

public class TurnVersusResultUI : UIManager
{
    public enum UI
    {
        None = -1,

        TurnVersusTitle,
        ResultView,

        Max,
    }
    #region PROPERTY
    public TurnVersusMatchResultTitleUI uiTopTile { get; private set; }
    public TurnVersusMatchResultViewUI uiResultView { get; private set; }
    #endregion

    #region INHERITED_METHOD
    public override void Init()
    {
        // The slot count, UI.Max (two), is set before base.Init runs.
        NewBases((int)TurnVersusResultUI.UI.Max);

        base.Init();

        uiTopTile = Active<TurnVersusMatchResultTitleUI>((int)UI.TurnVersusTitle, new UIResc("TurnVersusMatchResultTitleUI"));
        uiResultView = Active<TurnVersusMatchResultViewUI>((int)UI.ResultView, new UIResc("TurnVersusMatchResultViewUI"));

        // Both views start hidden until ActiveResultView is called.
        SetActiveAll(false);
    }

    public override void Clear()
    {
        uiTopTile    = null;
        uiResultView = null;

        base.Clear();
    }
    #endregion

    void ActiveTopTitle(TurnVersusManager turnVsMgr)
    {
        if(null != uiTopTile)
        {
            uiTopTile.SetActive(true);
            uiTopTile.Apply(turnVsMgr);
        }    
    }

    public bool ActiveResultView(TurnVersusManager turnVsMgr)
    {
        SetActiveAll(false);

        ActiveTopTitle(turnVsMgr);

        if (null != uiResultView)
        {
            uiResultView.SetActive(true);
            uiResultView.Apply(turnVsMgr);
            // Returns false only when the result view is missing; the title is shown either way.
            return true;
        }

        return false;
    }
}
