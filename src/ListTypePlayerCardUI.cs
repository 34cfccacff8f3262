/*
 * Displays one player as a list-row card and supplies the comparison functions used to order such
 * cards. Apply pushes a PlayerBase into the child player view and into this card's labels
 * (recharter count, price, equipment fill, skill name, lock icon). It then copies the sortable
 * values into a private SortInfo snapshot. The static comparers read only that snapshot, the check
 * and lock flags and inherited IDs, so a card must have been applied before it is sorted. The
 * check state drives the toggle, a selection sprite and the label colours, and the click handlers
 * forward IDs to callbacks set by the owner.
 */
using UnityEngine;

public class ListTypePlayerCardUI : CardUI
{
    /// <summary>
    /// Chooses which of the two info panels SetInfoGroup shows: TypeA shows infoGroup1 and TypeB
    /// shows infoGroup2.
    /// </summary>
    public enum CardInfoGroup {
        TypeA = 1,
        TypeB = 2,
    }

    /// <summary>
    /// Holds copies of PlayerBase values taken in SetSortInfo. The comparers read these copies, so
    /// they reflect the player as of the last successful Apply, not its live state.
    /// </summary>
    private struct SortInfo {
        public int uniqueID;
        public int teamNo;
        public int year;
        public string name;
        public int overrall;
        public int enchant;
        public int level;
        public int position;
        public int recharter;
        public int tranning;
        public int skill;
        public long price;
        public int equipCount;
    }

    /// <summary>
    /// Raised by OnCardCheck only when the card turns checked, never when it turns unchecked.
    /// </summary>
    public dgOnUIEvent onCardCheck = null;
    /// <summary>
    /// Receives the inherited uniqueID when OnClickDetailInfo runs.
    /// </summary>
    public dgOnUIEventArg1 onClickDetail = null;

    [SerializeField] private GameObject infoGroup1 = null;
    [SerializeField] private GameObject infoGroup2 = null;

    [SerializeField] private UILabel label_Level = null;
    [SerializeField] private UILabel label_Rechater = null;
    [SerializeField] private UILabel label_Price = null;
    [SerializeField] private UISprite sprite_Lock = null;
    [SerializeField] private UILabel label_Equip = null;
    [SerializeField] private UILabel label_Skill = null;

    [SerializeField] private UIToggle toggle_Check = null;
    [SerializeField] private UISprite sprite_Select = null;
    [SerializeField] private UIButton btn_Detail = null;

    /// <summary>
    /// Written by SetCheckActive and read by CompareByChecked and OnCardCheck.
    /// </summary>
    public bool isChecked { get; private set; }
    public bool isLocked { get; private set; }
    /// <summary>
    /// Set in SetSortInfo from IsIncludeToRoster(1) and IsIncludeToRoster(2). isRoster is true if
    /// either one holds.
    /// </summary>
    public bool isHaveRoster1 { get; private set; }
    public bool isHaveRoster2 { get; private set; }
    public bool isRoster { get { return isHaveRoster1 || isHaveRoster2; } }
    /// <summary>
    /// Both flags are refreshed only through Apply. isRecharter is true while the player is not at
    /// max recharter, and isTranning is true when trainingPoint is above zero.
    /// </summary>
    public bool isRecharter { get; private set; }
    public bool isTranning { get; private set; }

    private SortInfo sortInfo = new SortInfo();

    /// <summary>
    /// Resolved through GameObjectUtil.FindChildInComponent on every read, because this class
    /// stores no reference to the child view.
    /// </summary>
    public Unit.PlayerBaseUI unit_PlayerBase {
        get { return GameObjectUtil.FindChildInComponent<Unit.PlayerBaseUI>(transform); }
    }

