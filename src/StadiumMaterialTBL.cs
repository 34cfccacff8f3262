/*
 * Loads a list of material descriptions, each with a name, shader, type, material path, texture
 * count and four texture paths. GetData finds an entry by scanning that list for the first one
 * whose name, shader and type match a requested material.
 */
using System.Collections.Generic;
using UnityEngine;

public class StadiumMaterialData
{
    public string name;
    public string shader;
    public StadiumMaterialType type;
    public int textureCount;
    public string materialPath;
    public string[] texturePath;
}
 
public class StadiumMaterialTBL : Singleton<StadiumMaterialTBL>, ITable
{
    List<StadiumMaterialData> listData;

    public StadiumMaterialTBL()
    {
        this.listData = new List<StadiumMaterialData>();
    }

    public override string ToString()
    {
        return string.Format("StadiumMaterialTBL({0})", listData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "StadiumMaterialTBL");
    }

    public void Destroy()
    {
        this.listData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        if (!tr.Open(path, file))
        {
            return false;
        }

        string[] buffer;
        while (tr.ReadLine(out buffer))
        {
            int idx = 0;
            StadiumMaterialData data = new StadiumMaterialData();
            data.name = buffer[idx++];
            data.shader = buffer[idx++];
            data.type = (StadiumMaterialType)int.Parse(buffer[idx++]);
            data.materialPath = buffer[idx++];
            data.textureCount = int.Parse(buffer[idx++]);
            // Four texture paths are always read, whatever textureCount says, so every row must
            // have nine columns.
            data.texturePath = new string[4];
            for (int i = 0; i < 4; ++i)
            {
                data.texturePath[i] = buffer[idx++];
            }

            listData.Add(data);
        }

        tr.Close();
        return true;
    }

    public static StadiumMaterialData GetData(string matName, string shaderName, StadiumMaterialType type)
    {
        // The scan follows file order and returns the first hit. Name matching is a substring
        // test: an entry named "Seat" matches a request for "Seat_Blue". Because of this, an
        // earlier entry with a shorter name can shadow a later, more specific one. The shader must
        // match exactly, and so must the type.
        foreach(var iter in Singleton<StadiumMaterialTBL>.Inst.listData)
        {
            if(matName.Contains(iter.name) && iter.shader.Equals(shaderName) && type == iter.type )
            {
                return iter;
            }
        }
        // Nothing matched. The miss is logged and null is returned.
        Debug.LogErrorFormat("[TBL] {0} : Material({1} / {2}) is not exists!", Singleton<StadiumMaterialTBL>.Inst.ToString(), matName, shaderName);
        return null;
    }
}
