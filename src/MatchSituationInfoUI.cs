/*
 * Fills one player row of the match result view from a single game situation record. The row shows
 * the player's name, year, enchant, overall, position and batting slot, plus a colored result
 * label. Apply looks up the player by ID and feeds the record and the player data to the
 * per-widget setters. Each setter skips any widget group or widget that is not assigned. The
 * result text comes from Unit.Utility, and the fill and line colors come from two parallel
 * switches over one shared palette.
 */
using UnityEngine;

using Unit;

/// <summary>
/// 경기결과 눈으로보기 > 개별 플레이어 정보 UI
/// </summary>
[RequireComponent(typeof(UIDragScrollView))]
public class MatchSituationInfoUI : UIBase
{
    /// <summary>
    /// 선수이름 UI
    /// </summary>
    [SerializeField]
    Unit.UnitSub.PlayerName names;

    /// <summary>
    /// 선수 연도 UI.
    /// </summary>
    [SerializeField]
    Unit.UnitSub.PlayerYear year;

    /// <summary>
    /// 선수 인챈트 UI.
    /// </summary>
    [SerializeField]
    Unit.UnitSub.PlayerEnchant enchant;

    /// <summary>
    /// 선수 포지션 UI.
    /// </summary>
    [SerializeField]
    Unit.UnitSub.PlayerPosition position;

    /// <summary>
    /// 선수 카드 UI.
    /// </summary>
    [SerializeField]
    Unit.UnitSub.PlayerCard cardData;

    /// <summary>
    /// 안타/세이브 등 결과 UI.
    /// </summary>
    [SerializeField]
    Situation situation;

    #region UIBase
    /// <summary>
    /// Serialized group of the three widgets that show a result: a filled color sprite, a line
    /// sprite and the result text.
    /// </summary>
    [System.Serializable]
    public class Situation : object
    {
        public UISprite sprite_Color;
        public UISprite sprite_Line;
        public UILabel label_Result;        
    }
    #endregion

    #region MatchSituationInfoUI
    /// <summary>
    /// Fixed palette for result coloring. Each hue has a Main_ value for the filled sprite and a
    /// Line_ value for the line sprite. White and gray reuse CustomColor entries instead of fixed
    /// RGB values.
    /// </summary>
    private class SituationColor : object
    {
        public static UIColor Main_Blue = new UIColor(121, 189, 247);
        public static UIColor Main_Red = new UIColor(244, 83, 83);
        public static UIColor Main_Yellow = new UIColor(255, 212, 61);
        public static UIColor Main_Green = new UIColor(84, 209, 125);
        public static UIColor Main_White = CustomColor.Color_06;
        public static UIColor Main_Gray = CustomColor.Color_10;

        public static UIColor Line_Blue = new UIColor(155, 209, 254);
        public static UIColor Line_Red = new UIColor(247, 94, 94);
        public static UIColor Line_Yellow = new UIColor(254, 224, 117);
        public static UIColor Line_Green = new UIColor(110, 250, 155);
        public static UIColor Line_White = CustomColor.Color_07;
        public static UIColor Line_Gray = CustomColor.Color_11;
    }
    #endregion

    #region MatchSituationInfoUI - Method
    /// <summary>
    /// 경기 결과 기록 적용
    /// </summary>    
    /// <param name="info">기록</param>
    public void Apply(Match.GameSituationInfo info)
    {
        // A missing record or a player ID of zero or less leaves the player data null. Name and
        // year then keep whatever they showed before, because both setters do nothing on null
        // data.
        var _pd = info == null || 0 >= info.playerID
            ? null : PlayerTBL.GetData(info.playerID);

        // Called with the default Short length, so the short name is shown, not the full name.
        SetPlayerName(_pd);
        // The sizes, the position type and the language used below come from the serialized
        // sub-widgets, so the prefab setup decides how this row is rendered.
        SetPlayerYear(_pd, year.enum_YearSize);
        // Without a record, enchant and overall show 0 and the situation becomes Max. Max falls
        // through to the white default in both color switches.
        SetPlayerEnchant(info == null ? 0 : info.enchant, enchant.enum_EnchantSize);
        SetOverall(info == null ? 0 : info.overall);
        SetSituation(
            info == null ? Match.GameSituationType.Max : info.situation,
            info == null ? 0 : info.extraValue);
        // The whole record is passed because the lineup position and the slot index are read from
        // it, not from the player data.
        SetPosition(
            info,
            _pd,
            position.enum_PosType,
            position.enum_Language);
    }

