/*
 * Shows one row of a mission package list in one of two layouts: a title row with the package's
 * name, description, price or progress and a live remaining-time label, or a mission row for a
 * single numbered step. ApplyTitle or ApplyMission fills the row and hands the package to the
 * nested TitleGroupUI or MissionGroupUI, which read the purchase state stored in the package.
 * Every frame, Update lets the title group refresh its time label. A click in a title row raises
 * onPurchase, and a click in a mission row asks MissionPackageManager for the step's state before
 * it raises onComplete.
 */
using System;
using UnityEngine;

public class MissionPackageListItemUI : UIBase
{
	/// <summary>
	/// Raised by OnClickPackage in title mode with the whole package, but only while the package is
	/// not purchased. The click handler checks for null, so this may be left unset.
	/// </summary>
	public Action<MissionPackageData> onPurchase;
	/// <summary>
	/// Raised by OnClickPackage in mission mode with this row's step entry from missionData, once
	/// the manager reports that the step can be rewarded.
	/// </summary>
	public Action<ShopDirectListData> onComplete;
	[SerializeField] UISprite sprite_PackageImage;
	[SerializeField] GameObject go_TitleGroup;
	[SerializeField] GameObject go_MissionGroup;
	[SerializeField] TitleGroupUI ui_TitleGroup;
	[SerializeField] MissionGroupUI ui_MissionGroup;
	

	MissionPackageData packageData;
	/// <summary>
	/// One-based step number of the mission this row shows. Only ApplyMission sets it, so in title
	/// mode it keeps its default or a value from an earlier ApplyMission.
	/// </summary>
	byte missionStep;
	/// <summary>
	/// Selects the layout. OnClickPackage and SetPackageImage both branch on it, so it must be set
	/// before either of them runs.
	/// </summary>
	bool isTitleGroup = false;
	MissionPackageManager packageMgr { get { return Singleton<MissionPackageManager>.Inst; } }
	/// <summary>
	/// Maps the one-based step to the package's step list. With 5 entries, step 5 reads index 4 and
	/// step 6 returns null.
	/// </summary>
	ShopDirectListData missionData
	{
		get
		{
			if (packageData.lstTBLData.Count < missionStep)
				return null;

			return packageData.lstTBLData[missionStep - 1];
		}
	}

	//--------------------------------------------------------------------------------
	public int UID { get { return packageData.defineTBLData.packageUID; } }
	/// <summary>
	/// Exposes the step that ApplyMission gave, so callers can tell mission rows apart by UID and
	/// STEP.
	/// </summary>
	public byte STEP { get { return missionStep; } }
	//--------------------------------------------------------------------------------
	void Update()
	{
		// Drives the title group's per-frame countdown. TitleGroupUI.Update itself does nothing
		// until its Apply has run.
		if (ui_TitleGroup != null)
			ui_TitleGroup.Update();
	}
	//--------------------------------------------------------------------------------
	public void ApplyTitle( MissionPackageData data, UIScrollView sv )
	{
		// With a null package or scroll view the row keeps its previous contents and layout.
		if (data == null || sv == null)
			return;

		packageData = data;
		// Has to be set before SetPackageImage, which picks the image alpha from it.
		this.isTitleGroup = true;
		//--------------------------------------------------
		UIUtil.SetActive(go_TitleGroup, true);
		UIUtil.SetActive(go_MissionGroup, false);
		//--------------------------------------------------
		ui_TitleGroup.Apply(packageData);
		//--------------------------------------------------
		SetDragScrollView(sv);
		SetPackageImage();
	}
	/// <summary>
	/// Fills the row as one mission step of the package. The step is passed on to MissionGroupUI,
	/// which uses it as a one-based index into the package's step list.
	/// </summary>
	public void ApplyMission(MissionPackageData data, byte step, UIScrollView sv)
	{
		if (data == null || sv == null)
			return;

		packageData = data;
		this.missionStep = step;
		this.isTitleGroup = false;
		//--------------------------------------------------
		UIUtil.SetActive(go_TitleGroup, false);
		UIUtil.SetActive(go_MissionGroup, true);
		//--------------------------------------------------
		ui_MissionGroup.Apply(packageData, step);
		//--------------------------------------------------
		SetPackageImage();
	}
	/// <summary>
	/// Looks for a UIDragScrollView among the row's children and points it at sv, so that dragging
	/// this row scrolls the list. If no helper is found, nothing is linked.
	/// </summary>
	void SetDragScrollView(UIScrollView sv)
	{
		UIDragScrollView dsv = GameObjectUtil.FindChildInComponent<UIDragScrollView>(transform);
		if ( dsv != null)
			dsv.scrollView = sv;
	}
	void SetPackageImage()
	{
		Manage.Utility.SetMissionPackageEmblemAtlas(sprite_PackageImage, packageData.defineTBLData.packageImageName);
		// The emblem is drawn at full opacity in the title row and at 0.3 alpha in mission rows.
		sprite_PackageImage.alpha = isTitleGroup ? 1f : 0.3f;
	}
	//--------------------------------------------------
	// 클릭부분
	//--------------------------------------------------
	public void OnClickPackage()
	{
		// In title mode, a package that is already purchased ignores the click. Otherwise the
		// purchase is handed to onPurchase.
		if (isTitleGroup)
		{
			if (packageData.purchaseData.isPurchased)
				return;

			if (onPurchase != null)
				onPurchase(packageData);
		}
		else
		{
			MissionPackage_StepState state = MissionPackage_StepState.None;
			// In mission mode the manager decides whether this step's reward can be claimed. Only
			// Ready_Reward and any state not listed in the switch reach onComplete.
			state = packageMgr.IsEnableTakeMissionReward(UID, missionStep);
			switch (state)
			{
			case MissionPackage_StepState.Ready_Reward:
				break;
			case MissionPackage_StepState.None:							
			case MissionPackage_StepState.NotPurchase:					    
			case MissionPackage_StepState.Progress:						
			case MissionPackage_StepState.Complete:						
			case MissionPackage_StepState.Error:						
				return;
			// A locked step ignores the click silently, like the other states that return.
			case MissionPackage_StepState.Lock:
				return;
			// Ready_Over is the only state that gives feedback: it opens an alert message box and
			// does not raise onComplete.
			case MissionPackage_StepState.Ready_Over:
				MessageBoxUI.Open( MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString( 936403 ), Manage.Utility.GetString( 936414 ), null );
				return;
			default:													
				break;
			}

			if (onComplete != null)
				onComplete(missionData);
		}

	}
	//--------------------------------------------------------------------------------
	// TitleGroupUI
	//--------------------------------------------------------------------------------
	[Serializable]
	public class TitleGroupUI
	{
		public UISprite sprite_PackageEmblem;
		public UISprite sprite_TimeImage;
		public UILabel label_PackageTitle;
		public UILabel label_VaildDay;
		public UILabel label_RemainTime;
		public UILabel label_PackageDesc;
		public UISprite sprite_ProgressBG;
		public UILabel label_PackageProgress;
		public GoodsPriceUI uiPrice;

