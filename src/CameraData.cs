using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One camera shot of the camera table: where the camera stands and looks, its lens, what it
/// shows (names, the catcher's arm), the clip it plays and how it follows its target.
/// </summary>
[System.Serializable]
public class CameraData : ICameraData
{
	public int					no;
	public string				name;
	public CameraActionType		action;
	public CameraType			type;
	public CameraLevel			level;

	public Vector3				position;
	public Vector3				rotation;		// euler angles
	public float				fov;
	public float				near;
	public float				far;

	public bool					activeName;
	public bool					activeCatcherArm;
	public string				animationClip;	// null: no clip

	public Vector3				offset;			// from the target it follows
	public float				damping;

	public bool isValid { get { return true; } }
	public CameraType getType { get { return type; } }
	public CameraData getData { get { return this; } }
}

/// <summary>
/// Several shots of one camera type; each time it is asked, one of them is picked at random, so
/// a type that recurs (an auto-play shot) varies.
/// </summary>
public class CameraDataEx : ICameraData
{
	private readonly List<CameraData> datas;

	public CameraDataEx(List<CameraData> list)
	{
		datas = new List<CameraData>(list);
	}

	public bool isValid { get { return 0 < datas.Count; } }
	public CameraType getType { get { return isValid ? datas[0].type : CameraType.None; } }
	public CameraData getData { get { return isValid ? datas[Random.Range(0, datas.Count)] : null; } }
}
