/*
 * Loads sets of bone position and scale values from a fixed list of numbered TBL files, one
 * ScaleData per file, keyed by the file's number, and returns them by that number. Each file
 * starts with a count line, followed by that many lines of a name, three position values, three
 * scale values and a 0/1 flag. A file that cannot be opened stops the whole load with false. A
 * file whose contents fail ReadData is logged and left out, and loading continues.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Columns of ScaleData.fValue: a bone's position and scale.
/// </summary>
public enum ScaleDataType
{
    /// <summary>
    /// Max equals the column count, 6, which ReadData uses as the second dimension of fValue.
    /// </summary>
    PosX, PosY, PosZ,
    ScaleX, ScaleY, ScaleZ,
    Max,
}

public class ScaleData
{
    public string[]     szName;
    public Vector3[]    localPos;
    public Vector3[]    localScale;
    public float[,]     fValue;
    public bool[]       bSolo;
    public string       szFile;
}

public class ScaleDataTBL : Singleton< ScaleDataTBL >, ITable
{
    //===========================================================
    // <T> ---
    //===========================================================
    Dictionary< int, ScaleData >    dicData;

    public ScaleDataTBL()
    {
        // The initial capacity of 29 equals the number of file IDs listed in LoadData, so filling
        // the dictionary needs no resize.
        dicData = new Dictionary< int, ScaleData >(29);
    }

    new public string ToString()
    {
        return string.Format("ScaleDataTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData();
    }

    public void Destroy()
    {
        dicData.Clear();
    }


    //===========================================================
    // <T> 데이터를 읽어 온다 ===================================
    //===========================================================
    private bool LoadData()
    {
        // File 확장자명은 따로 추가를 해야 한다
        int[] values = new int[]
        {
            1000000, 1000001, 1000002, 1000003, 1000004,
            1100000, 1100001, 1100002, 1100003, 1100004,
            1200000, 1200001, 1200002, 1200003, 1200004,
            1300000, 1300001, 1300002, 1300003, 1300004,
            1400000, 1400001, 1400002, 1400003, 1400004,
            2000000, 2000001, 2000002, 2000003,
        };


        // 위의 파일을 모두 읽어 온다
        for( int n=0 ; n < values.Length ; ++n )
        {
            // Each file gets its own reader. If opening fails, the method returns at once, and
            // files added earlier in the loop stay in the dictionary.
            TableReader tr = new TableReader();
            if( tr.Open( "TBL", values[n].ToString() ) == false )
            {
                return false;
            }

            ScaleData   data = new ScaleData();
            if( ReadData(tr, ref data) == true )
            {
                // The file number is the key. Running Initialize again without Destroy makes Add
                // throw on the first ID.
                dicData.Add(values[n], data);
            }
            else
            {
                Debug.LogErrorFormat("[TBL] {0} : file({1}) read failed!", Inst.ToString(), values[n].ToString());
            }

            tr.Close();
        }

        return true;
    }

    private bool ReadData( TableReader tr, ref ScaleData data )
    {
        // 행의 어노테이션을 확인한다
        string  strData = null;
        // This header line is read as one unsplit string and must parse as an integer; for
        // example, "12" means twelve entry lines follow. A zero or negative count rejects the
        // file.
        if( tr.ReadLine( out strData ) == false )
        {
            return false;
        }
        // 행의 데이터 숫자를 확인한다
        int length = int.Parse(strData);

        // 데이터의 숫자가 0이명 할 수 없다
        if( length <= 0 )
        {
            return false;
        }

        // 데이터의 갯수와 같게 데이터 변수룰 초기화 한다
        data.szName     = new string[length];
        data.localPos   = new Vector3[length];
        data.localScale = new Vector3[length];
        data.fValue     = new float[length, (int)ScaleDataType.Max];
        data.bSolo      = new bool[length];

        string[]    szData = null;
        // 행의 단위 만큼 이동 하며 데이터를 읽어 온다
        for( int n=0 ; n<length ; ++n )
        {
            // 데이터가 읽혀지지 않으면 리턴
            if( tr.ReadLine(out szData) == false )
            {
                // When the file ends before the promised count, the partly filled data is dropped,
                // because LoadData only adds it on success.
                return false;
            }

            data.szName[n]      = szData[0];
            // Columns 1–3 give the position and columns 4–6 the scale, parsed with
            // InvariantCulture so the decimal point does not depend on the locale.
            data.localPos[n]    = new Vector3(float.Parse(szData[1], CultureInfo.InvariantCulture), float.Parse(szData[2], CultureInfo.InvariantCulture), float.Parse(szData[3], CultureInfo.InvariantCulture));
            data.localScale[n]  = new Vector3(float.Parse(szData[4], CultureInfo.InvariantCulture), float.Parse(szData[5], CultureInfo.InvariantCulture), float.Parse(szData[6], CultureInfo.InvariantCulture));
            // Only an exact 1 sets the flag; values such as 0, 2 or -1 leave it false.
            data.bSolo[n]       = ( int.Parse(szData[7]) == 1 ) ? true : false;
        }

        return true;
    }

    /// <summary>
    /// On a miss, the error is logged and null is returned.
    /// </summary>
    public static ScaleData GetData(int nScaleUID)
    {
        ScaleData data = null;
        if( Inst.dicData.TryGetValue(nScaleUID, out data) == false )
        {
            Debug.LogErrorFormat("[TBL] {0} : scale({1}) is not exists!", Inst.ToString(), nScaleUID.ToString());
        }

        return data;
    }
}
