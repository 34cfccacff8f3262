/*
 * Shows one training slot through three serializable sub-panels. OffTraining covers a slot that
 * isn't active (cost, required item, trainer text), OnTraining covers an active slot (the
 * in-progress or completed group), and TrainingInfo is refreshed in either case with step sprites,
 * a step label and a remaining-time label. Init fills the fixed text of the first two panels, and
 * Apply picks the panel to show from slot.isActive. Cost and time are reduced by the club buff
 * discount before display, and a buff-rate suffix is added when the matching buff is in use.
 */
using UnityEngine;
using ClubBuffType = Club.ClubBuffType;

public class TrainingActiveSlotUI : UIBase
{
	// Training 되어 진행상황 나오는 Area
        [System.Serializable]
        public class OnTraining
    	{
        	[SerializeField] private GameObject root;
           	public TrainingSlotData		slot	{get; private set;}
		
		[SerializeField] private GameObject	group_Progress;
		[SerializeField] private GameObject	group_Complete;

		[SerializeField] private UILabel label_openItemList;
		[SerializeField] private UILabel label_complete;
		
		[SerializeField] private UILabel	label_State;

		public void Init()
		{
			UIUtil.SetLabel(label_openItemList, 925619);	// 925619	You're able to add an item to speed up!
			UIUtil.SetLabel(label_complete, 925625);		// 925625	Training is complete!		
		}

		public void SetActive(bool active)
		{
			if( null != root)
				UIUtil.SetActive(root, active);
		}

		public void Apply(TrainingSlotData slot)
		{
			Apply_State(slot);		
		}
		
		/// <summary>
		/// Only the training and complete states change the display; a slot that is neither keeps
		/// the groups and state label from an earlier Apply.
		/// </summary>
		private void Apply_State(TrainingSlotData slot)
		{
			if( slot.isTraining ) 
			{
				UIUtil.SetActive(group_Progress, true);
				UIUtil.SetActive(group_Complete, false);

				UIUtil.SetLabel(label_State, 925647, CustomColor.Color_22);		// 925647	In Progess...			
			}
			else if( slot.isComplete ) 
			{
				UIUtil.SetActive(group_Progress, false);
				UIUtil.SetActive(group_Complete, true);	
				
				UIUtil.SetLabel(label_State, 912025, CustomColor.Color_17);		// 912025	Completed	
			}
		}
	}

	// Title에 비활성화 인 경우 나오는 Area
    	[System.Serializable]
        public class OffTraining
    	{
        	[SerializeField] private GameObject root;
		
		[SerializeField] private UILabel		label_Btn;
		
		[SerializeField] private UILabel 	label_Trainer;
		[SerializeField] private UILabel	label_Cost;		
		[SerializeField] private UILabel	label_CostTitle;
		
		[SerializeField] private GameObject	itemInfo;
		[SerializeField] private UILabel	label_Item;
		[SerializeField] private UILabel	label_ItemCount;
		[SerializeField] private UITexture	texture_Icon;

		public void Init()
		{
			UIUtil.SetLabel(label_Item, 925651);		// 925651	Cost
			UIUtil.SetLabel(label_CostTitle, 925617);	// 925617	Collect coin to be a coach	
			UIUtil.SetLabel(label_Btn, 925618);		// 925618	Training has not begun				
		}

		public void SetActive(bool active)
		{
			if( null != root)
				UIUtil.SetActive(root, active);
		}

		public void Apply(TrainingCostData.Cost cost)
		{
			if( cost == null)
				return;

			Apply_Trainer(cost);
			Apply_Cost(cost);
		}

		/// <summary>
		/// A zero item count hides the item row and shows the no-item text. Otherwise the row shows
		/// the item looked up by trainingCostItemKind, and a null lookup returns before any label
		/// changes.
		/// </summary>
		private void Apply_Trainer(TrainingCostData.Cost data)
		{
			if(data.trainingCostItemCount == 0){
				UIUtil.SetActive(itemInfo, false);
				UIUtil.SetActive(label_Trainer, true);
			
				UIUtil.SetLabel(label_Trainer, 925615, CustomColor.Color_11);	// 925615	Training doesn't require any special items!		
				SetItemInfo(false, 0, null);
			}else{
				ItemTBLData itemData = ItemTBL.GetData(data.trainingCostItemKind);
				if( itemData == null)
					return;
					
				UIUtil.SetActive(label_Trainer, false);
				SetItemInfo(true, data.trainingCostItemCount, itemData);			
			}
		}

