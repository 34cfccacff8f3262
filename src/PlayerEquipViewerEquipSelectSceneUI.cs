using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Equipment try-on UI: the role buttons, the part type tabs, the list of parts of the chosen type,
/// the home/away switch and the rotation pad; every choice is reported through its delegate.
/// </summary>
public class PlayerEquipViewerEquipSelectSceneUI : UIBase
{
	public delegate void dgClickPos( E_PLAYER_POSITION pos );
	public delegate void dgClickPartsType( PlayerEquipParts type );
	public delegate void dgOnFieldType( FieldType type );

	public dgClickPos			onClickPos;
	public dgOnUIEvent			onModelReset;
	public dgClickPartsType		onPartsType;
	public dgOnUIEventArg1		onDetailParts;
	public dgOnFieldType		onFieldType;
	public dgOnUIEvent			onClickRotation;
	public dgOnUIEvent			onReleaseRotation;

	[SerializeField] private EquipViewPartsTypeItemUI[]	partsTypeItems;
	[SerializeField] private GameObject					goRoot_Detail;
	[SerializeField] private UIGrid						grid_Detail;
	[SerializeField] private EquipViewPartsDetailItemUI	prefab_Detail;

	private List<EquipViewPartsDetailItemUI> listDetail = new List<EquipViewPartsDetailItemUI>();

	public void Start()
	{
		foreach( EquipViewPartsTypeItemUI item in partsTypeItems )
			item.onParts = OnClickPartsType;
	}

	/// <summary>
	/// Shows the tabs the role may wear and marks the current type.
	/// </summary>
	public void SetTypeFilter( PlayerEquipViewer.SetInfo setInfo, E_PLAYER_POSITION pos )
	{
		foreach( EquipViewPartsTypeItemUI item in partsTypeItems )
		{
			item.ApplyFilter( pos );
			item.SetSelected( setInfo.partsType );
		}
	}

	/// <summary>
	/// One list entry per part; entries left over from a longer list are hidden.
	/// </summary>
	public void SetDetailList( List<PartsItemData> list )
	{
		for( int i = 0; i < list.Count; ++i )
		{
			if( listDetail.Count <= i )
			{
				EquipViewPartsDetailItemUI item = MakeUI<EquipViewPartsDetailItemUI>( goRoot_Detail, new UIResc( "PlayerEquipViewer/EquipViewPartsDetailItemUI", prefab_Detail ) );
				if( null == item ) return;

				item.onPartsDetail = OnClickDetailParts;
				listDetail.Add( item );
			}

			listDetail[i].Apply( list[i] );
			listDetail[i].SetActive( true );
		}

		for( int i = list.Count; i < listDetail.Count; ++i )
			listDetail[i].SetActive( false );

		if( null != grid_Detail ) grid_Detail.Reposition();
	}

	public void SetSelected( PlayerEquipViewer.SetInfo setInfo )
	{
		foreach( EquipViewPartsTypeItemUI item in partsTypeItems )
			item.SetSelected( setInfo.partsType );

		foreach( EquipViewPartsDetailItemUI item in listDetail )
			item.SetSelected( setInfo );
	}

	#region - Button events
	public void OnClickPitcher()	{ if( null != onClickPos ) onClickPos( E_PLAYER_POSITION.ePP_P ); }
	public void OnClickBatter()		{ if( null != onClickPos ) onClickPos( E_PLAYER_POSITION.ePP_BATTER ); }
	public void OnClickReset()		{ if( null != onModelReset ) onModelReset(); }
	public void OnReleaseRotation()	{ if( null != onReleaseRotation ) onReleaseRotation(); }

	private void OnClickPartsType( PlayerEquipParts type )	{ if( null != onPartsType ) onPartsType( type ); }
	private void OnClickDetailParts( int partsUID )			{ if( null != onDetailParts ) onDetailParts( partsUID ); }
	#endregion
}
