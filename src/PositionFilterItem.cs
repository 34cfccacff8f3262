/*
 * Controls one position filter button in the roster. The inspector picks which filter it stands
 * for, and Apply marks it selected when that filter matches the one chosen elsewhere; the label
 * text and color follow from filterType and the selection state. Press and release give touch
 * feedback by recoloring the label and background, and a click plays a sound and reports
 * filterType to the onClickPosition listener. Clicking does not change its own selection; that
 * changes only when its owner calls Apply.
 */
using UnityEngine;

/// <summary>
/// 특정 포지션 필터 아이템에 대한 컨트롤
/// </summary>
public class PositionFilterItem : UIBase 
{
    #region 내부클래스 / 변수
    public delegate void dgOnClickPosition(TeamManage.Roster.PositionFilterType type);
    /// <summary>
    /// Set by the owner. If it is left null, clicks only play the sound.
    /// </summary>
    public dgOnClickPosition onClickPosition = null;

    [SerializeField]
    private TeamManage.Roster.PositionFilterType filterType = TeamManage.Roster.PositionFilterType.PosPitcher;

    [SerializeField]
    private UILabel label_PositionName = null;

    [SerializeField]
    private UISprite sprite_BG = null;

    private enum SelectType
    {
        Default,
        Press,
        Select
    }
    /// <summary>
    /// Changed only by Apply. Press and release read it to decide which label color to show.
    /// </summary>
    private SelectType currSelType = SelectType.Default;
    #endregion

    #region UI초기화
    /// <summary>
    /// 초기화
    /// </summary>
    public override void Init()
    {
        base.Init();

        // Text and color are both set here, so the label shows the default look before any Apply
        // call.
        UIUtil.SetLabel(label_PositionName, GetPositionName(), GetLabelColor(SelectType.Default));
        // This is the same background color that release restores.
        UIUtil.SetColor(sprite_BG, CustomColor.Color_08);
    }
    #endregion

    #region 데이터 반영 메서드 (Data -> UI)
    /// <summary>
    /// 외부에서 현재 선택된 필터 타입을 받아 셀렉트 여부를 체크하고 UI에 반영한다.
    /// </summary>
    /// <param name="selFilter">외부에서 선택된 타입</param>
    public void Apply(TeamManage.Roster.PositionFilterType selFilter)
    {
        // Only the matching filter value selects this item, and any other value resets it to
        // Default. Calling Apply on every item with the same value therefore leaves just the
        // matching items selected.
        if (selFilter == filterType)
        {
            currSelType = SelectType.Select;
            UIUtil.SetLabel(label_PositionName, GetPositionName(), GetLabelColor(SelectType.Select));
        }
        else
        {
            currSelType = SelectType.Default;
            UIUtil.SetLabel(label_PositionName, GetPositionName(), GetLabelColor(SelectType.Default));
        }
    }

