/*
 * Nation picker sub-screen of the club dialog. On entry it starts from the club's nation, or the
 * user's own nation if none is set, selects that nation's continent toggle and lists that
 * continent's nations, then highlights the starting nation. The choice is kept in nationNO and
 * written to the club data only in Adjust, so cancelling leaves clubBase unchanged.
 */
using System.Collections.Generic;
using UnityEngine;
using Manage;

public class ClubCreateNationUI : UIBase, ClubCreateBoxUI.IState
{
    [SerializeField]    Unit.StringUIs          unit_Strings;

    [SerializeField]    UIToggle[]              toggle_Continent;
    [SerializeField]    Unit.ScrollViewUI       scroll_Nations;

    ClubCreateBoxUI.SetInfo                     setInfo;
    TeamNationData.continent                    eContinent = TeamNationData.continent.NA;

    /// <summary>
    /// The current pick; it reaches setInfo only through Adjust.
    /// </summary>
    int                                         nationNO = 0;

    public override void Init()
    {
        base.Init();

        ApplyString();
    }

    public override void Clear()
    {
        base.Clear();
    }
    
    #region Layer Function
    public void OnEnter(ref ClubBoxBaseFrameUI boxUI, ref ClubCreateBoxUI.SetInfo setInfo)
    {
        if (setInfo == null || setInfo.clubBase == null)
            return;

        this.setInfo = setInfo;
        // A nationNO of 0 means unset, so the user's nation is the starting pick.
        this.nationNO = (setInfo.clubBase.nationNO != 0) ? setInfo.clubBase.nationNO : (byte)Singleton<UserBase>.Inst.nNation;

        TeamNationData data = TeamCreateNationTBL.GetTeamNationData(nationNO);
        // If the nation is not in the table, the method returns before the frame or the list is
        // set up.
        if (data == null)
            return;

        ApplyBox(ref boxUI);

        // The nation is saved because the continent switch selects the list's first nation and
        // overwrites nationNO. Reselecting the saved nation afterwards restores the club's own
        // pick.
        int savedNationNO = this.nationNO;
        OnSelectContinent(data.eContinent);
        OnSelectNation(savedNationNO);
    }

    public void OnExit(ref ClubCreateBoxUI.SetInfo setInfo)
    {

    }

    public void Adjust(ref ClubCreateBoxUI.SetInfo setInfo)
    {
        // Commits the pick on OK; the cast narrows it to the byte field.
        setInfo.clubBase.nationNO = (byte)this.nationNO;
    }
    #endregion

    private void ApplyBox(ref ClubBoxBaseFrameUI boxUI)
    {
        if (boxUI == null)
            return;

        boxUI.SetTitle(920031);
        boxUI.SetOKButtonName(970411);
        boxUI.SetCancelButtonName(900082);
        boxUI.ChangeMode(ClubBoxBaseFrameUI.Mode.TwoButton);
    }

    private void ApplyString()
    {
        Unit.StringUIs.SetLabel(unit_Strings, 0, 920030);
        Unit.StringUIs.SetLabel(unit_Strings, 1, 920031);
    }

    private void ApplyNations()
    {
        if (scroll_Nations == null)
            return;

        List<TeamNationData> lst = TeamCreateNationTBL.GetTeamNationBycontinent(eContinent);
        if (lst == null || lst.Count <= 0)
            return;

        // The list is sorted before the rows are built, so row order follows the table's compare
        // function.
        lst.Sort(TeamCreateNationTBL.CompareByAlign);

        // The old rows are removed first, so switching continent replaces the list instead of
        // adding to it.
        scroll_Nations.RemoveAll();
        for (int idx = 0; idx < lst.Count; idx++)
        {
            var item = scroll_Nations.AddItem<NationItemUI>();
            if (item != null)
            {
                item.Apply(lst[idx]);
                // Each row reports its nation ID back here when clicked.
                item.onclick = OnSelectNation;
            }
        }
        scroll_Nations.ResetPosition();
        scroll_Nations.Reposition();

        // Choosing a continent selects its first sorted nation by default.
        OnSelectNation(lst[0].nationID);
    }

    public void OnSelectNation(int nationID)
    {
        if (scroll_Nations == null)
            return;

        // Every row gets the ID and decides for itself whether it is the selected one.
        for (int idx = 0; idx < scroll_Nations.Count; idx++)
        {
            NationItemUI item = scroll_Nations.FindItem<NationItemUI>(idx);
            if (item != null)
            {
                item.SetSelect(nationID);
            }
        }

        this.nationNO = nationID;
    }

    private void OnSelectContinent(TeamNationData.continent continent)
    {
        this.eContinent = continent;

        // Toggles are indexed by continent value minus one, so the enum value 1 uses toggle 0.
        if (toggle_Continent != null && (int)this.eContinent - 1 < toggle_Continent.Length)
        {
            toggle_Continent[(int)this.eContinent - 1].Set(true, true);
        }

        ApplyNations();
    }

    #region Event Function
    /// <summary>
    /// The continent buttons all go through OnSelectContinent, which also resets the pick to that
    /// continent's first nation.
    /// </summary>
    public void OnSelectNorthAmerica()
    {
        OnSelectContinent(TeamNationData.continent.NA);
    }

    public void OnSelectSouthAmerica()
    {
        OnSelectContinent(TeamNationData.continent.SA);
    }

    public void OnSelectAsia()
    {
        OnSelectContinent(TeamNationData.continent.ASIA);
    }

    public void OnSelectEurope()
    {
        OnSelectContinent(TeamNationData.continent.EUROPE);
    }

    public void OnSelectAfrica()
    {
        OnSelectContinent(TeamNationData.continent.AFRICA);
    }

    public void OnSelectOceania()
    {
        OnSelectContinent(TeamNationData.continent.OCEANIA);
    }

    public void OnSelectSound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }
    #endregion
}
