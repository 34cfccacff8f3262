using LitJson;
using DG.Tweening;

/// <summary>
/// Has no fields or behaviour of its own yet.
/// </summary>
public class PlayerObject
{
	public PlayerObject()
	{

	}

}
