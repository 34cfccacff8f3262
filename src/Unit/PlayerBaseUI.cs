/*
 * Fills a player card's NGUI widgets from a PlayerBase: name, year, team name, symbol, emblem and
 * colors, enchant icons and effects, position, slot, overall, photo, condition, hands, level,
 * monthly number, live overall and card kind art. The widgets sit in serialized groups that also
 * hold display settings such as size, language and emblem variant. FindUIs can fill part of those
 * references by child name. Apply then calls each setter with the player and the group settings.
 * Most setters skip a widget that is not assigned. Overloads chain from player to ID to table
 * data, or convert between team ID and team number, before a final setter writes the widget.
 */
using UnityEngine;
using Manage;
using Unit;
using Unit.UnitSub;
using Card;
using UnitEnum;


namespace Unit
{
    public class PlayerBaseUI : UIBase
    {
        /// <summary>
        /// Serialized groups of widget references and display settings; Apply reads its size,
        /// language and variant choices from their enum fields.
        /// </summary>
        [SerializeField] protected Unit.UnitSub.PlayerName names;
        [SerializeField] protected PlayerYear        year;
        [SerializeField] protected TeamBase          team;
        [SerializeField] protected Unit.UnitSub.PlayerPosition position;
        [SerializeField] protected PlayerEnchant     enchant;
        [SerializeField] protected PlayerCard        cardData ;
        [SerializeField] protected PlayerMonthly     monthly ;
        [SerializeField] protected PlayerLiveOverall liveOverall ;
        [SerializeField] protected PlayerCardKind    cardKind ;

        /// <summary>
        /// Finds widgets by child name under this transform. It covers only the name, year, team
        /// name, symbol and emblem, position, slot index, enchant label and enchant background.
        /// Every other widget comes from the inspector. The emblem texture is found under the child
        /// name Sprite_TeamEmblem.
        /// </summary>
        public void FindUIs()
        {
            names.label_Name = GameObjectUtil.FindChildComponentByName<UILabel>(this.transform, "Label_Name");
            year.label_Year = GameObjectUtil.FindChildComponentByName<UILabel>(this.transform, "Label_Year");
            year.sprite_YearBG = GameObjectUtil.FindChildComponentByName<UISprite>(this.transform, "Sprite_YearBG");
            team.label_TeamName = GameObjectUtil.FindChildComponentByName<UILabel>(this.transform, "Label_TeamName");
            team.sprite_TeamSymbol = GameObjectUtil.FindChildComponentByName<UISprite>(this.transform, "Sprite_TeamSymbol");
            team.texture_TeamEmblem = GameObjectUtil.FindChildComponentByName<UITexture>(this.transform, "Sprite_TeamEmblem");
            position.label_Position = GameObjectUtil.FindChildComponentByName<UILabel>(this.transform, "Label_Position");
            position.label_SlotIndex = GameObjectUtil.FindChildComponentByName<UILabel>(this.transform, "Label_SlotIndex");
            enchant.label_Enchant = GameObjectUtil.FindChildComponentByName<UILabel>(this.transform, "Label_Enchant");
            enchant.sprite_EnchantBG = GameObjectUtil.FindChildComponentByName<UISprite>(this.transform, "Sprite_EnchantBG");
        }

