/*
 * One difficulty entry in the season level list. Apply loads the difficulty's table row and fills
 * the name, description, icon and game count, then decides the lock state from the victory count.
 * A tap notifies onSelectLevel with the difficulty only when the entry is unlocked.
 * RefreshSelectStateUI swaps the background and text colors between the selected and unselected
 * looks.
 */
using UnityEngine;

public class SeasonLevelSelectListItem : UIBase 
{
    [SerializeField]
    UILabel label_SeasonName;
    [SerializeField]
    UILabel label_SeasonDesc;
    [SerializeField]
    UILabel label_MatchCount;

    [SerializeField]
    UISprite sprite_SeasonIcon;

    [SerializeField]
    GameObject go_LockGroup;
    [SerializeField]
    UILabel label_LockDesc;

    [SerializeField]
    UISprite sprite_SelectedBG;

	public dgOnUIEventArg1 onSelectLevel;


	Season.CreateBaseInfo currCreateInfo = null;
	SeasonSettingDifficult currTBLInfo = null;

	bool isLocked = false;

    /// <summary>
    /// Reads currCreateInfo, which stays null until Apply has received non-null info.
    /// </summary>
    public int SEASON_LEVEL
    {
        get
        {
			return currCreateInfo.difficult;
        }
    }

	public void Apply(Season.CreateBaseInfo info)
	{
		if(info == null)
		{
			SetActive(false);
			return;
		}

		currCreateInfo = info;
		currTBLInfo = SeasonSettingDifficultTBL.GetData(info.difficult);
		// An entry whose difficulty has no table row is hidden, and none of its labels are
		// written.
		if(currTBLInfo == null)
		{
			SetActive(false);
			return;
		}

		SetTitle();
		SetDesc();
		SetSeasonIcon();
		SetMatchCount();
		SetLockGroup();
	}

	void SetTitle()
	{
		UIUtil.SetLabel(label_SeasonName, Manage.Utility.GetString(currTBLInfo.nameStringID));
	}

	void SetDesc()
    {
		UIUtil.SetLabel(label_SeasonDesc, Manage.Utility.GetString(currTBLInfo.descStringID));
    }

	void SetSeasonIcon()
	{
        if (!Manage.Utility.SetGradeEmblemAtlas(sprite_SeasonIcon, currTBLInfo.difficultIconName, UnitEnum.IconSize.IconSize_64))
        {
            UIUtil.SetActive(sprite_SeasonIcon, false);
        }
	}

    void SetMatchCount()
    {
		UIUtil.SetLabel(label_MatchCount, Manage.Utility.GetString(currTBLInfo.gameCountStringID));
    }

    void SetLockGroup()
    {
		// The entry is locked while victories are below the threshold. For example, with
		// openTermsValue 3 and victoryCount 1 it stays locked, and the format gets {3, 1, 3}. At 3
		// victories it unlocks.
		if(currCreateInfo.victoryCount >= currTBLInfo.openTermsValue)
		{
            go_LockGroup.SetActive(false);
			isLocked = false;
		}
		else
		{
			go_LockGroup.SetActive(true);
			isLocked = true;

			string desc = string.Empty;
			// A threshold of exactly 1 uses the unformatted string with no progress numbers.
			if( currTBLInfo.openTermsValue == 1 )
			{
				desc = Manage.Utility.GetString(currTBLInfo.openTermsStringID);
			}
			else
			{
				desc = Manage.Utility.GetStringFormat(currTBLInfo.openTermsStringID, new object[]{currTBLInfo.openTermsValue, currCreateInfo.victoryCount, currTBLInfo.openTermsValue});
			}
			
			UIUtil.SetLabel(label_LockDesc, desc);
		}
    }

    public void RefreshSelectStateUI(bool isSelected)
    {
		if(isSelected)
		{
			sprite_SelectedBG.gameObject.SetActive(true);
			label_SeasonName.color = CustomColor.Color_07;
			label_SeasonDesc.color = CustomColor.Color_07;
			label_MatchCount.color = CustomColor.Color_07;
		}
		else
		{
			sprite_SelectedBG.gameObject.SetActive(false);
			label_SeasonName.color = CustomColor.Color_09;
			label_SeasonDesc.color = CustomColor.Color_11;
			label_MatchCount.color = CustomColor.Color_20;
		}
    }

	public void OnSelectLevel()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		// The select sound plays even on a locked entry, but the callback is skipped.
		if (isLocked)
		{
			return;
		}
		
		if(onSelectLevel != null)
		{
			onSelectLevel(currCreateInfo.difficult);
		}
	}
}