    /// <summary>
    /// 선수 이름 설정
    /// </summary>
    public void SetPlayerName(PlayerData _playerData, UnitEnum.Length length = UnitEnum.Length.Short)
    {
        if (null != _playerData && names != null)
        {
            if (null != names.label_Name)
            {
                // Only Full and Short write a label; any other length leaves the text untouched.
                switch (length)
                {
                    case UnitEnum.Length.Full:
                        {
                            UIUtil.SetLabel(names.label_Name, _playerData.fullName);
                        }
                        return;

                    case UnitEnum.Length.Short:
                        {
                            UIUtil.SetLabel(names.label_Name, _playerData.name);
                        }
                        return;
                }
            }
        }
    }

    /// <summary>
    /// 선수 연도 설정
    /// </summary>
    public void SetPlayerYear(PlayerData _playerData, UnitEnum.Size size = UnitEnum.Size.Small)
    {
        // Both the year text and the year icon are derived from the player data by Card.Utility;
        // with null data neither changes.
        if (null != _playerData && year != null)
        {
            if (null != year.label_Year)
            {
                UIUtil.SetLabel(year.label_Year, Card.Utility.GetYearText(_playerData));
            }

            if (null != year.sprite_YearBG)
            {
                Card.Utility.SetCardIcon(year.sprite_YearBG, Card.Utility.GetYearIcon(_playerData, size));
            }
        }
    }

    /// <summary>
    /// 인챈트 설정
    /// </summary>
    public void SetPlayerEnchant(int _enchant, UnitEnum.Size size = UnitEnum.Size.Small, bool isRecharter = false)
    {
        // Unlike name and year, enchant is applied even when the value is 0, so an empty record
        // still updates the enchant widgets.
        if (enchant != null)
        {
            if (null != enchant.label_Enchant)
            {
                UIUtil.SetLabel(enchant.label_Enchant, Card.Utility.GetEnchantText(_enchant));
            }

            if (null != enchant.sprite_EnchantBG)
            {
                // The background icon uses the size argument. The two effect calls below pick
                // their prefab from the serialized enchant size instead.
                Card.Utility.SetCardIcon(enchant.sprite_EnchantBG, Card.Utility.GetEnchantBG(_enchant, size, false), true);
            }

            SetEffectEnchantBG(_enchant);

            SetEffectEnchantBorder(_enchant);
        }
    }

    /// <summary>
    /// 포지션 설정
    /// </summary>
    public void SetPosition(Match.GameSituationInfo info, PlayerData _playerData, UnitEnum.PositionType posType, UnitEnum.Language lang = UnitEnum.Language.English)
    {
        // Without both a record and a player, the label shows the name for PlayerPosition.Max and
        // the slot index is left as it was.
        if (null == info || null == _playerData)
        {
            SetPosition(PlayerPosition.Max, lang);
            return;
        }

        switch (posType)
        {
            case UnitEnum.PositionType.LineupPos:
                {
                    // A main position of 10 or more forces P; below 10, the position assigned in
                    // this record is shown. For example, mainPosition 3 shows info.position, while
                    // mainPosition 12 shows P.
                    PlayerPosition _position = (10 > _playerData.mainPosition ? info.position : PlayerPosition.P);
                    SetPosition(_position, lang);
                    SetSlotIndex(info == null ? 0 : info.index, false);
                }
                break;

            case UnitEnum.PositionType.MainPos:
                {
                    // Here the player's own main position is cast directly to PlayerPosition when
                    // it is below 10, otherwise P is used. Position types other than these two set
                    // nothing.
                    PlayerPosition _position = (PlayerPosition)(10 > _playerData.mainPosition ? _playerData.mainPosition : (int)PlayerPosition.P);
                    SetPosition(_position, lang);
                    SetSlotIndex(info == null ? 0 : info.index, false);
                }
                break;
        }
    }

    /// <summary>
    /// Writes the position name in English or Korean through Manage.Utility; any other language
    /// leaves the label unchanged.
    /// </summary>
    public void SetPosition(PlayerPosition _position, UnitEnum.Language lang = UnitEnum.Language.English)
    {
        if (position != null && null != position.label_Position)
        {
            switch (lang)
            {
                case UnitEnum.Language.English:
                    {
                        UIUtil.SetLabel(position.label_Position, Manage.Utility.GetPositionNameENG(_position));
                    }
                    return;
                case UnitEnum.Language.Korean:
                    {
                        UIUtil.SetLabel(position.label_Position, Manage.Utility.GetPositionName(_position));
                    }
                    return;
            }
        }
    }