        public void Apply(PlayerBase playerBase)
        {
            // Writes every part of the card in a fixed order; sizes, languages and emblem variants
            // come from the groups' settings, not from arguments, and all team setters start from
            // teamID.
            SetPlayerName(playerBase.name);

            SetPlayerYear(playerBase, year.enum_YearSize);

            SetTeamNameFromTeamID(playerBase.teamID, team.enum_Language, team.enum_TeamName);
            SetTeamSymbolFromTeamID(playerBase.teamID, team.enum_Symbol);
            SetTeamEmblemFromTeamID(playerBase.teamID, team.enum_Emblem);
            SetTeamColorFromTeamID(playerBase.teamID);
            SetTeamSubColorFromTeamID(playerBase.teamID);


            SetPlayerEnchant(playerBase, enchant.enum_EnchantSize);
            SetPlayerSlotIndex(playerBase.batterIndex, playerBase.isPitcher);

            SetPlayerOverall(playerBase);
            SetPlayerPicture(cardData.enum_PictureSize, playerBase.playerID);
            SetPlayerCondition(playerBase.condition);
            SetPlayerHands(playerBase);
            SetPlayerLevel(playerBase);
            SetPlayerSpecialMotion(playerBase);

            SetLiveOverall(playerBase);
            SetPlayerCardKind(playerBase);
            SetPlayerMonthly(playerBase, monthly.enum_MonthlySize == Size.Small);

            // Picks the main or current position per the group setting; any language but English
            // goes to GetPositionName, whereas the Language overload falls back to English.
            SetPlayerPosition(position.enum_PosType == PositionType.MainPos ? playerBase.mainPosition : playerBase.position, position.enum_Language == Language.English);
        }

        #region PlayerNameData
        public void SetPlayerName(string playerName)
        {
            UIUtil.SetLabel(names.label_Name, playerName);
        }

        public void SetPlayerNameColor(int colorID)
        {
            // The color ID is resolved through ContentsColorTBL before being applied.
            SetPlayerNameColor(ContentsColorTBL.GetColor(colorID));
        }

        public void SetPlayerNameColor(Color color)
        {
            UIUtil.SetColor(names.label_Name, color);
        }

        public void SetNameOption(LabelOptionInfo labelOption)
        {
            // Writes straight to the label with no null check, so the name label has to be
            // assigned. Every color ID goes through ContentsColorTBL, and effectOption is cast
            // directly to NGUI's UILabel.Effect.
            names.label_Name.color = ContentsColorTBL.GetColor(labelOption.nameColorID);
            names.label_Name.effectStyle = (UILabel.Effect)labelOption.effectOption;
            names.label_Name.effectColor = ContentsColorTBL.GetColor(labelOption.effColorID);
            names.label_Name.applyGradient = labelOption.isGradation;
            names.label_Name.gradientTop = ContentsColorTBL.GetColor(labelOption.topGradationColorID);
            names.label_Name.gradientBottom = ContentsColorTBL.GetColor(labelOption.botGradationColorID);
        }
        #endregion

        #region PlayerYearData
        public void SetPlayerYear(PlayerBase player, UnitEnum.Size sizeType = UnitEnum.Size.Small, bool makePixelPerfect = true)
        {
            // Text and background icon both come from the player's data; the icon name depends on
            // sizeType, and makePixelPerfect is passed on to SetCardIcon.
            UIUtil.SetLabel(year.label_Year, Card.Utility.GetYearText(player.playerData));
            Card.Utility.SetCardIcon(year.sprite_YearBG, Card.Utility.GetYearIcon(player.playerData, sizeType) ,makePixelPerfect);
        }
        #endregion

        #region TeamData
        public void SetTeamNameFromTeamID(int teamID, UnitEnum.Language language = UnitEnum.Language.English, Length length = Length.Full)
        {
            // Team names are looked up by team number, so the ID is converted first.
            byte teamNO = Manage.Utility.GetTeamNoFromTeamID(teamID);
            SetTeamNameFromTeamNO(teamNO, language, length);
        }

        public void SetTeamNameFromTeamNO(byte teamNO, UnitEnum.Language language = UnitEnum.Language.English, Length length = Length.Full)
        {
            // Without a team name label the name lookup is skipped entirely.
            if (null != team.label_TeamName)
            {
                UIUtil.SetLabel(team.label_TeamName, Manage.Utility.GetTeamName(teamNO, language, length));
            }
        }

