/*
 * Loads the club chat word list (ID and text) and offers a containment check and a masking
 * replace, both scanning every word in file order.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommonClubSlangData
{
    public int uID;
    public string value;
}

/// <summary>
/// 연맹 슬랭 단어 
/// CommonSlangTBL은 같은 단어가 캐릭터 채팅에 사용되어 별도로 생성
/// </summary>
public class CommonClubSlangTBL : Singleton<CommonClubSlangTBL>, ITable
{
    List<CommonClubSlangData> lst;

    public CommonClubSlangTBL()
    {
        lst = new List<CommonClubSlangData>();
    }

    public override string ToString()
    {
        return string.Format("CommonClubSlangTBL({0})", lst.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "CommonClubSlangTBL");
    }

    public void Destroy()
    {
        lst.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file, false))
        {
            return false;
        }

        string[] row;
        while (reader.ReadLine(out row))
        {
            CommonClubSlangData data = new CommonClubSlangData();

            int col = 0;
            data.uID = int.Parse(row[col++]);
            data.value = row[col++];

            lst.Add(data);
        }
        reader.Close();

        return true;
    }

    /// <summary>
    /// Uses string.Contains, an ordinal case-sensitive match, and returns true on the first word
    /// found; a null text throws.
    /// </summary>
    public static bool IsContain(string text)
    {
        for (int i = 0; i < Singleton<CommonClubSlangTBL>.Inst.lst.Count; i++)
        {
            if (text.Contains(Singleton<CommonClubSlangTBL>.Inst.lst[i].value))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Matching runs on the lowercased text, so only lowercase table entries can match. Each hit is
    /// replaced by "**" in that lowercased copy, and later words are checked against the
    /// already-masked string: with the word "bad", "Hello BAD" becomes "hello **".
    /// </summary>
    public static string ReplaceSlang(string text)
    {
        bool replaced = false;
        string s = text.ToLower();
        for (int i = 0; i < Singleton<CommonClubSlangTBL>.Inst.lst.Count; i++)
        {
            if (s.Contains(Singleton<CommonClubSlangTBL>.Inst.lst[i].value))
            {
                replaced = true;
                s = s.Replace(Singleton<CommonClubSlangTBL>.Inst.lst[i].value, "**");
            }
        }
        // With no hit the caller gets the original text with its casing intact; with a hit the
        // whole result is lowercase.
        if (!replaced)
            return text;
        return s;
    }
}
