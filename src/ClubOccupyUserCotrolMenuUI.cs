using UnityEngine;
using System;

/// <summary>
/// Pops up the member-control items for one occupy user. Apply resets each item, gives it both
/// users, routes its callback here and leaves the menu hidden. OnOpen and OnClose show or hide the
/// menu with a sound. A chosen item plays the Ok sound and forwards its type to onControl.
/// </summary>
public class ClubOccupyUserCotrolMenuUI : UIBase
{
    [SerializeField] UIGrid grid = null;
    [SerializeField] ClubMemberControllMenuItemUI[] uiItems = null;

    public Action<ClubMemberControllMenuType> onControl = null;

    public void Init()
    {
        if (null != uiItems)
        {
            if (0 < uiItems.Length)
            {
                foreach (var v in uiItems)
                {
                    v.Init();
                    v.onControll = OnControl;
                }
            }
        }
    }

    public void Apply(Club.OccupyUser baseInfo, Club.OccupyUser user)
    {
        if (null != uiItems)
        {
            if (0 < uiItems.Length)
            {
                foreach (var v in uiItems)
                {
                    v.Init();
                    v.Apply(baseInfo, user);
                    v.onControll = OnControl;
                }
            }
        }

        // The menu stays hidden after Apply until OnOpen is called.
        SetActive(false);
    }

    public void OnOpen()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        SetActive(true);
        // Open requires grid to be assigned, since it lays the grid out again after the menu is
        // shown.
        grid.Reposition();
    }

    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        SetActive(false);
    }

    void OnControl(ClubMemberControllMenuType type)
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null != onControl)
        {
            onControl(type);
        }
    }
}
