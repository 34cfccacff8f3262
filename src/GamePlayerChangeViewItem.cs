using UnityEngine;

/// <summary>
/// 선수 교체 정보 아이템
/// </summary>
public class GamePlayerChangeViewItem : UIBase {



    #region 공개 클래스



    /// <summary>
    /// 포지션 변경 표시
    /// </summary>
    [System.Serializable]
    public class PosChange {

        /// <summary>
        /// 전체 오브젝트
        /// </summary>
        public GameObject   gameObject;

        /// <summary>
        /// 나가는 선수의 포지션 라벨
        /// </summary>
        public UILabel      label_OutPos;

        /// <summary>
        /// 들어오는 선수의 포지션 라벨
        /// </summary>
        public UILabel      label_InPos;



        /// <summary>
        /// 포지션 정보를 표시한다.
        /// </summary>
        public void Apply(PlayerPosition outPos, PlayerPosition inPos)
        {
            if(label_OutPos != null)
                UIUtil.SetLabel(label_OutPos, Manage.Utility.GetPositionNameENG(outPos));

            if(label_InPos != null)
                UIUtil.SetLabel(label_InPos, Manage.Utility.GetPositionNameENG(inPos));
        }

        /// <summary>
        /// 활성화 시킨다.
        /// </summary>
        public void SetActive(bool bActive)
        {
            if(gameObject != null)
                UIUtil.SetActive(gameObject, bActive);
        }
    }

    /// <summary>
    /// 대주자 표시
    /// </summary>
    [System.Serializable]
    public class RunnerChange {

        /// <summary>
        /// 전체 오브젝트
        /// </summary>
        public GameObject   gameObject;

        /// <summary>
        /// 1루, 2루, 3루 주자 토글
        /// </summary>
        public UIToggle[]   toggle_Runners;



        /// <summary>
        /// 활성화 되어 있는 지의 여부
        /// </summary>
        public bool isActive
        {
            get
            {
                // This reports activeSelf only, so it can be true while a parent object is hidden.
                return gameObject != null && gameObject.activeSelf;
            }
        }



        /// <summary>
        /// 주자 위치를 표시한다.
        /// </summary>
        public void Apply(E_PLAYER_POSITION pos)
        {
            // Every toggle is cleared first so that at most one base stays lit. The three bases
            // map to indices 0 to 2, so the array needs at least three entries.
            for(int i = 0; i < toggle_Runners.Length; ++i)
            {
                toggle_Runners[i].value = false;
            }

            switch(pos)
            {
                case E_PLAYER_POSITION.ePP_RUNNER_1B:
                    // Set is called with its second argument true, as given here.
                    toggle_Runners[0].Set(true, true);
                    break;
                case E_PLAYER_POSITION.ePP_RUNNER_2B:
                    toggle_Runners[1].Set(true, true);
                    break;
                case E_PLAYER_POSITION.ePP_RUNNER_3B:
                    toggle_Runners[2].Set(true, true);
                    break;
            }
        }

        /// <summary>
        /// 활성화 시킨다.
        /// </summary>
        public void SetActive(bool bActive)
        {
            if(gameObject != null)
                UIUtil.SetActive(gameObject, bActive);
        }
    }



    #endregion



    #region 변수



    /// <summary>
    /// 나가는 선수 정보
    /// </summary>
    [SerializeField]
    private Unit.PlayerBaseUI   unit_OutPlayer;

    /// <summary>
    /// 들어오는 선수 정보
    /// </summary>
    [SerializeField]
    private Unit.PlayerBaseUI   unit_InPlayer;

    /// <summary>
    /// 나가는 선수 배경
    /// </summary>
    [SerializeField]
    private UISprite            sprite_OutBG;

    /// <summary>
    /// 포지션 라벨
    /// </summary>
    [SerializeField]
    private UILabel             label_Position;

    /// <summary>
    /// 포지션 변경 표시
    /// </summary>
    [SerializeField]
    private PosChange           item_PosChange;

    /// <summary>
    /// 대주자 표시
    /// </summary>
    [SerializeField]
    private RunnerChange        item_Runners;



    #endregion



    #region 함수



    /// <summary>
    /// 교체 정보를 표시한다.
    /// </summary>
    public void Apply(Match.ChangeViewData viewData)
    {
        if(viewData == null)
        {
            SetActive(false);
            return;
        }

        // The row is shown before its content is filled; a null entry hides the row instead.
        SetActive(true);

        if(unit_OutPlayer != null)
            unit_OutPlayer.Apply(viewData.outPlayer.playerBase);

        if(unit_InPlayer != null)
            unit_InPlayer.Apply(viewData.inPlayer.playerBase);

        // A change type other than these two leaves the sub-views as they were from the previous
        // use of this row.
        switch(viewData.changeType)
        {
            case Match.ChangeViewData.ChangeType.PlayerChange:
                ApplyPlayerChange(viewData);
                break;
            case Match.ChangeViewData.ChangeType.PositionChange:
                ApplyPositionChange(viewData);
                break;
        }
    }

    /// <summary>
    /// 포지션 변경 정보를 표시한다.
    /// </summary>
    private void ApplyPositionChange(Match.ChangeViewData viewData)
    {
        if(item_PosChange != null)
        {
            item_PosChange.SetActive(true);
            item_PosChange.Apply(viewData.outPlayer.position, viewData.inPlayer.position);
        }

        if(label_Position != null)
            UIUtil.SetActive(label_Position, false);

        if(item_Runners != null)
            item_Runners.SetActive(false);

        if(sprite_OutBG != null)
            UIUtil.SetColor(sprite_OutBG, new UIColor(34, 93, 132));
    }

    /// <summary>
    /// 선수 교체 정보를 표시한다.
    /// </summary>
    private void ApplyPlayerChange(Match.ChangeViewData viewData)
    {
        // 대주자일 때
        if(viewData.outPlayer.isRunner)
        {
            ApplyRunners(viewData);
            return;
        }

        if(label_Position != null)
        {
            UIUtil.SetActive(label_Position, true);

            string positionName = Manage.Utility.GetPositionNameENG(viewData.inPlayer.position);

            // Batter and pitcher roles replace the position name with their own strings, and the
            // batter check runs first.
            if(viewData.inPlayer.isBatter)
                positionName = Manage.Utility.GetString(910070);
            else if(viewData.inPlayer.isPitcher)
                positionName = Manage.Utility.GetString(910071);

            UIUtil.SetLabel(label_Position, positionName);
        }

        if(item_PosChange != null)
            item_PosChange.SetActive(false);

        if(item_Runners != null)
            item_Runners.SetActive(false);

        if(sprite_OutBG != null)
            UIUtil.SetColor(sprite_OutBG, new UIColor(72, 50, 50));
    }

    /// <summary>
    /// 대주자 정보를 표시한다.
    /// </summary>
    private void ApplyRunners(Match.ChangeViewData viewData)
    {
        if(item_PosChange != null)
            item_PosChange.SetActive(false);

        if(label_Position != null)
            UIUtil.SetActive(label_Position, false);

        if(item_Runners != null)
        {
            item_Runners.SetActive(true);
            // The runner's base comes from the incoming player's role, not from a position.
            item_Runners.Apply(viewData.inPlayer.playerRole);
        }

        if(sprite_OutBG != null)
            UIUtil.SetColor(sprite_OutBG, new UIColor(72, 50, 50));
    }



    #endregion
}
