/*
 * Banner for a special ball in home run mode. Init subscribes ShowSpecialBall to the
 * "OnSpecialBall" game interface event and hides the banner. The event's first argument is the
 * ball ID, which Apply looks up in the special ball table to set the name label and a background
 * color chosen by ball kind.
 */
using UnityEngine;

using Match;

public class GameHRModeSpecialBallUI : UIBase
{
    #region ########## variables ##########
    [SerializeField]
    UISprite sprite_BG;
    [SerializeField]
    UILabel label_Text;

    #region ##### GameMgr ##########################################################################################################################
    GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    #endregion ##########################################################################################################################
    #endregion ##########################################################################################################################

    #region ########## public ##########
    #region ##### UIBase ##########################################################################################################################
    public override void Init()
    {
        base.Init();

        // The banner stays hidden until this event arrives; nothing in this class hides it again.
        gameMgr.gameInterface.AddDelegate("OnSpecialBall", ShowSpecialBall);

        SetActive(false);
    }
    #endregion ##########################################################################################################################

    #region ##### Data ##########################################################################################################################
    public void Apply(int ballID)
    {
        // The banner is shown even when the table has no entry for ballID; in that case the label
        // and color keep their previous values.
        SetActive(true);

        HomerunSpecialBallData specialInfo = HomerunSpecialBallTBL.GetData(ballID);
        if (specialInfo != null)
        {
            if (label_Text != null)
            {
                UIUtil.SetLabel(label_Text, specialInfo.specialBallName);
            }

            // Kinds 1 and 2 share red, 3 is green and 4 is blue; any other kind leaves the last
            // color in place.
            switch (specialInfo.specialBallKind)
            {
                // 불공
                case 1:
                case 2:
                    if (sprite_BG != null)
                    {
                        UIUtil.SetColor(sprite_BG, new UIColor(255, 0, 0));
                    }
                    break;
                // 녹색공
                case 3:
                    if (sprite_BG != null)
                    {
                        UIUtil.SetColor(sprite_BG, new UIColor(30, 255, 0));
                    }
                    break;
                // 파란공
                case 4:
                    if (sprite_BG != null)
                    {
                        UIUtil.SetColor(sprite_BG, new UIColor(0, 186, 255));
                    }
                    break;
            }
        }
    }
    #endregion ##########################################################################################################################
    #endregion ##########################################################################################################################

    #region ########## private ##########
    void ShowSpecialBall(object[] args)
    {
        if (args == null)
        {
            Debug.LogErrorFormat("[ HRMODE :: SPECIAL_BALL ] NOT Parameter !! ");

            return;
        }

        // The first argument is unboxed straight to int, so the event must pass the ID as a boxed
        // int.
        int specialBallID = (int)args[0];
        Apply(specialBallID);
    }
    #endregion ##########################################################################################################################
}
