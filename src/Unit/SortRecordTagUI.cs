/*
 * A sort tag that also stores a player-record type. Apply records the type before drawing the tag,
 * and a click hands both the type and the tag itself to onClickSortTag.
 */
using UnityEngine;

namespace Unit
{
	public class SortRecordTagUI : SortTagUI
	{
		public	UnitEnum.PlayerRecord					recType;

		// get  , set , _set -----------------------------------------------

		public dgOnClickSortTag						onClickSortTag { get; set; }

		// public function ------------------------------------------------

		public void Apply(UnitEnum.PlayerRecord type, string strName, bool bActive = false, bool bLesser = false)
		{
			recType		= type;
			Apply(strName, bActive, bLesser);
		}

		public void OnClickEvent()
		{
			// Does nothing when no handler is set.
			if (onClickSortTag != null)	onClickSortTag(recType, this);
		}

		// define type ----------------------------------------------------
		public delegate void dgOnClickSortTag(UnitEnum.PlayerRecord type, SortRecordTagUI uiTag);
	}
}
