/*
 * Shows two players side by side for one roster. Each player gets a detail panel and a front and
 * back card, and a shared panel compares their stats. The two buttons report (roster number, main
 * player ID, sub player ID) to the position-change or player-change callback passed to Apply. The
 * position button is shown only when neither player is a pitcher. It is enabled only when the
 * positions differ, the sub player is in the roster's batting lineup and each player can play the
 * other's position.
 */
using UnityEngine;
using System;

public class PlayerCompareUI : MonoBehaviour
{
	[SerializeField]	PlayerDetailStateUI						DetailStateUI1;
	[SerializeField]	PlayerDetailStateUI						DetailStateUI2;

	[SerializeField]	TeamManagePlayerStatCompareUI			uiStatCompare;

	[SerializeField]	UILabel[]								label;
	[SerializeField]	UIButton								button_ChangePosition;
	[SerializeField]	UIButton								button_ChangePlayer;
	[SerializeField]	GameObject[]							RootFrontCard;
	[SerializeField]	GameObject[]							RootBackCard;

	Action<int, int, int>									PositionChangeAction;
	Action<int, int, int>									PlayerChangeAction;

	FrontCardItem[]											frontCard = new FrontCardItem[2];
	BackCardItem[]											backCard = new BackCardItem[2];
	PlayerBase[]											player = new PlayerBase[2];

	int														rosterNo;

	void Awake()
	{
		UIUtil.SetLabel(label[0], 921015);
		UIUtil.SetLabel(label[1], 921016);
	}

	public void Apply(int _rosterNo, PlayerDetailBoxUI.SetInfo setInfo, Action<int, int, int> positionchange, Action<int, int, int> playerchange)
	{
		player[0] = setInfo.mainPlayer;
		player[1] = setInfo.subPlayer;
		rosterNo = _rosterNo;

		DetailStateUI1.Apply(setInfo.mainPlayer, setInfo.isMyMain, setInfo.detailButton);
		DetailStateUI2.Apply(setInfo.subPlayer, setInfo.isMySub, setInfo.detailButton);

		// The comparison runs in pitcher mode only when both players are pitchers.
		uiStatCompare.Apply(setInfo.mainPlayer, setInfo.subPlayer, setInfo.mainPlayer.isPitcher && setInfo.subPlayer.isPitcher);

		PositionChangeAction = positionchange;
		PlayerChangeAction = playerchange;

		SetCardInfo(0);
		SetCardInfo(1);

		UIUtil.SetActive(button_ChangePosition, IsPositionButtonActive(setInfo.mainPlayer, setInfo.subPlayer));
		UIUtil.SetButtonEnable(button_ChangePosition, IsPositionButtonEnable(rosterNo, setInfo.mainPlayer, setInfo.subPlayer));
	}

	public void OnPositionChange()
	{
		// Needs Apply to have run, since the player array and both callbacks are filled there.
		PositionChangeAction(rosterNo, player[0].uniqueID, player[1].uniqueID);
	}

	public void OnPlayerChange()
	{
		PlayerChangeAction(rosterNo, player[0].uniqueID, player[1].uniqueID);
	}

	bool IsPositionButtonActive(PlayerBase pb1, PlayerBase pb2)
	{
		if (pb1.isPitcher) return false;
		if (pb2.isPitcher) return false;

		return true;
	}

	bool IsPositionButtonEnable(int rosterNo, PlayerBase pb1, PlayerBase pb2)
	{
		if (pb1.batterPosition == pb2.batterPosition) return false;

		Roster roster = Singleton<RosterManager>.Inst.FindRoster(rosterNo);
		if (roster == null) return false;

		// The sub player must be in the roster's batting lineup; otherwise there is no slot to
		// swap with.
		PlayerBase lineupPlayer = roster.GetLineupBatter(pb2.uniqueID);
		if (lineupPlayer == null) return false;

		if (!IsSatisfyPosition(pb1, pb2)) return false;
		if (!IsSatisfyPosition(pb2, pb1)) return false;

		return true;
	}

	/// <summary>
	/// Checks with GetPositionStat, where a positive value means the player can play that position.
	/// Max on either side fails. When neither player is DH, each must have a positive stat for the
	/// other's position. When one player is DH, only the DH player is checked, against the
	/// fielder's position. For example, main at DH and swap at C requires main's C stat to be
	/// positive.
	/// </summary>
	bool IsSatisfyPosition(PlayerBase main, PlayerBase swap)
	{
		if (main.batterPosition == PlayerPosition.Max) return false;
		if (swap.batterPosition == PlayerPosition.Max) return false;
		if (main.batterPosition != PlayerPosition.DH && swap.batterPosition != PlayerPosition.DH && swap.GetPositionStat(main.batterPosition) <= 0) return false;
		if (swap.batterPosition != PlayerPosition.DH && main.batterPosition != PlayerPosition.DH && main.GetPositionStat(swap.batterPosition) <= 0) return false;
		if (main.batterPosition == PlayerPosition.DH && swap.batterPosition != PlayerPosition.DH && main.GetPositionStat(swap.batterPosition) <= 0) return false;
		if (swap.batterPosition == PlayerPosition.DH && main.batterPosition != PlayerPosition.DH && swap.GetPositionStat(main.batterPosition) <= 0) return false;

		return true;
	}

	void SetCardInfo(int index)
	{
		// Loads the card prefabs under the slot's root and skips a card's Apply when GetPrefab
		// returns null.
		frontCard[index] = UIUtil.GetPrefab<FrontCardItem>(RootFrontCard[index], Resources.Load<GameObject>("PlayerCard/FrontCard"));
		if(frontCard[index] != null)
		{
			frontCard[index].Apply(player[index]);
		}
		
		backCard[index] = UIUtil.GetPrefab<BackCardItem>(RootBackCard[index], Resources.Load<GameObject>("PlayerCard/BackCard"));
		if(backCard[index] != null)
		{
			backCard[index].Apply(player[index]);
		}
	}
}
