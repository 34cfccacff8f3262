/*
 * Shows a confirmation popup for buying a mission package: a description line built from the
 * package name, the price from the goods' first slot, and a scrolling list of reward rows, one per
 * step entry. Open activates the popup through MainUI and fills it with Apply. OK passes the
 * package's goods to the caller's onPurchase callback, and closing plays a cancel sound and hides
 * the popup. Start shows or hides a withdrawal notice depending on the league config and the game
 * language.
 */
using System;
using UnityEngine;
using Unit;
using Manage;

public class MissionPackagePurchaseBoxUI : UIBase
{
	//--------------------------------------------------
	public Action<GoodsData> onPurchase;
	//--------------------------------------------------
	[SerializeField] ScrollViewUI uiScrollView;

	[SerializeField] UILabel label_Desc;
    [SerializeField] UILabel label_Cancel;

    [SerializeField] GoodsPriceUI uiPrice;
    //-------------------------------------------------
    //미국 내부결제 관련 문구  
    [SerializeField] GameObject go_WithdrawalGroup;
    /// <summary>
    /// The label and its group are shown together by Start. OnClickWithdrawal opens the withdrawal
    /// screen from them.
    /// </summary>
    [SerializeField] UILabel label_Withdrawal;
    //-------------------------------------------------


    MissionPackageData packageData;
	//--------------------------------------------------
	public static MissionPackagePurchaseBoxUI Open( MissionPackageData data, System.Action<GoodsData> onPurchase )
	{
		// Returns null and applies nothing when MainUI gives no instance.
		MissionPackagePurchaseBoxUI ui = MainUI.ActiveUI<MissionPackagePurchaseBoxUI>( UI.MissionPackagePurchaseBoxUI, new UIResc( "Shop/MissionPackagePurchaseBoxUI" ) , true, false);
		if (ui != null)
			ui.Apply(data, onPurchase);

		return ui;

	}
	//--------------------------------------------------
	public static MissionPackagePurchaseBoxUI Close()
	{
		// Gets the popup through the same ActiveUI call as Open and then hides it with OnClose.
		MissionPackagePurchaseBoxUI ui = MainUI.ActiveUI<MissionPackagePurchaseBoxUI>( UI.MissionPackagePurchaseBoxUI, new UIResc( "Shop/MissionPackagePurchaseBoxUI" ), true, false);
		if (ui != null)
		{
			ui.OnClose();
		}

		return ui;
	}
	//--------------------------------------------------

	string countryCode { get { return string.Empty; } }

    //--------------------------------------------------
    public void Start()
    {
        // Outside the KBO config, the notice appears only for the MLB config with English as the
        // game language. The KBO config decides from countryCode.
        UIUtil.SetLabel(label_Cancel, Manage.Utility.GetString(900082));
        if (!Config.isKBO)
        {
            if (Config.isMLB && GameSetting.Language == GameSetting.LANGUAGE.ENG)
            {
                UIUtil.SetActive(go_WithdrawalGroup, true);
                UIUtil.SetLabel(label_Withdrawal, 936331);
            }
            else
                UIUtil.SetActive(go_WithdrawalGroup, false);
        }
        else
        {
            UIUtil.SetActive(go_WithdrawalGroup, countryCode == "KR" ? true : false);
            UIUtil.SetLabel(label_Withdrawal, 936331);
        }
    }
    //--------------------------------------------------
    public override void Init()
	{
		// Besides the base setup, prepares a row pool for the reward list and clears the price
		// widget until Apply supplies real goods.
		base.Init();

		//--------------------------------------------------
		uiScrollView.MakeGameObjectPool(10, 5);
		//--------------------------------------------------

		uiPrice.Apply(null, null);
	}
	//--------------------------------------------------
	public override void Clear()
	{
		base.Clear();
	}

    //--------------------------------------------------
	public override bool Shuts()
	{
		// Returning true after OnClose reports the close as handled.
		OnClose();
		//--------------------------------------------------
		return true;
	}
	//--------------------------------------------------
	public void OnClose()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		SetActive(false);
	}

    //--------------------------------------------------
	public void Apply( MissionPackageData data, Action<GoodsData> _onPurchase )
	{
		// A null package leaves the popup as it was, including any previous callback.
		if (data == null)
			return;

		packageData = data;
		onPurchase = _onPurchase;

		//--------------------------------------------------
		SetDesc( data.defineTBLData.packageNameStringID );
		SetCostInfo( data.goodsData );
		//--------------------------------------------------
		
		uiScrollView.RemoveAll();
		// RemoveAll runs first so that reopening for another package does not stack rows. AddItem
		// skips null entries.
		foreach( ShopDirectListData item in data.lstTBLData )
		{
			AddItem( item );
		}
        
    }
	//--------------------------------------------------
	void AddItem( ShopDirectListData data )
	{
		if (data == null)
			return;

		// Takes a row from the scroll view's pool. If none is returned, the entry is skipped.
		MissionPackageRewardItemUI ui = uiScrollView.AddItem<MissionPackageRewardItemUI>();
		if (ui != null)
		{
			ui.Apply(data);
			// Pads the step to two digits, so step 3 becomes "_03" and row names sort in step
			// order.
			ui.name = string.Format("MissionPackageRewardItemUI_{0}", data.missionStep.ToString("00"));
		}
	}
	//--------------------------------------------------
	void SetDesc( int packageNameStringID )
	{
		string desc = Manage.Utility.GetString( packageNameStringID );
		UIUtil.SetLabel(label_Desc, Manage.Utility.GetStringFormat(936406, desc) );
	}
	//--------------------------------------------------
	void SetCostInfo( GoodsData data )
	{
		// Like the list rows, the price uses only the first slot of the goods.
		uiPrice.Apply(data, data.slotData[0]);
	}
    //--------------------------------------------------
    public void OnClickWithdrawal()
    {
        WithdrawalUI.Open();
    }
	//--------------------------------------------------
	public void OnClickOK()
	{
		// Passes the stored package's goods to the callback. The popup does not close itself here.
		if (onPurchase != null)
			onPurchase(packageData.goodsData);
	}
}
