/*
 * Represents one entry in a sort or filter dropdown. Apply gives it a type, a label and a
 * callback. A click reports the type and then hides the entry's dropdown group one frame later.
 */
using UnityEngine;
using System.Collections;

public class PlayerEnchantSortItemUI : FrameFilterSortItem
{
    public int type { get; private set; }
    public GameObject root { get; private set; }
    public dgOnUIEventArg1 onClickItem { get; private set; }

    [UnityEngine.SerializeField]
    UIToggle toggle;

    public override void Init()
    {
        base.Init();
        // Colours the label from the current selection state.
        UIUtil.SetColor(label_Name, GetColorByLabel(currSelType));
    }

    public void Apply(int type, int stringID, GameObject root, dgOnUIEventArg1 dg)
    {
        this.type = type;
        onClickItem = dg;
        this.root = root;
        UIUtil.SetLabel(label_Name, stringID);
    }

    IEnumerator   Close( )
    {
        // Waits one frame before hiding root, so the group is hidden after the click handling has
        // returned.
        yield return null;
        if (null != root)
        {
            UIUtil.SetActive(root, false);
        }
    }

    #region BUTTON EVENT
    public override void OnPressItem()
    {
        base.OnPressItem();
    }

    public override void OnReleaseItem()
    {
        base.OnReleaseItem();
    }

    public override void OnClickItem()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        base.OnClickItem();
        if (null != onClickItem)
        {
            onClickItem(type);
        }
        // The coroutine is started by name, so it depends on the method being called Close.
        StartCoroutine("Close");
    }

    public void OnToggle()
    {
        if (null == toggle)
        {
            return;
        }

        // The toggle's value selects Select or Default, and that choice sets the label colour.
        currSelType = toggle.value ? SelectType.Select : SelectType.Default;
        UIUtil.SetColor(label_Name, GetColorByLabel(currSelType));
    }
    #endregion

}
