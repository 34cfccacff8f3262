/*
 * Shows the club's level, experience progress and club points from ClubManager; it fills itself on
 * Init and again whenever Refresh is called, as the shop popup does.
 */
using Club;
using Manage;
using UnityEngine;

public class ClubSimplyInfoUI : UIBase
{
    [SerializeField]
    UILabel label_Level;
    [SerializeField]
	UILabel label_ClubPoint;

    ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }

	// --------------------------------------------------------------------
	public override void Init()
	{
		base.Init();

		Refresh();
	}

    public void Refresh()
    {
        if ( null != label_Level )
        {
            // At or above the table's max level, only the level is shown, using string 970189.
            if ( Singleton<ClubLevelUpTBL>.Inst.maxLevel <= clubMgr.clubBase.level )
            {
                UIUtil.SetLabel( label_Level, Manage.Utility.GetStringFormat( 970189, clubMgr.clubBase.level ) );
            }
            else
            {
                ClubLevelUpData curLevelData = ClubLevelUpTBL.GetData( clubMgr.clubBase.level );
                ClubLevelUpData nextLevelData = ClubLevelUpTBL.GetData( clubMgr.clubBase.level + 1 );

                // Experience counts from the current level's accumulated threshold up to the next
                // level's requirement; for example, clubExp 1250, accLevelupExp 1000 and
                // levelUpExp 500 show 250 of 500. A missing table row counts as 0.
                long clubExp = clubMgr.clubBase.clubExp - ( null != curLevelData ? curLevelData.accLevelupExp : 0L );
                long levelUpExp = null != nextLevelData ? nextLevelData.levelUpExp : 0;

                UIUtil.SetLabel( label_Level, Manage.Utility.GetStringFormat( 970109, clubMgr.clubBase.level, clubExp, levelUpExp ) );
            }
        }

        if ( null != label_ClubPoint )
        {
            UIUtil.SetLabel( label_ClubPoint, Manage.Utility.GetMoneyText( clubMgr.clubBase.clubPoint ) );
        }

    }
}
