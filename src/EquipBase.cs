/*
 * Holds one owned equipment item: its instance ID, the owning player's ID, its raw experience and
 * transcend count, plus table rows looked up from an item ID. SetEquipBase runs the lookups in a
 * fixed chain. The item row comes first, then the equip row keyed by the item's effect value, then
 * the grade and parts rows keyed by that equip row's grade and type, so each later row depends on
 * the earlier ones. Getters fall back to 0, an empty string, "-" or EquipType.Max when a row is
 * missing. The static Compare methods supply sort orders for equipment lists.
 */
using UnityEngine;

/// <summary>
/// 장비 데이터 정보
/// </summary>
public class EquipBase
{
    public EquipBase(int _uID, int _itemID, int _exp = 0, byte _transcendCount = 0)
    {
        uniqueID = _uID;
        SetEquipBase(_itemID, _exp, _transcendCount);
    }

	// User
	public int      uniqueID { get; set; }
    public int      playerUniqueID { get; set; }
    /// <summary>
    /// Equipped means an owner ID above zero; EquipManager.UnEquip sets 0, and 0 or a negative
    /// value counts as unequipped.
    /// </summary>
    public bool     isEquip { get { return 0 < playerUniqueID; } }

    // Item
    int expReal = 0;

	public ItemTBLData	itemData { get; private set; }
    public int		    itemID { get { return null == itemData ? 0 : itemData.uID; } }
    public int          nameID { get { return null == itemData ? 0 : itemData.itemName; } }
    public int          itemEffValue { get { return null == itemData ? 0 : itemData.itemEffectValue; } }
    public bool         isItem { get { return null != itemData; } }

	// Equip
	public PlayerEquipData	equipData { get; private set; }
	public int				equipID { get { return null == equipData ? 0 : equipData.uniqueID; } }
	public int				equipType { get { return null == equipData ? 0 : equipData.equipType; } }
    public EquipType		enum_EquipType { get { return null == equipData ? EquipType.Max : equipData.enum_EquipType; } }
    public int              grade { get { return null == equipData ? 0 : equipData.grade; } }
    public string           gradeIcon { get { return null == equipData ? string.Empty : equipData.gradeIcon; } }
    public int              setID { get { return null == equipData ? 0 : equipData.setID; } }
    public bool             isSetEquip { get { return null != equipData && equipData.isSetEquip; } }

	public EquipGradeData	gradeData { get; private set; }
	public string           gradeName { get { return null == gradeData ? "-" : gradeData.gradeName; } }
    /// <summary>
    /// True when the grade row has no next grade, that is gradeEquipNext is 0; false when no grade
    /// row is loaded.
    /// </summary>
    public bool             isTranscendMax { get { return null != gradeData && 0 == gradeData.gradeEquipNext; } }

    public EquipPartsGradeData  partsData { get; private set; }
    public int              maxExpPoint { get { return null == partsData ? 0 : partsData.maxExpPoint; } }
    public int              addExpPoint { get { return null == partsData ? 0 : partsData.addExpPoint; } }

    public bool             isPitcher { get{ return equipData.isPitcher; } }
    public bool             isBatter { get{ return equipData.isBatter; } }

    public bool             isEQData { get { return null != equipData; } }

    /// <summary>
    /// Caps the stored experience at the parts row's maximum, e.g. max 1000 and stored 1200 gives
    /// 1000; with no parts row the cap is 0, so any positive stored value reads as 0.
    /// </summary>
    public int              exp { get { return maxExpPoint >= expReal ? expReal : maxExpPoint; } }
    /// <summary>
    /// Fraction of the maximum, e.g. exp 250 of 1000 gives 0.25; it is 0 whenever exp is not
    /// positive or no parts row is loaded.
    /// </summary>
    public float            expAmount { get { return 0 >= exp || null == partsData ? 0f : (float)exp / partsData.maxExpPoint; } }
    public int              expPrecent { get { return GetExpPercent(expAmount); } }

    public byte transcend { get; set; } 

    /// <summary>
    /// Ready to transcend when experience has reached the parts maximum and the grade still has a
    /// next grade.
    /// </summary>
    public bool isTranscend { get { return null != partsData && partsData.maxExpPoint <= exp && false == isTranscendMax; } }

    public bool isValid { get { return isItem && isEQData; } }

    /// <summary>
    /// Matches on uniqueID and itemID only; exp, transcend and owner are not compared.
    /// </summary>
    public bool IsEqual(EquipBase item)
    {
        if (item.uniqueID != uniqueID)
            return false;
        if (item.itemID != itemID)
            return false;
        return true;
    }

