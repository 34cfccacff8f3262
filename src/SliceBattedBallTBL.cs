/*
 * Keeps a fixed block of 28 float settings that are read from the first row of the
 * "SliceBattedBallTBL" table, one column per slot. GetData then returns them through the singleton
 * instance, indexed by the SliceBattedBallData enum value. Until Initialize has loaded the row,
 * every slot reads as 0f.
 */
using UnityEngine;

public class SliceBattedBallTBL : Singleton<SliceBattedBallTBL>, ITable
{
    float[] data;
    
    public SliceBattedBallTBL()
    {
        data = new float[28];
    }

    public override string ToString()
    {
        return string.Format("SliceBattedBallTBL({0})", data.Length);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "SliceBattedBallTBL");
    }

    public void Destroy()
    {
    }

    bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        if (!tr.Open(path, file))
        {
            return false;
        }
        
        string[] buffer;
        // Only the first row is read. Column i goes into slot i. Columns past the 28th fail
        // AddData and are logged but do not stop the load. A value that is not a number makes
        // float.Parse throw.
        if(tr.ReadLine(out buffer))
        {
            for (int i = 0; i < buffer.Length; ++i)
            {
                if (!AddData(i, float.Parse(buffer[i], System.Globalization.CultureInfo.InvariantCulture)))
                {
                    Debug.LogErrorFormat("[TBL] {0} : data({1}) add failed!", ToString(), (AIDefenseConstantsType)i);
                }
            }
        }

        tr.Close();

        // Returns true even when the table has no row, so every slot stays 0f.
        return true;
    }

    bool AddData(int index, float value)
    {
        if (index >= 0 && index < this.data.Length)
        {
            this.data[index] = value;
            return true;
        }
        return false;
    }

    public static float GetData(SliceBattedBallData type)
    {
        // An enum value at or above 28 is logged and yields 0f rather than an index error.
        if (SliceBattedBallTBL.Inst.data.Length <= (int)type)
        {
            Debug.LogErrorFormat("[TBL] {0} : type({1}) find failed!", SliceBattedBallTBL.Inst.ToString(), type);
            return 0f;
        }
        return SliceBattedBallTBL.Inst.data[(int)type];
    }
}
