/*
 * Builds and drives a list of RecordUI rows, one per player record type, then pushes a single
 * IRecord into all of them. FindUIs rebuilds the list by searching this object's children for
 * names equal to each PlayerRecord value, while AddUI appends a row from labels supplied directly.
 * Rows are stored in the order they were added, so the index passed to SetType refers to that
 * order, not to an enum value.
 */
using System;
using UnityEngine;
using Unit.UnitSub;

namespace Unit
{
    [System.Serializable]
    public class PlayerRecordUI : UIBase
    {
        public RecordUI[] records;

        public void FindUIs()
        {
            // Clearing first makes FindUIs a full rebuild instead of appending to rows from an
            // earlier scan or AddUI calls.
            this.records = null;
            // Visits every value from B_Game up to but not including MAX; for example, if only
            // children named B_Game and B_AVG exist, records ends with two entries and index 1 is
            // B_AVG.
            for (UnitEnum.PlayerRecord recordType = UnitEnum.PlayerRecord.B_Game; recordType < UnitEnum.PlayerRecord.MAX; ++recordType)
            {
                this.AddUIs(recordType);
            }
        }

        public void AddUIs(UnitEnum.PlayerRecord type)
        {
            // A type with no child of that exact name is skipped, so no empty row is created for
            // it.
            GameObject gameObject = GameObjectUtil.FindChildByName(base.gameObject, type.ToString());
            if (gameObject != null)
            {
                if (this.records == null || this.records.Length == 0)
                {
                    this.records = new RecordUI[1];
                    this.records[0] = new RecordUI();
                }
                else
                {
                    Array.Resize<RecordUI>(ref this.records, this.records.Length + 1);
                    this.records[this.records.Length - 1] = new RecordUI();
                }
                this.records[this.records.Length - 1].SetType(type);
                this.records[this.records.Length - 1].FindUIs(gameObject.transform);
            }
        }

        public void AddUI(UnitEnum.PlayerRecord type, UILabel label_Value, UILabel label_Name)
        {
            // A row with neither label would have nothing to show, so it is not added.
            if (null == label_Value && null == label_Name)
            {
                return;
            }
            if (this.records == null || this.records.Length == 0)
            {
                this.records = new RecordUI[1];
                this.records[0] = new RecordUI();
            }
            else
            {
                Array.Resize<RecordUI>(ref this.records, this.records.Length + 1);
                this.records[this.records.Length - 1] = new RecordUI();
            }
            this.records[this.records.Length - 1].SetType(type);
            this.records[this.records.Length - 1].label_Value = label_Value;
            this.records[this.records.Length - 1].label_Name = label_Name;
        }
        
        public void Apply(IRecord record)
        {
            // With no rows, the record is not forwarded anywhere.
            if (this.records == null || this.records.Length <= 0)
            {
                return;
            }
            for (int i = 0; i < this.records.Length; i++)
            {
                this.records[i].Apply(record);
            }
        }
        
        public void SetType(int index, UnitEnum.PlayerRecord type)
        {
            if (this.records == null || this.records.Length <= 0)
            {
                return;
            }
            if (index < this.records.Length)
            {
                this.records[index].SetType(type);
            }
        }
    }
}