		MissionPackageData packageData;
		/// <summary>
		/// Stays false until Apply stores a package, so Update cannot read a null package before
		/// the row is filled.
		/// </summary>
		bool isSetData = false;
		//--------------------------------------------------------------------------------
		public void Apply(MissionPackageData data)
		{
			// Stores the package and draws its static parts once. The remaining time is drawn
			// later, by Update on every frame.
			packageData = data;
			isSetData = true;
			//--------------------------------------------------
			SetPackageBaseInfo();
			SetCostInfo();
			//--------------------------------------------------
		}
		//--------------------------------------------------------------------------------
		public void Update()
		{
			if (isSetData)
			{
				SetRemainTime();
			}
		}
		//--------------------------------------------------------------------------------
		void SetPackageBaseInfo()
		{
			// Title and description come from string table IDs in the package definition, and the
			// emblem sprite comes from its emblem name.
			UIUtil.SetLabel(label_PackageTitle , Manage.Utility.GetString( packageData.defineTBLData.packageNameStringID ) );
			UIUtil.SetLabel(label_PackageDesc , Manage.Utility.GetString( packageData.defineTBLData.missionTextStringID ) );
			Manage.Utility.SetMissionPackageEmblemAtlas(sprite_PackageEmblem , packageData.defineTBLData.packageEmblemName);
		}
		//--------------------------------------------------------------------------------
		void SetRemainTime()
		{
			// Before purchase, the label shows the package's fixed validity period in days and
			// hides the countdown. After purchase, it counts down to purchaseData.expireTime.
			if (!packageData.purchaseData.isPurchased)
			{
				UIUtil.SetActive(label_RemainTime, false);
				UIUtil.SetActive(sprite_TimeImage, false);
				//--------------------------------------------------
				UIUtil.SetActive(label_VaildDay, true);
				UIUtil.SetLabel(label_VaildDay, Manage.Utility.GetStringFormat(packageData.defineTBLData.packageValidDayStringID, packageData.defineTBLData.packageValidDay));
			}
			else
			{
				UIUtil.SetActive(label_VaildDay, false);
				//--------------------------------------------------
				UIUtil.SetActive(label_RemainTime, true);
				UIUtil.SetActive(sprite_TimeImage, true);


				string strRemainTime = string.Empty;

				// Picks the coarsest unit that is still non-zero. For 2 days 5 hours it shows days
				// and hours, for 3 hours 20 minutes hours and minutes, and for 45 minutes 10
				// seconds minutes and seconds. Zero or negative time falls through to the last
				// branch.
				TimeSpan remain = packageData.purchaseData.expireTime.remainTime;
				if (remain.Days >= 1 && remain.TotalSeconds > 0)
				{
					// n일 mm시간 남음
					strRemainTime = Manage.Utility.GetStringFormat(936411, remain.Days, remain.Hours);
				}
				else if (remain.Hours >= 1 && remain.TotalSeconds > 0)
				{
					// mm시간 ss분 남음
					strRemainTime = Manage.Utility.GetStringFormat(936418, remain.Hours, remain.Minutes);
				}
				else if (remain.Seconds > 0 || remain.Minutes > 0)
				{
					// m분 s초 남음
					strRemainTime = Manage.Utility.GetStringFormat(936419, remain.Minutes, remain.Seconds);
				}
				else
				{
					// 패키지 구매 가능 기간이 종료되었습니다.
					strRemainTime = Manage.Utility.GetStringFormat(936420);
					// Once the time has run out, the description label is replaced with a fixed
					// string as well, and this repeats on every frame afterwards.
					UIUtil.SetLabel( label_PackageDesc, 936421 );
				}
				UIUtil.SetLabel(label_RemainTime, strRemainTime);
			}


		}
		//--------------------------------------------------------------------------------
		void SetCostInfo()
		{
			string strProgress = string.Empty;
			UIColor textColor = null;
			UIColor bgColor = null;


			// A purchased package shows its claim progress in place of the price. An unpurchased
			// package shows the price widget.
			if (packageData.purchaseData.isPurchased)
			{
				UIUtil.SetActive(uiPrice, false);
				// When the received count equals the number of step entries, a completion string
				// is shown on one background color. Otherwise the label shows received and total,
				// for example 3 and 5, on another color.
				UIUtil.SetActive(label_PackageProgress, true);
				//--------------------------------------------------
				// 진행도 표시
				if (packageData.purchaseData.btCurrentRecvCount == packageData.lstTBLData.Count)
				{
					// 진행도가 모두 완료되었습니다.
					strProgress = Manage.Utility.GetStringFormat(936417);
					textColor = CustomColor.Color_08;
					bgColor = new UIColor(77f/255f,182f/255f,64f/255f);
				}
				else
				{
					// 진행도 - 4/7
					strProgress = Manage.Utility.GetStringFormat(936415, packageData.purchaseData.btCurrentRecvCount, packageData.lstTBLData.Count);
					textColor = CustomColor.Color_08;
					bgColor = new UIColor(1f, 192f/255f, 0f);
				}
				//--------------------------------------------------
				UIUtil.SetLabel(label_PackageProgress, strProgress);
				label_PackageProgress.color = textColor;
				sprite_ProgressBG.color = bgColor;

			}
			else
			{
				UIUtil.SetActive(label_PackageProgress, false);
				// The price comes from the first slot of the goods data, so the goods must have at
				// least one slot.
				UIUtil.SetActive(uiPrice, true);
				//--------------------------------------------------
				// 재화코스트, 구매옵션
				uiPrice.Apply(packageData.goodsData, packageData.goodsData.slotData[0]);
				uiPrice.bgColor = new UIColor(0f, 52f / 255f, 113f / 255f);
			}

		}

	}
	//--------------------------------------------------------------------------------
	// MissionGroupUI
	//--------------------------------------------------------------------------------
	[Serializable]
	public class MissionGroupUI
	{
		public Unit.ItemUnitUI uiItemUnit;
		public UILabel label_ItemName;
		public UILabel label_MissionName;
		public UILabel label_MissionState;
		public UISprite sprite_Complete;
		public UISprite sprite_StateBG;
		public UISprite sprite_StateLine;
		public UISprite sprite_Lock;

