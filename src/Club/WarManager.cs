/*
 * Holds the client-side state of club stadium wars. WarManager keeps a list of War entries; each
 * names a stadium by uID and carries the owning club's info, a home club and a list of away clubs.
 * Each club is a WarClub wrapper holding a WarPoint score. Updates reach a war through WarManager
 * by uID, or by setting points and timers directly on a War. End checks compare the stored timers
 * rather than the live clock.
 */
namespace Club
{
    using System;
    using System.Collections.Generic;

    public class WarDetail
    {
        public int uID = 0;
        public int rank = 0;
        public int point = 0;
    }

    public class WarPoint
    {
        public WarPoint()
        {
            uID = 0;
            point = 0;
        }

        public int uID;
        public int point;

        public void Refresh(int point)
        {
            this.point = point;
        }

        /// <summary>
        /// True when the given ID equals this score's stored uID.
        /// </summary>
        public bool IsUserClub(int uID)
        {
            if (this.uID == uID)
                return true;

            return false;
        }
    }

    public class WarClub
    {
        public WarClub()
        {
            warPoint = new WarPoint();
            clubBase = new ClubBase();
        }

        public WarPoint warPoint
        {
            get;
            private set;
        }

        public ClubBase clubBase
        {
            get;
            private set;
        }

        public void Setting()
        {

        }

        public void RefreshPoint(int point)
        {
            this.warPoint.Refresh(point);
        }
    }

    public class War
    {
        public War()
        {
            clubInfo = new ClubUnit(null);
            homeClub = new WarClub();
            awayClubs = new List<WarClub>();

            uID = 0;
            point = 0;
        }

        public ClubBase clubBase
        {
            get
            {
                return clubInfo.clubBase;
            }
        }

        /// <summary>
        /// Looked up from the versus stadium table on every access, with no caching; a uID of 0 or
        /// below gives null without a lookup.
        /// </summary>
        public ClubVersusStadiumData stadium
        {
            get
            {
                if (0 < uID)
                    return ClubVersusStadiumTBL.GetData(uID);
                
                return null;
            }
        }

        /// <summary>
        /// Performs that table lookup and is true only when a row exists for uID.
        /// </summary>
        public bool isVaildStaidum
        {
            get
            {
                if (null != stadium)
                    return true;
                    
                return false;
            }
        }

        public ClubUnit clubInfo;
        public WarClub homeClub;
        public List<WarClub> awayClubs;

        public int uID;
        public int point;

        public DateTime currTimer;
        public DateTime startTimer;
        public DateTime endTimer;

        public TimeSpan occupyTime;

        /// <summary>
        /// The home score always goes to homeClub. The away score goes to each away club whose
        /// clubKey equals awayUID, skipping null entries; with no match every away score stays
        /// unchanged.
        /// </summary>
        public void SetPoint(int homeUID, int homePoint, int awayUID, int awayPoint)
        {
            homeClub.RefreshPoint(homePoint);
            for (int i = 0; i < awayClubs.Count; i++)
            {
                WarClub wc = awayClubs[i];
                if (null == wc)
                    continue;

                if (wc.clubBase.clubKey == awayUID)
                    wc.RefreshPoint(awayPoint);
            }
        }

        /// <summary>
        /// The three values are OLE Automation dates, days as a double with fractions for time of
        /// day, converted with DateTime.FromOADate.
        /// </summary>
        public void SetTimer(double currTime, double startTime, double endTime)
        {
            currTimer = DateTime.FromOADate(currTime);
            startTimer = DateTime.FromOADate(startTime);
            endTimer = DateTime.FromOADate(endTime);
        }

        /// <summary>
        /// Compares stored server times, not DateTime.Now, so the answer only changes after
        /// SetTimer supplies a newer current time.
        /// </summary>
        public bool IsWarEnd()
        {
            if (endTimer <= currTimer)
                return true;

            return false;
        }

        public void RefreshPoint(int point)
        {
            this.point = point;
        }
    }

    public class WarManager
    {
        public WarManager()
        {
            wars = new List<War>();
        }

        public List<War> wars
        {
            get;
            private set;
        }

        public void Clear()
        {
            wars.Clear();
        }

        /// <summary>
        /// True when any war's owning club, read through clubInfo, has the given key.
        /// </summary>
        public bool IsMyTerritory(int clubKey)
        {
            if (null != wars && 1 <= wars.Count )
            {
                foreach (var item in wars)
                {
                    if (item.clubBase.clubKey == clubKey)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The first war with a matching uID decides; with no match it returns false, the same
        /// answer as a war still running.
        /// </summary>
        public bool IsWarEnd(int uID)
        {
            if (null != wars)
            {
                foreach (var item in wars)
                {
                    if (item.uID == uID)
                        return item.IsWarEnd();
                }
            }

            return false;
        }

        /// <summary>
        /// Updates every war with the given uID, not just the first.
        /// </summary>
        public void RefreshMatchPoint( int uID, int point)
        {
            if( null == wars)
                return;

            foreach (var item in wars)
            {
                if(item.uID == uID )
                    item.RefreshPoint(point);     
            }
        }
    }
}
