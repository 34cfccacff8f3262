/*
 * Loads in-game direction condition rows and indexes them two levels deep: first by
 * IngameDirectionType, then by directionLink. Rows sharing both keys are kept in a list in file
 * order. LoadData parses each line into an IngameDirectionConditionData and passes it to AddData,
 * which creates the inner dictionary and list on first use. GetData returns the whole
 * directionLink map for one type.
 */
using System.Collections.Generic;
using UnityEngine;

public class IngameDirectionConditionData
{
    public IngameDirectionType type;        // 연출
    public int directionLink;    // 연출 연결  0이면 바로 시작, 2이상이면 특정상황에서만 통과

    public string camType;      // 카메라 타입
    public int camTarget;       // 카메라 타겟

    public float directionTime; // 연출 체류 시간

    public int motionPlayer;    // 모션 플레이어
    public string motion;       // 모션
    public int motionMin;
    public int motionMax;

    public int situationID;     // 상황

    /// <summary>
    /// Both arrays always have length three and are filled pairwise from the row.
    /// </summary>
    public int[] condition;     // 조건
    public int[] conditionValue; // 조건 값

    public IngameDirectionType nextDirection; // 상황 확률이 나오면 다음으로 넘어갈 연출 ID
    public int probability;     // 확률(1/000)
}

public class IngameDirectionConditionTBL : Singleton<IngameDirectionConditionTBL>, ITable
{
    // type, directionLink, data
    private Dictionary<IngameDirectionType, Dictionary<int, List<IngameDirectionConditionData>>> dicData;

    public IngameDirectionConditionTBL()
    {
        this.dicData = new Dictionary<IngameDirectionType, Dictionary<int, List<IngameDirectionConditionData>>>();
    }

    public string ToString()
    {
        return string.Format("IngameDirectionConditionTBL({0})", this.dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "IngameDirectionCondition");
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
            IngameDirectionConditionData data = new IngameDirectionConditionData();

            // Eighteen columns in order: type, directionLink, camType, camTarget, directionTime,
            // motionPlayer, motion, motionMin, motionMax, situationID, three condition/value
            // pairs, nextDirection, probability.
            int index = 0;
            // Enum.Parse accepts a member name or its number and throws on anything else, which
            // ends loading.
            data.type = (IngameDirectionType)System.Enum.Parse(typeof(IngameDirectionType), split[index++]);
            data.directionLink = int.Parse(split[index++]);

            data.camType = split[index++];
            data.camTarget = int.Parse(split[index++]);
            
            data.directionTime = float.Parse(split[index++], System.Globalization.CultureInfo.InvariantCulture);
            
            data.motionPlayer = int.Parse(split[index++]);
            data.motion = split[index++];
            data.motionMin = int.Parse(split[index++]);
            data.motionMax = int.Parse(split[index++]);

            data.situationID = int.Parse(split[index++]);
            
            data.condition = new int[3];
            data.conditionValue = new int[3];
            for (int i = 0; i < 3; i++)
            {
                data.condition[i] = int.Parse(split[index++]);
                data.conditionValue[i] = int.Parse(split[index++]);
            }

            string nextDirection = split[index++];
            // A cell of one character or less is stored as IngameDirectionType.Max; anything
            // longer must parse as an enum value.
            if (1 < nextDirection.Length)
            {
                data.nextDirection = (IngameDirectionType)System.Enum.Parse(typeof(IngameDirectionType), nextDirection);
            }
            else
            {
                data.nextDirection = IngameDirectionType.Max;
            }

            data.probability = int.Parse(split[index++]);

            AddData(data);
        }

        reader.Close();

        return true;
    }

    /// <summary>
    /// AddData is public, so rows can also be added after loading. Each call appends, with no check
    /// for duplicates.
    /// </summary>
    public void AddData(IngameDirectionConditionData data)
    {
        Dictionary<int, List<IngameDirectionConditionData>> dicDirectionLink = null;
        if (false == this.dicData.TryGetValue(data.type, out dicDirectionLink))
        {
            dicDirectionLink = new Dictionary<int, List<IngameDirectionConditionData>>();
            this.dicData.Add(data.type, dicDirectionLink);
        }

        List<IngameDirectionConditionData> listConditionData = null;
        if (false == dicDirectionLink.TryGetValue(data.directionLink, out listConditionData))
        {
            listConditionData = new List<IngameDirectionConditionData>();
            dicDirectionLink.Add(data.directionLink, listConditionData);
        }

        listConditionData.Add(data);
    }

    /// <summary>
    /// Returns the live inner dictionary, or null without logging when the type has no rows, so
    /// callers must check for null.
    /// </summary>
    public static Dictionary<int, List<IngameDirectionConditionData>> GetData(IngameDirectionType type)
    {
        if (Singleton<IngameDirectionConditionTBL>.Inst.dicData.ContainsKey(type))
            return Singleton<IngameDirectionConditionTBL>.Inst.dicData[type];

        return null;
    }
}
