/*
 * Shows seven stat rows for a player, each with a colored marker sprite, a value label and a total
 * label found under the objects in statItem. ApplyPlayer first resets the rows through SetDef and
 * then labels them on the sibling PlayerStatUI in pitcher or batter order. SetAddStat fills each
 * row with an extra amount from a StatUnit plus the player's own stat. The previewpopup type uses
 * the per-row SetAddStat and any other type uses SetBuffStat. The panel moves between two local
 * positions recorded in Awake, chosen by whether a StatUnit was passed.
 */
using UnityEngine;
using Unit;

public class PlayerBuffStatUI : MonoBehaviour {

    /// <summary>
    /// Picks the per-row fill SetAddStat uses: only previewpopup is tested, so every other value
    /// takes the SetBuffStat path.
    /// </summary>
    [SerializeField]
    private Type UItype;

    /// <summary>
    /// Roots of the stat rows in display order; statItem can hold at most seven entries, because
    /// the three widget arrays below have seven slots.
    /// </summary>
    [SerializeField]
    private GameObject[]    statItem;

    /// <summary>
    /// The player whose own stats are added to the extra amounts. ApplyPlayer and SetAddStat set
    /// it, and the row fills count a null player's stats as 0.
    /// </summary>
    PlayerBase player;

    UISprite[] stateColor = new UISprite[7];
    UILabel[] itemValue = new UILabel[7];
    UILabel[] buffaddValue = new UILabel[7];
    /// <summary>
    /// Index 0 is the panel's original local position and index 1 is the same point 6.07 units to
    /// the left; it is indexed by transformtype (none = 0, buff = 1).
    /// </summary>
    Vector3[] position = new Vector3[2];


    public void Awake()
    {
        for (int i = 0; i < statItem.Length; ++i)
        {
            stateColor[i] = GameObjectUtil.FindChildComponentByName<UISprite>(statItem[i].transform, "Sprite_stateColor");
            itemValue[i] = GameObjectUtil.FindChildComponentByName<UILabel>(statItem[i].transform, "Label_item");
            buffaddValue[i] = GameObjectUtil.FindChildComponentByName<UILabel>(statItem[i].transform, "Label_buff");
        }

        // Records the position placed in the scene before anything moves the panel, so SetDef can
        // restore it.
        position[0] = transform.localPosition;
        position[1] = position[0];
        position[1].x -= 6.07f;
    }

    /// <summary>
    /// Resets the rows, then sets the seven row types on the PlayerStatUI attached to the same
    /// object. pBase must not be null, since isPitcher is read directly.
    /// </summary>
    public void ApplyPlayer(PlayerBase pBase)
    {
        SetDef();
        player = pBase;

        // This row order matches the order SetAddStat fills values in, so row i names the same
        // stat that receives value i.
        if (player.isPitcher)
        {
            GetComponent<PlayerStatUI>().SetType(0, UnitEnum.PlayerStat.P_Control);
            GetComponent<PlayerStatUI>().SetType(1, UnitEnum.PlayerStat.P_Movement);
            GetComponent<PlayerStatUI>().SetType(2, UnitEnum.PlayerStat.P_Power);
            GetComponent<PlayerStatUI>().SetType(3, UnitEnum.PlayerStat.P_Speed);
            GetComponent<PlayerStatUI>().SetType(4, UnitEnum.PlayerStat.P_Stamina);
            GetComponent<PlayerStatUI>().SetType(5, UnitEnum.PlayerStat.P_Spirits);
            GetComponent<PlayerStatUI>().SetType(6, UnitEnum.PlayerStat.P_Recovery);
        }
        else
        {
            GetComponent<PlayerStatUI>().SetType(0, UnitEnum.PlayerStat.B_LContact);
            GetComponent<PlayerStatUI>().SetType(1, UnitEnum.PlayerStat.B_RContact);
            GetComponent<PlayerStatUI>().SetType(2, UnitEnum.PlayerStat.B_Power);
            GetComponent<PlayerStatUI>().SetType(3, UnitEnum.PlayerStat.B_Eye);
            GetComponent<PlayerStatUI>().SetType(4, UnitEnum.PlayerStat.B_Speed);
            GetComponent<PlayerStatUI>().SetType(5, UnitEnum.PlayerStat.B_Defense);
            GetComponent<PlayerStatUI>().SetType(6, UnitEnum.PlayerStat.B_Throw);

        }
    }

