/*
 * Keeps per-inning scores as a list of inning and score pairs. Lookups scan the list for the first
 * entry with a given inning number, and an inning with no entry reads as 0. Clone builds a new
 * board with its own copy of every entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
    public class ScoreBoard
    {
        /// <summary>
        /// A mutable pair, so an entry can be updated in place once found.
        /// </summary>
        private class ScoreInfo
        {
            public int inning;
            public int score;

            public ScoreInfo(int inning, int score)
            {
                this.inning = inning;
                this.score = score;
            }
        }

        /// <summary>
        /// Entries keep the order in which they were added, and lookups scan it from the start.
        /// </summary>
        private List<ScoreInfo> scores;

        public ScoreBoard(int capacity = 12)
        {
            // Mathf.Max keeps the list capacity at least 1, so a zero or negative argument, such
            // as Clone of an empty board passing 0, does not throw.
            scores = new List<ScoreInfo>(Mathf.Max(1, capacity));
        }

        /// <summary>
        /// Each entry is copied into a new ScoreInfo, so changes to the clone do not reach this
        /// board.
        /// </summary>
        public ScoreBoard Clone()
        {
            ScoreBoard clone = new ScoreBoard(scores.Count);

            foreach (ScoreInfo info in scores)
            {
                clone.scores.Add(new ScoreInfo(info.inning, info.score));
            }

            return clone;
        }

        public void AddScore(int inning, int score)
        {
            ScoreInfo info = FindScoreInfo(inning);

            if (info != null)
                info.score += score;

            scores.Add(new ScoreInfo(inning, score));
        }

        public void SetScore(int inning, int score)
        {
            ScoreInfo info = FindScoreInfo(inning);

            if (info != null)
                info.score = score;

            scores.Add(new ScoreInfo(inning, score));
        }

        /// <summary>
        /// An inning with no entry returns 0, not an error.
        /// </summary>
        public int GetScore(int inning)
        {
            ScoreInfo info = FindScoreInfo(inning);

            if (info != null)
                return info.score;

            return 0;
        }

        /// <summary>
        /// Linear scan returning the first entry whose inning matches, or null when none does.
        /// </summary>
        private ScoreInfo FindScoreInfo(int inning)
        {
            for (int i = 0; i < scores.Count; ++i)
            {
                if (scores[i].inning == inning)
                    return scores[i];
            }

            return null;
        }
    }
}
