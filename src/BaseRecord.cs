/*
 * Holds three running counters for hits, walks and errors that can be built, copied, cleared,
 * overwritten or added to.
 */
using UnityEngine;

namespace Match
{
    public class BaseRecord
    {
        public int hits { get; set; }       // 안타 카운트
        public int balls { get; set; }      // 볼넷 카운트
        public int errors { get; set; }     // 에러 카운트

        //--------------------------------------------------------
        public BaseRecord()
        {
            hits = balls = errors = 0;
        }

        /// <summary>
        /// Copies the three counters, so later changes to either object do not affect the other;
        /// right must not be null.
        /// </summary>
        public BaseRecord(BaseRecord right)
        {
            hits = right.hits;
            balls = right.balls;
            errors = right.errors;
        }

        public BaseRecord(int h, int b, int e)
        {
            hits = h;
            balls = b;
            errors = e;
        }

        public void Reset()
        {
            errors = balls = hits = 0;
        }

        public void SetHits(int value)      { hits = value; }
        public void SetBalls(int value)     { balls = value; }
        public void SetErrors(int value)    { errors = value; }

        /// <summary>
        /// The Add methods do no clamping, so a negative value lowers the counter and can take it
        /// below zero.
        /// </summary>
        public void AddHits(int value)      { hits += value; }
        public void AddBalls(int value)     { balls += value; }
        public void AddErrors(int value)    { errors += value; }
    }
}
