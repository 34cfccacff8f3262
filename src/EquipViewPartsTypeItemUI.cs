/*
 * Button row for one equipment category. Start sets its label from a fixed table keyed by
 * partsType and renames its GameObject to the enum name. SetSelected shows the highlight sprite
 * only for the matching category. ApplyFilter hides batter-only categories for any other position.
 * A click reports partsType through onParts.
 */
using UnityEngine;

public class EquipViewPartsTypeItemUI : UIBase
{
	public delegate void dgOnPartsType( PlayerEquipParts type );
	public dgOnPartsType onParts;

	[SerializeField] private UILabel 		label_Name;
	[SerializeField] private UISprite		sprite_SelectBG;
	public PlayerEquipParts 				partsType;



	public void Start()
	{
		label_Name.SetLabel( GetPartsTypeName() );

		transform.name = partsType.ToString();
	}

	public void SetSelected( PlayerEquipParts type )
	{
		sprite_SelectBG.SetActive( type == partsType );		
	}

	public void ApplyFilter( E_PLAYER_POSITION type )
	{
		// Only ePP_BATTER counts as a batter here; every other position hides the bat, arm band,
		// elbow guard and foot guard rows.
		SetActive( IsShow( type == E_PLAYER_POSITION.ePP_BATTER ) );
	}

	public void OnClickItem()
	{
		if( null != onParts ) onParts( partsType );
	}



	private string GetPartsTypeName()
	{
		// Each listed category returns its own fixed display label; any category not listed
		// returns string.Empty.
		switch( partsType )
		{
			case PlayerEquipParts.face: 		return "얼굴";	
			case PlayerEquipParts.glass: 		return "안경";
			case PlayerEquipParts.handL: 		return "왼손";
			case PlayerEquipParts.handR: 		return "오른손";
			case PlayerEquipParts.batL: 		return "좌 빠따";
			case PlayerEquipParts.batR: 		return "우 빠따";
			case PlayerEquipParts.armBandL: 	return "좌 아대"; 
			case PlayerEquipParts.armBandR: 	return "우 아대";
			case PlayerEquipParts.elbowGuardL: 	return "좌 팔 보호대";
			case PlayerEquipParts.elbowGuardR: 	return "우 팔 보호대"; 
			case PlayerEquipParts.footGuardL: 	return "좌 발 보호대";
			case PlayerEquipParts.footGuardR: 	return "우 발 보호대"; 
			case PlayerEquipParts.spike: 		return "신발";
			case PlayerEquipParts.beard: 		return "수염";
            case PlayerEquipParts.hair: 		return "헤어";
            case PlayerEquipParts.neckless: 	return "목걸이";		
		}
		return string.Empty;
	}

	private bool IsShow( bool bBatter )
	{
		// These categories show for every position, and so does any category that falls to
		// default. The guard and bat group shows only when bBatter is true.
		switch( partsType )
		{ 
			case PlayerEquipParts.face:
			case PlayerEquipParts.glass:
			case PlayerEquipParts.handL:
			case PlayerEquipParts.handR:						
			case PlayerEquipParts.spike:
			case PlayerEquipParts.beard: 
            case PlayerEquipParts.hair: 
            case PlayerEquipParts.neckless:
                return true;		
			
			case PlayerEquipParts.batL:			
			case PlayerEquipParts.batR:
			case PlayerEquipParts.armBandL:
			case PlayerEquipParts.armBandR:
			case PlayerEquipParts.elbowGuardL:
			case PlayerEquipParts.elbowGuardR:			
			case PlayerEquipParts.footGuardL:
			case PlayerEquipParts.footGuardR:
				return bBatter;
			
			default: return true;
		}
	}
}