        public void SetTeamSymbolFromTeamID(int teamID, TeamSymbol symbolType = TeamSymbol.Symbol_32)
        {
            // With no symbol sprite or no table entry for the ID, nothing changes and the previous
            // symbol stays.
            if (team.sprite_TeamSymbol != null)
            {
                var teamData = TeamListTBL.GetData(teamID);

                if (teamData != null)
                {
                    switch (symbolType)
                    {
                        // Each known size swaps the atlas as well as the sprite name; any other
                        // type only sets the name "-" in whatever atlas is current.
                        case TeamSymbol.Symbol_32:
                            team.sprite_TeamSymbol.atlas = Manage.Utility.GetTeamSymbolAtlas();
                            UIUtil.SetSprite(team.sprite_TeamSymbol, teamData.teamSymbol);
                            break;

                        case TeamSymbol.Symbol_64:
                            team.sprite_TeamSymbol.atlas = Manage.Utility.GetTeamSymbolAtlas_64();
                            UIUtil.SetSprite(team.sprite_TeamSymbol, teamData.teamLogo_Temp01);
                            break;

                        default:
                            UIUtil.SetSprite(team.sprite_TeamSymbol, "-");
                            break;
                    }

                    // Marks the widget changed so NGUI redraws it after the atlas or sprite
                    // change.
                    team.sprite_TeamSymbol.MarkAsChanged();
                }
            }
        }

        public void SetTeamSymbolFromTeamNO(byte teamNO, TeamSymbol symbolType = TeamSymbol.Symbol_32)
        {
            // Symbols are looked up by team ID, so the team number is converted before reusing the
            // ID-based setter.
            int teamID = Manage.Utility.GetTeamIDFromTeamNO(teamNO);
            SetTeamSymbolFromTeamID(teamID, symbolType);
        }

        public void SetTeamEmblemFromTeamID(int teamID, TeamEmblem emblemType = TeamEmblem.Emblem_Base)
        {
            if (team.texture_TeamEmblem == null) return;
            // The texture is cleared first, so an ID with no table entry leaves the emblem blank
            // instead of showing the previous team's.
            UIUtil.SetTexture(team.texture_TeamEmblem, null);
                
            var teamData = TeamListTBL.GetData(teamID);

            if (teamData != null)
            {
                string path = null;

                // An emblem type not listed here leaves path null, which is still passed to
                // GetTeamEmblemTexture.
                switch (emblemType)
                {
                    case TeamEmblem.Emblem_Base:
                        path = teamData.teamEmblem;
                        break;

                    case TeamEmblem.Emblem_Primart:
                        path = teamData.teamLogo_Temp02;
                        break;

                    case TeamEmblem.Emblem_Primart_main:
                        path = teamData.teamLogo_Temp03;
                        break;
                }

                UIUtil.SetTexture(team.texture_TeamEmblem, Manage.Utility.GetTeamEmblemTexture(path));
            }
        }

        public void SetTeamEmblemFromTeamNO(byte teamNO, TeamEmblem emblemType = TeamEmblem.Emblem_Base)
        {
            int teamID = Manage.Utility.GetTeamIDFromTeamNO(teamNO);
            SetTeamEmblemFromTeamID(teamID, emblemType);
        }

        public void SetTeamColorFromTeamID(int teamID, float alpha = 1)
        {
            SetTeamColorFromTeamNO(Manage.Utility.GetTeamNoFromTeamID(teamID), alpha);
        }

        public void SetTeamColorFromTeamNO(byte teamNO, float alpha = 1)
        {
            // The alpha argument replaces the color's own alpha; for example, 0.5 draws the team
            // color half transparent. The color widgets are not found by FindUIs.
            Color teamColor = Manage.Utility.GetTeamColor(teamNO);
            teamColor.a = alpha;
            UIUtil.SetColor(team.widget_TeamColor, teamColor);
        }

        public void SetTeamSubColorFromTeamID(int teamID, float alpha = 1)
        {
            SetTeamSubColorFromTeamNO(Manage.Utility.GetTeamNoFromTeamID(teamID), alpha);
        }

        public void SetTeamSubColorFromTeamNO(byte teamNO, float alpha = 1)
        {
            Color teamSubColor = Manage.Utility.GetTeamSubColor(teamNO);
            teamSubColor.a = alpha;
            UIUtil.SetColor(team.widget_TeamSubColor, teamSubColor);
        }
        #endregion