    private string GetPositionName()
    {
        // The result stays empty for a filter type with no case below, so such an item shows a
        // blank label.
        string result = string.Empty;

        switch (filterType)
        {
            case TeamManage.Roster.PositionFilterType.PosDH:
                // Position filters combine the localized name and the English name as name(ENG),
                // using the PlayerPosition that matches the filter.
                result = string.Format("{0}({1})", Manage.Utility.GetPositionName(PlayerPosition.DH),
                                            Manage.Utility.GetPositionNameENG(PlayerPosition.DH));
                break;
            case TeamManage.Roster.PositionFilterType.PosC:
                result = string.Format("{0}({1})", Manage.Utility.GetPositionName(PlayerPosition.C),
                                            Manage.Utility.GetPositionNameENG(PlayerPosition.C));
                break;
            // Pos1B, Pos2B and Pos3B look up PlayerPosition FB, SB and TB respectively.
            case TeamManage.Roster.PositionFilterType.Pos1B:
                result = string.Format("{0}({1})", Manage.Utility.GetPositionName(PlayerPosition.FB),
                                            Manage.Utility.GetPositionNameENG(PlayerPosition.FB));
                break;
            case TeamManage.Roster.PositionFilterType.Pos2B:
                result = string.Format("{0}({1})", Manage.Utility.GetPositionName(PlayerPosition.SB),
                                            Manage.Utility.GetPositionNameENG(PlayerPosition.SB));
                break;
            case TeamManage.Roster.PositionFilterType.Pos3B:
                result = string.Format("{0}({1})", Manage.Utility.GetPositionName(PlayerPosition.TB),
                                            Manage.Utility.GetPositionNameENG(PlayerPosition.TB));
                break;
            case TeamManage.Roster.PositionFilterType.PosSS:
                result = string.Format("{0}({1})", Manage.Utility.GetPositionName(PlayerPosition.SS),
                                            Manage.Utility.GetPositionNameENG(PlayerPosition.SS));
                break;
            case TeamManage.Roster.PositionFilterType.PosLF:
                result = string.Format("{0}({1})", Manage.Utility.GetPositionName(PlayerPosition.LF),
                                            Manage.Utility.GetPositionNameENG(PlayerPosition.LF));
                break;
            case TeamManage.Roster.PositionFilterType.PosCF:
                result = string.Format("{0}({1})", Manage.Utility.GetPositionName(PlayerPosition.CF),
                                            Manage.Utility.GetPositionNameENG(PlayerPosition.CF));
                break;
            case TeamManage.Roster.PositionFilterType.PosRF:
                result = string.Format("{0}({1})", Manage.Utility.GetPositionName(PlayerPosition.RF),
                                            Manage.Utility.GetPositionNameENG(PlayerPosition.RF));
                break;
            case TeamManage.Roster.PositionFilterType.PosSP:
                result = string.Format("{0}({1})", Manage.Utility.GetPositionName(PlayerPosition.SP),
                                            Manage.Utility.GetPositionNameENG(PlayerPosition.SP));
                break;
            case TeamManage.Roster.PositionFilterType.PosRP:
                result = string.Format("{0}({1})", Manage.Utility.GetPositionName(PlayerPosition.RP),
                                            Manage.Utility.GetPositionNameENG(PlayerPosition.RP));
                break;
            case TeamManage.Roster.PositionFilterType.PosCP:
                result = string.Format("{0}({1})", Manage.Utility.GetPositionName(PlayerPosition.CP),
                                            Manage.Utility.GetPositionNameENG(PlayerPosition.CP));
                break;
            case TeamManage.Roster.PositionFilterType.Usable:
                // The usable, pitcher and batter filters show a single text from the string table
                // instead of a position pair.
                result = string.Format(Manage.Utility.GetString(925230));
                break;
            case TeamManage.Roster.PositionFilterType.PosPitcher:
                result = string.Format(Manage.Utility.GetString(925216));
                break;
            case TeamManage.Roster.PositionFilterType.PosBatter:
                result = string.Format(Manage.Utility.GetString(925217));
                break;
        }

        return result;
    }

    private UIColor GetLabelColor(SelectType selType)
    {
        // Default, Press and Select each have their own label color; an unexpected value falls
        // back to the default color.
        switch (selType)
        {
            case SelectType.Default:
                return CustomColor.Color_10;
            case SelectType.Press:
                return CustomColor.Color_07;
            case SelectType.Select:
                return CustomColor.Color_12;
        }

        return CustomColor.Color_10;
    }

    private void SetSpriteBG()
    {

    }
    #endregion

    #region UI이벤트
    /// <summary>
    /// ui반응 콜백 함수: press
    /// </summary>
    public void OnPressItem()
    {
        // A selected item keeps its selected label color while pressed; only an unselected one
        // shows the press color.
        if (SelectType.Default == currSelType)
        {
            UIUtil.SetLabel(label_PositionName, GetPositionName(), GetLabelColor(SelectType.Press));
        }
        // The background takes the press color in every state, selected or not.
        UIUtil.SetColor(sprite_BG, CustomColor.Color_20);
    }
    
    /// <summary>
    /// ui반응 콜백 함수: release
    /// </summary>
    public void OnReleaseItem()
    {
        // Restores the label to the color of the state set by Apply, so a selected item stays
        // highlighted after release.
        UIUtil.SetLabel(label_PositionName, GetPositionName(), GetLabelColor(currSelType));
        UIUtil.SetColor(sprite_BG, CustomColor.Color_08);
    }

    /// <summary>
    /// ui반응 콜백 함수: click
    /// </summary>
    public void OnClickPositionItem()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (null != onClickPosition)
        {
            // Passes the item's own filterType, not its current selection state.
            onClickPosition(filterType);
        }
    }
    #endregion
}