    /// <summary>
    /// Formats the slot label through Card.Utility.GetBattingOrder, passing the pitcher flag along
    /// with the index.
    /// </summary>
    public void SetSlotIndex(int slotIndex, bool bPitcher)
    {
        if (position != null && null != position.label_SlotIndex)
        {
            UIUtil.SetLabel(position.label_SlotIndex, Card.Utility.GetBattingOrder(bPitcher, slotIndex));
        }
    }

    public void SetOverall(int overall)
    {
        if (cardData != null && null != cardData.label_Overall)
        {
            UIUtil.SetLabel(cardData.label_Overall, overall.ToString());
        }
    }

    /// <summary>
    /// Each of the three result widgets is optional. Those present get the text, the line color and
    /// the fill color chosen for the same type and extra value.
    /// </summary>
    public void SetSituation(Match.GameSituationType _res, int extraValue)
    {
        if (situation != null)
        {
            if (null != situation.label_Result)
            {
                UIUtil.SetLabel(situation.label_Result, GetResultFromSituationType(_res, extraValue));
            }

            if (null != situation.sprite_Line)
            {
                UIUtil.SetColor(situation.sprite_Line, GetLineColorFromSituationType(_res, extraValue));
            }

            if (null != situation.sprite_Color)
            {
                UIUtil.SetColor(situation.sprite_Color, GetColorFromSituationType(_res, extraValue));
            }
        }
    }

    /// <summary>
    /// Runs only when the background sprite is assigned, and hosts the mark effect on that sprite's
    /// game object.
    /// </summary>
    void SetEffectEnchantBG(int _enchant)
    {
        if (null != enchant.sprite_EnchantBG)
        {
            SetEffectEnchantBG(enchant.sprite_EnchantBG.gameObject, _enchant);
        }
    }

    void SetEffectEnchantBG(GameObject root, int _enchant)
    {
        if (null != root)
        {
            // Obtains an EffectPlayerEnchantMarkUI under root through UIUtil.GetPrefab, keyed by
            // the serialized enchant size. It passes the enchant value only if an effect was
            // returned.
            var _effectUI = UIUtil.GetPrefab<EffectPlayerEnchantMarkUI>(
                root,
                Card.Utility.GetEffectEnchantBG(enchant.enum_EnchantSize));

            if (null != _effectUI) _effectUI.Apply(_enchant);
        }
    }

    /// <summary>
    /// Same pattern as the background effect, but hosts an EffectPlayerEnchantBorderUI on the
    /// border sprite's object.
    /// </summary>
    void SetEffectEnchantBorder(int _enchant)
    {
        if (null != enchant.sprite_EnchantBorder)
        {
            SetEffectEnchantBorder(enchant.sprite_EnchantBorder.gameObject, _enchant);
        }
    }

    void SetEffectEnchantBorder(GameObject root, int _enchant)
    {
        if (null != root)
        {
            var _effectUI = UIUtil.GetPrefab<EffectPlayerEnchantBorderUI>(
                root,
                Card.Utility.GetEffectEnchantBorder(enchant.enum_EnchantSize));

            if (null != _effectUI) _effectUI.Apply(_enchant);
        }
    }

    /// <summary>
    /// Puts the row into its empty state. Every text gets a dash, and the dash is also used as the
    /// sprite name of the year and enchant backgrounds. The overall shows 0 and the two result
    /// sprites get white from the palette.
    /// </summary>
    public void Reset()
    {
        var _showItem = "-";

        UIUtil.SetLabel(names.label_Name, _showItem);

        UIUtil.SetLabel(year.label_Year, _showItem);
        UIUtil.SetSprite(year.sprite_YearBG, _showItem, true);

        UIUtil.SetLabel(enchant.label_Enchant, _showItem);
        UIUtil.SetSprite(enchant.sprite_EnchantBG, _showItem, true);

        UIUtil.SetLabel(position.label_Position, _showItem);
        UIUtil.SetLabel(position.label_SlotIndex, _showItem);

        UIUtil.SetLabel(cardData.label_Overall, "0");

        UIUtil.SetLabel(situation.label_Result, _showItem);
        UIUtil.SetColor(situation.sprite_Line, SituationColor.Main_White);
        UIUtil.SetColor(situation.sprite_Color, SituationColor.Line_White);
    }