    /// <summary>
    /// Puts the panel back at position 0 and every row in the empty state: the value label shows
    /// "-" and the marker and total label are hidden.
    /// </summary>
    public void SetDef()
    {
        transform.localPosition = position[0];

        for (int i = 0; i < buffaddValue.Length; ++i)
        {
            UIUtil.SetActive(itemValue[i], true);
            UIUtil.SetLabel(itemValue[i], "-");
            UIUtil.SetActive(stateColor[i], false);
            UIUtil.SetActive(buffaddValue[i], false);
        }

    }

    /// <summary>
    /// A null player gets the pitcher layout; otherwise the player's role picks the layout.
    /// </summary>
    public void SetAddStat(PlayerBase _player, StatUnit statUnit)
    {
        player = _player;

        if (_player == null)
            SetAddStat(statUnit, true);
        else
            SetAddStat(statUnit, _player.isPitcher);

    }

    /// <summary>
    /// Places the panel, then walks the seven stats of the chosen role. With a StatUnit the panel
    /// stays at position 0 (none); with null it moves to position 1 (buff), 6.07 units left, and
    /// every extra amount reads as 0.
    /// </summary>
    private void SetAddStat(StatUnit statUnit, bool bPitcher = true)
    {
        if (UItype == Type.previewpopup)
        {
            transformtype type = statUnit != null ? transformtype.none : transformtype.buff;

            transform.localPosition = position[(int)type];

            // index++ passes the current value and then increments it, so the seven calls fill
            // rows 0 through 6 in order.
            int index = 0;

            if (bPitcher)
            {
                SetAddStat(index++, statUnit, PlayerAddStat.P_Control);
                SetAddStat(index++, statUnit, PlayerAddStat.P_Movement);
                SetAddStat(index++, statUnit, PlayerAddStat.P_Power);
                SetAddStat(index++, statUnit, PlayerAddStat.P_Speed);
                SetAddStat(index++, statUnit, PlayerAddStat.P_Stamina);
                SetAddStat(index++, statUnit, PlayerAddStat.P_Spirits);
                SetAddStat(index++, statUnit, PlayerAddStat.P_Recovery);
            }
            else
            {
                SetAddStat(index++, statUnit, PlayerAddStat.B_LContact);
                SetAddStat(index++, statUnit, PlayerAddStat.B_RContact);
                SetAddStat(index++, statUnit, PlayerAddStat.B_Power);
                SetAddStat(index++, statUnit, PlayerAddStat.B_Eye);
                SetAddStat(index++, statUnit, PlayerAddStat.B_Speed);
                SetAddStat(index++, statUnit, PlayerAddStat.B_Defense);
                SetAddStat(index++, statUnit, PlayerAddStat.B_Throw);

            }
        }
        else
        {
            transformtype type = statUnit != null ? transformtype.none : transformtype.buff;

            transform.localPosition = position[(int)type];

            int index = 0;

            if (bPitcher)
            {
                SetBuffStat(index++, statUnit, PlayerAddStat.P_Control);
                SetBuffStat(index++, statUnit, PlayerAddStat.P_Movement);
                SetBuffStat(index++, statUnit, PlayerAddStat.P_Power);
                SetBuffStat(index++, statUnit, PlayerAddStat.P_Speed);
                SetBuffStat(index++, statUnit, PlayerAddStat.P_Stamina);
                SetBuffStat(index++, statUnit, PlayerAddStat.P_Spirits);
                SetBuffStat(index++, statUnit, PlayerAddStat.P_Recovery);
            }
            else
            {
                SetBuffStat(index++, statUnit, PlayerAddStat.B_LContact);
                SetBuffStat(index++, statUnit, PlayerAddStat.B_RContact);
                SetBuffStat(index++, statUnit, PlayerAddStat.B_Power);
                SetBuffStat(index++, statUnit, PlayerAddStat.B_Eye);
                SetBuffStat(index++, statUnit, PlayerAddStat.B_Speed);
                SetBuffStat(index++, statUnit, PlayerAddStat.B_Defense);
                SetBuffStat(index++, statUnit, PlayerAddStat.B_Throw);
            }
        }
    }

