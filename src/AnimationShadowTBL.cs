/*
 * Builds four lists of state names, one per AnimationShadowType, from the TBL table
 * "AnimationShadowTBL" and answers whether a given name is listed for a given type. LoadData sorts
 * each row into a list by its type column. IsUseShadowUpdate then checks membership in the list
 * for the type asked about.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimationShadowTBL : Singleton<AnimationShadowTBL>, ITable
{
    private List<string> listAttacker;
    private List<string> listDefenser;
    private List<string> listJudge;
    private List<string> listCoach;

    public AnimationShadowTBL()
    {
        listAttacker = new List<string>();
        listDefenser = new List<string>();
        listJudge = new List<string>();
        listCoach = new List<string>();
    }

    public string ToString()
    {
        return string.Format("AnimationShadowTBL({0})", (listAttacker.Count + listDefenser.Count + listJudge.Count + listCoach.Count));
    }

    public bool Initialize()
    {
        return LoadData("TBL", "AnimationShadowTBL");
    }

    public void Destroy()
    {
        listAttacker.Clear();
        listDefenser.Clear();
        listJudge.Clear();
        listCoach.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();

        if (!reader.Open(path, file, false))
        {
            return false;
        }

        string[] items;
        while (reader.ReadLine(out items))
        {
            int index = 0;

            int type = int.Parse(items[index++]);
            string stateName = items[index++];

            List<string> list = null;
            // A type with no case here leaves list null, so that row is skipped without an error.
            switch ((AnimationShadowType)type)
            {
                case AnimationShadowType.attacker: list = listAttacker; break;
                case AnimationShadowType.defenser: list = listDefenser; break;
                case AnimationShadowType.judge: list = listJudge; break;
                case AnimationShadowType.coach: list = listCoach; break;
            }

            // A name repeated under one type is stored once, though the same name can still appear
            // under different types.
            if (list != null && !list.Contains(stateName))
            {
                list.Add(stateName);
            }
        }

        reader.Close();

        return true;
    }

    public static bool IsUseShadowUpdate(AnimationShadowType type, string stateName)
    {
        switch (type)
        {
            // List.Contains compares whole strings case-sensitively, so "Run" and "run" count as
            // different states; a type outside the four cases returns false.
            case AnimationShadowType.attacker: return Singleton<AnimationShadowTBL>.Inst.listAttacker.Contains(stateName);
            case AnimationShadowType.defenser: return Singleton<AnimationShadowTBL>.Inst.listDefenser.Contains(stateName);
            case AnimationShadowType.judge: return Singleton<AnimationShadowTBL>.Inst.listJudge.Contains(stateName);
            case AnimationShadowType.coach: return Singleton<AnimationShadowTBL>.Inst.listCoach.Contains(stateName);
            default: return false;
        }
    }
}
