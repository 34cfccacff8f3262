/*
 * Wraps a PlayerTradeListUI holding the players picked as trade targets, plus three auto-select
 * buttons and a clear button. Apply, Add and Remove pass changes on to lstUI and then show the
 * clear button only while the list is non-empty. The auto-select and clear handlers play a sound
 * and call the matching delegate, leaving the actual selecting to the subscriber. The int
 * overloads show or enable the auto-select buttons from a count, and the bool overloads set all
 * three at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerTradeTargetListUI : UIBase
{
    #region Serializable Fields

    [SerializeField]
    private PlayerTradeListUI lstUI = null;

	[SerializeField]
	private UIButton btnAutoSelect_Three = null;
	[SerializeField]
	private UIButton btnAutoSelect_Six = null;
	[SerializeField]
	private UIButton btnAutoSelect_Nine = null;
    
    [SerializeField]
    private UIButton btnClearSelectList = null;

	[SerializeField]
	private UILabel label_AutoSelect_Three = null;
	[SerializeField]
	private UILabel label_AutoSelect_Six = null;
	[SerializeField]
	private UILabel label_AutoSelect_Nine = null;

	#endregion

    public CardUI.dgOnClickCard dgOnClickCard = null;
    public dgOnUIEventArg1 dgOnDetail = null;

    public delegate void OnAutoSelect();
    public OnAutoSelect onAutoSelect_Three;
    public OnAutoSelect onAutoSelect_Six;
    public OnAutoSelect onAutoSelect_Nine;

    public delegate void OnClearSelelctList();
    public OnClearSelelctList onClearSelelctList;

	/// <summary>
	/// dgOnDetail is copied to lstUI only here, so it must be assigned before Init; later changes
	/// do not reach lstUI. dgOnClickCard, by contrast, is passed on each Apply or Add.
	/// </summary>
	public void Init()
	{
        lstUI.onDetail = dgOnDetail;
        lstUI.Init(gameObject);
        lstUI.cardScale = new Vector3(0.92f, 0.96f, 1f);
	}

	public void Clear()
	{
        lstUI.Clear();
    
        ActiveClearBtn(false);
        SetActive_AutoSelectGroup(true);
	}

    /// <summary>
    /// Always returns false after hiding the panel.
    /// </summary>
    public bool Shuts()
    {
        SetActive(false);
        return false;
    }

	public void Setup()
	{
        Init_StaticText();
        SetActive_AutoSelectGroup(true);
        ActiveClearBtn(false);
	}

	private void Init_StaticText()
	{
		UIUtil.SetLabel(label_AutoSelect_Three, 925701);
		UIUtil.SetLabel(label_AutoSelect_Six, 925702);
		UIUtil.SetLabel(label_AutoSelect_Nine, 925703);
	}

	public void Apply(List<PlayerBase> pbLst)
	{
        lstUI.Apply(pbLst, null, dgOnClickCard);

        ActiveClearBtn(0 < lstUI.count);
    }

	public void Add(PlayerBase pb)
	{
        lstUI.Add(pb, dgOnClickCard);

        ActiveClearBtn(0 < lstUI.count);
    }

    public void Remove(int uid)
    {
        lstUI.Remove(uid);

        ActiveClearBtn(0 < lstUI.count);
    }

    public void ActiveClearBtn(bool active)
    {
        UIUtil.SetActive(btnClearSelectList, active);
    }

	/// <summary>
	/// The three buttons enable at invenCount 1, 4 and 7 or more. For example, 5 enables the three
	/// and six buttons and disables nine.
	/// </summary>
	public void SetEnable_AutoSelectGroup(int invenCount)
	{
		if (null != btnAutoSelect_Three)
		{
			bool enable = 0 < invenCount;
			UIUtil.SetButton(btnAutoSelect_Three, enable, 925701,
				!enable ? CustomColor.Color_02 : CustomColor.Color_07);
		}
		if (null != btnAutoSelect_Six)
		{
			bool enable = 3 < invenCount;
			UIUtil.SetButton(btnAutoSelect_Six, enable, 925702,
				!enable ? CustomColor.Color_02 : CustomColor.Color_07);
		}
		if (null != btnAutoSelect_Nine)
		{
			bool enable = 6 < invenCount;
			UIUtil.SetButton(btnAutoSelect_Nine, enable, 925703,
				!enable ? CustomColor.Color_02 : CustomColor.Color_07);
		}
	}

	public void SetEnable_AutoSelectGroup(bool enable)
	{
		if (null != btnAutoSelect_Three)
		{
			UIUtil.SetButton(btnAutoSelect_Three, enable, 925701,
				!enable ? CustomColor.Color_02 : CustomColor.Color_07);
		}
		if (null != btnAutoSelect_Six)
		{
			UIUtil.SetButton(btnAutoSelect_Six, enable, 925702,
				!enable ? CustomColor.Color_02 : CustomColor.Color_07);
		}
		if (null != btnAutoSelect_Nine)
		{
			UIUtil.SetButton(btnAutoSelect_Nine, enable, 925703,
				!enable ? CustomColor.Color_02 : CustomColor.Color_07);
		}
	}

	/// <summary>
	/// A button is hidden once selectCount passes 0, 3 or 6. For example, 4 hides three and six and
	/// keeps nine shown. Unlike the bool overload, this one has no null checks, so all three
	/// buttons must be assigned.
	/// </summary>
	public void SetActive_AutoSelectGroup(int selectCount)
	{
		UIUtil.SetActive(btnAutoSelect_Three.gameObject, 0 < selectCount ? false : true);
		UIUtil.SetActive(btnAutoSelect_Six.gameObject, 3 < selectCount ? false : true);
		UIUtil.SetActive(btnAutoSelect_Nine.gameObject, 6 < selectCount ? false : true);
	}

	public void SetActive_AutoSelectGroup(bool active)
	{
		if (null != btnAutoSelect_Three)
		{
			UIUtil.SetActive(btnAutoSelect_Three.gameObject, active);
		}
		if (null != btnAutoSelect_Six)
		{
			UIUtil.SetActive(btnAutoSelect_Six.gameObject, active);
		}
		if (null != btnAutoSelect_Nine)
		{
			UIUtil.SetActive(btnAutoSelect_Nine.gameObject, active);
		}
	}

	public void AutoSelect_Three()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		if (null != onAutoSelect_Three)
		{
			onAutoSelect_Three();
		}
	}

	public void AutoSelect_Six()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		if (null != onAutoSelect_Six)
		{
			onAutoSelect_Six();
		}
	}

	public void AutoSelect_Nine()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		if (null != onAutoSelect_Nine)
		{
			onAutoSelect_Nine();
		}
	}

    /// <summary>
    /// Only re-shows the auto-select buttons and calls the delegate; lstUI itself is left unchanged
    /// here.
    /// </summary>
    public void ClearSelectList()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        SetActive_AutoSelectGroup(true);

        if (null != onClearSelelctList)
        {
            onClearSelelctList();
        }
    }
}