    /// <summary>
    /// Preview fill: shows the signed extra amount in the value label and the capped sum in the
    /// total label. It never changes whether the total label is active, so SetDef or an earlier
    /// call decides that.
    /// </summary>
    private void SetAddStat(int index, StatUnit statUnit, PlayerAddStat statType)
    {
        UIUtil.SetActive(stateColor[index], true);
        UIUtil.SetActive(itemValue[index], true);

        int eqVal = 0;

        if (statUnit != null)
        {
            eqVal = statUnit.Get(statType);
        }

        // The sum of extra and own stat is capped at GameGlobal's maxStatusLimit. For example, if
        // the limit were 100, an extra 15 on an own stat of 90 would show +15 and 100.
        int playerVal = player == null ? 0 : player.GetStat(statType);
        int totalVal = Mathf.Min(eqVal + playerVal, (int)Singleton<GameGlobal>.Inst.maxStatusLimit);

        // 장착 능력치가 플러스추가능력치인 경우 
        if (0 <= eqVal)
        {
            // A zero or positive extra gets a dark red marker (red channel 150/255).
            UIUtil.SetColor(stateColor[index], new Color(0x96 / 255f, 0, 0));

            // A zero extra shows "-" in both labels instead of "+0".
            if (eqVal == 0)
            {
                UIUtil.SetLabel(itemValue[index], "-");
                UIUtil.SetLabel(buffaddValue[index], "-");
            }
            else
            {
                UIUtil.SetLabel(itemValue[index], string.Format("+{0}", eqVal));
                UIUtil.SetLabel(buffaddValue[index], totalVal.ToString());
            }
        }
        // 장착 능력치가 마이너스감소능력치인 경우
        else
        {
            // A negative extra gets a blue marker and prints as "-" followed by its magnitude, so
            // -4 shows as "-4". This branch leaves the total label unchanged.
            UIUtil.SetColor(stateColor[index], new Color(0, (113f / 255f), (187f / 255f)));
            UIUtil.SetLabel(itemValue[index], string.Format("-{0}", -eqVal));
        }
    }

    /// <summary>
    /// Equipment fill: unlike the preview fill, it also turns the marker and total label on or off
    /// for each row. Both are hidden when the extra amount is 0 and shown otherwise.
    /// </summary>
    private void SetBuffStat(int index, StatUnit statUnit, PlayerAddStat statType)
    {
        UIUtil.SetActive(stateColor[index], true);
        UIUtil.SetActive(itemValue[index], true);

        int eqVal = statUnit == null ? 0 : statUnit.Get(statType);

        int playerVal = player == null ? 0 : player.GetStat(statType);
        int totalVal = Mathf.Min(eqVal + playerVal, (int)Singleton<GameGlobal>.Inst.maxStatusLimit);

        // 장착 능력치가 플러스추가능력치인 경우 
        if (0 <= eqVal)
        {
            UIUtil.SetColor(stateColor[index], new Color(0x96 / 255f, 0, 0));

            if (eqVal == 0)
            {
                UIUtil.SetActive(stateColor[index], false);
                UIUtil.SetActive(buffaddValue[index], false);

                // A zero extra shows "0" in the value label; the total label is set to "-" but
                // stays hidden.
                UIUtil.SetLabel(itemValue[index], "0");
                UIUtil.SetLabel(buffaddValue[index], "-");
            }
            else
            {
                UIUtil.SetActive(stateColor[index], true);
                UIUtil.SetActive(buffaddValue[index], true);

                UIUtil.SetLabel(itemValue[index], string.Format("+{0}", eqVal));
                UIUtil.SetLabel(buffaddValue[index], totalVal.ToString());
            }
        }
        // 장착 능력치가 마이너스감소능력치인 경우
        else
        {
            UIUtil.SetActive(stateColor[index], true);
            UIUtil.SetActive(buffaddValue[index], true);

            UIUtil.SetColor(stateColor[index], new Color(0, (113f / 255f), (187f / 255f)));
            // Plain formatting keeps the minus sign of a negative value. The total still shows the
            // capped sum, so an extra of -4 on an own stat of 60 gives "-4" and 56.
            UIUtil.SetLabel(itemValue[index], string.Format("{0}", eqVal));
            UIUtil.SetLabel(buffaddValue[index], totalVal.ToString());
        }
}

