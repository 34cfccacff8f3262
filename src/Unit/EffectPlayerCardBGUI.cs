/*
 * Shows the one card background effect that matches a player's card kind. Apply(int) looks up the
 * kind row, GetEffectName picks the effect name suited to this widget's kindType, and only the
 * child whose name equals it is activated. Init and a missing row both call Reset, which hides
 * every effect.
 */
using UnityEngine;

namespace Unit
{
	public class EffectPlayerCardBGUI : UIBase
	{
		// Card Kind 바뀔 때마다 카드 셋팅이 바뀌기 때문에 셋팅의 자유로움과 관리의 간편성을 위해 선수 정의 선수 타입으로
		//		설정되는 방식으로 구현함. 

		#region Variable
		[SerializeField] private UnitEnum.CardKind kindType = UnitEnum.CardKind.FrontCard;

		/// <summary>
		/// Children are matched by GameObject name, so each entry must carry exactly the name
		/// stored in the kind table.
		/// </summary>
		[SerializeField] private GameObject[] goEffects = null;
		#endregion Variable

		#region Function_base
		public EffectPlayerCardBGUI() { }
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

		public void Apply( int cardKind ){
			PlayerDefineKindData data = PlayerDefineKindTBL.GetKindData( cardKind );
			if( data != null ) {
				Apply( data );
			} else {
				Reset();
			}
		}
		public void Apply( PlayerDefineKindData kindData ){
			if( goEffects != null && 0 < goEffects.Length ) {
				SetActive( true );
				for( int i = 0; i < goEffects.Length; ++i ) {
					// Every child is set on each pass, so any effect from an earlier kind is
					// switched off. If no name matches, this UI is shown with every effect hidden.
					bool bValue = string.Equals( goEffects[i].name, GetEffectName(kindType, kindData), System.StringComparison.CurrentCulture );
					UIUtil.SetActive( goEffects[i], bValue );
				}
			}
		}

		private string GetEffectName( UnitEnum.CardKind type, PlayerDefineKindData kindData ) {
			switch( type ) {
			case UnitEnum.CardKind.FrontCard:	return kindData.frontEffectPrefab;
			case UnitEnum.CardKind.BackCard:	return kindData.frontEffectPrefab;
			case UnitEnum.CardKind.SmallCard:	return kindData.smallEffectPrefab;
			}

			// "-" is returned for card kinds not listed above; it matches a child only if one is
			// literally named "-".
			return "-";
		}
		#endregion Function

	}
}
