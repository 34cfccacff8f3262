/*
 * Builds the cheat toolkit on its own GameObject: Start adds one component per cheatType slot and
 * stores it in the cheat array at that enum index, then Initialize hands this manager to each one.
 * The typed properties cast a slot back to its concrete class, so they work only after Start has
 * filled the array.
 */
using UnityEngine;

public class CheatManager : MonoBehaviour
{
	[HideInInspector]
	public cheatBase[] cheat;

	public cheatType type { get; private set; }

	public cheat_pitcher cheatPitcher { get { return (cheat_pitcher)cheat[(int)cheatType.PITCHER]; } }
	public cheat_batter cheatBatter { get { return (cheat_batter)cheat[(int)cheatType.BATTER]; } }
	public cheat_runner cheatRunner { get { return (cheat_runner)cheat[(int)cheatType.RUNNER]; } }
	public cheat_defenser cheatDefenser { get { return (cheat_defenser)cheat[(int)cheatType.DEFENSER]; } }
	public cheat_util cheatUtil { get { return (cheat_util)cheat[(int)cheatType.UTIL]; } }
	public cheat_camera cheatCamera { get { return (cheat_camera)cheat[(int)cheatType.CAMERA]; } }

	void Start () {
		// The array length comes from cheatType.MAX. Any slot that gets no component below stays
		// null and makes the Initialize loop throw.
		cheat = new cheatBase[(int)cheatType.MAX];
		cheat[(int)cheatType.PITCHER] = gameObject.AddComponent<cheat_pitcher>();
		cheat[(int)cheatType.BATTER] = gameObject.AddComponent<cheat_batter>();
		cheat[(int)cheatType.RUNNER] = gameObject.AddComponent<cheat_runner>();
		cheat[(int)cheatType.DEFENSER] = gameObject.AddComponent<cheat_defenser>();
		cheat[(int)cheatType.UTIL] = gameObject.AddComponent<cheat_util>();
		cheat[(int)cheatType.CAMERA] = gameObject.AddComponent<cheat_camera>();

		Initialize();
	}

	public void Initialize()
	{
		for(int i = 0;i < cheat.Length;i++){
			cheat[i].Initialize(this);
		}
		ShowUI(false);
	}

	public void ShowUI(bool showUI)
	{
	}
}
