/*
 * Tab bar for the equipment manage scene. It binds three toggles to PlayerEquip, EquipUpgrade and
 * TeamUniform. A click plays a sound and passes the type to onChange, and Apply selects the tab
 * for a page chosen from code.
 */
using UnityEngine;
using System.Text;
using System;
using Manage;

public class EquipManageSceneUI : UIManager
{
	[SerializeField] public UIToggle[] tapList;

	public Action<int> onChange;

	public override void Init()
	{
		// tapList must hold at least three toggles, in the same order as the three bindings below.
		NewBases(3);
		base.Init();

		UIActionButton.Active(tapList[0], (int)TeamManageSubScene.Type.PlayerEquip, OnChange, Manage.Utility.GetString(929034));
		UIActionButton.Active(tapList[1], (int)TeamManageSubScene.Type.EquipUpgrade, OnChange, Manage.Utility.GetString(929149));
		UIActionButton.Active(tapList[2], (int)TeamManageSubScene.Type.TeamUniform, OnChange, Manage.Utility.GetString(929001));
	}

	public override void Clear()
	{
		base.Clear();
	}

	/// <summary>
	/// Any other type leaves every toggle unchanged.
	/// </summary>
	public void Apply(int type)
	{
		switch (type)
		{
			case (int)TeamManageSubScene.Type.PlayerEquip:
				tapList[0].value = true;
				break;
			case (int)TeamManageSubScene.Type.EquipUpgrade:
				tapList[1].value = true;
				break;
			case (int)TeamManageSubScene.Type.TeamUniform:
				tapList[2].value = true;
				break;
		}
	}

	/// <summary>
	/// Nothing is sent when onChange is unset.
	/// </summary>
	void OnChange(int type)
	{
		AppSound.PlayUISound (UIEffectSound.MenuSelect);
		if (null != onChange)
			onChange(type);
	}
}