    /// <summary>
    /// Fills one row from an AddStatData. The total label shows statValue plus the player's own
    /// stat for the mapped stat, without the maxStatusLimit cap. The marker is red for zero or more
    /// and blue below zero, and player must be set because it is read without a null test.
    /// </summary>
    private void SetUI(int index, AddStatData data)
    {
        UIUtil.SetActive(stateColor[index], true);

        if (0 <= data.statValue)
        {
            UIUtil.SetColor(stateColor[index], new Color(0x96 / 255f, 0, 0));
            UIUtil.SetActive(buffaddValue[index], true);
            int value = data.statValue + player.GetStat(ConvertTypeToStat(data.statType));
            UIUtil.SetLabel(buffaddValue[index], value);
        }
        else
        {
            UIUtil.SetActive(buffaddValue[index], true);
            int value = data.statValue + player.GetStat(ConvertTypeToStat(data.statType));
            UIUtil.SetLabel(buffaddValue[index], value);
            UIUtil.SetColor(stateColor[index], new Color(0, (113f / 255f), (187f / 255f)));
        }
    }

    /// <summary>
    /// Maps an AddStatType to a row index. The B_ and C_ types land on rows 0 and 2 to 6, matching
    /// the batter order in ApplyPlayer; row 1 (B_RContact) has no AddStatType. An unlisted type
    /// logs an error and returns row 0.
    /// </summary>
    private int ConvertTypeToIndex(AddStatType type)
    {
        switch (type)
        {
            case AddStatType.B_Contact: return 0;
            case AddStatType.B_Power: return 2;
            case AddStatType.B_BattingEye: return 3;
            case AddStatType.C_Speed: return 4;
            case AddStatType.C_Defense: return 5;
            case AddStatType.C_Throw: return 6;

            case AddStatType.P_Control: return 0;
            case AddStatType.P_Movement: return 1;
            case AddStatType.P_Power: return 2;
            case AddStatType.P_Speed: return 3;
            case AddStatType.P_Stamina: return 4;
            case AddStatType.P_Spirits: return 5;
            case AddStatType.P_Recovery: return 6;
            default:
                {
                    Debug.LogErrorFormat("[ConvertTypeToIndex]  type : {0}",
                        type);
                    return 0;
                }
        }

    }

    /// <summary>
    /// Maps an AddStatType to the PlayerAddStat used to read the player's stat. B_Contact maps to
    /// B_LContact, and any unlisted type logs an error and also returns B_LContact.
    /// </summary>
    private PlayerAddStat ConvertTypeToStat(AddStatType type)

    {
        switch (type)
        {
            case AddStatType.P_Control: return PlayerAddStat.P_Control;
            case AddStatType.P_Movement: return PlayerAddStat.P_Movement;
            case AddStatType.P_Power: return PlayerAddStat.P_Power;
            case AddStatType.P_Speed: return PlayerAddStat.P_Speed;
            case AddStatType.P_Stamina: return PlayerAddStat.P_Stamina;
            case AddStatType.P_Spirits: return PlayerAddStat.P_Spirits;
            case AddStatType.P_Recovery: return PlayerAddStat.P_Recovery;

            case AddStatType.B_Power: return PlayerAddStat.B_Power;
            case AddStatType.B_BattingEye: return PlayerAddStat.B_Eye;
            case AddStatType.C_Speed: return PlayerAddStat.B_Speed;
            case AddStatType.C_Defense: return PlayerAddStat.B_Defense;
            case AddStatType.C_Throw: return PlayerAddStat.B_Throw;

            case AddStatType.B_Contact:
            default:
                {
                    // B_Contact shares the default block, so this test stops its expected mapping
                    // from being logged as an error.
                    if (type != AddStatType.B_Contact)
                    {
                        Debug.LogErrorFormat("[ConvertTypeToStat]  type : {0}",
                            type);
                    }

                    return PlayerAddStat.B_LContact;
                }
        }
    }

    public enum Type
    {
        previewpopup = 0,
        equipment = 1,
    }

    /// <summary>
    /// The values are used as indexes into position, so they must stay 0 and 1.
    /// </summary>
    public enum transformtype
    {
        none = 0,
        buff = 1,
    }
}
