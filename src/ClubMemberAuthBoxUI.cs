/*
 * Popup for changing one member's authority level. Open activates the box and calls Apply, which
 * clears any earlier selection and toggles, fills four summary rows with each level's icon, name
 * and member count, fills four selectable rows whose buttons IsEnable turns on or off, and then
 * sets the prompt text. A row click through OnClickItem_01 to _04 stores selectedAuthLevel, turns
 * that row's toggle on, and rewrites the prompt with the member's name, current level and chosen
 * level. OnOK requires a selection, asks for confirmation when Manager is chosen, then closes the
 * box and sends the change through ClubInterface.
 */
using System;
using UnityEngine;

public class ClubMemberAuthBoxUI : UIBase
{
    public class SetInfo
    {
        public Club.User user;
    }


    [SerializeField]
    private Unit.StringUIs unit_Strings;
    [SerializeField]
    private UILabel label_Text;

    /// <summary>
    /// ApplyLevelInfo writes indices 0 to 3 with no length check, so the array needs at least four
    /// entries, in the order Manager, HeadCoach, Coach, Athlete.
    /// </summary>
    [SerializeField]
    private LevelInfoUI[] item_LevelInfos;
    [Serializable]
    public class LevelInfoUI
    {
        public UISprite sprite_Icon;
        public UILabel label_Name;
        public UILabel label_Count;

        public void Apply(ClubMemberLevel authLevel)
        {
            if (sprite_Icon != null)
            {
                Club.Utility.SetAuthImage(sprite_Icon, authLevel);
            }

            if (label_Name != null)
            {
                UIUtil.SetLabel(label_Name, Club.Utility.GetAuthName(authLevel));
            }

            if (label_Count != null)
            {
                // The count is read from the ClubManager singleton's member list each time Apply
                // runs.
                int authCount = Singleton<ClubManager>.Inst.members.GetAuthLevelCount(authLevel);
                UIUtil.SetLabel(label_Count, Manage.Utility.GetStringFormat(970404, authCount.ToString()));
            }
        }
    }

    [SerializeField]
    private AuthSelectUI[] item_AuthSelect;
    [Serializable]
    public class AuthSelectUI
    {
        public UISprite sprite_Icon;
        public UILabel label_Name;
        public UIToggle toggle_Object;
        public UIButtonEx button_Object;

        /// <summary>
        /// userInfo is read only when button_Object is set. Every caller here passes false for
        /// bValue, so every row starts unticked.
        /// </summary>
        public void Apply(Club.User userInfo, ClubMemberLevel myAuthLevel, ClubMemberLevel authLevel, bool bValue = false)
        {
            if (sprite_Icon != null)
            {
                Club.Utility.SetAuthImage(sprite_Icon, authLevel);
            }

            if (label_Name != null)
            {
                UIUtil.SetLabel(label_Name, Club.Utility.GetAuthName(authLevel));
            }

            if (button_Object != null)
            {
                bool bEnable = IsEnable(userInfo.authLevel, myAuthLevel, authLevel);
                UIUtil.SetButtonEnable(button_Object, bEnable);
            }

            Set(bValue);
        }

        /// <summary>
        /// A level with a table row and a positive limitCount is closed once its members reach the
        /// limit. For example, with limitCount 1 and one Manager already present, the Manager row
        /// is enabled for a Manager viewer and disabled for a HeadCoach viewer. A limitCount of 0,
        /// or no table row, skips this check. After that, the only remaining case that disables a
        /// row is the target already holding that level: a Coach target gets a disabled Coach row.
        /// </summary>
        private bool IsEnable(ClubMemberLevel userAuthLevel, ClubMemberLevel myAuthLevel, ClubMemberLevel itemAuthLevel)
        {
            ClubAuthData authData = ClubAuthorityTBL.GetData((int)itemAuthLevel);
            if(authData != null)
            {
                int authMemCt = Club.Utility.GetAuthMemberCount(itemAuthLevel);
                
                // 갯수 제한이 있고, 현재 인원이 초과되었다면
                if(0 < authData.limitCount && authData.limitCount <= authMemCt)
                {
                    // (단, 관리자는 먼저 선택하여 다른 유저를 대장으로 임명하여 일을 덜어가게 만들어야 함)
                    if(myAuthLevel == ClubMemberLevel.Manager && itemAuthLevel == ClubMemberLevel.Manager)
                    {
                        return true;
                    }

                    return false;
                }
            }
            
            if(userAuthLevel == itemAuthLevel)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Does nothing when the row has no toggle.
        /// </summary>
        public void Set(bool bValue)
        {
            if (toggle_Object != null)
            {
                toggle_Object.Set(bValue);
            }
        }

        public void SetEnable(bool bEnable)
        {
            UIUtil.SetButtonEnable(button_Object, bEnable);
        }
    }