    /// <summary>
    /// After base initialisation the card starts unchecked. That also resets the toggle, hides the
    /// selection sprite and restores the default label colours.
    /// </summary>
    public override void Init()
    {
        base.Init();

        SetCheckActive(false);
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// base.Apply is expected to set playerBase. If playerBase is still null, an error is logged
    /// and nothing else changes, so the labels and the sort snapshot keep their previous values.
    /// SetSortInfo runs last so that the snapshot matches what was just displayed.
    /// </summary>
    public override void Apply(PlayerBase pb = null)
    {
        base.Apply(pb);

        if (null == playerBase)
        {
            Debug.LogError("PlayerBase Null : " + pb);
            return;
        }

        unit_PlayerBase.Apply(pb);

        Apply_Rechater(pb.remainRecharter);
        Apply_Price(pb.price);
        Apply_Equip(pb);
        Apply_Skill(pb);
        SetLockActive(pb.isLock);

        SetSortInfo(pb);
    }

    /// <summary>
    /// Shows the remaining recharter count over a fixed 30. For example, 12 becomes "12/30".
    /// </summary>
    void Apply_Rechater(int rechater) {
        UIUtil.SetLabel(label_Rechater, string.Format("{0}/{1}", rechater, 30), null);
    }

    void Apply_Price(long price) {
        UIUtil.SetLabel(label_Price, Manage.Utility.GetMoneyText(price), null);
    }

    /// <summary>
    /// A locked card gets icon ICON_008 in Color_07, and an unlocked card gets ICON_011 in
    /// Color_01. ChangeLabelBySelect uses the same two colours for selected and unselected labels.
    /// </summary>
    void Apply_Lock(bool islock) {
        UIUtil.SetSprite(sprite_Lock, islock ? "ICON_008" : "ICON_011", false);
        UIUtil.SetColor(sprite_Lock, islock ? CustomColor.Color_07 : CustomColor.Color_01);
    }

    /// <summary>
    /// Counts the slots whose equipData is null and shows filled slots over total slots. With 4
    /// slots and 1 empty the label reads "3/4", and with no slots it reads "0/0".
    /// </summary>
    void Apply_Equip(PlayerBase pb){
        int emptyCount = 0;
        for (int index = 0; index < pb.equipment.count; ++index) {
            if (null == pb.equipment.equips[index].equipData) {
                emptyCount++;
            }
        }

        UIUtil.SetLabel(label_Equip, string.Format("{0}/{1}", pb.equipment.count - emptyCount, pb.equipment.count), null);
    }

    /// <summary>
    /// A skillUID of 0 skips the table lookup. Either that or a missing table entry shows "-".
    /// Otherwise the label shows the localised string for the skill's nameID.
    /// </summary>
    void Apply_Skill(PlayerBase pb) {
        SkillData skillData = (0 == pb.skillUID) ? null : SkillListTBL.GetData(pb.skillUID);
        UIUtil.SetLabel(label_Skill, (null == skillData) ? "-" : Manage.Utility.GetString(skillData.nameID), null);
    }

    /// <summary>
    /// Returns the same filled-slot count as the equipment label, but it tests each slot with
    /// equipment.IsEmpty instead of checking for a null equipData. SetSortInfo takes equipCount
    /// from PlayerBase, not from this method.
    /// </summary>
    int GetEquipCount(PlayerBase pb) {
        int emptyCount = 0;
        for (int index = 0; index < pb.equipment.count; ++index) {
            if (pb.equipment.IsEmpty(index)) {
                emptyCount++;
            }
        }

        return pb.equipment.count - emptyCount;
    }

    /// <summary>
    /// Keeps isChecked, the toggle, the selection sprite and the label colours in step. The toggle
    /// is optional and is skipped when unassigned.
    /// </summary>
    public override void SetCheckActive(bool isActive)
    {
        base.SetCheckActive(isActive);

        isChecked = isActive;

        if (null != toggle_Check)
        {
            toggle_Check.value = isActive;
        }

        
        UIUtil.SetActive(sprite_Select, isActive);
        ChangeLabelBySelect(isActive);
    }

    /// <summary>
    /// Stores the flag that CompareByLocked reads and redraws the lock icon. Apply calls this with
    /// pb.isLock.
    /// </summary>
    public override void SetLockActive(bool isActive)
    {
        base.SetLockActive(isActive);

        isLocked = isActive;
        Apply_Lock(isLocked);
    }

    /// <summary>
    /// Only shows or hides the detail button. The onClickDetail callback stays as it was.
    /// </summary>
    public override void SetDetailActive(bool isActive)
    {
        base.SetDetailActive(isActive);

        UIUtil.SetActive(btn_Detail, isActive);
    }

    /// <summary>
    /// Renames the GameObject after its slot, zero-padded to three digits: index 7 gives
    /// "CARD.(007)" and 1234 gives "CARD.(1234)". The padding keeps names in lexical slot order for
    /// indexes 0 to 999.
    /// </summary>
    public override void SetSlotNo(int index) {
        base.SetSlotNo(index);
        ApplySortName(index);
    }

    void ApplySortName(int sIndex) {
        gameObject.name = string.Format("CARD.({0})", sIndex.ToString("000"));
    }

    /// <summary>
    /// Returns whatever base.Adjust reports. This class adds no update of its own.
    /// </summary>
    public override bool Adjust(PlayerBase player)
    {
        bool isUpdate = base.Adjust(player);

        if (isUpdate)
            return true;

        return false;
    }

    /// <summary>
    /// Any other group value leaves both panels as they were.
    /// </summary>
    public void SetInfoGroup(CardInfoGroup group) {
        if (group == CardInfoGroup.TypeA) {
            UIUtil.SetActive(infoGroup1, true);
            UIUtil.SetActive(infoGroup2, false);
        }
        else if (group == CardInfoGroup.TypeB) {
            UIUtil.SetActive(infoGroup1, false);
            UIUtil.SetActive(infoGroup2, true);
        }
    }


    /// <summary>
    /// The select sound plays even when no onClickUID handler is attached. The handler gets
    /// playerBase.uniqueID, so the card must have been applied first.
    /// </summary>
    public void OnClick()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (onClickUID != null)
        {
            onClickUID(playerBase.uniqueID);
        }
    }

