/*
 * Shows a paged pitching-guide popup in local manual games where automatic pitch release is off.
 * OnEnter for ThrowWait decides whether to show it, using the season level's display flag and a
 * cap on how many times it has appeared. It prepares the page there while keeping the panel
 * hidden. OnEnter for PitchAndSteal then shows it and counts one more display in GameSetting.
 * Pages come from TutorialPitchingGuideTBL, and each page drives its text, pitch effect, pitch
 * sprite and a dimmed pagination dot from a pool. The player can turn the guide off with a choice
 * saved in PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using Match;
using Unit;

public class GameFailTutorialUI : UIBase, IGameStateUI
{
    [SerializeField]
    private UIScrollView uiScrollView;
    [SerializeField]
    private UIGrid uiGrid;

    [SerializeField]
    private UIButtonEx button_Ok;
    [SerializeField]
    private UIButton button_Left;
    [SerializeField]
    private UIButton button_Right;

    [SerializeField]
    private UILabel label_CurPage;
    [SerializeField]
    private UILabel label_MaxPage;
    [SerializeField]
    private UILabel label_Text;
    [SerializeField]
    private UILabel Label_NextActiveDesc;

    [SerializeField]
    private UILabel label_Title;
    [SerializeField]
    private UILabel label_Notice;

    [SerializeField]
    private UISprite[] sprite_Page;
    [SerializeField]
    private UISprite sprite_Disable;


    [SerializeField]
    private UISprite[] sprite_Pitch;
    [SerializeField]
    private GameObject[] eff_Pitching;

    /// <summary>
    /// Pool of pagination-dot objects, created once in Init with room for maxPage dots.
    /// </summary>
    private GameObjectPool goPool = null;

	/// <summary>
	/// Taken from the season level in Init. Without season mode info they stay false and 0, and
	/// ThrowWait then never sets isShow.
	/// </summary>
	private bool isDisplay;
	private int displayCount;

    private GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }

    private DataManager dataMgr
    {
        get { return Match.Instance.dataMgr; }
    }

    private bool isShow { get; set; }
    private bool isInit { get; set; }

    private int curPage { get; set; }
    private int prePage { get; set; }
    private int maxPage { get; set; }

    /// <summary>
    /// Stored under a PlayerPrefs key and defaults to 1, so the guide is enabled until the player
    /// turns it off.
    /// </summary>
    private int pitchingGuideNo
    {
        get { return PlayerPrefs.GetInt("InGame_PitchingGuide", 1); }
        set { PlayerPrefs.SetInt("InGame_PitchingGuide", value); }
    }

    public bool isPitchingGuide
    {
        get { return pitchingGuideNo > 0 ? true : false; }
        private set { pitchingGuideNo = value == true ? 1 : 0; }
    }
	
    /// <summary>
    /// Runs once; later calls return at once because of isInit.
    /// </summary>
    public override void Init()
    {
        if (isInit)
            return;

        base.Init();
        SetStaticUI();

        curPage = 1;
        prePage = 0;
        maxPage = TutorialPitchingGuideTBL.GetMaxCount();
        // Replaces any serialized dot array with one sized to the table's page count; InitPool
        // fills it.
        sprite_Page = new UISprite[maxPage];

        if (null == goPool)
            goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc("GamePlay/Item/PageUI")), maxPage);
        InitPool();

		SeasonModeInfo seasonModeInfo = dataMgr.GetGameModeInfo<SeasonModeInfo>();		
		if(null != seasonModeInfo)
		{
			SeasonPitchingGuideData data = SeasonPitchingGuideTBL.GetData(seasonModeInfo.seasonLevel);
			isDisplay = data.isDisplay;
			displayCount = data.displayCount;
		}

        isInit = true;
    }

    /// <summary>
    /// Puts the page back to 1. Because prePage is 0, the next SetPage redraws instead of returning
    /// early.
    /// </summary>
    public void Refresh()
    {
        curPage = 1;
        prePage = 0;
    }

    private void SetStaticUI()
    {
        UIUtil.SetLabel(label_Title, 910346);
        UIUtil.SetLabel(label_Notice, 910347);
        UIUtil.SetLabel(Label_NextActiveDesc, 910365);

        if (button_Ok != null)
            UIUtil.SetLabel(button_Ok.gameObject, "Label_Ok", 911154);
    }

    /// <summary>
    /// Clears the old dots under the grid, then adds one pooled dot per page and records its sprite
    /// at the same index before repositioning the grid.
    /// </summary>
    private void InitPool()
    {
        ClearPool();

        if (null != goPool)
        {
            for (int i = 0; i < maxPage; i++)
            {
                GameObject objCard = goPool.AddChild(uiGrid.gameObject);
                if (null != objCard)
                {
                    UISprite spriteCard = objCard.GetComponent<UISprite>();
                    if (null != spriteCard)
                    {
                        sprite_Page[i] = spriteCard;
                    }
                }
            }
            uiGrid.Reposition();
        }
    }
    private void ClearPool()
    {
        if (goPool.Remove(uiGrid.gameObject))
            uiGrid.repositionNow = true;

        for (int i = 0; i < maxPage; i++)
        {
            sprite_Page[i] = null;
        }
    }


    public void Apply()
    {
        if (!isInit)
            Init();

        SetPage();

        UIUtil.SetColor(sprite_Disable, isPitchingGuide ? CustomColor.Color_09 : CustomColor.Color_20);
    }

    /// <summary>
    /// Page buttons clamp to the range 1..maxPage. At an end the click only calls SetPage, which
    /// returns because the page has not changed.
    /// </summary>
    public void OnClickLeft()
    {
        if (curPage > 1)
            curPage -= 1;

        SetPage();
    }
    public void OnClickRight()
    {
        if (curPage < maxPage)
            curPage += 1;

        SetPage();
    }

    /// <summary>
    /// Resets to the first page so the next display starts there, then hides the popup.
    /// </summary>
    public void OnClickOk()
    {
        Refresh();

        if (isActive)		
			SetActive(false);
    }

    /// <summary>
    /// Flips the saved preference and recolors the toggle: Color_09 when the guide is on, Color_20
    /// when off.
    /// </summary>
    public void OnClickDisable()
    {
        isPitchingGuide = !isPitchingGuide;

        UIUtil.SetColor(sprite_Disable, isPitchingGuide ? CustomColor.Color_09 : CustomColor.Color_20);        
    }

    private void SetPage()
    {
        // Skips redrawing when the page has not changed. SetActive sets prePage to 0 on hide to
        // force a full redraw the next time it is shown.
        if (curPage == prePage)
            return;

        //curPage 는 1부터 시작함.
        TutorialPitchingGuideData data = TutorialPitchingGuideTBL.GetData(curPage);
        prePage = curPage;

        if (data != null)
        {
            UIUtil.SetLabel(label_Text, data.stringID);
            ActiveEffect(data.tutorialType);
            ActivePitchSprite(data.tutorialType);
        }

		BoxCollider col = label_Text.GetComponent<BoxCollider>();
		// Resizes the text's box collider to the label so its touch area follows the new text.
		col.size = label_Text.localSize;

        UIUtil.SetLabel(label_CurPage, curPage.ToString());
        UIUtil.SetLabel(label_MaxPage, maxPage.ToString());

        for (int i = 0; i < maxPage; i++)
        {
            if (sprite_Page[i] != null)
            {
                // Highlights the dot for the current page. On page 2 of 4 the dots at indexes 0 to
                // 3 get alphas 0.5, 1, 0.5, 0.5.
                sprite_Page[i].alpha = (curPage - 1 == i) ? 1.0f : 0.5f;
            }
        }


        uiScrollView.ResetPosition();
    }


    /// <summary>
    /// Enables only the effect whose index equals the tutorial type's integer value. A value
    /// outside the array hides them all; ActivePitchSprite does the same for the sprites.
    /// </summary>
    private void ActiveEffect(TutorialType type)
    {
        bool isActive = false;

        for (int i = 0; i < eff_Pitching.Length; i++)
        {
            isActive = false;

            if (i == (int)type)
                isActive = true;

            UIUtil.SetActive(eff_Pitching[i], isActive);
        }

    }

    private void ActivePitchSprite(TutorialType type)
    {
        bool isActive = false;

        for (int i = 0; i < sprite_Pitch.Length; i++)
        {
            isActive = false;

            if (i == (int)type)
                isActive = true;

            UIUtil.SetActive(sprite_Pitch[i], isActive);
        }
    }


    #region IGameStateUI implementation
    public void OnEnter(StateType state)
    {
        SetActive(state);

        switch (state)
        {
            case StateType.PitchAndSteal:
                if (isShow && isPitchingGuide)
                {
                    // Counts one display each time the guide is actually shown with the guide
                    // enabled, then clears isShow so it is counted once.
                    GameSetting.UpdateSetting(SettingType.FailTutorialCount, GameSetting.failTutorialCount + 1);
                    isShow = false;
                }
				break;
			case StateType.ThrowWait:
				isShow = false;
				// Once the count reaches displayCount the guide stops appearing. For example, a
				// displayCount of 3 allows three displays.
				if(displayCount <= GameSetting.failTutorialCount)
					break;				
				if(!isDisplay)
					break;
				
				if (gameMgr.isLocalGame && gameMgr.isManualGame)
				{
					if (gameMgr.gameInfo.pitchRelease != YNPickType.Yes)
					{
						isShow = true;
					}
				}
				
				// Here the panel is already hidden by SetActive, so Apply only prepares the page;
				// it becomes visible on PitchAndSteal.
				if (isShow)
					Apply();
				
				break;
        }
    }

    public void OnUpdate(StateType state) { }

    public void OnExit(StateType state) { }

    public void SetActive(StateType state)
    {
        bool isActive = false;
        switch (state)
        {
            case StateType.PitchAndSteal:
                // Visible only in PitchAndSteal, and only when the guide is enabled and ThrowWait
                // marked it to show.
                if (!isPitchingGuide)
                    isActive = false;
                else
                    isActive = isShow;
                break;
        }

        SetActive(isActive);

        if (!isActive)
        {
            prePage = 0;
        }
        else
        {
            Apply();
        }
    }
    #endregion
}
