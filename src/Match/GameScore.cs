namespace Match
{
    /// <summary>
    /// The score of a match: the inning and half being played, each side's runs in total and by
    /// inning, and each side's hits, walks and errors. The away side bats in the top half, the home
    /// side in the bottom. inningLimit is the last inning a tie may go to.
    /// </summary>
    public class GameScore
    {
        public int inning { get; private set; }
        public InningType inningType { get; private set; }
        public int inningLimit { get; private set; }

        public int awayScore { get; set; }
        public int homeScore { get; set; }

        public BaseRecord awayRecord { get; private set; }
        public BaseRecord homeRecord { get; private set; }

        public ScoreBoard awayInningScore { get; private set; }
        public ScoreBoard homeInningScore { get; private set; }

        /// <summary>
        /// Runs of the half inning being played.
        /// </summary>
        public int inningScore { get { return GetInningScore(inning, inningType); } }

        public GameScore()
        {
            awayRecord = new BaseRecord();
            homeRecord = new BaseRecord();
            Reset(1, (int)Inning.Nine);
        }

        /// <summary>
        /// A new game from the top of startInning, scoreless.
        /// </summary>
        public void Reset(int startInning, int maxInning)
        {
            inning = startInning;
            inningType = InningType.Top;
            inningLimit = maxInning;
            awayScore = 0;
            homeScore = 0;
            awayRecord.Reset();
            homeRecord.Reset();
            awayInningScore = new ScoreBoard(maxInning);
            homeInningScore = new ScoreBoard(maxInning);
        }

        public GameScore Clone()
        {
            GameScore score = new GameScore();
            score.inning = inning;
            score.inningType = inningType;
            score.inningLimit = inningLimit;
            score.awayScore = awayScore;
            score.homeScore = homeScore;
            score.awayRecord = new BaseRecord(awayRecord);
            score.homeRecord = new BaseRecord(homeRecord);
            score.awayInningScore = awayInningScore.Clone();
            score.homeInningScore = homeInningScore.Clone();
            return score;
        }

        public void SetInning(int value) { inning = value; }
        public void SetInningType(InningType value) { inningType = value; }

        /// <summary>
        /// Runs for the side at bat, to its total and to this inning.
        /// </summary>
        public void AddScore(int value)
        {
            if (inningType == InningType.Top)
            {
                awayScore += value;
                awayInningScore.AddScore(inning, value);
            }
            else
            {
                homeScore += value;
                homeInningScore.AddScore(inning, value);
            }
        }

        /// <summary>
        /// Top to bottom of the same inning, bottom to top of the next.
        /// </summary>
        public void ChangeInning()
        {
            if (inningType == InningType.Top)
            {
                inningType = InningType.Bottom;
            }
            else
            {
                inningType = InningType.Top;
                ++inning;
            }
        }

        public int GetInningScore(int inning, InningType type)
        {
            return type == InningType.Top ? awayInningScore.GetScore(inning) : homeInningScore.GetScore(inning);
        }

        /// <summary>
        /// Games are decided from the 9th on (a shorter game starts later, not ends sooner): the home
        /// side ahead once the top half has ended (it does not bat), the home side going ahead in
        /// the bottom half, or the bottom half ended with a winner. A tie goes on to extra innings
        /// and is a draw when the bottom of inningLimit ends.
        /// </summary>
        public bool IsGameEnd(int outCount)
        {
            if (inning < (int)Inning.Nine)
                return false;

            if (inningType == InningType.Top)
                return 3 <= outCount && awayScore < homeScore;

            if (awayScore < homeScore)
                return true;

            return 3 <= outCount && (awayScore != homeScore || inningLimit <= inning);
        }
    }
}
