/*
 * Small player or manager card that fills a PlayerBaseUI child plus its own background, lock,
 * training and selection sprites from a PlayerBase or a match player. Apply draws everything and
 * then turns selection and condition off. Adjust redraws only the card art when the base class
 * reports a change, so selection is kept. Touch handling shares the isPress flag: OnLongPress sets
 * it, and the next OnCardClick consumes it instead of firing the click handlers.
 */
using UnityEngine;

namespace Card
{
    // 작은 선수,감독카드 UI
    [RequireComponent(typeof(Unit.PlayerBaseUI))]
    public class SmallCardItem : CardUI
    {
        /// <summary>
        /// None while the card is unselected; otherwise it holds the type last passed to
        /// SetSelected, and isSelected reads it.
        /// </summary>
        public Card.SelectType selectType { get; private set; }
        public bool isSelected { get { return selectType != SelectType.None; } }
        /// <summary>
        /// Set by OnLongPress and cleared by OnLongPressRelease or by the next OnCardClick, which
        /// it swallows.
        /// </summary>
        public bool isPress { get; private set;}


        [SerializeField]
        UISprite sprite_CardBG = null;    

        [SerializeField]
        UISprite sprite_SelectMark = null;

        [SerializeField]
        UISprite sprite_SelectBG = null;

        [SerializeField]
        UISprite sprite_Training = null;

        [SerializeField]
        UISprite sprite_Lock = null;

        /// <summary>
        /// Searched among the children on every access rather than cached, so each use in a method
        /// repeats the lookup.
        /// </summary>
        public Unit.PlayerBaseUI unit_PlayerBase { get { return GameObjectUtil.FindChildInComponent<Unit.PlayerBaseUI>(transform); } }

        public override void Init()
        {
            base.Init();

            // Starts unselected, which also leaves selectType at None.
            SetSelected(false);
        }

        public override void Clear()
        {
            base.Clear();
        }

        public override void Apply(PlayerBase player = null)
        {
            base.Apply(player);

            // Checks the inherited playerBase rather than the argument, since player may be the
            // default null.
            if(playerBase == null)
            {
                Debug.LogError("PlayerBase Null : " + player);
                return;
            }            

            SetCardUI(playerBase);

            // 이펙트 BG 설정
            SetCardEffectBG(playerBase);

            // Runs after the card is drawn, so every Apply ends with selection and condition
            // turned off.
            ResetUI(playerBase);

            // Runs last so it covers every sprite set by the steps above.
            Card.Utility.AllSetPlayerCardIconAtlas(gameObject);
        }

        public override bool Adjust(PlayerBase player)
        {
            // The card art is redrawn only when the base returns true; unlike Apply, selection and
            // condition are left as they were.
            if (base.Adjust(player))
            {
                SetCardUI(playerBase);
                SetCardEffectBG(playerBase);

                return true;
            }

            return false;
        }

        public override void Apply(Match.Player player = null)
        {
            base.Apply(player);

            if(playerBase == null)
            {
                Debug.LogError("PlayerBase Null : " + player);
                return;
            }
            
            // This overload also shows the match overall; see SetCardUI(Match.Player).
            SetCardUI(player);

            // 이펙트 BG 설정
            SetCardEffectBG(player.playerBase);

            ResetUI(player.playerBase);


            Card.Utility.AllSetPlayerCardIconAtlas(gameObject);
        }

        public override bool Adjust(Match.Player player)
        {
            if (base.Adjust(player))
            {
                SetCardUI(player);
                SetCardEffectBG(player.playerBase);

                return true;
            }

            return false;
        }

        public override void SetSelected(bool isActive, SelectType type = SelectType.Dest)
        {
            // The base receives only the on/off state; the select type is tracked here.
            base.SetSelected(isActive);

            UIUtil.SetActive(sprite_SelectMark, isActive);
            UIUtil.SetActive(sprite_SelectBG, isActive);

            selectType = (isActive == false) ? Card.SelectType.None : type;

            // Switches on type even when deactivating, so the hidden sprites are still recoloured.
            // Src uses Color_13 and CHECK_003; Dest, None and any other type fall to the default
            // pair.
            switch (type)
            {
                case Card.SelectType.Src:
                    sprite_SelectBG.color = CustomColor.Color_13;
                    UIUtil.SetSprite(sprite_SelectMark, "CHECK_003");
                    break;
                default:
                    sprite_SelectBG.color = CustomColor.Color_21;
                    UIUtil.SetSprite(sprite_SelectMark, "CHECK_002");
                    break;
            }
        }

        public override void SetLockActive(bool isActive)
        {
            base.SetLockActive(isActive);

            if (null != sprite_Lock)
            {
                Card.Utility.SetCardIcon(sprite_Lock, Card.Utility.GetLockIconName(isActive, true));
            }            
        }

