/*
 * Client-side records for the club occupation contest: per-field win, draw, lose and point
 * tallies, a match between a home and an away club, its result, and the contest view of a user.
 * OccupyRateInfos keeps one OccupyRateInfo per field ID, creates missing valid entries when they
 * are looked up, and builds the total record on demand rather than storing it. OccupyMatch owns
 * two OccupyMatchClub objects and a result, and each club's party holds OccupyUser entries that
 * are located by field and slot index. OccupyUser adds slot position, play count, byte flags, a
 * change request and reward counters to the base User, and Copy pulls its values from another
 * instance.
 */
namespace Club {
    // 회사를 점령중인 소속을 정리하기 위한 클래스들
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Per-field records for one owner, looked up by fieldID rather than by list position, so the
    /// list order can change (SortByField, Add appending) without breaking lookups.
    /// </summary>
    public class OccupyRateInfos
    {
        public List<OccupyRateInfo> rateInfos;

        public OccupyRateInfos()
        {
            //field는 식별자 아님.
            rateInfos = new List<OccupyRateInfo>();

            // Seeds fields 1 to 5; IDs start at 1, so entry i holds fieldID i + 1.
            for (int i = 0; i < maxFieldCount; i++)
            {
                rateInfos.Add(new OccupyRateInfo(i + 1));
            }
        }

        public OccupyRateInfo totalRate
        {
            get
            {
                // The total is a fresh object tagged with the table's fieldCount as its ID; it is
                // never added to rateInfos, so changes made to it are lost. Example: field 1 with
                // 3 wins and field 2 with 2 wins give win = 5.
                OccupyRateInfo rateInfo = new OccupyRateInfo(Singleton<ClubOccupyInfoTBL>.Inst.fieldCount);
                rateInfo.win = GetTotalWin();
                rateInfo.draw = GetTotalDraw();
                rateInfo.lose = GetTotalLose();
                rateInfo.point = GetTotalPoint();
                return rateInfo;
            }
        }

        public int maxFieldCount
        {
            get { return 5; }
        }

        //초기화 할 시점에 모두 지울때
        public void Clear()
        {
            if (this.rateInfos != null)
            {
                // After this the list is empty, and Find then returns null for every ID except the
                // total ID, because it only auto-creates entries while the list has at least one
                // item.
                this.rateInfos.Clear();
            }
        }

        //일단 시즌에 맞게 모두 초기화할때
        public void Reset()
        {
            if (this.rateInfos != null)
            {
                // Zeroes each entry's tallies in place; the entries stay in the list.
                foreach (var v in this.rateInfos)
                {
                    //아이디에는 손대지 않음.
                    v.Reset();
                }
            }
        }

        //Field Id가 들어오면서 firstday 여부로 reset할때
        public void Reset(int fieldID)
        {
            OccupyRateInfo findInfo = Find(fieldID);

            if (findInfo != null)
            {
                findInfo.Reset();
            }
        }

        public OccupyRateInfo Find(int fieldID)
        {
            // The total ID is checked first, so it never reaches the search or auto-creation
            // below.
            if (fieldID == Singleton<ClubOccupyInfoTBL>.Inst.fieldCount)
            {
                //Total 을 요청하는 경우
                return this.totalRate;
            }
            
            if (this.rateInfos != null && 0 < this.rateInfos.Count)
            {
                foreach (var v in this.rateInfos)
                {
                    //fieldID가 기준임
                    if (v.fieldID == fieldID)
                    {
                        return v;
                    }
                }

                //ID가 유효하다면 추가해서 넘겨주고
                if(Utility.IsValidByFieldID(fieldID))
                {
                    OccupyRateInfo info = new OccupyRateInfo(fieldID);
                    Add(info);
                    return info;
                }
            }

            return null;
        }

        public void Add(OccupyRateInfo info)
        {
            // Null input and a destroyed list are both ignored without error.
            if (this.rateInfos == null || info == null)
            {
                return;
            }

            //있었으면 지우고 새로 넣음
            for (int i = 0; i < this.rateInfos.Count; ++i)
            {
                // Keeps at most one entry per fieldID: an existing match is removed before the new
                // object is appended at the end.
                if (this.rateInfos[i].fieldID == info.fieldID)
                {
                    Remove(info.fieldID);//또 찾음.
                    break;
                }
            }

            this.rateInfos.Add(info);
        }

