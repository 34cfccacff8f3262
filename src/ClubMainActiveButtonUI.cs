/*
 * Builds the club's action menu and routes its clicks. Apply sets the menu count from BtnType.Max,
 * then binds each slot to a BtnType with its label and sets up that slot's notice marks. When
 * today's attendance is already checked, slot 0 switches from the attendance check to the
 * attendance info action. OnAction runs the chosen action and then closes the menu, while
 * OnOpenMenu and OnCloseMenu show and hide the background sprite.
 */
using UnityEngine;

public class ClubMainActiveButtonUI : UIBase
{
    enum BtnType
    {
        DailyCheck = 0,
        Mission,
        Donate,

        DailyInfo,
        /// <summary>
        /// Max equals DailyInfo, which is 3, and serves as the slot count. DailyInfo never gets a
        /// slot of its own; it only replaces DailyCheck in slot 0.
        /// </summary>
        Max = DailyInfo
    }

    [SerializeField]
    Unit.MenuListUI     unit_MenuList;
    [SerializeField]
    UISprite            sprite_BG;

    public override void Init()
    {
        if ( null != sprite_BG )
        {
            UIUtil.SetActive( sprite_BG, false ); 
        }
    }

    public void Apply()
    {
        if ( null == unit_MenuList )
        {
            return;
        }

        // The count must be set and applied before Setting runs, because GetButtonComponent and
        // SettingRedBean refuse any index at or above count.
        unit_MenuList.count = (int)BtnType.Max;
        unit_MenuList.Apply();

        // 출석 보상.
        // 클럽 미션.
        // 클럽 기부.
        Setting(0, BtnType.DailyCheck, 970102);
        Setting(1, BtnType.Mission, 970104);
        Setting(2, BtnType.Donate, 970105);
        
        // 출석 정보.
        if (Singleton<ClubManager>.Inst.dailyCheck.isCheck)
        {
            // Rebinding slot 0 also resets its notice marks, and DailyInfo maps to no notice type.
            Setting(0, BtnType.DailyInfo, 970103);
        }
    }

    void Setting(int index, BtnType btnType, int stringID )
    {
        UIButtonEx unit = GetButtonComponent( index );
        if (null == unit)
        {
            return; 
        }

        // The button reports the enum value as an int, which OnAction casts back to BtnType.
        UIActionButton.Active( unit, (int)btnType, OnAction, Manage.Utility.GetString(stringID), null ); 
        SettingRedBean(index, btnType); 
    }

    /// <summary>
    /// The attendance check and mission slots get a notice mark type, and the mission slot also
    /// gets the club weekly mission mark. Every other case sets None, so a rebound slot loses its
    /// old mark.
    /// </summary>
    void SettingRedBean(int index, BtnType btnType)
    {
        if ( null == unit_MenuList )
        {
            return; 
        }

        // Guards against an empty menu or an index past the count.
        if ( unit_MenuList.count <= 0 || unit_MenuList.count <= index )
        {
            return; 
        }

        GameObject go = unit_MenuList.Get( index ); 
        if ( null == go )
        {
            return; 
        }

        NoticeMarkUI noticeUI = go.GetComponentInChildren<NoticeMarkUI>(); 
        if ( null != noticeUI )
        {
            var type = NoticeType.None;
            switch (btnType)
            {
                case BtnType.DailyCheck:
                    {
                        type = NoticeType.ClubAttendance;
                        break;
                    }

                case BtnType.Mission:
                    {
                        type = NoticeType.ClubDailyMission;
                    }
                    break;

                default:
                    type = NoticeType.None;
                    break;
            }   

            noticeUI.SetType(type); 
        }

        // Club UI.
        ClubNoticeMarkUI clubNotiUI = go.GetComponentInChildren<ClubNoticeMarkUI>(); 
        if ( null != clubNotiUI )
        {
            ClubNoticeType type = ClubNoticeType.None;
            switch (btnType)
            {
                case BtnType.Mission:
                    {
                        type = ClubNoticeType.ClubWeeklyMission; 
                    }
                    break;

                default:
                    type = ClubNoticeType.None;
                    break;
            } 

            clubNotiUI.SetType(type); 
        }
    }

    UIButtonEx GetButtonComponent( int index )
    {
        if ( null == unit_MenuList )
        {
            return null;
        }

        if ( unit_MenuList.count <= 0 || unit_MenuList.count <= index )
        {
            return null; 
        }

        return unit_MenuList.Get<UIButtonEx>( index ); 
    }

    // Index : 출석체크, 독려보기, 미션, 기부
    void OnAction( int type )
    {
        switch( (BtnType)type )
        {
            case BtnType.DailyCheck:    // 출석체크
                {
                    ClubInterface.OnDailyCheckRecv(); 
                }
                break;
            case BtnType.DailyInfo:     // 독려 보기
                {
                    ClubInterface.OnDailyCheckInfo();
                }
                break;
            case BtnType.Mission:       // 미션
                {
                    AppMove.Action( 300, 5 );   
                }
                break;
 
            case BtnType.Donate:        // 기부
                {
                    ClubDonateBoxUI.Open(); 
                }
                break; 
        }

        if ( null != unit_MenuList )
        {
            unit_MenuList.OnCloseMenu(); 
        }
    }

    public void OnOpenMenu()
    {
        if ( null != sprite_BG )
        {
            UIUtil.SetActive( sprite_BG, true ); 
        }
    }

    public void OnCloseMenu()
    {
        if ( null != sprite_BG )
        {
            UIUtil.SetActive( sprite_BG, false ); 
        }
    }
}