    /// <summary>
    /// Delegates the result text for the given type and extra value to Unit.Utility.
    /// </summary>
    string GetResultFromSituationType(Match.GameSituationType res, int extraValue)
    {
        return Unit.Utility.GetResultFromSituationType(res, extraValue);
    }

    /// <summary>
    /// Hits, walks and hit-by-pitch are blue when extraValue is 0 or less and yellow when it is
    /// positive: HIT with 1 gives Main_Yellow, with 0 Main_Blue. Errors are always blue, HR and SF
    /// always yellow, and the listed out types red. SAC is red or yellow by the same extraValue
    /// test, SB is green and substitutions gray. Every other type, Max included, is white.
    /// </summary>
    Color GetColorFromSituationType(Match.GameSituationType res, int extraValue)
    {
        switch (res)
        {
            case Match.GameSituationType.HIT:
            case Match.GameSituationType.HIT_2B:
            case Match.GameSituationType.HIT_3B:
            case Match.GameSituationType.BB:
            case Match.GameSituationType.HBP:
                return (0 >= extraValue ? SituationColor.Main_Blue : SituationColor.Main_Yellow);

            case Match.GameSituationType.E:
                return SituationColor.Main_Blue;

            case Match.GameSituationType.HR:
            case Match.GameSituationType.SF:
                // 노랑
                return SituationColor.Main_Yellow;
                
            case Match.GameSituationType.CS:
            case Match.GameSituationType.OOB:
            case Match.GameSituationType.PKO:
            case Match.GameSituationType.SO:
            case Match.GameSituationType.GO:
            case Match.GameSituationType.AO:
            case Match.GameSituationType.GDP:
            case Match.GameSituationType.TP:
                return SituationColor.Main_Red;

            case Match.GameSituationType.SAC:
                return (0 >= extraValue ? SituationColor.Main_Red : SituationColor.Main_Yellow);

            case Match.GameSituationType.SB:
                return SituationColor.Main_Green;

            case Match.GameSituationType.CHANGE_IN:
            case Match.GameSituationType.CHANGE_OUT:
                return SituationColor.Main_Gray;

            default:
                return SituationColor.Main_White;
        }
    }

    /// <summary>
    /// Mirrors GetColorFromSituationType case by case with the Line_ palette. A change to one
    /// switch must be repeated in the other to keep fill and line in the same hue.
    /// </summary>
    Color GetLineColorFromSituationType(Match.GameSituationType res, int extraValue)
    {
        switch (res)
        {
            case Match.GameSituationType.HIT:
            case Match.GameSituationType.HIT_2B:
            case Match.GameSituationType.HIT_3B:
            case Match.GameSituationType.BB:
            case Match.GameSituationType.HBP:
                return (0 >= extraValue ? SituationColor.Line_Blue : SituationColor.Line_Yellow);

            case Match.GameSituationType.E:
                return SituationColor.Line_Blue;

            case Match.GameSituationType.HR:
            case Match.GameSituationType.SF:
                return SituationColor.Line_Yellow;

            case Match.GameSituationType.CS:
            case Match.GameSituationType.OOB:
            case Match.GameSituationType.PKO:
            case Match.GameSituationType.SO:
            case Match.GameSituationType.GO:
            case Match.GameSituationType.AO:
            case Match.GameSituationType.GDP:
            case Match.GameSituationType.TP:
                return SituationColor.Line_Red;

            case Match.GameSituationType.SAC:
                return (0 >= extraValue ? SituationColor.Line_Red : SituationColor.Line_Yellow);

            case Match.GameSituationType.SB:
                return SituationColor.Line_Green;

            case Match.GameSituationType.CHANGE_IN:
            case Match.GameSituationType.CHANGE_OUT:
                return SituationColor.Line_Gray;

            default:
                return SituationColor.Line_White;
        }        
    }

    /// <summary>
    /// P, SP, RP and CP count as pitcher positions; any other value returns false.
    /// </summary>
    bool IsPitcherPosition(PlayerPosition _pos)
    {
        switch (_pos)
        {
            case PlayerPosition.P:
            case PlayerPosition.SP:
            case PlayerPosition.RP:
            case PlayerPosition.CP:
                return true;
        }

        return false;
    }

    bool IsPitcherPosition(E_PLAYER_POSITION _pos)
    {
        switch (_pos)
        {
            case E_PLAYER_POSITION.ePP_P:
                return true;
        }

        return false;
    }
    #endregion
}