        /// <summary>
        /// Does not call the base; the condition display lives on the PlayerBaseUI child and is
        /// skipped when that child is missing.
        /// </summary>
        public override void SetConditionActive(bool isActive)
        {
            if(null != unit_PlayerBase)
            {
                unit_PlayerBase.SetActiveCondition(isActive);
            }
        }
        public override void SetCheckActive(bool isActive)
        {
            base.SetCheckActive(isActive);
        }
        public override void SetTrainingActive(bool isActive)
        {
            base.SetTrainingActive(isActive);

            if(null != sprite_Training)
            {
                Card.Utility.SetCardIcon(sprite_Training, Card.Utility.GetTrainingIconName(isActive,true));
            }
        }

        /// <summary>
        /// Like SetConditionActive, this goes only to the PlayerBaseUI child.
        /// </summary>
        public override void SetOverall(int overall)
        {
            if (unit_PlayerBase != null)
            {
                unit_PlayerBase.SetPlayerOverall(overall);
            }
        }

        // 카드 UI 설정
        void SetCardUI(PlayerBase player)
        {
            SetPlayerBaseUI(player);

            // Passes true as bSmall when choosing the front background.
            SetCardBG(sprite_CardBG, player, true);            

            // Lock and training icons follow the player's own flags each time the card is drawn.
            SetLockActive(player.isLock);

            SetTrainingActive(player.isTraining);           
        }

        void SetCardUI(Match.Player player)
        {
            SetCardUI(player.playerBase);
            // Runs after the base UI is filled from playerBase, so realOverall is the overall left
            // on screen.
            SetOverall(player.realOverall);
        }

        // UI 리셋
        void ResetUI(PlayerBase player)
        {
            // The player argument is not used; both resets apply to any card.
            SetSelected(false);

            SetConditionActive(false);
        }

        public void SetNameOption(PlayerBase player)
        {
            // When the kind table has no entry for cardKind, the name option is left as it was.
            PlayerDefineKindData kindData = PlayerDefineKindTBL.GetKindData(player.cardKind);

            if (kindData != null)
            {
                unit_PlayerBase.SetNameOption(kindData.smallLabel);
            }
        }
        
        UISprite SetCardBG(UISprite ui, PlayerBase player, bool bSmall)
        {
            string cardBGID = Card.Utility.GetFrontBG(player, bSmall);

            // SetCardUI ignores the returned sprite.
            return Card.Utility.SetCardBG(ui, cardBGID);
        }

        void SetCardEffectBG(PlayerBase player)
        {
            if(null != sprite_CardBG && player != null)
            {
                SetCardEffectBG(sprite_CardBG.gameObject, player);
            }
        }

        void SetCardEffectBG(GameObject root, PlayerBase player)
        {
            if(null != root && player != null)
            {
                // Loads the effect prefab under the card background object and hands it the card
                // kind; nothing happens when the lookup returns null.
                Unit.EffectPlayerCardBGUI ui = UIUtil.GetPrefab<Unit.EffectPlayerCardBGUI>(root, Card.Utility.GetEffectCardBG(true));
                if(null != ui)
                {
                    ui.Apply(player.cardKind);
                }
            }
        }
        public void SetPlayerBaseUI(PlayerBase player)
        {
            if (null != unit_PlayerBase)
            {
                unit_PlayerBase.Apply(player);

                // 포지션 설정
                unit_PlayerBase.SetPlayerPosition(player.mainPosition);
            }
        }    

        public void OnCardClick()
        {
            // A click that arrives while isPress is set is dropped and clears the flag, so a long
            // press does not also count as a click.
            if(isPress)
            {
                isPress = false;
                return;
            }

            // Plays one sound per click even when both handlers are set.
            if(onClick != null || onClickUID != null)
            {
                AppSound.PlayUISound(UIEffectSound.MenuSelect);
            }            

            // Both handlers may fire: onClick gets playerID and onClickUID gets uniqueID.
            if (onClick != null)
            {
                onClick(playerID);
            }
            if (onClickUID != null)
            {
                onClickUID(uniqueID);
            }
        }

        public void OnLongPress()
        {
            isPress = true;

            if (onPressEvent != null)
            {
                onPressEvent(uniqueID);

                OnLongPressRelease();
            }

            // Reapplies the current selection state to redraw its sprites. With no selection,
            // selectType is None and the default colours are used.
            SetSelected(isSelected, selectType);
        }

        public void OnLongPressRelease()
        {
            if (onReleaseEvent != null)
            {
                onReleaseEvent(uniqueID);
            }
            isPress = false;

            SetSelected(isSelected, selectType);
        }
    }
}
