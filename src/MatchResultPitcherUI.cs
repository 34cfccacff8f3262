/*
 * Shows the win, save, lose and hold pitchers of a finished match in four identical slot widgets.
 * Apply gathers hold pitcher IDs from both team records, ordered by isHome, and hands them to the
 * slots along with the win, save and lose UIDs from the game result. Each slot looks its player up
 * in PlayerTBL and shows the name, year text and year icon. When no player is found, it shows a
 * dash, the alternate background color and a hidden year.
 */
using UnityEngine;
using System.Collections.Generic;

public class MatchResultPitcherUI : UIBase
{       
    [System.Serializable]
    public class PitcherInfoUI
    {
        public UILabel label_Name;
        public UILabel label_Year;
        public UISprite sprite_Year;
        public UISprite sprite_BG; 

        public void Apply(int playerID)
        {
            // An ID of zero or below skips the table lookup and goes straight to the empty
            // display. A positive ID that is missing from the table ends up there too.
            PlayerData pitcher_info = (0 < playerID) ? PlayerTBL.GetData(playerID) : null;

            if (null != pitcher_info)
            {
                SetBG(true);
                SetActiveYear(true);
                SetPitchInfo(pitcher_info);
            }
            else
            {
                SetBG(false);
                SetActiveYear(false);
                UIUtil.SetLabel(label_Name, "       -");
            }
        }

        public void Apply(List<int> playerIDs)
        {
            // Only the first hold pitcher is named, and demotion counts the rest. For IDs {12, 40,
            // 7}, player 12 is shown with demotion 2, which SetPitchInfo folds into the name
            // label.
            int demotion = 0;
            PlayerData pitcher_info = null;
            if (null != playerIDs
            &&  0 < playerIDs.Count)
            {
                pitcher_info = PlayerTBL.GetData(playerIDs[0]);
                demotion = playerIDs.Count - 1;
            }

            if (null != pitcher_info)
            {
                SetBG(true);
                SetActiveYear(true);
                if (0 < demotion)
                {
                    SetPitchInfo(pitcher_info,demotion);
                }
                else
                {
                    SetPitchInfo(pitcher_info);
                }
            }
            else
            {
                SetBG(false);
                SetActiveYear(false);
                UIUtil.SetLabel(label_Name, "       -");
            }
        }

        private void SetActiveYear(bool isActive)
        {
            UIUtil.SetActive(label_Year,  isActive);
            UIUtil.SetActive(sprite_Year, isActive);
        }

        /// <summary>
        /// When count is above zero, the name and count are run through format string 910908.
        /// Otherwise the plain name is shown.
        /// </summary>
        private void SetPitchInfo(PlayerData player,int count = 0)
        {          
            if (0 < count)
            {
                UIUtil.SetLabel(label_Name, Manage.Utility.GetStringFormat(910908, player.name, count));
            }
            else
            {
                UIUtil.SetLabel(label_Name, player.name);
            }

            UIUtil.SetLabel(label_Year,   Card.Utility.GetYearText(player));      
            Card.Utility.SetCardIcon(sprite_Year, Card.Utility.GetYearIcon(player, UnitEnum.Size.Large));
        }

        private void SetBG(bool isVaild)
        {
            if (null != sprite_BG)
            {
                // Color_07 marks a found player and Color_06 the empty state.
                sprite_BG.color = (!isVaild) ? CustomColor.Color_06 : CustomColor.Color_07;
            }
        }
    }

    [SerializeField] private Unit.StringUIs stringUIS;
   
    [SerializeField] private PitcherInfoUI uiWinInfo;

    [SerializeField] private PitcherInfoUI uiHoldInfo;

    [SerializeField] private PitcherInfoUI uiSaveInfo;

    [SerializeField] private PitcherInfoUI uiLoseInfo;

    public override void Init()
    {
        base.Init();

        // Fills the four header slots, indices 0 to 3, from fixed string table IDs.
        Unit.StringUIs.SetLabel(stringUIS, 0, 900121);
        Unit.StringUIs.SetLabel(stringUIS, 1, 900147);
        Unit.StringUIs.SetLabel(stringUIS, 2, 900124);
        Unit.StringUIs.SetLabel(stringUIS, 3, 912056);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(Match.GameResult result, bool isHome)
    {
        // Win, save and lose come straight from the result, but the hold list is gathered from
        // both teams. So the hold slot may name a pitcher of either side.
        List<int> ids = GetListHold(result, isHome);

        SetPitchersRecord(result.winPitcherUID,
            result.savePitcherUID,
            result.losePitcherUID,
            ids);
    }

    private void SetPitchersRecord(int winID,int saveID,int loseID,int holdID)
    {
        uiWinInfo.Apply(winID);
        uiSaveInfo.Apply(saveID);
        uiLoseInfo.Apply(loseID);
        
        uiHoldInfo.Apply(holdID);
    }

    private void SetPitchersRecord(int winID, int saveID, int loseID, List<int> holdIDs)
    {
        uiWinInfo.Apply(winID);
        uiSaveInfo.Apply(saveID);
        uiLoseInfo.Apply(loseID);

        uiHoldInfo.Apply(holdIDs);
    }          

    private List<int> GetListHold(Match.GameResult result, bool isHome)
    {      
        List<int> pitchers = new List<int>();

        // Both records are given the same list in turn, with the isHome side first. Whatever that
        // side adds comes ahead of the other team's entries, and the first entry is the hold
        // pitcher that gets named.
        if (isHome)
        {
            result.homeTeamRecord.GatherHoldPitcherIDs(ref pitchers);
            result.awayTeamRecord.GatherHoldPitcherIDs(ref pitchers);
        }
        else
        {
            result.awayTeamRecord.GatherHoldPitcherIDs(ref pitchers);
            result.homeTeamRecord.GatherHoldPitcherIDs(ref pitchers);
        }

        return pitchers;
    }
}
