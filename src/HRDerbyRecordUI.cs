/*
 * Shows the live home run record of both sides of a derby round, with one HRPlayerInfo panel for
 * the user and one for the AI. Each panel holds a side label, mask color, player card, home run
 * count, and current and best distance. The outer component is shown during the pitching, hitting
 * and scoring states. Only PitchAndSteal and ThrowWait pull fresh data from the current round; in
 * the other visible states the last values stay on screen.
 */
using UnityEngine;
using Match;
using Unit;
using Manage;
using Utility = Manage.Utility;

public class HRDerbyRecordUI : UIBase, IGameStateUI
{
	[System.Serializable]
	public class HRPlayerInfo
	{
		public GameObject	goCardRoot;
		public GameObject	prefabItem;
		public UISprite		sprite_Mask;

		public UILabel		label_UserType;

		public UILabel		label_Count;
		public UILabel		label_EffCount;
		public UILabel		label_HRText;

		public UILabel		label_CurrDistance;
		public UILabel		label_BestDistance;

		public GameManager	gameMgr				{ get { return Match.Instance.gameMgr; } }
		public DataManager	dataMgr				{ get { return Match.Instance.dataMgr; } }

		public void Init()
		{
			SetStaticUI();
		}

		/// <summary>
		/// The side label and mask color are written before the player lookup, so they update even
		/// when no card can be shown.
		/// </summary>
		public void Apply(HRDerbyPlayerEx player, bool bUser)
		{
			SetUserType(bUser);
			SetMaskColor(bUser);

		Player p = null;
		
			if (bUser == true)
			{
				// The user's player is looked up in the away team and the AI's in the home team;
				// when the lookup fails, SetCard returns early and no card is made or updated.
				p = gameMgr.awayTeam.FindPlayer(player.player.playerID);
			}
			else
			{
				p = gameMgr.homeTeam.FindPlayer(player.player.playerID);
			}

			SetCard(goCardRoot, p);

			RefreshUserRecord(player.totalCount, player.curDistance, player.maxDistance);
		}
		#region UI
		void SetStaticUI()
		{
			UIUtil.SetLabel(label_HRText, 910099);
		}

		void SetUserType(bool bUser)
		{
		int textID = bUser ? 910106 : 910107;
			UIUtil.SetLabel(label_UserType, Utility.GetString(textID));
		}

		void SetMaskColor(bool bUser)
		{
		int colorID = (bUser == true) ? 19 : 15;
			UIUtil.SetColor(sprite_Mask, ContentsColorTBL.GetColor(colorID));
		}
		#endregion

		#region Card
		/// <summary>
		/// Makes the card under root at the first call and applies the same card after.
		/// </summary>
		CardUI SetCard(GameObject root, Player player)
		{
			if (root == null || player == null)
			{
				return null;
			}
			CardUI	card = UIUtil.GetPrefab<CardUI>(root, prefabItem);
			if (null != card)
			{
				card.Apply(player);
				card.SetConditionActive(true);
			}
			return card;
		}
		#endregion

		#region RecordUp
		public void RefreshUserRecord(int hrCount, float currDist, float bestDist)
		{
			// The same count goes to both count labels, and distances are cut to whole numbers
			// before formatting, so 123.9 shows as 123.
			UIUtil.SetLabel( label_Count,		hrCount.ToString() );	// HR 기록
			UIUtil.SetLabel( label_EffCount,	hrCount.ToString() );

			if (null != label_CurrDistance)
			{
				UIUtil.SetLabel( label_CurrDistance,	Utility.GetStringFormat(910095, (int)currDist) );
			}
			if (null != label_BestDistance)
			{
				UIUtil.SetLabel( label_BestDistance,	Utility.GetStringFormat(910095, (int)bestDist) );
			}
		}
		#endregion
	}

	[SerializeField] HRPlayerInfo	userInfo;
	[SerializeField] HRPlayerInfo	otherInfo;

	#region UI
	public override void Init()
	{
		if (userInfo != null)	userInfo.Init();
		if (otherInfo != null)	otherInfo.Init();
	}

	public void Apply()
	{
		HRDerbyRound	roundInfo = dataMgr.hrDerby.GetPlayerRound();

		if (null != roundInfo)
		{
			// Either side is skipped when the round has no such player, but the panel is still
			// marked changed afterwards.
			HRDerbyPlayerEx	player		= roundInfo.GetUserPlayer();
			HRDerbyPlayerEx	aiPlayer	= roundInfo.GetAIPlayer();

			// 유저 정보
			if (player != null)
			{
				userInfo.Apply(player, true);
			}
			// 상대 정보
			if (aiPlayer != null)
			{
				otherInfo.Apply(aiPlayer, false);
			}
			UIUtil.MarkAsChanged(this);
		}
	}

	#endregion

	#region IState
	public void OnEnter(StateType state)
	{
		SetActive(state);
		
		// Panels are filled only while visible, and the data refresh is limited to the two
		// pre-pitch states below.
		if (false == isActive)	return;

		switch(state)
		{
		case StateType.PitchAndSteal:
		case StateType.ThrowWait:
			Apply();
			break;
		}
	}

	public void OnUpdate(StateType state)
	{

	}

	public void OnExit(StateType state)
	{

	}

	public void SetActive(StateType state)
	{
		SetActive( IsActiveState(state) );
	}

	bool IsActiveState(StateType state)
	{
		switch(state)
		{
		case StateType.PitchAndSteal:
		case StateType.ThrowWait:
		case StateType.ThrowStart:
		case StateType.Throw:
			// Any state not listed hides the record panel.
			case StateType.Hit:
		case StateType.ThrowEnd:
		case StateType.Hold:
		case StateType.Control:
		case StateType.ControlEnd:
		case StateType.TurnEnd:
		case StateType.HomeRun:
		case StateType.Score:
			return true;
		}
		return false;
	}
	#endregion

	#region Property
	public GameManager		gameMgr					{ get { return Match.Instance.gameMgr; } }
	public DataManager		dataMgr					{ get { return Match.Instance.dataMgr; } }
	public HRDerby			hrDerby					{ get { return dataMgr.hrDerby; } }
	
	bool			isDrawRound				{ get { return hrDerby.info.isDrawRound; } }
	#endregion
}
