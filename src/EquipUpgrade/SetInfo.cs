/*
 * Holds the selection state of the equipment upgrade screen: a target equipment, the list of
 * selected material equipment, the current sort and filter, and an EquipExpUpHelper that is fed
 * the exp-up items matching the target's grade. SetTargetEquip must run before customExp or
 * isMaxExp is read, since both reach targetEquip. customExp and GetAddExpPoint recompute the
 * shared addExps field, and isMaxExp compares that field with the target's maximum, so isMaxExp
 * reflects whichever computation ran last. In combine mode the selection is held at three entries,
 * and the oldest is dropped when a fourth is picked.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace EquipUpgrade
{
    public class SetInfo
    {
        public List<EquipBase> selItemDatas { get; private set; }

        public int selItemCount
        {
            get { return (selItemDatas == null) ? 0 : selItemDatas.Count; }
        }

        public bool isSelItems
        {
            get { return 0 < selItemCount ? true : false; }
        }

        /// <summary>
        /// True at exactly three selections; in combine mode SetSelectEquip uses it to keep the
        /// list at three.
        /// </summary>
        public bool isEnableCombine
        {
            get { return 3 == selItemCount ? true : false; }
        }

        public bool isSelEnchantMax
        {
            // Compares the selection count with the fixed limit of 10 from selEnchantMaxCount.
            get { return selEnchantMaxCount == selItemCount ? true : false; }
        }

        public bool isCombineSet { get; private set; }
        public TeamManage.Equip.EquipSortType equipSortType { get; private set; }
        public TeamManage.Equip.EquipFilterType equipFilterType { get; private set; }

        public ItemManager itemMgr
        {
            get { return Singleton<ItemManager>.Inst; }
        }

        public int selEnchantMaxCount
        {
            get { return 10; }
        }

        public EquipBase targetEquip { get; private set; }

        private int addExps;
        public EquipExpUpHelper expupHelper { get; private set; }
        /// <summary>
        /// Sums each selected item's addExpPoint and the helper's addExps, multiplies by the event
        /// amount, and stores the result in addExps before telling the helper whether the target's
        /// maximum is reached. Example: items worth 100 and 50, plus 30 from the helper, under an
        /// event amount of 2 give 360; with a maxExpPoint of 300 the helper gets true.
        /// </summary>
        public int customExp
        {
            get
            {
                addExps = 0;
                if (selItemDatas != null)
                {
                    for (int i = 0; i < selItemDatas.Count; i++)
                    {
                        addExps += selItemDatas[i].addExpPoint;
                    }
                }

                if (expupHelper != null)
                {
                    addExps += expupHelper.addExps;
                }

                addExps *= this.eventAmount;
                // Runs after addExps holds the final total, since isMaxExp reads that field.
                expupHelper.OnPlusBreak(isMaxExp);
                return addExps;
            }
        }

        /// <summary>
        /// The multiplier from the EquipExpUp event; it is 1 when there is no event info or the
        /// event is not active.
        /// </summary>
        public int eventAmount
        {
            get
            {
                EquipEventInfo info = Equip.Utility.GetEquipEventInfo(EquipEventType.EquipExpUp);
                return (info != null && info.isEvent) ? info.eventAmount : 1;
            }
        }

        /// <summary>
        /// Reads the cached addExps rather than a fresh sum.
        /// </summary>
        public bool isMaxExp
        {
            get { return targetEquip.maxExpPoint <= addExps ? true : false; }
        }

        public SetInfo(bool isCombineSet)
        {
            selItemDatas = new List<EquipBase>();
            this.isCombineSet = isCombineSet;
            equipSortType = TeamManage.Equip.EquipSortType.High;
            equipFilterType = TeamManage.Equip.EquipFilterType.All;
            expupHelper = new EquipExpUpHelper();
        }

        /// <summary>
        /// Resets the selection, sort and filter to the constructor defaults; targetEquip and the
        /// helper's items are kept.
        /// </summary>
        public void InitSetInfo()
        {
            ClearSelectItemData();
            equipSortType = TeamManage.Equip.EquipSortType.High;
            equipFilterType = TeamManage.Equip.EquipFilterType.All;
        }

        public void ClearSelectItemData()
        {
            if (selItemDatas != null)
            {
                selItemDatas.Clear();
            }
        }

        /// <summary>
        /// Keeps only the EquipExpUpItem rows whose grade equals the target's grade and hands them
        /// to the helper; an empty list is passed when none match.
        /// </summary>
        public void SetTargetEquip(EquipBase eqBase)
        {
            targetEquip = eqBase;

            List<ItemTBLData> ableItems = new List<ItemTBLData>();
            List<ItemTBLData> list = ItemTBL.GetDataListByCategory(ITEM_EFFECT_CATEGORY.EquipExpUpItem);
            if (list != null && 0 < list.Count)
            {
                foreach (ItemTBLData data in list)
                {
                    if (data.grade == targetEquip.grade)
                    {
                        ableItems.Add(data);
                    }
                }
            }

            expupHelper.Apply(ableItems);
        }

        /// <summary>
        /// The IsEqurls overloads report whether an item is already selected, matching by Equals or
        /// by uniqueID.
        /// </summary>
        public bool IsEqurls(EquipBase _eqBase)
        {
            if (isSelItems)
            {
                foreach (EquipBase _eq in selItemDatas)
                {
                    if (_eq.Equals(_eqBase))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool IsEqurls(int uID)
        {
            if (isSelItems)
            {
                foreach (EquipBase _eq in selItemDatas)
                {
                    if (_eq.uniqueID == uID)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void ResetSelectEquip()
        {
            if (selItemDatas != null)
            {
                selItemDatas.Clear();
            }
        }

        public void SetSelectEquip(int uID)
        {
        }

        /// <summary>
        /// Toggles the selection: an item that matches by IsEqual is removed and the method
        /// returns. Otherwise, in combine mode with three already picked, the oldest entry at index
        /// 0 is dropped before the new one is appended.
        /// </summary>
        public void SetSelectEquip(EquipBase _eqBase)
        {
            if (isSelItems)
            {
                foreach (EquipBase eqBase in selItemDatas)
                {
                    if (eqBase.IsEqual(_eqBase))
                    {
                        selItemDatas.Remove(eqBase);
                        return;
                    }
                }
            }

            if (this.isEnableCombine && this.isCombineSet)
            {
                selItemDatas.RemoveAt(0);
            }

            selItemDatas.Add(_eqBase);
        }

        /// <summary>
        /// Copies the entries into a new list, so changes to the returned list leave the selection
        /// untouched.
        /// </summary>
        public List<EquipBase> GetCloneItemDatas()
        {
            List<EquipBase> result = new List<EquipBase>();
            if (isSelItems)
            {
                foreach (EquipBase eqBase in selItemDatas)
                {
                    result.Add(eqBase);
                }
            }
            return result;
        }

        /// <summary>
        /// Counts selected items whose table grade has this gradeNo. If any selected item lacks
        /// equip data or a grade row, the whole result is 0.
        /// </summary>
        public int GetSelectedEquipCountByGrade(int grade)
        {
            int count = 0;
            foreach (EquipBase eqBase in selItemDatas)
            {
                PlayerEquipData psEqData = null;
                if (!Manage.Utility.GetEquipData(eqBase.itemID, out psEqData))
                    return 0;

                EquipGradeData gdData = EquipGradeTBL.GetData(psEqData.grade);
                if (gdData == null)
                    return 0;

                if (gdData.gradeNo == grade)
                {
                    ++count;
                }
            }
            return count;
        }

        public void SetEquipFilterType(TeamManage.Equip.EquipFilterType type)
        {
            equipFilterType = type;
        }

        public void SetEquipSortType(TeamManage.Equip.EquipSortType type)
        {
            equipSortType = type;
        }

        /// <summary>
        /// True when any selected item is transcended, is at transcend max, or has exp above 0; an
        /// empty selection gives false.
        /// </summary>
        public bool IsSelectedSpecialEquip()
        {
            bool equalEquip = true;
            foreach (EquipBase eqBase in selItemDatas)
            {
                if (eqBase.isTranscend || (equalEquip == eqBase.isTranscendMax) || 0 < eqBase.exp)
                {
                    return true;
                }
            }

            return false;
        }

        private void SetExpupHelpItemPlus()
        {
        }

        private void SetExpupHeplItemMinus()
        {
        }

        /// <summary>
        /// Does the same computation, with the same effect on the helper, as customExp.
        /// </summary>
        private int GetAddExpPoint()
        {
            addExps = 0;
            if (selItemDatas != null)
            {
                for (int i = 0; i < selItemDatas.Count; i++)
                {
                    addExps += selItemDatas[i].addExpPoint;
                }
            }

            if (expupHelper != null)
            {
                addExps += expupHelper.addExps;
            }

            addExps *= this.eventAmount;
            expupHelper.OnPlusBreak(isMaxExp);
            return addExps;
        }
    }
}
