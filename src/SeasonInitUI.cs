/*
 * Popup that confirms a season reset and previews the action-point rewards it lists. Open
 * activates it through MainUI and applies the given SeasonInfo. OK raises onSeasonInit and leaves
 * the popup open. Cancel raises onCancel and then closes it, and the shut action closes it without
 * raising onCancel.
 */
using UnityEngine;


//=================================================
// State Info
//=================================================
public class SeasonInitUI : UIBase
{
    [SerializeField]
    private UILabel[] label;
    [SerializeField]
    private Unit.ItemUnitUX[] uxRewardItems;


    // ----------------------------------------------
    // [EventHandler]
    // ----------------------------------------------
    public dgOnUIEvent onSeasonInit;
    public dgOnUIEvent onCancel;


    public static SeasonInitUI Open(SeasonInfo sInfo)
    {
        SeasonInitUI ui = MainUI.ActiveUI<SeasonInitUI>(UI.SeasonInitUI, new UIResc("Season/SeasonInitUI"), true);

        // A null result from ActiveUI is returned as is, so callers must check it before wiring
        // the delegates.
        if (ui != null)
            ui.Apply(sInfo);

        return ui;
    }


    public override void Init()
    {
        base.Init();

        // label must hold at least six entries; index 5 is the no-reward notice that Apply
        // toggles.
        UIUtil.SetLabel(label[0], 911624);
        UIUtil.SetLabel(label[1], 911625);
        UIUtil.SetLabel(label[2], 911626);
        UIUtil.SetLabel(label[3], 900081);
        UIUtil.SetLabel(label[4], 900082);
        UIUtil.SetLabel(label[5], 911163); // noreward

        // item box
        for (int i = 0; i < uxRewardItems.Length; i++)
        {
            uxRewardItems[i].Init(new UIResc(AppResc.uiItemUnit64R), Singleton<ItemToolTip>.Inst);
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        OnClose();

        return true;
    }



    public void Apply(SeasonInfo sInfo)
    {
        SeasonActionPointRewardData data = SeasonActionPointRewardTBL.GetData(sInfo.seasonLevel);
        // With no reward data for the level, every slot gets a default item and the no-reward
        // label shows.
        if (data == null)
        {
            ItemUnit item = default(ItemUnit);
            for(int i = 0; i < uxRewardItems.Length; ++i)
            {
                uxRewardItems[i].Apply(item, true);
            }
            UIUtil.SetActive(label[5], true);
        }
        else
        {
            // set reward item
            int cnt = 0;
            for (int i = 0; i < uxRewardItems.Length; i++)
            {
                // Each slot index asks for its own step given the current action points. Every
                // slot is applied even without a valid item, and the label shows only when no slot
                // got one; for example, two valid items in four slots hide it.
                SeasonActionPointRewardData.Step actionPointStep = data.GetRewardStep(i, sInfo.actionPoint);

                if (actionPointStep.rewardItem.isValid)
                {
                    cnt++;
                }

                uxRewardItems[i].Apply(actionPointStep.rewardItem, true);
            }

            // info title
            if (cnt == 0)
                UIUtil.SetActive(label[5], true);
            else
                UIUtil.SetActive(label[5], false);
        }
    }


    public void OnClose()
    {
        SetActive(false);
    }

    public void OnOk()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // OK does not close the popup itself.
        if (onSeasonInit != null)
            onSeasonInit();
    }

    public void OnCancel()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        if (onCancel != null)
            onCancel();

        OnClose();
    }
}
