/*
 * Opens the withdrawal notice for the current project. KBO shows it as an Ok notification box,
 * while MLB, CPBL, NPB and any other project do nothing.
 */
using UnityEngine;
using Manage;

public class WithdrawalURL
{
    public string url { get; set; }
    public WithdrawalURL()
    {

    }
}
public class WithdrawalUI
{
    public static WithdrawalURL withdrawalURL { get; set; }
    public static void Open()
    {
        switch (Config.project)
        {
            case Config.ProjectType.MLB:
                break;
            case Config.ProjectType.KBO:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, contents: Utility.GetWithdrawalText());
                break;
            case Config.ProjectType.CPBL:
                break;
            case Config.ProjectType.NPB:
                break;
        }
    }

}
