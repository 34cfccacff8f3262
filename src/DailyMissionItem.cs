/*
 * Fills one row of the daily-mission list, using either the event overload of Apply or the
 * single-mission overload. Each overload sets the title, description and reward labels, shows the
 * reward item's icon and hides every button. It then works out a whole percent from the current
 * and target counts, colors the progress labels from it and shows one button. Both overloads store
 * the click callback, and OnBtnClick passes it the stored mission. The event overload stores null
 * as that mission, so the handler can tell the event row apart.
 */
using UnityEngine;

public class DailyMissionItem : UIDragScrollView
{
    [SerializeField] private UILabel[] label;
    [SerializeField] private UILabel[] label_complete;
    [SerializeField] private UILabel label_title;
    [SerializeField] private UILabel label_reward;
    [SerializeField] private UILabel label_desc;
    [SerializeField] private UISprite[] sprite_bg;
    [SerializeField] private Unit.ItemUnitUI itemUI;
    /// <summary>
    /// In the mission overload the button shown is indexed by the mission state cast to int; index
    /// 0 is also the event row's only button.
    /// </summary>
    [SerializeField] private UIButton[] button;

    private System.Action<MissionDailyData> action;
    private MissionDailyData data;

    public void Awake()
    {
        UIUtil.SetLabel(label[0], 951005);
        UIUtil.SetLabel(label[1], 951006);
        UIUtil.SetLabel(label[2], 951007);
        button[2].isEnabled = false;

    }

    //일일 이벤트 데이터 세팅
    public void Apply(MissionDailyEventData _data, System.Action<MissionDailyData> _action)
    {
        action = _action;
        // data is cleared before the item lookup, so even an early return leaves this row marked
        // as the event row.
        data = null;
        var itemdata = ItemTBL.GetData(_data.nEventItemUID);
        // If the reward item is not in the table, the row keeps whatever labels and buttons it
        // already had.
        if (itemdata == null)
            return;

        UIUtil.SetLabel(label_title, Manage.Utility.GetStringFormat(951008, _data.nMaxCount));
        UIUtil.SetLabel(label_desc, Manage.Utility.GetStringFormat(951009, _data.nMaxCount, _data.nCurCount, _data.nMaxCount));
        UIUtil.SetLabel(label_reward, Manage.Utility.GetString(itemdata.itemName) + " x" + _data.nEventItemCount);
        if (null != itemUI)
        {
            itemUI.SetToolTip(ItemToolTip.Inst);
            itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64));
            itemUI.Apply(new ItemUnit(itemdata.uID));
        }

        for (int i = 0; i < button.Length; i++)
            button[i].gameObject.SetActive(false);


        // Integer division truncates: 3 of 7 gives 300 / 7 = 42. A count above the maximum gives
        // more than 100 and takes the completed branch.
        int percent = (_data.nCurCount * 100) / _data.nMaxCount;
        // The event button stays disabled until the count reaches the maximum; the completed
        // branch enables it.
        button[0].isEnabled = false;
        if (percent == 0)
        {
            label_complete[0].color = CustomColor.Color_03;
            label_complete[1].color = CustomColor.Color_03;
            sprite_bg[0].color = CustomColor.Color_08;
            sprite_bg[1].color = CustomColor.Color_09;
        }
        else if (percent >= 100)
        {
            label_complete[0].color = CustomColor.Color_12;
            label_complete[1].color = CustomColor.Color_12;
            sprite_bg[0].color = CustomColor.Color_08;
            sprite_bg[1].color = CustomColor.Color_09;

            button[0].isEnabled = true;
        }
        else
        {
            label_complete[0].color = CustomColor.Color_17;
            label_complete[1].color = CustomColor.Color_17;
        }

        // These fixed colors are set after the percent branches, so the event row's background
        // always ends with them.
        sprite_bg[0].color = new Color(0.21176471f, 0.08235294f, 0.24705882f);
        sprite_bg[1].color = new Color(0.30588236f, 0.19215687f, 0.3372549f);

        // Only the first progress label gets the number; the second is only recolored.
        UIUtil.SetLabel(label_complete[0], percent.ToString());

        button[0].gameObject.SetActive(true);
    }


    public void Apply(MissionDailyData _data, System.Action<MissionDailyData> _action)
    {
        data = _data;
        action = _action;
        // The reward item is looked up before any label is set; if it is missing, the row is left
        // unchanged.
        var itemdata = ItemTBL.GetData(data.m_data.nReward_Item);
        if (itemdata == null)
            return;

        UIUtil.SetLabel(label_title, data.m_data.szMission_Name);
        // Produces text such as "description ( 2/5 )" from the mission text, current count and
        // condition.
        UIUtil.SetLabel(label_desc, string.Format("{0} ( {1}/{2} )", Manage.Utility.GetString(data.m_data.szMission_Text), data.nCurCount, data.m_data.nMission_Condition));
        UIUtil.SetLabel(label_reward, Manage.Utility.GetString(itemdata.itemName) + " x" + data.m_data.nReward_Count);
        if (null != itemUI)
        {
            itemUI.SetToolTip(ItemToolTip.Inst);
            itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64));
            itemUI.Apply(new ItemUnit(itemdata.uID));
        }

        for (int i = 0; i < button.Length; i++)
            button[i].gameObject.SetActive(false);

        // Same truncating percent as the event row: 2 of 5 gives 40.
        int percent = (data.nCurCount * 100) / data.m_data.nMission_Condition;
        if (percent == 0)
        {
            label_complete[0].color = CustomColor.Color_03;
            label_complete[1].color = CustomColor.Color_03;
            sprite_bg[0].color = CustomColor.Color_08;
            sprite_bg[1].color = CustomColor.Color_09;
        }
        else if (percent >= 100)
        {
            label_complete[0].color = CustomColor.Color_12;
            label_complete[1].color = CustomColor.Color_12;
            sprite_bg[0].color = CustomColor.Color_08;
            sprite_bg[1].color = CustomColor.Color_09;
        }
        else
        {
            label_complete[0].color = CustomColor.Color_17;
            label_complete[1].color = CustomColor.Color_17;
        }
        UIUtil.SetLabel(label_complete[0], percent.ToString());

        // Button 0 is enabled here, and only the button matching the mission state is then shown.
        button[0].isEnabled = true;
        button[(int)data.eState].gameObject.SetActive(true);

        // A mission flagged finished that is still in the Doing state swaps to the disabled button
        // 0 and the fixed dimmed background.
        if (_data.m_data.isFinishMission && data.eState == MissionDailyData.MissionDailyState.Doing)
        {
            button[0].gameObject.SetActive(true);
            button[0].isEnabled = false;
            button[(int)data.eState].gameObject.SetActive(false);
            sprite_bg[0].color = new Color(0.21176471f, 0.08235294f, 0.24705882f);
            sprite_bg[1].color = new Color(0.30588236f, 0.19215687f, 0.3372549f);
        }
    }

    public void OnBtnClick()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        // Passes the stored mission, which is null for the event row.
        action(data);
    }
}
