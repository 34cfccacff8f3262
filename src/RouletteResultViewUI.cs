/*
 * Shows the prize of a finished spin with a gold or diamond effect. On close it refreshes the
 * displayed money, hides itself and plays a cancel sound.
 */
using UnityEngine;

public class RouletteResultViewUI : UIBase
{
    [SerializeField] private Unit.ItemUnitUI unit_ResultItem;
    [SerializeField] private UILabel label_ResultDesc;

    [SerializeField] private GameObject ui_Eff_Result_Gold;
    [SerializeField] private GameObject ui_Eff_Result_Dia;

    public override void Init()
    {
        base.Init();

        UIUtil.SetLabel(this.label_ResultDesc, 936125);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        this.OnClose();
        return true;
    }

    public void ApplyResult(Roulette.eType type, ItemUnitEx resultItem)
    {
        this.SetActive(true);

        // Only CASH gets the diamond effect; every other type gets the gold one.
        bool isCash = (type == Roulette.eType.CASH) ? true : false;
        UIUtil.SetActive(this.ui_Eff_Result_Dia, isCash);
        UIUtil.SetActive(this.ui_Eff_Result_Gold, !isCash);

        // 결과 아이템 정보.
        if (null != resultItem && null != this.unit_ResultItem)
        {
            // 결과 아이템 정보.
            unit_ResultItem.SetToolTip(null, false);
            // The icon is updated only when both the result and the icon slot exist.
            unit_ResultItem.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon128), false);
            unit_ResultItem.Apply(new ItemUnit(resultItem.itemID, resultItem.itemCount), false);
        }
    }

    public void OnClose()
    {
        // Money on the top bar is refreshed each time the view closes, including when back closes
        // it through Shuts.
        MainTopUI.RefreshMyMoney();

        this.SetActive(false);
        AppSound.PlayUISound(UIEffectSound.Cancel);
    }
}
