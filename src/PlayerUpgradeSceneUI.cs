/*
 * Tab bar for the player upgrade screen. It sets the two tab titles on Start, turns on the toggle
 * matching the active sub-scene in Apply, and turns button presses into the callbacks its owner
 * assigns, playing a menu sound before each tab callback.
 */
using UnityEngine;

/// <summary>
/// 선수 강화 씬 UI
/// </summary>
public class PlayerUpgradeSceneUI : UIBase
{
    public delegate void dgOnClickTap();
    public delegate bool dgOnIsEvent();

    #region 전역 변수
    public dgOnIsEvent onBackScene = null;
    public dgOnClickTap onClickEnchant = null;
    public dgOnClickTap onClickTraining = null;

    [SerializeField]
    private UILabel label_EnchantTitle = null;
    
    [SerializeField]
    private UILabel label_TrainingTitle = null;
    
    [SerializeField]
    private UIToggle toggle_Enchant = null;
    
    [SerializeField]
    private UIToggle toggle_Training = null;
    #endregion

	void Start ()
    {
        UIUtil.SetLabel(label_EnchantTitle, 925501);
        UIUtil.SetLabel(label_TrainingTitle, 925601);
	}

    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(TeamManage.PlayerUpgrade.SceneState state)
    {
        // Only Enchant and Training switch a toggle on; any other state leaves both toggles as
        // they are.
        switch (state)
        {
            case TeamManage.PlayerUpgrade.SceneState.Enchant:
                if (null != toggle_Enchant)
                {
                    toggle_Enchant.value = true;
                }
                break;
            case TeamManage.PlayerUpgrade.SceneState.Training:
                if (null != toggle_Training)
                {
                    toggle_Training.value = true;
                }
                break;
        }
    }

    #region UI Event Handler
    public void OnClick_Back()
    {
        if (null != onBackScene)
        {
            // The bool result of the back callback is ignored here.
            onBackScene();
        }
    }

    public void OnClick_PlayerEnchantTap()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        // With no callback assigned, the tap still plays its sound but has no other effect.
        if (null != onClickEnchant)
        {
            onClickEnchant();
        }
    }

    public void OnClick_PlayerTrainingTap()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (null != onClickTraining)
        {
            onClickTraining();
        }
    }
    #endregion
}
