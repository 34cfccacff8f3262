/*
 * Holds the inning, which half of it and both teams' scores for resuming a match, with Clear
 * setting the start-of-game state.
 */
namespace Season
{
    public class ResumeInfo
    {
        public ResumeInfo()
        {

        }

        public int inning { get; private set; }
        public Match.InningType inningType { get; private set; }

        public int awayScore { get; private set; }
        public int homeScore { get; private set; }

        /// <summary>
        /// Resets to the top of inning 1 at 0–0; the constructor does not call this, so inning
        /// reads 0 until Clear runs.
        /// </summary>
        public void Clear()
        {
            this.inning = 1;
            this.inningType = Match.InningType.Top;

            this.awayScore = 0;
            this.homeScore = 0;
        }

        public void SetInning(int inning, Match.InningType inningType)
        {
            this.inning = inning;
            this.inningType = inningType;
        }

        public void SetScore(int awayScore, int homeScore)
        {
            this.awayScore = awayScore;
            this.homeScore = homeScore;
        }
    }
}
