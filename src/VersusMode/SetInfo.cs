/*
 * Pairs a versus mode with its VersusInfo, which is fetched from the VersusManager singleton on
 * the first vsInfo read and cached after that.
 */
using UnityEngine;

using Mode =  Versus.eModeType;

namespace VersusMode
{
	//===========================================================
	// Set 정보 Class
	//===========================================================
	public class SetInfo
	{
		public SetInfo( Versus.eModeType mode )
		{
			modeType = mode;
		}

		public VersusInfo		vsInfo
		{
			// A null result is not cached and is fetched again on the next read. A cached value is
			// kept even if modeType is later changed.
			get
			{
				if ( null == _vsInfo )
				{
					_vsInfo = versusMgr.GetVersusInfo( modeType );
				}
				return _vsInfo;
			}
		}
		public VersusManager	versusMgr
		{
			get
			{
				return Singleton<VersusManager>.Inst;
			}
		}

		public Versus.eModeType modeType;
		private VersusInfo _vsInfo;
	}
	//===========================================================
}