		private void Apply_Cost(TrainingCostData.Cost data)
		{
			int money = data.trainingCostMoney;

			// Manage - Update the Buff Rule New Salary system( for TeamBudget ) 
			int discountValue = Club.Utility.CalcBuff_Discount( money, ClubBuffType.Training_Gold );
			// The discount is taken off before either branch, so both show the reduced amount:
			// with trainingCostMoney 1000 and a discount of 100, the label shows 900.
			money -= discountValue;

			// If the buff is in use but no buff slot is found, neither branch writes the label, so
			// the earlier cost text stays.
			if( Club.Utility.IsUseBuff( ClubBuffType.Training_Gold ) )
			{
				ClubBuffData buffSlotData = Club.Utility.GetBuffSlotByType( ClubBuffType.Training_Gold );
				if( buffSlotData != null )
				{
					string buffrate = Club.Utility.GetStringBuffEff( buffSlotData );
				
					if( null != label_Cost )					
					{
						label_Cost.fontSize = 16;
						UIUtil.SetLabel( label_Cost, Manage.Utility.GetStringFormat( 925659, Manage.Utility.GetMoneyText( money ), buffrate ) );	// 925659	CHANGE!{0}(Buff:{1})
					}					
				}
			}
			else
			{	
				if( null != label_Cost )
				{
					label_Cost.fontSize = 20;
					UIUtil.SetLabel(label_Cost, Manage.Utility.GetMoneyText(money), ContentsColorTBL.GetUIColor(20));
				}
			}			
		}

		/// <summary>
		/// itemInfo visibility follows bActive, but the count label and icon are written only when
		/// itemData is given; with null they keep their old content.
		/// </summary>
		private void SetItemInfo(bool bActive, int itemCount, ItemTBLData itemData)
		{
			UIUtil.SetActive(itemInfo, bActive);

			if( itemData != null){
				UIUtil.SetLabel(label_ItemCount, 	string.Format(Manage.Utility.GetString(925652), Manage.Utility.GetString(itemData.itemName), itemCount ));	// 925652	{0} {1}/1				
				UIUtil.SetTexture(texture_Icon, 		Manage.Utility.GetItemIcon(itemData.uID));
			}
		}
	}
	

	[System.Serializable]
        public class TrainingInfo
    	{
		[SerializeField] private GameObject	root;

		[SerializeField] private UISprite[]	sprite_State;
		[SerializeField] private GameObject[]	sprite_State_Eff;

		[SerializeField] private UILabel	label_State;

		[SerializeField] private UISprite	sprite_remainTime;
		[SerializeField] private UILabel		label_remainTime;

		public void Clear()
		{
			UIUtil.SetLabel(label_remainTime, "-");
			UIUtil.SetColor(sprite_remainTime, CustomColor.Color_08);		
		}

		public void SetActive(bool active)
		{
			if( null != root)
				UIUtil.SetActive(root, active);
		}
		
		public void Apply(TrainingSlotData slot)
		{
			Apply_SpriteState(slot.trainingStep, slot.trainingStepMax);
			Apply_LabelState(slot);
			Apply_RemainTime(slot);
			Apply_StepEffect(slot);
		}

		/// <summary>
		/// Turns all step effects off, then colours each step sprite. With 5 sprites,
		/// trainingStepMax 3 and trainingLevel 2, index 0 gets the completed colour, index 1 the
		/// current colour and index 2 the idle colour, while indexes 3 and 4 are set inactive.
		/// </summary>
		public void Apply_SpriteState(int trainingLevel, int trainingStepMax)
		{		
			for(int i=0; i<sprite_State_Eff.Length; i++){
				UIUtil.SetActive(sprite_State_Eff[i], false);
			}
			
                        for (int nIndex = 0; nIndex < sprite_State.Length; nIndex++)
                        {
				if( null == sprite_State[nIndex] )
					continue;

				UIUtil.SetActive(sprite_State[nIndex], (trainingStepMax-1) < nIndex ? false : true );

				// The loop ends at the first sprite whose enabled flag reads false, so no later
				// sprite is toggled or coloured.
				if(sprite_State[nIndex].enabled == false)
					return;
					
				if(nIndex == trainingLevel-1)	{
					UIUtil.SetColor(sprite_State[nIndex], CustomColor.Color_22);		// 트레이닝 중인거(?)
				}												
				else if(nIndex < trainingLevel-1) {
					UIUtil.SetColor(sprite_State[nIndex], CustomColor.Color_17);		// 완료인 거
				}
				else{
					UIUtil.SetColor(sprite_State[nIndex], CustomColor.Color_11);		// 아무 이벤트가 없는(?) 거
				}				
			}
		}
		
		/// <summary>
		/// Lights only the current step's effect, after Apply_SpriteState has cleared them all. It
		/// relies on trainingStep being between 1 and the length of sprite_State_Eff.
		/// </summary>
		private void Apply_StepEffect(TrainingSlotData slot)
		{
			if(slot.isComplete){
				UIUtil.SetActive(sprite_State_Eff[slot.trainingStep-1], true);
			}				
		}
		
		private void Apply_LabelState(TrainingSlotData slot)
		{
			// The text from GetTrainingStateText is used as a format pattern, and trainingStep
			// fills its {0}; "-" has no placeholder and shows as it is.
			UIUtil.SetLabel(label_State, string.Format(GetTrainingStateText(slot), slot.trainingStep));	// {step# Step}
		}

