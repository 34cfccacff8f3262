/*
 * Hosts two tabs for a card, ability training and exp item use, and switches between them. Apply
 * creates the exp panel on its first call, pushes the card and button type to both panels and
 * wires their callbacks. It then opens the Exp tab for Type.Exp or the Ability tab for any other
 * type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class PlayerTrainingUI : MonoBehaviour
{
	public enum ToggleType
	{
		Exp,
		Ability
	}

	[SerializeField]
	private UILabel[] label;

	[SerializeField]
	private PlayerAbilityUI AbilityUI;

	[SerializeField]
	private UIToggle[] toggle;

	public PlayerExpControlUI uiExpControl;

	public PlayerTrainingUI.ToggleType selType
	{
		get;
		private set;
	}

	public void Start()
	{
		UIUtil.SetLabel(this.label[0], 921000, null);
		UIUtil.SetLabel(this.label[1], 921001, null);
	}

	public void Apply(PlayerDetailBoxUI.Type type, PlayerBase player, int btntype, Action<int, List<TrainingPoint>> AbilityAction, Action<int> AbilityClearAction, Action<int, List<ExpPoint>> ExpAction, Action<int> ShopAction)
	{
		// Created once and then reused; it must exist before Refresh, which applies the card to
		// it.
		if (this.uiExpControl == null)
		{
			this.uiExpControl = UIBase.MakeUI<PlayerExpControlUI>(base.gameObject, new UIResc("BoxUI/PlayerDetailBox/ExpUI"), true, false);
		}
		this.Refresh(player, btntype);
		this.AbilityUI.AbilityAction = AbilityAction;
		this.AbilityUI.AbilityClearAction = AbilityClearAction;
		this.uiExpControl.ExpAction = ExpAction;
		this.uiExpControl.ShopAction = ShopAction;
		// A level request from the ability panel switches to the Exp tab.
		this.AbilityUI.LvAction = new Action(this.OnLv);
		if (type == PlayerDetailBoxUI.Type.Exp)
		{
			this.OnClick_Exp();
		}
		else
		{
			this.OnClick_Ability();
		}
	}

	public void Refresh(PlayerBase player, int btntype)
	{
		this.AbilityUI.Apply(player, btntype);
		this.uiExpControl.Apply(player, btntype);
	}

	public void Refresh_ItemList()
	{
		this.uiExpControl.Apply_ItemList();
	}

	public void OnClick_Ability()
	{
		this.selType = PlayerTrainingUI.ToggleType.Ability;
		this.OnChangeToggle(this.selType);
	}

	public void OnClick_Exp()
	{
		this.selType = PlayerTrainingUI.ToggleType.Exp;
		this.OnChangeToggle(this.selType);
	}

	private void OnChangeToggle(PlayerTrainingUI.ToggleType togType)
	{
		// The OK sound also plays when Apply picks the starting tab.
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		this.SetToggleValue(togType);
		this.SetActiveByUIGroup(togType);
	}

	private void SetToggleValue(PlayerTrainingUI.ToggleType togType)
	{
		// toggle[0] is Exp and toggle[1] is Ability, matching the enum order.
		this.toggle[1].Set(togType == PlayerTrainingUI.ToggleType.Ability, true);
		this.toggle[0].Set(togType == PlayerTrainingUI.ToggleType.Exp, true);
	}

	private void SetActiveByUIGroup(PlayerTrainingUI.ToggleType togType)
	{
		UIUtil.SetActive(this.AbilityUI, togType == PlayerTrainingUI.ToggleType.Ability);
		UIUtil.SetActive(this.uiExpControl, togType == PlayerTrainingUI.ToggleType.Exp);
	}

	private void OnLv()
	{
		this.OnClick_Exp();
	}
}
