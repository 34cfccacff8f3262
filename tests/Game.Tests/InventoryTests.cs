using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
    // The user's items as ItemManager keeps them and the item screens spend them.
    public class InventoryTests
    {
        static ItemManager Fresh()
        {
            ItemManager mgr = Singleton<ItemManager>.Inst;
            mgr.Initialize();
            return mgr;
        }

        // The exp-up screen lets no more be chosen than the stack holds; the reply's use then
        // takes the stack off the inventory.
        [Fact]
        public void ExpItemsChosenUpToTheStackThenUsedUp()
        {
            ItemManager mgr = Fresh();
            mgr.AddItem(501, 9001, 2);
            mgr.AddItem(501, 9001, 1);          // the same unique ID stacks
            var tbl = new ItemTBLData { uID = 9001, itemEffectValue = 50, itemEffectCategory = (int)ITEM_EFFECT_CATEGORY.EquipExpUpItem };

            var help = new EquipExpUpHelper.HelpItem(tbl);
            Assert.Equal(501, help.uniqueID);
            Assert.Equal(3, help.holdCount);
            Assert.True(help.OnPlus());
            Assert.True(help.OnPlus());
            Assert.True(help.OnPlus());
            Assert.False(help.OnPlus());        // none left to choose
            Assert.False(help.isPlusEnable);
            Assert.Equal(3, help.usedCount);

            Assert.True(mgr.UseItem(help.uniqueID, help.usedCount));
            ItemData left;
            Assert.False(mgr.GetItemByUniqueID(501, out left));
            Assert.Null(mgr.GetItemByItemID(9001));
            Assert.Equal(0, mgr.totalCount);
        }

        // An item the user does not hold cannot be chosen at all.
        [Fact]
        public void ItemNotHeldCannotBeChosen()
        {
            Fresh();
            var help = new EquipExpUpHelper.HelpItem(new ItemTBLData { uID = 9002, itemEffectValue = 10 });
            Assert.Equal(0, help.uniqueID);
            Assert.False(help.OnPlus());
            Assert.Equal(0, help.usedCount);
        }

        // Part of a stack used leaves the rest; the server's count replaces it; at zero it goes.
        [Fact]
        public void CountsFollowUseAndTheServersCount()
        {
            ItemManager mgr = Fresh();
            mgr.AddItem(601, 9003, 10);
            mgr.AddItem(602, 9004, 1);
            Assert.Equal(2, mgr.totalCount);

            Assert.True(mgr.UseItem(601, 3));
            ItemData data;
            Assert.True(mgr.GetItemByUniqueID(601, out data));
            Assert.Equal(7, data.nStackCount);

            Assert.True(mgr.ChangeItemCount(601, 4));
            Assert.Equal(4, mgr.GetItemByItemID(9003).nStackCount);
            Assert.True(mgr.ChangeItemCount(601, 0));
            Assert.False(mgr.GetItemByUniqueID(601, out data));
            Assert.Equal(1, mgr.totalCount);

            Assert.False(mgr.UseItem(999, 1));  // unknown unique ID changes nothing
            Assert.Equal(1, mgr.totalCount);
        }
    }
}
