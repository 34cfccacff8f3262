/// <summary>
/// The player equipment viewer: what its scene, sub-scenes and UI share.
/// </summary>
public static class PlayerEquipViewer
{
	/// <summary>
	/// The viewer's current choice: the part type shown in the list, the part put on, and the
	/// side whose uniform the model wears.
	/// </summary>
	public class SetInfo
	{
		public PlayerEquipParts partsType { get; private set; }
		public int partsItemID { get; private set; }
		public FieldType fieldType { get; private set; }

		public void SetPartsType( PlayerEquipParts type )
		{
			partsType = type;
		}

		public void SetPartsItemID( int itemID )
		{
			partsItemID = itemID;
		}

		public void SetFieldType( FieldType type )
		{
			fieldType = type;
		}
	}
}