    /// <summary>
    /// The new state is the opposite of the toggle's current value. SetCheckActive then writes it
    /// back to the toggle and the visuals, and the callback fires only on a change to checked.
    /// </summary>
    public void OnCardCheck()
    {
        SetCheckActive(isChecked = !toggle_Check.value);

        // Check 상태가 CheckOn 인 경우
        if (true == isChecked)
        {
            if (null != onCardCheck)
            {
                onCardCheck();
            }
        }
    }

    /// <summary>
    /// Passes the inherited uniqueID rather than playerBase.uniqueID.
    /// </summary>
    public void OnClickDetailInfo()
    {
        if (null != onClickDetail)
        { 
            onClickDetail(uniqueID);
        }
    }

    /// <summary>
    /// Recolours only the five info labels; the lock sprite keeps the colour set by Apply_Lock.
    /// </summary>
    private void ChangeLabelBySelect(bool isSelected) {
        Color color = isSelected ? CustomColor.Color_07 : CustomColor.Color_01;

        UIUtil.SetColor(label_Level, color);
        UIUtil.SetColor(label_Rechater, color);
        UIUtil.SetColor(label_Price, color);
        UIUtil.SetColor(label_Equip, color);
        UIUtil.SetColor(label_Skill, color);
    }

    /// <summary>
    /// Copies every field the comparers need and the two roster flags. Because this runs only from
    /// Apply, a card that was never applied sorts on default zeros and a null name.
    /// </summary>
    void SetSortInfo(PlayerBase info) {
        {
            /* common */
            sortInfo.uniqueID = info.uniqueID;
            sortInfo.teamNo = info.teamNo;
            sortInfo.year = info.year;
            sortInfo.name = info.name;
            sortInfo.overrall = info.overall;
            sortInfo.enchant = info.playerEnchant;
            sortInfo.level = info.playerLevel;
            sortInfo.position = (int)info.mainPosition;
            sortInfo.recharter = info.remainRecharter; //rechater
            sortInfo.tranning = info.trainingPoint;
            sortInfo.price = info.price;
            sortInfo.skill = info.skillUID;
            sortInfo.equipCount = info.equipCount;
            isHaveRoster1 = info.IsIncludeToRoster(1);
            isHaveRoster2 = info.IsIncludeToRoster(2);

        }

        //Recharter Data
        isRecharter = !info.isMaxRecharter;

        //Tranning Data
        isTranning = 0 < info.trainingPoint;
   
    }



#region SORT_DES
    /// <summary>
    /// Uses the inherited playerID directly instead of the snapshot, so this key reflects the
    /// current value at sort time.
    /// </summary>
    public static int CompareByPlayerID(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        if (left.playerID > right.playerID)
            return 1;
        if (left.playerID < right.playerID)
            return -1;
        return 0;
    }

