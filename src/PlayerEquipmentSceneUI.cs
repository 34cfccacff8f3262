/*
 * Holds the equipment screen's two step panels, registers them in slots 0 and 1 on Init and starts
 * with both hidden; SetSelected pushes one selection state to both panels.
 */
using TeamManage.Equip;

public class PlayerEquipmentSceneUI : UIManager
{
	public EquipmentPlayerSelectStepUI uiPlayerSelect;
	public EquipmentEquipSelectStepUI uiEquipSelect;

	public override void Init()
	{
		NewBases(3);

		base.Init();
		{
			Active<EquipmentPlayerSelectStepUI>(0, new UIResc(uiPlayerSelect));
			Active<EquipmentEquipSelectStepUI>(1, new UIResc(uiEquipSelect));
		}

		SetActiveAll(false);
	}

	public override void Clear()
	{
		base.Clear();
	}
	//-----------------------
	public void Refresh()
	{

	}

	public void SetSelected(PlayerEquipManage.SetInfo setInfo)
	{
		uiPlayerSelect.SetPlayerSelected(setInfo);
		uiEquipSelect.SetSelected(setInfo);
	}
}
