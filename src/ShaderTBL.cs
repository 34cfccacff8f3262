using System;
using System.Collections.Generic;
using UnityEngine;

// Row0 - Shader Name
// Row1 - Texture 갯수
// Row2 - Color Texture Name
// Row3 ~ Row6 - 최대 4개의 Texture Name
// Row7 - Value 배열의 수
// Row8 ~ Row10 - 최대 배열 3개의 Property Name   
// 만약 *_MSA로 끝나는 값의 배열의 수가 3개이면
//                                  -L(Range(0,1), 
//                                  -A(Range(0,1), 
//                                  -MaxValue(Range(L,1))
//                                  의 이름을 가지고 있는다
// Row11 - 색상 정보를 RGB로 사용하는지 색상 정보로 사용하지 않는지     
public class ShaderData
{
    public string   name;
    public int      textureCount;
    public string   textureColorName;
    public string[] textureName;
    public int      valueCount;
    public string[] valueName;
    public bool     useBlendColor;
}

public class ShaderTBL : Singleton< ShaderTBL >, ITable
{
    //===========================================================
    // <T> ---
    //===========================================================
    Dictionary< string, ShaderData >    dicData;

    public ShaderTBL()
    {
        dicData = new Dictionary< string, ShaderData >();
    }

    new public string ToString()
    {
        return string.Format("ShaderTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ShaderTBL");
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

        string[]    szData = null;
        while( tr.ReadLine(out szData) == true )
        {
            int n = 0;

            ShaderData  data = new ShaderData();
            data.name = szData[n++];
            // Texture
            data.textureCount = int.Parse(szData[n++]);
            data.textureColorName = szData[n++];
            // Always four texture name slots, read whatever textureCount says.
            data.textureName = new string[ 4 ];
            for( int i = 0; i < 4; ++i )
            {
                data.textureName[i] = szData[n++];
            }
            // Value
            data.valueCount = int.Parse(szData[n++]);
            // Always three value name slots, independent of valueCount.
            data.valueName = new string[ 3 ];
            for(int i = 0; i < 3; ++i)
            {
                data.valueName[i] = szData[n++];
            }
            // Only 1 turns on blend color.
            data.useBlendColor = (1 == int.Parse(szData[n++])) ? true : false;

            // The shader name is the key and comparison is case-sensitive. A repeated name throws.
            dicData.Add(data.name, data);
        }
        tr.Close();

        return true;
    }

	public static ShaderData GetData( string shaderName )
	{
		ShaderData data = null;
		if( Inst.dicData.TryGetValue(shaderName, out data) == false )
		{
			Debug.LogErrorFormat("[TBL] {0} : Shader({1}) is not exists!", Inst.ToString(), shaderName);
		}

		return data;
    }
}
