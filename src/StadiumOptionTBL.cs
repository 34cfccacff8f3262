/*
 * Loads per-team stadium render settings. Each table row is one nested record: a team, a quality
 * level, a list of objects, each object's materials, and for each material its float values and
 * textures. Each record is stored under a key packed from team number and quality level. GetData
 * fetches a StadiumOption by team and level, and FindMaterial then returns the material array for
 * a named object. Because the counts inside a row decide how many columns follow, every column
 * after a count depends on that count being correct.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class StadiumMaterial
{
    public string szMaterial;
    public string szShader;
    public int valueCount;
    public float[] fValue;
    public int nTextureCnt;
    public Color[] Color;
    public Vector2[] ptTiling;
    public Vector2[] ptOffset;
    public string[] szTexture;
}

public class StadiumObject
{
    public string szObject;
    public int nMaterialCnt;
    public StadiumMaterial[] materials;
}

public class StadiumOption
{
    public int nTeamNO;
    public GameSetting.GrapicQuality eLevel;
    public int nObjectCnt;
    public StadiumObject[] objects;

    public int uniqueKey
    {
        get { return MakeKey(this.nTeamNO, this.eLevel); }
    }

    /// <summary>
    /// Linear scan of the objects in file order; the first exact name match wins. On a miss, data
    /// is null and the method returns false.
    /// </summary>
    public bool FindMaterial(string szObject, out StadiumMaterial[] data)
    {
        data = null;
        for (int i = 0; i < objects.Length; ++i)
        {
            if (objects[i].szObject == szObject)
            {
                data = objects[i].materials; 
                return true;
            }
        }
        return false;
    }

    public static int MakeKey(int no, GameSetting.GrapicQuality level)
    {
        // Same packing as the colour table: team shifted left eight bits, combined with the level.
        // Team 3 at level 1 gives 769.
        return (no << 8) | (int)level;
    }
}

public class StadiumOptionTBL : Singleton<StadiumOptionTBL>, ITable
{
    Dictionary<int, StadiumOption> dicData;

    public StadiumOptionTBL()
    {
        this.dicData = new Dictionary<int, StadiumOption>();
    }

    public override string ToString()
    {
        return string.Format("StadiumOptionTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "StadiumOptionTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        if (!tr.Open(path, file))
        {
            return false;
        }

        string[] buffer;
        // Column layout of a row: team, level, object count. For each object: name and material
        // count. For each material: name, shader, value count, the values, and texture count. For
        // each texture: four colour floats, two tiling, two offset and a texture name. One object
        // holding one material with two values and one texture takes 3 + 2 + 15 = 20 columns.
        while (tr.ReadLine(out buffer))
        {
            StadiumOption data = new StadiumOption();
            int idx = 0;
            data.nTeamNO = int.Parse(buffer[idx++]);
            data.eLevel = (GameSetting.GrapicQuality)int.Parse(buffer[idx++]);
            data.nObjectCnt = int.Parse(buffer[idx++]);

            data.objects = new StadiumObject[data.nObjectCnt];
            for (int i = 0; i < data.objects.Length; ++i)
            {
                StadiumObject obj = new StadiumObject();
                obj.szObject = buffer[idx++];
                obj.nMaterialCnt = int.Parse(buffer[idx++]);

                obj.materials = new StadiumMaterial[obj.nMaterialCnt];
                for (int j = 0; j < obj.materials.Length; ++j)
                {
                    StadiumMaterial material = new StadiumMaterial();
                    material.szMaterial = buffer[idx++];
                    material.szShader = buffer[idx++];

                    material.valueCount = int.Parse(buffer[idx++]);

                    material.fValue = new float[material.valueCount];
                    for (int k = 0; k < material.valueCount; ++k)
                    {
                        // InvariantCulture makes "0.5" parse the same on every system locale.
                        material.fValue[k] = float.Parse(buffer[idx++], CultureInfo.InvariantCulture);
                    } 

                    material.nTextureCnt = int.Parse(buffer[idx++]);

                    material.Color = new Color[material.nTextureCnt];
                    material.ptTiling = new Vector2[material.nTextureCnt];
                    material.ptOffset = new Vector2[material.nTextureCnt];
                    material.szTexture = new string[material.nTextureCnt];

                    // Each texture uses nine columns: RGBA, tiling x/y, offset x/y, then the
                    // texture name.
                    for (int k = 0; k < material.nTextureCnt; ++k)
                    {
                        material.Color[k] = new Color(
                            float.Parse(buffer[idx++], CultureInfo.InvariantCulture), float.Parse(buffer[idx++], CultureInfo.InvariantCulture),
                            float.Parse(buffer[idx++], CultureInfo.InvariantCulture), float.Parse(buffer[idx++], CultureInfo.InvariantCulture));

                        material.ptTiling[k] = new Vector2(float.Parse(buffer[idx++], CultureInfo.InvariantCulture), float.Parse(buffer[idx++], CultureInfo.InvariantCulture));
                        material.ptOffset[k] = new Vector2(float.Parse(buffer[idx++], CultureInfo.InvariantCulture), float.Parse(buffer[idx++], CultureInfo.InvariantCulture));
                        material.szTexture[k] = buffer[idx++];
                    }

                    obj.materials[j] = material;
                }

                data.objects[i] = obj;
            } 
            // A second row for the same team and level makes Dictionary.Add throw and stops the
            // load.
            dicData.Add(data.uniqueKey, data);
        }

        tr.Close();
        return true;

    }

    public static StadiumOption GetData(int nTeamID, GameSetting.GrapicQuality eLevel)
    {
        StadiumOption result = null;
        if (!Singleton<StadiumOptionTBL>.Inst.dicData.TryGetValue(StadiumOption.MakeKey(nTeamID, eLevel), out result))
        {
            // A miss is logged and null is returned.
            Debug.LogErrorFormat("[TBL] {0} : stadium({1}) option({2}) is not exists!", Singleton<StadiumOptionTBL>.Inst.ToString(), nTeamID, eLevel);
        }
        return result;
    }
}
