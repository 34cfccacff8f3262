/*
 * Keeps the three turn-versus sub-scene screens in fixed slots and opens or closes them by
 * sub-scene type.
 */
using UnityEngine;


public class TurnVersusSceneUI : UIManager
{
    public enum UIType
    {
        VersusMain = 0,
        MatchStart,
        MatchResult,
        Max
    }

    public override void Init()
    {
        // The slot count passed in is UIType.Max, which is 3, so Max must stay the last member.
        NewBases((int)(UIType.Max));
        base.Init();

    }

    public override void Clear()
    {
        base.Clear();
    }

	/// <summary>
	/// Maps a sub-scene type to its slot and prefab path and activates that screen under this
	/// object. A type with no case, such as Max, returns null.
	/// </summary>
	public UIBase ActiveUI(TurnVersusSubScene.Type type)
	{
        switch (type)
		{
			case TurnVersusSubScene.Type.Main:
                return Active<TurnVersusMainUI>((int)UIType.VersusMain, 
                    new UIResc("TurnVersus/TurnVersusMain"), 
                    this.gameObject);
			case TurnVersusSubScene.Type.MatchStart:
                return Active<TurnVersusStartUI>((int)UIType.MatchStart,
                    new UIResc("TurnVersus/TurnVersusStart"),
                    this.gameObject);
            case TurnVersusSubScene.Type.MatchResult:
                return Active<TurnVersusResultUI>((int)UIType.MatchResult,
                    new UIResc("TurnVersus/TurnVersusResultUI"),
                    this.gameObject);
        }
        return null;
	}

	/// <summary>
	/// Deactivates the slot for the given type; a type with no case does nothing.
	/// </summary>
	public void InActiveUI(TurnVersusSubScene.Type type)
	{
        switch (type)
        {
            case TurnVersusSubScene.Type.Main:
                Inactive<TurnVersusMainUI>((int)UIType.VersusMain);
                break;
            case TurnVersusSubScene.Type.MatchStart:
                Inactive<TurnVersusStartUI>((int)UIType.MatchStart);
                break;
            case TurnVersusSubScene.Type.MatchResult:
                Inactive<TurnVersusResultUI>((int)UIType.MatchResult);
                break;
        }
	}

}
