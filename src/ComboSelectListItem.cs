/*
 * Represents one choice in the combo list. Apply stores its one-based number and colors the name
 * by whether that number matches the selected one. A click plays the menu sound and reports the
 * stored number.
 */
using UnityEngine;

public class ComboSelectListItem : UIBase
{
    #region Event
    public dgOnSelectCombo onSelectCombo = null;
    #endregion

    [SerializeField] UILabel label_Name;
    [SerializeField] int NameStringID;

    bool isSelected = false;
    /// <summary>
    /// Starts at 1, so a click before Apply reports choice 1.
    /// </summary>
    byte currItemIndex = 1;

    #region Member Function
    // 아이템 정보
    public void Apply(byte index, byte selectedIndex)
    {
        currItemIndex = index;

        bool isSelect = false;
        // For example, Apply(2, 2) marks the item selected, while Apply(3, 2) does not.
        if (selectedIndex == currItemIndex)
            isSelect = true;

        // 색상
        SetNameColor(isSelect);
    }
    #endregion

    #region Appearance
    void SetNameColor(bool isSelected = false)
    {
        Color color = new Color();

        if (isSelected)
            color = CustomColor.Color_12;
        else
            color = CustomColor.Color_10;

        label_Name.color = color;

        // The label text is reloaded from NameStringID each time the color is set.
        UIUtil.SetLabel(label_Name, Manage.Utility.GetString(NameStringID));
    }
    #endregion

    #region Event Handler
    public void OnClick_ComboItem()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (this.onSelectCombo != null)
            this.onSelectCombo(currItemIndex);
    }
    #endregion
}
