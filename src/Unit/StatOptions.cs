namespace Unit
{
    /// <summary>
    /// The stat options a UI piece shows (set in the inspector), handed on as one flag set.
    /// </summary>
    [System.Serializable]
    public class StatOptions
    {
        public PlayerBase.StatsOption[] options;

        public Bit32Flag Get()
        {
            Bit32Flag flag = new Bit32Flag();
            if (options != null)
            {
                foreach (PlayerBase.StatsOption option in options)
                    flag.Active((int)option);
            }
            return flag;
        }
    }
}