        public bool Set(OccupyRateInfo _rateInfo)
        {
            bool isSuccess = false;

            //유효한 필드 인덱스인지 체크
            if (Utility.IsValidByFieldID(_rateInfo.fieldID))
            {
                OccupyRateInfo findInfo = Find(_rateInfo.fieldID);

                if (findInfo != null)
                {
                    findInfo.win = _rateInfo.win;
                    findInfo.draw = _rateInfo.draw;
                    findInfo.lose = _rateInfo.lose;
                    findInfo.point = _rateInfo.point;

                    return true;
                }
            }

            return isSuccess;
        }

        public void Remove(int fieldID)
        {
            // For a valid ID that is not stored, Find first creates and appends an entry, and the
            // Remove below then takes it out again, so the list ends unchanged.
            OccupyRateInfo findInfo = Find(fieldID);
            Remove(findInfo);
        }

        public void Remove(OccupyRateInfo _rateInfo)
        {
            this.rateInfos.Remove(_rateInfo);
        }

        int GetTotalWin()
        {
            int iRet = 0;

            if (rateInfos != null)
            {
                // Sums stored entries only; the total record is never among them, so nothing is
                // counted twice.
                foreach (OccupyRateInfo info in this.rateInfos)
                {
                    iRet += info.win;
                }
            }

            return iRet;
        }
        int GetTotalDraw()
        {
            int iRet = 0;

            if (rateInfos != null)
            {
                foreach (OccupyRateInfo info in this.rateInfos)
                {
                    iRet += info.draw;
                }
            }

            return iRet;
        }
        int GetTotalLose()
        {
            int iRet = 0;

            if (rateInfos != null)
            {
                foreach (OccupyRateInfo info in this.rateInfos)
                {
                    iRet += info.lose;
                }
            }

            return iRet;
        }
        /// <summary>
        /// Points are summed as long, so the total can exceed the int range that the other three
        /// tallies use.
        /// </summary>
        long GetTotalPoint()
        {
            long lRet = 0;

            if (rateInfos != null)
            {
                foreach (OccupyRateInfo info in this.rateInfos)
                {
                    lRet += info.point;
                }
            }

            return lRet;
        }

        /// <summary>
        /// Cached once per type so that repeated sorts reuse the same delegate instead of wrapping
        /// the method group again on each call.
        /// </summary>
        static Comparison<OccupyRateInfo> ss;
        public void SortByField()
        {
            // Sorts in place; Find and Add match by fieldID, so they do not depend on this order.
            this.rateInfos.Sort(ss ?? (ss = Utility.CompareByOccupyField));
        }
    }

    /// <summary>
    /// One contest match as the client sees it: both sides plus the result.
    /// </summary>
    public class OccupyMatch
    {
        public OccupyMatchClub homeClub;
        public OccupyMatchClub awayClub;
        public OccupyMatchResult resultInfo;

        public OccupyMatch()
        {
            homeClub = new OccupyMatchClub();
            awayClub = new OccupyMatchClub();
            resultInfo = new OccupyMatchResult();
        }

        public void Clear()
        {
            homeClub.Clear();
            awayClub.Clear();
            resultInfo.Clear();
        }

        //setting
        public void Setting(OccupyMatchClub _homeClub, OccupyMatchClub _awayClub)
        {
            // If either side is null the call is ignored and the current clubs stay.
            if (_homeClub == null || _awayClub == null)
            {
                return;
            }

            // Clear empties the current club objects in place before the references are replaced,
            // so any other holder of those objects also sees them emptied.
            Clear();

            homeClub = _homeClub;
            awayClub = _awayClub;
        }

        //블라인드 정보 요청의 경우
        public void Refresh_AwayUserInfo(int fieldIdx, int slotIdx, byte isBlind)
        {
            if (awayClub != null)
            {
                // The away club's party must be non-null here; only a null user list is checked.
                if (awayClub.party.users == null)
                {
                    return;
                }

                // The loop does not stop at the first match, so every away user at this field and
                // slot gets the value. Only a value of 1 reads as true through isBlindInfo.
                for (int i = 0; i < awayClub.party.users.Count; ++i)
                {
                    OccupyUser info = awayClub.party.users[i];

                    if (info == null)
                    {
                        continue;
                    }

                    if (info.IsFindUser(fieldIdx, slotIdx))
                    {
                        info.btBlindInfo = isBlind;//블라인드 정보
                    }
                }
            }
        }

        /// <summary>
        /// True when the player's own club is on the home side.
        /// </summary>
        public bool IsHomeTeam()
        {
            return homeClub.isMyClub;
        }
    }

    //팀 요약 정보
    public class OccupyMatchClub
    {
        //[구조]
        //1-1 도시 이름
        //1-1 점령 도시

