/*
 * Loads pitch definitions keyed by uID from an eighteen-column table and returns them through
 * GetData. Rows give name and icon strings, two string IDs, byte-sized group, turn and level-band
 * counts, and four float start values at levels 100 and 40.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class PlayerDefinePitch
{
    public int uID;              // UID
    public string korName;
    
    public int stringID;
    public int commonStrID;
    
    public string icon;
    public string icon2;
    
    // 구종 구속 공식 추가로 경험치 테이블 만들때 사용
    public byte pitchGroup;            // 구종 그룹
    public byte pitchTurn;             // 구속 차수
    
    /// <summary>
    /// The six band counts are parsed as bytes, so each must fit in 0–255.
    /// </summary>
    public byte pitchTurnCount4055;    // 차수별 레벨 간격 40~55
    public byte pitchTurnCount5670;    // 차수별 레벨 간격 56~70
    public byte pitchTurnCount7185;    // 차수별 레벨 간격 71~85
    public byte pitchTurnCount86100;   // 차수별 레벨 간격 86~100
    public byte pitchTurnCount101120;  // 차수별 레벨 간격 101~120
    public byte pitchTurnCount121150;  // 차수별 레벨 간격 121~150

    // 타입별 기본 구속
    public float pitchStartX100;    // 풀 투수 구속 (레벨 100)
    public float pitchStartX40;     // 입문 투수 구속 (레벨40)
    public float pitchStartY100;    // 풀 투수 구속 (레벨 100)
    public float pitchStartY40;     // 입문 투수 구속 (레벨40)
}

public class PlayerDefinePitchTBL : Singleton<PlayerDefinePitchTBL>, ITable
{
    private Dictionary<int, PlayerDefinePitch> dicData;

    public PlayerDefinePitchTBL()
    {
        this.dicData = new Dictionary<int, PlayerDefinePitch>();
    }

    public string ToString()
    {
        return string.Format("PlayerDefinePitchTBL({0})", this.dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "PlayerDefinePitchTBL");
    }

    public void Destroy()
    {
        this.dicData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (false == reader.Open(path, file, false))
            return false;

        string[] split;
        while (true == reader.ReadLine(out split))
        {
            PlayerDefinePitch data = new PlayerDefinePitch();

            int index = 0;
            // Column order: uID, korName, stringID, commonStrID, icon, icon2, pitchGroup,
            // pitchTurn, six turn counts, then the four start values.
            data.uID = int.Parse(split[index++]);
            data.korName = split[index++];
            data.stringID = int.Parse(split[index++]);
            data.commonStrID = int.Parse(split[index++]);
            data.icon = split[index++];
            data.icon2 = split[index++];

            // byte.Parse throws OverflowException for values above 255 or below 0, which ends
            // loading.
            data.pitchGroup = byte.Parse(split[index++]);
            data.pitchTurn = byte.Parse(split[index++]);
            data.pitchTurnCount4055 = byte.Parse(split[index++]);
            data.pitchTurnCount5670 = byte.Parse(split[index++]);
            data.pitchTurnCount7185 = byte.Parse(split[index++]);
            data.pitchTurnCount86100 = byte.Parse(split[index++]);
            data.pitchTurnCount101120 = byte.Parse(split[index++]);
            data.pitchTurnCount121150 = byte.Parse(split[index++]);

            // The invariant culture makes "92.5" parse the same under any locale.
            data.pitchStartX100 = float.Parse(split[index++], CultureInfo.InvariantCulture);
            data.pitchStartX40 = float.Parse(split[index++], CultureInfo.InvariantCulture);
            data.pitchStartY100 = float.Parse(split[index++], CultureInfo.InvariantCulture);
            data.pitchStartY40 = float.Parse(split[index++], CultureInfo.InvariantCulture);

            // A repeated uID throws ArgumentException.
            this.dicData.Add(data.uID, data);
        }

        reader.Close();

        return true;
    }

    public static PlayerDefinePitch GetData(int playerID)
    {
        // IDs below 1 return null without logging. Any other missing ID logs an error and also
        // returns null.
        if (playerID < 1)
            return null;

        PlayerDefinePitch retData = null;
        if (false == Singleton<PlayerDefinePitchTBL>.Inst.dicData.TryGetValue(playerID, out retData))
        {
            Debug.LogErrorFormat("[TBL] {0} : player({1}) is not exists!", Singleton<PlayerDefinePitchTBL>.Inst.ToString(), playerID);
        }

        return retData;
    }
}
