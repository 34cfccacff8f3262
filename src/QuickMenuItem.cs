/*
 * A single entry in a collapsible quick menu. A Main entry owns a table of Sub entries that it
 * expands and collapses with a scale tween, while Sub and Quick entries request navigation. The
 * item does not toggle itself: a click on a Main entry reports its data, or null to close, through
 * onUpdate. The owner then calls SetSelect on every item, so only the matching Main expands. Init
 * must run before AddItem, Refresh or SetSelect, since it creates the child list and wires the
 * tween; Apply calls it on first use.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class QuickMenuItem : UIBase
{
    /// <summary>
    /// Mirrors QuickType's Main, Sub and Quick; SetType maps one to the other.
    /// </summary>
    public enum type
    {
        Main,
        Sub,
        Quick,
        Max
    }

    [SerializeField]
    private UITable uiTable;

    [SerializeField]
    UISprite sprite_BackGround;

    [SerializeField]
    UISprite sprite_Select;

    [SerializeField]
    UISprite sprite_Line;

    [SerializeField]
    UISprite sprite_Arrow;

    [SerializeField]
    UISprite sprite_Icon;

    [SerializeField]
    UILabel  label_Title;    

    [SerializeField]
    private TweenScale tweenScale;

    public Action<int, int> onClickItem;
    public Action onClickMenuSelectSound;
    public Action onClickOKSound;

    public Action<CommonQuickMenuData> onUpdate;
    public Action onFinished;

    /// <summary>
    /// Created in Init and added to the tween's finish callbacks, so the end of an expand or
    /// collapse reaches onFinished.
    /// </summary>
    private EventDelegate onFinishedTween;

    /// <summary>
    /// Sub items attached through AddItem; Refresh recurses into them.
    /// </summary>
    private List<QuickMenuItem> lstItem;

    /// <summary>
    /// Copied to the tween only in Init, so changing it after Init does not change the tween.
    /// </summary>
    public float duration = 5;

    public CommonQuickMenuData data
    {
        get;
        private set;
    }

    public type itemType
    {
        get;
        private set;
    }

    public bool isOpen
    {
        get;
        private set;
    }

    private bool isInit;

    public override void Init()
    {
        if (lstItem == null)
        {
            lstItem = new List<QuickMenuItem>();
        }

        onFinishedTween = new EventDelegate(OnFinished);

        // Falls back to a TweenScale on the sub-item table when none is assigned in the Inspector.
        if (tweenScale == null)
        {
            tweenScale = uiTable.GetComponent<TweenScale>();
        }
        
        tweenScale.duration = duration;
        tweenScale.AddOnFinished(onFinishedTween);

        isOpen = false;

        isInit = true;
    }

    public void Apply(CommonQuickMenuData data, QuickType quickType = QuickType.Max)
    {
        if (!isInit)
        {
            Init();
        }

        this.data = data;

        // QuickType.Max, the default, means the type stored in the data is used.
        SetType(quickType == QuickType.Max ? data.type : quickType);
        SetBG();
        SetSelectBG();
        SetArrow();
        SetIconSprite(data.sprite_Name);
        SetLabel(data.stringID);

        // Sub entries hide their divider line; Main entries show it only while selected, see
        // SetSelect.
        if (itemType == QuickMenuItem.type.Sub)
        {
            UIUtil.SetActive(sprite_Line, false);
        }
    }

    private void SetType(QuickType type)
    {
        // Any other QuickType, such as Max, leaves itemType unchanged.
        switch (type)
        {
            case QuickType.Main: itemType = QuickMenuItem.type.Main; break;
            case QuickType.Sub: itemType = QuickMenuItem.type.Sub; break;
            case QuickType.Quick: itemType = QuickMenuItem.type.Quick; break;
        }
    }

    private void SetBG()
    {
        if (sprite_BackGround != null)
        {
            // Sub entries use a fixed colour; the other types read entry 7 of the contents colour
            // table.
            Color bgColor = itemType == type.Sub ? new Color(0.18039216f, 0.22352941f, 0.2784314f) : ContentsColorTBL.GetColor(7);

            UIUtil.SetColor(sprite_BackGround, bgColor);
        }
    }

    private void SetSelectBG()
    {
        if (sprite_Select != null)
        {
            // The colour is prepared here, but the highlight starts hidden until SetSelect or a
            // Sub or Quick click shows it.
            Color selected = itemType == type.Sub ? new Color(0.3764706f, 0.46666667f, 0.5803922f) : new Color(0.105882354f, 0.6509804f, 0.99607843f);

            UIUtil.SetColor(sprite_Select, selected);
            UIUtil.SetActive(sprite_Select, false);
        }
    }

    private void SetArrow()
    {
        // Needs data, so Apply must already have stored it; only Main entries keep the arrow.
        if (sprite_Arrow != null && data != null)
        {
            if (itemType == type.Main)
            {
                if (isOpen)
                {
                    UIUtil.SetColor(sprite_Arrow, ContentsColorTBL.GetColor(7));
                    // Flipping Y points the arrow the other way while the entry is expanded.
                    sprite_Arrow.transform.localScale = new Vector3(1, -1, 1);
                }
                else
                {
                    UIUtil.SetColor(sprite_Arrow, new Color(0.18039216f, 0.22352941f, 0.2784314f));
                    sprite_Arrow.transform.localScale = Vector3.one;
                }
            }
            else
            {
                UIUtil.SetActive(sprite_Arrow, false);
            }
        }
    }

    private void SetIconSprite(string spriteName)
    {
        if (itemType != type.Sub)
        {
            // A sprite name of "0" in the data means no icon, and Q_ICON_012 is used instead; Sub
            // entries always use that sprite.
            if (spriteName != "0")
            {
                UIUtil.SetSprite(sprite_Icon, spriteName);
            }
            else
            {
                UIUtil.SetSprite(sprite_Icon, "Q_ICON_012");
            }
        }
        else
        {
            UIUtil.SetSprite(sprite_Icon, "Q_ICON_012");
        }
    }

    private void SetIcon(Color color)
    {
        if(sprite_Icon != null)
        {
            UIUtil.SetColor(sprite_Icon, color);
        }
    }

    private void SetLabel(int stringID)
    {
        // White is only a fallback for a type outside the switch.
        Color fontColor = Color.white;

        switch (itemType)
        {
            case type.Main: fontColor = new Color(0.18039216f, 0.22352941f, 0.2784314f); break;
            case type.Sub: fontColor = ContentsColorTBL.GetColor(7); break;
            case type.Quick: fontColor = ContentsColorTBL.GetColor(7); break;
        }

        SetLabel(stringID, fontColor);
    }

    private void SetLabel(int stringID, Color color)
    {
        if (label_Title != null)
        {
            UIUtil.SetLabel(label_Title, stringID, color);
        }
    }

    public void SetLabel(string string_Title)
    {
        if (label_Title != null)
        {
            UIUtil.SetLabel(label_Title, string_Title);
        }
    }

    public void AddItem(QuickMenuItem item)
    {
        if(uiTable == null || item == null)
        {
            return;
        }

        // The child is parented under the tweened table, so expanding or collapsing this entry
        // scales its sub items with it.
        GameObjectUtil.AttachObject(uiTable.gameObject, item.gameObject);

        lstItem.Add(item);

        uiTable.repositionNow = true;
        uiTable.Reposition();

        // Adding a child collapses this entry and every child again.
        Refresh();
    }

    public void Refresh()
    {
        isOpen = false;

        // Sample(0, true) snaps the tween to its start without animating, leaving the entry
        // collapsed.
        tweenScale.Sample(0f, true);
        UIUtil.SetActive(sprite_Select, false);

        foreach (QuickMenuItem qmi in lstItem)
        {
            qmi.Refresh();
        }
    }

    public void OnClickItem()
    {
        if (data != null)
        {
            // Main entries only report through onUpdate. Sub and Quick entries navigate with the
            // data's link_Type and link_Sub_Type, and only when onClickItem is assigned.
            switch (itemType)
            {
                case type.Main:
                    {
                        if (onClickMenuSelectSound != null)
                        {
                            onClickMenuSelectSound();
                        }

                        if (isOpen)
                        {
                            CloseMenu();
                        }
                        else
                        {
                            OpenMenu();
                        }
                    }
                    break;

                case type.Sub:
                    {
                        if (onClickItem != null)
                        {
                            if (onClickOKSound != null)
                            {
                                onClickOKSound();
                            }

                            onClickItem(data.link_Type, data.link_Sub_Type);
                            UIUtil.SetActive(sprite_Select, true);
                        }
                    }
                    break;

                case type.Quick:
                    {
                        // A Quick entry first asks the owner to collapse everything, then
                        // navigates.
                        CloseMenu();

                        if (onClickItem != null)
                        {
                            if (onClickOKSound != null)
                            {
                                onClickOKSound();
                            }

                            onClickItem(data.link_Type, data.link_Sub_Type);
                            UIUtil.SetActive(sprite_Select, true);
                        }
                    }
                    break;
            }
        }
    }
    
    private void OpenMenu()
    {
        if (onUpdate != null)
        {
            // QuickMenuUI passes this data back to SetSelect on every item, which expands this
            // entry.
            onUpdate(data);
        }
    }

    private void CloseMenu()
    {
        if (onUpdate != null)
        {
            // null matches no item in SetSelect, so every entry collapses.
            onUpdate(null);
        }
    }

    void OnFinished()
    {
        if (onFinished != null)
        {
            onFinished();
        }
    }

    public void SetSelect(CommonQuickMenuData data)
    {
        // Compares references: only the item that holds this exact data object expands. Every
        // other item, Sub and Quick entries included, takes the else branch.
        if (this.data == data)
        {
            SetLabel(this.data.stringID, Color.white);
            SetIcon(Color.white);

            if (sprite_Select != null)
            {
                UIUtil.SetActive(sprite_Select, true);
            }

            if (sprite_Line != null)
            {
                UIUtil.SetActive(sprite_Line, true);
            }

            if (isOpen == false)
            {
                // Sample(0, false) after PlayForward restarts the expansion from the collapsed
                // state.
                tweenScale.PlayForward();
                tweenScale.Sample(0f, false);

                // isOpen is updated before SetArrow so the arrow reflects the new state.
                isOpen = true;
            }

            SetArrow();
        }
        else
        {
            SetLabel(this.data.stringID, new Color(0.18039216f, 0.22352941f, 0.2784314f));
            SetIcon(new Color(0.18039216f, 0.22352941f, 0.2784314f));

            if (sprite_Select != null)
            {
                UIUtil.SetActive(sprite_Select, false);
            }

            if (sprite_Line != null)
            {
                UIUtil.SetActive(sprite_Line, false);
            }

            // Only an open entry plays the tween in reverse, so collapsed entries are not animated
            // again.
            if (isOpen == true)
            {
                tweenScale.PlayReverse();

                isOpen = false;
            }

            SetArrow();
        }
    }

    
}
