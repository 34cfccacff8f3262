
/*
 * Holds a reward item key and count, looks the item up in ItemTBL on each access and counts the
 * reward valid only when that lookup succeeds.
 */
namespace Club
{
    public class MissionReward
    {
        public int count    = 0;
        public int uID      = 0;

        public MissionReward(int _uID, int _count)
        {
            uID   = _uID;
            count = _count;
        }

        public ItemTBLData  item { get { return (0 < uID) ? ItemTBL.GetData(uID) : null; } }

        public   void    Setting(int _uID, int _count)
        {
            uID = _uID;
            count = _count;
        }

        public   bool    IsVaild()
        {
            return (item != null) ? true : false;
        }
    }
}
