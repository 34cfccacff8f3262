/*
 * Pairs a synergy list with a detail panel for one roster. Apply stores the roster number, resets
 * the filter to 0 and redraws the detail, then fills the list for that roster and the current
 * filter. Clicking a synergy in the list redraws the detail from the list's current selection.
 */
using UnityEngine;

public class PlayerSynergyUI : UIBase
{
    #region inspector variable
    [SerializeField] private SynergyListUI uiSynergyList;
    [SerializeField] private SynergyDetailInfoUI uiSynergyDetail;
    #endregion

    #region property
    public SynergyData selSynergyData { get { return null != uiSynergyList ? uiSynergyList.selSynergyData : null; } }
    public int rosterNo { get; private set; }
    public int curfilter { get { return null != uiSynergyList ? uiSynergyList.curfilter : 0; } }
    public bool isInitialize { get; private set; }
    #endregion

    #region base override function
    public override void Init()
    {
        base.Init();
                
        if(null != uiSynergyList)
        {
            uiSynergyList.Init();
            uiSynergyList.onClickSynergy = OnClick_SynergyItem;
        }

        if(null != uiSynergyDetail)
        {
            uiSynergyDetail.Init();
        }

        isInitialize = true;
    }
    #endregion

    public void Apply(int _rosterNo)
    {
        rosterNo = _rosterNo;
        Reset();

        uiSynergyList.Apply(rosterNo, curfilter);
    }

    public void SetFilter(int filterID)
    {
        if(null != uiSynergyList)
        {
            uiSynergyList.SetFilter(filterID);
        }
    }

    #region local function
    private void SetStaticUI()
    {

    }

    private void Reset()
    {
        SetFilter(0);
        OnClick_SynergyItem();
    }

    /// <summary>
    /// The passed data is not used; the detail is drawn from selSynergyData, and a null selection
    /// shows the detail's empty group.
    /// </summary>
    private void OnClick_SynergyItem(SynergyData data = null)
    {
        uiSynergyDetail.Apply(rosterNo, selSynergyData);
    }
    #endregion
}
