/*
 * Drives one row of the versus reward list. Each row can show a rank or rank range, or a class
 * emblem, along with up to four item slots. Slot 0 holds the rank mark. Slots 1 to 3 hold the gold
 * reward and two item rewards. A list owner configures each row through ApplyRank, ApplyReward and
 * SetRankInfo for rank rows, or through SetActiveMark, ApplyReward and ApplyClassIcon for class
 * rows. The goRank and goClass groups are always toggled as opposites.
 */
using UnityEngine;
using Manage;

public class VersusHistoryRewardListItemUI : UIBase
{
	// ************************************************************
	// SerializeField
	// ************************************************************

	[SerializeField]
	private HistoryRankInfoItemUI[] uiItemSlot;			// ステージ報酬リストアイテム
	[SerializeField]
	private UIGrid grid;							// ステージ報酬グリッド

	[SerializeField]
	private UILabel label_Rank;						// ランク表示
	[SerializeField]
	private UILabel label_RankSmall;						// ランク表示
	[SerializeField]
	private UISprite sprite_Rank;						// ランク表示
    [SerializeField]
    private UISprite sprite_BGUser;						// ユーザー用背景色
	[SerializeField]
	private UISprite sprite_Class;						// 階級アイコン
	[SerializeField]
	private UISprite sprite_Class_S;					// 階級スモール

	[SerializeField]
	private GameObject goRank;							// ランク項目
	[SerializeField]
	private GameObject goClass;							// クラス項目

	// ************************************************************
	// UIBase
	// ************************************************************

	// -- 初期化 -- //

	/// <summary>
	///	ビュー構築前の１次初期化.
	/// </summary>
	void Awake()
	{
		for( int i = 0; i < uiItemSlot.Length; i++ )
		{
			if( null != uiItemSlot[i] )
			{
				// Every non-null slot gets the same item resource during Awake, so the rank and
				// reward calls later only need to fill in data.
				uiItemSlot[i].Init( new UIResc( AppResc.uiItemUnit42R ) );
			}
		}
	}

	public void ApplyRank( string markName )
	{
		// ApplyRank writes into slot 0 after making it visible again; a class row may have hidden
		// it earlier through SetActiveMark(false).
		SetActiveMark( true );
		uiItemSlot[ 0 ].ApplyRank( markName );
	}

	public void SetRankInfo(int min, int max)
	{
		SetActiveRank( true );
		// The background color is chosen from the top of the range, so a 1–3 range gets the rank-1
		// color.
		UIUtil.SetColor( sprite_Rank, GetColorByRankBG( min ) );
		
		if( min == max )
		{// ランク指定
			// When the range is a single rank, the large label shows that number. A wider range
			// instead uses the small label with format 913009, so exactly one of the two labels is
			// visible.
			SetActiveRankLabel( true );
			UIUtil.SetLabel( label_Rank, min );
		}
		else
		{// ランク指定範囲
			SetActiveRankLabel( false );
			UIUtil.SetLabel( label_RankSmall, Manage.Utility.GetStringFormat( 913009, min, max ) );	// {0}位~{1}位
		}
	}

	/// <summary>
	/// Ranks 1, 2 and 3 each get their own color, and every other rank, including 0 or a negative
	/// value, falls through to Color_08.
	/// </summary>
	private UIColor GetColorByRankBG(int rank)
	{
		if(rank == 3)
		{
			return new UIColor( 132, 68, 53 );
		}
		
		if(rank == 2)
		{
			return CustomColor.Color_04;
		}

		if(rank == 1)
		{
			return new UIColor( 170, 141, 83 );
		}

		return CustomColor.Color_08;
	}

	public void ApplyReward(VersusNewResultRewardData data)
	{
		// The gold item ID comes from the constant table, because the reward data holds only an
		// amount of money and no item ID.
		int itemGoldId = Manage.App.Utility.GetDefaultGoldItemID();				// 定数テーブルから

		// 報酬設定
		uiItemSlot[1].ApplyReward( itemGoldId, ( int )data.rewardMoney , false );
		// Reward slots are addressed by fixed index, so uiItemSlot needs at least four entries.
		uiItemSlot[2].ApplyReward( data.rewardItemId1, data.rewardItemValue1, false );
		uiItemSlot[3].ApplyReward( data.rewardItemId2, data.rewardItemValue2, false );

		// 座標補正
		grid.Reposition();
	}

	public void ApplyClassIcon( VersusUserGroupPointData data )
	{
		SetActiveRank( false );

		// The large emblem is hidden when its atlas cannot be set. The small emblem's result is
		// ignored, so it stays visible whatever SetGradeEmblemAtlas returns.
		if( !Manage.Utility.SetGradeEmblemAtlas( sprite_Class, data.classIcon, UnitEnum.IconSize.IconSize_64) )
		{
			UIUtil.SetActive( sprite_Class, false );
		}

		Manage.Utility.SetGradeEmblemAtlas( sprite_Class_S, data.classMark_S, UnitEnum.IconSize.IconSize_64 );
        
		if( null != sprite_Class )
		{
			// Pixel-perfect sizing resizes the sprites to their assigned sprite's own dimensions
			// after the atlas change.
			sprite_Class.MakePixelPerfect();
		}
		
		if( null != sprite_Class_S )
		{
			sprite_Class_S.MakePixelPerfect();
		}
	}

	/// <summary>
	/// Refreshs the user interface.
	/// </summary>
	public void RefreshUI()
	{
		grid.Reposition();
	}

	public void SetActiveMark( bool isActive )
	{
		UIUtil.SetActive( uiItemSlot[ 0 ], isActive );
	}

	private void SetActiveRank( bool isRank )
	{
		UIUtil.SetActive( goRank, isRank );
		UIUtil.SetActive( goClass, !isRank );
	}

	private void SetActiveRankLabel( bool isRank )
	{
		UIUtil.SetActive( label_Rank, isRank );
		UIUtil.SetActive( label_RankSmall, !isRank );
	}
}
