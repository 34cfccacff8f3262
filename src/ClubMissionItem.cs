/*
 * Renders a single club mission row, daily or weekly, and turns its buttons into callbacks that
 * carry the mission's uID or its target scene. Init sets up the two item icons and the fixed
 * labels. Either Apply overload then copies the reward, progress and state into the labels, icons
 * and buttons, and stores the values the click handlers use. Both overloads follow the same steps;
 * the weekly one reads its fields from data.defaultData.
 */
using UnityEngine;
using Manage;

[RequireComponent(typeof(UIDragScrollView))]
public class ClubMissionItem : UIBase
{
    [SerializeField]
    UILabel label_Receive;
    [SerializeField]
    UILabel label_Move;
    [SerializeField]
    UILabel label_Complete;
    [SerializeField]
    UILabel label_Percent;
    [SerializeField]
    UILabel label_PercentSymbol;
    [SerializeField]
    UILabel label_Title;
    [SerializeField]
    UILabel label_Reward;
    [SerializeField]
    UILabel label_Desc;

    [SerializeField]
    Unit.ItemUnitUI itemUI_Item;
    [SerializeField]
    Unit.ItemUnitUI itemUI_Exp;

    [SerializeField]
    UIButton button_Receive;
    [SerializeField]
    UIButton button_Move;
    [SerializeField]
    UIButton button_Complete;

    /// <summary>
    /// SetData stores these during Apply, and only the click handlers read them, so a click before
    /// Apply sends zeros.
    /// </summary>
    int uID, scene, subScene;

    public System.Action<int>        onClickRecieve     { get; set; }
    public System.Action<int, int>   onClickMove        { get; set; }

    public override void Init()
    {
        base.Init();

        // Either icon slot may be null. A null slot is skipped here and again in both Apply
        // overloads.
        if (null != itemUI_Item)
        {
            itemUI_Item.SetToolTip(Singleton<ItemToolTip>.Inst);
            itemUI_Item.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64));
        }

        if (null != itemUI_Exp)
        {
            itemUI_Exp.SetToolTip(Singleton<ItemToolTip>.Inst);
            itemUI_Exp.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64));
        }

        SetStatic();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(Club.MissionDailyData daily)
    {
        if (null != itemUI_Item)
        {
            itemUI_Item.Apply(new ItemUnit(daily.data.rewardUID, daily.data.rewardCount));
        }

        if (null != itemUI_Exp)
        {
            itemUI_Exp.Apply(new ItemUnit(daily.data.expUID, daily.data.expCount));
        }

        SetData(   daily.uID
                 , daily.data.scene
                 , daily.data.subScene);
        SetTitle(daily.data.name);
        SetReward(  daily.data.expUID
                  , daily.data.expCount
                  , daily.data.rewardUID
                  , daily.data.rewardCount);
        // Progress is capped at the target, so a count of 12 against a condition of 10 shows as
        // 10/10 and 100%.
        SetDesc(   daily.data.text
                 , System.Math.Min(daily.condition, daily.data.condition)
                 , daily.data.condition);
        SetPercent(System.Math.Min(daily.condition, daily.data.condition)
                 , daily.data.condition);
        SetButton(daily.state);
    }

    public void Apply(Club.MissionWeeklyData weekly)
    {
        if (null != itemUI_Item)
        {
            itemUI_Item.Apply(new ItemUnit(weekly.data.defaultData.rewardUID, weekly.data.defaultData.rewardCount));
        }

        if (null != itemUI_Exp)
        {
            itemUI_Exp.Apply(new ItemUnit(weekly.data.defaultData.expUID, weekly.data.defaultData.expCount));
        }

        SetData(   weekly.uID
                 , weekly.data.defaultData.scene
                 , weekly.data.defaultData.subScene);
        SetTitle(weekly.data.defaultData.name);
        SetReward(  weekly.data.defaultData.expUID
                  , weekly.data.defaultData.expCount
                  , weekly.data.defaultData.rewardUID
                  , weekly.data.defaultData.rewardCount);
        SetDesc(   weekly.data.defaultData.text
                 , System.Math.Min(weekly.condition, weekly.data.defaultData.condition)
                 , weekly.data.defaultData.condition);
        SetPercent(System.Math.Min(weekly.condition, weekly.data.defaultData.condition)
                 , weekly.data.defaultData.condition);
        SetButton(weekly.state);
    }

    private void SetStatic()
    {
        UIUtil.SetLabel(label_Receive,          951005);
        UIUtil.SetLabel(label_Move,             951006);
        UIUtil.SetLabel(label_Complete,         951007);
        UIUtil.SetLabel(label_PercentSymbol,      "%");
    }

    private void SetData(int uID, int scene, int subScene)
    {
        this.uID        = uID;
        this.scene      = scene;
        this.subScene   = subScene;
    }

    private void SetPercent(int curCount, int maxCount)
    {
        // Integer percentage that truncates: 3 of 7 gives 300 / 7 = 42. maxCount must not be zero,
        // or the division throws.
        int per = (curCount * 100) / maxCount;

        UIUtil.SetLabel(label_Percent,  per.ToString());
    }

    private void SetTitle(string name)
    {
        UIUtil.SetLabel(label_Title, name);
    }

    private void SetTitle(int stringID)
    {
        UIUtil.SetLabel(label_Title, stringID);
    }

    private void SetReward(int expUID, int expCount, int rewardUID, int rewardCount)
    {
        // Both IDs must resolve in ItemTBL, because the itemName of each returned row is read
        // directly.
        ItemTBLData expData     = ItemTBL.GetData(expUID);
        ItemTBLData rewardData  = ItemTBL.GetData(rewardUID);

        // Produces "exp name xN / reward name xM"; for example, counts of 50 and 2 give "<exp> x50
        // / <reward> x2".
        string text             = string.Format("{0} x{1} / {2} x{3}"
                                      , Utility.GetString(expData.itemName)
                                      , expCount.ToString()
                                      , Utility.GetString(rewardData.itemName)
                                      , rewardCount.ToString());

        UIUtil.SetLabel(label_Reward, text);
    }

    private void SetDesc(int textStringID, int curCount, int maxCount)
    {
        // The mission text is formatted with the target count. The capped progress follows on a
        // new line as "( cur/max )".
        UIUtil.SetLabel(label_Desc, (string.Format("{0}\n( {1}/{2} )"
                                                   , Utility.GetStringFormat(textStringID, maxCount)
                                                   , curCount
                                                   , maxCount)));
    }

    private void SetButton(Club.MissionState stat)
    {
        // At most one button is shown: Reward shows Receive, Doing shows Move, and Complete shows
        // the finished marker. Any other state hides all three.
        UIUtil.SetActive(button_Receive,    (stat == Club.MissionState.Reward));
        UIUtil.SetActive(button_Move,       (stat == Club.MissionState.Doing));
        UIUtil.SetActive(button_Complete,   (stat == Club.MissionState.Complete));
    }

    #region Click
    /// <summary>
    /// Both handlers do nothing when no callback has been set.
    /// </summary>
    public void OnClickReceive()
    {
        if (null != onClickRecieve)
        {
            onClickRecieve(uID);
        }
    }

    public void OnClickMove()
    {
        if (null != onClickMove)
        {
            onClickMove(scene, subScene);
        }
    }
    #endregion

    #region Sound
    public void OnOkSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }
    #endregion
}