        //1-5 추가 점령
        //1 + 0 = 1 field (추가 경기장이 없을 경우)
        //1 + 5 = 6 field (추가 경기장이 5개 열린 경우)
        //정해진 곳만 선택하면 되어서 field info 로 통합
        public ClubBase clubBase;
        /// <summary>
        /// The party holds the users that IsNewMatch and Refresh_AwayUserInfo walk through.
        /// </summary>
        public OccupyParty party;
        public OccupyField field;
        public byte blindOpenCtn;
        
        public OccupyMatchClub()
        {
            clubBase = new ClubBase();
            party = new OccupyParty();
            field = new OccupyField();
            blindOpenCtn = 0;
        }

        public bool isMyClub
        {
            get { return IsMyClub(); }
        }

        public void Clear()
        {
            clubBase.Clear();
            party.Clear();
            field.Clear();

            blindOpenCtn = 0;
        }

        //새로운 라운드를 시작했는지 여부를 검사
        public bool IsNewMatch()
        {
            bool bRet = false;

            if (this.field.newMatchTimer.isExpire)
            {
                for (int i = 0; i < this.party.users.Count; ++i)
                {
                    // The || carries an earlier true forward, so one user at the limit is enough;
                    // an empty user list gives false.
                    bRet = bRet || this.party.users[i].isMaxGame;
                }
            }

            return bRet;
        }

        bool IsMyClub()
        {
            // Without a club loaded in ClubManager, no club counts as the player's.
            if (Singleton<ClubManager>.Inst.clubBase != null)
            {
                //클럽 키로 찾는다.
                int clubKey = Singleton<ClubManager>.Inst.clubBase.clubKey;
                return this.clubBase.clubKey == clubKey;
            }

            return false;
        }

    }

    //회사 대항전 결과정보
    public class OccupyMatchResult
    {
        public int stadiumID;
        /// <summary>
        /// Points at the field whose reward points are being checked.
        /// </summary>
        public int fieldIdx; //(보상포인트확인용) 점령중인 필드 인덱스
        public int rank;//1,2
        public int rewardGold;
        public int rewardPoint;
        public long remainPoint; // 개인 포인트
        public long remainPartyPoint; // 파티 포인트

        public OccupyMatchResult()
        {
            this.Clear();
        }

        public void Clear()
        {
            stadiumID = 0;
            fieldIdx = 0;
            rank = 0;
            rewardGold = 0;
            rewardPoint = 0;
            remainPoint = 0;
            remainPartyPoint = 0;
        }
    }

    /// <summary>
    /// A club member placed in an occupation party; fieldIdx and slotIdx give its position and are
    /// the keys IsFindUser(int, int) matches on.
    /// </summary>
    public class OccupyUser : User
    {
        public int stadiumID; //경기장 ID
        public int fieldIdx; //필드 인덱스
        public int slotIdx; //파티 인덱스
        public int playCount; //매치한 수
        public int registSec;//유저의 파티 등록 시간
        public byte btMatching;
        public byte btJoin;
        public byte btBlindInfo;
        public bool isMyUser;//내 유저인지 표기

        public OccupyRateInfo point;

        public OccupyRateInfos rateInfos;

        //파티 교체 정보
        //교체 요청을 위한 정보.
        public OccupyPartyChange changeInfo;

        //보상 받기 전 체크
        public OccupyUserRewardPoint rewardPoint;

        public OccupyUser()
        {
            stadiumID = 0;
            fieldIdx = 0;
            slotIdx = 0;
            playCount = 0;
            registSec = 0;
            btMatching = 0;
            btJoin = 0;
            btBlindInfo = 0;
            isMyUser = false;
            // The default constructor leaves fieldIdx at 0, so this record is tagged with field 0.
            point = new OccupyRateInfo(fieldIdx);
            rewardPoint = new OccupyUserRewardPoint();
            changeInfo = new OccupyPartyChange();
            rateInfos = new OccupyRateInfos();
        }

        public OccupyUser(int fieldIdx, int slotIdx)
        {
            this.fieldIdx = fieldIdx;
            this.slotIdx = slotIdx;
            this.stadiumID = 0;
            this.playCount = 0;
            this.registSec = 0;
            this.btMatching = 0;
            this.btJoin = 0;
            this.btBlindInfo = 0;
            this.isMyUser = false;
            this.point = new OccupyRateInfo(this.fieldIdx);
            this.rewardPoint = new OccupyUserRewardPoint();
            this.changeInfo = new OccupyPartyChange();
            this.rateInfos = new OccupyRateInfos();
        }

        public int maxPlayCount
        {
            get
            {
                // Read from the define table each time it is used, so a table change takes effect
                // without rebuilding users.
                return ClubOccupyDefineTBL.GetData(ClubOccupyDefine.PlayCount);
            }
        }

