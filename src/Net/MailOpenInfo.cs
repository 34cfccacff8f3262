/*
 * Collects the outcome of opening mails into one object. The setters overwrite the money totals
 * and the balances, and the Add methods append one mail UID, item, player or equipment at a time.
 * The constructor allocates every list, so readers never meet a null collection. Nothing in the
 * class fills the two Show lists; they stay empty until other code fills them.
 */
using System.Collections.Generic;

namespace Net
{
    /// <summary>
    /// 메일 수령 결과: the money, items, players and equipment the opened mails gave, the balances
    /// left after them, and the UIDs of the mails opened. ShowobtainItems/ShowobtainPlayers hold
    /// what the reward box shows.
    /// </summary>
    public class MailOpenInfo
    {
        /// <summary>
        /// Obtained amounts are int while remaining balances are long; each triple is overwritten
        /// whole by its setter, not accumulated.
        /// </summary>
        public int obtainPoint { get; private set; }
        public int obtainCash { get; private set; }
        public int obtainMileage { get; private set; }
        public long remainPoint { get; private set; }
        public long remainCash { get; private set; }
        public long remainMileage { get; private set; }
        public int invenItemCount { get; private set; }

        public List<int> openMailUIDs { get; private set; }
        public ItemUnitsEx obtainItems { get; private set; }
        public List<PlayerBase> obtainPlayers { get; private set; }
        public List<EquipBase> obtainEquips { get; private set; }

        public ItemUnitsEx ShowobtainItems { get; private set; }
        public List<PlayerBase> ShowobtainPlayers { get; private set; }

        /// <summary>
        /// All six collections are created here so Add calls and readers need no null checks.
        /// </summary>
        public MailOpenInfo()
        {
            openMailUIDs = new List<int>();
            obtainItems = new ItemUnitsEx();
            obtainPlayers = new List<PlayerBase>();
            obtainEquips = new List<EquipBase>();
            ShowobtainItems = new ItemUnitsEx();
            ShowobtainPlayers = new List<PlayerBase>();
        }

        public void SetObtainMoney(int point, int cash, int mileage)
        {
            obtainPoint = point;
            obtainCash = cash;
            obtainMileage = mileage;
        }

        public void SetRamainMoney(long point, long cash, long mileage)
        {
            remainPoint = point;
            remainCash = cash;
            remainMileage = mileage;
        }

        public void SetInvenItemCount(int count)
        {
            invenItemCount = count;
        }

        public void AddOpenMailUID(int mailUID)
        {
            openMailUIDs.Add(mailUID);
        }

        /// <summary>
        /// The ID and count are wrapped in a new ItemUnitEx and appended as they are; the same
        /// itemID added twice gives two entries, not a merged count.
        /// </summary>
        public void AddObtainItem(int itemID, int itemCount)
        {
            obtainItems.Add(new ItemUnitEx(itemID, itemCount));
        }

        public void AddObtainPlayer(PlayerBase player)
        {
            obtainPlayers.Add(player);
        }

        public void AddObtainEquip(EquipBase equip)
        {
            obtainEquips.Add(equip);
        }
    }
}
