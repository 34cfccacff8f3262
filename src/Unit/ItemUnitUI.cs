/*
 * Wraps an ItemIconUI with a name label, a background and an optional tooltip. Active finds or
 * adds the component under a root, and the static Apply overloads set the viewer, tooltip and icon
 * prefab before applying the item. InitItemIcon makes the icon from item_IconPrefab if none is
 * assigned and wires its hover, release and click callbacks back to this object. It runs on Awake,
 * in FindUIs and whenever the tooltip or prefab changes.
 */
using UnityEngine;

namespace Unit
{
	public class ItemUnitUI : UIBase
	{
		/// <summary>
		/// Display options: isOnlyValue is negated into the name lookup, isActiveBG toggles the
		/// background, and tipShowTime sets tooltip duration.
		/// </summary>
		[System.Serializable]
		public struct Viewer
		{
			public bool		isOnlyValue;
			public bool		isActiveBG;

			public float	tipShowTime;

			public Viewer( bool isOnlyValue, bool isActiveBG = false, float tipShowTime = 0.0f ){
				this.isOnlyValue	= isOnlyValue;
				this.isActiveBG		= isActiveBG;

				this.tipShowTime	= tipShowTime;
			}
			public Viewer( bool isOnlyValue, float tipShowTime ) : this( isOnlyValue, false, tipShowTime ) { }
			public Viewer( float tipShowTime ) : this( false, false, tipShowTime ) { }
		}

		/// <summary>
		/// Implemented by whoever shows item tooltips; it receives the current item and the anchor
		/// object.
		/// </summary>
		public interface ToolTip
		{
			void Show( ItemUnit item, GameObject go, float showTime = float.MaxValue );
			void Hide();
		}

		#region Variable
		/// <summary>
		/// Used by InitItemIcon only when no icon is assigned and root_ItemIcon is set.
		/// </summary>
		[SerializeField]					UIResc				item_IconPrefab		= new UIResc();
		[SerializeField]					Viewer				item_Viewer			= new Viewer();

		[SerializeField] private GameObject				root_ItemIcon		= null;
		[SerializeField] private ItemIconUI				unit_ItemIcon		= null;
		[SerializeField] private UILabel				label_ItemName		= null;
		[SerializeField] private UISprite 				sprite_Backgroud	= null;

		/// <summary>
		/// While this is null, the icon's collider is disabled.
		/// </summary>
		private ToolTip						item_ToolTip		= null;
		/// <summary>
		/// The last applied item, which the tooltip shows.
		/// </summary>
		private ItemUnit					item_Unit			= new ItemUnit();

		#endregion Variable

		#region Callback
		public System.Action onClick	= null;
		#endregion Callback

		#region Function
		/// <summary>
		/// Reuses an ItemUnitUI found under root, or adds one and wires it through FindUIs because
		/// its serialized fields start empty.
		/// </summary>
		public static ItemUnitUI Active( GameObject root, bool active = true ) {
			ItemUnitUI unitUI = GameObjectUtil.FindChildInComponent<ItemUnitUI>( root.transform );
			if( null == unitUI ) {
				unitUI = root.AddComponent<ItemUnitUI>();
				if( null != unitUI ) {
					unitUI.FindUIs();
				}
				if( null == unitUI ) {
					Debug.LogError( "[UI] Unit.ItemUnitUI active failed!" );
					return null;
				}
			}

			if( null != unitUI ) {
				unitUI.SetActive( active );
			}
			return unitUI;
		}

		public static ItemUnitUI Apply( GameObject goParent, ItemUnit item, System.Action onClick = null ){
			ItemUnitUI itemUnitUI = ItemUnitUI.Active( goParent, true );
			if( itemUnitUI != null ) {
				itemUnitUI.Apply( item );
				itemUnitUI.onClick		= onClick;
			}
			return itemUnitUI;
		}
		/// <summary>
		/// The viewer and tooltip are set before Apply because Apply reads item_Viewer when writing
		/// the name and background.
		/// </summary>
		public static ItemUnitUI Apply( GameObject goParent, ItemUnit item, Viewer viewer, ToolTip tooltip = null, System.Action onClick = null ){
			ItemUnitUI itemUnitUI = ItemUnitUI.Active( goParent, true );
			if( itemUnitUI != null ) {
				itemUnitUI.SetViewer( viewer );
				itemUnitUI.SetToolTip( tooltip );
				itemUnitUI.Apply( item );
				itemUnitUI.onClick			= onClick;
			}
			return itemUnitUI;
		}
		public static ItemUnitUI Apply( GameObject goParent, ItemUnit item, Viewer viewer, UIResc icon, ToolTip tooltip = null, System.Action onClick = null ){
			ItemUnitUI itemUnitUI = ItemUnitUI.Active( goParent, true );
			if( itemUnitUI != null ) {
				itemUnitUI.SetViewer( viewer );
				itemUnitUI.SetToolTip( tooltip );
				itemUnitUI.SetItemIconPrefab( icon );
				itemUnitUI.Apply( item );
				itemUnitUI.onClick			= onClick;
			}
			return itemUnitUI;
		}

