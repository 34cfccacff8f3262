/*
 * Holds one float per PositionPenaltyType, taken from the first line of the
 * PlayerDefinePositionPenaltyTBL table, and hands them out by type through the static GetData. The
 * array is sized at construction, so any type the file leaves out keeps the value 0.
 */
using UnityEngine;


public class PlayerDefinePositionPenaltyTBL : Singleton< PlayerDefinePositionPenaltyTBL >, ITable
{
    //===========================================================
    // <T> ---
    //===========================================================
    float[]    data;

	public PlayerDefinePositionPenaltyTBL()
	{
        // Entries start at 0 and keep that value unless the file supplies a column for them.
        data = new float[(int)PositionPenaltyType.Max];
	}

    new public string ToString()
    {
        return string.Format("PlayerDefinePositionPenaltyTBL({0})", data.Length);
    }

    public bool Initialize()
    {
		return LoadData("TBL", "PlayerDefinePositionPenaltyTBL");
	}

    /// <summary>
    /// Nothing is cleared, so the values stay until a later Initialize overwrites them column by
    /// column.
    /// </summary>
    public void Destroy()
    {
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

        string[]    strData = null;
        // Only the first line is read, and column n maps to the penalty type whose value is n.
        // Extra columns past Max are logged by AddData and skipped without stopping the load. An
        // empty file leaves every value at 0 and still returns true.
        if( tr.ReadLine(out strData) == true )
        {
            for( int n = 0; n < strData.Length; ++n )
            {
                // InvariantCulture makes "1.5" parse the same under any system locale.
                if( AddData(n, float.Parse(strData[n], System.Globalization.CultureInfo.InvariantCulture)) == false )
                {
                    Debug.LogErrorFormat("[TBL] {0} : data({1}) add failed!", ToString(), (PositionPenaltyType)n);
                }
            }
        }
        tr.Close();

        return true;
    }

    private bool AddData(int index, float value)
    {
        if( index < 0 || data.Length <= index ) return false;

        data[index] = value;

        return true;
    }

    public static float GetData(PositionPenaltyType type)
    {
        // Only the upper bound is checked here. A type at or past the array length logs an error
        // and returns 0.
        if( Inst.data.Length <= (int)type )
        {
            Debug.LogErrorFormat("[TBL] {0} : type({1}) find failed!", Inst.ToString(), type);
            return 0;
        }

        return Inst.data[(int)type];
    }
}
