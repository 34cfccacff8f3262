/*
 * Shows the detail panel for one selected equipment item in one of three modes, and passes its
 * button presses to whichever callbacks have been assigned. Apply picks the mode from the item:
 * set equipment first, then transcended, otherwise enchant. It turns on only the matching nested
 * panel and fills only that panel. Each nested panel fills its labels, sprites and gauge from the
 * item, and looks up more data in shared tables and managers, such as the count of unequipped
 * material items or whether transcend is possible. The set-detail panel also stores the wearer and
 * the set data and passes both to two stat views, each showing one entry of the set's bonus list.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using Manage;

// ==================================================================================
// PlayerEquipView - Detail View Item UI
// ----------------------------------------------------------------------------------
public class EquipDetailViewItemUI : UIBase
{
    #region ==================== VARIABLE

    /// <summary>
    /// Picks which nested panel is visible. GetModeType chooses the value and Apply uses it both to
    /// switch panels and to choose which panel gets filled.
    /// </summary>
    public enum ViewModeType : int
    { 
        Enchant 
        , Transcend
        , Detail
    }

    /// <summary>
    /// Callbacks raised by the On... handlers below. Each may be left null, in which case the
    /// matching press does nothing.
    /// </summary>
    public Action           onEquipExpUp = null;                    // ADDVALUE-EQUIP-EXP
    public Action           onEquipTranscend = null;                // ADDVALUE-EQUIP-TRANSCEND
    public Action           onEquipDetail = null;                   // ADDVALUE-EQUIP-DETAIL
    public Action           onUnEquip = null;                       // UNEQUIP
    public Action           onEquipCancel = null;                   // CANCEL
    
    #region ==================== MODE UI

    /// <summary>
    /// Nested panels serialized inline on this component. Init skips any that are null, but Apply
    /// calls SetActive on all three, so all three must be assigned before Apply runs.
    /// </summary>
    [SerializeField]
    public EquipEnchantInfoUI       uiEnchantInfo = null;
    [SerializeField]
    public EquipTranscendInfoUI     uiTranscendInfo = null;
    [SerializeField]
    public EquipDetailSetInfoUI     uiDetailSetInfo = null;

    /// <summary>
    /// Mode chosen by the most recent Apply. It is kept between calls and is only written by Apply.
    /// </summary>
    private ViewModeType            modeType;

    #endregion ------------------- MODE UI
    #endregion ------------------- VARIABLE

    #region ==================== UIBase virtual

    // --------------------------------------------------------------------
    // Init
    // --------------------------------------------------------------------
    public override void Init()
    {
        // Each panel only sets its button captions here. Filling labels and sprites from an item
        // happens later, in Apply.
        if (uiEnchantInfo != null)
        {
            uiEnchantInfo.Init();
        }

        if (uiTranscendInfo != null)
        {
            uiTranscendInfo.Init();
        }

        if (uiDetailSetInfo != null)
        {
            uiDetailSetInfo.Init();
        }
    }

    // --------------------------------------------------------------------
    // Apply
    // --------------------------------------------------------------------
    public void Apply(EquipBase _eqBase)
    {
        // The mode is decided first so that the visibility switches below and the data fill agree.
        // A null item yields Enchant, so the enchant panel is switched on and then hides its own
        // root in its Apply.
        modeType = GetModeType(_eqBase);

        // Exactly one of the three comparisons is true, so exactly one panel is left active after
        // these three calls.
        uiEnchantInfo.SetActive( modeType == ViewModeType.Enchant );
        uiTranscendInfo.SetActive( modeType == ViewModeType.Transcend );
        uiDetailSetInfo.SetActive( modeType == ViewModeType.Detail );
        // CHECK 모드 전환이 UIView 에서 일어나므로 기존 정보는
        // 정상적으로 수정 된 모드여부에만 Apply 를 해주도록 하자
        switch (modeType)
        {
            // Only the panel for the current mode is refreshed. The hidden panels keep whatever
            // they showed from an earlier item until their mode is chosen again.
            case ViewModeType.Enchant:      // ADDVALUE-EQUIP-EXP
                uiEnchantInfo.Apply(_eqBase);
                break;
            case ViewModeType.Transcend:    // ADDVALUE-EQUIP-TRANSCEND
                uiTranscendInfo.Apply(_eqBase);
                break;
            case ViewModeType.Detail:       // ADDVALUE-EQUIP-DETAIL
                uiDetailSetInfo.Apply(_eqBase);
                break;
        }
    }

    // --------------------------------------------------------------------
    // Set Active
    // --------------------------------------------------------------------
    public void SetActive(bool bActive)
    {
        // Only forwards to UIBase.SetActive and adds no behaviour of its own.
        base.SetActive(bActive);
    }

    #endregion ------------------- UIBase virtual
    #region ==================== PRIVATE

    // --------------------------------------------------------------------
    // Status View 상태 판별
    // - CHECK 가급적 교체 데이터로 판별할것
    // --------------------------------------------------------------------
    private ViewModeType GetModeType(EquipBase _eqBase)
    {
        // Order matters here: set equipment is tested before transcend. An item with both
        // isSetEquip and isTranscend true therefore shows the Detail panel, never the Transcend
        // one.
        if (_eqBase != null)
        {
            if (_eqBase.isSetEquip)
            {
                return ViewModeType.Detail;
            }

            if (_eqBase.isTranscend)
            {
                return ViewModeType.Transcend;
            }
        }

        // Reached for a null item and for any item that is neither set equipment nor transcended.
        return ViewModeType.Enchant;
    }

    #endregion ------------------- PRIVATE
    #region ==================== INPUT EVENT

    // --------------------------------------------------------------------
    // ADDVALUE-EQUIP-EXP-UP
    // --------------------------------------------------------------------
    public void OnEquipExpUp()
    {
        // The null check turns an unassigned callback into a silent no-op rather than an
        // exception. The four handlers below follow the same pattern.
        if (onEquipExpUp != null)
        {
            onEquipExpUp();
        }
    }

    // --------------------------------------------------------------------
    // ADDVALUE-EQUIP-TRANSCEND 초월
    // --------------------------------------------------------------------
    public void OnEquipTranscend()
    {
        if (onEquipTranscend != null)
        {
            onEquipTranscend();
        }
    }

    // --------------------------------------------------------------------
    // ADDVALUE-EQUIP-DETAIL 자세히 보기
    // --------------------------------------------------------------------
    public void OnEquipDetail()
    {
        if (onEquipDetail != null)
        {
            onEquipDetail();
        }
    }

    // --------------------------------------------------------------------
    // UNEQUIP
    // --------------------------------------------------------------------
    public void OnUnEquip()
    {
        if (onUnEquip != null)
        {
            onUnEquip();
        }
    }

    // --------------------------------------------------------------------
    // CANCEL
    // --------------------------------------------------------------------
    public void OnEquipCancel()
    {
        if (onEquipCancel != null)
        {
            onEquipCancel();
        }
    }

    #endregion ------------------- INPUT EVENT
    #region ==================== SUB CLASS

    /// <summary>
    /// Enchant-mode panel: name, grade, stat line, experience gauge, percent and points, plus a
    /// count of spare unequipped items of the same filter group that can serve as material.
    /// </summary>
    [Serializable]
    public class EquipEnchantInfoUI
    {
        /// <summary>
        /// Root object toggled by SetActive to show or hide the whole panel at once.
        /// </summary>
        public GameObject   root                = null;             // ROOT

        public UILabel      label_EquipName     = null;             // 라벨-장비명
        public UISprite     sprite_EquipGrade   = null;             // 스프라이트-장비레벨
        public UILabel      label_EquipStat     = null;             // 라벨-장비능력치

        public UILabel      label_ExpPoint      = null;             // 라벨-경험치 포인트 000/999
        public UILabel      label_ExpPercent    = null;             // 라벨-경험치 퍼센트 =%
        public UISprite     sprite_Gauge        = null;             // 스프라이트-경험치 게이지

        public UILabel      label_srcDesc       = null;             // 라벨-소재수 title
        public UILabel      label_SrcCount      = null;             // 라벨-소재수 count

        /// <summary>
        /// Captions and enabled state for both buttons are set once in Init, not on every Apply.
        /// </summary>
        public UIButtonEx   buttonEx_ExpUp      = null;             // BUTTON-EXP UP
        public UIButtonEx   buttonEx_UnEquip    = null;             // BUTTON-UNEQUIP

        // ================================================================
        // Init
        // ================================================================
        public void Init()
        {
            // 경험치 올리기
            UIUtil.SetButton(buttonEx_ExpUp, true, (int)eTextCommon.GameCommonUpgrade);
            // 장비 해제하기
            UIUtil.SetButton(buttonEx_UnEquip, true, (int)eTextCommon.GameCommonUnEquip);
        }

        // ================================================================
        // Apply
        // ================================================================
        public void Apply(EquipBase _eqBase)
        {
            // A null item hides the panel and returns before any setter runs, since every setter
            // below reads fields of the item.
            if (_eqBase == null)
            {
                SetActive(false);
                return;
            }
            
            SetActive(true);


            // 장비명
            SetEquipName(_eqBase);

            // 장비 등급
            SetEquipGrade(_eqBase);

            //  장비 능력치
            SetEquipStat(_eqBase);

            // 경험치 게이지
            SetGauge(_eqBase);

            // 경험치 퍼센트
            SetExpPrecent(_eqBase);

            // 경험치 표시 수치
            SetExpPoint(_eqBase);

            // 소재 장비 수 - 기본 필터로 필터된 장비 수를 사용한다. ( UI 필터와는 무관)
            SetSrcCount(_eqBase);
        }

        // ================================================================
        // Set Active
        // ================================================================
        public void SetActive(bool bActive)
        {
            UIUtil.SetActive(root, bActive);
        }

        // ================================================================
        // Set Equip Name
        // ================================================================
        private void SetEquipName(EquipBase _eqBase)
        {
            UIUtil.SetLabel(label_EquipName, _eqBase.nameID);
        }

        // ================================================================
        // Set Equip Grade - CHECK! +9 수치를 기준으로 디자인
        // ================================================================
        private void SetEquipGrade(EquipBase _eqBase)
        {
            Equip.Utility.SetEquipGrade(sprite_EquipGrade, _eqBase.gradeIcon, true);
        }

        // ================================================================
        // Set Equip Stat
        //  XX +OO - 능력이 여러개일 경우엔 , 로 구분( 제조 아이템중에는 많을 수 있음 )  XX , OO , ... +OO
        // ?? +O% - n 퍼센트 계열은 파이프(|) 로만 구분하고 값으로 O% 표시   XX , OO , ... +O%
        // ================================================================
        private void SetEquipStat(EquipBase _eqBase)
        {
            // 능력치
            StringBuilder defAddStat = new StringBuilder();
            int addStatCount = 0;
            // Builds one line from the item's added stats. It keeps only entries whose value is
            // above 0 and puts ", " between kept entries. For example, values 5, 0, 3 give two
            // formatted entries joined by one comma, and all-zero stats give an empty label.
            foreach (var addStat in _eqBase.equipData.addStat)
            {
                if (0 < addStat.statValue)
                {
                    // addStatCount counts kept entries, not loop steps, so a skipped first stat
                    // never leaves a leading separator.
                    if (0 < addStatCount)
                    {
                        defAddStat.Append(", ");
                    }
                    defAddStat.Append(Manage.Utility.GetStringFormat((int)eTextEquip.EquipStat0000
                        , Manage.Utility.GetAddStatName(addStat.statType), addStat.statValue));
                    ++addStatCount;
                }
            }
            UIUtil.SetLabel(label_EquipStat, defAddStat.ToString());
        }

        // ================================================================
        // Set Gauge
        // ================================================================
        private void SetGauge(EquipBase _eqBase)
        {
            // The gauge sprite is optional. When it is missing, only the fill is skipped and the
            // other rows are still written.
            if (null != sprite_Gauge)
            {
                // expAmount is assigned directly as the sprite fill amount, which the sprite
                // treats as a fraction from 0 to 1.
                sprite_Gauge.fillAmount = _eqBase.expAmount;
            }
        }

        // ================================================================
        // Set ExpPrecent
        // ================================================================
        private void SetExpPrecent(EquipBase _eqBase)
        {
            // The percent text goes through a string-table format here, unlike the transcend
            // panel, which builds it with a plain "{0}%".
            string text = Manage.Utility.GetStringFormat((int)eTextEquip.EquipEnchantExp, _eqBase.expPrecent);
            UIUtil.SetLabel(label_ExpPercent, text);
        }

        // ================================================================
        // Set ExpPoint
        // ================================================================
        private void SetExpPoint(EquipBase _eqBase)
        {
            // Shows current experience against the maximum from partsData, passed as two arguments
            // to one format entry.
            string text = Manage.Utility.GetStringFormat((int)eTextEquip.EquipEnchantPoint
                                                        , _eqBase.exp, _eqBase.partsData.maxExpPoint);
            UIUtil.SetLabel(label_ExpPoint, text);
        }

        // ================================================================
        // Set SrcCount
        // ================================================================
        private void SetSrcCount(EquipBase _eqBase)
        {
            #region // UISTATUS 강화소재의 정보는 기본필터의 정보를 참조한다.
            // 기본 필터[최초 유저가 누구인가] 에 의존한 개수이다. ( UI 자체 필터에 따라 다른 숫자가 나오면 안됨! )
            // CHECK 꼭 확인 필요함! LockState = true - 는 상관없이 .. isWear = true 는 제외 ...
            eTextCommon textID = eTextCommon.GameCommonUpgradeHelp;              // 강화 가능 장비가 있습니다.
            // The title text is the same whatever the count; only the count label below changes.
            UIUtil.SetLabel(label_srcDesc, (int)textID);
            List<EquipBase> noneEquips = new List<EquipBase>();
            // Starts from every unequipped item the equip manager returns, regardless of any
            // filter the list UI is currently using.
            List<EquipBase> mEquipsBase = Singleton<EquipManager>.Inst.GetNoneEquips();
            // 필터타입으로 무기 방어구를 구분해서 .. 일치하는 데이터만 넣어준다~
            foreach (EquipBase eqBase in mEquipsBase)
            {
                // The filter type comes from the shown item's equip type, so only spare items in
                // the same filter group count as material. The value is the same on every pass of
                // the loop.
                TeamManage.Equip.EquipFilterType eqFilterType = Equip.Utility.GetFilterTypeByEquipType(_eqBase.enum_EquipType);
                if (Equip.Utility.IsFilter(eqFilterType, eqBase))
                {
                    noneEquips.Add(eqBase);
                }
            }
            // With at least one match, the count is formatted through GetMoneyText into the count
            // text. With no match, a fixed nothing-available text is shown instead of a zero.
            if (null != noneEquips && 0 < noneEquips.Count)
            {
                // 소재가 있을 경우
                UIUtil.SetLabel(label_SrcCount, Manage.Utility.GetStringFormat((int)eTextEquip.EquipMaterialCount
                    , Manage.Utility.GetMoneyText(noneEquips.Count))
                    );
            }
            else
            {
                // 소재가 없을 경우 ..
                UIUtil.SetLabel(label_SrcCount, (int)eTextEquip.EquipMaterialNothing);
            }
            #endregion // UISTATUS 강화소재의 정보는 기본필터의 정보를 참조한다.
        }
    }

    /// <summary>
    /// Transcend-mode panel. It has the same name, grade, stat and experience rows as the enchant
    /// panel, but its bottom rows say whether this item can be transcended instead of counting
    /// material.
    /// </summary>
    [Serializable]
    public class EquipTranscendInfoUI
    {
        public GameObject   root                = null;             // ROOT

        public UILabel      label_EquipName     = null;             // 라벨-장비명
        public UISprite     sprite_EquipGrade   = null;             // 스프라이트-장비레벨
        public UILabel      label_EquipStat     = null;             // 라벨-장비능력치

        public UILabel      label_ExpPoint      = null;             // 라벨-경험치 포인트 000/999
        public UILabel      label_ExpPercent    = null;             // 라벨-경험치 퍼센트 =%
        public UISprite     sprite_Gauge        = null;             // 스프라이트-경험치 게이지

        public UILabel      label_srcDesc       = null;             // 라벨-소재수 title
        public UILabel      label_SrcCount      = null;             // 라벨-소재수 count

        public UIButtonEx   buttonEx_Transcend  = null;             // BUTTON-초월
        public UIButtonEx   buttonEx_UnEquip    = null;             // BUTTON-UNEQUIP

        // ================================================================
        // Init
        // ================================================================
        public void Init()
        {
            // 초월하기
            UIUtil.SetButton(buttonEx_Transcend, true, (int)eTextCommon.GameCommonTranscendence);
            // 장착해제
            UIUtil.SetButton(buttonEx_UnEquip, true, (int)eTextCommon.GameCommonUnEquip);
        }

        // ================================================================
        // Apply
        // ================================================================
        public void Apply(EquipBase _eqBase)
        {
            // Same guard as the enchant panel: a null item hides the panel and returns before any
            // setter reads the item.
            if (_eqBase == null)
            {
                SetActive(false);
                return;
            }
            
            SetActive(true);


            // 장비명
            SetEquipName(_eqBase);

            // 장비 등급
            SetEquipGrade(_eqBase);

            //  장비 능력치
            SetEquipStat(_eqBase);

            // 경험치 게이지
            SetGauge(_eqBase);

            // 경험치 퍼센트
            SetExpPrecent(_eqBase);

            // 경험치 표시 수치
            SetExpPoint(_eqBase);

            // 소재 장비 수 - 기본 필터로 필터된 장비 수를 사용한다. ( UI 필터와는 무관)
            SetSrcCount(_eqBase);
        }

        // ================================================================
        // Set Active
        // ================================================================
        public void SetActive(bool bActive)
        {
            UIUtil.SetActive(root, bActive);
        }

        // ================================================================
        // Set Equip Name
        // ================================================================
        private void SetEquipName(EquipBase _eqBase)
        {
            UIUtil.SetLabel(label_EquipName, _eqBase.nameID);
        }

        // ================================================================
        // Set Equip Grade - CHECK! +10 으로만 체크 영구 +10 이면 A 양일
        // ================================================================
        private void SetEquipGrade(EquipBase _eqBase)
        {
            Equip.Utility.SetEquipGrade(sprite_EquipGrade, _eqBase.gradeIcon, true);
        }

        // ================================================================
        // Set Equip Stat
        //  XX +OO - 능력이 여러개일 경우엔 , 로 구분( 제조 아이템중에는 많을 수 있음 )  XX , OO , ... +OO
        // ?? +O% - n 퍼센트 계열은 파이프(|) 로만 구분하고 값으로 O% 표시   XX , OO , ... +O%
        // ================================================================
        private void SetEquipStat(EquipBase _eqBase)
        {
            // 능력치
            StringBuilder defAddStat = new StringBuilder();
            int addStatCount = 0;
            // Same stat-line rules as the enchant panel: only values above 0 are kept, with ", "
            // between kept entries.
            foreach (var addStat in _eqBase.equipData.addStat)
            {
                if (0 < addStat.statValue)
                {
                    if (0 < addStatCount)
                    {
                        defAddStat.Append(", ");
                    }
                    defAddStat.Append(Manage.Utility.GetStringFormat((int)eTextEquip.EquipStat0000
                        , Manage.Utility.GetAddStatName(addStat.statType), addStat.statValue));
                    ++addStatCount;
                }
            }
            UIUtil.SetLabel(label_EquipStat, defAddStat.ToString());
        }

        // ================================================================
        // Set Gauge
        // ================================================================
        private void SetGauge(EquipBase _eqBase)
        {
            // A missing gauge sprite only skips the fill.
            if (null != sprite_Gauge)
            {
                sprite_Gauge.fillAmount = _eqBase.expAmount;
            }
        }

        // ================================================================
        // Set ExpPrecent
        // ================================================================
        private void SetExpPrecent(EquipBase _eqBase)
        {
            // Built with a plain format, so the percent sign is fixed here rather than taken from
            // the string table.
            int expPrecent = _eqBase.expPrecent;
            string text = string.Format("{0}%", expPrecent);
            UIUtil.SetLabel(label_ExpPercent, text);
        }

        // ================================================================
        // Set ExpPoint
        // ================================================================
        private void SetExpPoint(EquipBase _eqBase)
        {
            string text = Manage.Utility.GetStringFormat((int)eTextEquip.EquipEnchantPoint
                                                        , _eqBase.exp, _eqBase.partsData.maxExpPoint);
            UIUtil.SetLabel(label_ExpPoint, text);
        }

        // ================================================================
        // Set SrcCount
        // ================================================================
        private void SetSrcCount(EquipBase _eqBase)
        {
            UIUtil.SetLabel(label_srcDesc, (int)eTextCommon.GameCommonTranscendenceHelp ); // 초월 가능 장비가 있습니다.
            // Whether transcend is possible depends only on the item's grade and equip type. The
            // one result picks both the text and the colour below, so the two always agree; table
            // colour 15 goes with not possible and 12 with possible.
            bool bPossibleTranscend = Equip.Utility.IsPossibleTranscend(_eqBase.grade, _eqBase.equipType);         // CHECK! 초월 정보는 0 기준이 아니라 grade 기준으로 할 것!
            // 초월 소재 ~~~+++
            UIUtil.SetLabel(label_SrcCount, (bPossibleTranscend == false)
                        ? (int)eTextEquip.EquipTranscendNothingStopped
                        : (int)eTextEquip.EquipTranscendNothingOk
            );
            // 색도 다르게 준다.
            UIUtil.SetColor(label_SrcCount,( (bPossibleTranscend == false)
                        ? ContentsColorTBL.GetColor(15)
                        : ContentsColorTBL.GetColor(12)
            ));
        }
    }

    /// <summary>
    /// Set-detail panel for set equipment: name, grade, stat line, set name and description, and
    /// two views of the set's bonus entries.
    /// </summary>
    [Serializable]
    public class EquipDetailSetInfoUI
    {
        public GameObject   root                = null;             // ROOT

        public UILabel      label_EquipName     = null;             // 라벨-장비명
        public UISprite     sprite_EquipGrade   = null;             // 스프라이트-장비레벨
        public UILabel      label_EquipStat     = null;             // 라벨-장비능력치

        public UILabel      label_EquipSetName  = null;             // 라벨-세트 명
        public UILabel      label_EquipSetDesc  = null;             // 라벨-세트 설명

        /// <summary>
        /// Both views receive the same player and set in Apply. Each shows a different entry,
        /// according to its own enum_SetType.
        /// </summary>
        public EquipSetStatViewUI   uiSetStatView1  = null;         // 세트 능력치 정보 1
        public EquipSetStatViewUI   uiSetStatView2  = null;         // 세트 능력치 정보 2

        public UIButtonEx   buttonEx_DetailOk   = null;             // BUTTON-DETAILOK
        public UIButtonEx   buttonEx_UnEquip    = null;             // BUTTON-UNEQUIP

        /// <summary>
        /// These three properties are filled by Apply and can be read from outside. playerBase is
        /// null whenever the item is not worn.
        /// </summary>
        public PlayerBase   playerBase { get; private set; }        // 캐릭터 정보
        public EquipSetData setData { get; private set; }           // 선택된 세트 정보
        public EquipBase    equipBase { get; private set; }         // 장비 정보


        // ================================================================
        // Init
        // ================================================================
        public void Init()
        {
            // 확인
            UIUtil.SetButton(buttonEx_DetailOk, true, (int)eTextCommon.GameCommonDoubleCheck);
            // 장착해제
            UIUtil.SetButton(buttonEx_UnEquip, true, (int)eTextCommon.GameCommonUnEquip);
        }

        // ================================================================
        // Apply
        // ================================================================
        public void Apply(EquipBase _eqBase)
        {
            // A null item hides the panel and leaves the three stored properties at their previous
            // values.
            if (_eqBase == null)
            {
                SetActive(false);
                return;
            }

            SetActive(true);
            // The properties are stored before the setters and stat views run, so they describe
            // the item last applied.
            equipBase = _eqBase;
            // The wearer is looked up by playerUniqueID only when the item is worn (isEquip). An
            // unworn item gives a null player, which makes the stat views use their no-active-set
            // colour.
            playerBase = (_eqBase == null || !_eqBase.isEquip )
                                        ? null : Manage.Utility.FindPlayerCard(_eqBase.playerUniqueID);
            // Set data comes from the set table by setID. A null result leaves both stat views
            // cleared by their Reset.
            setData = (_eqBase == null) ? null : EquipSetTBL.GetData(_eqBase.setID);
            // 장비명
            SetEquipName(_eqBase);
            // 장비 등급
            SetEquipGrade(_eqBase);
            //  장비 능력치
            SetEquipStat(_eqBase);
            // 세트 정보( 세트명, 설명 )
            SetSetDescInfo(_eqBase);
            // 세트 상세 정보 1
            uiSetStatView1.Apply(playerBase, setData);
            // 세트 상세 정보 2
            uiSetStatView2.Apply(playerBase, setData);
        }

        // ================================================================
        // Set Active
        // ================================================================
        public void SetActive(bool bActive)
        {
            UIUtil.SetActive(root, bActive);
        }

        // ================================================================
        // Set Equip Name
        // ================================================================
        private void SetEquipName(EquipBase _eqBase)
        {
            UIUtil.SetLabel(label_EquipName, _eqBase.nameID);
        }

        // ================================================================
        // Set Equip Grade - CHECK! +10 으로만 체크 영구 +10 이면 A 양일
        // ================================================================
        private void SetEquipGrade(EquipBase _eqBase)
        {
            Equip.Utility.SetEquipGrade(sprite_EquipGrade, _eqBase.gradeIcon, true);
        }

        // ================================================================
        // Set Equip Stat
        //  XX +OO - 능력이 여러개일 경우엔 , 로 구분( 제조 아이템중에는 많을 수 있음 )  XX , OO , ... +OO
        // ?? +O% - n 퍼센트 계열은 파이프(|) 로만 구분하고 값으로 O% 표시   XX , OO , ... +O%
        // ================================================================
        private void SetEquipStat(EquipBase _eqBase)
        {
            // 능력치
            StringBuilder defAddStat = new StringBuilder();
            int addStatCount = 0;
            // Same stat-line rules as the other two panels: values above 0 only, joined with ", ".
            foreach (var addStat in _eqBase.equipData.addStat)
            {
                if (0 < addStat.statValue)
                {
                    if (0 < addStatCount)
                    {
                        defAddStat.Append(", ");
                    }
                    defAddStat.Append(Manage.Utility.GetStringFormat((int)eTextEquip.EquipStat0000
                        , Manage.Utility.GetAddStatName(addStat.statType), addStat.statValue));
                    ++addStatCount;
                }
            }
            UIUtil.SetLabel(label_EquipStat, defAddStat.ToString());
        }

        // ================================================================
        // SetSetDescInfo
        // ================================================================
        private void SetSetDescInfo(EquipBase _eqBase)
        {
            if (_eqBase != null)
            {
                // Both labels are shown only for set equipment. For any other item they are
                // hidden, and their text is not touched.
                UIUtil.SetActive(label_EquipSetName, _eqBase.isSetEquip);
                UIUtil.SetActive(label_EquipSetDesc, _eqBase.isSetEquip);
                if (_eqBase.isSetEquip)
                {
                    // If the table has no entry for setID, the labels are shown but keep their
                    // previous text.
                    EquipSetData setData = EquipSetTBL.GetData(_eqBase.setID);
                    if (setData != null)
                    {
                        UIUtil.SetLabel(label_EquipSetName, setData.nameNO);
                        UIUtil.SetLabel(label_EquipSetDesc, setData.descNO);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows one entry of a set's bonus list, chosen by enum_SetType. It tints the entry's
    /// backgrounds by whether the wearer's active set has reached that entry's piece count.
    /// </summary>
    [Serializable]
    public class EquipSetStatViewUI
    {
        /// <summary>
        /// The values double as indices into EquipSetData.setDatas: First reads entry 0 and Secound
        /// reads entry 1.
        /// </summary>
        public enum SetNoType : int
        {
            First = 0
            , Secound
        }

        /// <summary>
        /// Set per instance in the inspector; it decides which bonus entry this view reads.
        /// </summary>
        public SetNoType    enum_SetType    = SetNoType.First;  // 세트 종류

        public UIGrid       uiGrid          = null;             // 세트

        public UILabel      label_SetName   = null;             // 세트정보( 1/4장 등)

        public GameObject   goRootStat1     = null;             // 첫번째옵션 정보 ROOT
        public UILabel      label_Stat1     = null;             // 세트 옵션1
        public UISprite     sprite_StatBG1  = null;             // 배경

        public GameObject   goRootStat2     = null;             // 두번째옵션 정보 ROOT
        public UILabel      label_Stat2     = null;             // 세트 옵션2
        public UISprite     sprite_StatBG2  = null;             // 배경

        /// <summary>
        /// Entry picked by the last Apply. It is null when the set is missing or has too few
        /// entries for this view's index.
        /// </summary>
        private EquipSetUnit    setUnit     = null;             // 세트 개별 정보


        // ================================================================
        // Apply
        // ================================================================
        public void Apply(PlayerBase player, EquipSetData _eqSet)
        {
            // Clearing first means a view whose entry does not exist ends up with an empty caption
            // and both option roots hidden.
            Reset();
            // 세트 정보
            setUnit = (null != _eqSet && (int)enum_SetType < _eqSet.setDatas.Count ) ? _eqSet.setDatas[(int)enum_SetType] : null;
            // Example: for a set with one entry, the First view takes entry 0, while the Secound
            // view finds index 1 out of range, gets null, and stays as Reset left it.
            if (setUnit != null)
            {
                // 라벨-x장착시
                UIUtil.SetLabel(label_SetName, Manage.Utility.GetStringFormat((int)eTextEquip.EquipSetActiveValue
                    , _eqSet.setDatas[(int)enum_SetType].setCount) );  // 2Set Active : {0}
                // 옵션 1
                SetOption1(_eqSet);
                // 옵션 2
                SetEquip setEquip = (null != player) ? player.equipment.GetSetEquip(_eqSet.uID) : null;
                // setEquip is the player's active record for this set, looked up by the set's uID.
                // With no player or no record, both backgrounds take table colour 9.
                if (null != setEquip && setUnit != null)
                {
                    // Compares the entry's required piece count with the piece count of the
                    // player's current active unit. For example, an entry needing 4 against an
                    // active unit of 2 gives colour 9, and an entry needing 2 against an active
                    // unit of 4 gives colour 20.
                    UIUtil.SetColor(sprite_StatBG1, (setUnit.setCount > setEquip.setUnitData.setCount)
                                                    ? ContentsColorTBL.GetColor(9)
                                                    : ContentsColorTBL.GetColor(20));
                    UIUtil.SetColor(sprite_StatBG2, (setUnit.setCount > setEquip.setUnitData.setCount)
                                                    ? ContentsColorTBL.GetColor(9)
                                                    : ContentsColorTBL.GetColor(20));
                }
                else
                {
                    UIUtil.SetColor(sprite_StatBG1, ContentsColorTBL.GetColor(9));
                    UIUtil.SetColor(sprite_StatBG2, ContentsColorTBL.GetColor(9));
                }
            }
        }

        // ================================================================
        // Reset
        // ================================================================
        private void Reset()
        {
            // Clears the caption and hides both option rows. Background colours are left for Apply
            // to set.
            UIUtil.SetLabel(label_SetName, string.Empty);

            UIUtil.SetActive(goRootStat1, false);
            UIUtil.SetActive(goRootStat2, false);
        }

        // ================================================================
        // SetOption1
        // ================================================================
        private void SetOption1(EquipSetData _eqSet)
        {
            if (_eqSet != null)
            {
                // Option 1 is shown only when the list exists and has an entry at this view's
                // index.
                bool bActive = (null != _eqSet.setDatas && (int)enum_SetType < _eqSet.setDatas.Count);
                UIUtil.SetActive(goRootStat1, bActive);
                if (bActive)
                {
                    // Each entry carries a single added stat, formatted with its display name from
                    // GetAddStatName and its value.
                    EquipSetUnit unit = _eqSet.setDatas[(int)enum_SetType];
                    UIUtil.SetLabel(label_Stat1, Manage.Utility.GetStringFormat((int)eTextEquip.EquipSetStat
                        , GetAddStatName(unit.addStats.statType) , unit.addStats.statValue) ); // 세트능력치  체력 +6%
                }
            }
        }

        // ================================================================
        // GetAddStatName
        // ================================================================
        public static string GetAddStatName(AddStatType statType)
        {
            // Maps each listed stat type to its display name in the string table. Any type not
            // listed returns an empty string, which leaves the name empty in the formatted line.
            switch (statType)
            {
                case AddStatType.P_Power:                   return Manage.Utility.GetString((int)eTextEquip.EquipStatNameP_Power);
                case AddStatType.P_Control:                 return Manage.Utility.GetString((int)eTextEquip.EquipStatNameP_Control);
                case AddStatType.P_Movement:                return Manage.Utility.GetString((int)eTextEquip.EquipStatNameP_Movement);
                case AddStatType.P_Speed:                   return Manage.Utility.GetString((int)eTextEquip.EquipStatNameP_Speed);
                case AddStatType.P_Stamina:                 return Manage.Utility.GetString((int)eTextEquip.EquipStatNameP_Stamina);
                case AddStatType.P_Spirits:                 return Manage.Utility.GetString((int)eTextEquip.EquipStatNameP_Spirits);
                case AddStatType.P_Recovery:                return Manage.Utility.GetString((int)eTextEquip.EquipStatNameP_Recovery);

                case AddStatType.B_Contact:                 return Manage.Utility.GetString((int)eTextEquip.EquipStatNameB_Contact);
                case AddStatType.B_Power:                   return Manage.Utility.GetString((int)eTextEquip.EquipStatNameB_Power);
                case AddStatType.B_BattingEye:              return Manage.Utility.GetString((int)eTextEquip.EquipStatNameB_BattingEye);

                case AddStatType.C_Speed:                   return Manage.Utility.GetString((int)eTextEquip.EquipStatNameC_Speed);
                case AddStatType.C_Defense:                 return Manage.Utility.GetString((int)eTextEquip.EquipStatNameC_Defense);
                case AddStatType.C_Throw:                   return Manage.Utility.GetString((int)eTextEquip.EquipStatNameC_Throw);
                case AddStatType.B_AllStat:                 return Manage.Utility.GetString((int)eTextEquip.EquipStatNameB_AllStat);
                case AddStatType.P_AllStat:                 return Manage.Utility.GetString((int)eTextEquip.EquipStatNameP_AllStat);
            }
            return string.Empty;
        }
    }

    #endregion ------------------- SUB CLASS
}
