using UnityEngine;

using System;

namespace Unit
{
	/// <summary>
	/// An item cell made under goItemRoot the first time it is set up.
	/// </summary>
	[System.Serializable]
	public class ItemUnitUX
	{
		#region Variable
		public GameObject	goItemRoot;

		public ItemUnitUI	gcItemUnit;
		#endregion Variable

		#region Function
		/// <summary>
		/// Builds the cell only once. Later calls keep the existing cell and its active state.
		/// </summary>
		public void Init( UIResc rcItem, bool active ){
			if( null == gcItemUnit ) {
				gcItemUnit				= ItemUnitUI.MakeUI<ItemUnitUI>( goItemRoot, rcItem, active );
			}
		}
		public void Init( UIResc rcItem, ItemUnitUI.ToolTip tooltip = null ) {
			if( null == gcItemUnit ) {
				gcItemUnit				= ItemUnitUI.MakeUI<ItemUnitUI>( goItemRoot, rcItem );
			}
			if( gcItemUnit != null ) {
				gcItemUnit.SetToolTip( tooltip );
			}
		}

		/// <summary>
		/// isViewItemCount shows or hides the label with the item's name and count.
		/// </summary>
		public void Apply( ItemUnit item, bool check = true, bool enableOption = false, bool isViewItemCount = true ){
			if( null == gcItemUnit ) {
				return;
			}
			if( check ) {
				// With check, an invalid item hides the root. Without it, the root's current state
				// decides whether Apply runs.
				goItemRoot.SetActive( item.isValid );
			}
			if( goItemRoot.activeSelf ) {
				gcItemUnit.Apply( item, enableOption );
				gcItemUnit.ActiveName( isViewItemCount );
			}
		}

		public void SetStringColor( Color _color )
		{
			gcItemUnit.SetStringColor( _color );
		}

		public void ActiveName( bool bActive )
		{
			gcItemUnit.ActiveName( bActive );
		}
		#endregion Function
	}
}
