/*
 * Represents one milestone slot of the home run reward list: the home run count required, the item
 * icon, and a check mark shown once the reward is received. The owner calls Apply to fill it,
 * IsAbleRecv to test a running total, and OnRecv or OnRecvCancle to change its received state.
 * Moving items show the check only after the list has centered on them.
 */
using UnityEngine;
using Match;
using Unit;

public class HRDerbyRewardItemUI : UIBase
{
	#region UI
	[SerializeField] UICenterOnChild	uiCenter;
	[SerializeField] GameObject			root_ItemIcon;
	[SerializeField] UILabel			label_HRCount;
	[SerializeField] UISprite			sprite_CheckIcon;

	[SerializeField] UIResc				item_IconPrefab			= new UIResc();
	#endregion

	#region Property
	public bool			isRecv			{ get; private set; }
	public bool			isMove			{ get; private set; }
	public int			hrCount			{ get; private set; }

	public int			index			{ get; private set; }

	public ItemIconUI	unit_ItemIcon	{ get; private set; }
	#endregion

	#region Framework
	public override void Init()
	{
		base.Init();
		// The item icon is built once, only when its root and prefab are set, and its collider is
		// turned off.
		if(null == unit_ItemIcon && null != root_ItemIcon && item_IconPrefab.isValid)
		{
			unit_ItemIcon = MakeUI<ItemIconUI>(root_ItemIcon, item_IconPrefab);
		}
		if(null != unit_ItemIcon)
		{
			unit_ItemIcon.SetCollider(false);
		}
	}

	public override void Clear()
	{
		base.Clear();
	}
	#endregion

	#region UI
	public void Apply(int hrCount, int itemID, int itemCount, bool isMoveObj, bool isRecv=false)
	{
		// 홈런 개수
		this.isRecv		= isRecv;
		this.hrCount	= hrCount;
		this.isMove		= isMoveObj;

		if(null != label_HRCount)				UIUtil.SetLabel(label_HRCount, hrCount.ToString());
		if(null != unit_ItemIcon)
		{
			// An itemID of zero or below hides the icon instead of applying it.
			UIUtil.SetActive(unit_ItemIcon, (0 < itemID ? true : false) );
			if (0 < itemID)
			{
				unit_ItemIcon.Apply(itemID, false);
			}
		}
		if(null != sprite_CheckIcon)			UIUtil.SetActive(sprite_CheckIcon, isRecv);

		if(isRecv == true)
		{
			OnCenter(this.gameObject);
		}
	}

	// 수령 가능한지 리턴한다
	public bool IsAbleRecv(int accHrCount)
	{
		// For example, a slot needing 10 home runs can be received at 12 but not at 9.
		return hrCount <= accHrCount;
	}

	public void OnRecv()
	{
		isRecv = true;
		if(!isMove)
		{
			OnCenter(this.gameObject);
		}
		else
		{
			MoveCenter();
		}
	}

	public void OnRecvCancle()
	{
		isRecv = false;
		OnCenter(this.gameObject);
	}

	public void MoveCenter()
	{
		if(uiCenter != null)
		{
			// This replaces any callback already set on the centering component, so the check is
			// updated through OnCenter once that component calls back.
			uiCenter.onCenter = new UICenterOnChild.OnCenterCallback(OnCenter);
			uiCenter.CenterOn(this.transform);
		}
	}

	void OnCenter(GameObject centerObject)
	{
		UIUtil.SetActive(sprite_CheckIcon, isRecv == true);
	}
	#endregion
}
