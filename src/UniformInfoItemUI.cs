/*
 * Shows one uniform item's name, icon and bonus value. When there is no item or buff data, it
 * shows the team's own uniform icon with "-" values.
 */
using UnityEngine;
using Manage;

public class UniformInfoItemUI : UIBase
{
    [SerializeField]
    private UILabel label_UniformName;

    [SerializeField]
    private UITexture texture_UniformIcon;    //팀 유니폼 아이콘.

    [SerializeField]
    private UILabel label_StatName;    //실투자EV- 성공~ 플러스 EV증가량

    [SerializeField]
    private UILabel label_StatValue;

    public override void Init()
    {
        base.Init();
    }

    private void SetStaticUI()
    {
        UIUtil.SetLabel(label_StatName, 900091);
    }

    public void Apply(int _teamID, int _uniformItemID)
    {
        // Ids of zero or less skip the item lookup, and the buff data is found through the item's
        // itemEffectValue. A missing item or missing buff data both lead to the fallback branch.
        ItemTBLData itemData = 0 >= _uniformItemID? null : ItemTBL.GetData(_uniformItemID);
        UniformBuffData uniformBuffData = itemData == null ? null : ManageUniformSpecTBL.GetBuffInfo(itemData.itemEffectValue);

        if (itemData != null && uniformBuffData != null)
        {
            UIUtil.SetLabel(label_UniformName, uniformBuffData.GetName());
            // isCondition chooses which of the two stat name strings is shown.
            UIUtil.SetLabel(label_StatName, uniformBuffData.isCondition ? 900091 : 900092);
            UIUtil.SetLabel(label_StatValue, string.Format("+{0}", uniformBuffData.Value));
            UIUtil.SetTexture(texture_UniformIcon, Manage.Utility.GetItemIcon(itemData.itemIcon));
        }
        else
        {
            // A team id with no table entry sets a null texture on the icon.
            TeamListData teamListData = TeamListTBL.GetData(_teamID);

            UIUtil.SetLabel(label_UniformName, 929054);
            UIUtil.SetLabel(label_StatName, "-");
            UIUtil.SetLabel(label_StatValue, "-");

            //팀 보유 유니폼 아이콘.
            UIUtil.SetTexture(texture_UniformIcon, teamListData != null ? Manage.Utility.GetItemIcon(teamListData.teamUniformIcon) : null);
        }

    }
}
