/*
 * Base for a tappable filter or sort entry that tints a name label and a background sprite by its
 * state. Init loads the palette through the overridable SetColors, paints the default look, and
 * hooks press, release and click on the child event trigger. Press and release then swap the
 * colors, while click is left empty for subclasses to fill. Subclasses set currSelType to mark the
 * entry selected, so that release restores the selected label color.
 */
using UnityEngine;

[RequireComponent (typeof(UIEventTrigger))]
[RequireComponent (typeof(BoxCollider))]
public class FrameFilterSortItem : UIBase
{
    public UILabel label_Name = null;
    public UISprite sprite_BG = null;

    public UIColor color_DefaultBG;
    public UIColor color_PressBG;
    public UIColor color_DefaultLabel;
    public UIColor color_PressLabel;
    public UIColor color_SelectLabel;

    public enum SelectType
    {
        Default,
        Press,
        Select
    }
    /// <summary>
    /// Current state of the entry. Only subclasses change it, and press leaves the label color
    /// alone when it is Select.
    /// </summary>
    protected SelectType currSelType = SelectType.Default;
	
    protected UIEventTrigger eventTrigger
    {
        get
        {
            // The trigger is searched for again on every access, so Init may look it up several
            // times.
            return GameObjectUtil.FindChildInComponent<UIEventTrigger>(transform);
        }
    }

	public override void Init ()
    {
        base.Init();

        // This runs before painting, so colors set in the inspector are replaced by the palette
        // from SetColors.
        SetColors();

        UIUtil.SetColor(label_Name, GetColorByLabel(SelectType.Default));
        UIUtil.SetColor(sprite_BG, GetColorBySpriteBG(SelectType.Default));

        if (null != eventTrigger)
        {
            // Clearing each list before adding keeps a repeated Init from registering each handler
            // twice.
            eventTrigger.onPress.Clear();
            EventDelegate.Add(eventTrigger.onPress, OnPressItem);
            
            eventTrigger.onRelease.Clear();
            EventDelegate.Add(eventTrigger.onRelease, OnReleaseItem);

            eventTrigger.onClick.Clear();
            EventDelegate.Add(eventTrigger.onClick, OnClickItem);
        }
	}

    public virtual void OnPressItem()
    {
        if (SelectType.Default == currSelType)
        {
            UIUtil.SetColor(label_Name, GetColorByLabel(SelectType.Press));
        }
        UIUtil.SetColor(sprite_BG, color_PressBG);
    }

    public virtual void OnReleaseItem()
    {
        UIUtil.SetColor(label_Name, GetColorByLabel(currSelType));
        UIUtil.SetColor(sprite_BG, color_DefaultBG);
    }

    public virtual void OnClickItem()
    {

    }


    protected virtual UIColor GetColorByLabel(SelectType selType)
    {
        switch (selType)
        {
            case SelectType.Default:
                return color_DefaultLabel;
            case SelectType.Press:
                return color_PressLabel;
            case SelectType.Select:
                return color_SelectLabel;
        }

        return color_DefaultLabel;
    }

    protected virtual UIColor GetColorBySpriteBG(SelectType selType)
    {
        // Select shares the default background; only Press changes it.
        if (selType == SelectType.Press)
        {
            return color_PressBG;
        }

        return color_DefaultBG;
    }


    protected virtual void SetColors()
    {
        color_DefaultBG = CustomColor.Color_08;
        color_PressBG = CustomColor.Color_20;
        color_DefaultLabel = CustomColor.Color_10;
        color_PressLabel = CustomColor.Color_07;
        color_SelectLabel = CustomColor.Color_12;
    }
}
