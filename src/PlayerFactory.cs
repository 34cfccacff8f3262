/*
 * Creates PlayerBase cards from the PlayerTBL table by player ID, then layers caller-supplied
 * progress and lineup values on top. Every overload funnels into the two-ID version, which returns
 * null when the table has no entry. Each later overload checks for null before assigning anything.
 */
using UnityEngine;

public class PlayerFactory
{	
	// data ---------------------------------------------------------------
	// 뉴카드 생성
	public static PlayerBase BuildNewCard(int uniqueID, int playerID)
	{
		// Excel DB 참조
		PlayerData playerData = PlayerTBL.GetData(playerID);
		if (playerData == null) {
			return null;
		}

		// 만들기
		return new PlayerBase(uniqueID, playerData);
	}

	// 뉴카드 생성
	public static PlayerBase BuildNewCard(int playerID)
	{
		// Reuses the player ID as the unique ID, so BuildNewCard(1001) builds a card whose
		// uniqueID is 1001.
		return BuildNewCard(playerID, playerID);
	}

	// 뉴카드 생성
	public static PlayerBase BuildNewCard(int playerID, int enchant, int exp)
	{
		PlayerBase cardInfo = BuildNewCard(playerID);
		if (cardInfo != null) {
			cardInfo.playerEnchant = enchant;
			cardInfo.trainingEXP = exp;
        }
		
		return cardInfo;
	}

	// 뉴카드 생성
	public static PlayerBase BuildNewCard(int uniqueID, int playerID, int enchant, int trainingPoint, int recharter, ConditionState condition, float staminaValue, int exp, byte bLock, int skillUID, long playerPrice, byte btRecharterAble)
	{
		// Unlike the single-ID path, this keeps the given uniqueID separate from playerID.
		PlayerBase cardInfo = BuildNewCard(uniqueID, playerID);
		if (cardInfo != null) {
			cardInfo.playerEnchant	= enchant;
			cardInfo.trainingEXP	= exp;
			cardInfo.trainingPoint	= trainingPoint;
			cardInfo.remainRecharter= recharter;
			cardInfo.SetRentalState(btRecharterAble);
			cardInfo.condition		= condition;
			cardInfo.staminaValue	= staminaValue;
			// Any nonzero lock byte marks the card as locked.
			cardInfo.isLock			= 0 < bLock ? true : false;
			cardInfo.skillUID		= skillUID;
			cardInfo.price			= playerPrice;

            Debug.LogErrorFormat("Name : {0}, Enchant : {1}, Overall : {2}", cardInfo.name, cardInfo.playerEnchant, cardInfo.overall);

        }

		return cardInfo;
	}

	// 뉴카드 생성
	public static PlayerBase BuildNewCard(int playerID, int position, int slotIndex, int enchant, int exp, ConditionState condition, float staminaValue)
	{
		PlayerBase cardInfo = BuildNewCard(playerID, enchant, exp);
		if (cardInfo != null) {
			// The position and slot go into either the pitcher fields or the batter fields,
			// depending on the card's type, and the other pair is left as built. position is cast
			// straight to PlayerPosition without a range check.
			if (cardInfo.isPitcher) {
				cardInfo.pitcherPosition	= (PlayerPosition)position;
				cardInfo.pitcherIndex		= slotIndex;
			} else {
				cardInfo.batterPosition		= (PlayerPosition)position;
				cardInfo.batterIndex		= slotIndex;
			}
			cardInfo.condition				= condition;
			cardInfo.staminaValue			= staminaValue;
			return cardInfo;
		}
		return null;
	}
	
}
