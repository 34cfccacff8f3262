/*
 * A sort-header tag made of a name label and up/down arrow sprites. Init must run first: it finds
 * these children and hides both arrows. Until then uiName is null, so each Apply returns without
 * doing anything. Apply colours the tag and shows one arrow only while the tag is active.
 */
using UnityEngine;

namespace Unit
{
	public class SortTagUI : UIBase
	{
		// get  , set , _set -----------------------------------------------

		public UILabel			uiName			{ get; private set; }
		public UISprite			uiArrowUp		{ get; private set; }
		public UISprite			uiArrowDown		{ get; private set; }

		// public function ------------------------------------------------

		public override void Init()
		{
			uiName		= GameObjectUtil.FindChildInComponent<UILabel>(transform);
			uiArrowUp	= GameObjectUtil.FindChildComponentByName<UISprite>(transform, "Sprite_ArrowUp");
			if (uiArrowUp != null)
			{
				uiArrowUp.gameObject.SetActive(false);
			}
			uiArrowDown	= GameObjectUtil.FindChildComponentByName<UISprite>(transform, "Sprite_ArrowDown");
			if (uiArrowDown != null)
			{
				uiArrowDown.gameObject.SetActive(false);
			}
		}

		public override void Clear()
		{
			base.Clear();
		}

		/// <summary>
		/// bLesser picks the arrow: true shows the up arrow and false shows the down arrow.
		/// </summary>
		public void Apply(bool bActive, bool bLesser = false)
		{
			if(uiName == null)
			{
				return;
			}
			SetColor(bActive);
			SetArrowActive(bActive, bLesser);
		}

		public void Apply(string strName, bool bActive, bool bLesser = false)
		{
			if(uiName == null)
			{
				return;	
			}

			UIUtil.SetLabel(uiName, strName);
			Apply(bActive, bLesser);
		}

		void SetColor(bool bActive)
		{
			// An inactive tag only resets the name colour; its arrows keep their last colour but
			// are hidden by SetArrowActive.
			if(bActive)
			{
		        uiName.color		= CustomColor.Color_12;
		        uiArrowUp.color		= CustomColor.Color_12;
		        uiArrowDown.color	= CustomColor.Color_12;
			}
			else
			{
				uiName.color		= CustomColor.Color_10;
			}
		}

		void SetArrowActive(bool bActive, bool bLesser)
		{
			const bool bAscending = true;
	        // Since bAscending is the constant true, the up arrow shows exactly when bActive and
	        // bLesser are both true.
	        uiArrowUp.gameObject.SetActive(bActive && bAscending == bLesser);
	        uiArrowDown.gameObject.SetActive(bActive && !(bAscending == bLesser));
		}
	}
}
