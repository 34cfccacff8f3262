/*
 * Lists trade offers as pooled PlayerTradeSuggestItemUI entries in a grid and lets the user pick
 * one. selIdx holds the chosen offer index, with 0 meaning none. The OK button is enabled only
 * while a choice exists, and OK reports selIdx through onClickSuggestComplete. Apply rebuilds the
 * whole list and sets the re-offer button from IsReOffer. Init must run before Clear or Apply,
 * because it creates the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerTradeSuggestUI : UIBase
{

    public class SuggestData
    {
        public byte btOfferIndex;
        public byte btOfferType;
        public int nPlayerUID;
        public long nObtainMoney;
    }

    public enum SUGGEST_STATE
    {
        eSS_TEAM = 0,
        eSS_PLAYER,
    }

    #region Serializable Fields

    [SerializeField]
    private UIGrid grid = null;

    [SerializeField]
    private GameObject prefab = null;
    private GameObjectPool pool = null;

    private List<TradeSuggestData> lstData = null;

	[SerializeField]
	private UILabel label_Title = null;

	[SerializeField]
	private UILabel label_Guide1 = null;
	
	[SerializeField]
	private UIButton btn_ReOffer = null;

	[SerializeField]
	private UIButton btn_OK = null;
	
	[SerializeField]
	private UILabel label_OK = null;

	[SerializeField]
	private UILabel label_ReOffer = null;

	#endregion

	/// <summary>
	/// Compared against each item's idx (btOfferIndex). An offer with index 0 cannot be confirmed,
	/// because 0 means nothing chosen and OK rejects it.
	/// </summary>
	private int selIdx = 0;

	//----------------------------------------------------------------


    public dgOnUIEventArg1 onClickSuggestReOffer = null;
    public dgOnClickEventIndex onClickSuggestComplete = null;
    public dgOnUIEvent onClickSuggestShoAll = null;

	//----------------------------------------------------------------

	public override void Init()
	{
		base.Init();
		Init_StaticText();

		//Init Pool
		if (null == pool)
			pool = GameObjectPool.MakeComponent(this.gameObject, prefab, 3, 1);

		selIdx = 0;

		Apply_BtnState();
	}

	/// <summary>
	/// Resets the selection and hands the shown items back to the pool before any rebuild.
	/// </summary>
	public override void Clear()
	{
		base.Clear();
		selIdx = 0;
		Clear_SuggestList();
		pool.Remove(grid.gameObject);
	}

	private void Clear_SuggestList()
	{
		foreach (var item in lstSuggest)
		{
			item.Clear();
		}
		lstSuggest.Clear();
	}

    private void Init_StaticText()
	{
		UIUtil.SetLabel(label_Title, 925717);
		UIUtil.SetLabel(label_Guide1, 925716);
		UIUtil.SetLabel(label_OK, 900081);
		UIUtil.SetLabel(label_ReOffer, 925718);
	}

	/// <summary>
	/// A null list leaves the current display untouched. Otherwise the old items and the selection
	/// are cleared first.
	/// </summary>
	public void Apply(List<TradeSuggestData> lstData, dgOnClickEventIndex dgselect, dgOnUIEventArg1 dgreoffer = null ,bool IsReOffer = false)
	{
		if (null == lstData)
		{
			return;
		}

		Clear();
		 
        this.lstData = lstData; 
        this.onClickSuggestComplete = dgselect;
        this.onClickSuggestReOffer = dgreoffer;

        if(IsReOffer == true)
        {
            UIUtil.SetButton(btn_ReOffer, false, 925718, CustomColor.Color_02);   
        }
        else
        {
            UIUtil.SetButton(btn_ReOffer, true, 925718, CustomColor.Color_07);
        }
		
		// When IsReOffer is true the button is both disabled and hidden, so a second re-offer
		// cannot be asked from this screen.
		UIUtil.SetActive(btn_ReOffer, !IsReOffer);
		
		Apply_BtnState();
		Apply_Pool(this.lstData);

		// With zero or one offer, index 1 is chosen automatically. With zero offers no item is
		// highlighted, yet OK becomes enabled.
		if (lstData.Count <= 1)
		{
			SelectPlayer(1);
		}
	}

	/// <summary>
	/// Null entries are skipped. A failed pool fetch or a missing component ends the method, so the
	/// grid is then neither resized nor repositioned.
	/// </summary>
	private void Apply_Pool(List<TradeSuggestData> lstData)
	{
		for (int i = 0; i < lstData.Count; i++)
		{
			TradeSuggestData item = lstData[i];
			if (null == item)
			{ 
				continue;
			}

			GameObject obj = pool.AddChild(grid.gameObject);
			if (null == obj)
			{
				return;
			}

			PlayerTradeSuggestItemUI ui = obj.GetComponent<PlayerTradeSuggestItemUI>();
			if (null == ui)
			{
				return;
			}

			ui.onSelect = OnClick_ListItem;
			ui.Apply(item);

			lstSuggest.Add(ui);
		}

		// The count includes null entries: 3 offers give 244, while 4 or more give 186.
		grid.cellWidth = 3 < lstData.Count ? 186 : 244; // 세개 이하면 cell 사이즈 변경
		grid.repositionNow = true;
	}

	public delegate void dgOnClickEventIndex(int nIndex);

	private void Apply_BtnState()
	{
		UIUtil.SetButton(btn_OK, 0 != selIdx, 900081, 0 == selIdx ? CustomColor.Color_02 : CustomColor.Color_07);
	}

	private void Apply_SelectedCardState(int idx)
	{
		foreach (PlayerTradeSuggestItemUI ui in lstSuggest)
		{
			ui.SetSelected(idx == ui.idx);
		}
	}

	/// <summary>
	/// Returns the offer index of the first entry with that player UID, or -1 if none matches. It
	/// needs lstData from Apply.
	/// </summary>
	private int GetOffer(int playerUID)
	{
		foreach (TradeSuggestData item in lstData)
		{
			if (item.nPlayerUID == playerUID)
			{
				return item.btOfferIndex;
			}
		}

		return -1;
	}

	private List<PlayerTradeSuggestItemUI> lstSuggest = new List<PlayerTradeSuggestItemUI>();
	/// <summary>
	/// Picking the already chosen index does nothing. Otherwise the highlights and the OK button
	/// follow the new index.
	/// </summary>
	private void SelectPlayer(int idx)
	{
		if (selIdx == idx)
		{
			return;
		}
		selIdx = idx;

		Apply_SelectedCardState(idx);
		Apply_BtnState();
	}

	private void OnClick_ListItem(int idx)
	{
		SelectPlayer(idx);
	}

	public void OnClick_ReqeustSuggest()
	{
        AppSound.PlayUISound(UIEffectSound.Ok);

        if(onClickSuggestReOffer != null)
            onClickSuggestReOffer(lstSuggest.Count);
	}

	public void OnClick_OK()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		// Shows message 925730 instead of confirming while nothing is chosen.
		if (0 >= selIdx)
		{
			MessageUI.Active(925730);
			return;
		}

        if(onClickSuggestComplete != null)
            onClickSuggestComplete(selIdx);
	}
}
