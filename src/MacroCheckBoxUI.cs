/*
 * Runs a four-digit check popup: on open it draws a random code and a shuffled keypad from
 * MacroCheckData, shows the code, and lets the player enter the digits one by one on the pad. Pad
 * clicks arrive in OnClickNumPad, which fills or clears slots through index and userData. It also
 * switches the number, delete and OK keys so that at most four digits go in and OK works only when
 * all four are filled. A correct entry closes the popup, restarts MacroBlocker's checker and then
 * runs the caller's callback; a wrong one shows a message and draws a new code and pad.
 */
using System.Collections.Generic;
using UnityEngine;

public class MacroCheckBoxUI : UIBase
{
    #region Structure

    [SerializeField] Unit.StringUIs stringUIs;
    [SerializeField] UILabel label_Desc;
    [SerializeField] MacroCheckUserInfoUI uiUserInfo;
    [SerializeField] MacroCheckPadUI uiPad;

    #endregion

    /// <summary>
    /// 입력 위치.
    /// </summary>
    private int index;

    /// <summary>
    /// 체크 정보.
    /// </summary>
    private MacroCheckData userData = new MacroCheckData();

    /// <summary>
    /// 리셋 때 불려줄 액션.
    /// </summary>
    public System.Action onClearMacro { get; set; }

    public override void Init()
    {
        base.Init();
        StaticUIs();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        Close();
        return true;
    }

    private void StaticUIs()
    {
        Unit.StringUIs.SetLabel(stringUIs, 0, 933124);
    }

    /// <summary>
    /// 마지막 단계다.
    /// 실제 설정된 값을 입력시킨다.
    /// </summary>
    public void Apply()
    {
        // Apply also restarts the popup after a wrong entry, so the entry position goes back to
        // the first slot before the new code is drawn.
        index = 0;

        // Shuffles the digits 0-9 into listSelectNo/listSelectName and picks four distinct digits
        // into listMacroNo, the code the player must type.
        userData.Apply();
        SetUserInfo();
        SetPad(userData.listSelectNo, userData.listSelectName);
    }

    /// <summary>
    /// 값을 초기화시킨다.
    /// </summary>
    private void Reset()
    {
        index = 0;
        userData.Reset();
        for (int i = 0; i < userData.userSelNo.Length; i++)
            uiUserInfo.SetUserSelNo(i, string.Empty);
    }

    /// <summary>
    /// 쓰임새 풀기.
    /// </summary>
    private void SetDesc(bool isPrice)
    {
        UIUtil.SetLabel(label_Desc, !isPrice ? 933125 : 933128);
    }

    #region UiPad

    /// <summary>
    /// 유저 정보 입력.
    /// </summary>
    private void SetUserInfo()
    {
        for (int i = 0; i < userData.userSelNo.Length; i++)
            uiUserInfo.SetUserSelNo(i, string.Empty);

        // Shows the four target digits; SetCheckNo writes nothing unless the label array has
        // exactly as many entries as the list.
        uiUserInfo.SetCheckNo(userData.listMacroNo);
        // Highlights the first slot as the place the next digit goes.
        uiUserInfo.SetEnableSprite(0, true);
    }

    private void SetPad(List<int> lstNo, List<string> lstName)
    {
        uiPad.SetToggleInfo(MacroCheckPadUI.ToggleUI.Type.Num, OnClickNumPad, lstNo, lstName);
        // The shuffled list has ten digits but the list overload fills only slots 0-8, so the
        // tenth goes to slot 10, because slot 9 is the delete key and slot 11 is OK.
        uiPad.SetToggleInfo(MacroCheckPadUI.ToggleUI.Type.Num, OnClickNumPad, 10, lstNo[9], lstName[9]);
        // Delete and OK report their own slot numbers as their value, and their captions come from
        // the string table.
        uiPad.SetToggleInfo(MacroCheckPadUI.ToggleUI.Type.NumDelete, OnClickNumPad, 9, 9, 933126);
        uiPad.SetToggleInfo(MacroCheckPadUI.ToggleUI.Type.NumOk, OnClickNumPad, 11, 11, 933127);
        // Initial state: digits are usable, OK stays off until four digits are in, and delete
        // stays off until one is.
        uiPad.SetEnableNum(true);
        uiPad.SetEnableOk(false);
        uiPad.SetEnableDelete(false);
    }

    private void SetUserNumber(int value)
    {
        // Once all four slots are filled, further digit clicks are ignored.
        if (userData.userSelNo.Length <= index)
            return;

        // value is the digit shown on the pressed key, not the key's position: if slot 0 shows 7,
        // value is 7 and "7" is stored.
        userData.SetUserSelNo(index, value.ToString());
        uiUserInfo.SetUserSelNo(index, userData.userSelNo[index]);
        uiPad.SetEnableOk(false);
        uiPad.SetEnableDelete(true);
        index++;
        // After the fourth digit index is 4, past the last slot, so this call only hides every
        // highlight.
        uiUserInfo.SetEnableSprite(index, true);

        // Filling the last slot completes the entry: the number keys lock and OK turns on, leaving
        // OK or delete as the next step.
        if (!string.IsNullOrEmpty(userData.userSelNo[3]))
        {
            uiUserInfo.SetEnableSprite(3, false);
            uiPad.SetEnableOk(true);
            uiPad.SetEnableNum(false);
        }
    }

