/*
 * Shows a player's current streak for one record type as a formatted label, and hides itself when
 * there is no streak. Init prepares per-type limits, Apply reads the player's recorder and picks
 * the label text through SetLabel, and OnClick forwards taps to whoever subscribed.
 */
using UnityEngine;

public class StreakRecordUI : UIBase
{
    public delegate void dgOnClick();
    public dgOnClick onClick;

    [SerializeField]
    private UILabel label_Record;

    private bool isActive;
    private int[] limitCount;

    public override void Init()
    {
        isActive = false;

        // The array is sized by StreakRecord.Type.COUNT, so the ten assignments below need COUNT
        // to be at least 10 or Init throws.
        limitCount = new int[(int)StreakRecord.Type.COUNT];
        limitCount[0] = 2;//안타
        limitCount[1] = 3;//홈런
        limitCount[2] = 3;//경기 출루
        limitCount[3] = 3;//경기 홈런
        limitCount[4] = 3;//도루
        limitCount[5] = 3;//타점
        limitCount[6] = 3;//득점
        limitCount[7] = 2;//삼진
        limitCount[8] = 3;//범타
        limitCount[9] = 3;//QS

        base.Init();
    }

    public void Apply(Match.Player player, StreakRecord.Type type)
    {
        // Reset first so a null player or a zero streak leaves the item hidden; for example
        // ongoing 0 hides it, while ongoing 4 shows the label with 4.
        isActive = false;

        if (player != null)
        {
            var record = player.recorder.GetRecord(type);

            if (0 < record.ongoing)
            {
                isActive = true;
                SetLabel(record, type);
            }
        }

        SetActive(isActive);
    }

    private void SetLabel(StreakRecord.Value value, StreakRecord.Type type)
    {
        var nameNO = 0;

        switch (type)
        {
            case StreakRecord.Type.Bat_Hit:
                nameNO = 910355;
                break;
            case StreakRecord.Type.Bat_Homerun:
                nameNO = 910356;
                break;
            case StreakRecord.Type.Game_Hit:
                nameNO = 910357;
                break;
            case StreakRecord.Type.Game_Homerun:
                nameNO = 910358;
                break;
            case StreakRecord.Type.Game_Steal:
                nameNO = 910359;
                break;
            case StreakRecord.Type.Game_RBI:
                nameNO = 910360;
                break;
            case StreakRecord.Type.Game_Runs:
                nameNO = 910361;
                break;
            case StreakRecord.Type.Bat_Strikeout:
                nameNO = 910362;
                break;
            case StreakRecord.Type.Bat_Out:
                nameNO = 910363;
                break;
            case StreakRecord.Type.Game_QS:
                nameNO = 910364;
                break;
        }

        // The chosen string number takes the ongoing count as its single format argument.
        UIUtil.SetLabel(label_Record, Manage.Utility.GetStringFormat(nameNO, value.ongoing.ToString()));
    }
    

    public void OnClick()
    {
        // Nothing happens when no handler is attached.
        if (onClick != null)
        {
            onClick();
        }
    }
}
