/*
 * Sets up three action buttons and sends their presses to club screens through ClubInterface.
 */
using UnityEngine;

public class ClubMainButtonUI : UIBase
{
    private enum Button
    {
        /// <summary>
        /// Each value is both the index into uiButtons and the type passed back to OnAction.
        /// </summary>
        TopRank     = 0,
        Record      = 1,
        LiveTalk    = 2
    }

    [SerializeField]
    private UIButtonEx[] uiButtons;

    public void Apply()
    {
        Setting((int)Button.TopRank, Button.TopRank, 970007);
        Setting((int)Button.Record, Button.Record, 970613);
        Setting((int)Button.LiveTalk, Button.LiveTalk, 970108);
    }

    private void Setting(int index, Button btnType, int stringID)
    {
        // If the array is missing or too short for the index, that button is skipped without
        // error.
        if (uiButtons == null || uiButtons.Length <= index || uiButtons.Length <= 0) return;

        UIActionButton.Active(
            uiButtons[index]
            , (int)btnType
            , OnAction
            , Manage.Utility.GetString(stringID));
    }

    private void OnAction(int type)
    {
        // Values outside the enum match no case and do nothing.
        switch ((Button)type)
        {
            case Button.TopRank:
                ClubInterface.OnOpenTopClubRank();
                break;
            case Button.Record:
                ClubInterface.OnOpenClubOccupyHistoryBox();
                break;
            case Button.LiveTalk:
                ClubInterface.OnOpenLiveTalk();
                break;
        }
    }

    public void OnOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }
}
