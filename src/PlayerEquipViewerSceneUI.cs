using UnityEngine;

/// <summary>
/// Main UI of the equipment viewer; holds the UI of each sub-scene, made on first use.
/// </summary>
public class PlayerEquipViewerSceneUI : UIBase
{
	[SerializeField] private GameObject							goRoot_EquipSelect;
	[SerializeField] private PlayerEquipViewerEquipSelectSceneUI	prefab_EquipSelect;

	private PlayerEquipViewerEquipSelectSceneUI uiEquipSelect;

	public PlayerEquipViewerEquipSelectSceneUI ActiveEquipSelectUI()
	{
		if( null == uiEquipSelect )
			uiEquipSelect = MakeUI<PlayerEquipViewerEquipSelectSceneUI>( goRoot_EquipSelect, new UIResc( "PlayerEquipViewer/PlayerEquipViewerEquipSelectSceneUI", prefab_EquipSelect ) );

		if( null != uiEquipSelect ) uiEquipSelect.SetActive( true );
		return uiEquipSelect;
	}

	public void InactiveEquipSelectUI()
	{
		if( null != uiEquipSelect ) uiEquipSelect.SetActive( false );
	}
}
