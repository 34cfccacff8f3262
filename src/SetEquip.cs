/*
 * Pairs a set ID with its set unit data and exposes that data's effect flag and accumulated stat
 * bonuses. Missing data is treated as no effect.
 */
using System.Collections.Generic;

public class SetEquip
{
	public SetEquip(int _setID, EquipSetUnit setUnitData)
	{
		setID			= _setID;
		this.setUnitData= setUnitData;
	}

	public EquipSetUnit setUnitData	{ get; private set; }
	public int setID				{ get; private set; }

	public bool isEffect {
		get {
			return setUnitData != null && setUnitData.isEffect;
		}
	}

	public bool isValid {
		get {
			return (null == setUnitData) ? false : true;
		}
	}

	public List<AddStatData> addStats {
		get {
			// Returns null, not an empty list, when there is no set unit data, so callers must
			// check before iterating.
			if (false == isValid) {
				return null;
			}

			return setUnitData.accAddStats;
		}
	}
}