        public bool isJoin
        {
            // These byte flags count as true only when exactly 1; any other nonzero value reads as
            // false.
            get { return (this.btJoin == 1); }
        }

        public bool isMatching
        {
            get { return (this.btMatching == 1); }
        }

        public bool isMaxGame
        {
            // Exact equality: a playCount above the limit does not count as the maximum.
            get { return (this.playCount == maxPlayCount); }
        }

        public bool isBlindInfo
        {
            get { return (this.btBlindInfo == 1); }
        }

        public void Clear()
        {
            this.stadiumID = 0;
            this.fieldIdx = 0;
            this.slotIdx = 0;
            this.playCount = 0;
            this.registSec = 0;
            this.btMatching = 0;
            this.btJoin = 0;
            this.btBlindInfo = 0;
            this.isMyUser = false;
            this.point.Reset();
            this.rewardPoint.Clear();
            this.changeInfo.Clear();
            // Nested objects are reset in place rather than replaced, so references to them stay
            // valid.
            this.rateInfos.Reset();
        }

        public void Copy(OccupyUser _user)
        {
            if (_user == null)
            {
                return;
            }

            // Everything flows from _user into this instance; the CopyTo helpers used below assign
            // from their argument into their receiver.
            this.stadiumID = _user.stadiumID;
            this.fieldIdx = _user.fieldIdx;
            this.slotIdx = _user.slotIdx;
            this.playCount = _user.playCount;
            this.registSec = _user.registSec;
            this.btMatching = _user.btMatching;
            this.btJoin = _user.btJoin;
            this.btBlindInfo = _user.btBlindInfo;
            this.isMyUser = _user.isMyUser;
            // Pulls the base User fields from _user.
            this.CopyTo(_user);
            this.point.CopyTo(_user.point);
            this.changeInfo.CopyTo(_user.changeInfo);
            this.rewardPoint.CopyTo(_user.rewardPoint);
        }

        public bool IsContainParty()
        {
            // Both indices at zero or above count as placed, so the default 0 and 0 is treated as
            // a party position.
            return (this.fieldIdx >= 0 && slotIdx >= 0);
        }

        public bool IsPlayer()
        {
            return this.userKey == Singleton<UserBase>.Inst.nUserKey;
        }

        public bool IsReqChange()
        {
            return changeInfo.IsReqChange();
        }

        public bool IsMyReqChange()
        {
            // True when the pending change request was sent by the player running the client.
            return changeInfo.reqUserKey == Singleton<UserBase>.Inst.nUserKey;
        }

        public bool IsFindUser(int _userkey)
        {
            return this.userKey == _userkey;
        }

        public bool IsFindUser(int _fieldIdx, int _slotIdx)
        {
            return (fieldIdx == _fieldIdx) && (slotIdx == _slotIdx);
        }
    }

    //회사 파티 변경 요청 정보
    public class OccupyPartyChange
    {
        //파티원 변경 요청 보낸 유저

        public int reqUserKey; //요청 유저
        public int registSec;//교체 가능 요청 시간
        public int cancelTime {
            set { this.cancelTimer.Active(this.registSec); }
        }

        public ExpireTimer cancelTimer;
        public OccupyPartyChange()
        {
            reqUserKey = 0;
            registSec = 0;
            cancelTime = 0;
        }

        public void Clear()
        {
            reqUserKey = 0;
            registSec = 0;
            cancelTime = 0;
        }

        public void CopyTo(OccupyPartyChange _change)
        {
            // Copies from _change into this instance.
            this.reqUserKey = _change.reqUserKey;
            this.registSec = _change.registSec;
            this.cancelTime = _change.cancelTimer.seconds;
        }

        public void Set(int _reqUserKey, int _registSec)
        {
            this.reqUserKey = _reqUserKey;
            this.registSec = _registSec;
        }

        public bool IsReqChange()
        {
            // A positive user key marks a pending request; Clear sets it to 0, meaning none.
            return 0 < (reqUserKey);
        }
    }

    //유저 포인트 보상 정보
    public class OccupyUserRewardPoint
    {
        /// <summary>
        /// Reward counters checked before a reward is given; CopyTo below fills this instance from
        /// its argument.
        /// </summary>
        public int win;
        public int draw;
        public int lose;

        public OccupyUserRewardPoint()
        {
            Clear();
        }

        public void Clear()
        {
            win = 0;
            draw = 0;
            lose = 0;
        }

        public void CopyTo(OccupyUserRewardPoint _point)
        {
            win = _point.win;
            draw = _point.draw;
            lose = _point.lose;
        }
    }
}
