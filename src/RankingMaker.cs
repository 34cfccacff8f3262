/*
 * Assigns competition ranks to values passed in ranked order after Start. Equal consecutive values
 * share a rank and the next value skips the tied places, so 10, 10, 8 get ranks 1, 1, 3.
 */
using UnityEngine;

public class RankingMaker : Singleton<RankingMaker> {

    private float   curValue;
    private int     curRank;
    private int     passNo; 

    public void Start() {
        curValue    = 0.0f;
        curRank     = 0;
        passNo      = 1;
    }

    public int GetRanking(float value) {

        int retRank = 0;

        // 0 이하는 0 돌려줌
        if (value <= 0.0f) {
            return 0;
        }
        if (value == curValue) {
            ++passNo;
            retRank = curRank;
        }else {
            curRank += passNo;
            passNo = 1;
            retRank = curRank;
        }
        curValue = value;

        return retRank;
    }
}