    /// <summary>
    /// An unchecked card compares lower than a checked one, so a List.Sort with this comparison
    /// puts unchecked cards first.
    /// </summary>
    public static int CompareByChecked(ListTypePlayerCardUI left, ListTypePlayerCardUI right) {
        if (left.isChecked == right.isChecked)
            return 0;
         return left.isChecked ? 1 : -1;
    }

    /// <summary>
    /// Each field comparer from here on returns 1, -1 or 0 when left is greater, smaller or equal.
    /// Passing (right, left) reverses the order.
    /// </summary>
    public static int CompareByTeam(ListTypePlayerCardUI left, ListTypePlayerCardUI right) {
        if (left.sortInfo.teamNo > right.sortInfo.teamNo)
            return 1;
        if (left.sortInfo.teamNo < right.sortInfo.teamNo)
            return -1;
        return 0;
    }

    public static int CompareByYear(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        if (left.sortInfo.year > right.sortInfo.year)
            return 1;
        if (left.sortInfo.year < right.sortInfo.year)
            return -1;
        return 0;
    }

    /// <summary>
    /// string.Compare is culture-sensitive and orders a null name before any non-null name.
    /// </summary>
    public static int CompareByName(ListTypePlayerCardUI left, ListTypePlayerCardUI right) 
    {
        return string.Compare(left.sortInfo.name, right.sortInfo.name);
    }

    public static int CompareByOverRall(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        if (left.sortInfo.overrall > right.sortInfo.overrall)
            return 1;
        if (left.sortInfo.overrall < right.sortInfo.overrall)
            return -1;
        return 0;
    }

    public static int CompareByEnchant(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        if (left.sortInfo.enchant > right.sortInfo.enchant)
            return 1;
        if (left.sortInfo.enchant < right.sortInfo.enchant)
            return -1;
        return 0;
    }

    public static int CompareByLevel(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        if (left.sortInfo.level > right.sortInfo.level)
            return 1;
        if (left.sortInfo.level < right.sortInfo.level)
            return -1;
        return 0;
    }
    /// <summary>
    /// Compares the integer value of mainPosition as it was cast in SetSortInfo.
    /// </summary>
    public static int CompareByPosition(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        if (left.sortInfo.position > right.sortInfo.position)
            return 1;
        if (left.sortInfo.position < right.sortInfo.position)
            return -1;
        return 0;
    }

    public static int CompareByRecharter(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        if (left.sortInfo.recharter > right.sortInfo.recharter)
            return 1;
        if (left.sortInfo.recharter < right.sortInfo.recharter)
            return -1;
        return 0;
    }

    public static int CompareByTranning(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        if (left.sortInfo.tranning > right.sortInfo.tranning)
            return 1;
        if (left.sortInfo.tranning < right.sortInfo.tranning)
            return -1;
        return 0;
    }

    public static int CompareBySkill(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        if (left.sortInfo.skill > right.sortInfo.skill)
            return 1;
        if (left.sortInfo.skill < right.sortInfo.skill)
            return -1;
        return 0;
    }

    /// <summary>
    /// Like CompareByChecked, an unlocked card compares lower than a locked one.
    /// </summary>
    public static int CompareByLocked(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        if (left.isLocked == right.isLocked)
            return 0;
        return left.isLocked ? 1 : -1;
    }

    public static int CompareByUniqueID(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        if (left.sortInfo.uniqueID > right.sortInfo.uniqueID)
            return 1;
        if (left.sortInfo.uniqueID < right.sortInfo.uniqueID)
            return -1;
        return 0;
    }

    /// <summary>
    /// Compares the long price, so large money values do not overflow an int.
    /// </summary>
    public static int CompareByPrice(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        if (left.sortInfo.price > right.sortInfo.price)
            return 1;
        if (left.sortInfo.price < right.sortInfo.price)
            return -1;
        return 0;
    }

