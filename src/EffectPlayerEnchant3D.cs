/*
 * Holds the card anchors, labels and sprites of the 3D enchant effect; EffectPlayerEnchant clones
 * the prefab once and copies every field into its own fields, after which this component is only
 * read.
 */
using UnityEngine;

public class EffectPlayerEnchant3D : MonoBehaviour
{
	public GameObject cardPos_Player;

	public GameObject cardPos_Material;

	public GameObject cardPos_New;

	public UILabel label_Auction_Price;

	public UILabel label_Auction_Price_Title;

	public UILabel label_EnchantResult;

	public UILabel label_EnchantTitle;

	public UILabel label_Touch;

	public GameObject group_Success;

	public GameObject group_Fail;

	public UILabel label_Enchant;

	public UISprite sprite_EnchantBG;

	public UILabel label_Enchant_Old;

	public UISprite sprite_EnchantBG_Old;

	public UILabel label_Fail_Enchant;

	public UISprite sprite_Fail_EnchantBG;

	public UILabel label_Fail_Enchant_Old;

	public UISprite sprite_Fail_EnchantBG_Old;
}
