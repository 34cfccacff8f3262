/*
 * Shows the players of one synergy for a roster, or a placeholder group when no synergy is given.
 * Init fills the static labels before Apply draws the content.
 */
using UnityEngine;

public class SynergyDetailInfoUI : UIBase
{
    #region inspector varaible
    [SerializeField] private SynergyPlayerListUI uiPlayerList;
    [SerializeField] private GameObject goNullGroup;
    #endregion

    #region base override function
    public override void Init()
    {
        base.Init();

        if(null != uiPlayerList)
        {
            uiPlayerList.Init();
        }

        SetStaticUI();
    }
    #endregion

    #region local function
    private void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "Label_NullDesc", 925418);
        UIUtil.SetLabel(transform, "Label_TopText", 925419);
        UIUtil.SetLabel(transform, "Label_BottomDesc", 925420);
    }
    #endregion

    public void Apply(int rosterNo, SynergyData data = null)
    {
        if (null != data)
        {
            UIUtil.SetActive(uiPlayerList, true);
            UIUtil.SetActive(goNullGroup, false);

            // The list is refilled only when ApplyPlayerInfoByRoster reports success; otherwise it
            // stays visible with its previous content.
            if (Synergy.Utility.ApplyPlayerInfoByRoster(data.lstPlayers, rosterNo))
            {
                uiPlayerList.Apply(data);
            }
        }
        else
        {
            UIUtil.SetActive(uiPlayerList, false);
            UIUtil.SetActive(goNullGroup, true);
        }
    }
}