    [SerializeField]
    private ClubBoxBaseFrameUI uiBoxFrame;

    
    /// <summary>
    /// If ActiveUI returns null, Apply is skipped and null is returned.
    /// </summary>
    public static ClubMemberAuthBoxUI Open(SetInfo setInfo)
    {
        ClubMemberAuthBoxUI club = MainUI.ActiveUI<ClubMemberAuthBoxUI>(UI.ClubMemberAuthBoxUI, new UIResc("Club/BoxUI/ClubMemberAuthBoxUI"));
        if (null != club)
        {
           club.Apply(setInfo);
        }

        return club;        
    }

    public static void Close()
    {
        ClubMemberAuthBoxUI club = MainUI.GetUI<ClubMemberAuthBoxUI>(UI.ClubMemberAuthBoxUI);
        if (null != club)
        {
            club.OnClose();
        }
    }



    private ClubManager clubMgr
    {
        get
        {
            return Singleton<ClubManager>.Inst;
        }
    }

    public override void Init()
    {
        base.Init();

        ApplyStrings();
        ApplyBoxFrame();
    }

    public override void Clear()
    {
        setInfo = null;

        base.Clear();
    }

    /// <summary>
    /// Closes the box by hiding it and reports true.
    /// </summary>
    public override bool Shuts()
    {
        OnClose();

        return true;
    }

    
    private void Reset()
    {
        selectedAuthLevel = ClubMemberLevel.None;
    }
    private void ResetItem()
    {
        for (int i = 0; i < item_AuthSelect.Length; ++i)
        {
            item_AuthSelect[i].Set(false);
        }
    }

    /// <summary>
    /// Apply and Refresh set this; Clear resets it to null. selectedAuthLevel set to None means no
    /// level has been picked yet.
    /// </summary>
    private SetInfo setInfo = null;
    private ClubMemberLevel selectedAuthLevel = ClubMemberLevel.None;

    /// <summary>
    /// The selection is reset before the rows and the prompt are filled, so a reopened box shows
    /// the no-selection prompt and no ticked row.
    /// </summary>
    public void Apply(SetInfo _setInfo)
    {
        setInfo = _setInfo;

        Reset();
        ResetItem();

        ApplyLevelInfo();
        ApplyAuthSelect();
        Refresh(_setInfo);
    }

    /// <summary>
    /// A null setInfo leaves the label unchanged. Once a level is selected, setInfo.user must be
    /// non-null for the formatted prompt.
    /// </summary>
    public void Refresh(SetInfo _setInfo)
    {
        setInfo = _setInfo;

        if(_setInfo != null)
        {
            if(ClubMemberLevel.None == selectedAuthLevel)
            {
                UIUtil.SetLabel(label_Text, 970331);
            }
            else
            {
                UIUtil.SetLabel(label_Text, Manage.Utility.GetStringFormat(970150, setInfo.user.userName, 
                                                                                   Club.Utility.GetAuthName(setInfo.user.authLevel), 
                                                                                   Club.Utility.GetAuthName(selectedAuthLevel)));
            }
        }
    }

    private void ApplyLevelInfo()
    {
        if (item_LevelInfos == null)
            return;

        int idx = 0;
        item_LevelInfos[idx++].Apply(ClubMemberLevel.Manager);
        item_LevelInfos[idx++].Apply(ClubMemberLevel.HeadCoach);
        item_LevelInfos[idx++].Apply(ClubMemberLevel.Coach);
        item_LevelInfos[idx++].Apply(ClubMemberLevel.Athlete);
    }

