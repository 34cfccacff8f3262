/*
 * Popup listing the home run derby rewards for the current season level. It has fixed rewards for
 * how far the user gets through the rounds and a scrolling list of rewards for home run counts.
 * Open activates the box and calls Apply, which passes the season level to both nested parts. Each
 * part looks up its own table row and adds nothing new when no row exists. Init sets the titles
 * and builds an object pool for the count rows, and closing plays a cancel sound and deactivates
 * the box.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Manage;
using Match;
using Season;
using Unit;

public class SeasonHRDerbyRewardBoxUI : UIBase
{
    [SerializeField]
    private StringUIs unit_strings;
    //--------------------------------------------------------------------------------------
    [SerializeField]
    private RoundRewardUIs frame_rounds;
    //--------------------------------------------------------------------------------------
    [SerializeField]
    private CountRewardUIs frame_counts;

    // ========================================================================== //
    public static SeasonHRDerbyRewardBoxUI Open()
    {
        SeasonHRDerbyRewardBoxUI ui = MainUI.ActiveUI<SeasonHRDerbyRewardBoxUI>(UI.SeasonHRDerbyRewardBoxUI, new UIResc("Season/SeasonHRDerbyRewardBoxUI"));
        if (ui != null)
        {
            ui.Apply();
        }
        return ui;
    }
    //------------------------------------------------------------------------------------//
    SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }
    //------------------------------------------------------------------------------------//
    public override void Init()
    {
        base.Init();
        SmallBoxBaseFrameUI baseFrameUI = GetComponent<SmallBoxBaseFrameUI>();
        if (null != baseFrameUI)
        {
            baseFrameUI.SetTitleString((int)Message.SEASON_HRDERBY_TITLE_REWARD);
        }
        unit_strings.Apply((int)StringUIs.UI.NotRound, (int)Message.SEASON_HRDERBY_REWARD_NOT_ROUND);

        frame_rounds.Init();
        frame_counts.Init(gameObject);
    }

    public override void Clear()
    {
        frame_rounds.Clear();
        frame_counts.Clear();
        base.Clear();
    }
    //------------------------------------------------------------------------------------//
    public override bool Shuts()
    {
        // The close request is handled here, and true reports it as handled.
        OnClose();
        return true;
    }

    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        SetActive(false);
    }

    //------------------------------------------------------------------------------------//
    public void Apply()
    {
        frame_rounds.ApplyReward(seasonMgr.seasonLevel);
        frame_counts.ApplyReward(seasonMgr.seasonLevel);
    }

    //------------------------------------------------------------------------------------//
    [Serializable]
    public class RoundRewardUIs
    {
        [SerializeField]
        private MatchRewardViewFrameUI[] frame_rewards;

        public void Init()
        {
            // Frames 0 to 2 get the round 1 to 3 titles; any frame beyond the third keeps title 0.
            for (int i = 0; i < frame_rewards.Length; i++)
            {
                int title = 0;
                switch (i)
                {
                    case 0: title = (int)Message.SEASON_HRDERBY_REWARD_ROUND_1; break;
                    case 1: title = (int)Message.SEASON_HRDERBY_REWARD_ROUND_2; break;
                    case 2: title = (int)Message.SEASON_HRDERBY_REWARD_ROUND_3; break;
                }
                if (null != frame_rewards[i])
                {
                    frame_rewards[i].SetTitle(title);
                }
            }
        }

        public void Clear()
        {
        }

        public void ApplyReward(int level)
        {
            // With no row for the level, the round frames keep whatever they showed before.
            SeasonHomerunResultRewards reward = SeasonHomerunResultRewardTBL.GetData(level);
            if (reward == null) return;

            for (int i = 0; i < frame_rewards.Length; i++)
            {
                int index = 0;
                switch (i)
                {
                    // Frames map to reward indices in reverse: frame 0 shows index 3, frame 1
                    // index 2 and frame 2 index 1, while any further frame asks for index 0.
                    case 0: index = 3; break;
                    case 1: index = 2; break;
                    case 2: index = 1; break;
                }
                MatchRewardViewFrameUI rewardUI = frame_rewards[i];
                if (null != rewardUI)
                {
                    // The same item feeds both the icon, drawn with the 128 icon resource, and the
                    // value text.
                    ItemUnit item = reward.GetRoundReward(index);
                    rewardUI.SetItemIcon(item, new UIResc(AppResc.uiItemIcon128));
                    rewardUI.SetItemValue(item);
                }
            }
        }
    }

    [Serializable]
    public class CountRewardUIs
    {
        [SerializeField]
        private UILabel label_title;

        [SerializeField]
        private UIScrollView sv_slots;

        [SerializeField]
        private UIGrid grid_slots;

        [SerializeField]
        private UIBase prefab_object;

        private GameObjectPool goPool;

        public void Init(GameObject go)
        {
            UIUtil.SetLabel(label_title, (int)Message.SEASON_HRDERBY_TITLE_RESULT_REWARD);

            // The pool lives on the box's own object and is built from the prefab set in the
            // inspector; ApplyReward takes rows from it and ClearPool returns them.
            goPool = GameObjectPool.MakeComponent(go, UIManager.LoadOBJ(new UIResc(prefab_object)), 5, 2);
        }

        public void Clear()
        {
        }

        public void ApplyReward(int level)
        {
            // Rows from an earlier call go back to the pool first, so reapplying does not stack
            // rows; this also runs when the level has no row, which leaves the list empty.
            ClearPool();

            SeasonHomerunNumberRewards slot = SeasonHomerunNumberRewardTBL.GetData(level);
            if (slot == null) return;
            
            // One row per reward step, titled with the step's number through a format string, with
            // the item's icon and value.
            foreach (SeasonHomerunNumberRewards.RewardStep item in slot.rewards)
            {
                GameObject goChildItem = goPool.AddChild(grid_slots.gameObject);
                if (goChildItem != null)
                {
                    MatchRewardViewFrameUI frameUI = goChildItem.GetComponent<MatchRewardViewFrameUI>();
                    if (frameUI != null)
                    {
                        ItemUnit unit = new ItemUnit(item.itemID, item.itemValue);

                        frameUI.Init();
                        frameUI.SetTitle(Manage.Utility.GetStringFormat((int)Message.MSG_WINTITLE_COLLECTION_MAXHR_VAR, item.number));
                        frameUI.SetItemIcon(unit, new UIResc(AppResc.uiItemIcon64));
                        frameUI.SetItemValue(unit);
                    }
                }
                // The grid is laid out again after each added row, and the scroll view is reset
                // once all rows are in.
                grid_slots.Reposition();
            }
            sv_slots.ResetPosition();
        }

        private void ClearPool()
        {
            if (goPool.Remove(grid_slots.gameObject))
            {
                // The grid is flagged for repositioning only when the pool actually removed
                // children.
                grid_slots.repositionNow = true;
            }
        }
    }
}
