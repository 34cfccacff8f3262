using System;
using System.Collections.Generic;
using UnityEngine;

//-----------------------------
// 파싱하려는 내역
// row0 : 스킬 UID
// row1 : 스킬명 StringID
// row2 : 스킬타입
// row3 : 스킬 등급
// row4 : 적용조건
// row5 : 적용조건의 조건 값
// row6 : 포지션 제약
// row7 : 수비로 출전한 포지션 제약
// row8 : 상황 제약
// row9 ~ row14 : 적용 스탯(구조변경)
// row15 : 스킬 설명 StringID
// row16 : 스킬 아이콘 경로
//-----------------------------

public class SkillData
{
    public int              uniqueID;           // 스킬 UID
    public int              nameID;             // 스킬명 StringID
    public int              skillType;          // 스킬타입
    public int              skillGrade;         // 스킬 등급
    public SkillTermsType   termsType;          // 적용조건
    public int              termsValue;         // 적용조건의 조건 값
    public int              position;           // 포지션 제약
    public int              subPosition;        // 수비로 출전한 포지션 제약
    public int              skillSituation;     // 상황 제약
    public AddStatData[]    addStat;            // 적용 스탯(구조변경)
    public int              skillExplainID;     // 스킬 설명 StringID
    public string           skillIcon;          // 스킬 아이콘 경로

    public SkillData()
    {
        // Slot count is fixed by MAX_SKILL_ADD_STATE, so the file must carry that many type/value
        // pairs.
        addStat = new AddStatData[ GameDefine.MAX_SKILL_ADD_STATE ];
    }
}

public class SkillListTBL : Singleton<SkillListTBL>, ITable
{
    //===========================================================
    // <T> ---
    //===========================================================
    private Dictionary<int, SkillData> dicData;


	public SkillListTBL()
	{
        dicData = new Dictionary<int, SkillData>();
	}

    new public string ToString()
    {
        return string.Format("SkillListTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
		return LoadData("TBL", "SkillListTBL");
	}

    public void Destroy()
    {
        dicData.Clear();
    }


    //===========================================================
    // <T> 데이터를 읽어 온다 ===================================
    //===========================================================
    private bool LoadData( string path, string file )
    {
        TableReader tr = new TableReader();
        if( tr.Open(path, file ) == false )
        {
            return false;
        }

        string[]    strData = null;
        while( tr.ReadLine(out strData) == true )
        {
            SkillData   data = new SkillData();

            int n = 0;

            data.uniqueID = int.Parse(strData[n++]);
            data.nameID = int.Parse(strData[n++]);
            data.skillType = int.Parse(strData[n++]);
            data.skillGrade = int.Parse(strData[n++]);
            // Cast without range checking, so an undefined number becomes an unnamed enum value.
            data.termsType      = (SkillTermsType)int.Parse(strData[n++]);
            data.termsValue = int.Parse(strData[n++]);
            data.position = int.Parse(strData[n++]);
            data.subPosition = int.Parse(strData[n++]);
            data.skillSituation = int.Parse(strData[n++]);
            // Consumes two columns per slot. With 3 slots, that means columns 9 to 14.
            for( int i = 0; i < data.addStat.Length; ++i )
            {
                // 타입과 값이 두 세트로 연달아 존재함
                int type = int.Parse(strData[n++]);
                int value = int.Parse(strData[n++]);
                data.addStat[i] = new AddStatData((AddStatType)type, value);
            }
            data.skillExplainID = int.Parse(strData[n++]);
			data.skillIcon = strData[n++];
            // A repeated skill UID throws on Add.
            dicData.Add(data.uniqueID, data);
        }
        tr.Close();

        return true;
    }

	public static SkillData GetData(int skillUID)
	{
		SkillData data = null;
		// A miss logs and returns null.
		if( Inst.dicData.TryGetValue(skillUID, out data) == false )
		{
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), skillUID);
		}

		return data;
	}
}
