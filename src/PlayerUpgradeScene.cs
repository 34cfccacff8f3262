/*
 * Top-level player upgrade screen that switches between an enchant sub-scene and a training
 * sub-scene, holding one of them as the active state. Enter wires the tab callbacks on the shown
 * UI and picks the starting tab from the scene manager's current scene. Tab clicks go through
 * ChangeState, which exits the old sub-scene, enters the new one and updates the tab toggle. Apply
 * and Adjust forward to whichever sub-scene type selects, and Exit tears down the active sub-scene
 * and hides the UI.
 */
using UnityEngine;
using System;

/// <summary>
/// 선수 강화 씬
/// </summary>
public class PlayerUpgradeScene : TeamManageSubScene
{
	/// <summary>
    /// 선수 강화 씬
    /// </summary>
    public PlayerEnchantScene enchantScene;
    /// <summary>
    /// 선수 훈련 씬
    /// </summary>
    public PlayerTrainingScene trainingScene;

    public PlayerUpgradeSceneUI uiUpgradeScene { get; private set; }

    /// <summary>
    /// 상태 관리: 선수 강화씬, 선수 훈련씬
    /// </summary>
    private IState state = null;

    /// <summary>
    /// 상태 타입: 선수 강화씬(Enchant), 선수 훈련씬(Training)
    /// </summary>
    private TeamManage.PlayerUpgrade.SceneState type = TeamManage.PlayerUpgrade.SceneState.None;

    /// <summary>
    /// 생성자
    /// </summary>
    public PlayerUpgradeScene(TeamManageScene root, bool bRootScene, bool bBackScene)
        : base(root, Type.PlayerUpgrade, bRootScene, bBackScene)
    {
        // Both sub-scenes are built once and reused; ChangeState only swaps which one is the
        // active state.
        enchantScene = new PlayerEnchantScene(root, false, false);
        trainingScene = new PlayerTrainingScene(root, false, false);
    }

    #region TeamManageSubScene Override
    /// <summary> 씬 진입 </summary>
    public override void Enter()
    {
        base.Enter();

        uiUpgradeScene = sceneUI.ActivePlayerUpgradeUI();
        if (null != uiUpgradeScene)
        {
            uiUpgradeScene.onBackScene = OnBack;
            uiUpgradeScene.onClickEnchant = OnClickEnchant;
            uiUpgradeScene.onClickTraining = OnClickTraining;
        }

        // Resetting type to None lets the following OnClickEnchant or OnClickTraining pass their
        // already-selected check and actually enter a sub-scene.
        state = null;
        type = TeamManage.PlayerUpgrade.SceneState.None;

        // PlayerUpgrade and PlayerEnchant both open the enchant tab. Any other current scene
        // leaves no sub-scene active.
        switch (sceneMgr.currentScene)
        {
            case Type.PlayerUpgrade:
                OnClickEnchant();
                break;
            case Type.PlayerEnchant:
                OnClickEnchant();
                break;
            case Type.PlayerTraining:
                OnClickTraining();
                break;
        }
    }

    /// <summary> 씬 종료 </summary>
    public override void Exit()
    {
        if (null != state)
        {
            state.Exit();
            state = null;
        }

        uiUpgradeScene = null;

        sceneUI.InactivePlayerUpgradeUI();

        RefreshUI.Remove();

        base.Exit();
    }

    public override bool OnBack()
    {
        // Returns false on every call and does nothing else; the UI's back button reaches this
        // through onBackScene.
        return false;
    }

    /// <summary> 씬 정보 갱신 처리 </summary>
    public override void Adjust()
    {
        switch (type)
        {
            case TeamManage.PlayerUpgrade.SceneState.Enchant:
                if (null != enchantScene)
                {
                    enchantScene.Adjust();
                }
                break;
            case TeamManage.PlayerUpgrade.SceneState.Training:
                if (null != trainingScene)
                {
                    trainingScene.Adjust();
                }
                break;
        }
    }
    #endregion
    
    #region 정보갱신
    public void Apply()
    {
        // While any tutorial is running, the sub-scene refresh is skipped entirely.
        if (Singleton<TutorialManager>.Inst.CurrentTutorial != TutorialInfoTBL.TYPE.NONE)
        {
            return;
        }

        if (type == TeamManage.PlayerUpgrade.SceneState.Enchant)
        {
            enchantScene.Apply();
        }

        if (type == TeamManage.PlayerUpgrade.SceneState.Training)
        {
            trainingScene.Apply();
        }
    }
    #region 다음 선수 가격 UI 반영 (메세지)
    public void Apply_NextPlayerPrice(long price)
    {
        enchantScene.Apply_NextPlayerPrice(price);
    }
    #endregion
    #endregion

    private void ChangeState(TeamManage.PlayerUpgrade.SceneState type)
    {
        // The old sub-scene is exited before the new one is entered, so ChangeState never leaves
        // two sub-scenes entered at once.
        if (null != state)
        {
            state.Exit();
        }

        this.type = type;

        // A type other than Enchant or Training clears state and leaves no sub-scene active. The
        // UI toggle is still updated with that type.
        switch (this.type)
        {
            case TeamManage.PlayerUpgrade.SceneState.Enchant:
                state = enchantScene;
                break;
            case TeamManage.PlayerUpgrade.SceneState.Training:
                state = trainingScene;
                break;
            default:
                state = null;
                break;
        }

        if (null != state)
        {
            state.Enter();
        }

        if (null != uiUpgradeScene)
        {
            uiUpgradeScene.Apply(type);
        }
    }

    #region [ UI Event Handler ]
    private void OnClickEnchant()
    {
        if (type == TeamManage.PlayerUpgrade.SceneState.Enchant)
        {
            return;
        }
        
        ChangeState(TeamManage.PlayerUpgrade.SceneState.Enchant);

        Apply();
    }

    private void OnClickTraining()
    {
        if (type == TeamManage.PlayerUpgrade.SceneState.Training)
        {
            return;
        }

        ChangeState(TeamManage.PlayerUpgrade.SceneState.Training);

        // 훈련 정보가 유효한 경우 (1분 제한)
        if (trainingMgr.isValid)
        {
            Apply();
        }
        // 훈련 정보 요청
        else
        {
            sceneProtocol.OnSend_R_TRAINING_INFO();
        }
    }
    #endregion
}
