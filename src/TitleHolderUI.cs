using UnityEngine;

/// <summary>
/// The record titles a player holds, one label each: record name and ranking, in record order.
/// Labels left over are hidden.
/// </summary>
public class TitleHolderUI : UIBase
{
    [SerializeField] private UILabel[] label_Titles = null;

    public void Apply(PlayerRecRank rank)
    {
        if (label_Titles == null)
            return;

        int count = 0;
        for (UnitEnum.PlayerRecord type = UnitEnum.PlayerRecord.B_Game; type < UnitEnum.PlayerRecord.MAX && count < label_Titles.Length; ++type)
        {
            int ranking = rank.GetRanking(type);
            if (ranking <= 0)
                continue;

            UIUtil.SetLabel(label_Titles[count], string.Format("{0} {1}", Manage.Utility.GetRecordName(type), ranking));
            UIUtil.SetActive(label_Titles[count], true);
            ++count;
        }

        for (; count < label_Titles.Length; ++count)
            UIUtil.SetActive(label_Titles[count], false);
    }
}
