/*
 * Screen manager for the match-start view that builds three stacked panels (top, middle, bottom)
 * from resources and fills each with the current versus info. Init reserves the slots, Apply loads
 * and fills the panels, and RefreshTime then pushes the countdown into the middle panel's timer.
 * RefreshTime uses the middle panel stored by Apply, so Apply must run first.
 */
using UnityEngine;
using LitJson;

public class VersusMatchStartSceneUI : UIManager
{
    #region Member Variables
    VersusMatchTop uiMatchTop;
    VersusMatchMiddle uiMatchMiddle;
    VersusMatchNormalBottom uiMatchBottom;

    /// <summary>
    /// UI types
    /// </summary>
    public enum UIType
    {
        /// <summary>
        /// These values double as the slot indices passed to Active, so they must stay within the
        /// three slots reserved in Init.
        /// </summary>
        VersusMatchTop = 0,
        VersusMatchMiddle = 1,
        VersusMatchBottom = 2,

        Max
    }
    #endregion

    #region Properties
    VersusManager versusMgr
    {
        get { return Singleton<VersusManager>.Inst; }
    }
    #endregion

    #region Initialize
    /// <summary>
    /// Initialize
    /// </summary>
    public override void Init()
    {
        // The count matches the three panels indexed by UIType.
        NewBases(3);

        base.Init();
    }

    /// <summary>
    /// Clear
    /// </summary>
    public override void Clear()
    {
        base.Clear();
    }
    #endregion

    #region Apply

    #region Top
    public void Apply()
    {
        SetTopUI();
        SetMiddleUI();
        SetBottomUI();

    }

    private void SetTopUI()
    {
        // A null result skips the fill step and leaves the field null.
        uiMatchTop = Active<VersusMatchTop>((int)UIType.VersusMatchTop, new UIResc("Versus/VersusMatchTop"));
        if(null != uiMatchTop)
        {
            uiMatchTop.Initalize(versusMgr.vsCurrent);
        }
    }

    private void SetMiddleUI()
    {
        uiMatchMiddle = Active<VersusMatchMiddle>((int)UIType.VersusMatchMiddle, new UIResc("Versus/VersusMatchMiddle"));
        if(null != uiMatchMiddle)
        {
            uiMatchMiddle.Apply(versusMgr.vsCurrent);
        }
        
    }

    private void SetBottomUI()
    {
        uiMatchBottom = Active<VersusMatchNormalBottom>((int)UIType.VersusMatchBottom, new UIResc("Versus/VersusMatchNormalBottom"));
        if(null != uiMatchBottom)
        {
            uiMatchBottom.Apply(versusMgr.vsCurrent);
        }
       
    }


    #endregion

    #region Middle
    /// <summary>
    /// Apply middle
    /// </summary>
    public void RefreshTime(float time)
    {   
        uiMatchMiddle.uiTimer.Apply(time);
    }
    #endregion
    #endregion

    #region Event Methods
    #endregion
}
