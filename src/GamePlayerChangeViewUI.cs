using UnityEngine;

/// <summary>
/// 게임의 대타, 대주자 뷰 화면
/// </summary>
public class GamePlayerChangeViewUI : UIBase, Match.IGameStateUI {



    #region 공개 클래스



    /// <summary>
    /// 팀별 정보
    /// </summary>
    [System.Serializable]
    public class ViewTeam {

        /// <summary>
        /// 전체 오브젝트
        /// </summary>
        public UIWidget     widget_Object;



        /// <summary>
        /// 팀 정보
        /// </summary>
        public Unit.TeamInfoUI unit_TeamInfo;



        /// <summary>
        /// 교체 정보 그리드
        /// </summary>
        public UIGrid       grid_Object;



        /// <summary>
        /// 타이틀 라벨 
        /// </summary>
        public UILabel      label_Title;



        /// <summary>
        /// 리스트 길이 조정하는 patch
        /// </summary>
        public UIWidget     widget_Rect;

        /// <summary>
        /// 상단의 고정 높이 값
        /// </summary>
        public float        topHeight;

        /// <summary>
        /// 아이템 하나의 높이
        /// </summary>
        public float        itemHeight;



        /// <summary>
        /// 교체 정보 아이템들
        /// </summary>
        public GamePlayerChangeViewItem[] item_ViewItem = new GamePlayerChangeViewItem[5];



        /// <summary>
        /// 데이터를 표시한다.
        /// </summary>
        public void Apply(Match.Team team)
        {
            if(team == null)
                return;

            if(unit_TeamInfo != null)
            {
                unit_TeamInfo.Apply(team.teamInfo);
            }

            // The count is capped at the number of item slots, so with five slots any entries past
            // the fifth are dropped from the display.
            int count = Mathf.Min(team.changeList.Count, item_ViewItem.Length);

            for(int i = 0; i < item_ViewItem.Length; ++i)
            {
                if(item_ViewItem[i] != null)
                {
                    // Slots beyond the count are hidden so that rows from an earlier, longer list
                    // do not linger.
                    if(count <= i)
                        item_ViewItem[i].SetActive(false);
                    else
                    {
                        item_ViewItem[i].SetActive(true);

                        item_ViewItem[i].Apply(team.changeList[i]);
                    }
                }
            }

            // 그리드 재정렬
            if(grid_Object != null)
                grid_Object.Reposition();

            // 그리드 길이 조정
            if(widget_Rect != null)
                widget_Rect.height = CalcHeight(count);
        }

        /// <summary>
        /// 활성화 시킨다.
        /// </summary>
        public void SetActive(bool bActive)
        {
            if(widget_Object != null)
                UIUtil.SetActive(widget_Object, bActive);
        }

        /// <summary>
        /// 위치를 새로 계산한다.
        /// </summary>
        public void RefreshPosition()
        {
            if(widget_Object != null)
            {
                // The widget is marked changed before its anchors update, so the new height from
                // Apply is taken into account.
                widget_Object.MarkAsChanged();
                widget_Object.UpdateAnchors();
            }
        }

        public void SetTitle(bool bOffence)
        {
            if(label_Title != null)
            {
                UIUtil.SetLabel(label_Title, bOffence ? 910045 : 910044);
            }
        }

        /// <summary>
        /// 패치를 위해 높이를 계산한다.
        /// </summary>
        private int CalcHeight(int count)
        {
            return Mathf.RoundToInt(topHeight + itemHeight * count);
        }
    }



    #endregion



    #region 프로퍼티



    //온라인 게임매니져
    private Match.GameManager   gameMgr
    {
        get
        {
            return Match.Instance.gameMgr;
        }
    }

    /// <summary>
    /// 공격팀
    /// </summary>
    private Match.Team  offenceTeam
    {
        get
        {
            return gameMgr.attackTeam;
        }
    }

    /// <summary>
    /// 수비팀
    /// </summary>
    private Match.Team  defenceTeam
    {
        get
        {
            return gameMgr.defenseTeam;
        }
    }



    #endregion



    #region 변수



    /// <summary>
    /// 수비팀 정보
    /// </summary>
    [SerializeField]
    private ViewTeam    topTeam;

    /// <summary>
    /// 공격팀 정보
    /// </summary>
    [SerializeField]
    private ViewTeam    botTeam;

    /// <summary>
    /// 텍스트들
    /// </summary>
    [SerializeField]
    private Unit.StringUIs unit_Strings;



    #endregion



    #region 함수



    /// <summary>
    /// UI를 초기화 한다.
    /// </summary>
    public override void Init()
    {
        base.Init();

        // 문자열 초기화
        Unit.StringUIs.SetLabel(unit_Strings, 0, 910017);
        Unit.StringUIs.SetLabel(unit_Strings, 1, 910017);
        Unit.StringUIs.SetLabel(unit_Strings, 2, 910016);
        Unit.StringUIs.SetLabel(unit_Strings, 3, 910016);
    }

    /// <summary>
    /// 정보를 UI에 갱신 한다.
    /// </summary>
    public void Apply()
    {
        // When the defense has changes, it takes the top panel and the offense, if it has changes
        // too, takes the bottom one. Otherwise the offense takes the top panel and the bottom
        // panel is hidden.
        if(defenceTeam.changeList != null && defenceTeam.changeList.Count > 0)
        {
            if(topTeam != null)
            {
                topTeam.Apply(defenceTeam);

                topTeam.SetTitle(false);
            }

            if(offenceTeam.changeList != null && offenceTeam.changeList.Count > 0)
            {
                if(botTeam != null)
                {
                    // The bottom panel is shown before its anchors refresh, so they are computed
                    // on a visible widget.
                    botTeam.SetActive(true);

                    botTeam.Apply(offenceTeam);
                    botTeam.RefreshPosition();

                    botTeam.SetTitle(true);
                    topTeam.SetTitle(false);
                }
            }
            else
            {
                if(botTeam != null)
                {
                    botTeam.SetActive(false);
                }
            }
        }
        else
        {
            if(topTeam != null)
            {
                // This branch runs even when the offense has no changes. The top panel then shows
                // the offense with every item slot hidden.
                topTeam.Apply(offenceTeam);

                topTeam.SetTitle(true);
            }

            if(botTeam != null)
            {
                botTeam.SetActive(false);
            }
        }
    }



    #endregion



    #region 인터페이스



    /// <summary>
    /// 해당상태 진입 시 인터페이스
    /// </summary>
    /// <param name="state"> 진입하는 상태 </param>
    public void OnEnter(Match.StateType state)
    {
        // 상태에 대한 활성화 여부를 판별한다.
        SetActive(state);

        if(!isActive)
            return;

        // 최신 정보 갱신
        Apply();
    }

    /// <summary>
    /// 해당상태 유지 시 인터페이스
    /// </summary>
    /// <param name="state"> 지속되고 있는 상태 </param>
    public void OnUpdate(Match.StateType state)
    {
    }

    /// <summary>
    /// 해당상태 종료 시 인터페이스
    /// </summary>
    /// <param name="state"> 종료되는 상태 </param>
    public void OnExit(Match.StateType state)
    {
    }

    /// <summary>
    /// 메뉴 활성화에 대한 설정
    /// </summary>
    /// <param name="state"> 게임상태 </param>
    public void SetActive(Match.StateType state)
    {
        bool bActive = false;

        switch(state)
        {
            case Match.StateType.ChangePlayer:
                bActive = true;
                break;
        }

        SetActive(bActive);
    }



    #endregion
}
