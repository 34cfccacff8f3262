/*
 * Builds the lobby selection UI under its root object and relays the chosen sub-scene through
 * SceneChangeAction. ApplyLobby passes the counts on and rewires the click callback on each call.
 */
using UnityEngine;
using System;

public class MissionLobbyUI : UIBase
{
	[SerializeField] private GameObject goRoot_MissionLobby = null;

    private MissionLobbySelectUI uiLobbySelect;

    public Action<MissionSubScene.Type> SceneChangeAction;

    public override void Init()
    {
        base.Init();

        // If this returns null, ApplyLobby later does nothing.
        uiLobbySelect = MakeUI<MissionLobbySelectUI>(goRoot_MissionLobby, new UIResc(AppResc.prefab_MissionSelect), true, false);
    }

    public override bool Shuts()
    {
        return base.Shuts();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void ApplyLobby(int daily, int achievement, int collection)
    { 
		if( uiLobbySelect != null )
		{		
            uiLobbySelect.Apply(daily, achievement, collection);
            uiLobbySelect.onClickAction = OnSceneChangeAction;
		}        
    }

    public void OnSceneChangeAction(MissionSubScene.Type type)
    {
        // Invoked without a null check, so the owner must set SceneChangeAction before any lobby
        // click.
        SceneChangeAction(type);
    }
    
}
