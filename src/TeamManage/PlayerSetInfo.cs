namespace TeamManage
{
    /// <summary>
    /// Holds the player list's current roster filter, position filter and sort; Initialize puts
    /// back the defaults (every roster, every position, latest first).
    /// </summary>
    public class PlayerSetInfo
    {
        public TeamManage.Equip.RosterType rosterType { get; private set; }
        public TeamManage.Equip.PlayerFilterType filterType { get; private set; }
        public TeamManage.Equip.PlayerSortType sortType { get; private set; }

        public PlayerSetInfo()
        {
            Initialize();
        }

        public void Initialize()
        {
            rosterType = TeamManage.Equip.RosterType.None;
            filterType = TeamManage.Equip.PlayerFilterType.PosAll;
            sortType = TeamManage.Equip.PlayerSortType.Latest;
        }

        public void SetRosterType(TeamManage.Equip.RosterType type)
        {
            rosterType = type;
        }

        public void SetFilterType(TeamManage.Equip.PlayerFilterType type)
        {
            filterType = type;
        }

        public void SetSortType(TeamManage.Equip.PlayerSortType type)
        {
            sortType = type;
        }
    }
}