    public static int CompareByEquipCount(ListTypePlayerCardUI left, ListTypePlayerCardUI right) {
        if (left.sortInfo.equipCount > right.sortInfo.equipCount)
            return 1;
        if (left.sortInfo.equipCount < right.sortInfo.equipCount)
            return -1;
        return 0;
    }

    /// <summary>
    /// Tie-breaker shared by every Des and Asc comparer. Overall, enchant and level are compared
    /// with the arguments swapped, so higher values come first. Name is compared ascending, and
    /// uniqueID is swapped again so the higher ID comes first. For example, two cards with overall
    /// 80, enchant 2 and level 10 named "A" and "B" put "A" first. The final uniqueID step makes
    /// the order total for distinct IDs.
    /// </summary>
    static int CompareToPriorityUnits(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int result = CompareByOverRall(right, left);
        if (result != 0)
            return result;
        result = CompareByEnchant(right, left);
        if (result != 0)
            return result;
        result = CompareByLevel(right, left);
        if (result != 0)
            return result;
        result = CompareByName(left, right);
        if (result != 0)
            return result;
        return CompareByUniqueID(right, left);
    }

    /// <summary>
    /// Compares the primary key left to right, so a sort places the smaller value first. Equal keys
    /// fall through to CompareToPriorityUnits. Every DesCompare method follows this pattern with a
    /// different key.
    /// </summary>
    public static int DesCompareByPlayerID(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int result = CompareByPlayerID(left, right);
        if (result != 0)
            return result;

        return CompareToPriorityUnits(left, right);
    }

    /// <summary>
    /// Unchecked cards come before checked ones, and cards with the same check state follow the
    /// priority order.
    /// </summary>
    public static int DesCompareByChecked(ListTypePlayerCardUI left, ListTypePlayerCardUI right) {
        int result = CompareByChecked(left, right);
        if (result != 0)
            return result;

        return CompareToPriorityUnits(left, right);
    }

    public static int DesCompareByTeam(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int result = CompareByTeam(left, right);
        if (result != 0)
            return result;

        return CompareToPriorityUnits(left, right);
    }

    public static int DesCompareByYear(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int result = CompareByYear(left, right);
        if (result != 0)
            return result;

        return CompareToPriorityUnits(left, right);
    }

    /// <summary>
    /// When names are equal, the priority order decides, ending with uniqueID.
    /// </summary>
    public static int DesCompareByName(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int result = CompareByName(left, right);
        if (result != 0)
            return result;

        return CompareToPriorityUnits(left, right);
    }

    /// <summary>
    /// Overall is compared ascending here before the tie-breaker, which itself compares overall
    /// descending; for equal overall the tie-breaker moves on to enchant.
    /// </summary>
    public static int DesCompareByOverRall(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int result = CompareByOverRall(left, right);
        if (result != 0)
            return result;

        return CompareToPriorityUnits(left, right);
    }

    public static int DesCompareByEnchant(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int result = CompareByEnchant(left, right);
        if (result != 0)
            return result;

        return CompareToPriorityUnits(left, right);
    }

    public static int DesCompareByLevel(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int result = CompareByLevel(left, right);
        if (result != 0)
            return result;

        return CompareToPriorityUnits(left, right);
    }

    public static int DesCompareByPosition(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int result = CompareByPosition(left, right);
        if (result != 0)
            return result;

        return CompareToPriorityUnits(left, right);
    }

    public static int DesCompareByRecharter(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int result = CompareByRecharter(left, right);
        if (result != 0)
            return result;

        return CompareToPriorityUnits(left, right);
    }

    public static int DesCompareByTranning(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int result = CompareByTranning(left, right);
        if (result != 0)
            return result;

        return CompareToPriorityUnits(left, right);
    }

    public static int DesCompareBySkill(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int result = CompareBySkill(left, right);
        if (result != 0)
            return result;

        return CompareToPriorityUnits(left, right);
    }

    /// <summary>
    /// Unlocked cards come before locked ones, and the priority order then applies within each
    /// group.
    /// </summary>
    public static int DesCompareByLocked(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int result = CompareByLocked(left, right);
        if (result != 0)
            return result;

        return CompareToPriorityUnits(left, right);
    }

