/*
 * Shows the mission lobby's section buttons. Apply gives each present item its BTN slot and a
 * count and routes that item's clicks through OnClickAction. OnClickAction plays a sound and
 * forwards the chosen sub-scene to onClickAction. Init and Apply both hide the event group.
 */
using System;
using UnityEngine;

public class MissionLobbySelectUI : UIBase
{
    /// <summary>
    /// The enum order is the index into uiMissionLobbyItemList, and Max is the loop bound, so the
    /// list needs at least Max entries.
    /// </summary>
    public enum BTN
    {
        Mission,
        Achievement,
        Collection,
        HallofFame,
        ClubMission,

        Max,
    }

	[SerializeField] private MissionLobbyItemUI[] uiMissionLobbyItemList = null;	
	[SerializeField] private GameObject go_EventGroup;

    public System.Action<MissionSubScene.Type> onClickAction;
	
	//==========================================================
    public override void Init()
    {
        base.Init();

		for( int i = 0 ; i < (int)BTN.Max; i++ )
		{
			// Empty slots are skipped, so a slot in the list may be left unset.
			if( uiMissionLobbyItemList[i] != null )
			{
				uiMissionLobbyItemList[i].Init();
			}
		}
		UIUtil.SetActive(go_EventGroup, false);
    }

    public override bool Shuts()
    {
        return base.Shuts();
    }

    public override void Clear()
    {
        base.Clear();
    }

	//==========================================================
    public void Apply( int daily, int achievement, int collection )
    {
		int value = 0;
        for (int i = 0; i < (int)BTN.Max; i++)
        {
            if (uiMissionLobbyItemList[i] != null)
            {
        		switch( (BTN)i )
        		{
        		case BTN.Mission: value = daily; break;
        		case BTN.Achievement: value = achievement; break;
        		case BTN.Collection: value = collection; break;
                case BTN.HallofFame: value = 0; break;
        		}

                uiMissionLobbyItemList[i].Apply((BTN)i, value);
                uiMissionLobbyItemList[i].onClickAction = OnClickAction;
            }
        }

		SetEventGroup();
	}
	
	private void SetEventGroup()
	{		
        bool eventActive = false;
        UIUtil.SetActive(go_EventGroup, eventActive);		
	}

    public void OnClickAction(MissionSubScene.Type btn)
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        // onClickAction may be unset; the sound still plays.
        if (onClickAction != null)
        {
            onClickAction(btn);
        }
    }


    public void OnClickEvent()
    {
        // Sends the current language as a byte together with 0.
        Net.GProtocol.OnSend_R_EVENT_POPUP_INFO((byte)GameSetting.Language, 0);
    }
}
