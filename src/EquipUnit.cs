/// <summary>
/// 각각의 장비 관리를 위한 클래스.
/// </summary>
public class EquipUnit
{
	/// <summary>
	/// Starts empty, with all IDs at zero and every reference null, so isEquip and isSetEquip stay
	/// false until a Set succeeds.
	/// </summary>
	public EquipUnit()
	{
		Reset();
	}

	// 유니크ID
	public int uniqueID				{ get; private set; }
	// 원형 ID
	public int equipID				{ get; private set; }
	// 원형 데이터
	public PlayerEquipData equipData{ get; private set; }
	// 아이템 데이터
	public ItemUnitEx itemUnit		{ get; private set; }
	// 세트 데이터
	public EquipSetData setData		{ get; private set; }

	public int setID {
		get {
			return null == setData ? 0 : setData.uID;
		}
	}

	public int itemID {
		get {
			return null == itemUnit ? 0 : itemUnit.itemID;
		}
	}

	// 장비 되어 있는지
	public bool isEquip {
		get {
			// Counts as equipped only when template data and a valid item are both present. Set
			// data is not required.
			return (null != equipData && null != itemUnit && itemUnit.isValid)? true : false;
		}
	}

	// 세트 장비 되어 있는지
	public bool isSetEquip {
		get {
			return (null == setData)? false : true;
		}
	}

	public void OnDestroy()
	{
		Reset();
	}

	public EquipUnit Clone()
	{
		EquipUnit equipUnit = new EquipUnit();

		// equipData and setData are assigned as they are, while itemUnit goes through its own
		// Clone when present.
		equipUnit.uniqueID	= uniqueID;
		equipUnit.equipID	= equipID;
		equipUnit.equipData	= equipData;
		equipUnit.setData	= setData;

		if (null != itemUnit) {
			equipUnit.itemUnit = itemUnit.Clone();
		}

		return equipUnit;
	}

	public void Set(int itemID, int equipID)
	{
		// A non-positive equipID clears the unit instead of looking up the table.
		if (0 < equipID) {
			PlayerEquipData equipData = EquipListTBL.GetData(equipID);
			Set(itemID, equipData);
		} else {
			Reset();
		}
	}

	public void Set(int itemID, PlayerEquipData equipData)
	{
		// uniqueID is left unchanged here. Set data is looked up only when the template says it
		// belongs to a set; otherwise it is cleared.
		if (null != equipData) {
			// 원형
			this.equipID	= equipData.uniqueID;
			this.equipData	= equipData;
			// 아이템
			this.itemUnit	= new ItemUnitEx(itemID, 1);
			// 셋트
			setData = equipData.isSetEquip ? EquipSetTBL.GetData(equipData.setID) : null;
		} else {
			Reset();
		}
	}

	public void Reset()
	{
		uniqueID	= 0;
		equipID		= 0;
		setData		= null;
		equipData	= null;
		itemUnit	= null;
	}
}