    public static int DesCompareByPrice(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int result = CompareByPrice(left, right);
        if (result != 0)
            return result;

        return CompareToPriorityUnits(left, right);
    }

    /// <summary>
    /// The equipCount used here comes from PlayerBase.equipCount as copied in SetSortInfo.
    /// </summary>
    public static int DesCompareByEquipCount(ListTypePlayerCardUI left, ListTypePlayerCardUI right) {
        int result = CompareByEquipCount(left, right);
        if (result != 0)
            return result;

        return CompareToPriorityUnits(left, right);
    }

#endregion // SORT_DES



#region SORT_ASC
    /// <summary>
    /// Only the primary key has its arguments swapped, so a sort places the larger value first. The
    /// tie-breaker is not reversed, so tied cards keep the same relative order as in the DesCompare
    /// methods.
    /// </summary>
    public static int AscCompareByPlayerID(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int result = CompareByPlayerID(right, left);
        if (result != 0)
            return result;

        return CompareToPriorityUnits(left, right);
    }

    /// <summary>
    /// Checked cards come before unchecked ones.
    /// </summary>
    public static int AscCompareByChecked(ListTypePlayerCardUI left, ListTypePlayerCardUI right) {
        int result = CompareByChecked(right, left);
        if (result != 0)
            return result;

        return CompareToPriorityUnits(left, right);
    }

    public static int AscCompareByTeam(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int result = CompareByTeam(right, left);
        if (result != 0)
            return result;

        return CompareToPriorityUnits(left, right);
    }

    public static int AscCompareByYear(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int result = CompareByYear(right, left);
        if (result != 0)
            return result;

        return CompareToPriorityUnits(left, right);
    }

    /// <summary>
    /// Names are ordered in reverse culture order. For equal names the priority order still sorts
    /// by overall descending.
    /// </summary>
    public static int AscCompareByName(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int result = CompareByName(right, left);
        if (result != 0)
            return result;

        return CompareToPriorityUnits(left, right);
    }

    public static int AscCompareByOverRall(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int result = CompareByOverRall(right, left);
        if (result != 0)
            return result;

        return CompareToPriorityUnits(left, right);
    }

    public static int AscCompareByEnchant(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int result = CompareByEnchant(right, left);
        if (result != 0)
            return result;

        return CompareToPriorityUnits(left, right);
    }

    public static int AscCompareByLevel(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int result = CompareByLevel(right, left);
        if (result != 0)
            return result;

        return CompareToPriorityUnits(left, right);
    }

    public static int AscCompareByPosition(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int result = CompareByPosition(right, left);
        if (result != 0)
            return result;

        return CompareToPriorityUnits(left, right);
    }

    public static int AscCompareByRecharter(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int result = CompareByRecharter(right, left);
        if (result != 0)
            return result;

        return CompareToPriorityUnits(left, right);
    }

    public static int AscCompareByTranning(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int result = CompareByTranning(right, left);
        if (result != 0)
            return result;

        return CompareToPriorityUnits(left, right);
    }

    public static int AscCompareBySkill(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int result = CompareBySkill(right, left);
        if (result != 0)
            return result;

        return CompareToPriorityUnits(left, right);
    }

    /// <summary>
    /// Locked cards come before unlocked ones.
    /// </summary>
    public static int AscCompareByLocked(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int result = CompareByLocked(right, left);
        if (result != 0)
            return result;

        return CompareToPriorityUnits(left, right);
    }

    /// <summary>
    /// Higher prices come first, and equal prices fall back to the priority order.
    /// </summary>
    public static int AscCompareByPrice(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int result = CompareByPrice(right, left);
        if (result != 0)
            return result;

        return CompareToPriorityUnits(left, right);
    }

    /// <summary>
    /// Cards with more filled equipment slots come first, and equal counts fall back to the
    /// priority order.
    /// </summary>
    public static int AscCompareByEquipCount(ListTypePlayerCardUI left, ListTypePlayerCardUI right) {
        int result = CompareByEquipCount(right, left);
        if (result != 0)
            return result;

        return CompareToPriorityUnits(left, right);
    }
#endregion // SORT_ASC
}
