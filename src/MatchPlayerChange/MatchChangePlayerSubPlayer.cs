/*
 * Shows one bench player in the substitute list. The slot displays a card, stamina bar, position
 * label, a warning for an unfamiliar position, a background marking pitchers with no outs
 * recorded, and a change button. Apply fills the slot and resets the select, warning and
 * change-button states. The parent list sets those states afterwards. Clicking the card or the
 * change button forwards to the callbacks the list assigned.
 */
using SmallCardItem = Card.SmallCardItem;
using UnityEngine;
using Match;
using System;
using Unit;

namespace MatchPlayerChange
{
    public class MatchChangePlayerSubPlayer : UIBase
    {
		[SerializeField] private UIWidget widget_Root;
		[SerializeField] private GameObject object_CardPrefab;
		[SerializeField] private UIButton button_Change;
		[SerializeField] private UIProgressBar progress_Stamina;
		[SerializeField] private UILabel label_Position;		
		[SerializeField] private UISprite sprite_Warning;
		[SerializeField] private UISprite sprite_DiableBG;
		[SerializeField] private StringUIs unit_Strings;
		
		private SmallCardItem smallCard;
		public Action<PlayerChangeData> onSelect { get; set;}
		public Action onChange { get; set;}
		public bool isImpossibleChange = false;
		
		public PlayerChangeData player { get; private set; }
		#region Clear
		public override void Clear ()
		{
			player = null;
			base.Clear();
		}
		#endregion

		/// <summary>
		/// A null player hides the slot instead of clearing its contents.
		/// </summary>
		public void Apply(PlayerChangeData _player)
		{
			if (_player == null) {
				SetActive(false);
				return;
			}
			player = _player;
			SetActive(true);
			SetPosWarning(false);
			SetPlayerCard(_player.player);	
			SetChangalbe(false);
			SetStamina(_player.player);
			SetPosition(_player);		
			SetSelect(false);
			SetDisableBG(_player.player);
			StringUIs.SetLabel(unit_Strings, 0, 910039);
		}
		
		#region Apply
		public void SetSelect(bool bSelect)
		{
			if (smallCard != null) {
				smallCard.SetSelected(bSelect, Card.SelectType.Src);
			}
		}

		public void SetPosWarning(bool bWarning)
		{
			if (sprite_Warning != null) {
				UIUtil.SetActive(sprite_Warning, bWarning);
			}
		}
		
		/// <summary>
		/// Shows the warning when the player's stat for the given position is 0 or less; NONE
		/// leaves it off.
		/// </summary>
		public void SetPosWarning(PlayerPosition pos)
		{
			SetPosWarning(false);
			if (player != null) {
				if (pos != PlayerPosition.NONE) {
					int value = player.player.playerBase.GetPositionStat(pos);
					SetPosWarning((0<value?false:true));
				}
			}
		}


		/// <summary>
		/// The button appears only when requested and the change is not marked impossible.
		/// </summary>
		public void SetChangalbe(bool bActive)
		{
			if (button_Change != null) {
				UIUtil.SetActive(button_Change, !isImpossibleChange && bActive);
			}
		}

		private void SetPlayerCard(Player _player)
		{
			if (widget_Root == null) {
				return;
			}
			// The card is instantiated once under widget_Root and reused on later Apply calls.
			if (smallCard == null) {
				smallCard = UIUtil.GetPrefab<SmallCardItem>(widget_Root.gameObject, object_CardPrefab);
			}
			if (smallCard != null) {
				smallCard.Apply (_player);
				smallCard.onClick = OnSelect;
				smallCard.SetConditionActive (true);
			}
		}

		private void SetPosition(PlayerChangeData _player)
		{
			if (label_Position != null) {
				// Pitchers are named by their pitcher slot index, with separate naming in all-star
				// games; other players get the English name of their batting position.
				if (_player.lineupData.IsPitcherPosition()) {
					if (Match.Instance.gameMgr.isAllStar) {
						UIUtil.SetLabel(label_Position, Manage.Utility.GetAllStarPositionPitcherName(_player.lineupData.pitcher_idx));
					} else {
						UIUtil.SetLabel(label_Position, Manage.Utility.GetLineupPositionPitcherName(_player.lineupData.pitcher_idx));
					}
				}else{
					UIUtil.SetLabel(label_Position, Manage.Utility.GetPositionNameENG(_player.lineupData.batter_pos));
				}
			}
		}

		private void SetStamina(Player player)
		{
			if (progress_Stamina != null) {
				UIUtil.SetProgressBar(progress_Stamina, player.StaminaRate, player.lineupData.IsPitcherPosition());
			}
		}
		#endregion

		/// <summary>
		/// The card's player id argument is ignored; the slot reports its stored PlayerChangeData
		/// instead.
		/// </summary>
		private void OnSelect(int playerID)
		{
			if (onSelect != null) {
				onSelect(player);
			}
		}
		
		private void SetDisableBG(Player player)
		{
			// Shows the disabled background when the player's pitching record has 0 or fewer outs.
			bool bValue = (player.pitcherRec.record[(int)PitcherRecord.Type.Outs] <= 0) ? true : false;
			UIUtil.SetActive(sprite_DiableBG, bValue);
		}

		public void OnChange()
		{
			if (onChange != null) {
				onChange();
			}
		}
    }
}
