/// <summary>
/// One row in a team deck list. It shows a deck name, colors itself by whether the deck is the
/// roster's current one, and has an apply button that appears when the row is picked. Apply with
/// null data turns the row into an empty placeholder. Clicking the row reports its deck through
/// onClickTeamDeck, and the apply button reports it through onTeamDeckApply, but only when the row
/// holds a deck.
/// </summary>
public class TeamDeckListItem : UIBase
{
    [UnityEngine.SerializeField]
    private UILabel label_DeckName;

    [UnityEngine.SerializeField]
    private UISprite sprite_DeckBG;

    [UnityEngine.SerializeField]
    private UIButton button_DeckApply;

    public dgOnClickTeamDeck onClickTeamDeck;
    public dgOnClickTeamDeck onTeamDeckApply;

    public TeamDeckData tdData { get; private set; }

    /// <summary>
    /// Selection is stored as nothing more than the apply button's active state.
    /// </summary>
    public bool isSelected
    {
        get { return this.button_DeckApply.gameObject.activeSelf; }
    }

    #region Init, Release...

    /// <summary>
    /// Reset runs before the data is set, so a freshly initialized or reused row starts as a
    /// placeholder with its button hidden.
    /// </summary>
    public override void Init()
    {
        base.Init();

        Reset();

        SetStaticUI();
    }

    private void Reset()
    {
        SetDeckName(null);
        SetDeckColor(0, null);
        SetSelected(false);
    }

    private void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "Label_ButtonApply", 925404);
    }

    #endregion Init, Release...

    private void SetDeckName(TeamDeckData data)
    {
        string deckName = Manage.Utility.GetString(925424);

        if (data != null)
        {
            deckName = string.Format(Manage.Utility.GetString(925410), Manage.Utility.GetString(data.stringNo), data.deckTerms.count);
        }

        UIUtil.SetLabel(label_DeckName, deckName);
    }

    /// <summary>
    /// The numbers are indexes into the contents color table. A deck matching a positive curID gets
    /// entries 20 and 7, any other deck 10 and 5, and a placeholder 10 and 4; a curID of 0 or less
    /// never counts as current.
    /// </summary>
    private void SetDeckColor(int curID, TeamDeckData data)
    {
        if (data != null)
        {
            if (0 < curID && data.uID == curID)
            {
                UIUtil.SetColor(label_DeckName, ContentsColorTBL.GetColor(20));
                UIUtil.SetColor(sprite_DeckBG, ContentsColorTBL.GetColor(7));
            }
            else
            {
                UIUtil.SetColor(label_DeckName, ContentsColorTBL.GetColor(10));
                UIUtil.SetColor(sprite_DeckBG, ContentsColorTBL.GetColor(5));
            }
        }
        else
        {
            UIUtil.SetColor(label_DeckName, ContentsColorTBL.GetColor(10));
            UIUtil.SetColor(sprite_DeckBG, ContentsColorTBL.GetColor(4));
        }
    }

    #region OnEvent...

    /// <summary>
    /// The data is stored before the early return, so a null call leaves tdData null and click
    /// handlers ignore the row.
    /// </summary>
    public void Apply(int curID, TeamDeckData data)
    {
        this.tdData = data;

        Reset();

        if (data == null)
        {
            return;
        }

        SetDeckName(data);
        SetDeckColor(curID, data);
    }

    public void SetSelected(bool bActive)
    {
        UIUtil.SetActive(button_DeckApply, bActive);
    }

    /// <summary>
    /// Acts as a toggle: the button turns on only when the row holds the given deck and is not
    /// already shown, so picking the same deck twice hides it again. Every other row is turned off.
    /// </summary>
    public void SetSelected(TeamDeckData selData)
    {
        if (selData != null && this.tdData != null && selData.uID == this.tdData.uID)
        {
            if (!isSelected)
            {
                SetSelected(true);
                return;
            }
        }

        SetSelected(false);
    }

    #endregion OnEvnet...


    public void OnClick_TeamDeck()
    {
        // The sound plays even on placeholder rows, before the null check.
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (this.tdData == null)
        {
            return;
        }

        if (onClickTeamDeck != null)
            onClickTeamDeck(this.tdData);
    }

    public void OnClick_Apply()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (this.tdData == null)
        {
            return;
        }

        if (onTeamDeckApply != null)
            onTeamDeckApply(this.tdData);
    }
}
