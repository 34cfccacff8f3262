/// <summary>
/// Shows a summary of the roster's four team decks, one row per group: year, team, player kind and
/// enchant. Init writes each row's group name once, and Apply looks up each group's deck ID,
/// passing the deck, or null when that ID is not valid. The rows in uiDeckInfos are used by
/// position, so the array needs at least four entries in that group order.
/// </summary>
public class TeamDeckInfoUI : UIBase
{
    [System.Serializable]
    public class CurTeamDeckInfoUI
    {
        public UILabel label_DeckDesc;

        public UILabel label_DeckKind;

        #region Apply...

        /// <summary>
        /// The description is reset to "-" first, so a null deck leaves that dash instead of the
        /// previous deck's text.
        /// </summary>
        public void Apply(TeamDeckData tdData)
        {
            Reset();

            if (tdData != null)
            {
                SetTeamDeckDesc(tdData);
            }
        }

        #endregion Apply...

        private void SetTeamDeckDesc(TeamDeckData tdData)
        {
            // The fallback text is replaced whenever a deck is given, by a format filled with the
            // deck's localized name and the count of its deck terms.
            string deckDesc = Manage.Utility.GetString(925424);

            if (tdData != null)
            {
                deckDesc = string.Format(Manage.Utility.GetString(925410), Manage.Utility.GetString(tdData.stringNo), tdData.deckTerms.count);
            }

            UIUtil.SetLabel(label_DeckDesc, deckDesc);
        }

        public void SetTypeName(TeamDeck.GroupType type)
        {
            UIUtil.SetLabel(label_DeckKind, GetTypeName(type));
        }

        /// <summary>
        /// Any group type outside the four listed shows "-".
        /// </summary>
        private string GetTypeName(TeamDeck.GroupType type)
        {
            switch(type)
            {
                case TeamDeck.GroupType.Year:
                    return Manage.Utility.GetString(925406);
                case TeamDeck.GroupType.Team:
                    return Manage.Utility.GetString(925407);
                case TeamDeck.GroupType.PlayerKind:
                    return Manage.Utility.GetString(925408);
                case TeamDeck.GroupType.Enchant:
                    return Manage.Utility.GetString(925409);
            }

            return "-";
        }


        private void Reset()
        {
            UIUtil.SetLabel(label_DeckDesc, "-");
        }
    }

    [UnityEngine.SerializeField]
    private CurTeamDeckInfoUI[] uiDeckInfos;


    public override void Init()
    {
        base.Init();
        
        SetStaticUI();
    }

    /// <summary>
    /// Indexes 0 to 3 are Year, Team, PlayerKind and Enchant, matching the order used in
    /// SetStaticUI.
    /// </summary>
    public void Apply(TeamDeck.IDs teamDeckIDs)
    {
        int idx = 0;
        uiDeckInfos[idx++].Apply((teamDeckIDs.isYearValid) ? TeamDeck.Utility.FindTeamDeck(teamDeckIDs.yearID) : null);
        uiDeckInfos[idx++].Apply((teamDeckIDs.isTeamValid) ? TeamDeck.Utility.FindTeamDeck(teamDeckIDs.teamID) : null);
        uiDeckInfos[idx++].Apply((teamDeckIDs.isKindValid) ? TeamDeck.Utility.FindTeamDeck(teamDeckIDs.kindID) : null);
        uiDeckInfos[idx++].Apply((teamDeckIDs.isEnchantValid) ? TeamDeck.Utility.FindTeamDeck(teamDeckIDs.enchantID) : null);
    }
    
    private void SetStaticUI()
    {
        int idx = 0;
        uiDeckInfos[idx++].SetTypeName(TeamDeck.GroupType.Year);
        uiDeckInfos[idx++].SetTypeName(TeamDeck.GroupType.Team);
        uiDeckInfos[idx++].SetTypeName(TeamDeck.GroupType.PlayerKind);
        uiDeckInfos[idx++].SetTypeName(TeamDeck.GroupType.Enchant);
    }
}
