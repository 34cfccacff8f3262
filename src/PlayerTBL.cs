/*
 * Defines a player record with per-pitch-type stat blocks and names resolved on first use, and
 * loads the PlayerTBL table into a dictionary keyed by player ID. LoadData walks each row with one
 * running column index, so the column order in the file must match the order of the reads exactly.
 * PlayerName fetches its text from StringPlayerTBL when first asked. PlayerData.Clone copies a
 * record so that its pitch stats can be edited on their own. Lookups go through the static methods
 * once Initialize has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


//----------------------------
// 파싱하려는 내역
// row0 : 유니크 ID
// row1 : 등번호
// row2 : 종류
//----------------------------

public class PlayerPitchStat
{
    public int      pitchID;
    /// <summary>
    /// An array created with both a length and an initializer needs a constant length equal to the
    /// element count, so PitcherStatType.Max must stay 4 to match the four zeros.
    /// </summary>
    public int[]    pitchStat = new int[(int)PitcherStatType.Max]
                    { 0, 0, 0, 0 };

    /// <summary>
    /// A pitchID of 0 or below marks an unused pitch slot.
    /// </summary>
    public bool isValid
    {
        get
        {
            return (0 < pitchID) ? true : false;
        }
    }

    public int control
    {
        get
        {
            return pitchStat[(int)PitcherStatType.Control];
        }

        set
        {
            pitchStat[(int)PitcherStatType.Control] = value;
        }
    }

    public int move
    {
        get
        {
            return pitchStat[(int)PitcherStatType.Move];
        }

        set
        {
            pitchStat[(int)PitcherStatType.Move] = value;
        }
    }

    public int power
    {
        get
        {
            return pitchStat[(int)PitcherStatType.Power];
        }

        set
        {
            pitchStat[(int)PitcherStatType.Power] = value;
        }
    }

    public int speed
    {
        get
        {
            return pitchStat[(int)PitcherStatType.Speed];
        }

        set
        {
            pitchStat[(int)PitcherStatType.Speed] = value;
        }
    }

    public int average
    {
        get
        {
            return Average();
        }
    }

    /// <summary>
    /// For example, stats 50, 60, 70 and 81 sum to 261, and 261 / 4 = 65 because integer division
    /// truncates. An unused slot sums nothing and returns 0.
    /// </summary>
    private int Average()
    {
        int average = 0;

        // 초기화 전이라면 평균을 구할수 없다
        if( 0 < pitchID )
        {
            for( int i = 0; i < pitchStat.Length; ++i )
            {
                average += pitchStat[i];
            }
        }

        // 0이 아닐때만 계산
        if( 0 < average )
        {
            average /= pitchStat.Length;
        }

        return average;
    }

    /// <summary>
    /// Only the stats are zeroed. pitchID is kept, so isValid does not change.
    /// </summary>
    public void Reset()
    {
        for( int i = 0; i < pitchStat.Length; ++i )
        {
            pitchStat[i] = 0;
        }
    }

    /// <summary>
    /// The copy gets its own stat array, so editing the clone leaves the source untouched.
    /// </summary>
    public PlayerPitchStat Clone()
    {
        PlayerPitchStat copyCamp = new PlayerPitchStat();

        copyCamp.pitchID = pitchID;

        copyCamp.pitchStat = new int[pitchStat.Length];
        for( int i = 0; i < copyCamp.pitchStat.Length; ++i )
        {
            copyCamp.pitchStat[i] = pitchStat[i];
        }

        return copyCamp;
    }
}

public struct PlayerName
{
    public int          stringID;
    public StringData   data;

    public PlayerName(int _stringID)
    {
        stringID = _stringID;
        data = null;
    }

    /// <summary>
    /// The string record is cached in the struct the first time the lookup succeeds. While the
    /// lookup keeps failing, it is retried on every call and the numeric ID is returned as text,
    /// for example 1234 becomes "1234".
    /// </summary>
    public string GetString()
    {
        if( data == null )
        {
            data = StringPlayerTBL.GetData(stringID);
        }

        if( data != null )
        {
            return data.GetString((int)GameSetting.Name_Language);
        }

        return stringID.ToString();
    }

    /// <summary>
    /// This method hides GetHashCode rather than overriding it. Dictionaries and any code calling
    /// through object still use the default struct hash, and only calls on a PlayerName-typed
    /// expression reach this one. Lower-casing makes "Kim" and "KIM" hash alike.
    /// </summary>
    new public int GetHashCode()
    {
        return GetString().ToLower().GetHashCode();
    }
}

public class PlayerData
{
    public int          playerID;
    public int          playerNO;
    public int          kind;
    public int          subKind;
    public int          year;
    public int          teamNo;
    public int          teamID;
    public PlayerName   nameData;
    public PlayerName   fullNameData;
    public PlayerName   firstNameData;
    public PlayerName   lastNameData;
    public int          backNO;
    public int          mainPosition;
    public int          hand;                   // 손잡이 방향
    public int          handPitch;              // 던지는 방향
    public int          human;                  // 가짜, 진짜

    public int[]        batterStat = new int[ (int)BatterStatType.Max ];
    /// <summary>
    /// Three pitcher values, read as three consecutive columns after the pitch blocks.
    /// </summary>
    public int[]        pitcherStat = new int[ 3 ];
    /// <summary>
    /// The slots are null until LoadData fills every one. Clone calls Clone on each slot, so it
    /// needs them all filled.
    /// </summary>
    public PlayerPitchStat[] pitchStat = new PlayerPitchStat[ (int)PitchType.Max ];

    // 타자에서만 쓰는거
    public int          hitParamID;

    // 사용 안함
    public int          age;
    public int          foreigner;
    public string       blood;
    public string       school;
    public float[]      baseRecord = new float[ (int)RecordType.Max ];

    // 사용 안함
    public int          partsID;
    public int          positionID;
    public int          statSpecialID;
    public int          reportBatterID;
    public int          reportPitcherID;

    // 사용 안함
    public string       cheerSong;
    public string       playerPhoto;
    public string       monthly;

    // 후반기 활약 상수
    public int          liveOverall = 0;

	public PlayerData()
	{
	}

    //------------------------------------
	public string name
    {
        get
        {
            return nameData.GetString();
        }
    }

    public string fullName
    {
        get
        {
            return fullNameData.GetString();
        }
    }

    public string firstName
    {
        get
        {
            return firstNameData.GetString();
        }
    }

    public string lastName
    {
        get
        {
            return lastNameData.GetString();
        }
    }

    /// <summary>
    /// Reading this resolves the name string, which may trigger the StringPlayerTBL lookup, and
    /// then hashes the lower-cased name.
    /// </summary>
    public int nameNO
    {
        get
        {
            return nameData.GetHashCode();
        }
    }

    public int fullNameNO
    {
        get
        {
            return fullNameData.GetHashCode();
        }
    }

    public int firstNameNO
    {
        get
        {
            return firstNameData.GetHashCode();
        }
    }

    public int lastNameNO
    {
        get
        {
            return lastNameData.GetHashCode();
        }
    }

    /// <summary>
    /// Scalars and the PlayerName structs are copied by value, and pitchStat is copied deeply.
    /// batterStat, pitcherStat and baseRecord are the same array objects as the source, so writing
    /// into one of them changes both players.
    /// </summary>
    public PlayerData Clone()
    {
        PlayerData copyPlayer = new PlayerData();

        copyPlayer.playerID = playerID;
        copyPlayer.playerNO = playerNO;
        copyPlayer.kind = kind;
        copyPlayer.subKind = subKind;
        copyPlayer.year = year;
        copyPlayer.teamNo = teamNo;
        copyPlayer.teamID = teamID;
        copyPlayer.nameData = nameData;
        copyPlayer.fullNameData = fullNameData;
        copyPlayer.firstNameData = firstNameData;
        copyPlayer.lastNameData = lastNameData;
        copyPlayer.backNO = backNO;
        copyPlayer.mainPosition = mainPosition;
        copyPlayer.hand = hand;
        copyPlayer.handPitch = handPitch;
        copyPlayer.human = human;
        copyPlayer.batterStat = batterStat;
        copyPlayer.pitcherStat = pitcherStat;

        copyPlayer.pitchStat = new PlayerPitchStat[ pitchStat.Length ];
        for( int i = 0; i < pitchStat.Length; ++i )
        {
            copyPlayer.pitchStat[i] = pitchStat[i].Clone();
        }

        copyPlayer.hitParamID = hitParamID;
        copyPlayer.age = age;
        copyPlayer.foreigner = foreigner;
        copyPlayer.blood = blood;
        copyPlayer.school = school;
        copyPlayer.baseRecord = baseRecord;
        copyPlayer.partsID = partsID;
        copyPlayer.positionID = positionID;
        copyPlayer.statSpecialID = statSpecialID;
        copyPlayer.reportBatterID = reportBatterID;
        copyPlayer.reportPitcherID = reportPitcherID;
        copyPlayer.cheerSong = cheerSong;
        copyPlayer.playerPhoto = playerPhoto;
        copyPlayer.monthly = monthly;
        copyPlayer.liveOverall = liveOverall;

        return copyPlayer;
    }
}

public class PlayerTBL : Singleton< PlayerTBL >, ITable
{
    //===========================================================
    // <T> ---
    //===========================================================
    Dictionary< int, PlayerData > dicData;


	public PlayerTBL()
	{
        dicData = new Dictionary< int, PlayerData >();
	}

    new public string ToString()
    {
        return string.Format("PlayerTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
		return LoadData("TBL", "PlayerTBL");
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

        string[]    strData = null;
        while( tr.ReadLine(out strData) == true )
        {
            PlayerData data = new PlayerData();

            // Row layout: 16 fixed columns, 2 skipped, batterStat, 5 columns per pitch type
            // (pitchID plus four stats), 3 pitcherStat, 5 scalars, RecordType.Max floats, then
            // liveOverall, monthly, five IDs and two strings. That is 35 + BatterStatType.Max + 5
            // × PitchType.Max + RecordType.Max columns. For example, 10, 5 and 8 give 78.
            int     n = 0;

            data.playerID       = int.Parse(strData[n++]);
            data.playerNO       = int.Parse(strData[n++]);
            data.kind           = int.Parse(strData[n++]);
            data.subKind        = int.Parse(strData[n++]);
            data.year           = int.Parse(strData[n++]);
            data.teamNo         = int.Parse(strData[n++]);
            data.teamID         = int.Parse(strData[n++]);
            // Only the string ID is stored here. The name text is fetched on first use through
            // GetString.
            data.nameData       = new PlayerName( int.Parse(strData[n++]) );
            data.fullNameData   = new PlayerName( int.Parse(strData[n++]) );
            data.firstNameData  = new PlayerName( int.Parse(strData[n++]) );
            data.lastNameData   = new PlayerName( int.Parse(strData[n++]) );
            data.backNO         = int.Parse(strData[n++]);
            data.mainPosition   = int.Parse(strData[n++]);
            data.hand           = int.Parse(strData[n++]);
            data.handPitch      = int.Parse(strData[n++]);
            data.human          = int.Parse(strData[n++]);
            n++;                // 사용 안함
            n++;                // 사용 안함
            for(int i = 0; i < (int)BatterStatType.Max; ++i)
            {
                data.batterStat[i] = int.Parse( strData[n++] );
            }

            for (int i = 0; i < (int)PitchType.Max; ++i)
            {
                // Each slot gets a new PlayerPitchStat, filled from its pitchID column and the
                // PitcherStatType.Max columns that follow.
                data.pitchStat[i] = new PlayerPitchStat();
                data.pitchStat[i].pitchID = int.Parse(strData[n++]);
                for (int j = 0; j < (int)PitcherStatType.Max; ++j)
                {
                    data.pitchStat[i].pitchStat[j] = int.Parse(strData[n++]);
                }
            }

            for(int i = 0; i < data.pitcherStat.Length; ++i)
            {
                data.pitcherStat[i] = int.Parse(strData[n++]);
            }

            data.hitParamID     = int.Parse(strData[n++]);
            data.age            = int.Parse(strData[n++]);
            data.foreigner      = int.Parse(strData[n++]);
            data.blood          = strData[n++];
            data.school         = strData[n++];
            for(int i = 0; i < (int)RecordType.Max; ++i)
            {
                // InvariantCulture makes "0.25" parse the same under any system locale.
                data.baseRecord[i] = float.Parse(strData[n++], System.Globalization.CultureInfo.InvariantCulture);
            }

            data.liveOverall    = int.Parse(strData[n++]);

            data.monthly        = strData[n++];
            // "0", an empty column and "-" all become string.Empty, so callers only need to test
            // for one "no value" form.
            data.monthly        = (data.monthly == "0" || data.monthly == string.Empty || data.monthly == "-") ? string.Empty : data.monthly;

            data.partsID        = int.Parse(strData[n++]);
            data.positionID     = int.Parse(strData[n++]);
            data.statSpecialID  = int.Parse(strData[n++]);
            data.reportBatterID = int.Parse(strData[n++]);
            data.reportPitcherID= int.Parse(strData[n++]);
            data.cheerSong      = strData[n++];
            data.playerPhoto    = strData[n++];

            // A repeated playerID makes Dictionary.Add throw. Rows added before it stay in the
            // dictionary.
            dicData.Add(data.playerID, data);
        }
        tr.Close();

        return true;
    }

    //===========================================================
    public static int GetCount()
    {
        return Inst.dicData.Count;
    }

	public static PlayerData GetData( int playerID )
	{
		PlayerData data = null;
        if ( Inst.dicData.TryGetValue(playerID, out data) == false )
		{
			Debug.LogErrorFormat("[TBL] {0} : player({1}) is not exists!", Inst.ToString(), playerID);
		}

		return data;
	}

    /// <summary>
    /// The live dictionary is returned, not a copy, so any change a caller makes to it also changes
    /// what GetData and GetCount see.
    /// </summary>
    public static Dictionary< int, PlayerData > GetPlayerDataList()
    {
        return Inst.dicData;
    }

    /// <summary>
    /// Returns 0 for an unknown ID, after GetData has logged the error.
    /// </summary>
    public static int GetPlayerNO( int playerID )
    {
        PlayerData data = GetData(playerID);
        return (data != null) ? data.playerNO : 0;
    }
}
