/*
 * Shows one team logo in the scrolling team list and handles taps on it. Center switches the
 * centred look: the dark overlay is hidden, the logo is drawn at depth 4 instead of 2, and the
 * select effect is shown. A tap fires the select callback only on an item that is already centred,
 * then scrolls this item to the middle. So the first tap on an item centres it and a second tap
 * selects it.
 */
using System;
using UnityEngine;

public class TeamCreateListItem : UIDragScrollView {
	[SerializeField] UISprite sprite_black;
	[SerializeField] UISprite sprite_team;
	[SerializeField] GameObject eff_TeamSelect;

	public bool isCenter { private set; get; }

	public TeamGroupData teamData;

	Action<TeamGroupData> clickAction;

	public void Apply(TeamGroupData data, Action<TeamGroupData> clickaction, string teamlogo) {
		teamData = data;
		clickAction = clickaction;

		sprite_team.spriteName = teamlogo;
		Center(false);
	}

	public void Center(bool bCenter) {
		this.isCenter = bCenter;

		sprite_black.gameObject.SetActive(!bCenter);
		sprite_team.depth = bCenter ? 4 : 2;
		UIUtil.SetActive(eff_TeamSelect, bCenter);
	}


	void OnClick() {
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (clickAction != null && isCenter) {
			clickAction(teamData);
		}

		UICenterOnChild cent = NGUITools.FindInParents<UICenterOnChild>(gameObject);
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
		if (cent != null) {
			if (cent.enabled == true)
				cent.CenterOn(transform);
		}
		else if (panel != null && panel.clipping != UIDrawCall.Clipping.None) {
			UIScrollView sv = panel.GetComponent<UIScrollView>();
			// Offset that moves the panel so this item sits at its origin; axes the scroll view
			// cannot move keep the panel's current position instead.
			Vector3 constraint = -panel.cachedTransform.InverseTransformPoint(transform.position);

			if (sv.canMoveHorizontally == false) constraint.x = panel.cachedTransform.localPosition.x;
			if (sv.canMoveVertically == false) constraint.y = panel.cachedTransform.localPosition.y;

			SpringPanel.Begin(panel.cachedGameObject, constraint, 6f);
		}
	}
}
