/*
 * Draws an item icon with optional overlay panels. Apply sets the icon texture from the item table
 * row. It then fills either the single equipment panel or the top and bottom option panels,
 * depending on whether the item counts as player equipment. Hover, release and click are forwarded
 * through public callbacks that an owner such as ItemUnitUI wires up, and SetCollider lets the
 * owner turn input off.
 */
using UnityEngine;

using Equip;

namespace Unit
{
	public class ItemIconUI : UIBase
	{
		/// <summary>
		/// One overlay panel: a background sprite plus type and value labels, all shown or hidden
		/// through a single root.
		/// </summary>
		[System.Serializable]
		public class Option
		{
			[SerializeField] private GameObject root	= null;
			[SerializeField] private UISprite sprite_BG	= null;
			[SerializeField] private UILabel label_Type	= null;
			[SerializeField] private UILabel label_Value= null;
			
			public void SetActive( bool active ){
				UIUtil.SetActive( root, active );
			}
			/// <summary>
			/// Same as Apply, except that the background goes through Equip.Utility.SetEquipGrade
			/// instead of a plain sprite set.
			/// </summary>
			public void ApplyEquip( string bg, string optionType, string value ) {
				Equip.Utility.SetEquipGrade( sprite_BG, !CheckEmpty(bg)? bg:string.Empty, false );
				UIUtil.SetLabel( label_Type, !CheckEmpty(optionType)? optionType:string.Empty );
				UIUtil.SetLabel( label_Value, !CheckEmpty(value)? value:string.Empty );
			}
			public void Apply( string bg, string optionType, string value ) {
				UIUtil.SetSprite( sprite_BG, !CheckEmpty(bg)? bg:string.Empty, false );
				UIUtil.SetLabel( label_Type, !CheckEmpty(optionType)? optionType:string.Empty );
				UIUtil.SetLabel( label_Value, !CheckEmpty(value)? value:string.Empty );
			}

			/// <summary>
			/// Only the exact string "0" counts as empty, and such values are replaced by an empty
			/// string. For example, value "0" clears the label while "5" is shown.
			/// </summary>
			private bool CheckEmpty( string data ) {
				return string.Compare( "0", data ) == 0;
			}
		}

		#region Key = option index
		/// <summary>
		/// Indexes into option. The array needs at least MAX (3) entries, or Apply stops after
		/// setting the icon texture.
		/// </summary>
		private const int OPTION_TOP	= 0;
		private const int OPTION_BOTTOM = 1;
		private const int OPTION_EQUIP	= 2;
		private const int MAX			= 3;
		#endregion Key = option index

		#region Variable
		[SerializeField] private UITexture		texture_Icon	= null;
		[SerializeField] private Option[]		option			= null;

		[SerializeField] private GameObject		goTipRoot		= null;
		[SerializeField] private Collider		collider		= null;
		#endregion Variable

		#region Callback
		public System.Action<GameObject>		onActive		= null;
		public System.Action					onBreak			= null;
		public System.Action					onClick			= null;
		#endregion Callback

		#region Function
		public void Apply( int itemID, bool optionEnable = false ) {
			Apply( Manage.Utility.GetItemData(itemID), optionEnable );
		}

		public void Apply( ItemTBLData tblData, bool optionEnable ) {
			// A null row returns before anything is touched, so the previous icon stays visible.
			if( tblData == null ) {
				return;
			}
			Apply_Texture( tblData.uID );
			if( option == null || option.Length < MAX ) {
				return;
			}
			// Equipment shows only the equip panel, and other items show only the top and bottom
			// panels. optionEnable controls visibility, but the chosen panels are filled either
			// way.
			if( Check_EquipItem(tblData) ) {
				Active_Option( OPTION_TOP,		false );
				Active_Option( OPTION_BOTTOM,	false );
				Active_Option( OPTION_EQUIP,	optionEnable );
				Apply_Option( OPTION_EQUIP,		tblData );
			}
			else {
				Active_Option( OPTION_EQUIP,	false );
				Active_Option( OPTION_TOP,		optionEnable );
				Apply_Option( OPTION_TOP,		tblData );
				Active_Option( OPTION_BOTTOM,	optionEnable );
				Apply_Option( OPTION_BOTTOM,	tblData );
			}
		}


		private void Apply_Texture( int itemID ) {
			UIUtil.SetTexture( texture_Icon, Manage.Utility.GetItemIcon(itemID) );
		}
		
		private bool Check_EquipItem( ItemTBLData tblData ) {
			// Both conditions must hold: filter Equip and category PlayerEquip. An Equip item in
			// any other category uses the top and bottom panels.
			return( tblData.filter == ITEM_FILTER.Equip && tblData.effectCategory == ITEM_EFFECT_CATEGORY.PlayerEquip ) ? true : false;
		}

		private void Active_Option( int type, bool active ) {
			if( option[type] != null ) {
				option[type].SetActive( active );
			}
		}

		private void Apply_Option( int type, ItemTBLData tblData ) {
			switch( type ) {
			case OPTION_TOP :
				if( option[type] != null ) {
					option[type].Apply( tblData.optionTop.image, tblData.optionTop.type, tblData.optionTop.value );
				}
				break;
			case OPTION_BOTTOM :
				if( option[type] != null ) {
					option[type].Apply( tblData.optionBottom.image, tblData.optionBottom.type, tblData.optionBottom.value );
				}
				break;
			case OPTION_EQUIP :
				if( option[type] != null ) {
					// Only the grade background is set; null type and value go straight to the
					// labels.
					option[type].ApplyEquip( Manage.Utility.GetEquipGradeIconName(tblData), null, null );
				}
				break;
			}
		}

		public void OnActive() {
			if( onActive != null ) {
				// Passes goTipRoot as the tooltip anchor when it is assigned, otherwise this
				// object.
				onActive( (goTipRoot == null) ? this.gameObject : goTipRoot );
			}
		}
		public void OnBreak() {
			if( onBreak != null ) {
				onBreak();
			}
		}

		public void OnClickItem(){
			if( onClick != null ) {
				onClick(); 
			}
		}

		/// <summary>
		/// ItemUnitUI turns this on only while it has a tooltip, so the icon receives no input
		/// otherwise.
		/// </summary>
		public void SetCollider( bool enable ){
			if( collider != null ) {
				collider.enabled = enable;
			}
		}
		#endregion Function
	}
}