    public void SetEquipBase(int _itemID, int _exp = 0, byte _transcendCount = 0)
    {
        SetItemID(_itemID);
        SetExp(_exp);
        transcend = _transcendCount;
    }

    /// <summary>
    /// Order matters here: equipData comes from the item's effect value, and SetEquipGrade and
    /// SetPartsData read grade and equipType from that equipData, so they must run after it. An
    /// item ID of 0 or less leaves every row null.
    /// </summary>
    void SetItemID(int _itemID) 
    { 
        itemData = (0 >= _itemID) ? null : ItemTBL.GetData(_itemID);
        SetEquipID((false == isItem) ? 0 : itemEffValue);
        
        SetEquipGrade();
        SetPartsData();
    }
    void SetEquipID(int _equipID) 
    { 
        equipData = (0 >= _equipID) ? null : EquipListTBL.GetData(_equipID);
    }

    void SetEquipGrade()
    {
        if (0 < grade)
        {
            gradeData = EquipGradeTBL.GetData(grade);
        }
        else
        {
            gradeData = null;
        }
    }
    void SetPartsData()
    {
        if (0 < grade && 0 < equipType)
        {
            partsData = EquipPartsGradeTBL.GetData(grade, equipType);
        }
        else
        {
            partsData = null;
        }
    }
    /// <summary>
    /// Pow(10, 0) is 1, so both scalings leave the value unchanged; the result is the fraction
    /// times 100 truncated toward zero, e.g. 0.456 gives 45.6 and then 45.
    /// </summary>
    int GetExpPercent(float value)
    {
        float bitTwo = (value * (float)System.Math.Pow(10, 0)) * 100.0f;
        int iPer = (int)bitTwo;

        double d = System.Math.Pow(10, 0);
        double olddPersecond = iPer * d;
        return (int)olddPersecond;
    }

    public void SetExp(int _exp) { expReal = _exp; }
    public void SetTranscend(byte _transcend) { transcend = _transcend; }

    /// <summary>
    /// Orders by uniqueID ascending.
    /// </summary>
    public static int CompareLatest(EquipBase left, EquipBase right)
    {
        return CompareUniqueID(left, right);
    }
    /// <summary>
    /// Higher grade first, then higher exp, then lower equipType, then lower uniqueID; each step
    /// only breaks ties left by the one before.
    /// </summary>
    public static int CompareHigh(EquipBase left, EquipBase right)
    {
        int result = CompareGrade(left, right);
        if (0 == result)
            result = CompareExp(left, right);

        if (0 == result)
            result = CompareEquipType(left, right);

        if (0 == result)
            result = CompareUniqueID(left, right);

        return result;
    }
    public static int CompareLow(EquipBase left, EquipBase right)
    {
        // Swapping the arguments flips the grade order so lower grades come first; the later
        // tie-breaks keep the same direction as CompareHigh.
        int result = CompareGrade(right, left);
        if(0 == result )
            result = CompareExp(left, right);

        if (0 == result)
            result = CompareEquipType(left, right);

        if (0 == result)
            result = CompareUniqueID(left, right);

        return result;
    }
    /// <summary>
    /// Groups by equipType ascending, then higher grade, higher exp and lower uniqueID.
    /// </summary>
    public static int CompareType(EquipBase left, EquipBase right)
    {
        int result = CompareEquipType(left, right);
        if(0 == result )
            result = CompareGrade(left, right);
        if (0 == result)
            result = CompareExp(left, right);

        if (0 == result)
            result = CompareUniqueID(left, right);

        return result;
    }

    /// <summary>
    /// Returns -1 when left has the higher grade, so sorting places it earlier. Reads equipData
    /// directly, so both items need an equip row.
    /// </summary>
    static int CompareGrade(EquipBase left, EquipBase right)
    {
        if (left.equipData.grade > right.equipData.grade)
            return -1;
        if (left.equipData.grade < right.equipData.grade)
            return 1;
        return 0;
    }
    static int CompareEquipType(EquipBase left, EquipBase right)
    {
        if (left.equipData.equipType > right.equipData.equipType)
            return 1;
        if (left.equipData.equipType < right.equipData.equipType)
            return -1;
        return 0;
    }
    static int CompareExp(EquipBase left, EquipBase right)
    {
        if (left.exp < right.exp)
            return 1;
        if (left.exp > right.exp)
            return -1;
        return 0;
    }
    static int CompareUniqueID(EquipBase left, EquipBase right)
    {
        if (left.uniqueID > right.uniqueID)
            return 1;
        if (left.uniqueID < right.uniqueID)
            return -1;
        return 0;
    }
}