    private void SetNumberDelete(int value)
    {
        if (index < 0) return;

        // Steps back to the last filled slot, clears it in data and on screen and moves the
        // highlight there; numbers return and OK turns off because the entry is no longer full.
        index--;
        userData.SetUserSelNo(index, null);
        uiUserInfo.SetEnableSprite(index, true);
        uiUserInfo.SetUserSelNo(index, null);
        uiPad.SetEnableNum(true);
        uiPad.SetEnableOk(false);

        // With the first slot empty there is nothing left to delete.
        if (string.IsNullOrEmpty(userData.userSelNo[0]))
            uiPad.SetEnableDelete(false);
    }

    #endregion

    #region ButtonDelegate.

    /// <summary>
    /// 번호 패드 클릭 이벤트.
    /// </summary>
    private void OnClickNumPad(int value, MacroCheckPadUI.ToggleUI.Type type)
    {
        switch( type )
        {
            case MacroCheckPadUI.ToggleUI.Type.Num:
                SetUserNumber( value );
                break;

            case MacroCheckPadUI.ToggleUI.Type.NumDelete:
                SetNumberDelete( value );
                break;

            case MacroCheckPadUI.ToggleUI.Type.NumOk:
                // 선택한 값이 검증한 값이랑 같다.
                if( userData.IsEqualSelNo() )
                    OnClearMacro();
                // 선택한 값이 다르다.
                else
                {
                    // Wrong code: shows message 933129, clears the entry and draws a new code and
                    // a new key order, so each retry faces a different layout.
                    MessageUI.Active( 933129, -1, true, false, null, true );
                    Reset();
                    Apply();
                }
                break;
        }
    }

    /// <summary>
    /// 리셋 이벤트.
    /// </summary>
    private void OnClearMacro()
    {
        // Closing first also clears the entry through Reset; the checker is restarted before the
        // caller's callback runs.
        OnClickClose();
        MacroBlocker.OnReset();

        if (null != onClearMacro)
            onClearMacro();
    }

    /// <summary>
    /// 닫기 이벤트.
    /// </summary>
    public void OnClickClose()
    {
        Reset();
        Close();
    }
    #endregion

    /// <summary>
    /// Shows the popup and prepares it in one step; when MainUI returns no instance, no code is
    /// drawn and onClear is not stored. isPrice only picks the description text.
    /// </summary>
    public static MacroCheckBoxUI Open(System.Action onClear, bool isPrice = false)
    {
        MacroCheckBoxUI ui = MainUI.ActiveUI<MacroCheckBoxUI>(UI.AuctionMacroCheckBoxUI, new UIResc("PlayerRecruit/MacroCheckBoxUI"), true);
        if (null != ui)
        {
            ui.Apply();
            ui.SetDesc(isPrice);
            ui.onClearMacro = onClear;
        }

        return ui;
    }

    /// <summary>
    /// Static, so it hides the registered instance through MainUI rather than a specific object and
    /// plays a cancel sound; Shuts and OnClickClose both end here.
    /// </summary>
    public static void Close()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        MainUI.InactiveUI<MacroCheckBoxUI>(UI.AuctionMacroCheckBoxUI);
    }

    /// <summary>
    /// 체크 구분 정보 관련.
    /// </summary>
    [System.Serializable]
    public class MacroCheckUserInfoUI
    {
        // 체크 번호.
        public UILabel[] label_CheckNo;
        // 유저 번호.
        public UILabel[] label_UserNo;

        public UISprite[] sprite_CurrBox;
        public UISprite[] sprite_CurrArrow;

        /// <summary>
        /// 체크 정보(번호) 
        /// </summary>
        public void SetCheckNo(List<string> lstValue)
        {
            // A count mismatch leaves all labels unchanged.
            if (label_CheckNo.Length != lstValue.Count) return;
            for (int i = 0; i < lstValue.Count; i++)
                UIUtil.SetLabel(label_CheckNo[i], lstValue[i]);
        }

        public void SetEnableSprite(int index, bool isEnable)
        {
            // Hides every box and arrow first so at most one slot is highlighted; an index past
            // the end leaves them all hidden.
            for (int i = 0; i < sprite_CurrBox.Length; i++)
            {
                UIUtil.SetActive(sprite_CurrBox[i], false);
                UIUtil.SetActive(sprite_CurrArrow[i], false);
            }

            if (sprite_CurrBox.Length <= index) return;
            UIUtil.SetActive(sprite_CurrBox[index], isEnable);
            UIUtil.SetActive(sprite_CurrArrow[index], isEnable);
        }

        public void SetUserSelNo( int index, string value )
        {
            if (label_UserNo.Length < index) return;
            UIUtil.SetLabel(label_UserNo[index], value);
        }
    }
}
