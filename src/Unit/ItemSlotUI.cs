/*
 * Fills a simple item slot: a name label, an icon texture and an optional background. The instance
 * Apply methods set the name and icon from an item ID and count, or from an icon name and display
 * text. The static ApplyItem helpers reuse an ItemSlotUI found under a root, or add one to the
 * root and locate its widgets with FindUIs, then forward to the matching instance Apply.
 */
using UnityEngine;


namespace Unit
{
	[System.Serializable]
	public class ItemSlotUI : UIBase
	{
		#region Variable
		[SerializeField] private UILabel						label_Name	= null;
		[SerializeField] private UITexture						texture_Icon	= null;
		[SerializeField] private UISprite						spriteBG		= null;

		#endregion Variable

		#region Function
		/// <summary>
		/// Each widget is looked up by its fixed child name first. If that fails, the first
		/// component of that type found by FindChildInComponent is used, which may not be the
		/// intended child.
		/// </summary>
		public void FindUIs()
		{
			label_Name = GameObjectUtil.FindChildComponentByName<UILabel>( transform, "Label_ItemName" );
			if( null == label_Name )
			{
				label_Name = GameObjectUtil.FindChildInComponent<UILabel>( transform );
			}
			texture_Icon = GameObjectUtil.FindChildComponentByName<UITexture>( transform, "Texture_ItemIcon" );
			if( null == texture_Icon )
			{
				texture_Icon = GameObjectUtil.FindChildInComponent<UITexture>( transform );
			}
			spriteBG = GameObjectUtil.FindChildComponentByName<UISprite>(transform, "Sprite_BG");
			if(null == spriteBG)
			{
				spriteBG = GameObjectUtil.FindChildInComponent<UISprite>(transform);
			}
		}
		/// <summary>
		/// bShowBG defaults to false, so the background is hidden unless a caller asks for it.
		/// </summary>
		public void Apply( int uID, int count, bool bNameMark, bool bShowBG = false )
		{
			UIUtil.SetLabel( label_Name, Manage.Utility.GetItemName( uID, count, bNameMark ));
			UIUtil.SetTexture( texture_Icon, Manage.Utility.GetItemIcon( uID ) );

			if( null != spriteBG )
			{
				spriteBG.gameObject.SetActive(bShowBG);
			}
		}
		public void Apply( ItemUnitEx item, bool bNameMark, bool bShowBG = false )
		{
			Apply( item.itemID, item.itemCount, bNameMark, bShowBG );
		}
		/// <summary>
		/// Takes the icon by resource name and the label text as given, with no item table lookup;
		/// bNameMark is not used here.
		/// </summary>
		public void Apply( string szIcon, string szName, bool bNameMark, bool bShowBG = false )
		{
			UIUtil.SetLabel( label_Name, szName );
			UIUtil.SetTexture( texture_Icon, Manage.Utility.GetItemIcon( szIcon ) );
			if( null != spriteBG )
			{
				spriteBG.gameObject.SetActive(bShowBG);
			}
		}
		#endregion Function

		/// <summary>
		/// A newly added slot gets FindUIs before use, because its serialized fields start empty.
		/// The uID and count are wrapped in an ItemUnitEx and passed to the instance Apply.
		/// </summary>
		public static bool ApplyItem( GameObject root, int uID, int count = 0, bool bNameMark = true, bool bShowBG = false )
		{
			ItemSlotUI slotUI = GameObjectUtil.FindChildInComponent<ItemSlotUI>( root.transform );
			if( null == slotUI )
			{
				slotUI = root.AddComponent<ItemSlotUI>();
				if( null != slotUI )
				{
					slotUI.FindUIs();
				}
				if( null == slotUI )
				{
					Debug.LogErrorFormat( "[ItemSlotUI] apply({0},{1}) is failed", uID, count );
					return false;
				}
			}
			slotUI.Apply( new ItemUnitEx( uID, count ), bNameMark, bShowBG );

			return true;
		}

		/// <summary>
		/// The MonoBehaviour overloads return false for a null root before reading gameObject.
		/// </summary>
		public static bool ApplyItem( MonoBehaviour root, int uID, int count = 0, bool bNameMark = true, bool bShowBG = false )
		{
			if( null == root )
			{
				return false;
			}
			return ApplyItem( root.gameObject, uID, count, bNameMark, bShowBG );
		}

		/// <summary>
		/// Forwards the item's ID and count to the uID overload, so lookup and creation behave the
		/// same way.
		/// </summary>
		public static bool ApplyItem( GameObject root, ItemUnitEx item, bool bNameMark, bool bShowBG = false )
		{
			return ApplyItem( root, item.itemID, item.itemCount, bNameMark, bShowBG );
		}

		public static bool ApplyItem( MonoBehaviour root, ItemUnitEx item, bool bNameMark, bool bShowBG = false )
		{
			if( null == root )
			{
				return false;
			}
			return ApplyItem( root.gameObject, item.itemID, item.itemCount, bNameMark, bShowBG );
		}

		/// <summary>
		/// Unlike the uID overload, this one logs and returns false whenever no slot is available,
		/// including after AddComponent.
		/// </summary>
		public static bool ApplyItem( GameObject root, string szIcon, string szName = null, bool bNameMark = true, bool bShowBG = false )
		{
			ItemSlotUI slotUI = GameObjectUtil.FindChildInComponent<ItemSlotUI>( root.transform );
			if( null == slotUI )
			{
				slotUI = root.AddComponent<ItemSlotUI>();
				if( null != slotUI )
				{
					slotUI.FindUIs();
				}
			}
			if( null != slotUI )
			{
				slotUI.Apply( szIcon, szName, bNameMark, bShowBG );
				return true;
			}
			Debug.LogErrorFormat( "[ItemSlotUI] apply({0},{1}) is failed", szIcon, szName );
			return false;
		}

		public static bool ApplyItem( MonoBehaviour root, string szIcon, string szName = null, bool bNameMark = true, bool bShowBG = false )
		{
			if( null == root )
			{
				return false;
			}
			return ApplyItem( root.gameObject, szIcon, szName, bNameMark, bShowBG );
		}
	}
}
