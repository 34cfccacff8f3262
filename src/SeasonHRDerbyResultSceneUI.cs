/*
 * Fills the home run derby result screen from SeasonManager. TitleGroup builds a MatchTopTitleUI
 * and writes the title and difficulty lines. RewardGroup labels its reward frames and fills them
 * from the derby's result round and home run count, looking up rewards by season level. Init must
 * run before Apply so the title object exists. OnAction raises onAction, which
 * SeasonHRDerbyResultScene sets to leave the screen.
 */
using UnityEngine;

public class SeasonHRDerbyResultSceneUI : UIBase
{
    [SerializeField]
    private Unit.StringUIs unit_strings;
    [SerializeField]
    private TitleGroup group_title;
    [SerializeField]
    private RewardGroup group_reward;

    /// <summary>
    /// Serializable, so its fields are set in the inspector as part of the parent; uiObject exists
    /// only after Init found a root object.
    /// </summary>
    [System.Serializable]
    public class TitleGroup
    {
        [SerializeField]
        private GameObject root_object;
        [SerializeField]
        private MatchTopTitleUI prefab_object;

        public MatchTopTitleUI uiObject { get; private set; }
        public bool isValid { get { return (null == uiObject ? false : true); } }

        public void Init()
        {
            if (null != root_object)
            {
                uiObject = UIBase.MakeUI<MatchTopTitleUI>(root_object, new UIResc("Match/MatchTopTitleUI", prefab_object));
            }
        }
        public void Clear()
        {
            if (null != uiObject)
            {
                uiObject.Clear();
                uiObject = null;
            }
        }

        /// <summary>
        /// Does nothing when Init made no title object or when the season level has no difficulty
        /// data.
        /// </summary>
        public void ApplyTitle(SeasonManager sMgr)
        {
            if (null == uiObject)
                return;

            SeasonSettingDifficult difficult = Season.Utility.GetSeasonDifficultData(sMgr.seasonLevel);
            if (null == difficult) return;

            uiObject.ApplyMainTitle(Manage.Utility.GetString(911716));
            uiObject.ApplySubTitle(Manage.Utility.GetStringFormat(911142, difficult.gameCount),
                                    Manage.Utility.GetStringFormat(911036, Manage.Utility.GetString(difficult.nameStringID)));
        }
    }
    [System.Serializable]
    public class RewardGroup
    {
        [SerializeField]
        private UILabel label_title;
        [SerializeField]
        private UILabel label_count;
        [SerializeField]
        private UILabel label_deco;

        [SerializeField]
        private MatchRewardViewFrameUI frame_result;
        [SerializeField]
        private MatchRewardViewFrameUI frame_count;

        public void Init()
        {
            UIUtil.SetLabel(label_title, 911719, CustomColor.Color_09);
            UIUtil.SetLabel(label_deco, 911722, CustomColor.Color_20);

            if (null != frame_result)
            {
                frame_result.SetTitle(911720);
            }
            if (null != frame_count)
            {
                frame_count.SetTitle(911721);
            }
        }
        public void Clear()
        {

        }

        /// <summary>
        /// Fills the result title, the result reward and the count reward in that order, all from
        /// hrDerbyMgr.info and the season level.
        /// </summary>
        public void ApplyReward(SeasonManager sMgr)
        {
            SetResultTitle(sMgr.hrDerbyMgr.info.resultRound);
            SetResultReward(sMgr);
            SetHRCountReward(sMgr);
        }

        private void SetResultTitle(int resultRound)
        {
            int idxString = 0;

            // Rounds 4 and 3 share a title, 2 and 1 have their own, and any other value gets the
            // default.
            switch (resultRound)
            {
                case 4: idxString = 911725; break;
                case 3: idxString = 911725; break;
                case 2: idxString = 911726; break;
                case 1: idxString = 911731; break;
                default: idxString = 911730; break;
            }

            frame_result.SetTitle(idxString);
        }
        private void SetResultReward(SeasonManager sMgr)
        {
            if (null != frame_result)
            {
                // A default ItemUnit is used when the table has no row for the level. A missing
                // row and a round without a reward then both show the fallback text whenever
                // itemID is 0 or below.
                ItemUnit itemUnit = new ItemUnit();

                SeasonHomerunResultRewards data = SeasonHomerunResultRewardTBL.GetData(sMgr.seasonLevel);

                if (null != data)
                {
                    itemUnit = data.GetRoundReward(sMgr.hrDerbyMgr.info.resultRound);
                }

                if (0 >= itemUnit.itemID)
                {
                    frame_result.SetItemValue(911163); // [중리그 참가하기] 조건 미충족
                }
                else
                {
                    frame_result.SetItemValue(itemUnit);
                }
            }
        }
        private void SetHRCountReward(SeasonManager sMgr)
        {
            int hrCount = sMgr.hrDerbyMgr.info.homerunCount;
            // The count label is written even when frame_count is absent.
            UIUtil.SetLabel(label_count, hrCount, CustomColor.Color_20);

            if (null != frame_count)
            {
                // GetRewards fills countReward by ref. A table miss leaves it null, and a null or
                // empty list both show the fallback text.
                System.Collections.Generic.List<ItemUnit> countReward = null;
                SeasonHomerunNumberRewards homerunNum = SeasonHomerunNumberRewardTBL.GetData(sMgr.seasonLevel);

                if (null != homerunNum)
                {
                    homerunNum.GetRewards(hrCount, ref countReward);
                }

                if (null == countReward || 0 >= countReward.Count)
                {
                    frame_count.SetItemValue(911163); // [중리그 참가하기] 조건 미충족
                }
                else
                {
                    frame_count.SetItemValue(countReward);
                }
            }
        }
    }

    public dgOnUIEvent onAction;

    public override void Init()
    {
        base.Init();

        unit_strings.Apply(0, 911718);
        unit_strings.Apply(1, 911717);

        group_title.Init();
        group_reward.Init();
    }
    /// <summary>
    /// The groups are cleared before the base class, and the title object reference is dropped.
    /// </summary>
    public override void Clear()
    {
        group_title.Clear();
        group_reward.Clear();
        base.Clear();
    }

    public void Apply(SeasonManager sMgr)
    {
        group_title.ApplyTitle(sMgr);
        group_reward.ApplyReward(sMgr);
    }

    /// <summary>
    /// Does nothing when no handler is assigned.
    /// </summary>
    public void OnAction()
    {
        if (null != onAction) onAction();
    }
}
