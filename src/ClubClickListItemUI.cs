using System;
using UnityEngine;
using Utility = Manage.Utility;

/// <summary>
/// Purchase option; Setting clears it to a disabled, blank state before Apply fills it.
/// </summary>
public class ClubClickListItemUI : UIBase
{
    [SerializeField] private UIToggle toggle;
    [SerializeField] private UIButton button;
    [SerializeField] private UILabel label_Count;
    [SerializeField] private UILabel label_Cost;

    public Action<int> onClickItem;

    private int slotIdx;
    private int count;
    private long cost;

    #region Unity Functions
    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }
    #endregion

    public void Setting()
    {
        if( null != toggle)
        {
            toggle.Set(false);
        }

        UIUtil.SetButton(button, false);

        UIUtil.SetLabel(label_Count, string.Empty);
        UIUtil.SetLabel(label_Cost, string.Empty);
    }

    /// <summary>
    /// data is not null-checked, so callers must pass a filled slot. Only slotIdx is kept for the
    /// click callback.
    /// </summary>
    public void Apply( int idx, GoodsSlotData data )
    {
        slotIdx = idx;

        UIUtil.SetButton(button, true);
        UIUtil.SetLabel(label_Count, Utility.GetStringFormat( 970336, data.saleCount));
        UIUtil.SetLabel(label_Cost, Utility.GetStringFormat(970335, Utility.GetMoneyText(data.salePrice)));
    }

    #region On Click
    public void OnClickItem()
    {
        if ( null != onClickItem)
        {
            onClickItem( slotIdx );
        }
    }

    public void OnSelectSound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }
    #endregion
}
