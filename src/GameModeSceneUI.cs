/*
 * Scene-level UI that builds the mode-select panel under goRoot_GameMode and relays lobby data
 * down to it and clicks up to GameModeScene.
 */
using UnityEngine;

public class GameModeSceneUI : UIBase
{
	[SerializeField]	GameObject goRoot_GameMode;
	GameModeSelectUI uiGameModeSelect;
	public System.Action<GameModeSelectUI.BTN, object> onClickAction;
	public override void Init()
	{
		base.Init();
		uiGameModeSelect = MakeUI<GameModeSelectUI>(goRoot_GameMode, new UIResc(AppResc.prefab_GameModeSelect));
	}
	public override bool Shuts()
	{
		return base.Shuts();
	}
	public override void Clear()
	{
		base.Clear();
	}

	public void Apply(Net.GameModeLobbyInfo info)
	{
		if (uiGameModeSelect != null)
		{
			uiGameModeSelect.Apply(info);
			// The click relay is hooked on each Apply, so clicks reach the scene only after the
			// first lobby reply.
			uiGameModeSelect.onClickAction = OnClickAction;
		}
	}
	public void OnClickAction(GameModeSelectUI.BTN btn, object obj)
	{
		// Invoked without a null check; GameModeScene assigns it right after activating this UI.
		onClickAction(btn, obj);
	}
}
