/*
 * Shows the enchant mark icon effect for a player card, the same way the border effect is shown.
 * An enchant number selects a table row, GetEffectName picks the large or small icon name by
 * kindType, and only the child with that exact name is activated. Every call to Apply starts from
 * Reset, so only one mark is visible at a time.
 */
using UnityEngine;

namespace Unit
{
	public class EffectPlayerEnchantMarkUI : UIBase
	{
		// 인챈트에 의한 카드 이펙트 UI

		#region Variable
		[SerializeField] private UnitEnum.CardKind kindType = UnitEnum.CardKind.FrontCard;

		/// <summary>
		/// Each child must be named exactly as an effectEnchantIcon entry in the enchant table to
		/// ever be shown.
		/// </summary>
		[SerializeField] private GameObject[] goEffects = null;
		#endregion Variable

		#region Function_base
		public EffectPlayerEnchantMarkUI() { }
		#endregion Function_base

		#region Function
		public override void Init(){
			base.Init();

			Reset();
		}
		public void Reset(){
			if( goEffects != null && 0 < goEffects.Length ) {
				for( int i = 0; i < goEffects.Length; ++i ) {
					UIUtil.SetActive( goEffects[i], false );
				}
			}
		}

		public void Apply( int enchantNo ){
			PlayerDefineEnchantData data = PlayerDefineEnchantTBL.GetData(enchantNo);
			if( data != null ) {
				Apply( data );
			} else {
				Reset();
			}
		}
		public void Apply( PlayerDefineEnchantData enchantData ){
			Reset();

			if( enchantData != null && goEffects != null && 0 < goEffects.Length ) {
				SetActive( true );
				for( int i = 0; i < goEffects.Length; ++i ) {
					// The name comparison is exact and case-sensitive; a child whose name differs
					// only in case stays hidden.
					bool bValue = string.Equals( goEffects[i].name, GetEffectName(kindType, enchantData), System.StringComparison.CurrentCulture );
					UIUtil.SetActive( goEffects[i], bValue );
				}
			}
		}

		private string GetEffectName( UnitEnum.CardKind type, PlayerDefineEnchantData enchantData ) {
			switch( type ) {
			// Front and back cards use the large icon name, and small cards use the small one.
			case UnitEnum.CardKind.FrontCard:		return enchantData.effectEnchantIcon_L;
			case UnitEnum.CardKind.BackCard:		return enchantData.effectEnchantIcon_L;
			case UnitEnum.CardKind.SmallCard:		return enchantData.effectEnchantIcon_S;
			}

			return "-";
		}
		#endregion Function
	}

}
