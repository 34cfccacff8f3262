using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Team decks keyed by uID. Each row is uID, name string id, group type, order, grade, icon,
/// the team, kind and year a player must have, the player count, then TermsCount pairs of
/// (term type, value) for TeamDeck.Terms.AddTerms and StatCount pairs of (PlayerAddStat, value)
/// for the stats the deck adds. A term pair whose type is 0 or less, and a stat pair whose type
/// is negative, are empty.
/// </summary>
public class TeamDeckTBL : Singleton<TeamDeckTBL>, ITable
{
    const int TermsCount = 4;
    const int StatCount = 3;

    Dictionary<int, TeamDeckData> dicData = new Dictionary<int, TeamDeckData>();

    public override string ToString()
    {
        return string.Format("TeamDeckTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "TeamDeckTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader table = new TableReader();
        if (table.Open(path, file, false) == false)
            return false;

        string[] split;
        while (table.ReadLine(out split))
        {
            TeamDeckData data = new TeamDeckData();

            int i = 0;
            data.uID                = int.Parse(split[i++]);
            data.stringNo           = int.Parse(split[i++]);
            data.groupType          = (TeamDeck.GroupType)int.Parse(split[i++]);
            data.orderNo            = int.Parse(split[i++]);
            data.deckGrade          = (TeamDeck.Grade)int.Parse(split[i++]);
            data.deckIcon           = split[i++];
            data.deckTerms.team     = int.Parse(split[i++]);
            data.deckTerms.kind     = int.Parse(split[i++]);
            data.deckTerms.year     = int.Parse(split[i++]);
            data.playerCount        = int.Parse(split[i++]);

            for (int j = 0; j < TermsCount; j++)
            {
                int type = int.Parse(split[i++]);
                int value = int.Parse(split[i++]);
                if (0 < type) data.deckTerms.AddTerms(type, value);
            }

            for (int j = 0; j < StatCount; j++)
            {
                int type = int.Parse(split[i++]);
                int value = int.Parse(split[i++]);
                if (0 <= type) data[(PlayerAddStat)type] += value;
            }

            dicData.Add(data.uID, data);
        }
        table.Close();
        return true;
    }

    public static List<TeamDeckData> GetDataList()
    {
        return new List<TeamDeckData>(Singleton<TeamDeckTBL>.Inst.dicData.Values);
    }

    public static TeamDeckData GetData(int uID)
    {
        TeamDeckData data = null;
        if (!Singleton<TeamDeckTBL>.Inst.dicData.TryGetValue(uID, out data))
            Debug.LogErrorFormat("[TBL] {0} : deck({1}) is not exists!", Singleton<TeamDeckTBL>.Inst.ToString(), uID);

        return data;
    }
}
