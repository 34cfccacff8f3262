using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One row of the computer player's substitution rules; pitcherType always holds exactly six
/// entries.
/// </summary>
public class AIPlayerChangeData
{
    public int mode;        //공수
    public int position;    //수비위치
    public int inning;      //현재 이닝
    public int outCount;    //현재 아웃카운트
    public int strikeCount; //현재 스트라이크 카운트
    public int ballCount;   //현재 볼 카운트
    public int runnerState; //주자 상황
    public int lead;        //선취 여부
    public int scoreGap;    //점수차
    public int hits;        //타자의 현재 안타수
    public int homerun;     //타자의 현재 홈런수
    public int BSD;         //수비 수비력
    public float stamina;   //현재 투수의 스테미너
    public int inningRuns;  //이닝 내 실점
    public int runs;        //총 실점
    public int outs;        //투수가 잡은 아웃카운트
    /// <summary>
    /// Every instance allocates its own array, so rows never share this array.
    /// </summary>
    public int[] pitcherType = new int[6];  //ai 투수의 타입   
}
public class AIPlayerChangeConstTBL : Singleton<AIPlayerChangeConstTBL>, ITable
{
    private List<AIPlayerChangeData> lstData;

    public AIPlayerChangeConstTBL()
    {
        lstData = new List<AIPlayerChangeData>();
    }

    public string ToString()
    {
        return string.Format("AIPlayerChangeConstTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "AIPlayerChangeConstTBL");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();

        if (!reader.Open(path, file, false))
        {
            return false;
        }

        string[] items;
        // Each row needs 22 columns: 16 fixed fields, then six pitcher types. A shorter row throws
        // an IndexOutOfRangeException.
        while (reader.ReadLine(out items))
        {
            AIPlayerChangeData data = new AIPlayerChangeData();

            int index = 0;
            data.mode = int.Parse(items[index++]);
            data.position = int.Parse(items[index++]);
            data.inning = int.Parse(items[index++]);
            data.outCount = int.Parse(items[index++]);
            data.strikeCount = int.Parse(items[index++]);
            data.ballCount = int.Parse(items[index++]);
            data.runnerState = int.Parse(items[index++]);
            data.lead = int.Parse(items[index++]);
            data.scoreGap = int.Parse(items[index++]);
            data.hits = int.Parse(items[index++]);
            data.homerun = int.Parse(items[index++]);
            data.BSD = int.Parse(items[index++]);
            // stamina is the only float among the fixed columns and is parsed with the invariant
            // culture.
            data.stamina = float.Parse(items[index++], System.Globalization.CultureInfo.InvariantCulture);
            data.inningRuns = int.Parse(items[index++]);
            data.runs = int.Parse(items[index++]);
            data.outs = int.Parse(items[index++]);
            
            // The loop reads columns 16 to 21, so the six pitcher types must be the last six
            // columns.
            for (int i=0;i<6;i++)
            {
                data.pitcherType[i] = int.Parse(items[index++]);
            }

            lstData.Add(data);
        }

        reader.Close();

        return true;
    }

    public static List<AIPlayerChangeData> GetData()
    {
        // Returns the live list rather than a copy; Destroy clears it for every holder.
        return Singleton<AIPlayerChangeConstTBL>.Inst.lstData;
    }
}
