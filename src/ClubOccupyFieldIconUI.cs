/*
 * Draws one field icon on the club occupation screen. Apply takes a field and an occupation state;
 * when either is missing it hides the labels and the join sprite, and otherwise it fills the name,
 * the join and change markers, and the count and description labels. The field index is stored so
 * that a later click reports it through onClickField. The toggle marks the icon as selected,
 * either from that click or from OnSelectUI called by the owner.
 */
using UnityEngine;

public class ClubOccupyFieldIconUI : UIBase
{
    public UILabel label_FieldName;
    public UILabel label_Count;
    public UILabel label_Desc;
    public UISprite sprite_Join;
    public UISprite sprite_Change;
    public UISprite sprite_Select;

    public UIToggle toggle;
    public System.Action<int> onClickField;

    /// <summary>
    /// Index of the field last applied, passed to onClickField on click; it stays 0 until Apply
    /// receives a non-null field.
    /// </summary>
    private int fieldIdx = 0;

    ////////////////////////////////////////////////////////////////
    // property

    private int selStadium { get { return Singleton<ClubManager>.Inst.occupyMgr.myClub.stadiumID; } }

    ////////////////////////////////////////////////////////////////
    // base

    public void Apply(Club.OccupyField field, Club.OccupyState state)
    {
        // A null field or the None state blanks the icon and leaves fieldIdx at its previous
        // value.
        if(null == field || Club.OccupyState.None == state)
        {
            SetActiveUIs(false);
            return;
        }

        fieldIdx = field.fieldIdx;

        SetActiveUIs(true);
        SetJoin(field.isJoin);
        SetFieldName(field.fieldName);
        SetChange(field.isChange);
        SetFieldInfo(field, state);
    }

    public void OnDefault(Club.OccupyState state)
    {
    }
    
    ////////////////////////////////////////////////////////////////
    // set data

    private void SetFieldName(string name)
    {
        UIUtil.SetLabel(label_FieldName, name);
    }

    private void SetLabel(UILabel label, long count, int stringID)
    {
        UIUtil.SetLabel(label, Manage.Utility.GetStringFormat(stringID, count));
    }

    private void SetJoin(bool isJoin)
    {
        UIUtil.SetActive(sprite_Join, isJoin);
    }

    private void SetChange(bool isChange)
    {
        UIUtil.SetActive(sprite_Change, isChange);
    }
    
    private void SetFieldInfo(Club.OccupyField field, Club.OccupyState state)
    {
        // True only when this field belongs to my club's current stadium; only the Ing state looks
        // at it.
        bool isSelStadium = (field.stadiumID == selStadium);

        // States other than Receive, ReceiveOk and Ing match no case, so label_Count and
        // label_Desc keep their earlier text.
        switch(state)
        {
            case Club.OccupyState.Receive:
                UIUtil.SetLabel(label_Count, Manage.Utility.GetStringFormat(970607, Manage.Utility.GetMoneyText(field.joinCount))); // {0} G
                UIUtil.SetLabel(label_Desc, "-");
                break;
            case Club.OccupyState.ReceiveOk:
                UIUtil.SetLabel(label_Count, Manage.Utility.GetStringFormat(970607, Manage.Utility.GetMoneyText(field.joinCount))); // {0} G
                UIUtil.SetLabel(label_Desc, "-");
                break;
            case Club.OccupyState.Ing:
                // 현재 구장이라면 다른 Desc사용
                if(isSelStadium)
                {
                    UIUtil.SetLabel(label_Count, Manage.Utility.GetStringFormat(970608, Manage.Utility.GetMoneyText(field.joinCount))); // {0} point
                    // A myRank of 1 or more goes into format 970610, so rank 7 shows as that
                    // ranked text; 0 or below uses string 970616 instead.
                    UIUtil.SetLabel(label_Desc, (0 < field.myRank) ? Manage.Utility.GetStringFormat(970610, field.myRank) : Manage.Utility.GetString(970616)); // 7위 || 미참여
                }
                else
                {
                    UIUtil.SetLabel(label_Count, Manage.Utility.GetStringFormat(970607, Manage.Utility.GetMoneyText(field.joinCount))); // {0} G
                    UIUtil.SetLabel(label_Desc, "-");
                }
                break;
        }
    }

    /// <summary>
    /// Only the name, count, description and join sprite are switched; sprite_Change and
    /// sprite_Select keep whatever state they had.
    /// </summary>
    public void SetActiveUIs(bool isActive)
    {
        UIUtil.SetActive(label_FieldName, isActive);
        UIUtil.SetActive(label_Count, isActive);
        UIUtil.SetActive(label_Desc, isActive);
        UIUtil.SetActive(sprite_Join, isActive);
    }

    public void OnClickField()
    {
        // The toggle is checked before listeners are told, so the icon shows as selected even when
        // onClickField is unset.
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if(null != toggle)
        {
            toggle.Set(true);
        }

        if(null != onClickField)
        {
            onClickField.Invoke(fieldIdx);
        }
    }

    public void OnSelectUI(bool isSelect)
    {
        if(null != toggle)
        {
            toggle.Set(isSelect);
        }
    }
}