		private void Awake() {
			InitItemIcon();
		}

		private void InitItemIcon() {
			// An icon is created only when none exists, root_ItemIcon is set and the prefab is
			// valid. Callbacks are reassigned on every call, so repeated calls rewire the same
			// icon without making a new one.
			if( null == unit_ItemIcon && null != root_ItemIcon && item_IconPrefab.isValid ) {
				unit_ItemIcon = MakeUI<ItemIconUI>( root_ItemIcon, item_IconPrefab );
			}
			if( null != unit_ItemIcon ) {
				unit_ItemIcon.onActive		= OnShowToolTip;
				unit_ItemIcon.onBreak		= OnHideToolTip;
				unit_ItemIcon.onClick		= OnClickItem;
				// Input is enabled only while a tooltip exists.
				unit_ItemIcon.SetCollider( (null==item_ToolTip)? false : true );
			}
		}

		public void FindUIs()
		{
			// Lookups run only for unassigned fields. Without a "Root_ItemIcon" child, the icon is
			// built on this object itself.
			if( null == root_ItemIcon ) {
				root_ItemIcon = GameObjectUtil.FindChildByName( this.gameObject, "Root_ItemIcon" );
				if( null == root_ItemIcon ) {
					root_ItemIcon = this.gameObject;
				}
			}
			if( null == label_ItemName ) {
				label_ItemName = GameObjectUtil.FindChildComponentByName<UILabel>( this.transform, "Label_ItemName" );
				if( null == label_ItemName ) {
					label_ItemName = GameObjectUtil.FindChildInComponent<UILabel>( this.transform );
				}
			}
			if( null == sprite_Backgroud ) {
				sprite_Backgroud = GameObjectUtil.FindChildComponentByName<UISprite>(transform, "Sprite_BG");
				if(null == sprite_Backgroud) {
					sprite_Backgroud = GameObjectUtil.FindChildInComponent<UISprite>(transform);
				}
			}
			InitItemIcon();
		}

		public void SetViewer( Viewer viewer ){
			item_Viewer = viewer;
		}
		/// <summary>
		/// InitItemIcon re-runs only when the tooltip changes or isForce is set, which refreshes
		/// the collider state.
		/// </summary>
		public void SetToolTip( ToolTip tooltip, bool isForce = false ){
			if( isForce || item_ToolTip != tooltip ) {
				item_ToolTip			= tooltip;
				InitItemIcon();
			}
		}
		/// <summary>
		/// Without isReload the existing icon is kept and only the prefab is stored. With isReload
		/// the old icon is detached and hidden, and the reference is cleared so InitItemIcon can
		/// build a new one from resc.
		/// </summary>
		public void SetItemIconPrefab( UIResc resc, bool isReload = false ){
			item_IconPrefab			= resc;
			if( isReload && null != unit_ItemIcon ) {
				unit_ItemIcon.transform.parent	= null;
				unit_ItemIcon.SetActive(false);
				unit_ItemIcon			= null;
			}
			InitItemIcon();
		}
		
		public void Apply( ItemUnit item, bool enableOption = false ){
			item_Unit						= item;
			if( unit_ItemIcon != null ) {
				unit_ItemIcon.Apply( item_Unit.itemID, enableOption );
			}
			// The name lookup gets the negation of isOnlyValue.
			UIUtil.SetLabel( label_ItemName, Manage.Utility.GetItemName( item_Unit, !item_Viewer.isOnlyValue ) );
			UIUtil.SetActive( sprite_Backgroud, item_Viewer.isActiveBG );
		}

		public void OnShowToolTip( GameObject goTipRoot ) {
			if( item_ToolTip != null ) {
				// A negative tipShowTime becomes float.MaxValue. For example, -1 gives
				// float.MaxValue and 3 stays 3, while a Viewer built with the default 0 passes 0.
				item_ToolTip.Show( item_Unit, (goTipRoot == null) ? this.gameObject : goTipRoot, (0.0f <= item_Viewer.tipShowTime)? item_Viewer.tipShowTime : float.MaxValue );
			}
		}
		public void OnHideToolTip() {
			if( item_ToolTip != null ) {
				item_ToolTip.Hide();
			}
		}

		private void OnClickItem(){
			if( onClick != null ) {
				onClick(); 
			}
		}

		public void SetStringColor( Color _color )
		{
			label_ItemName.color = _color;
		}

		public void ActiveName( bool bActive )
		{
			label_ItemName.gameObject.SetActive( bActive );
		}
		#endregion Function
	}
}
