using UnityEngine;

/// <summary>
/// A button with a text label, whose sprite can be changed.
/// </summary>
public class UIButtonEx : UIButton
{
    [SerializeField]
    UILabel label_Text;

    /// <summary>
    /// The button's label: the one set on the prefab, else the first under the button.
    /// </summary>
    public UILabel textLabel
    {
        get
        {
            if (null == label_Text)
                label_Text = GetComponentInChildren<UILabel>();
            return label_Text;
        }
    }

    /// <summary>
    /// Shows spriteName on the button, at rest and hovered.
    /// </summary>
    public void ChangeSprite(string spriteName)
    {
        normalSprite = spriteName;
        hoverSprite = spriteName;
    }
}
