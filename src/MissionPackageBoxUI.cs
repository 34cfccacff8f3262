/*
 * A popup listing mission packages from the MissionPackageManager singleton in a pooled scroll
 * view. Open and RefreshUI both activate the popup through MainUI; Open then rebuilds the whole
 * list, while RefreshUI refreshes one package row by UID. A row's purchase request opens a
 * confirmation box whose OK starts the purchase. A row's reward request sends the package UID and
 * mission step through DataGlobalProtocol.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MissionPackageBoxUI : UIBase {

    [SerializeField]
    private Unit.ScrollViewUI uiScrollView;

    [SerializeField]
    private UILabel label_Desc;     // "구매한 주차에 포함된 미션은 주 마감 02:59까지 보상을 수령하여야 하며, 미수령 시 보상이 매주 시작시간에 초기화됩니다."
    public Action<MissionPackageData> onPurchase;   //구매
    public Action<ShopDirectListData> onComplete;    //보상받기

    public static MissionPackageBoxUI Open()
    {
        MissionPackageBoxUI ui = MainUI.ActiveUI<MissionPackageBoxUI>(UI.MissionPackageBoxUI, new UIResc("Shop/MissionPackageBoxUI"));
        if(null != ui)
        {
            ui.Apply();
        }

        return ui;
    }

    public static MissionPackageBoxUI RefreshUI(int uid, byte step)
    {
        MissionPackageBoxUI ui = MainUI.ActiveUI<MissionPackageBoxUI>(UI.MissionPackageBoxUI, new UIResc("Shop/MissionPackageBoxUI"));
        if (null != ui)
        {
            ui.Refresh(uid, step);
        }

        return ui;
    }

    private MissionPackageManager mgr
    {
        get
        {
            return Singleton<MissionPackageManager>.Inst;
        }
    }

    public void Start()
    {
        //T: 구매한 주차에 포함된 미션은 주 마감 02:59까지 보상을 수령하여야 하며, 미수령 시 보상이 매주 시작시간에 초기화됩니다.
        UIUtil.SetLabel(label_Desc, Manage.Utility.GetString(936405));
    }

    public override void Init()
    {
        base.Init();

        uiScrollView.MakeGameObjectPool(3, 1);
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Plays the cancel sound and hides the popup rather than destroying it, then returns true.
    /// </summary>
    public override bool Shuts()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        OnClose();
        return true;
    }

    public void OnClose()
    {
        SetActive(false);
    }

    public void Apply()
    {
        // Without the manager or its package list, the current rows are left in place; otherwise
        // the list is cleared before being rebuilt.
        if(null == mgr || null == mgr.packageList)
        {
            return;
        }

        uiScrollView.RemoveAll();       //리스트 초기화
        
        List<MissionPackageData> missionPackageList = mgr.GetMissionPackageList();  //미션팩 상품은 1개 이상 있을 수 없기 때문에 여러개는 설정 가능성없음
        if (null == missionPackageList || missionPackageList.Count == 0)    //리스트가 널이거나 리스트 카운트가 없는 경우
            return;
        
        foreach (MissionPackageData data in missionPackageList)
        {
            AddItem(data);
        }

        // Runs after all rows exist: Reposition lays out the new rows and ResetPosition returns
        // the scroll to its start.
        uiScrollView.Reposition();
        uiScrollView.ResetPosition();
    }

    private void AddItem(MissionPackageData data)
    {
        if (null == data)
        {
            return;
        }


        MissionPackageItemUI item = uiScrollView.AddItem<MissionPackageItemUI>();
        if (null != item)
        {
            // Callbacks are assigned after Apply. This still works because the row's children call
            // the row's own forwarding methods, which read onPurchase and onComplete only when a
            // click happens.
            item.Apply(data, uiScrollView.scrollView);

            item.onPurchase = OnPurchase;

            item.onComplete = OnComplete;   //onCliced -> 여기에서 구매 또는 미수령 보상 카운트에 따라 처리
        }
    }

    public void Refresh(int uid, byte step)
    {
        if (null == mgr || null == mgr.packageList)
        {
            return;
        }

        // Only the first row with a matching UID is refreshed; if none matches, nothing changes.
        for (int i = 0; i < uiScrollView.grid.transform.childCount; ++i)
        {
            MissionPackageItemUI item = uiScrollView.grid.GetChild(i).GetComponent<MissionPackageItemUI>();
            if(null == item)
            {
                continue;
            }

            if(item.UID == uid)
            {
                item.Refresh(uid, step);
                break;
            }
        }
    }

    private void OnPurchase(MissionPackageData data)
    {
        if(null == data)
        {
            return;
        }

        AppSound.PlayUISound(UIEffectSound.Ok);

        // The purchase happens only after the confirmation box calls back with the goods entry.
        MissionPackagePurchaseBoxUI.Open(data, OnClickPurchaseOK);
    }

    private void OnClickPurchaseOK(GoodsData data)
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        PurchaseManager.Purchase(data);
    }

    private void OnComplete(ShopDirectListData data)
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        Singleton<DataGlobalProtocol>.Inst.OnSend_R_MISSION_PRODUCT_RECV(data.packageUID, data.missionStep);
    }

}