        #region PlayerEnchant
        public void SetPlayerEnchant(PlayerBase player, UnitEnum.Size sizeType)
        {
            // Each of the four enchant widgets is optional and filled only when assigned; the
            // border name also depends on whether the card is a rental.
            if (null != enchant.label_Enchant)
            {
                UIUtil.SetLabel(enchant.label_Enchant, Card.Utility.GetEnchantText(player.playerEnchant));
            }

            if (null != enchant.sprite_EnchantBorder)
            {
                Card.Utility.SetCardIcon(enchant.sprite_EnchantBorder, Card.Utility.GetEnchantBorderName(player.playerEnchant, sizeType, player.isRentalCard));
            }

            if (null != enchant.sprite_EnchantBG)
            {
                Card.Utility.SetCardIcon(enchant.sprite_EnchantBG, Card.Utility.GetEnchantBG(player, sizeType));
            }

            if (null != enchant.sprite_Training)
            {
                Card.Utility.SetCardIcon(enchant.sprite_Training, Card.Utility.GetTrainingIconName(player, false));
            }

            // Effect prefabs are attached after the static icons, under the background and border
            // sprites.
            SetEffectEnchantBG(player);
            SetEffectEnchantBorder(player);
        }

        void SetEffectEnchantBG(PlayerBase player)
        {
            if (null != enchant.sprite_EnchantBG && player != null)
            {
                SetEffectEnchantBG(enchant.sprite_EnchantBG.gameObject, player);
            }
        }

        void SetEffectEnchantBG(GameObject root, PlayerBase player)
        {
            if (null != root && player != null)
            {
                // The effect prefab is chosen by the group's enum_EnchantSize, not by the sizeType
                // argument of SetPlayerEnchant; a null result is skipped.
                var bgEffect = UIUtil.GetPrefab<EffectPlayerEnchantMarkUI>(root, Card.Utility.GetEffectEnchantBG(enchant.enum_EnchantSize), false);

                if (null != bgEffect)
                {
                    bgEffect.Apply(player.playerEnchant);
                }
            }
        }

        void SetEffectEnchantBorder(PlayerBase player)
        {
            if (null != enchant.sprite_EnchantBorder && player != null)
            {
                SetEffectEnchantBorder(enchant.sprite_EnchantBorder.gameObject, player);
            }
        }

        void SetEffectEnchantBorder(GameObject root, PlayerBase player)
        {
            if (null != root && player != null)
            {
                // Same as the background effect: the prefab comes from enum_EnchantSize, and the
                // effect receives the enchant value.
                var borderEffect = UIUtil.GetPrefab<EffectPlayerEnchantBorderUI>(root, Card.Utility.GetEffectEnchantBorder(enchant.enum_EnchantSize), false);

                if (null != borderEffect)
                {
                    borderEffect.Apply(player.playerEnchant);
                }
            }
        }

        #endregion

        #region PlayerPosition
        public void SetPlayerPosition(string posName)
        {
            // The position label is optional; without it every overload returns early.
            if (null == position.label_Position) return;

            UIUtil.SetLabel(position.label_Position, posName);
        }

        public void SetPlayerPosition(PlayerPosition pos, bool isEng = true)
        {
            if (null == position.label_Position) return;

            SetPlayerPosition(isEng ? Manage.Utility.GetPositionNameENG(pos) : Manage.Utility.GetPositionName(pos));
        }

        public void SetPlayerPosition(PlayerPosition pos, UnitEnum.Language language)
        {
            if (null == position.label_Position) return;

            // Korean gets the local name; English and any other language get the English name.
            switch(language)
            {
                case UnitEnum.Language.English:     UIUtil.SetLabel(position.label_Position, Manage.Utility.GetPositionNameENG(pos)); break;
                case UnitEnum.Language.Korean:      UIUtil.SetLabel(position.label_Position, Manage.Utility.GetPositionName(pos)); break;
                default:                            UIUtil.SetLabel(position.label_Position, Manage.Utility.GetPositionNameENG(pos)); break;
            }
        }

