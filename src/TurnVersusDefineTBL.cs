using UnityEngine;

/// <summary>
/// Turn-versus settings: a single row, where column i holds the value of Type i.
/// </summary>
public class TurnVersusDefineTBL : Singleton<TurnVersusDefineTBL>, ITable
{
    public enum Type
    {
        Max_MyTurn = 0,             // 동시에 진행할 수 있는 내 턴 경기 수
        ExtentionInningCount,       // 연장 이닝 수
        Push_Activation_Time,       // 푸시 활성화 시간
        Max,
    }

    private int[] data;

    public TurnVersusDefineTBL()
    {
        this.data = new int[(int)Type.Max];
    }

    public override string ToString()
    {
        return string.Format("TurnVersusDefineTBL({0})", this.data.Length);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "TurnVersusDefineTBL");
    }

    public void Destroy()
    {
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (false == reader.Open(path, file))
            return false;

        string[] split;
        if (true == reader.ReadLine(out split))
        {
            for (int i = 0; i < split.Length && i < this.data.Length; i++)
                this.data[i] = int.Parse(split[i]);
        }

        reader.Close();

        return true;
    }

    public static int GetData(Type type)
    {
        if (Inst.data.Length <= (int)type)
        {
            Debug.LogErrorFormat("[TBL] {0} : type({1}) find failed!", Inst.ToString(), type);
            return 0;
        }

        return Inst.data[(int)type];
    }
}
