namespace Season
{
    /// <summary>
    /// 자동 진행: plays a run of season matches one after another (the simulation count the user
    /// chose). The season main view hands each next match on through Next; Break ends the run.
    /// </summary>
    public class AutoPlayer
    {
        public static AutoPlayer Inst { get { return Singleton<AutoPlayer>.Inst; } }

        public bool isPlaying { get; private set; }
        private int remainCount;

        public void Play(int count)
        {
            remainCount = count;
            isPlaying = (0 < count);
        }

        /// <summary>
        /// Starts the next match of the run; when none is left or it cannot start, the run ends.
        /// </summary>
        public bool Next()
        {
            if (false == isPlaying)
                return false;

            if (remainCount <= 0 || false == SeasonAutoTool.StartMatch())
            {
                Break();
                return false;
            }

            --remainCount;
            return true;
        }

        public void Break()
        {
            isPlaying = false;
            remainCount = 0;
        }
    }
}
