using UnityEngine;
using System.Collections.Generic;

namespace Synergy
{
    /// <summary>
    /// Value-type list of synergy IDs whose backing list is created on the first Add; a default IDs
    /// has no list and reads as empty. Copies made after the first Add share that list.
    /// </summary>
    public struct IDs
    {
        List<int> synergyIDs;

        public bool isValid
        { get { return null != synergyIDs && 0 < synergyIDs.Count; } }

        public int Count
        { get { return null == synergyIDs ? 0 : synergyIDs.Count; } }
        /// <summary>
        /// Returns 0 when the set is empty; otherwise idx must be within range.
        /// </summary>
        public int this[int idx]
        { get { return false == isValid ? 0 : synergyIDs[idx]; } }

        public void Add(int _ID)
        {
            if (null == synergyIDs)
                synergyIDs = new List<int>();

            synergyIDs.Add(_ID);
        }

        public bool Remove(int _ID)
        {
            if (false == isValid)
                return false;

            return synergyIDs.Remove(_ID);
        }

        /// <summary>
        /// 선수별 시너지 리스트
        /// </summary>
        public List<SynergyData> GetAdjustSynergyList(int playerID)
        {
            // Keeps each synergy whose player list includes playerID, in ID order and once per
            // stored ID; returns null instead of an empty list when nothing matches.
            if (false == isValid)
                return null;

            List<SynergyData> synergyList = new List<SynergyData>();
            for (int idx = 0; idx < Count; ++idx)
            {
                SynergyData sData = PlayerSynergyTBL.GetData(synergyIDs[idx]);
                if (null != sData)
                {
                    for (int fIdx = 0; fIdx < sData.lstPlayers.Count; ++fIdx)
                    {
                        if (sData.lstPlayers[fIdx].playerID == playerID)
                        {
                            synergyList.Add(sData);
                            break;
                        }
                    }
                }
            }
            return 0 >= synergyList.Count ? null : synergyList;
        }
    }
}
