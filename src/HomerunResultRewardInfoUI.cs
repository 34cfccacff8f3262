/*
 * Writes the base and bonus reward lines of the result screen. ApplyRewardInfo finds the base
 * reward for the game's points and shows it with the club gold buff added. It then lists the
 * manager's granted reward items as bonus lines, one per line. The first granted entry with the
 * base item's ID has the base count taken off, so only the extra part shows, and it is dropped
 * when nothing is left.
 */
using UnityEngine;
using ClubBuffType = Club.ClubBuffType;
using Manage;

public class HomerunResultRewardInfoUI : UIBase
{
	#region Variables
	[SerializeField]
	private UILabel label_BaseTitle;
	[SerializeField]
	private UILabel label_BonusTitle;
	[SerializeField]
	private UILabel label_BaseReward;
	[SerializeField]
	private UILabel label_BonusReward;

	#endregion


	#region Init / Clear
	public override void Init()
	{
		base.Init();
		SetDefaultInfo();
	}

	public override void Clear()
	{
		base.Clear();
	}


	private void SetDefaultInfo()
	{
		UIUtil.SetLabel(label_BaseTitle, 914025);
		UIUtil.SetLabel(label_BonusTitle, 914026);
	}
	#endregion

	#region Apply UI

	public void ApplyRewardInfo()
	{
		Homerun.ResultInfo info = Singleton<HomerunManager>.Inst.GetResult();
		if(info == null)
		{
			return;
		}
		ItemUnitEx itemInfo = null;
		// itemInfo stays null when the table gives nothing for these points. The base line then
		// shows the no-reward string, because AdjustBuff returns -1 and GetRewardText gets null.
		HomerunGameResultRewardTBL.GetRewardItemData(info.point, out itemInfo);
		SetBaseRewardInfo(itemInfo);
		SetBonusRewardInfo(itemInfo);
	}


	private void SetBaseRewardInfo(ItemUnitEx itemInfo)
	{
		int resultCount = AdjustBuff(itemInfo);
		string resultText = GetRewardText(itemInfo, resultCount);
		UIUtil.SetLabel(label_BaseReward, resultText);
	}

	private void SetBonusRewardInfo(ItemUnitEx itemInfo)
	{
		//반복문 돌면서 현재 아이템과 Check -> 같은아이템 처음 나온건 총 갯수에서 뺀다.
		string resultText = string.Empty;
		bool bAdjust = false;
		Homerun.RewardInfo bonusInfo = Singleton<HomerunManager>.Inst.GetRewardInfo();

		if(bonusInfo != null)
		{
			for(int i = 0; i < bonusInfo.lstRewardItem.Count; i++)
			{
				ItemUnitEx itemUnit = bonusInfo.lstRewardItem[i];

				if(itemInfo != null && itemInfo.itemID == itemUnit.itemID)
				{
					if(!bAdjust)
					{
						bAdjust = true;
						// Example: 150 granted against a base of 100 lists 50. Exactly 100 gives
						// 0, and the continue drops it while bAdjust stays set, so later entries
						// of that item are listed in full.
						int resultCount = itemUnit.itemCount;
						resultCount -= itemInfo.itemCount;
						if(resultCount <= 0)
						{
							continue;
						}
						ItemUnitEx itemAdjust = new ItemUnitEx(itemUnit.itemID, resultCount);
						resultText = GetBounsRewardText(itemAdjust, resultText);
					}
					else
					{
						resultText = GetBounsRewardText(itemUnit, resultText);
					}
				}
				else
				{
					resultText = GetBounsRewardText(itemUnit, resultText);
				}
			}

			// With no bonus lines the label shows the no-reward string. Without reward info from
			// the manager it gets an empty string.
			if(resultText.Equals(string.Empty))
			{
				resultText = GetRewardText(null);
			}
		}


		UIUtil.SetLabel(label_BonusReward, resultText);
	}

	private string GetRewardText(ItemUnitEx itemInfo, int itemCount = -1)
	{
		string resultText = string.Empty;
		if(itemInfo == null)
		{
			resultText = Manage.Utility.GetString(914031);
		}
		else
		{
			if(itemInfo.itemData.effectCategory == ITEM_EFFECT_CATEGORY.Cash || itemInfo.itemData.effectCategory == ITEM_EFFECT_CATEGORY.GameMoney)
			{
				// A positive itemCount replaces the item's own count; this is how the buffed base
				// amount gets shown. The default -1 falls back to itemInfo.itemCount. Money-type
				// items put the amount before the name, and other items use "name xcount".
				if(0 < itemCount)
				{
					resultText = string.Format("{0}{1}", Manage.Utility.GetMoneyText(itemCount), Manage.Utility.GetString(itemInfo.itemData.itemName));
				}
				else
				{
					resultText = string.Format("{0}{1}", Manage.Utility.GetMoneyText(itemInfo.itemCount), Manage.Utility.GetString(itemInfo.itemData.itemName));
				}
			}
			else
			{
				if(0 < itemCount)
				{
					resultText = string.Format("{0} x{1}", Manage.Utility.GetString(itemInfo.itemData.itemName), Manage.Utility.GetMoneyText(itemCount));
				}
				else
				{
					resultText = string.Format("{0} x{1}", Manage.Utility.GetString(itemInfo.itemData.itemName), Manage.Utility.GetMoneyText(itemInfo.itemCount));
				}
			}
		}

		return resultText;
	}

	private string GetBounsRewardText(ItemUnitEx item, string bonusText)
	{
		string resultText = bonusText;
		if(bonusText.Equals(string.Empty))
		{
			resultText += GetRewardText(item);
		}
		else
		{
			resultText += string.Format("\n{0}", GetRewardText(item));
		}
		return resultText;
	}

	private int AdjustBuff(ItemUnitEx itemInfo)
	{
		if(itemInfo == null)
		{
			return -1;
		}
		int resultCount = 0;
		// With the buff on, the amount returned by CalcBuff_Discount is added to the count, e.g.
		// 100 plus a returned 10 shows 110.
		if(Club.Utility.IsUseBuff(ClubBuffType.Homerun_RewardGold))
		{
			int itemCount = itemInfo.itemCount;//현재 보상갯수
			int addCount = Club.Utility.CalcBuff_Discount(itemCount, ClubBuffType.Homerun_RewardGold);//보상 갯수
			resultCount = itemCount + addCount;//최종갯수
		}
		else
		{
			resultCount = itemInfo.itemCount;
		}

		return resultCount;
	}
	#endregion
}
