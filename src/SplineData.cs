/*
 * Loads precomputed float tables from the binary resource "SPLData" and hands them out by key.
 * Initialize must run first: it allocates four 257-entry position arrays and seven square tables
 * from 4x4 to 10x10. ReadSplineData then fills them by copying raw bytes from the resource in a
 * fixed order. GetPositionData and GetRapGTable return those arrays, or null for an unknown key.
 */
using UnityEngine;
using System.IO;

public class SplineData
{
    [HideInInspector]
    public float[] SPPosition0 = null;

    [HideInInspector]
    public float[] SPPosition1 = null;

    [HideInInspector]
    public float[] SPPosition2 = null;

    [HideInInspector]
    public float[] SPPosition3 = null;

    [HideInInspector]
    public float[] rapGTable4 = null;

    [HideInInspector]
    public float[] rapGTable5 = null;

    [HideInInspector]
    public float[] rapGTable6 = null;

    [HideInInspector]
    public float[] rapGTable7 = null;

    [HideInInspector]
    public float[] rapGTable8 = null;

    [HideInInspector]
    public float[] rapGTable9 = null;

    [HideInInspector]
    public float[] rapGTable10 = null;

    /// <summary>
    /// Each position array holds SPL_WEIGHT + 1 = 257 floats, which is 1028 bytes at 4 bytes each.
    /// </summary>
    private const int SPL_WEIGHT = 256;

    /// <summary>
    /// 시작
    /// </summary>
    public bool Initialize()
    {
        SPPosition0 = new float[SPL_WEIGHT + 1];
        SPPosition1 = new float[SPL_WEIGHT + 1];
        SPPosition2 = new float[SPL_WEIGHT + 1];
        SPPosition3 = new float[SPL_WEIGHT + 1];

        // The table for dimension n holds n*n floats, so rapGTable4 has 16 entries and rapGTable10
        // has 100.
        rapGTable4 = new float[16];
        rapGTable5 = new float[25];
        rapGTable6 = new float[36];
        rapGTable7 = new float[49];
        rapGTable8 = new float[64];
        rapGTable9 = new float[81];
        rapGTable10 = new float[100];

        return ReadSplineData();
    }

    private bool ReadSplineData()
    {
        // A missing resource leaves textAsset null and the next line throws, so failure surfaces
        // only as an exception and the method otherwise returns true.
        TextAsset textAsset = Resources.Load("SPLData") as TextAsset;
        MemoryStream ms = new MemoryStream(textAsset.bytes);
        BinaryReader reader = new BinaryReader(ms);

        // The resource is read as one stream: 4 x 1028 bytes of positions, then 64, 100, 144, 196,
        // 256, 324 and 400 bytes for the tables, 5596 bytes in total. Reordering these reads would
        // shift every later array.
        byte[] byteArray = reader.ReadBytes(1028);
        // BlockCopy copies raw bytes, so the floats take the platform's byte order. If ReadBytes
        // returns fewer bytes at the end of the stream, BlockCopy throws.
        System.Buffer.BlockCopy(byteArray, 0, SPPosition0, 0, 1028);

        byteArray = reader.ReadBytes(1028);
        System.Buffer.BlockCopy(byteArray, 0, SPPosition1, 0, 1028);

        byteArray = reader.ReadBytes(1028);
        System.Buffer.BlockCopy(byteArray, 0, SPPosition2, 0, 1028);

        byteArray = reader.ReadBytes(1028);
        System.Buffer.BlockCopy(byteArray, 0, SPPosition3, 0, 1028);

        byteArray = reader.ReadBytes(64);
        System.Buffer.BlockCopy(byteArray, 0, rapGTable4, 0, 64);

        byteArray = reader.ReadBytes(100);
        System.Buffer.BlockCopy(byteArray, 0, rapGTable5, 0, 100);

        byteArray = reader.ReadBytes(144);
        System.Buffer.BlockCopy(byteArray, 0, rapGTable6, 0, 144);

        byteArray = reader.ReadBytes(196);
        System.Buffer.BlockCopy(byteArray, 0, rapGTable7, 0, 196);

        byteArray = reader.ReadBytes(256);
        System.Buffer.BlockCopy(byteArray, 0, rapGTable8, 0, 256);


        byteArray = reader.ReadBytes(324);
        System.Buffer.BlockCopy(byteArray, 0, rapGTable9, 0, 324);

        byteArray = reader.ReadBytes(400);
        System.Buffer.BlockCopy(byteArray, 0, rapGTable10, 0, 400);


        reader.Close();
        ms.Close();

        return true;
    }

    /// <summary>
    /// 데이터 얻기
    /// </summary>
    public float[] GetPositionData(int pos)
    {
        switch (pos)
        {
            case 0: return SPPosition0;
            case 1: return SPPosition1;
            case 2: return SPPosition2;
            case 3: return SPPosition3;
        }
        // Only positions 0 to 3 exist; any other value, or a call before Initialize, yields null.
        return null;
    }

    /// <summary>
    /// 데이터 얻기
    /// </summary>
    public float[] GetRapGTable(int dim)
    {
        switch (dim)
        {
            case 4: return rapGTable4;
            case 5: return rapGTable5;
            case 6: return rapGTable6;
            case 7: return rapGTable7;
            case 8: return rapGTable8;
            case 9: return rapGTable9;
            case 10: return rapGTable10;

        }
        // Only dimensions 4 to 10 have tables; any other value gives null.
        return null;
    }

    /// <summary>
    /// 리셋
    /// </summary>
    private void Clear()
    {
        // After this runs, both getters return null until Initialize allocates and loads the
        // arrays again.
        SPPosition0 = null;
        SPPosition1 = null;
        SPPosition2 = null;
        SPPosition3 = null;

        rapGTable4 = null;
        rapGTable5 = null;
        rapGTable6 = null;
        rapGTable7 = null;
        rapGTable8 = null;
        rapGTable9 = null;
        rapGTable10 = null;
    }

    private void Update()
    {

    }
}
