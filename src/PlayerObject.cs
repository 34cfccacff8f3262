/*
 * Declares an empty class whose constructor does nothing and which holds no state.
 */
using LitJson;

public class PlayerObject
{
	public PlayerObject()
	{

	}

}
