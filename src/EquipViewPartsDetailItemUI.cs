/*
 * List row for one equipment part: it shows the part's name, tints its background cyan when its ID
 * matches the selected part, and reports its ID through onPartsDetail when clicked.
 */
using UnityEngine;

public class EquipViewPartsDetailItemUI : UIBase
{
	public dgOnUIEventArg1 onPartsDetail;

	[SerializeField] private UILabel 	label_Name;
	[SerializeField] private UISprite 	sprite_SelectBG;
	public int partsUID { get; private set; }

	public void Apply( PartsItemData data )
	{
		// Null data sets the ID to 0 and leaves the label's previous text in place.
		if( null != data )
		{
			partsUID = data. nPartsID;
			
			label_Name.SetLabel( data.szName );
		}
		else
		{
			partsUID = 0;
		}
	}

	public void SetSelected( PlayerEquipViewer.SetInfo setInfo )
	{
		sprite_SelectBG.SetColor( (setInfo.partsItemID != partsUID) ? Color.white : Color.cyan );
	}

	public void OnClickPartsDetail()
	{
		if( null != onPartsDetail ) onPartsDetail( partsUID );
	}
}