        public void SetPlayerSlotIndex(int slotIndex, bool isPitcher)
        {
            if (null != position.label_SlotIndex)
            {
                // The slot text depends on whether the player is a pitcher as well as on the
                // index.
                UIUtil.SetLabel(position.label_SlotIndex, Card.Utility.GetBattingOrder(isPitcher, slotIndex));
            }
        }
        #endregion

        #region PlayerCardData

        public void SetPlayerOverall(PlayerBase player)
        {
            // The text is derived from the whole player; the int overload shows the raw number
            // instead.
            UIUtil.SetLabel(cardData.label_Overall, Card.Utility.GetOverallText(player));
        }

        public void SetPlayerOverall(int overall)
        {
            UIUtil.SetLabel(cardData.label_Overall, overall.ToString());
        }

        public void SetPlayerPicture(Size sizeType, PlayerBase pb)
        {
            SetPlayerPicture(sizeType, pb.playerID);
        }

        public void SetPlayerPicture(Size sizeType, int playerUID)
        {
            // The photo is chosen by player ID and size.
            Card.Utility.SetPlayerPhoto(cardData.texture_Picture, sizeType, playerUID);
        }

        public void SetPlayerCondition(ConditionState condition)
        {
            Card.Utility.SetCardIcon(cardData.sprite_Condition, Card.Utility.GetConditionIcon(condition));
        }

        public void SetActiveCondition(bool bActive)
        {
            UIUtil.SetActive(cardData.sprite_Condition, bActive);
        }

        public void SetPlayerHands(PlayerBase player)
        {
            UIUtil.SetLabel(cardData.label_Hands, Card.Utility.GetHandText(player));
        }

        public void SetPlayerLevel(PlayerBase player)
        {
            UIUtil.SetLabel(cardData.label_Level, Card.Utility.GetLevelText(player));
        }

        public void SetPlayerSpecialMotion(PlayerBase player)
        {
            // The special motion sprite is only shown or hidden; its image is not changed.
            UIUtil.SetActive(cardData.sprite_SpecialMotion, player.isSpecialMotion);
        }
        #endregion

        #region PlayerMonthly
        public void SetPlayerMonthly(PlayerBase player, bool bSmall)
        {
            // A null player hides the monthly label and returns before any other field is read.
            if (player == null)
            {
                UIUtil.SetActive(monthly.label_MonthlyNo, false);
                return;
            }

            UIUtil.SetActive(monthly.label_MonthlyNo, player.isMonthly);


            // The label is filled even when hidden, so showing it later displays the current
            // value.
            UIUtil.SetLabel(monthly.label_MonthlyNo, player.monthly);


            // Emblem data is looked up only for a positive subKind; without data the label keeps
            // its current color.
            var emblemData = player.subKind <= 0 ? null : PlayerDefineEmblemTBL.GetData(player.subKind);

            if (emblemData != null)
            {
                // A positive color number picks a ContentsColorTBL color, while zero or less
                // resets the label to white.
                if (emblemData.monthlyColorNo > 0)
                    UIUtil.SetColor(monthly.label_MonthlyNo, ContentsColorTBL.GetColor(emblemData.monthlyColorNo));
                else
                    UIUtil.SetColor(monthly.label_MonthlyNo, Color.white);
            }
        }
        #endregion

        #region PlayerPictureData
        public void SetTextureColor(Color inputColor)
        {
            if (null != cardData.texture_Picture)
            {
                cardData.texture_Picture.color = inputColor;
            }
        }
        #endregion