    private void ApplyAuthSelect()
    {
        if (item_AuthSelect == null)
            return;

        int idx = 0;
        // Requires setInfo with a user and clubMgr.myMemberInfo, plus at least four entries in the
        // same Manager-to-Athlete order that ConverAuth maps to.
        item_AuthSelect[idx++].Apply(setInfo.user, clubMgr.myMemberInfo.authLevel, ClubMemberLevel.Manager, false);
        item_AuthSelect[idx++].Apply(setInfo.user, clubMgr.myMemberInfo.authLevel, ClubMemberLevel.HeadCoach, false);
        item_AuthSelect[idx++].Apply(setInfo.user, clubMgr.myMemberInfo.authLevel, ClubMemberLevel.Coach, false);
        item_AuthSelect[idx++].Apply(setInfo.user, clubMgr.myMemberInfo.authLevel, ClubMemberLevel.Athlete, false);
    }
    
    
    private void ApplyStrings()
    {
        Unit.StringUIs.SetLabel(unit_Strings, 0, 970148);
        Unit.StringUIs.SetLabel(unit_Strings, 1, 970149);
    }

    private void ApplyBoxFrame()
    {
        if (null != uiBoxFrame)
        {
            uiBoxFrame.SetOKButtonName(970330);
            uiBoxFrame.SetCancelButtonName(900082);
        }
    }

    /// <summary>
    /// When no level is chosen, shows a message and refuses the change.
    /// </summary>
    private bool IsAbleChange()
    {
        if(ClubMemberLevel.None == selectedAuthLevel)
        {
            MessageUI.Active(970243);

            return false;
        } 

        return true;
    }

    /// <summary>
    /// Choosing Manager first opens an OK/Cancel box, and the check and the request run only when
    /// OK is pressed. In both paths the box closes before the change request is sent.
    /// </summary>
    public void OnOK()
    {
        if(ClubMemberLevel.Manager == selectedAuthLevel)
        {
            MessageBoxUI.Open(MsgType.OkCancel, Manage.Utility.GetString(970258), false, (MsgID msgID) => 
            {
               if(MsgID.Ok == msgID)
               {
                   if(IsAbleChange())
                   {
                        OnClose();
                        ClubInterface.OnClubMemberAuthLevelChange(setInfo.user.userKey, selectedAuthLevel);
                   } 
               }   
            });
        }
        else
        {
          if(IsAbleChange())
          {
              OnClose();
              ClubInterface.OnClubMemberAuthLevelChange(setInfo.user.userKey, selectedAuthLevel);
          }  
        }
    }
    
    public void OnClose()
    {
        SetActive(false);
    }

    /// <summary>
    /// Maps a level to its row index 0 to 3. None clears the selection and the toggles and then
    /// falls through to 10, as does any unlisted level, and 10 is past the end of a four-entry
    /// array.
    /// </summary>
    private int ConverAuth(ClubMemberLevel authLevel)
    {
        switch(authLevel)
        {
            case ClubMemberLevel.None:
                Reset();
                ResetItem();
                break;
            case ClubMemberLevel.Manager:
                return 0;
            case ClubMemberLevel.HeadCoach:
                return 1;
            case ClubMemberLevel.Coach:
                return 2;
            case ClubMemberLevel.Athlete:
                return 3;
        }

        return 10;
    }


    /// <summary>
    /// For example, OnClickItem_03 gives Coach, ConverAuth returns 2, item_AuthSelect[2] is ticked,
    /// and the prompt is rewritten to name Coach as the new level.
    /// </summary>
    private void OnClickItem(ClubMemberLevel authLevel)
    {
        selectedAuthLevel = authLevel;

        int idx = ConverAuth(authLevel);
        if(item_AuthSelect != null)
        {
            if(idx < item_AuthSelect.Length)
            {
                item_AuthSelect[idx].Set(true);
            }
        }

        Refresh(setInfo);
    }

    public void OnClickItem_01()
    {
        OnClickItem(ClubMemberLevel.Manager);
    }
    public void OnClickItem_02()
    {
        OnClickItem(ClubMemberLevel.HeadCoach);
    }
    public void OnClickItem_03()
    {
        OnClickItem(ClubMemberLevel.Coach);
    }
    public void OnClickItem_04()
    {
        OnClickItem(ClubMemberLevel.Athlete);
    }

    public void OnSelectSound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }
}