		/// <summary>
		/// Both fields are set only by Apply, and each helper reads them.
		/// </summary>
		MissionPackageData packageData;
		byte missionStep;

		MissionPackageManager mgr { get { return Singleton<MissionPackageManager>.Inst; } }
		/// <summary>
		/// Same one-based lookup as the outer row: step n reads index n - 1 and returns null past
		/// the end.
		/// </summary>
		ShopDirectListData missionData
		{
			get
			{
				if (packageData.lstTBLData.Count < missionStep)
					return null;

				return packageData.lstTBLData[missionStep - 1];
			}
		}
		//--------------------------------------------------------------------------------
		public void Apply(MissionPackageData data, byte step)
		{
			// The step has to be stored before the helpers run, because all of them read
			// missionData or pass missionStep to the manager.
			packageData = data;
			missionStep = step;
			//--------------------------------------------------
			SetLock();
			SetItemName();
			SetMissionName();
			SetMissionProgressState();
		}
		//--------------------------------------------------------------------------------
		void SetLock()
		{
			// An unpurchased package always shows the lock. A purchased one shows it only while
			// the package's missions are not completed and the manager reports Lock for this step.
			bool isLock = false;
			if (!packageData.purchaseData.isPurchased)
			{
				isLock = true;
			}
			else
			{
				if (!packageData.isCompletedMission && mgr.IsEnableTakeMissionReward(packageData.UID, missionStep) == MissionPackage_StepState.Lock)
				{
					isLock = true;
				}
			}
			UIUtil.SetActive(sprite_Lock, isLock);
		}
		//--------------------------------------------------------------------------------
		void SetItemName()
		{
			// Shows the step's reward item with a 128-pixel icon and no tooltip.
			if (uiItemUnit != null)
			{
				uiItemUnit.SetToolTip(null, false);
				uiItemUnit.SetItemIconPrefab(new UIResc((UIBase)AppResc.uiItemIcon128), false);
				uiItemUnit.Apply(new ItemUnit( missionData.missionRewardItemID, missionData.missionRewardItemCount), true);
			}
		}
		//--------------------------------------------------------------------------------
		void SetMissionName()
		{
			//--------------------------------------------------
			// 미션은 클리어해야 할 조건만 보여준다
			//--------------------------------------------------
			UIUtil.SetLabel(label_MissionName, Manage.Utility.GetStringFormat(missionData.missionNameStringID, missionData.missionClearCondition));
		}
		//--------------------------------------------------------------------------------
		void SetMissionProgressState()
		{
			// The reached/ready test uses missionAddClearCondition, while the text uses
			// missionClearCondition. The local variable named missionClearCondition holds the
			// first of these.
			int missionClearCondition = missionData.missionAddClearCondition;
			int currentAchievementCount = packageData.purchaseData.nCurrentAchievementCount;
			byte currentRecvCount = packageData.purchaseData.btCurrentRecvCount;

			//--------------------------------------------------
			bool isCompletedMission = false;
			string strMissionState = string.Empty;
			UIColor textColor = null;
			UIColor bgColor = null;
			UIColor bgLineColor = null;
			//--------------------------------------------------
			if(!packageData.purchaseData.isPurchased)
			{
				// 미구매 상태
				strMissionState = string.Format("{0} / [c][003485]{1}", 0 , missionData.missionClearCondition);
				textColor = CustomColor.Color_11;
				bgColor = CustomColor.Color_06;
				bgLineColor = CustomColor.Color_07;
			}
			else if (missionClearCondition <= currentAchievementCount)
			{
				// The target has been reached. Steps up to the received count are done, and later
				// steps wait for their reward. For example, with 3 rewards received, step 3 shows
				// the complete sprite and step 4 shows the ready state.
				if (missionStep <= currentRecvCount)
				{
					// 보상 수령
					isCompletedMission = true;
					strMissionState = Manage.Utility.GetString(936014);//"완료했어요";
					textColor = CustomColor.Color_11;
					bgColor = CustomColor.Color_08;
					bgLineColor = CustomColor.Color_01;
				}
				else
				{
					// 보상 준비
					strMissionState = Manage.Utility.GetString(936408);//"보상을 받으세요";
					textColor = CustomColor.Color_08;
					bgColor = new UIColor(1f, 192f/255f, 0f);
					bgLineColor = new UIColor(1f, 244f/255f, 82f/255f);
				}
			}
			else
			{
				// 진행중
				int remainCount = missionData.missionClearCondition - (missionClearCondition - currentAchievementCount);
				// Shows progress toward this step's own condition, clamped at 0. With a display
				// condition of 10, an added condition of 30 and 25 achieved, this gives 10 - (30 -
				// 25) = 5 and shows 5 of 10.
				strMissionState = string.Format("{0} / [c][003485]{1}", remainCount >= 0 ? remainCount : 0, missionData.missionClearCondition);
				textColor = CustomColor.Color_11;
				bgColor = CustomColor.Color_06;
				bgLineColor = CustomColor.Color_07;
			}
			//--------------------------------------------------
			
			
			UIUtil.SetActive(sprite_Complete, isCompletedMission);
			// Only the complete sprite depends on the branch flag. Every branch sets text,
			// background and line colors.
			UIUtil.SetLabel(label_MissionState, strMissionState, textColor);
			UIUtil.SetColor(sprite_StateBG, bgColor);
			UIUtil.SetColor(sprite_StateLine, bgLineColor);
		}

	}

}
