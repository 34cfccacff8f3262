using UnityEngine;
using System;
using System.IO;

public class GameGlobal : Singleton<GameGlobal> {

	public Match.GameManager		gameMgr			{ get { return Match.Instance.gameMgr; } }
	public Match.DataManager		dataMgr			{ get { return Match.Instance.dataMgr; } }
	public Match.MatchProtocol	matchProtocol	{ get { return Match.Instance.matchProtocol; } }

	public BallManager			ballMgr			{ get { return gameMgr.ballMgr; } }
	public PlayerManager			playerMgr		{ get { return gameMgr.playerMgr; } }

	public AIPlayerFunction		aiPlayerFunc	{ get { return gameMgr.aiPlayerFunc; } }
	public DefenseAIManager		defenseAIMgr	{ get { return gameMgr.defenseAIMgr; } }

	// PlayerStat 
	public float minStatusLimit			{ get { return GameCommonTBL.GetData(GameCommonData.DefaultStatMin); } }
	public float maxStatusLimit			{ get { return GameCommonTBL.GetData(GameCommonData.DefaultStatMax); } }

	#region Hit

	public float hitMotionTime			{ get; private set; }
	public float buntTiming				{ get; private set; } //perfect bunt line

	// 비거리 체크 라인들 (펜스에 맞으면 무조건 홈런(빅히트, 빅홈런 이펙트) -> 130미터 이상은 어떤방향이든 홈런)

	public float inFieldDistance {
		get { return 50f; } // 내야 맞으면 (안타나 땅볼, 플라이등의 함성이 나온다), 펜스에 맞지 않는 정상적인 플라이는 자신의 ability에 따라 50, 70, 90, 130 중 하나의 비거리가 나옴. 
	}

	public float outFieldDistance {
		get { return 70f; } // 펜스에 맞지 않고 최소 70m 비거리가 나오면 방어끝~펜스까지 완벽하게 나는 플라이이다. 
	}

	public float bigHitDistance {
		get { return 90f; } // 펜스에 맞지 않고 최소 90m이상 비거리가 나와서 빅히트(하지만 홈런은 아닌) 이펙트가 나옴. 
	}

	public float bigHomerunDistance {
		get { return 130f; } // 펜스에 맞든 안 맞든 최소 130m 이상 비거리가 나서 무조건 홈런임.
	}

	#endregion

	/// <summary>
	/// Static, so it is shared across all instances and not reset by Initialize.
	/// </summary>
	public	static	float	timeScale	{ get; set; }

	public	float	limitAngleX	{ get { return 20f; } }
	public	float	moveCameraY	{ get { return 8f; } }

	public	float	fovSpeedMin			{ get { return 3f; } }
	public	float	fovSpeedMax			{ get { return 6f; } }
	public	float	fovAttackMin		{ get { return 3.5f; } }
	public	float	fovAttackMax		{ get { return 14f; } }
	public	float	fovDefenseMin		{ get { return 3f; } }
	public	float	fovDefenseMax		{ get { return 10f; } }


	#region Initialize

	/// <summary>
	/// Must run before hitMotionTime or buntTiming are read; both are 0 until then.
	/// </summary>
	public void Initialize() {

		hitMotionTime	= 0.055f;
		buntTiming		= 0.17f;
	}

#endregion

	/// <summary>
	/// Each call opens, appends one line such as "2024-01-05 13:04:09, text", and closes the file,
	/// so nothing stays open between calls.
	/// </summary>
	public	void	LogFile(string logString)
	{
		var	strFilePath	= Application.persistentDataPath + "/GameLog.txt";
		var	file 	= new FileInfo(strFilePath);
		StreamWriter sw = null;
		
		if (file.Exists)
		{
			sw = file.AppendText();
		}
		else
		{
			sw = file.CreateText();
		}
		
		var	timeNow	= System.DateTime.Now.ToString ("yyyy-MM-dd HH:mm:ss");
		var	userLog	= string.Format ("{0}, {1}", timeNow, logString);
		
		sw.WriteLine(userLog);
		sw.Close();
	}


}
