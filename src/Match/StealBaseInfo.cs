/*
 * Holds a flag and a delay time for each of the three steal routes. GameInfo.isSteal reads the
 * flags, and Reset clears all six fields.
 */
namespace Match
{
    public class StealBaseInfo
    {
        public float stealDelayTime1Bto2B;
        public float stealDelayTime2Bto3B;
        public float stealDelayTime3BtoHome;

        public bool steal1Bto2B;
        public bool steal2Bto3B;
        public bool steal3BtoHome;

        public StealBaseInfo()
        {
        }

        public void Reset()
        {
            stealDelayTime1Bto2B = 0;
            stealDelayTime2Bto3B = 0;
            stealDelayTime3BtoHome = 0;

            steal1Bto2B = false;
            steal2Bto3B = false;
            steal3BtoHome = false;
        }
    }
}
