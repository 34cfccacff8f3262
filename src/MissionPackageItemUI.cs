/*
 * Builds one package block inside the outer scroll view: a single title row placed under
 * goTitleDummy and one mission row per table entry in a nested pooled list. Apply stores the
 * package and the parent scroll view. Refresh reuses that scroll view to re-apply fresh manager
 * data to the same rows. Purchase and reward clicks from the rows are forwarded through onPurchase
 * and onComplete.
 */
using UnityEngine;
using System;

public class MissionPackageItemUI : UIDragScrollView
{
    [SerializeField]
    private GameObject goTitleDummy;                //똑같은 타이틀 반복이라 하나만 출력합니다. 

    [SerializeField]
    private MissionPackageListItemUI prefab_Item;
    
    [SerializeField]
    private Unit.ScrollViewUI uiScrollView_List;

    [SerializeField]
    private GameObject go_BottomLine;       //하단 라인

    private UIScrollView parentSv;

    private MissionPackageData packageData;
    
    public Action<MissionPackageData> onPurchase;   //구매
    public Action<ShopDirectListData> onComplete;   //보상받기

    //************************************
    //          Property
    //************************************

    #region Property

    public int UID { get { return packageData.UID; } }
    #endregion Property
    //************************************
    //          Basic Method
    //************************************

    #region Basic Method

    public void Start()
    {
        uiScrollView_List.MakeGameObjectPool(10, 5);
    }
    #endregion Basic Method

    //************************************
    //          Public Method
    //************************************

    #region Public Method

    public void Apply(MissionPackageData data, UIScrollView sv)
    {
        // Must run before UID is read, since UID goes through the stored package; a null package
        // leaves the item unset.
        if(null == data)
        {
            return;
        }

        packageData = data;
        parentSv = sv;

        AddPackageTitleItem(sv);        //패키지 타이틀
        AddPackageMissionItem(sv);      //미션 생성
    }

    private void AddPackageTitleItem(UIScrollView sv)
    {
        // The title row is obtained through goTitleDummy, which Refresh later searches with
        // GetComponentInChildren to find it again.
        MissionPackageListItemUI titleItem = UIUtil.GetPrefab<MissionPackageListItemUI>(goTitleDummy, prefab_Item);
        if (null != titleItem)
        {
            titleItem.ApplyTitle(packageData, sv);

            titleItem.onPurchase = OnPurchase;
        }
    }

    private void AddPackageMissionItem(UIScrollView sv)
    {
        // The nested list is emptied before rows are added, so applying again rebuilds rather than
        // appends.
        uiScrollView_List.RemoveAll();

        int missionCnt = packageData.lstTBLData.Count;
        for (int i = 0; i < missionCnt; ++i)
        {
            MissionPackageListItemUI item = uiScrollView_List.AddItem<MissionPackageListItemUI>();
            if (null != item)
            {
                item.ApplyMission(packageData, packageData.lstTBLData[i].missionStep, sv);
                item.onComplete = OnComplete;

                // Rows are named by two-digit step, e.g. missionStep 3 gives 03_Step.
                item.name = string.Format("{0}_Step", packageData.lstTBLData[i].missionStep.ToString("00"));
            }
        }

        uiScrollView_List.Reposition();
        uiScrollView_List.ResetPosition();
    }

    public void Refresh(int uid, byte step)
    {
        // Reloads the package by UID rather than using the stored one, so the rows show the
        // manager's latest state.
        MissionPackageData data = Singleton<MissionPackageManager>.Inst.GetMissionPackageDataByUID(uid);
        if(null == data)
        {
            return;
        }

        MissionPackageListItemUI titleItem = goTitleDummy.GetComponentInChildren<MissionPackageListItemUI>();
        if(null != titleItem)
        {
            titleItem.ApplyTitle(data, parentSv);
        }

        // Child i is re-applied as step i+1, so this relies on the rows sitting in the grid in
        // step order starting at 1.
        for (int i = 0; i < uiScrollView_List.grid.transform.childCount; ++i)
        {
            MissionPackageListItemUI item = uiScrollView_List.grid.GetChild(i).GetComponent<MissionPackageListItemUI>();
            if (null == item)
            {
                continue;
            }

            item.ApplyMission(data, (byte)(i+1), parentSv);
        }
    }

    #endregion Public Method

    //************************************
    //          Event Method
    //************************************

    #region Event Method

    private void OnPurchase(MissionPackageData data)
    {
        // The forwarders read the outer callbacks at click time, so those callbacks may be
        // assigned after Apply.
        if(null != onPurchase)
        {
            onPurchase(data);
        }
    }

    private void OnComplete(ShopDirectListData data)
    {
        if(null != onComplete)
        {
            onComplete(data);
        }
    }

    #endregion Event Method
}
