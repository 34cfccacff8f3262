/*
 * Fills one row of the post-match player growth list from a reward EXP record. The row shows the
 * player's year and enchant badges, name, position and level, plus two experience bars for
 * progress before and after the match's gain. The grow button is enabled by a training-point check
 * on the row's unique ID. Clicking it registers RefreshButton under a shared refresh key, so a
 * later Player_Growth refresh re-evaluates this row, and then passes the unique ID to the callback
 * given to Apply.
 */
using Card;
using System.Collections.Generic;
using UnityEngine;

public class MatchPlayerGrowthListItemUI : UIBase
{
    //===================================================================
    // Interface properties
    //===================================================================
    public dgOnUIEventArg1 onClickGrow { get; set; }
    //===================================================================
    // Inspector variables
    //===================================================================
    [SerializeField] UILabel label_Year;
    [SerializeField] UILabel label_Name;
    [SerializeField] UILabel label_Enchant;
    [SerializeField] UILabel label_Position;
    [SerializeField] UILabel label_Level;
    [SerializeField] UISprite sprite_Year;
    [SerializeField] UISprite sprite_Encahnt;
    [SerializeField] UIProgressBar progressBar_ExpBefore;
    [SerializeField] UIProgressBar progressBar_ExpAfter;
    [SerializeField] UIButton button_Grow;
    //===================================================================
    // Property variables
    //===================================================================
    private int uniqueID;
    //===================================================================
    // Interface functions
    //===================================================================
    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// 목록에 표시할 선수 정보를 설정합니다.
    /// </summary>
    public void Apply(Match.GameReward.EXP exp, dgOnUIEventArg1 onClick)
    {
        // Runs before the null check, so the atlases are set for this row even when exp is null.
        Card.Utility.AllSetPlayerCardIconAtlas(this.gameObject);

        if (null != exp)
        {
            // Kept for the grow click and the refresh callback, which both report this record's
            // unique ID.
            this.uniqueID = exp.uID;

            // A pID of zero or less skips the table lookup. The player details and button state
            // then stay as they were, but uniqueID and the click callback are still updated.
            PlayerData pData = (0 >= exp.pID) ? null : PlayerTBL.GetData(exp.pID);
            if (null != pData)
            {
                SetPlayerInfo(exp, pData);
                SetEnableButton(exp.uID);
            }

            onClickGrow = onClick;
        }
    }

    private void SetPlayerInfo(Match.GameReward.EXP exp, PlayerData pData)
    {
        SetYear(pData);
        UIUtil.SetLabel(label_Name, pData.name);
        SetEnchant(exp.enchant);
        UIUtil.SetLabel(label_Position, Manage.Utility.GetPositionNameENG((PlayerPosition)exp.position));
        SetLevelAndExpProgressBar(exp);
    }

    void SetYear(PlayerData pData)
    {
        UIUtil.SetLabel(label_Year, Card.Utility.GetYearText(pData));
        Card.Utility.SetCardIcon(sprite_Year, Utility.GetYearIcon(pData, UnitEnum.Size.Large));
    }

    void SetEnchant(int enchant)
    {
        UIUtil.SetLabel(label_Enchant, Card.Utility.GetEnchantText(enchant));
        Card.Utility.SetCardIcon(sprite_Encahnt, Utility.GetEnchantBG(enchant, UnitEnum.Size.Large, false));
    }

    private void SetLevelAndExpProgressBar(Match.GameReward.EXP exp)
    {
        int cardKind = exp.cardKind;
        // Experience before this match is the total minus the amount just added. For example,
        // totalExp 1500 and addExp 300 give 1200, and each of the two values is turned into its
        // own level and bar fill rate.
        int nowExp = exp.totalExp - exp.addExp;
        int nowLevel = Manage.Utility.GetPlayerLevelByExp(cardKind, nowExp);
        float nowRate = Manage.Utility.GetExpRateAtPlayerLevel(cardKind, nowExp, 0);


        int afterExp = exp.totalExp;
        int afterLevel = Manage.Utility.GetPlayerLevelByExp(cardKind, afterExp);
        float afterRate = Manage.Utility.GetExpRateAtPlayerLevel(cardKind, afterExp, 0);

        bool isLevelUP = nowLevel < afterLevel ? true : false;
        // The label always shows the new level. It uses Color_20 only when that level is higher
        // than the earlier one, and Color_11 otherwise.
        UIUtil.SetLabel(label_Level, Manage.Utility.GetStringFormat(900209, afterLevel), !isLevelUP ? CustomColor.Color_11 : CustomColor.Color_20);
        UIUtil.SetProgressBar(progressBar_ExpBefore, nowRate);
        UIUtil.SetProgressBar(progressBar_ExpAfter, afterRate);
    }

    private void SetEnableButton(int uID)
    {
        RefreshButton(uID);
    }

    //===================================================================
    // Event handlers
    //===================================================================
    // 성장 버튼
    public void OnClickGrow()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // Removing first leaves one registration under this key, so only the most recently clicked
        // row is refreshed when a Player_Growth refresh fires.
        RefreshUI.Remove("GameMode_PlayerGrowth");
        RefreshUI.Register<int>("GameMode_PlayerGrowth", RefreshType.Player_Growth, RefreshButton, uniqueID, true);

        if (null != onClickGrow)
        {
            onClickGrow(uniqueID);
        }
    }
    // 새로고침 콜백
    public void RefreshButton(int uID)
    {
        // The refresh registration hands this row's own uniqueID back, so any other value means
        // the callback reached the wrong row.
        App.Utility.Assert(uID == this.uniqueID);

        // The button stays enabled only while the training-point check for this unique ID passes.
        UIUtil.SetButton(button_Grow, Manage.Utility.IsEnableTranningPointUP(this.uniqueID));
    }
}
