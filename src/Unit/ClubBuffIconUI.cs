/*
 * Shows one club buff as an icon and a percentage. Apply stores the buff data first, and both
 * helpers read it, so Apply is the only entry point that sets it. The icon comes from the item
 * table row for the buff's itemUID. When there is no row, the icon is left as it was.
 */
using UnityEngine;
using Manage;

namespace Unit
{ 
	public class ClubBuffIconUI : UIBase
	{
		[SerializeField]
		UITexture 			texture_Icon;
		[SerializeField]
		UILabel 			label_Desc;

		ClubBuffData clubBuffdata;

		public void Apply(ClubBuffData data)
		{
			clubBuffdata = data;
			SetTexture ();
			SetDesc ();
		}

		private void SetTexture()
		{
			if (null == texture_Icon) {
				return;
			}

			ItemTBLData itemTBLData = ItemTBL.GetData (clubBuffdata.itemUID);
			if (itemTBLData != null) {
				Texture2D texture;
				// Icons are loaded from the "Texture/Club/Emblem" asset path, using the table's
				// icon name.
				texture = AssetLoader.LoadAsset<Texture2D> ("Texture/Club/Emblem", itemTBLData.itemIcon);
				UIUtil.SetTexture (texture_Icon, texture);
			}
		}

		private void SetDesc()
		{
			if (null == label_Desc) {
				return;
			}

			// For example, a buffValue of 10 is shown as "10%".
			string descStr = string.Format ("{0}%", clubBuffdata.buffValue.ToString());
			UIUtil.SetLabel (label_Desc, descStr);
		}

	}
}
