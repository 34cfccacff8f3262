/*
 * Drives the match, pitcher and batter record tabs. Apply sets the current tab, fills the titles
 * and highlights the matching toggle. The click handlers play a sound and raise onClickTap only
 * when the chosen tab differs from the current one.
 */
using UnityEngine;
using System;

public class MatchRecordTapUI : UIBase
{
    //===================================================================
    //===================================================================
    //===================================================================
    #region Definitions

    public enum Tap
    {
        None = -1,

        Match,
        Pitcher,
        Batter,
    }

    #endregion

    //===================================================================
    //===================================================================
    //===================================================================
    #region Inspector variables

    [SerializeField] UIToggle[] uiToggle;
    [SerializeField] UILabel[] uiToggleTitle;

    #endregion

    //===================================================================
    //===================================================================
    //===================================================================
    #region Variables

    private Tap currTap = Tap.Match;

    #endregion

    //===================================================================
    //===================================================================
    //===================================================================
    #region Events

    public Action<Tap> onClickTap { get; set; }

    #endregion

    //===================================================================
    //===================================================================
    //===================================================================
    #region Public Methods

    public void Apply(Tap type)
    {
        // Because currTap is already set to type here, the OnChangeTap call below sees no change
        // and returns, so Apply itself does not raise onClickTap.
        this.currTap = type;

        SetTitle();
        SetTitleColor();

        OnChangeTap(currTap);
    }

    void SetTitle()
    {
        // Both arrays need at least three entries, since slots 0 to 2 are indexed directly.
        UIUtil.SetLabel(uiToggleTitle[0], 910902);
        UIUtil.SetLabel(uiToggleTitle[1], 900025);
        UIUtil.SetLabel(uiToggleTitle[2], 900051);
    }

    void SetTitleColor()
    {
        // uiToggle is indexed with the same i, so it must be at least as long as uiToggleTitle.
        for (int i = 0; i < uiToggleTitle.Length; ++i)
        {
            int title = 0;
            // Any tap other than the three listed, such as None, leaves the slot at 0, so the
            // Match slot is highlighted. For Batter the slot is 2: toggle 2 is set on and its
            // title gets Color_20, while titles 0 and 1 get Color_10.
            switch (this.currTap)
            {
                case Tap.Match: title = 0; break;
                case Tap.Pitcher: title = 1; break;
                case Tap.Batter: title = 2; break;
            }

            if (title == i)
            {
                // Only the selected toggle is set here; for the other slots just the title colour
                // changes.
                uiToggle[i].Set(true, true);
                uiToggleTitle[i].color = CustomColor.Color_20;
            }
            else
            {
                uiToggleTitle[i].color = CustomColor.Color_10;
            }
        }
    }

    #endregion
    #region Event_Handlers

    public void OnClickMatchRecord()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        OnChangeTap(Tap.Match);
    }

    public void OnClickPitcherRecord()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        OnChangeTap(Tap.Pitcher);
    }

    public void OnClickBatterRecord()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        OnChangeTap(Tap.Batter);
    }

    void OnChangeTap(Tap type)
    {
        // Clicking the tab that is already current still plays the click sound but raises no
        // event.
        if (currTap == type)
            return;

        this.currTap = type;
        
        if (null != this.onClickTap)
        {
            this.onClickTap(this.currTap);
        }
    }
    #endregion
    //===================================================================
    //===================================================================
    //===================================================================
}
