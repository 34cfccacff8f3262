/*
 * A team-manage sub scene that holds three child sub scenes in its own state manager: player
 * equipment, equipment upgrade and team uniform. It switches between them from tab UI. Enter shows
 * the tabs, picks the starting page from the parent scene's current state and requests equipment
 * event info. Exit sends the child manager to Lobby and removes the UI and the refresh
 * registration. Back, Adjust, Refresh and combine play are passed to whichever child is current.
 */
using UnityEngine;

public class EquipManageScene : TeamManageSubScene
{
	/// <summary>
	/// Registers the three children with the shared root, all with false for both scene flags.
	/// </summary>
	public EquipManageScene(TeamManageScene root, bool bRootScene, bool bBackScene)
		: base(root, Type.EquipManage, bRootScene, bBackScene)
	{
		subSceneMgr = new TStateManager<Type>();
		subSceneMgr.Add(TeamManageSubScene.Type.PlayerEquip, new PlayerEquipmentScene(root, false, false));
		subSceneMgr.Add(TeamManageSubScene.Type.EquipUpgrade, new EquipUpgradeScene(root, false, false));
		subSceneMgr.Add(TeamManageSubScene.Type.TeamUniform, new TeamUniformEquipmentScene(root, false, false));
	}

	public EquipManageSceneUI uiEquipManage { get; private set; }

	public TStateManager<Type> subSceneMgr { get; private set; }

	public override void Enter()
	{
		base.Enter();

        MainBottomUI.Active(MainBottomUI.Type.Default, TeamManage.Utility.GetCurrSceneName(sceneType));

		// The key must match the RefreshUI.Remove call in Exit. A Shop_Close refresh runs Adjust.
		RefreshUI.Register("EquipManageScene", RefreshType.Shop_Close, Adjust);

		uiEquipManage = sceneUI.ActiveEquipManageUI();
		if (null != uiEquipManage)
		{
			uiEquipManage.onChange = ChangePage;
		}

		// The EquipManage state itself opens the PlayerEquip page. Any state not listed here
		// leaves the page unchanged.
		switch (sceneMgr.currentScene)
		{
			case Type.EquipManage: ChangePage((int)Type.PlayerEquip); break;
			case Type.PlayerEquip: ChangePage((int)Type.PlayerEquip); break;
			case Type.EquipUpgrade: ChangePage((int)Type.EquipUpgrade); break;
			case Type.TeamUniform: ChangePage((int)Type.TeamUniform); break;
		}

		sceneProtocol.OnSend_R_EQUIPEVENT_INFO();
	}

	public override void Exit()
	{
		// The child manager moves to Lobby before the UI is removed.
		subSceneMgr.ChangeState(Type.Lobby, true);

		uiEquipManage = null;
		sceneUI.InactiveEquipManageUI();

		RefreshUI.Remove("EquipManageScene");

		base.Exit();
	}

    /// <summary>
    /// Returns true only when the current child handled the back action itself.
    /// </summary>
    public override bool OnBack()
    {
		TeamManageSubScene subScene = subSceneMgr.currentObject as TeamManageSubScene;
		if (null != subScene)
		{
			if (subScene.OnBack())
				return true;
		}

		return false;
	}

	public override void Adjust()
	{
		TeamManageSubScene subScene = subSceneMgr.currentObject as TeamManageSubScene;
		if (null != subScene)
		{
			subScene.Adjust();
		}
	}

	public void Refresh()
	{
		// Only a child that implements IRefresh is refreshed.
		IRefresh subScene = subSceneMgr.currentObject as IRefresh;
		if (null != subScene)
		{
			subScene.Refresh();
		}
	}

	public interface IRefresh
	{
		void Refresh();
	}

	public void OnCombinePlay(EquipBase EquipData)
	{
		// Acts only while the upgrade child is current.
		EquipUpgradeScene subScene = subSceneMgr.currentObject as EquipUpgradeScene;
		if(null != subScene)
		{
			subScene.OnCombinePlay(EquipData);
		}
	}

	/// <summary>
	/// The int comes from the tabs. The state changes first, and then the matching tab is selected
	/// so that calls from code also update the tabs.
	/// </summary>
	private void ChangePage(int type)
	{
		subSceneMgr.ChangeState((Type)type, false);
		if (uiEquipManage != null)
		{
			uiEquipManage.Apply(type);
		}
	}
}
