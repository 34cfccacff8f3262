namespace Season
{
    /// <summary>
    /// The season's auto play, running the user's matches one after another; the match scene and
    /// the reward pick skip their waits while it plays, and a break stops it.
    /// </summary>
    public class AutoPlayer : Singleton<AutoPlayer>
    {
        public bool isPlaying { get; private set; }

        public void Break()
        {
            this.isPlaying = false;
        }
    }
}
