/*
 * Shows one roster row. It remembers its roster number, colors and names the label, toggles the
 * lock sprite, and reports its number through onSelectRoster when clicked. The two Apply overloads
 * differ only in where validity comes from: the RosterManager singleton or a passed
 * UserRosterInfo.
 */
using UnityEngine;

public class RosterSelectListItem : UIBase
{
    [SerializeField]
    private UILabel label_RosterName;

    [SerializeField]
    private UISprite sprite_Lock;
    public dgOnSelectRoster onSelectRoster;

    private int currRoster;

    public RosterManager rosterMgr
    {
        get
        {
            return Singleton<RosterManager>.Inst;
        }
    }

    public void Apply(int playRoster, int roster)
    {
        currRoster = roster;

        // Holds the IsValidRoster result as is; true here hides the lock sprite in SetLock.
        bool isInvalidRoster = rosterMgr.IsValidRoster(currRoster);
        bool isSelected = false;

        if (playRoster == currRoster)
        {
            isSelected = true;
        }

        SetRosterName(isInvalidRoster, isSelected);
        SetLock(isInvalidRoster);
    }

    public void Apply(int playRoster, int roster, UserRosterInfo _rosterInfo)
    {
        currRoster = roster;

        // _rosterInfo must not be null, because it is used without a check.
        bool isInvalidRoster = _rosterInfo.IsValidRoster(currRoster);
        bool isSelected = false;

        if (playRoster == currRoster)
        {
            isSelected = true;
        }

        SetRosterName(isInvalidRoster, isSelected);
        SetLock(isInvalidRoster);
    }

    private void SetRosterName(bool isInvalidRoster, bool isSelected = false)
    {
        // Selection takes priority, so a selected row gets Color_12 whatever its validity.
        Color color = new Color();

        if (isSelected) // 선택됨
        {
            color = CustomColor.Color_12;
        }
        else
        { 
            if (isInvalidRoster) // 사용중인 로스터
            {
                color = CustomColor.Color_10;
            }
            else // 선택안함
            {
                color = CustomColor.Color_02;
            }
        }

        label_RosterName.color = color;

        // 로스터 A or B 선수단
        UIUtil.SetLabel(label_RosterName, GetRosterName(), null);
    }

    private string GetRosterName()
    {
        string name = string.Empty;
        // Roster 1 gives "A", and any other number gives "B", which goes into the format string.
        if (currRoster == 1)
        {
            name = "A";
        }
        else
        {
            name = "B";
        }

        return Manage.Utility.GetStringFormat(912017, name);
    }

    private void SetLock(bool isInvalidRoster)
    {
        sprite_Lock.gameObject.SetActive(!isInvalidRoster);
    }

    public void OnClick_Roaster()
    {
        // The sound plays even when no listener is attached.
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (onSelectRoster != null)
        {
            onSelectRoster(currRoster);
        }
    }
}
