/*
 * Reward pick page. Init labels and builds the pick panel, and Apply hands it the reward's pick
 * item and deco items with the onPickItem delegate while hiding Next. The result scene's
 * OnPickItem shows Next again, and OnClickNext forwards only after the panel reports a pick.
 */
using UnityEngine;

public class VersusMatchRewardPickUI : UIBase {
	public		MatchRewardPickUI	uiRewardPick	{ get; set; }

	[SerializeField] UILabel		label_Next		= null;
	[SerializeField] UIButton		button_Next		= null;
	
	dgOnUIEvent						onSelectRewardPlayer;
	public dgOnUIEvent				onClickNext		{ get; set; }
	public dgOnUIEvent				onPickItem		{ get { return onSelectRewardPlayer; } set { onSelectRewardPlayer = value; } }

	[SerializeField] GameObject		goRoot_rewardPick 	= null;
	[SerializeField] GameObject		goPrefab_rewardPick	= null;
	
	public override void Init() {
		base.Init();

		UIUtil.SetLabel( label_Next , 910901 , null );
		uiRewardPick = MakeUI<MatchRewardPickUI>( goRoot_rewardPick, new UIResc( "Match/MatchRewardPickUI" , goPrefab_rewardPick ) , true , false );
	}

	public override void Clear() {
		uiRewardPick = null;
		onClickNext = null;
		onSelectRewardPlayer = null;
		base.Clear();
	}

	public bool Apply( Match.GameReward reward ) {
		if ( null == uiRewardPick ) {
			return false;
		}

		SetActiveButtonNext( false );

		// onPickItem must be set before Apply, because the delegate value held at this moment is
		// what the panel receives.
		if ( !uiRewardPick.Apply ( reward.pickItem , reward.decoItems , onSelectRewardPlayer , false ) ) {
			Debug.LogError( "[VERSUS] VersusMatchResultPickUI is faild !!" );
			return false;
		}
		return true;
	}

	#region Event Handler

	/// <summary>
	/// A click before a pick is ignored with no sound; when there is no panel, the click passes
	/// straight through.
	/// </summary>
	public void OnClickNext() {
		if ( null != uiRewardPick && !uiRewardPick.isPicked ) {
			return; // NOT PICKED
		}
		
		AppSound.PlayUISound( UIEffectSound.Ok , true , 0.0f , 0.0f );
        if (onClickNext != null)
            onClickNext();
	}

	public void SetActiveButtonNext( bool isActive ) {
		UIUtil.SetActive( button_Next, isActive );
	}

	#endregion Event Handler
}
