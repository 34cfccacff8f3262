/*
 * Groups the club info tab's child panels and drives them together. Init, Clear, Apply and Refresh
 * are each passed on to every child that is assigned, and unassigned children are skipped. The
 * setup click from the info list and the open request from the buff panel are relayed outward
 * through onClickSetup and onClickBuff.
 */
using UnityEngine;

public class ClubMainMyInfoUI : UIBase
{
	[SerializeField] ClubMyInfoListUI		uiInfoList;
	[SerializeField] ClubMainWarInfoUI		uiWarInfo;
	[SerializeField] ClubMainBuffInfoUI		uiBuffInfo;
	[SerializeField] ClubMainCommunityUI	uiCommunity;
	[SerializeField] ClubMainActiveButtonUI uiActivity;

	public System.Action	onClickBuff		{get;set;}
	public System.Action	onClickSetup	{get;set;}
	public System.Action	onClickShop		{get;set;}

	public override void Init ()
	{
		base.Init ();

		if(uiInfoList != null)
		{
			uiInfoList.Init();
			// The info list's setup click and the buff panel's open request are the only child
			// events relayed outward.
			uiInfoList.onClickSetup = OnClickSetup;
		}

		if(uiWarInfo != null)
		{
			uiWarInfo.Init();		
		}

		if(uiBuffInfo != null)
		{
			uiBuffInfo.Init();
			uiBuffInfo.onOpenBuff = OnClickBuff;
		}

		if(uiCommunity != null) 
		{
			uiCommunity.Init();
		}

		if(uiActivity != null)
		{
			uiActivity.Init();
		}
	}

	public override void Clear()
	{
		if(uiInfoList != null)
		{
			uiInfoList.Clear();
		}

		if(uiWarInfo != null)
		{
			uiWarInfo.Clear();
		}
		
		if(uiBuffInfo != null)
		{
			uiBuffInfo.Clear();
		}

		if(uiCommunity != null)
		{
			uiCommunity.Clear();
		}

		if(uiActivity != null)
		{
			uiActivity.Clear();
		}

		// The base Clear runs only after all the children have been cleared.
		base.Clear ();
	}

	public void Apply(ClubManager clubMgr)
	{
		if(uiInfoList != null)
		{
			uiInfoList.Apply();
		}

		if(uiWarInfo != null)
		{
			uiWarInfo.Apply();
		}

		if(uiBuffInfo != null)
		{
			uiBuffInfo.Apply();
		}

		if(null != uiCommunity)
		{
			uiCommunity.Apply();
		}
		
		if(null != uiActivity)
		{
			uiActivity.Apply();
		}
	}

	/// <summary>
	/// Unlike Apply, this calls Refresh on the info list; the other panels are simply applied
	/// again.
	/// </summary>
	public void Refresh()
	{
		if(uiInfoList != null)
		{
			uiInfoList.Refresh();
		}

		if(uiWarInfo != null)
		{
			uiWarInfo.Apply();
		}

		if(uiBuffInfo != null)
		{
			uiBuffInfo.Apply();
		}

		if(null != uiCommunity)
		{
			uiCommunity.Apply();
		}
		
		if(null != uiActivity)
		{
			uiActivity.Apply();
		}
	}

	/// <summary>
	/// 길등원정보 새로고침
	/// </summary>
	public void RefreshList()
	{
		if(uiInfoList != null)
		{
			uiInfoList.Refresh();
		}
	}

	/// <summary>
	/// 길드회원 온라인수 새로고침
	/// </summary>
	public void RefreshOnline()
	{
		if(uiInfoList == null)
			return;

		uiInfoList.RefreshOnline();
	}

	/// <summary>
	/// 커뮤니티 새로고침
	/// </summary>
	public void RefreshCommunity()
	{
		uiCommunity.Apply();
	}

	/// <summary>
	/// 버프 정보, 이펙트 새로고침
	/// </summary>
	public void RefreshBuffInfo()
	{
		if(null != uiBuffInfo)
		{
			uiBuffInfo.Apply();
		}
	}

	/// <summary>
	/// Each relay does nothing when its outward callback is unset.
	/// </summary>
	private void OnClickBuff()
	{
		if(null != onClickBuff)
		{
			onClickBuff();
		}
	}

	private void OnClickSetup()
	{
		if(null != onClickSetup)
		{
			onClickSetup();
		}
	}

	public void OnClickShop()
	{
		if(null != onClickShop)
		{
			onClickShop();
		}
	}
}
