/*
 * One row of a home run result list. The serialized result type picks the row's name string, Apply
 * writes that name with the gained value, and SetRecord fills the distance and point labels.
 */
using UnityEngine;

using Match;
using Manage;
using Utility = Manage.Utility;

public class GameHRModeHitResultItem : UIBase
{
    [SerializeField]
    UILabel label_Text;
    [SerializeField]
    GameObject object_Dist;
    [SerializeField]
    UILabel label_Dist;
    [SerializeField]
    GameObject object_Point;
    [SerializeField]
    UILabel label_Point;

    [SerializeField]
    HRGameResult enum_Result = HRGameResult.Max;

    public void Apply(int value, int subValue)
    {
        string strValue = GetNameText();
        // For name "N", value 30 and subValue 2 this gives "2 N [FFA000]+30"; the bracketed hex is
        // an NGUI color tag for the text after it. A subValue of 0 or less adds no prefix.
        strValue = string.Format("{0} [FFA000]+{1}", strValue, value);
        if (0 < subValue)
        {
            strValue = string.Format("{0} {1}", subValue, strValue);
        }

        if (label_Text != null)
        {
            UIUtil.SetLabel(label_Text, strValue);
        }
    }

    public void SetRecord(int topValue, int botValue)
    {
        if (label_Dist != null)
        {
            UIUtil.SetLabel(label_Dist, string.Format("{0} {1}", Utility.GetString(910094), Utility.GetStringFormat(910109, topValue)));
        }

        if (object_Point != null)
        {
            // The point group shows only when botValue is 2 or more, but its label is written
            // either way.
            UIUtil.SetActive(object_Point, 1 < botValue);
        }

        if (label_Point != null)
        {
            UIUtil.SetLabel(label_Point, Utility.GetStringFormat(910096, botValue));
        }
    }

    public bool IsEqualType(HRGameResult type)
    {
        return enum_Result == type;
    }

    string GetNameText()
    {
        // String IDs follow the enum order from 910098, so result index 2 reads 910100; reordering
        // the enum changes every name.
        return Utility.GetString(910098 + (int)enum_Result);
    }
}
