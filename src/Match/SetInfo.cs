using UnityEngine;

namespace Match
{
    /// <summary>
    /// 게임을 위한 입력 정보
    /// </summary>
    public class SetInfo
    {
        public int gameNo { get; set; }               // 게임 식별 정보        
        public GameLevel gameLevel { get; set; }      // 게임 난이도
        public GameRule gameRule { get; set; }        // 게임룰
        private int _gamInning { get; set; }
        public int gameInning  // 게임 정규이닝
        {
            get { return this._gamInning; }
            set { this._gamInning = value; }
        }
        private int _maxInning { get; set; }
        public int gameMaxInning // 게임 최대이닝
        {
            get { return this._maxInning; }
            set { this._maxInning = value; }
        }
        public PlayStyle playStyle { get; set; }      // 경기 플레이 스타일
        public int passInning { get; set; }           // 이닝 넘기기
        public int stadiumID { get; set; }            // 구장 번호(Field)

        /// <summary>
        /// Counts back from 10, so a 9-inning game starts in inning 1 and a 3-inning game in inning
        /// 7; never below 1.
        /// </summary>
        public int startInning { get { return Mathf.Max(10 - this.gameInning, 1); } } // 시작 이닝(포스트시즌경우 정규이닝외의 이닝에서 시작)
        public InningType startInningType { get; set; }         // 시작 이닝 타입
        public int finishInning { get; set; }         // 끝나는 이닝
        public InningType finishInningType { get; set; } // 끝나는 이닝 타입
        public bool isWithDH { get; set; }            // DH(CPU팀도 포함 하여 판단)
        public bool isAllStar { get; set; }           // graphy only(올스타를 위한 ui변경용)
        
        /// <summary>
        /// startInningType, finishInning, finishInningType and gameLevel are not reset here and
        /// keep earlier values.
        /// </summary>
        public void Reset()
        {
            this.gameNo = 0;
            this.gameRule = GameRule.Normal;
            this.gameInning = 9;
            // The maximum inning comes from Config rather than the regular inning count.
            this.gameMaxInning = Config.gameMaxInning;
            this.playStyle = PlayStyle.All;
            this.passInning = 0;
            this.stadiumID = 0;
            this.isWithDH = true;
            this.isAllStar = false;
        }
    }
}
