/*
 * Fills one entry of the club detail screen shown before joining. The first Apply shows level data
 * (level, member limit, buff slots, buff count) and an icon row holding the level reward followed
 * by the buffs. The second shows one occupation ranking band and its reward items. Both hide every
 * icon group first and then show only those they fill, so icons from an earlier call never linger.
 * LabelGroup and IconGroup are inspector-assigned widget pairs whose setters skip unassigned
 * widgets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Manage;

/// <summary>
/// 클럽 가입전 상세 정보UI에
/// 정보 보여주는 아이템.
/// </summary>
public class ClubInfoItemUI : UIBase
{
    public enum UIType
    {
        LevelUp,    //레벨 정보
        WarClub,    //클럽대항 정보
        WarPerson,  //1:1대항 정보

        Max,
    }

    [SerializeField] private LabelGroup[] uiLabels;
    [SerializeField] private IconGroup[] uiIcons;

    [SerializeField] private UIGrid grid_IconList;

    public void Apply(ClubLevelUpData levelUpData, List<ClubBuffData> lstBuffDatas)
    {
        // With no buffs, nothing is updated at all, even when the level has a reward to show.
        if (levelUpData == null || lstBuffDatas == null || lstBuffDatas.Count <= 0) return;
        

        // uiLabels needs at least four entries; a shorter array throws on indexing before the null
        // check runs.
        if (null != uiLabels[0])
        {
            uiLabels[0].Set(970053, levelUpData.level.ToString());
        }
        if (null != uiLabels[1])
        {
            uiLabels[1].Set(970271, Utility.GetStringFormat(970277, levelUpData.memberCount));
        }
        if (null != uiLabels[2])
        {
            uiLabels[2].Set(970272, Utility.GetStringFormat(970278, levelUpData.buffSlotCount));
        }
        if (null != uiLabels[3])
        {
            uiLabels[3].Set(970273, Utility.GetStringFormat(970279, lstBuffDatas.Count));
        }

        for (int i = 0; i < uiIcons.Length; ++i)
        {
            uiIcons[i].SetActive(false);
        }

        int curIdx = 0;

        // The reward claims the first icon only when its item ID is positive; otherwise buffs
        // start at icon 0.
        if (0 < levelUpData.reward.itemID && null != uiIcons[curIdx])
        {
            uiIcons[curIdx].SetActive(true);
            uiIcons[curIdx].Set(levelUpData.reward.itemID, levelUpData.reward.itemCount);
            ++curIdx;
        }

        // bufLength counts only the icon slots left after the reward, so curIdx stays within uiIcons.
        int bufLength = Mathf.Min(lstBuffDatas.Count, uiIcons.Length - curIdx);
        for (int i = 0; i < bufLength; ++i)
        {
            // curIdx advances even for a null buff entry, leaving that icon hidden. Example: with
            // 5 icons, a reward and 6 buffs, bufLength is 4, and buffs 0 to 3 fill icons 1 to 4.
            if (null != uiIcons[curIdx] && null != lstBuffDatas[i])
            {
                uiIcons[curIdx].SetActive(true);
                // A count of 0 makes IconGroup.Set hide the count label, so buffs show only their
                // icon.
                uiIcons[curIdx].Set(lstBuffDatas[i].itemUID, 0);
            }
            ++curIdx;
        }

        // Only this overload repositions the grid after showing and hiding icons.
        RePosition();
    }

    public void Apply(ClubOccupyRankRewardData rewardData)
    {
        if (rewardData == null) return;

        if (null != uiLabels[0])
        {
            string data = string.Empty;

            // A one-rank band uses template 970281 with one number. A range uses 970282 with both
            // ends; for example, min 4 and max 10 fill both arguments.
            if (rewardData.minRank == rewardData.maxRank)
            {
                data = Utility.GetStringFormat(970281, rewardData.maxRank);
            }
            else
            {
                data = Utility.GetStringFormat(970282, rewardData.minRank, rewardData.maxRank);
            }

            uiLabels[0].Set(970280, data);
        }

        for (int i = 0; i < uiIcons.Length; ++i)
        {
            uiIcons[i].SetActive(false);
        }

        for (int i = 0; i < rewardData.rewards.Length; ++i)
        {
            // Rewards beyond the number of icon groups are dropped.
            if (uiIcons.Length <= i) break;

            uiIcons[i].SetActive(true);
            uiIcons[i].Set(rewardData.rewards[i].itemID, rewardData.rewards[i].itemCount);
        }
    }

    private void RePosition()
    {
        if (null != grid_IconList)
        {
            grid_IconList.Reposition();
        }
    }

    #region Nested Class
    [System.Serializable]
    public class LabelGroup
    {
        public UILabel label_Title;
        public UILabel label_Value;



        public void Set(int _titleNO, string _valueStr)
        {
            SetTitle(_titleNO);
            SetValue(_valueStr);

        }

        public void SetTitle(int _no)
        {
            if (null != label_Title)
            {
                UIUtil.SetLabel(label_Title, _no);
            }
        }

        public void SetValue(string _str)
        {
            if (null != label_Value)
            {
                UIUtil.SetLabel(label_Value, _str);
            }
        }

        public void SetActive(bool bActive)
        {
            if (null != label_Title)
            {
                UIUtil.SetActive(label_Title, bActive);
            }

            if (null != label_Value)
            {
                UIUtil.SetActive(label_Value, bActive);
            }
        }
    }

    [System.Serializable]
    public class IconGroup
    {
        public Unit.ItemUnitUI unit_itemUnit;
        public UILabel label_itemCount;

        public ItemUnit itemUnit;

        public void Set( int uId, int count )
        {
            itemUnit = new ItemUnit(uId, count);
            
            if (null != unit_itemUnit)
            {
                unit_itemUnit.Apply(itemUnit);
                unit_itemUnit.SetToolTip(Singleton<ItemToolTip>.Inst);
            }

            // Counts of 0 or 1 hide the count label, so a single item shows only its icon.
            if ( count <= 1)
            {
                UIUtil.SetActive(label_itemCount, false);
            }
            else
            {
                UIUtil.SetActive(label_itemCount, true);
                UIUtil.SetLabel(label_itemCount, Utility.GetStringFormat(970276, count));
            }
        }

        public void SetActive(bool bActive)
        {
            if (null != unit_itemUnit)
            {
                UIUtil.SetActive(unit_itemUnit, bActive);
            }
            if (null != label_itemCount)
            {
                UIUtil.SetActive(label_itemCount, bActive);
            }
        }
    }
    #endregion
}