        #region LiveOverall
        public void SetLiveOverall(PlayerBase player)
        {
            // Both live widgets are hidden first, so a player without live data never shows a
            // stale value.
            UIUtil.SetActive(liveOverall.label_Overall, false);
            UIUtil.SetActive(liveOverall.sprite_liveIcon, false);

            // They are shown again only for a positive subKind with emblem data whose
            // isLiveOverall is true; the text and icon are still filled when it is false.
            if (player.subKind > 0)
            {
                PlayerDefineEmblemData subKind = PlayerDefineEmblemTBL.GetData(player.subKind);
                if (subKind != null)
                {
                    if (null != liveOverall.label_Overall)
                    {
                        UIUtil.SetActive(liveOverall.label_Overall, subKind.isLiveOverall);
                        UIUtil.SetLabel(liveOverall.label_Overall, player.liveOverall);
                    }

                    if (null != liveOverall.sprite_liveIcon)
                    {
                        UIUtil.SetActive(liveOverall.sprite_liveIcon, subKind.isLiveOverall);
                        Card.Utility.SetCardIcon(liveOverall.sprite_liveIcon, Card.Utility.GetLiveOverallIcon(player.liveOverall, subKind));
                    }
                }
            }
        }
        #endregion

        #region CardKindData
        public void SetPlayerCardKind(PlayerBase player)
        {
            // Each table is looked up once, and the result is shared by the deco, emblem and bar
            // setters.
            var cardKindData = PlayerDefineKindTBL.GetKindData(player.cardKind);
            var emblemData = PlayerDefineEmblemTBL.GetData(player.subKind);

            // Deco and bar are left unchanged for null kind data, while null emblem data hides the
            // theme emblem.
            SetCardKindDeco(cardKindData);
            SetThemeEmblem(emblemData);
            SetCardKindBar(cardKindData);
        }

        public void SetCardKindDeco(PlayerBase player)
        {
            if (player != null)
                SetCardKindDeco(player.cardKind);
        }

        public void SetCardKindDeco(int kind)
        {
            if (null != cardKind.sprite_KindDeco)
            {
                // The table is queried only when the deco sprite exists.
                var data = PlayerDefineKindTBL.GetKindData(kind);
                SetCardKindDeco(data);
            }
        }

        public void SetCardKindDeco(PlayerDefineKindData kindData)
        {
            if (null != cardKind.sprite_KindDeco && kindData != null)
            {
                // The name depends on the group's card kind setting and is applied with SetCardBG,
                // whereas the bar uses SetCardIcon.
                string name = Card.Utility.GetCardKindDeco(cardKind.enum_CardKind, kindData);
                Card.Utility.SetCardBG(cardKind.sprite_KindDeco, name, false);
            }
        }

        void SetThemeEmblem(PlayerBase player)
        {
            if (player != null)
            {
                SetThemeEmblem(player.subKind);
            }
        }

        void SetThemeEmblem(int subKind)
        {
            if (null != cardKind.sprite_ThemeEmblem)
            {
                // A subKind of zero or less passes null on, which hides the emblem.
                var data = subKind <= 0 ? null : PlayerDefineEmblemTBL.GetData(subKind);
                SetThemeEmblem(data);
            }
        }

        void SetThemeEmblem(PlayerDefineEmblemData subData)
        {
            // With emblem data the sprite is shown and set; otherwise SetActive(false) is called
            // on it.
            if (null != cardKind.sprite_ThemeEmblem && subData != null)
            {
                UIUtil.SetActive(cardKind.sprite_ThemeEmblem, true);
                Card.Utility.SetCardIcon(cardKind.sprite_ThemeEmblem, Card.Utility.GetThemeEmblem(cardKind.enum_CardKind, subData));
            }    

            else UIUtil.SetActive(cardKind.sprite_ThemeEmblem, false);
        }

        void SetCardKindBar(PlayerBase player)
        {
            if (player != null)
                SetCardKindBar(player.cardKind);
        }

        void SetCardKindBar(int cardKind)
        {
            // The table is queried whether or not the bar sprite exists; the PlayerDefineKindData
            // overload does the check.
            var data = PlayerDefineKindTBL.GetKindData(cardKind);
            SetCardKindBar(data);
        }

        void SetCardKindBar(PlayerDefineKindData kindData)
        {
            if (null != cardKind.sprite_KindBar && kindData != null)
            {
                string name = Card.Utility.GetCardKindBar(cardKind.enum_CardKind, kindData);
                Card.Utility.SetCardIcon(cardKind.sprite_KindBar, name, false);
            }
        }
        #endregion
    }
}
