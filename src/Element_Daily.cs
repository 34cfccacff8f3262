/*
 * One reward cell in a daily grid: an item icon, a day label and sprite, a static check overlay
 * and an animated check effect. The owner sets day and the callbacks. The EffectAniCheck on the
 * animation group calls EndCheckAnimation by name, and that call is forwarded to
 * endCheckAnimation.
 */
using UnityEngine;

using Manage;

public class Element_Daily : UIBase
{
    [SerializeField]
    private Unit.ItemUnitUI itemUI = null;
    [SerializeField]
    private GameObject group_Animation = null;
    [SerializeField]
    private GameObject group_Normal = null;
    [SerializeField]
    private UILabel label_Day = null;
    [SerializeField]
    private UISprite sprite_Day = null;

    public dgOnUIEventArg1 onClick = null;
    public dgOnUIEvent endCheckAnimation = null;

    public UILabel label { get { return this.label_Day; } }
    public UISprite sprite { get { return this.sprite_Day; } }
    public int day { get; set; }

    /// <summary>
    /// The animation event is wired only when itemUI is set. onEvent is cleared before adding, so a
    /// reused pooled cell does not pile up handlers.
    /// </summary>
    public void Apply(int itemUID, int itemCnt)
    {
        if (null != this.itemUI)
        {
            this.itemUI.SetToolTip(Singleton<ItemToolTip>.Inst, false);
            this.itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64), false);
            this.itemUI.SetViewer(new Unit.ItemUnitUI.Viewer(true, true, 0.0f));

            this.itemUI.Apply(new ItemUnit(itemUID, itemCnt), false);

            EffectAniCheck effectAniCheck = this.group_Animation.GetComponent<EffectAniCheck>();
            if (null != effectAniCheck)
            {
                effectAniCheck.onEvent.Clear();
                // The method name is matched as a string, so renaming EndCheckAnimation breaks
                // this event.
                effectAniCheck.AddEvent(this, "EndCheckAnimation");
            }
        }
    }

    /// <summary>
    /// Shows the static check overlay, used for days already received.
    /// </summary>
    public void ActiveCheck(bool active)
    {
        if (null != this.group_Normal)
        {
            UIUtil.SetActive(this.group_Normal, active);
        }
    }

    public void ActiveCheck_Effect(bool active)
    {
        if (null != this.group_Animation)
        {
            UIUtil.SetActive(this.group_Animation, active);
        }
    }

    /// <summary>
    /// Passes the cell's day number to the owner's handler.
    /// </summary>
    public void OnClickElement()
    {
        if (null != this.onClick)
        {
            this.onClick(this.day);
        }
    }

    public void EndCheckAnimation()
    {
        if (null != endCheckAnimation)
        {
            endCheckAnimation();
        }
    }
}
