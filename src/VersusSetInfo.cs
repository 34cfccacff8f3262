/*
 * Holds the settings of a versus room: mode, innings, rule, play type, roster, stadium and lock
 * state. Byte properties read and write the same values in byte form. The mode is set only in the
 * constructor. SetPlayRoster saves the roster for that mode, and RegLoad reads it back.
 */
using Versus;
using Match;
using Debug = UnityEngine.Debug;

//===============================================================================
#region // Class : VersusSetInfo
public class VersusSetInfo
{
	public byte IsReady;

	public VersusSetInfo(eModeType _modeType, eInningType _innType = eInningType.Inning4, GameRule _ruleType = GameRule.Normal)
	{
		this.modeType = _modeType;

		this.playType = Versus.Utility.GetDefaultPlayType(_modeType);
		this.inningType = _innType;
		this.ruleType = _ruleType;

		this.playRoster = Roster.defRosterNo;

		this.isRoomLock = false;
		this.stadiumID = 0;
	}

	#region // proterties
	public eModeType	modeType	{ get; private set; }
	public eInningType	inningType	{ get; private set; }
	public PlayType		playType	{ get; private set; }
	public GameRule		ruleType	{ get; private set; }

	public int playRoster { get; private set; }

	public bool isRoomLock { get; private set; }
	/// <summary>
	/// The inverse of isRoomLock: 1 means open. Setting any nonzero value unlocks the room, and 0
	/// locks it.
	/// </summary>
	public byte IsOpenMatch
	{
		get { return this.isRoomLock ? (byte)0 : (byte)1; }
		set { this.isRoomLock = 0 < value ? false : true; }
	}

	public int stadiumID { get; private set; }

	#region // DB register binder

	/// <summary>
	/// Only Play survives a round trip. Simul is written as 1, and 1 reads back as View.
	/// </summary>
	public byte btVersusType
	{
		get { return Versus.Utility.GetVersusType(this.playType); }
		set { this.playType = Versus.Utility.GetPlayType(value); }
	}
	public byte btMatchInning
	{
		get { return (byte)this.inningType; }
		set { this.inningType = (eInningType)value; }
	}
	public byte btActionType
	{
		get { return (byte)this.ruleType; }
		set { this.ruleType = (GameRule)value; }
	}
	/// <summary>
	/// The roster is cast to a byte, so a value above 255 keeps only its low eight bits.
	/// </summary>
	public byte btRosterNum
	{
		get { return (byte)this.playRoster; }
		set { this.playRoster = value; }
	}

	public int nStadiumID
	{
		set { this.stadiumID = value; }
	}

	#endregion

	#endregion

	public void RegLoad()
	{
		this.playRoster = Versus.Utility.LoadPlayRoster(this.modeType);
	}

	#region // setters
	/// <summary>
	/// Only Friendly rooms accept a play type. For other modes the value is dropped, an error is
	/// logged and Debug.Break pauses the editor.
	/// </summary>
	public void SetPlayType(PlayType type)
	{
		if( modeType == eModeType.Friendly ) this.playType = type;
		else
		{
			Debug.LogError("!!!--ERROR--!!!");
			Debug.Break();
		}
	}

	public void SetPlayInning(eInningType type)
	{
		this.inningType = type;
	}

	public void SetGameRule(GameRule type)
	{
		this.ruleType = type;
	}

	/// <summary>
	/// Unlike the other setters, this also saves the roster for this mode, which RegLoad later
	/// reads back.
	/// </summary>
	public void SetPlayRoster(int roster)
	{
		this.playRoster = roster;
		Versus.Utility.SavePlayRoster(this.modeType, this.playRoster);
	}

	public void SetRoomLock(bool isLock)
	{
		this.isRoomLock = isLock;
	}

	public void SetStadiumID(int sID)
	{
		this.stadiumID = sID;
	}
	#endregion
}
#endregion
