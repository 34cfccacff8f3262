/*
 * Loads skill grade names and icon paths from SkillGradeTBL into a dictionary keyed by grade
 * number, which the static GetData serves. The first column of each row must parse as an integer,
 * and the next two are kept as text. Initialize must have run before any lookup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
//-----------------------------
// 파싱하려는 내역
// row0 : 스킬 등급
// row1 : 스킬 등급 이름
// row2 : 스킬 등급 별 아이콘
//-----------------------------
public class SkillGradeData
{
    public int      gradeNo;        // 스킬 등급
    public string   gradeName;      // 스킬 등급 이름
    public string   gradeIcon;      // 스킬 등급 별 아이콘
}

public class SkillGradeTBL : Singleton<SkillGradeTBL>, ITable
{
    //===========================================================
    // <T> ---
    //===========================================================
    Dictionary<int, SkillGradeData> dicData;

    public SkillGradeTBL()
    {
        dicData = new Dictionary<int, SkillGradeData>();
    }

    new public string ToString()
    {
        return string.Format("SkillGradeTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "SkillGradeTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    //===========================================================
    // <T> 데이터를 읽어 온다 ===================================
    //===========================================================
    private bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        if (tr.Open(path, file) == false)
        {
            return false;
        }

        string[] strData = null;
        while (tr.ReadLine(out strData) == true)
        {
            SkillGradeData data = new SkillGradeData();

            int n = 0;

            data.gradeNo    = int.Parse(strData[n++]);
            // The name and icon columns are stored as the raw text, without parsing or checking.
            data.gradeName  = strData[n++];
            data.gradeIcon  = strData[n++];

            // Dictionary.Add throws on a repeated grade number, which ends the load partway
            // through.
            dicData.Add(data.gradeNo, data);
        }
        tr.Close();

        return true;
    }

    //===========================================================
	public static SkillGradeData GetData( int gradeNo )
	{
		SkillGradeData data = null;
		// On a miss, the error is logged and null is returned, so callers need a null check before
		// using the grade's name or icon.
		if( Inst.dicData.TryGetValue(gradeNo, out data) == false )
		{
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), gradeNo);
		}

		return data;
	}
}
