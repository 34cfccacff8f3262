using UnityEngine;

namespace Match
{
    /// <summary>
    /// 목표시간 초과로 인해 정리된 유닛을 전환가능한 때가 오면 전환해줌
    /// </summary>
    public class xChangeData
    {
        public int seqNO;
        public int inPlayerID;
        public int outPlayerID;

        #region compare(padding)
        /// <summary>
        /// Sorts change records by ascending seqNO.
        /// </summary>
        public static int Compare(xChangeData left, xChangeData right)
        {
            if (left.seqNO > right.seqNO)
                return 1;
            else if (left.seqNO < right.seqNO)
                return -1;
            return 0;
        }
        #endregion
    }

    /// <summary>
    /// Load-time에 해당시점 진행경기의 시즌레코드버퍼를 복원 및 라이브업데이트를 함
    /// </summary>
    public class xPlayerRecord
    {
        public int playerID;
        public int recordType;
        public int recordValue;

        public xPlayerRecord(int pID=0, int type=0, int value=0)
        {
            this.playerID = pID;
            this.recordType = type;
            this.recordValue = value;
        }
    }

    /// <summary>
    /// Load-time에 해당시점 진행경기의 스트릭레코드버퍼를 복원 및 라이브업데이트를 함
    /// </summary>
    public class xStreakRecord
    {
        public int playerID;
        public int recordType;
        public StreakRecord.Value recordValue;

        public xStreakRecord(int pID, int type, StreakRecord.Value value)
        {
            this.playerID = pID;
            this.recordType = type;
            this.recordValue = value;
        }

        /// <summary>
        /// Wraps a plain int in a StreakRecord.Value.
        /// </summary>
        public xStreakRecord(int pID, int type, int value):
            this(pID, type, new StreakRecord.Value(value)) {}
    }

    #region INTERNAL TYPES
    /// <summary>
    /// 대타/대주자시 사용할 (id, pitcherID) 
    /// </summary>
    public struct xRunnerData
    {
        public int playerID;  // player unique-id
        public int pitcherID; // runner spot's previous pitcher id

        public xRunnerData(int playerID, int pitcherID)
        {
            this.playerID = playerID;
            this.pitcherID = pitcherID;
        }

        /// <summary>
        /// This hides rather than overrides object.ToString, so string formatting of a boxed value
        /// does not use it.
        /// </summary>
        public string ToString()
        {
            return string.Format("{0}/{1}", this.playerID, this.pitcherID);
        }
    }

    public struct xInningScore
    {
        public ushort inning;
        public ushort score;

        public xInningScore(int inning, int score)
        {
            // Values are cast to ushort; negative or oversized numbers wrap.
            this.inning = (ushort)inning;
            this.score = (ushort)score;
        }
    }
    #endregion

}
