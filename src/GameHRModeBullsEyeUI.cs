/*
 * Shows a bulls-eye result text when the "OnBullsEye" game event fires with three flags. Init
 * registers the handler and starts hidden. The handler unpacks the flags, and Apply picks one
 * string and shows the panel.
 */
using UnityEngine;

/** @brief 홈런 더비 불스아이 UI
 */
public class GameHRModeBullsEyeUI : UIBase
{
    [SerializeField] private UILabel        label_Text;

    #region Field

    private Match.GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }
    #endregion

    #region 오버라이드 함수

    public override void Init()
    {
        base.Init();

        //  게임 이벤트 등록
        gameMgr.gameInterface.AddDelegate("OnBullsEye", ShowBullsEye);
        SetActive(false);
    }


    /// <summary>
    /// 불스아이 결과 표시
    /// </summary>
    /// <param name="isL"></param>
    /// <param name="isC"></param>
    /// <param name="isR"></param>
    public void Apply(bool isL, bool isC, bool isR)
    {
        // Checks run C, then L, then R, so the last true flag wins; for example, isC and isR both
        // true shows the R string. When all three are false, nothing changes, including
        // visibility.
        string result = string.Empty;
        if (isC)
        {
            result = Manage.Utility.GetString(910127);
        }

        if (isL)
        {
            result = Manage.Utility.GetString(910128);
        }

        if (isR)
        {
            result = Manage.Utility.GetString(910129);
        }

        if (!string.IsNullOrEmpty(result))
        {
            SetActive(true);

            if (label_Text != null)
            {
                UIUtil.SetLabel(label_Text, result);
            }
        }
    }

    /// <summary>
    /// 불스아이
    /// </summary>
    /// <param name="args"></param>
    private void ShowBullsEye(object[]args)
    {
        // Needs at least three arguments, read in the order L, C, R.
        if (args == null || args.Length < 3)
        {
            Debug.LogErrorFormat("[ HRMODE :: BULLS EYE ] NOT Parameter !! ");
            return;
        }

        bool l = (bool)args[0];
        bool c = (bool)args[1];
        bool r = (bool)args[2];

        Apply(l, c, r);
    }
    #endregion
}