		private void Apply_RemainTime(TrainingSlotData slot)
		{
			if(slot.isTraining)
			{
				SetRemainTime(slot.expireTimer.totalSeconds, slot.expireTimer.days, slot.expireTimer.hours, slot.expireTimer.minutes, slot.expireTimer.seconds, 20);	
				UIUtil.SetColor(sprite_remainTime, ContentsColorTBL.GetUIColor(7));
			}
			else if(slot.isComplete)
			{
				SetRemainTime(0, 0, 0, 0, 0, 20);	
			}
			else{			
				// Every slot that is neither training nor complete, inactive ones included, shows
				// the cost's clear time here.
				int trainingClearTime = slot.cost.trainingClearTime;
				
				// Manage - Update the Buff Rule New Salary system( for TeamBudget ) 
				int discountValue = Club.Utility.CalcBuff_Discount( trainingClearTime, ClubBuffType.Training_Time );
				trainingClearTime -= discountValue;
				
				// The clear time is read as minutes, because this constructor takes hours, minutes
				// and seconds. 90 minutes with no discount gives TotalSeconds 5400 with Hours 1
				// and Minutes 30; 45 minutes gives 2700 seconds.
				System.TimeSpan span 		= new System.TimeSpan(0, trainingClearTime, 0);
				SetRemainTime(span.TotalSeconds, span.Days, span.Hours, span.Minutes, span.Seconds, 10);
			}
		}

		/// <summary>
		/// 3600 seconds or more picks the day/hour/minute format and anything shorter the
		/// minute/second format, so 5400 uses the first and 2700 the second. The buff suffix is
		/// added only when the time buff is in use and its slot is found; when that slot is null,
		/// the text isn't written but the colour below still is.
		/// </summary>
		private void SetRemainTime(double wholeSeconds, int day, int hour, int minuite, int second, int labelColor)
		{
			if( Club.Utility.IsUseBuff( ClubBuffType.Training_Time ) )
			{
				ClubBuffData buffSlotData = Club.Utility.GetBuffSlotByType( ClubBuffType.Training_Time );
				if( buffSlotData != null )
				{
					string buffrate = Club.Utility.GetStringBuffEff( buffSlotData );
					
					UIUtil.SetLabel( label_remainTime, Manage.Utility.GetStringFormat( 925660,  ( 3600.0 <= wholeSeconds ) ? Manage.Utility.GetStringFormat(925611, day, hour, minuite) : Manage.Utility.GetStringFormat(925635, minuite, second), buffrate ) );	// 925660	CHANGE!{0}(Buff:{1})
									
				}
			}
			else
			{
				UIUtil.SetLabel(label_remainTime, ( 3600.0 <= wholeSeconds ) ? Manage.Utility.GetStringFormat(925611, day, hour, minuite) : Manage.Utility.GetStringFormat(925635, minuite, second));
			}

			UIUtil.SetColor(label_remainTime, ContentsColorTBL.GetUIColor(labelColor));
		}

		/// <summary>
		/// The checks run in order, so an inactive slot gets the 925612 text whatever its training
		/// or complete flags say.
		/// </summary>
		private string GetTrainingStateText(TrainingSlotData slot)
		{
			if( !slot.isActive )
				return Manage.Utility.GetString(925612);	// 925612 N/A
				
			if( slot.isTraining )
				return Manage.Utility.GetString(925613);	// 925613 {step# Step} 
			
			if( slot.isComplete )
				return Manage.Utility.GetString(925614);	// 925614 {step# Step} 
				
			return "-";
		}		
	}
	
	[SerializeField] private TrainingActiveSlotUI.OnTraining		onTraining;
	[SerializeField] private TrainingActiveSlotUI.OffTraining		offTraining;
	
	[SerializeField] private TrainingActiveSlotUI.TrainingInfo	trainingInfo;

	public override void Init()
	{
		onTraining.Init();
		offTraining.Init();
	}

	/// <summary>
	/// Resets only the remaining-time label and sprite colour; the other panels keep their content
	/// until the next Apply.
	/// </summary>
	public override void Clear()
	{
		trainingInfo.Clear();
	}
	
	public override void SetActive(bool active)
	{
		base.SetActive(active);
	}

	/// <summary>
	/// Both branches refresh trainingInfo, but only the shown panel is applied, so the hidden one
	/// keeps stale content.
	/// </summary>
	public void Apply(TrainingSlotData slot)
	{		
		if( !slot.isActive)
		{
			offTraining.SetActive(true);
			onTraining.SetActive(false);
			offTraining.Apply(slot.cost);
			trainingInfo.Apply(slot);
		}
		else
		{
			offTraining.SetActive(false);
			onTraining.SetActive(true);
			onTraining.Apply(slot);
			trainingInfo.Apply(slot);
		}
	}
}
